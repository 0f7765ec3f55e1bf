/*
 * Fixed set of coded error answers for the simplified-CTe conversion; with a private constructor,
 * the four static instances are the only values. CriarResposta turns one into a
 * RespostaDeRequisicao of type Erro.
 */
using TORRELIO.Space.Base.Domain.Resposta;

namespace TORRELIO.Space.Base.CTe.Conversao.Resposta
{
    /// <summary>
    /// The coded answers of the conversion; CriarResposta fills the message's placeholders.
    /// </summary>
    public sealed class RetornoBase
    {
        public static readonly RetornoBase Erro500 = new RetornoBase(500, "A requisição de transformação não foi informada.");
        public static readonly RetornoBase Erro501 = new RetornoBase(501, "O campo {0} deve ser informado.");
        public static readonly RetornoBase Erro502 = new RetornoBase(502, "O documento informado não é um Proc CTe Simplificado (cteSimpProc).");
        public static readonly RetornoBase Erro999 = new RetornoBase(999, "{0}");

        private RetornoBase(int codigo, string mensagem)
        {
            Codigo = codigo;
            Mensagem = mensagem;
        }

        public int Codigo { get; }

        public string Mensagem { get; }

        public RespostaDeRequisicao CriarResposta(params object[] parametros)
        {
            // Erro501 and Erro999 each need one argument for their placeholder; for example,
            // Erro501.CriarResposta("IdentificadorConversao") gives "O campo
            // IdentificadorConversao deve ser informado.".
            return new RespostaDeRequisicao { Codigo = Codigo, Mensagem = string.Format(Mensagem, parametros), Tipo = TipoResposta.Erro };
        }
    }
}

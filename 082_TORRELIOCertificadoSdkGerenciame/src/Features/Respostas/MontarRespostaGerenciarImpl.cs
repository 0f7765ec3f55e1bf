/*
 * Produces RespostaGerenciarSdk results. Success sets only Sucesso to true and leaves Erro null.
 */
namespace TORRELIO.Certificado.Sdk.Gerenciamento.Features.Respostas
{
    public class MontarRespostaGerenciarImpl : IMontarRespostaGerenciar
    {
        public RespostaGerenciarSdk MontarRetornoCertificado()
        {
            return new RespostaGerenciarSdk
            {
                Sucesso = true,
            };
        }

        /// <summary>
        /// Failure sets Sucesso to false and stores the message unchanged in Erro, so a null
        /// message gives a failure with Erro null.
        /// </summary>
        public RespostaGerenciarSdk MontarRetornoCertificadoErro(string mensagem)
        {
            return new RespostaGerenciarSdk
            {
                Sucesso = false,
                Erro = mensagem,
            };
        }
    }
}

namespace TORRELIO.Space.Base.Domain.Resposta
{
    /// <summary>
    /// Coded answer to a request that could not be served: a code, its message and its kind.
    /// </summary>
    public class RespostaDeRequisicao
    {
        public int Codigo { get; set; }
        public string Mensagem { get; set; }
        public TipoResposta Tipo { get; set; } = TipoResposta.Erro;
    }
}

namespace TORRELIO.PowerBI.CTe.Sdk.Api.Features.Respostas
{
    /// <summary>
    /// Classe de montagem de retornos para resposta das sdk
    /// </summary>
    public class MontarRespostaPowerBIImpl : IMontarRespostaPowerBI
    {
        /// <summary>
        /// Monta retorno Sucesso da api PowerBI CTe
        /// </summary>
        /// <returns></returns>
        public RespostaPowerBISdk MontarRetornoPowerBI()
        {
            return new RespostaPowerBISdk()
            {
                Sucesso = true
            };
        }

        /// <summary>
        ///  Monta Erro padrao da resposta da api PowerBI CTe
        /// </summary>
        /// <param name="mensagem"></param>
        /// <returns></returns>
        public RespostaPowerBISdk MontarRetornoPowerBIErro(string mensagem)
        {
            return new RespostaPowerBISdk()
            {
                Sucesso = false,
                Erro = mensagem
            };
        }
    }
}

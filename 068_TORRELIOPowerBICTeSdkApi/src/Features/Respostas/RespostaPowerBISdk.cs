namespace TORRELIO.PowerBI.CTe.Sdk.Api.Features.Respostas
{
    /// <summary>
    /// Classe de resposta sdk
    /// </summary>
    public class RespostaPowerBISdk
    {
        /// <summary>
        /// Informa se o envio foi efetuado com sucesso
        /// </summary>
        public bool Sucesso { get; set; }

        /// <summary>
        /// Contém o erro ocorrido caso ocorra algo com o envio
        /// </summary>
        public string Erro { get; set; }
    }
}

namespace TORRELIO.Certificado.Sdk.Consulta.Configuracoes
{
    public class ConfiguracaoSdkConsulta
    {
        /// <summary>
        /// Must be an absolute URI; it is the base address of the "clientCertificado" client.
        /// </summary>
        public string UrlApiCertificado { get; set; }

        public int TempoLimiteRequisicaoEmSegundos { get; set; }

        public int ArmazenamentoCacheEmMinutos { get; set; }

        public TipoProduto TipoProduto { get; set; }
    }

    public enum TipoProduto
    {
        Padrao = 0,
        LegadoNFSe = 1
    }
}

namespace TORRELIO.CertificadoDigital.AcessoApi.VO
{
    internal class CertificadoPostQuery
    {
        public byte[] Certificado { get; set; }
        public string Senha { get; set; }
        public bool CNPJCompleto { get; set; }
        public bool NomeAmigavel { get; set; }
    }
}

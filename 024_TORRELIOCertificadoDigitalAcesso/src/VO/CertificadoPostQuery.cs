namespace TORRELIO.CertificadoDigital.AcessoApi.VO
{
    /// <summary>
    /// Body of the certificate API's SalvarCertificadoAsync: the PFX and its password encrypted with
    /// the API's AES key, and the company CNPJ the certificate is linked to.
    /// </summary>
    internal class CertificadoPostQuery
    {
        public byte[] Certificado { get; set; }
        public string Senha { get; set; }
        public string CnpjEmpresa { get; set; }
    }
}

namespace TORRELIO.Certificado.Sdk.Consulta.Compartilhados
{
    /// <summary>
    /// Where a certificate was found: the certificate API or the Windows store.
    /// </summary>
    public enum CertificadoOrigemEnum
    {
        API,
        STORE
    }
}

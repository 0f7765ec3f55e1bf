/*
 * ASN.1 tag classes as the top two bits of an identifier octet.
 */
namespace TORRELIO.CertificadoDigital.Negocio.X509
{
    internal enum TagClass
    {
        Application = 0x40,
        Context_specific = 0x80,
        Private = 0xC0,
        Universal = 0x00,
    }
}

/*
 * ASN.1 tag numbers for common universal types; RFC822NAME's value 1 is the GeneralName choice
 * number for an email address.
 */
namespace TORRELIO.CertificadoDigital.Negocio.X509
{
    internal enum TagID
    {
        BIT_STRING = 3,
        IA5String = 22,
        INTEGER = 2,
        NULL = 5,
        OBJECT_IDENTIFIER = 6,
        OCTET_STRING = 4,
        PrintableString = 19,
        RFC822NAME = 1,
        SEQUENCE = 16,
        SET = 17,
        T61String = 20,
        UTCTime = 23,
        UTF8_STRING = 12,
    }
}

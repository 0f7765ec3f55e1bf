/*
 * ASN.1 tag class values, as held in the top two bits of an identifier byte.
 */
namespace TORRELIO.CertificadoDigital.Store
{
	internal enum TagClass
	{
		Universal = 0x00,
		Application = 0x40,
		Context_specific = 0x80,
		Private = 0xC0
	}
}

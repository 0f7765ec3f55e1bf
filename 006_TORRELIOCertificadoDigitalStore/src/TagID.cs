/*
 * Tag numbers that parsed ASN.1 elements are matched against. SEQUENCE is 0x10 and SET is 0x11.
 */
namespace TORRELIO.CertificadoDigital.Store
{
	internal enum TagID
	{
		RFC822NAME = 0x01,
		INTEGER = 0x02,
		BIT_STRING = 0x03,
		OCTET_STRING = 0x04,
		NULL = 0x05,
		OBJECT_IDENTIFIER = 0x06,
		UTF8_STRING = 0x0C,
		SEQUENCE = 0x10,
		SET = 0x11,
		PrintableString = 19,
		T61String = 20,
		IA5String = 22,
		UTCTime = 23,
	}
}

/*
 * Names the ASN.1 tag classes and the tag numbers used in identifier octets.
 */
namespace TORRELIO.Space.Base.Extensions
{
    /// <summary>
    /// Each value sits in the top two bits of an identifier octet, so masking a tag byte with 0xC0
    /// gives its class.
    /// </summary>
    public enum TagClass
    {
        Universal = 0x00,
        Application = 0x40,
        Context_specific = 0x80,
        Private = 0xC0,
    }

    public enum TagID
    {
        RFC822NAME = 0x01,
        INTEGER = 0x02,
        BIT_STRING = 0x03,
        OCTET_STRING = 0x04,
        NULL = 0x05,
        OBJECT_IDENTIFIER = 0x06,
        UTF8_STRING = 0x0C,
        /// <summary>
        /// This is the tag number alone, so an encoded sequence byte is 0x30 once the constructed
        /// bit 0x20 is added.
        /// </summary>
        SEQUENCE = 0x10,
        SET = 0x11,
        PrintableString = 0x13,
        T61String = 0x14,
        IA5String = 0x16,
        UTCTime = 0x17
    }
}

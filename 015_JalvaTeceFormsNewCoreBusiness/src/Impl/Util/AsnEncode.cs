namespace JalvaTec.eForms.New.Core.Business.Impl.Util
{
#pragma warning disable CS1591 // Falta o comentário XML para o tipo ou membro visível publicamente
    //
    // Context-specific tags are unique to the sequence they are contained in. Universal
    // tags represent common ASN.1 types, such as Integer and Sequence.  Application tags
    // are unique to the full ASN.1 document.
    internal enum TagClass
    {
        /// <summary>
        /// Values are the class bits of an ASN.1 identifier octet (the top two bits), so they are
        /// combined with a TagID by bitwise OR.
        /// </summary>
        Universal = 0x00,
        Application = 0x40,
        Context_specific = 0x80,
        Private = 0xC0
    }

    //
    // This only includes the most commonly used tags.
    internal enum TagID
    {
        /// <summary>
        /// Tag 1 is BOOLEAN as a universal tag; as RFC822NAME it holds only in the context-specific
        /// class of a general name.
        /// </summary>
        RFC822NAME = 1,
        INTEGER = 2,
        BIT_STRING = 3,
        OCTET_STRING = 4,
        NULL = 5,
        OBJECT_IDENTIFIER = 6,
        UTF8_STRING = 12,
        /// <summary>
        /// SEQUENCE and SET are constructed types; their encoding also needs the constructed bit
        /// set in the identifier octet.
        /// </summary>
        SEQUENCE = 16,
        SET = 17,
        PrintableString = 19,
        T61String = 20,
        IA5String = 22,
        UTCTime = 23
    }
#pragma warning restore CS1591 // Falta o comentário XML para o tipo ou membro visível publicamente
}

namespace JalvaTec.eForms.New.Core.Business.Model.Enum {
    /// <summary>
    /// Logdoc FileType cSeq field
    /// </summary>
    public enum FormatFieldType {
        /// <summary>
        /// This is numbered implicitly, with All (2) placed before MDFe (3). Appending after MDFe
        /// keeps existing values.
        /// </summary>
        NFe,
        CTe,
        All,
        MDFe
    }
}

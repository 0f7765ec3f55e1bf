namespace JalvaTec.Services.Business.Cold
{
    using System;

    /// <summary>
    /// Enum referente aos opções de pesquisa em campos do documento.
    /// </summary>
    public enum FieldSearchType
    {
        /// <summary>
        /// Values are explicit, so reordering these members keeps each number unchanged.
        /// </summary>
        Exact = 0,
        StartingWith = 1,
        Contains = 2,
    }
}

namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums
{
    /// <summary>
    /// Enumerador de tipos usado para limpeza de campos
    /// </summary>
    public enum ClearableFielsTypeEnum
    {
        /// <summary>
        /// Campos referentes a NFe
        /// </summary>
        NFe,
        /// <summary>
        /// Campos referentes a CTe
        /// </summary>
        CTe,
        /// <summary>
        /// Todos os campos
        /// </summary>
        All,
        /// <summary>
        /// MDFe
        /// </summary>
        MDFe
    }
}

namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums
{
    /// <summary>
    /// Enumerador de tipos usado para formatação de campos
    /// </summary>
    public enum FormatFieldsTypeEnum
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
        /// Campos referentes a MDFe
        /// </summary>
        MDFe,
        /// <summary>
        /// Campos referentes a CTe de OS
        /// </summary>
        CTeOS
    }
}

namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums
{
    /// <summary>
    /// Tipo de documento usado em boleto, pode ser Duplicata Mercantil ou Outro.
    /// </summary>
    public enum DocumentTypeEnum
    {
        /// <summary>
        /// Boleto is 0, so it is what an uninitialized field of this type holds.
        /// </summary>
        Boleto,
        Outro,
    }
}

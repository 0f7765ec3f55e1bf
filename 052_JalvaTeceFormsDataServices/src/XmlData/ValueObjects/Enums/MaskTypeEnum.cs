namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums
{
    /// <summary>
    /// Enumerador para tipo de mascaras
    /// </summary>
    public enum MaskTypeEnum
    {
        /// <summary>
        /// Mascara de CNPJ
        /// </summary>
        CNPJ,
        /// <summary>
        /// Mascara de CPF
        /// </summary>
        CPF,
        /// <summary>
        /// Mascara de Data
        /// </summary>
        Date,
        /// <summary>
        /// Mascara de Data e Hora
        /// </summary>
        DateTime,
        /// <summary>
        /// Mascara de Inscrição Estadual
        /// </summary>
        StateRegistration = 6,
        /// <summary>
        /// Mascara de Telefone ou Fax
        /// </summary>
        TelephoneFax = 7,
        /// <summary>
        /// Mascara de CEP
        /// </summary>
        CEP = 8,
        /// <summary>
        /// Mascara de Placa
        /// </summary>
        Plate = 11,
        /// <summary>
        /// Mascara a partir de seis casas decimais em valores monetários
        /// </summary>
        Money6Dec = 12,
        /// <summary>
        /// The numbering has gaps at 4, 5, 9, 10 and 13; None sits at 14, not at 0, so a default
        /// field means CNPJ, not no mask.
        /// </summary>
        None = 14
    }	
}

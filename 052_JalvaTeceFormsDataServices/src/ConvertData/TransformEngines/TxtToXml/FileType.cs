namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml
{
    /// <summary>
    /// Tipo do arquivo a ser tratado
    /// </summary>
    public enum FileType
    {
        /// <summary>
        /// Txt
        /// </summary>
        FileTypeTxt,
        /// <summary>
        /// XML
        /// </summary>
        FileTypeXml,
        /// <summary>
        /// Sem tipo
        /// </summary>
        FileTypeNone,
    }
}

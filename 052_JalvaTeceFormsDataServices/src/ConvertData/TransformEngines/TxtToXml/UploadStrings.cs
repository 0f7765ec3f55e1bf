namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml
{
    /// <summary>
    /// Error texts the commands report when a record cannot be converted.
    /// </summary>
    public static class UploadStrings
    {
        /// <summary>The record has fewer fields than its group needs.</summary>
        public static readonly string errorNeededTags = "Falta Campos";

        /// <summary>Any other failure while converting the record.</summary>
        public static readonly string errorUnknownError = "Problema não identificado";
    }
}

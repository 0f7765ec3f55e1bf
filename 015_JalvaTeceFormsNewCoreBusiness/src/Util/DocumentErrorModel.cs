namespace JalvaTec.eForms.New.Core.Business.Util
{
    /// <summary>
    /// One schema or layout error of a document, as the integration processors list them for the
    /// integration return (GetSchemaValidationErrorIntegrationXml).
    /// </summary>
    public class DocumentErrorModel
    {
        public int Line { get; set; }
        public string IdGroup { get; set; }
        public string Group { get; set; }
        public string Tag { get; set; }
        public string Exception { get; set; }
        public string Description { get; set; }
    }
}

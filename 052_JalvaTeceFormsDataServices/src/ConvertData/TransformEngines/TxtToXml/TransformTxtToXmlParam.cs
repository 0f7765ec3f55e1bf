namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml
{
    /// <summary>
    /// The settings one TXT to XML conversion runs with (see AbstractTransformToXmlParans).
    /// </summary>
    public class TransformTxtToXmlParam : AbstractTransformToXmlParans
    {
        public JobType JobType { get; set; } = JobType.JobTypeNone;
        public ProcessType ProcessType { get; set; } = ProcessType.ProcessTypeNone;
        public FileType FileType { get; set; } = FileType.FileTypeNone;

        /// <summary>XML content of a request whose FileType is XML (StringTxt holds a TXT one).</summary>
        public string StringXml { get; set; } = string.Empty;
    }
}

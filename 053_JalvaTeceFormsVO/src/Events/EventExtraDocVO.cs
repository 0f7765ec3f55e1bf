/*
 * Extra event file held as Base64 text; FileNameWithExtension joins the name and the extension
 * with a dot.
 */
namespace JalvaTec.eForms.VO.Events
{
    public class EventExtraDocVO
    {
        public string FileExtension { get; set; }

        public string FileName { get; set; }

        public string FileBase64 { get; set; }

        public string FileNameWithExtension => (this.FileName + "." + this.FileExtension);
    }
}

/*
 * Carries one n-up file's name and XML content; NupFileFormat sets GrouperName afterwards from the
 * command's nup= value.
 */
namespace JalvaTec.eForms.EPrint.Core.Domain.Nups
{
    public class NupFile
    {
        public virtual string FileName { get; set; }

        public virtual string FileContent { get; set; }

        public virtual string GrouperName { get; set; }

        public NupFile(string fileName, string fileContent)
        {
            this.FileName = fileName;
            this.FileContent = fileContent;
        }
    }
}

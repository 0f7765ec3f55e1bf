/*
 * Holds one printer's output: the printer name, the file name built for it and the concatenated
 * group XML.
 */
namespace JalvaTec.eForms.EPrint.Core.Domain.Xmls
{
    public class OvlFile
    {
        public virtual string PrinterName { get; set; }

        public virtual string FileName { get; set; }

        public virtual string FileContent { get; set; }
    }
}

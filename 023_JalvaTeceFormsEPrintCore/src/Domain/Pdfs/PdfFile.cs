/*
 * Holds one generated PDF and its metadata: bytes, identifiers, FDF and PCL data, page count,
 * orientation and size, the group file it came from, and the Sucess flag. GetPdfName builds a name
 * from the current tick count and the tail of the group file name.
 */
using System;

namespace JalvaTec.eForms.EPrint.Core.Domain.Pdfs
{
    public class PdfFile
    {
        public virtual byte[] Value { get; set; }

        public virtual string DocumentId { get; set; }

        public virtual string DocumentGuid { get; set; }

        public virtual byte[] FdfData { get; set; }

        public virtual string PclData { get; set; }

        public virtual int NumberOfPages { get; set; }

        public virtual bool Landscape { get; set; }

        public virtual int Height { get; set; }

        public virtual int Width { get; set; }

        public virtual string GroupFileName { get; set; }

        public virtual bool Sucess { get; set; }

        public virtual string GetPdfName()
        {
            string fileTicks = DateTime.Now.Ticks.ToString();
            // Takes the text from the last "_" up to the last ".", keeping the underscore, so
            // GroupFileName "NF_123.xml" gives ticks plus "_123". A name with no "_", with no "."
            // after it, or with the last "." before the last "_" throws
            // ArgumentOutOfRangeException.
            string sufix = GroupFileName.Substring(GroupFileName.LastIndexOf("_"), GroupFileName.LastIndexOf(".") - GroupFileName.LastIndexOf("_"));
            return fileTicks + sufix;
        }

        public virtual string GetTemporaryPdfFileName()
        {
            // Each call returns a new random name: PDF_ followed by a fresh GUID.
            return "PDF_" + Guid.NewGuid();
        }
    }
}

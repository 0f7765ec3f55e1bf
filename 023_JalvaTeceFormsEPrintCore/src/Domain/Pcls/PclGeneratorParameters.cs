/*
 * Carries the inputs of a PDF-to-PCL conversion and can derive the page orientation from the PDF
 * bytes.
 */
using iTextSharp.text.pdf;
using System;

namespace JalvaTec.eForms.EPrint.Core.Domain.Pcls
{
    public class PclGeneratorParameters
    {
        public virtual string WorkFolder { get; set; }
        public virtual byte[] PdfBuffer { get; set; }
        public virtual string Device { get; set; }
        public virtual string Resolution { get; set; }
        public virtual bool Landscape { get; set; }

        public virtual string GetTemporaryPdfFileName()
        {
            return "PDF_" + System.Guid.NewGuid().ToString();
        }


        public virtual void ExtractLandscapeFromPdf()
        {
            var pdfReader = new PdfReader(PdfBuffer);
            var pageSize = pdfReader.GetPageSize(1);

            // Only page 1 decides: for example a page of 842 by 595 points, or a page rotated by
            // exactly 90, marks the whole job landscape.
            this.Landscape = pageSize.Width > pageSize.Height || pdfReader.GetPageRotation(1) == 90;

            pdfReader.Close();
            pdfReader.Dispose();
        }
    }
}

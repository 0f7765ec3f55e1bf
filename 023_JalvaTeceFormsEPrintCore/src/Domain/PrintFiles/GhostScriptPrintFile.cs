/*
 * Builds the Ghostscript command-line arguments that print a PDF through the Windows printer
 * device. GetCommandToPrint sets the batch and quiet options and embeds the device setup from
 * BuildPostScript as PostScript after -c. It adds a landscape orientation request when needed and
 * ends with -f and the quoted PDF path.
 */
using System;
using System.Linq;
using System.Text;
using JalvaTec.eForms.EPrint.Core.Domain.Formularies;

namespace JalvaTec.eForms.EPrint.Core.Domain.PrintFiles
{
    public class GhostScriptPrintFile : PrintFileBase
    {
        public virtual byte[] PdfBuffer { get; set; }
        public virtual bool Landscape { get; set; }
        public virtual int PdfWidth { get; set; }
        public virtual int PdfHeight { get; set; }
        public virtual string TempFolder { get; set; }
        public virtual PrintCommand PrintCommand { get; set; }

        public virtual string GetCommandToPrint(string pdfPath)
        {
            string quote = string.Format("{0}", '"');
            string paramPdfPath = string.Empty;

            StringBuilder sb = new StringBuilder();

            sb.Append("  -q ");
            sb.Append(" -dBATCH ");
            sb.Append(" -dNOPAUSE ");
            sb.Append(" -dNODISPLAY ");
            if (PrintCommand.UsePdfFitPage) sb.Append(" -dPDFFitPage ");
            sb.Append(" -c ");

            // Landscape swaps the two sides, so a 595 by 842 PDF gives a PageSize of [842 595].
            var pointH = PdfHeight;
            var pointW = PdfWidth;
            if (Landscape)
            {
                pointH = PdfWidth;
                pointW = PdfHeight;
            }

            sb.Append(quote);
            // The device setup is built in colour here, since convertMono is passed false.
            sb.Append(BuildPostScript(false, pointH, pointW));
            sb.Append(quote);
            paramPdfPath = quote + pdfPath + quote;

            if (Landscape)
            {
                sb.Append(" ");
                sb.Append(quote);
                sb.Append("<< /Orientation 3 >> setpagedevice");
                sb.Append(quote);
                sb.Append(" ");
            }

            sb.Append(" -f ");
            sb.Append(paramPdfPath);

            return sb.ToString();
        }

        public virtual string BuildPostScript(bool convertMono, int pointH, int pointW)
        {
            StringBuilder postS = new StringBuilder();

            var smallName = GetSmallName();

            postS.Append("mark");
            postS.Append("  /NoCancel true ");
            postS.Append("  /NumCopies 1");
            // The properties between mark and putdeviceprops are key-value pairs applied to the
            // mswinpr2 device, which setdevice then makes current.
            if (PrintCommand.IsDuplex) { postS.Append("  /Duplex true"); }
            if (convertMono) { postS.Append("  /BitsPerPixel  1"); }
            // %printer% followed by the name sends the output to that Windows printer instead of
            // to a file.
            postS.Append("  /OutputFile(%printer%" + PrinterName + ")");
            postS.Append("  /PageSize [" + pointW.ToString() + " " + pointH.ToString() +"] ");
            postS.Append("  /UserSettings");
            postS.Append("   <<");
            postS.Append("    /DocumentName ("+ smallName +")");
            postS.Append("    /MaxResolution 300");
            postS.Append("   >>");
            postS.Append("  (mswinpr2)finddevice");
            postS.Append("  putdeviceprops");
            postS.Append("  setdevice");

            return postS.ToString();
        }

        public virtual string GetSmallName()
        {
            const int maxLength = 200;

            // Names of 200 characters or more are cut to 195 characters and given .pdf, for 199
            // characters in total.
            if (PrintName.Length >= maxLength)
            {
                return PrintName.Substring(0, maxLength - 5) + ".pdf";
            }
            else
            {
                return PrintName;
            }
        }

        /// <summary>
        /// Each call yields a new GUID-based name with no extension.
        /// </summary>
        public virtual string GetTemporaryPdfFileName()
        {
            return "PDF_" + System.Guid.NewGuid().ToString();
        }
    }
}

/*
 * Builds the text of a DPS control file for a PDF print, listing the host, printer, page count and
 * file name line by line.
 */
using System;
using System.Net;
using System.Text;
using System.IO;

namespace JalvaTec.eForms.EPrint.Core.Domain.PrintFiles
{
    public class DpsPrintFile : PrintFileBase
    {
        private string _eFormsFolder;
        private string _dpsPath = @"PrintEngine\DPS\";

        public DpsPrintFile(string eFormsFolder)
        {
            // The host name is captured once at construction, not when the content is built.
            HostName = Dns.GetHostName();
            _eFormsFolder = eFormsFolder;
        }

        public virtual bool IsDuplex { get; set; }
        public virtual int Pgs { get; set; }
        public virtual string HostName { get; set; }
        public virtual string TempFolder { get; set; }
        public virtual string DpsFolder { get { return Path.Combine(_eFormsFolder, _dpsPath); } }
        public virtual byte[] PdfBufer { get; set; }


        public virtual string GetDpsFileContent()
        {
            int pgs = GetDocPages();
            // Takes the second underscore-separated part of the file name, so JOB_1234_a.txt gives
            // 1234.pdf; a name without an underscore throws IndexOutOfRangeException.
            string nomeArquivo = Path.GetFileName(PrintName).Split('_')[1] + ".pdf";
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("DPS File");
            sb.AppendLine("FormsUser");
            sb.AppendLine(HostName);
            sb.AppendLine(PrinterName);
            sb.AppendLine("");
            sb.AppendLine("");
            sb.AppendLine("1");
            sb.AppendLine("0");
            sb.AppendLine(pgs.ToString());
            sb.AppendLine(nomeArquivo);
            sb.AppendLine("1");
            return sb.ToString();
        }

        public virtual int GetDocPages()
        {
            // Duplex always counts as 2 pages; otherwise Pgs is used when it is positive, and zero
            // or a negative value falls back to 1.
            int pgs = 1;

            if (IsDuplex)
            {
                pgs = 2;
            }
            else
            {
                if (Pgs > 0) pgs = Pgs;
            }
            return pgs;
        }
    }
}

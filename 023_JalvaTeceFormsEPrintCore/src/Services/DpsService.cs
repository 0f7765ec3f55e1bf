/*
 * Turns a DPS print file into two outputs. It writes the PDF buffer to the temp folder, zips it,
 * writes the DPS descriptor beside it, then moves the .zip and the .dps into DpsFolder. The .dps
 * is moved last, and the .pdf stays in the temp folder.
 */
using System.IO;
using JalvaTec.eForms.EPrint.Core.Domain.PrintFiles;
using JalvaTec.eForms.Utilities.IO;

namespace JalvaTec.eForms.EPrint.Core.Services
{
    public class DpsService
    {
        public IoService IoService { get; set; }
        public ZipService ZipService { get; set; }

        public DpsService()
        {
            IoService = new IoService();
            ZipService = new ZipService();
        }

        public virtual void Process(DpsPrintFile printFile)
        {
            // With TempFolder "C:\t" and PrintName "doc1" these are "C:\t\doc1.pdf", ".zip" and
            // ".dps". Compress and MoveFile read these paths, so WriteFile must produce the same
            // names.
            var pdfFileName = Path.Combine(printFile.TempFolder, printFile.PrintName) + ".pdf";
            var zipFileName = Path.Combine(printFile.TempFolder, printFile.PrintName) + ".zip";
            var dpsFileName = Path.Combine(printFile.TempFolder, printFile.PrintName) + ".dps";

            IoService.WriteFile(printFile.TempFolder, printFile.PrintName, "pdf", printFile.PdfBufer);
            ZipService.Compress(pdfFileName, zipFileName);

            var dpsContent = printFile.GetDpsFileContent();

            IoService.WriteFile(printFile.TempFolder, printFile.PrintName, "dps", dpsContent);

            IoService.MoveFile(zipFileName, printFile.DpsFolder, printFile.PrintName, "zip");
            IoService.MoveFile(dpsFileName, printFile.DpsFolder, printFile.PrintName, "dps");
        }
    }
}

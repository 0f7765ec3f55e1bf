/*
 * Routes incoming files to printers. It resolves the target printer, copies each file under
 * XmlFolder/printer and queues it on one PrinterThreadService per printer name, matched
 * case-insensitively. It also takes nup pieces from NupService, writes them under
 * NupFolder/grouper and feeds one NupGrouper per grouper name. That grouper's event calls back
 * into NupService, which then sends the merged file through AddFileToProcess. The two services
 * hold references to each other, set up in the constructor.
 */
using JalvaTec.eForms.EPrint.Core.Domain.Configs;
using JalvaTec.eForms.EPrint.Core.Domain.Nups;
using JalvaTec.eForms.Utilities.Extensions;
using JalvaTec.eForms.Utilities.IO;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Text.RegularExpressions;

namespace JalvaTec.eForms.EPrint.Core.Services
{
    public class PrinterProcessService
    {
        #region Properties

        /// <summary>
        /// One grouper per grouper name, created the first time a piece with that name arrives.
        /// </summary>
        public virtual List<NupGrouper> NupGroupers { get; set; }
        public virtual List<PrinterThreadService> PrinterThreads { get; set; }
        public WindowsRegistryService RegistryService { get; set; }
        public IoService IoService { get; set; }
        public NupService NupService { get; set; }

        public virtual EPrintConfig Config { get; set; }

        #endregion Properties

        public PrinterProcessService(EPrintConfig config)
        {
            this.Config = config;
            this.NupGroupers = new List<NupGrouper>();
            this.PrinterThreads = new List<PrinterThreadService>();
            this.RegistryService = new WindowsRegistryService();
            this.IoService = new IoService();
            this.NupService = new NupService(this, config);
        }

        public virtual void AddNupFilesToProcess(List<NupFile> nupFiles)
        {

            foreach (var nupFile in nupFiles)
            {
                // A piece is skipped without notice when its .nup path or its later merged .xml
                // path would resolve outside NupFolder, for example when a name contains "..".
                if (!IsWithinFolder(this.Config.NupFolder, Path.Combine(this.Config.NupFolder, nupFile.GrouperName, nupFile.FileName) + ".nup")
                    || !IsWithinFolder(this.Config.NupFolder, Path.Combine(this.Config.NupFolder, nupFile.FileName) + ".xml"))
                    continue;

                this.IoService.WriteFile(Path.Combine(this.Config.NupFolder, nupFile.GrouperName), nupFile.FileName, "nup", nupFile.FileContent);

                var nupGrouper = this.NupGroupers.Find(x => x.Name == nupFile.GrouperName);
                if (nupGrouper is null)
                {
                    // The wait time is read from the registry only when a grouper is created;
                    // groupers that already exist keep their value.
                    var nupWaitTime = RegistryService.NupTimeWait();
                    nupGrouper = new NupGrouper(nupFile.GrouperName, nupWaitTime);
                    nupGrouper.NupWaitTimeHandler += this.NupService.NupAvaliableToProcessingHandler;
                    this.NupGroupers.Add(nupGrouper);
                }

                nupGrouper.Enqueue(nupFile);
            }
        }

        private static bool IsWithinFolder(string baseFolder, string path)
        {
            // The trailing separator stops root "C:\Nup" from matching a sibling "C:\Nup2". An
            // empty base means the current directory, and the comparison ignores case.
            var root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        public virtual void AddFileToProcess(string filePath)
        {
            if (!this.IoService.FileExists(filePath))
                return;

            var printerName = GetPrinterNameFromFilePath(Config.StaticPrinterName, filePath);
            var fileName = GetFileNameWithoutPrinterName(filePath);
            var xmlPath = Path.Combine(Config.XmlFolder, printerName);
            // Files whose printer or file name would resolve outside XmlFolder are skipped.
            if (!IsWithinFolder(Config.XmlFolder, Path.Combine(xmlPath, fileName) + ".xml"))
                return;
            
            string xmlOriginal = this.IoService.ReadText(filePath);

            if (Config.EnableXmlCapture)
            {
                // Ticks prefix the captured copy's name so repeated captures of the same file name
                // do not share a name.
                var generatedFileName = string.Format("{0}_{1}", DateTime.Now.Ticks, Path.GetFileNameWithoutExtension(filePath));
                this.IoService.WriteFile(Config.XmlCaptureFolder, generatedFileName, "xml", xmlOriginal);
            }

            // In this mode an .adf copy is queued before the .xml, so the same printer thread
            // receives both, .adf first.
            if (this.Config.IsPdfDocCommand)
            {

                this.IoService.WriteFile(xmlPath, fileName, "adf", xmlOriginal);
                AddProcess(printerName, Path.Combine(xmlPath, fileName) + ".adf");
            }

            this.IoService.WriteFile(xmlPath, fileName, "xml", xmlOriginal);

            // The source is deleted only after its copy is written under XmlFolder.
            this.IoService.DeleteFile(filePath);
            AddProcess(printerName, Path.Combine(xmlPath, fileName) + ".xml");
        }

        public virtual void AddProcess(string printerName, string filePath)
        {
            // Printer names match ignoring case. A new thread service starts its thread in its
            // constructor, before the file is added.
            var printerThread = PrinterThreads.Find(x => x.PrinterName.ToLower() == printerName.ToLower());
            if (printerThread == null)
            {
                printerThread = new PrinterThreadService(printerName, Config);
                printerThread.AddFile(filePath);
                PrinterThreads.Add(printerThread);
            }
            else
            {
                printerThread.AddFile(filePath);
            }
        }

        /// <summary>
        /// Cuts at the first "@": "report@HP1@.xml" gives "report".
        /// </summary>
        public virtual string GetFileNameWithoutPrinterName(string filePath)
        {
            var fileName = Path.GetFileNameWithoutExtension(filePath);
            if (fileName.IndexOf("@") > -1)
                fileName = fileName.Substring(0, fileName.IndexOf("@"));

            return fileName;
        }

        /// <summary>
        /// Precedence: the Windows default printer (when the registry asks for it), then
        /// staticPrinterName, then the text between "@" signs in the path, else "DefaultPrinter".
        /// Because the default printer is stored in Config.StaticPrinterName, later calls that pass
        /// that config value keep returning it even if the registry setting changes.
        /// </summary>
        public virtual string GetPrinterNameFromFilePath(string staticPrinterName, string filePath)
        {
            var returnPrinterName = "DefaultPrinter";

            if (RegistryService.UseWindowsDefaultPrinter())
            {
                var printer = new PrinterSettings();
                if (!string.IsNullOrWhiteSpace(printer.PrinterName))
                {
                    Config.StaticPrinterName = printer.PrinterName;
                    return printer.PrinterName;
                }
            }

            if (!string.IsNullOrWhiteSpace(staticPrinterName))
                return staticPrinterName;

            // The greedy match runs over the whole path: "doc@HP1@.xml" gives "HP1", and
            // "a@P1@b@c" gives "P1b" once every "@" is removed.
            var regex = new Regex(@"@(.*)@");
            var match = regex.Match(filePath);
            if (match.Success)
                returnPrinterName = match.Value.Replace("@", "");

            return returnPrinterName;
        }
    }
}

/*
 * Splits incoming XML that carries "nup=" data into nup pieces, hands them to
 * PrinterProcessService for grouping, and later merges a group's pieces back into one XML file
 * that is queued for printing. ExtractNupFormularies reads the file, rewrites it without the nup
 * parts and passes the pieces on. When a grouper raises its NupWaitTimeHandler event, the handler
 * gets the list of pieces, writes the merged file into the nup folder, deletes each piece's .nup
 * file and queues the merged file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JalvaTec.eForms.EPrint.Core.Domain.Configs;
using JalvaTec.eForms.EPrint.Core.Domain.Nups;
using JalvaTec.eForms.Utilities.Extensions;
using JalvaTec.eForms.Utilities.IO;

namespace JalvaTec.eForms.EPrint.Core.Services
{
    public class NupService
    {
        #region Properties

        public PrinterProcessService PrintProcess { get; set; }
        public IoService IoService { get; set; }
        public EPrintConfig Config { get; set; }

        #endregion Properties

        public NupService(PrinterProcessService printProcess, EPrintConfig config)
        {
            this.PrintProcess = printProcess;
            this.Config = config;
            this.IoService = new IoService();
        }

        public virtual void ExtractNupFormularies(string xmlPath)
        {
            var XmlFileLines = this.IoService.ReadText(xmlPath);

            // Files without "nup=" are left exactly as they are.
            if (XmlFileLines.Exists("nup="))
            {
                var NupFileFormat = new NupFileFormat(XmlFileLines, xmlPath);

                var nupFiles = NupFileFormat.GetNupFiles();

                var xmlData = NupFileFormat.GetXmlDataWithoutNupFiles();
                // The original is deleted first; if the remaining data is blank, nothing is
                // written back, so the file disappears.
                this.IoService.DeleteFile(xmlPath);

                if (xmlData.NotEmptyNullOrWhiteSpace())
                {
                    this.IoService.WriteFile(Path.GetDirectoryName(xmlPath), Path.GetFileNameWithoutExtension(xmlPath), "xml", xmlData);
                }

                this.PrintProcess.AddNupFilesToProcess(nupFiles);
            }
        }

        public virtual void NupAvaliableToProcessingHandler(object sender, EventArgs e)
        {
            // The event passes the list of pieces as the sender, not in EventArgs; any other
            // sender type throws InvalidCastException.
            var nupFiles = (List<NupFile>)sender;
            this.NupAvaliableToProcessing(nupFiles);
        }

        public virtual void NupAvaliableToProcessing(List<NupFile> nupFiles)
        {
            if (nupFiles.Count == 0)
                return;

            // The merged file takes the first piece's name: pieces A and B become NupFolder/A.xml,
            // with both contents inside one XMLDataFile root.
            var fileName = nupFiles[0].FileName;

            var xmlFile = $"<XMLDataFile>{String.Join("", nupFiles.Select(x => x.FileContent))}</XMLDataFile>";

            this.IoService.WriteFile(this.Config.NupFolder, fileName, "xml", xmlFile);

            // These paths match where AddNupFilesToProcess wrote each piece:
            // NupFolder/GrouperName/FileName.nup.
            nupFiles.ForEach(file => this.IoService.DeleteFile(Path.Combine(this.Config.NupFolder, file.GrouperName, file.FileName) + ".nup"));
            this.PrintProcess.AddFileToProcess(Path.Combine(this.Config.NupFolder, fileName) + ".xml");
        }
    }
}

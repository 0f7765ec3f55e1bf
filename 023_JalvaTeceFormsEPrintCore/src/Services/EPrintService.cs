/*
 * Processes one XML data file end to end. It loads the data, splits it into print groups, replaces
 * dynamic trays and loads formulary masks. It handles the PCL5 OvlLot group and N-up formularies
 * first. Then, for each group, it generates PDFs and sends the filtered formularies to every
 * output channel. A per-thread "last processed document" registry entry is cleared at the start
 * and end, and set after each group when there are several.
 */
using log4net;
using System.Collections.Generic;
using JalvaTec.eForms.EPrint.Core.Domain.Configs;
using JalvaTec.eForms.EPrint.Core.Domain.Xmls;
using JalvaTec.eForms.EPrint.Core.Domain.Formularies;
using JalvaTec.eForms.EPrint.Core.Domain.PrintFiles;
using JalvaTec.eForms.EPrint.Core.Utils;
using JalvaTec.eForms.Utilities.Extensions;
using JalvaTec.eForms.Utilities.IO;
using JalvaTec.eForms.Utilities.Logger.Domain;
using JalvaTec.eForms.Utilities.Logger.Services;

namespace JalvaTec.eForms.EPrint.Core.Services
{
    public class EPrintService
    {
        public ILog Log { get; set; } = LogFactoryService.Instance.GetLogger(LogKeys.EPrintService);
        public EPrintConfig Config { get; set; }
        public IoService IoService { get; set; }
        public WindowsRegistryService RegistryService { get; set; }
        public PrintProcessService PrintProcess { get; set; }
        public FormularyService FormularyService { get; set; }

        /// <summary>
        /// The same config is handed to PrintProcessService and kept in Config for the flags read
        /// during processing.
        /// </summary>
        public EPrintService(EPrintConfig config)
        {
            IoService = new IoService();
            RegistryService = new WindowsRegistryService();
            FormularyService = new FormularyService();
            PrintProcess = new PrintProcessService(config);
            Config = config;
        }

        public virtual void ProcessFile(string xmlFilePath, string printerThreadName)
        {
            Log.Debug($"Iniciando o processamento do arquivo {xmlFilePath}.");

            XmlData data = PrintProcess.LoadXmlDataFile(xmlFilePath);

            // When the data cannot be loaded, the method returns before touching the registry
            // marker or deleting the file.
            if (data.IsNull()) return;

            // Clearing the marker first means a value found later refers only to a group completed
            // in this run.
            ResetRecoveryControl(printerThreadName);

            List<PrintGroup> printGroupList = data.GetPrintGroupList();

            PrintProcess.ReplaceDynamicTray(printerThreadName, printGroupList);

            FormularyService.LoadFormularies(printGroupList, Config.ForcePclBuilder, Config.FormularyFolder);

            PrintGroup pcl5OvlLot = data.GetPrintGroupOvlLot(printGroupList);

            PrintProcess.ProcessPcl5OvlLot(pcl5OvlLot, xmlFilePath);

            List<PrintFormulary> nupFormularies = data.GetNupFormularies(printGroupList);

            PrintProcess.ProcessNup(nupFormularies);

            // PrintFormularyFilter splits a group's formularies into one list per channel, based
            // on PrintPdfDirect, ForcePclBuilder and the group's PrintSeparately. Every Process
            // call runs for each group in the order shown.
            foreach (PrintGroup group in printGroupList)
            {
                Log.Debug($"Iniciando o processamento do grupo {group.FileName} com {group.Formularies.Count} formulários.");

                PrintProcess.GenerateFormulariesPdf(group.Formularies, Config.ForcePclBuilder);

                PrintFormularyFilter pf = new PrintFormularyFilter(group.Formularies, Config.PrintPdfDirect, Config.ForcePclBuilder, group.PrintSeparately);

                PrintProcess.ProcessPdfRepository(pf.PdfRepositoryFormularies);
                PrintProcess.ProcessPdfDoc(pf.PdfDocFormularies);
                PrintProcess.ProcessPrtDataPdf(group, pf.PrtDataPdfFormularies);
                PrintProcess.ProcessPrtDataPcl(group, pf.PrtDataPclFormularies);
                PrintProcess.ProcessPcl5(group, pf.Pcl5Formularies);
                PrintProcess.ProcessLpr(pf.LprFormularies);
                PrintProcess.ProcessDps(pf.DpsFormularies);
                PrintProcess.ProcessPrintPdfDirect(pf.GhostScripFormularies);
                PrintProcess.ProcessPcl5Ovl(group, pf.Pcl5OvlFormularies, xmlFilePath);

                // The marker is written only for multi-group files, after all channels finish the
                // group. A single-group file only sees the start and end resets.
                if (printGroupList.Count > 1)
                    RegistryService.SetLastProcessedDocument(printerThreadName, group.FileName);
            }

            // The XML file is removed only after every group is done. An exception earlier leaves
            // the file in place and the marker holding the last completed group.
            IoService.DeleteFile(xmlFilePath);

            ResetRecoveryControl(printerThreadName);
        }

        /// <summary>
        /// An empty string is the marker value meaning nothing is pending for that printer thread.
        /// </summary>
        public void ResetRecoveryControl(string printerThreadName)
        {
            RegistryService.SetLastProcessedDocument(printerThreadName, string.Empty);
        }
    }
}

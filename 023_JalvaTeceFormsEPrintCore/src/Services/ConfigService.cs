/*
 * Reads the E-Print settings. GetStaticPrinterName takes the default printer name from a
 * printer.config XML file in the application base directory, and GetEPrintConfig builds an
 * EPrintConfig from Windows registry values plus that name. EPrintManagerService.StartService
 * calls them in that order, passing the first result into the second.
 */
using log4net;
using System;
using System.IO;
using System.Diagnostics;
using System.Xml.Linq;
using JalvaTec.eForms.EPrint.Core.Domain.Configs;
using JalvaTec.eForms.Utilities.Extensions;
using JalvaTec.eForms.Utilities.EventViewer;
using JalvaTec.eForms.Utilities.Logger.Services;
using JalvaTec.eForms.Utilities.Logger.Domain;
using JalvaTec.eForms.Utilities.IO;

namespace JalvaTec.eForms.EPrint.Core.Services
{
    public class ConfigService
    {
        public EventViewerService EventViewer { get; set; }
        public WindowsRegistryService RegistryService { get; set; }
        /// <summary>
        /// Each instance gets its logger from LogFactoryService under the EPrintConfigService key
        /// when it is constructed.
        /// </summary>
        public ILog Log { get; set; } = LogFactoryService.Instance.GetLogger(LogKeys.EPrintConfigService);
        public IoService IoService { get; set; }

        public ConfigService()
        {
            EventViewer = new EventViewerService();
            RegistryService = new WindowsRegistryService();
            IoService = new IoService();
        }

        public virtual string GetStaticPrinterName()
        {
            // Stays empty when the file is missing, unreadable or unparseable, or lacks the
            // element. Any exception is swallowed and only written to the event viewer as an
            // Information entry.
            string staticPrinterName = string.Empty;

            try
            {
                var path = IoService.GetBaseDirectory();

                path = Path.Combine(path, "printer.config");

                string printerConfig = IoService.ReadText(path);

                // A plain text check comes before parsing, so a file without the tag returns empty
                // and is never parsed as XML.
                if (printerConfig.Contains("ePrintPrinterDefault"))
                {
                    staticPrinterName = XDocument.Parse(printerConfig).FindElement("ePrintPrinterDefault").ValueOrDefault();
                }
            }
            catch
            {
                EventViewer.WriteMessageOnEventViewer("Arquivo de impressora padrão inválido ou inexistente", EventLogEntryType.Information, string.Empty);
            }

            return staticPrinterName;
        }

        public virtual EPrintConfig GetEPrintConfig(string staticPrinterName)
        {
            Log.Debug("Carregando as configurações do registro do E-Print.");

            var ePrintConfig = new EPrintConfig();

            ePrintConfig.EFormsFolder = RegistryService.EFormsFolder();
            ePrintConfig.StaticPrinterName = staticPrinterName;
            ePrintConfig.EnablePrintControlSequence = RegistryService.EnablePrintSequenceControl();
            ePrintConfig.EnableXmlCapture = RegistryService.EnableXmlCapture();
            ePrintConfig.ForcePclBuilder = RegistryService.ForcePclBuilder();
            ePrintConfig.PdfDocCommand = RegistryService.PdfDocCommand();
            ePrintConfig.PrintPdfDirect = RegistryService.PrintPdfDirect();
            ePrintConfig.PdfRepositoryWithoutGhostScript = RegistryService.PdfRepositoryWithoutGhostScript();

            // The three sequence-control values are read from the registry only when the feature
            // is enabled. Otherwise they keep whatever defaults EPrintConfig gives them.
            if (ePrintConfig.EnablePrintControlSequence)
            {
                ePrintConfig.PrintControlSequenceTimeWait = RegistryService.PrintSequenceControlTimeWait();
                ePrintConfig.PrintControlSequenceBytesToCheck = RegistryService.PrintSequenceControlBytesToCheck();
                ePrintConfig.PrintControlSequenceBytesToForm = RegistryService.PrintSequenceControlBytesToForm();
            }

            return ePrintConfig;
        }
    }
}

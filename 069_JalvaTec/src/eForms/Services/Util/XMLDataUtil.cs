using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.Modals;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Printer;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Util;

namespace JalvaTec.eForms.Services.Util
{
    /// <summary>
    /// Fills the XmlData parameters of the DataServices engines (NFe, CTe, CTe-OS, MDFe) from a job's print
    /// settings, and reads the form files a CTe/MDFe formulary names. The callers set the document itself (Xml,
    /// ExtraDoc, DocumentKey, FilePath) after the fill.
    /// </summary>
    public static class XMLDataUtil
    {
        #region Printers

        /// <summary>
        /// A chosen printer (the processor's PrinterId) overrides the formularies' printers; null leaves them.
        /// </summary>
        public static void FillConvertPrinterVO(AbstractXmlDataParameters param, PrinterVO printer)
        {
            if (printer == null) return;
            param.Printer = GetFormularyPrinter(printer);
        }

        public static List<DriverCommand> GetCommandsFromPrinter(PrinterVO printer)
        {
            if (printer == null || printer.Driver == null || printer.Driver.Commands == null)
                return new List<DriverCommand>();
            return printer.Driver.Commands.Select(c => new DriverCommand(c.Name, c.Command)).ToList();
        }

        private static FormularyPrinter GetFormularyPrinter(PrinterVO printer)
        {
            if (printer == null) return null;
            return new FormularyPrinter(printer.id, printer.name) { Driver = new FormularyDriver { Commands = GetCommandsFromPrinter(printer) } };
        }

        #endregion

        #region Output jobs

        public static void FillConvertNFeXmlDataVO(NFeXmlDataParameters param, TorrelioNfeJobVO job)
        {
            FillConvertEletronic(param, job);
            param.UseMedicalSummaryLine = job.UseMedicalSummaryLine;
            param.IgnoreFirstMedicalLine = job.IgnoreFirstMedicalLine;
            param.IgnoreMedicalData = job.IgnoreMedicalData;
            param.AgroupProductLots = job.AgroupProductLots;
            param.CreateAllProductsLine = job.CreateAllProductsLine;
            param.ReplicateNfciToInfAdProd = job.ReplicateNfciToInfAdProd;
            param.DynamicField = job.DynamicField;
            param.InfAdicPrintBreaker = job.InfAdicPrintBreaker;
            param.ItemsDuplicatePage1 = job.ItemsDuplicatePage1;
            param.ItemsDuplicatePage2 = job.ItemsDuplicatePage2;
            param.AddRastroToInfAdProd = job.AddRastroToInfAdProd;
            param.PrintPortal = job.PrintPortal;
            param.AddFCPInfCpl = job.AddFCPInfCpl;
            param.OrderItemsAlphabetically = job.OrderItemsAlphabetically;
            param.InfAdicInfCplLineBreakerCharacters = job.InfAdicInfCplLineBreakerCharacters ?? string.Empty;
            param.ContingencyJobEPECTotalPrint = job.ContingencyEPECTotalPrint;
            param.ALTERNATIVECONTINGENCYTYPE = job.ContingencyType;
            param.PRINTCCE = job.PrintCCe ? 1 : 0;
            param.CertName = job.CertName;
        }

        public static void FillConvertCTeXmlDataVO(CTeXmlDataParameters param, TorrelioCteJobVO job)
        {
            FillConvertEletronic(param, job);
            param.IsAmbienteCentral = GeneralSettings.Instance.CentralConfig.IsCentralAmbient;
            param.HideRemDocuments = job.HideRemDocuments;
            param.NotPrintDetVag = job.NotPrintDetVag;
            param.RawData = job.RawData ?? string.Empty;
            param.RawDataContingency = job.RawDataContingency ?? string.Empty;
            param.PjlHeaderCTe = job.PjlHeaderCTe ?? string.Empty;
            param.PjlFooterCTe = job.PjlFooterCTe ?? string.Empty;
            param.InfCteComplxObsLineBreakerCharacters = job.InfCteComplxObsLineBreakerCharacters ?? string.Empty;
            param.InfCteComplxObsPrintBreaker = job.InfCteComplxObsPrintBreaker;
            param.AddQRCodeValue = job.AddQRCodeValue;
            param.CertName = job.CertName;
            param.TotalPrint = job.TotalPrint;
            param.FormularyCTe = job.FormularyCTe;
            param.ContingencyFormularyCTe = job.ContingencyFormularyCTe;
            param.PrinterCTe = GetFormularyPrinter(job.Printer);
            param.PrinterContingencyCTe = GetFormularyPrinter(job.PrinterContingency);
        }

        /// <summary>
        /// The portrait formularies are the MDF-e job's own (an entry job's formulary becomes its portrait one).
        /// </summary>
        public static void FillConvertMDFeXmlDataVO(MDFeXmlDataParameters param, TorrelioMDFeJobVO job)
        {
            FillConvertEletronic(param, job);
            param.IsAmbienteCentral = GeneralSettings.Instance.CentralConfig.IsCentralAmbient;
            param.HideRemDocuments = job.HideRemDocuments;
            param.AddRenavamToPlate = job.AddRenavamToPlate;
            param.AddValueQRCode = job.AddValueQRCode;
            param.NotPrintDetVag = job.NotPrintDetVag;
            param.RawData = job.RawData ?? string.Empty;
            param.RawDataContingency = job.RawDataContingency ?? string.Empty;
            param.PjlHeaderMDFe = job.PjlHeaderMDFe ?? string.Empty;
            param.PjlFooterMDFe = job.PjlFooterMDFe ?? string.Empty;
            param.InfAdicInfCplLineBreakerCharacters = job.InfAdicInfCplLineBreakerCharacters ?? string.Empty;
            param.InfAdicPrintBreaker = job.InfAdicPrintBreaker;
            param.CertName = job.CertName;
            param.TotalPrint = job.TotalPrint;
            param.FormularyMDFe = job.PortraitFormularyMDFe;
            param.ContingencyFormularyMDFe = job.PortraitContingencyFormularyMDFe;
            param.PrinterMDFe = GetFormularyPrinter(job.Printer);
            param.PrinterContingencyMDFe = GetFormularyPrinter(job.PrinterContingency);
        }

        private static void FillConvertEletronic(AbstractXmlDataParameters param, TORRELIOEletronicJobVO job)
        {
            FillConvertJob(param, job);
            param.Grouped = job.Grouped;
            param.SequentialPrint = job.SequentialPrint;
            param.AUTOMATENULLIFYNORMAL = job.AutomateNullifyNormal ? 1 : 0;
            param.AUTOMATECANINU = job.AutomateCanInu ? 1 : 0;
            param.AUTOMATECONTINGDOCGEN = job.AutomateContingencyDocumentsGenerationSend ? 1 : 0;
            param.AUTOMATECONTINGDOCGENRET = job.AutomateContingencyDocumentsGenerationReturn ? 1 : 0;
            param.REUSESERIENDOCNORMAL = job.ReuseSerieAndNDocNormal ? 1 : 0;
        }

        private static void FillConvertJob(AbstractXmlDataParameters param, TorrelioJobVO job)
        {
            param.JobName = job.jobName;
            param.PjlHeader = job.PjlHeaderData ?? string.Empty;
            param.PjlFooter = job.pjlFooterData ?? string.Empty;
            param.RemoveSpecialChar = job.RemoveSpecialAndAccentedCharacters;
            param.Formulary = job.Formulary != null ? job.Formulary.Cast<FormularyDefault>().ToList() : new List<FormularyDefault>();
            param.AutomaticFields = job.AutomaticFields ?? param.AutomaticFields;
        }

        #endregion

        #region Entry jobs

        /// <summary>
        /// An entry NF-e job prints its two DANFE parts (upper with the lower nested under it); a document without
        /// delivery/withdraw places uses the parts configured for that case when there are any.
        /// </summary>
        public static void FillConvertEntryNFeXmlDataVO(NFeXmlDataParameters param, TorrelioEntryNFeJobVO job, bool hasDeliveryOrWithdraw, bool converterCodigosParaString)
        {
            var config = job.XMLConfig;
            bool useWithout = !hasDeliveryOrWithdraw && !string.IsNullOrEmpty(config.PortraitWithoutDeliveryOrWithdraw1);

            var upper = new FormularyVO
            {
                IsDanfe = true,
                Norder = 1,
                Path = useWithout ? config.PortraitWithoutDeliveryOrWithdraw1 : config.Formulary1,
                NumberItems = useWithout ? config.QtyItemsPortraitWithoutDeliveryOrWithdraw1 : config.QtyItemsFormulary1,
                PathLandscape = (!hasDeliveryOrWithdraw && !string.IsNullOrEmpty(config.LandscapeWithoutDeliveryOrWithdraw1)) ? config.LandscapeWithoutDeliveryOrWithdraw1 : config.FormularyLandscape1,
                NumberItemsLandscape = (!hasDeliveryOrWithdraw && !string.IsNullOrEmpty(config.LandscapeWithoutDeliveryOrWithdraw1)) ? config.QtyItemsLandscapeWithoutDeliveryOrWithdraw1 : config.QtyItemsFormularyLandscape1,
                FormularyType = config.FormularyType,
                TotalPrint = 1,
                RawData = config.RawData ?? string.Empty
            };
            var lower = new FormularyVO
            {
                IsDanfe = true,
                Norder = 2,
                Path = useWithout ? config.PortraitWithoutDeliveryOrWithdraw2 : config.Formulary2,
                NumberItems = useWithout ? config.QtyItemsPortraitWithoutDeliveryOrWithdraw2 : config.QtyItemsFormulary2,
                PathLandscape = (!hasDeliveryOrWithdraw && !string.IsNullOrEmpty(config.LandscapeWithoutDeliveryOrWithdraw2)) ? config.LandscapeWithoutDeliveryOrWithdraw2 : config.FormularyLandscape2,
                NumberItemsLandscape = (!hasDeliveryOrWithdraw && !string.IsNullOrEmpty(config.LandscapeWithoutDeliveryOrWithdraw2)) ? config.QtyItemsLandscapeWithoutDeliveryOrWithdraw2 : config.QtyItemsFormularyLandscape2,
                FormularyType = config.FormularyType,
                TotalPrint = 1,
                RawData = config.RawData ?? string.Empty,
                ParentFormulary = upper
            };
            upper.Formularies.Add(lower);

            param.JobName = job.jobName;
            param.Grouped = true;
            param.PjlHeader = job.PjlHeaderData ?? string.Empty;
            param.PjlFooter = job.pjlFooterData ?? string.Empty;
            param.Formulary = new List<FormularyDefault> { upper };
            param.IgnoreMedicalData = config.IgnoreMedicalData;
            param.InfAdicPrintBreaker = config.InfAdicPrintBreaker;
            param.DynamicField = job.DynamicField;
            param.CertName = job.CertName;
            param.ConvertCodesToString = converterCodigosParaString;
        }

        public static void FillConvertEntryCTeXmlDataVO(CTeXmlDataParameters param, TorrelioEntryCTeJobVO job, bool converterCodigosParaString)
        {
            param.JobName = job.jobName;
            param.Grouped = true;
            param.IsAmbienteCentral = GeneralSettings.Instance.CentralConfig.IsCentralAmbient;
            param.TotalPrint = 1;
            param.FormularyCTe = job.FormularyCTe;
            param.CertName = job.CertName;
            param.ConvertCodesToString = converterCodigosParaString;
        }

        public static void FillConvertEntryMDFeXmlDataVO(MDFeXmlDataParameters param, TorrelioEntryMDFeJobVO job)
        {
            param.JobName = job.jobName;
            param.Grouped = true;
            param.IsAmbienteCentral = GeneralSettings.Instance.CentralConfig.IsCentralAmbient;
            param.TotalPrint = 1;
            param.FormularyMDFe = job.FormularyMDFe;
            param.CertName = job.CertName;
        }

        public static void FillConvertEntryCTeOSXmlDataVO(CTeOSXmlDataParameters param, TorrelioEntryCTeOSJobVO job)
        {
            FillConvertCTeOSXmlDataVO(param, job, false);
        }

        public static void FillConvertCTeOSXmlDataVO(CTeOSXmlDataParameters param, TorrelioEntryCTeOSJobVO job, bool converterCodigosParaString)
        {
            param.JobName = job.jobName;
            param.Grouped = true;
            param.IsAmbienteCentral = GeneralSettings.Instance.CentralConfig.IsCentralAmbient;
            param.TotalPrint = 1;
            param.FormularyCTeOS = job.FormularyCTeOS;
            param.ConvertCodesToString = converterCodigosParaString;
        }

        #endregion

        #region Formularies

        /// <summary>
        /// The form files (first and second page of every modal) a CTe formulary names.
        /// </summary>
        public static List<string> GetCteFormularyFiles(FormularyCTe formulary)
        {
            var files = new List<string>();
            if (formulary == null) return files;

            var modals = new List<ModalConfigBase>
            {
                formulary.RoadModal, formulary.RoadModal?.ClosedBurden, formulary.RoadModal?.DangerousBurden, formulary.RoadModal?.FractionedDangerousBurden,
                formulary.RoadModal?.FractionedBurden, formulary.RoadModal?.NewVehiclesClosed, formulary.RoadModal?.NewVehiclesFractioned,
                formulary.RoadModal300?.Burden, formulary.RoadModal300?.NewVehicles,
                formulary.WaySewerModal, formulary.MultiModal, formulary.WayWaterModal, formulary.RailRoadModal,
                formulary.PlaneRoadModal, formulary.PlaneRoadModal?.DangerousBurden
            };
            foreach (var modal in modals.Where(m => m != null))
                AddFiles(files, modal.FileNameFirstPage, modal.FileNameSecondPage);
            if (formulary.SupplementedModal != null)
                AddFiles(files, formulary.SupplementedModal.FileNameFirstPage, formulary.SupplementedModal.FileNameSecondPage);
            return files;
        }

        public static List<string> GetMdfeFormularyFiles(FormularyMDFe formulary)
        {
            var files = new List<string>();
            if (formulary == null) return files;
            foreach (var modal in new[] { formulary.RoadModal, formulary.RailRoadModal, formulary.WayAirModal, formulary.WayWaterModal }.Where(m => m != null))
                AddFiles(files, modal.FileNameFirstPage, modal.FileNameSecondPage);
            return files;
        }

        private static void AddFiles(List<string> files, params string[] names)
        {
            foreach (var name in names)
                if (!string.IsNullOrEmpty(name) && !files.Contains(name)) files.Add(name);
        }

        /// <summary>
        /// Whether the CTe formulary has the form the document needs: a complementary CTe (tpCTe 1) the supplemented
        /// form, any other the form of its modal (ide/modal 01..06) and kind (new vehicles, dangerous burden; on
        /// layout 2.00 also full or fractioned burden by infCTeNorm/lota). An unknown modal has none.
        /// </summary>
        public static bool HasModalFormulary(string eXml, FormularyCTe formulary)
        {
            XDocument xdoc = XDocument.Parse(eXml);
            XElement ide = First(xdoc, "ide");
            string version = (string)First(xdoc, "infCte")?.Attribute("versao") ?? string.Empty;
            bool layout300 = version == "3.00" || version == "4.00";

            if (Convert.ToInt32(Child(ide, "tpCTe")) == 1)
                return HasFile(formulary.SupplementedModal?.FileNameFirstPage);

            bool newVehicles = eXml.IndexOf("<veicNovos>") != -1;
            bool dangerous = eXml.IndexOf("<peri>") != -1;

            switch (Child(ide, "modal"))
            {
                case "01":
                    if (layout300)
                        return HasFile(newVehicles ? formulary.RoadModal300?.NewVehicles?.FileNameFirstPage : formulary.RoadModal300?.Burden?.FileNameFirstPage);
                    bool full = Child(First(xdoc, "infCTeNorm"), "lota") == "1";
                    ModalConfigBase road = full
                        ? (dangerous ? formulary.RoadModal?.DangerousBurden : newVehicles ? (ModalConfigBase)formulary.RoadModal?.NewVehiclesClosed : formulary.RoadModal?.ClosedBurden)
                        : (dangerous ? formulary.RoadModal?.FractionedDangerousBurden : newVehicles ? (ModalConfigBase)formulary.RoadModal?.NewVehiclesFractioned : formulary.RoadModal?.FractionedBurden);
                    return HasFile(road?.FileNameFirstPage);
                case "02":
                    return HasFile(layout300 && dangerous ? formulary.PlaneRoadModal?.DangerousBurden?.FileNameFirstPage : formulary.PlaneRoadModal?.FileNameFirstPage);
                case "03":
                    return HasFile(formulary.WayWaterModal?.FileNameFirstPage);
                case "04":
                    return HasFile(formulary.RailRoadModal?.FileNameFirstPage);
                case "05":
                    return HasFile(formulary.WaySewerModal?.FileNameFirstPage);
                case "06":
                    return HasFile(formulary.MultiModal?.FileNameFirstPage);
                default:
                    return false;
            }
        }

        /// <summary>
        /// A CTe-OS formulary has a single (road) form.
        /// </summary>
        public static bool HasModalFormularyCTeOS(FormularyCTeOS formulary)
        {
            return HasFile(formulary?.RoadModal?.FileNameFirstPage);
        }

        private static bool HasFile(string fileName)
        {
            return !string.IsNullOrEmpty(fileName);
        }

        private static XElement First(XContainer container, string localName)
        {
            return container?.Descendants().FirstOrDefault(x => x.Name.LocalName == localName);
        }

        private static string Child(XElement element, string localName)
        {
            return element?.Elements().FirstOrDefault(x => x.Name.LocalName == localName)?.Value;
        }

        #endregion
    }
}

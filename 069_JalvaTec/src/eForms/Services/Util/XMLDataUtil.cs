using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.Modals;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Printer;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System.Xml.Linq;

namespace JalvaTec.eForms.Services.Util
{
    /// <summary>
    /// Fills the XmlData conversion parameters (052's XmlDataParameters) from a job's print
    /// settings, and the formulary checks and lists that go with them. The contingency copy counts
    /// come from the general settings; the callers change what differs in their case afterwards.
    /// </summary>
    public static class XMLDataUtil
    {
        #region Emission jobs

        public static void FillConvertNFeXmlDataVO(this NFeXmlDataParameters parameters, TorrelioNfeJobVO job)
        {
            FillCommon(parameters, job);
            parameters.UseMedicalSummaryLine = job.UseMedicalSummaryLine;
            parameters.IgnoreFirstMedicalLine = job.IgnoreFirstMedicalLine;
            parameters.IgnoreMedicalData = job.IgnoreMedicalData;
            parameters.AgroupProductLots = job.AgroupProductLots;
            parameters.CreateAllProductsLine = job.CreateAllProductsLine;
            parameters.ReplicateNfciToInfAdProd = job.ReplicateNfciToInfAdProd;
            parameters.AddRastroToInfAdProd = job.AddRastroToInfAdProd;
            parameters.AddFCPInfCpl = job.AddFCPInfCpl;
            parameters.OrderItemsAlphabetically = job.OrderItemsAlphabetically;
            parameters.PrintPortal = job.PrintPortal;
            parameters.DynamicField = job.DynamicField;
            parameters.InfAdicPrintBreaker = job.InfAdicPrintBreaker;
            parameters.InfAdicInfCplLineBreakerCharacters = job.InfAdicInfCplLineBreakerCharacters ?? string.Empty;
            parameters.ItemsDuplicatePage1 = job.ItemsDuplicatePage1;
            parameters.ItemsDuplicatePage2 = job.ItemsDuplicatePage2;
            parameters.ALTERNATIVECONTINGENCYTYPE = job.ContingencyType;
            parameters.PRINTCCE = job.PrintCCe ? 1 : 0;
            parameters.ContingencyJobEPECTotalPrint = job.ContingencyEPECTotalPrint;

            var settings = GeneralSettings.Instance.GeneralSettingsConfig;
            if (settings != null)
            {
                parameters.RemoveCDATAInfAdProd = settings.RemoveCDATAInfAdProd;
                if (settings.ContingencyFSDATotalPrintNFe > 0) parameters.ContingencyFSDATotalPrint = settings.ContingencyFSDATotalPrintNFe;
                if (settings.ContingencyEPECTotalPrintNFe > 0) parameters.ContingencyGeneralEPECTotalPrint = settings.ContingencyEPECTotalPrintNFe;
            }
        }

        public static void FillConvertCTeXmlDataVO(this CTeXmlDataParameters parameters, TorrelioCteJobVO job)
        {
            FillCommon(parameters, job);
            parameters.IsAmbienteCentral = GeneralSettings.Instance.CentralConfig != null && GeneralSettings.Instance.CentralConfig.IsCentralAmbient;
            parameters.HideRemDocuments = job.HideRemDocuments;
            parameters.NotPrintDetVag = job.NotPrintDetVag;
            parameters.AddQRCodeValue = job.AddQRCodeValue;
            parameters.RawData = job.RawData ?? string.Empty;
            parameters.RawDataContingency = job.RawDataContingency ?? string.Empty;
            parameters.PjlHeaderCTe = job.PjlHeaderCTe ?? string.Empty;
            parameters.PjlFooterCTe = job.PjlFooterCTe ?? string.Empty;
            parameters.InfCteComplxObsLineBreakerCharacters = job.InfCteComplxObsLineBreakerCharacters ?? string.Empty;
            parameters.InfCteComplxObsPrintBreaker = job.InfCteComplxObsPrintBreaker;
            parameters.TotalPrint = job.TotalPrint;
            parameters.FormularyCTe = job.FormularyCTe;
            parameters.ContingencyFormularyCTe = job.ContingencyFormularyCTe;
            parameters.PrinterCTe = ToFormularyPrinter(job.Printer);
            parameters.PrinterContingencyCTe = ToFormularyPrinter(job.PrinterContingency);

            var settings = GeneralSettings.Instance.GeneralSettingsConfig;
            if (settings != null)
            {
                if (settings.ContingencyFSDATotalPrintCTe > 0) parameters.ContingencyFSDATotalPrint = settings.ContingencyFSDATotalPrintCTe;
                if (settings.ContingencyEPECTotalPrintCTe > 0) parameters.ContingencyGeneralEPECTotalPrint = settings.ContingencyEPECTotalPrintCTe;
                if (settings.ContingencyOffLineTotalPrintCTe > 0) parameters.ContingencyOffLineTotalPrint = settings.ContingencyOffLineTotalPrintCTe;
            }
        }

        /// <summary>
        /// In the central environment the job's orientation flag picks the portrait or landscape
        /// DAMDFE forms; elsewhere the portrait ones print.
        /// </summary>
        public static void FillConvertMDFeXmlDataVO(this MDFeXmlDataParameters parameters, TorrelioMDFeJobVO job)
        {
            FillCommon(parameters, job);
            bool central = GeneralSettings.Instance.CentralConfig != null && GeneralSettings.Instance.CentralConfig.IsCentralAmbient;
            bool landscape = central && !job.PrintDAMDFeInPortrait && job.LandscapeFormularyMDFe != null;
            parameters.IsAmbienteCentral = central;
            parameters.HideRemDocuments = job.HideRemDocuments;
            parameters.NotPrintDetVag = job.NotPrintDetVag;
            parameters.AddRenavamToPlate = job.AddRenavamToPlate;
            parameters.AddValueQRCode = job.AddValueQRCode;
            parameters.PrintOriginaryDoc = job.PrintOriginaryDoc;
            parameters.ConstrastCNPJCPFSerieNumberDoc = job.ConstrastCNPJCPFSerieNumberDoc;
            parameters.RawData = job.RawData ?? string.Empty;
            parameters.RawDataContingency = job.RawDataContingency ?? string.Empty;
            parameters.PjlHeaderMDFe = job.PjlHeaderMDFe ?? string.Empty;
            parameters.PjlFooterMDFe = job.PjlFooterMDFe ?? string.Empty;
            parameters.InfAdicInfCplLineBreakerCharacters = job.InfAdicInfCplLineBreakerCharacters ?? string.Empty;
            parameters.InfAdicPrintBreaker = job.InfAdicPrintBreaker;
            parameters.TotalPrint = job.TotalPrint;
            parameters.FormularyMDFe = landscape ? job.LandscapeFormularyMDFe : job.PortraitFormularyMDFe;
            parameters.ContingencyFormularyMDFe = landscape ? job.LandscapeContingencyFormularyMDFe : job.PortraitContingencyFormularyMDFe;
            parameters.PrinterMDFe = ToFormularyPrinter(job.Printer);
            parameters.PrinterContingencyMDFe = ToFormularyPrinter(job.PrinterContingency);

            var settings = GeneralSettings.Instance.GeneralSettingsConfig;
            if (settings != null && settings.ContingencyTotalPrintMDFe > 0)
                parameters.ContingencyTotalPrint = settings.ContingencyTotalPrintMDFe;
        }

        /// <summary>
        /// The printer chosen at run time for the document (none: the formularies' own printers).
        /// </summary>
        public static void FillConvertPrinterVO(this AbstractXmlDataParameters parameters, PrinterVO printer)
        {
            if (printer == null) return;
            parameters.Printer = ToFormularyPrinter(printer);
        }

        /// <summary>
        /// The printer's driver commands in the form the XmlData engines read.
        /// </summary>
        public static List<DriverCommand> GetCommandsFromPrinter(PrinterVO printer)
        {
            if (printer == null || printer.Driver == null || printer.Driver.Commands == null)
                return new List<DriverCommand>();
            return printer.Driver.Commands.Select(c => new DriverCommand(c.Name, c.Command)).ToList();
        }

        #endregion

        #region Entry jobs

        /// <summary>
        /// The two-part DANFE of the entry job (upper part with the lower part beneath it), with the
        /// landscape forms; when the document has no delivery or withdrawal place and forms without
        /// that block are set, those print.
        /// </summary>
        public static void FillConvertEntryNFeXmlDataVO(this NFeXmlDataParameters parameters, TorrelioEntryNFeJobVO job, bool hasDeliveryOrWithdraw, bool converterCodigosParaString)
        {
            var config = job.XMLConfig;
            FillEntryCommon(parameters, job, converterCodigosParaString);
            parameters.IgnoreMedicalData = config.IgnoreMedicalData;
            parameters.InfAdicPrintBreaker = config.InfAdicPrintBreaker;
            parameters.DynamicField = job.DynamicField;

            var upper = new FormularyVO
            {
                IsDanfe = true,
                InsertInCold = true,
                Norder = 1,
                TotalPrint = 1,
                TotalPrintLandscape = 1,
                RawData = config.RawData ?? string.Empty,
                Path = config.Formulary1,
                NumberItems = config.QtyItemsFormulary1,
                PathLandscape = config.FormularyLandscape1,
                NumberItemsLandscape = config.QtyItemsFormularyLandscape1,
                PathWithoutDeliveryOrWithdrawLandscape = config.LandscapeWithoutDeliveryOrWithdraw1,
                NumberItemsWithoutDeliveryOrWithdrawLandscape = config.QtyItemsLandscapeWithoutDeliveryOrWithdraw1
            };
            var lower = new FormularyVO
            {
                IsDanfe = true,
                InsertInCold = true,
                Norder = 2,
                TotalPrint = 1,
                TotalPrintLandscape = 1,
                RawData = config.RawData ?? string.Empty,
                Path = config.Formulary2,
                NumberItems = config.QtyItemsFormulary2,
                PathLandscape = config.FormularyLandscape2,
                NumberItemsLandscape = config.QtyItemsFormularyLandscape2,
                PathWithoutDeliveryOrWithdrawLandscape = config.LandscapeWithoutDeliveryOrWithdraw2,
                NumberItemsWithoutDeliveryOrWithdrawLandscape = config.QtyItemsLandscapeWithoutDeliveryOrWithdraw2,
                ParentFormulary = upper
            };

            if (!hasDeliveryOrWithdraw)
            {
                UseWithoutDeliveryOrWithdraw(upper, config.PortraitWithoutDeliveryOrWithdraw1, config.QtyItemsPortraitWithoutDeliveryOrWithdraw1);
                UseWithoutDeliveryOrWithdraw(lower, config.PortraitWithoutDeliveryOrWithdraw2, config.QtyItemsPortraitWithoutDeliveryOrWithdraw2);
            }

            upper.PathContingency = upper.Path;
            upper.NumberItemsContingency = upper.NumberItems;
            upper.PathContingencyLandscape = upper.PathLandscape;
            upper.NumberItemsContingencyLandscape = upper.NumberItemsLandscape;
            lower.PathContingency = lower.Path;
            lower.NumberItemsContingency = lower.NumberItems;
            lower.PathContingencyLandscape = lower.PathLandscape;
            lower.NumberItemsContingencyLandscape = lower.NumberItemsLandscape;

            if (!string.IsNullOrEmpty(lower.Path))
                upper.Formularies.Add(lower);
            parameters.Formulary = new List<FormularyDefault> { upper };
        }

        public static void FillConvertEntryCTeXmlDataVO(this CTeXmlDataParameters parameters, TorrelioEntryCTeJobVO job, bool converterCodigosParaString)
        {
            FillEntryCommon(parameters, job, converterCodigosParaString);
            parameters.IsAmbienteCentral = GeneralSettings.Instance.CentralConfig != null && GeneralSettings.Instance.CentralConfig.IsCentralAmbient;
            parameters.TotalPrint = 1;
            parameters.FormularyCTe = job.FormularyCTe;
            parameters.ContingencyFormularyCTe = job.FormularyCTe;
        }

        /// <summary>
        /// The CTe OS form of the job (its normal form also serves in contingency), one copy.
        /// </summary>
        public static void FillConvertCTeOSXmlDataVO(this CTeOSXmlDataParameters parameters, TorrelioEntryCTeOSJobVO job, bool converterCodigosParaString)
        {
            FillEntryCommon(parameters, job, converterCodigosParaString);
            parameters.IsAmbienteCentral = GeneralSettings.Instance.CentralConfig != null && GeneralSettings.Instance.CentralConfig.IsCentralAmbient;
            parameters.TotalPrint = 1;
            parameters.FormularyCTeOS = job.FormularyCTeOS;
            parameters.ContingencyFormularyCTeOS = job.FormularyCTeOS;
        }

        public static void FillConvertEntryCTeOSXmlDataVO(this CTeOSXmlDataParameters parameters, TorrelioEntryCTeOSJobVO job)
        {
            FillConvertCTeOSXmlDataVO(parameters, job, false);
        }

        public static void FillConvertEntryMDFeXmlDataVO(this MDFeXmlDataParameters parameters, TorrelioEntryMDFeJobVO job)
        {
            FillEntryCommon(parameters, job, false);
            parameters.IsAmbienteCentral = GeneralSettings.Instance.CentralConfig != null && GeneralSettings.Instance.CentralConfig.IsCentralAmbient;
            parameters.TotalPrint = 1;
            parameters.FormularyMDFe = job.FormularyMDFe;
            parameters.ContingencyFormularyMDFe = job.FormularyMDFe;
        }

        #endregion

        #region Formularies

        /// <summary>
        /// Whether the CTe form has the page the document needs: the complement form for a
        /// complementary CTe, else the form of its modal (for the road and air modals, of its kind
        /// of load), as 015's XmlDataHelper decides it.
        /// </summary>
        public static bool HasModalFormulary(string eXml, FormularyCTe formulary)
        {
            XDocument xdoc = XDocument.Parse(eXml.RemoveNamespaceFromXml());
            string sXml = xdoc.ToString();
            string version = xdoc.FindElement("infCte").FindAttribute("versao").ValueOrDefault();
            var tpCTe = (CTeTypeEnum)System.Convert.ToInt32(xdoc.FindElement("ide").FindChild("tpCTe").ValueOrDefault());

            if (tpCTe == CTeTypeEnum.Complemento)
                return HasFile(formulary.SupplementedModal?.FileNameFirstPage);

            bool v300 = version == "3.00" || version == "4.00";
            switch (xdoc.FindElement("ide").FindChild("modal").ValueOrDefault())
            {
                case "01":
                    if (v300)
                        return HasFile(sXml.IndexOf("<veicNovos>") != -1 ? formulary.RoadModal300?.NewVehicles?.FileNameFirstPage : formulary.RoadModal300?.Burden?.FileNameFirstPage);
                    bool full = sXml.IndexOf("<infCTeNorm") > -1 && xdoc.FindElement("infCTeNorm").FindChild("lota").ValueOrDefault() == "1";
                    ModalConfigBase road = full ? formulary.RoadModal.ClosedBurden : formulary.RoadModal.FractionedBurden;
                    if (sXml.IndexOf("<veicNovos>") != -1) road = full ? formulary.RoadModal.NewVehiclesClosed : formulary.RoadModal.NewVehiclesFractioned;
                    if (sXml.IndexOf("<peri>") != -1) road = full ? formulary.RoadModal.DangerousBurden : formulary.RoadModal.FractionedDangerousBurden;
                    return HasFile(road?.FileNameFirstPage);
                case "02":
                    if (v300 && sXml.IndexOf("<peri>") != -1)
                        return HasFile(formulary.PlaneRoadModal?.DangerousBurden?.FileNameFirstPage);
                    return HasFile(formulary.PlaneRoadModal?.FileNameFirstPage);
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
        /// Whether the MDFe form has the page of the document's modal (1 road, 2 air, 3 waterway,
        /// 4 railway).
        /// </summary>
        public static bool HasModalFormulary(string eXml, FormularyMDFe formulary)
        {
            if (formulary == null) return false;
            XDocument xdoc = XDocument.Parse(eXml.RemoveNamespaceFromXml());
            switch (xdoc.FindElement("ide").FindChild("modal").ValueOrDefault())
            {
                case "1": return HasFile(formulary.RoadModal?.FileNameFirstPage);
                case "2": return HasFile(formulary.WayAirModal?.FileNameFirstPage);
                case "3": return HasFile(formulary.WayWaterModal?.FileNameFirstPage);
                case "4": return HasFile(formulary.RailRoadModal?.FileNameFirstPage);
                default: return false;
            }
        }

        /// <summary>
        /// The CTe OS has the road modal only.
        /// </summary>
        public static bool HasModalFormularyCTeOS(FormularyCTeOS formulary)
        {
            return formulary != null && HasFile(formulary.RoadModal?.FileNameFirstPage);
        }

        /// <summary>
        /// Every form file (first and second pages of each modal and kind of load) the CTe form names.
        /// </summary>
        public static List<string> GetCteFormularyFiles(FormularyCTe formulary)
        {
            var files = new List<string>();
            if (formulary == null) return files;
            AddFiles(files, formulary.RoadModal, formulary.RoadModal?.ClosedBurden, formulary.RoadModal?.DangerousBurden, formulary.RoadModal?.FractionedBurden,
                formulary.RoadModal?.NewVehiclesClosed, formulary.RoadModal?.NewVehiclesFractioned, formulary.RoadModal300?.Burden, formulary.RoadModal300?.NewVehicles,
                formulary.WaySewerModal, formulary.MultiModal, formulary.WayWaterModal, formulary.RailRoadModal, formulary.PlaneRoadModal, formulary.PlaneRoadModal?.DangerousBurden);
            if (formulary.SupplementedModal != null)
            {
                AddFile(files, formulary.SupplementedModal.FileNameFirstPage);
                AddFile(files, formulary.SupplementedModal.FileNameSecondPage);
            }
            return files;
        }

        /// <summary>
        /// Every form file (first and second pages of each modal) the MDFe form names.
        /// </summary>
        public static List<string> GetMdfeFormularyFiles(FormularyMDFe formulary)
        {
            var files = new List<string>();
            if (formulary == null) return files;
            AddFiles(files, formulary.RoadModal, formulary.RailRoadModal, formulary.WayAirModal, formulary.WayWaterModal);
            return files;
        }

        /// <summary>
        /// The parameters as the XML the XmlData service reads (root ConvertNFeXmlDataVO and so on).
        /// </summary>
        public static string SerializeXmlData(AbstractXmlDataParameters parameters)
        {
            return JalvaTec.eForms.VO.Util.CoreUtil.SerializeWithoutNamespace(parameters);
        }

        #endregion

        #region Private

        private static void FillCommon(AbstractXmlDataParameters parameters, TORRELIOEletronicJobVO job)
        {
            parameters.JobName = job.jobName;
            parameters.Grouped = job.Grouped;
            parameters.SequentialPrint = job.SequentialPrint;
            parameters.PjlHeader = job.PjlHeaderData ?? string.Empty;
            parameters.PjlFooter = job.PjlFooterData ?? string.Empty;
            parameters.FormatFields = job.FormatFieldsCollection ?? new FormatFields();
            parameters.ClearableFields = job.ClearableFieldsCollection;
            parameters.AUTOMATENULLIFYNORMAL = job.AutomateNullifyNormal ? 1 : 0;
            parameters.AUTOMATECANINU = job.AutomateCanInu ? 1 : 0;
            parameters.AUTOMATECONTINGDOCGEN = job.AutomateContingencyDocumentsGenerationSend ? 1 : 0;
            parameters.AUTOMATECONTINGDOCGENRET = job.AutomateContingencyDocumentsGenerationReturn ? 1 : 0;
            parameters.REUSESERIENDOCNORMAL = job.ReuseSerieAndNDocNormal ? 1 : 0;
            FillJobFormularies(parameters, job);
        }

        private static void FillEntryCommon(AbstractXmlDataParameters parameters, TorrelioEntryJobVO job, bool converterCodigosParaString)
        {
            parameters.JobName = job.jobName;
            parameters.Grouped = true;
            parameters.PjlHeader = job.PjlHeaderData ?? string.Empty;
            parameters.PjlFooter = job.pjlFooterData ?? string.Empty;
            parameters.ConvertCodesToString = converterCodigosParaString;
            FillJobFormularies(parameters, job);
        }

        private static void FillJobFormularies(AbstractXmlDataParameters parameters, TorrelioJobVO job)
        {
            parameters.Formulary = job.Formulary != null ? job.Formulary.Cast<FormularyDefault>().ToList() : new List<FormularyDefault>();
            parameters.AutomaticFields = job.AutomaticFields ?? new List<AutomaticField>();
        }

        private static void UseWithoutDeliveryOrWithdraw(FormularyDefault formulary, string path, int numberItems)
        {
            if (string.IsNullOrWhiteSpace(path) || numberItems <= 0) return;
            formulary.Path = path;
            formulary.NumberItems = numberItems;
            formulary.PathWithoutDeliveryOrWithdraw = path;
            formulary.NumberItemsWithoutDeliveryOrWithdraw = numberItems;
        }

        private static FormularyPrinter ToFormularyPrinter(PrinterVO printer)
        {
            if (printer == null) return null;
            return new FormularyPrinter(printer.id, printer.name) { Driver = new FormularyDriver { Commands = GetCommandsFromPrinter(printer) } };
        }

        private static bool HasFile(string fileName)
        {
            return !string.IsNullOrEmpty(fileName);
        }

        private static void AddFiles(List<string> files, params ModalConfigBase[] modals)
        {
            foreach (var modal in modals.Where(m => m != null))
            {
                AddFile(files, modal.FileNameFirstPage);
                AddFile(files, modal.FileNameSecondPage);
            }
        }

        private static void AddFile(List<string> files, string file)
        {
            if (!string.IsNullOrEmpty(file) && !files.Contains(file)) files.Add(file);
        }

        #endregion
    }
}

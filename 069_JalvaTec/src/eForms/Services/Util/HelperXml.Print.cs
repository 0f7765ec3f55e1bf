using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Util;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;

namespace JalvaTec.Services.Util
{
    /// <summary>
    /// Marks the XML of a document before it is printed or sent to forms, as 015's XmlHelper and the
    /// CTe helper do, reading what they need (reprint status, original document, EPEC register) from
    /// the log document and process services. Any failure leaves the XML as it was.
    /// </summary>
    public static partial class HelperXml
    {
        /// <summary>
        /// Adds msgRePrint to ide: always when verifyStatus is false, else only when the document was
        /// already printed (Reprinted status).
        /// </summary>
        public static string GetXmlWithRePrintMessage(long logDocId, string eXml, string msgReprint, bool verifyStatus = true)
        {
            try
            {
                if (!verifyStatus || LogDocumentService.HasStatus(logDocId, LogDocumentStatusEnum.Reprinted))
                    eXml = eXml.Replace("</ide>", string.Format("<msgRePrint>{0}</msgRePrint>", msgReprint) + "</ide>");
            }
            catch { }
            return eXml;
        }

        /// <summary>
        /// For a document not issued normally (tpEmis other than 1) that has an original document,
        /// adds descDocOriginal (the original's number and series) to ide.
        /// </summary>
        public static string GetXmlWithDescDocOriginal(long logDocId, string eXml)
        {
            try
            {
                if (!eXml.Contains("<tpEmis>1"))
                {
                    long parentId = LogDocumentService.GetParentLogDocId(logDocId);
                    LogDocumentVO parentLogDoc = parentId > 0 ? LogDocumentService.FindLogDocumentById(parentId) : null;
                    if (parentLogDoc != null)
                    {
                        var descDocOriginal = string.Format("<descDocOriginal>Documento original: Nº {0} Série {1}</descDocOriginal>", parentLogDoc.DocumentNumber, parentLogDoc.Serie);
                        eXml = eXml.Replace("</ide>", descDocOriginal + "</ide>");
                    }
                }
            }
            catch { }
            return eXml;
        }

        /// <summary>
        /// The processor's document with the protocol of its authorisation answer in ide.
        /// </summary>
        public static string GetXmlWithNprot(this ProcessorVO processor)
        {
            return GetXmlWithNprot(processor.eXml, processor.eAutXml);
        }

        public static string GetXmlWithNRegEPEC(this ProcessorVO processor, string eXml)
        {
            return GetXmlWithNRegEPEC(processor.LogDocID, eXml);
        }

        /// <summary>
        /// For an EPEC document (tpEmis 4) with a log document, adds its EPEC register number as the
        /// last child of ide.
        /// </summary>
        public static string GetXmlWithNRegEPEC(long logDocId, string eXml)
        {
            try
            {
                if (eXml.IndexOf("<tpEmis>4") > -1 && logDocId > 0)
                {
                    var processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);
                    string nRegEPEC = processService.GetNRegEPEC(logDocId);
                    if (!string.IsNullOrEmpty(nRegEPEC))
                        eXml = eXml.Replace("</ide>", "<nRegEPEC>" + nRegEPEC + "</nRegEPEC></ide>");
                }
            }
            catch { }
            return eXml;
        }

        private static ILogDocumentService LogDocumentService
        {
            get { return (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument); }
        }
    }
}

namespace JalvaTec.eForms.Services.Util
{
    /// <summary>
    /// XMLDataUtil's fills from the jobs' print settings; they stand here, with the other print
    /// helpers of the engine, until the job VOs join the build.
    /// </summary>
    public static partial class XMLDataUtil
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

        #endregion
    }
}

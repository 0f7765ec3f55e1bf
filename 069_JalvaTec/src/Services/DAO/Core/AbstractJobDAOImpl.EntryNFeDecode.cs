/*
 * Turns a stored XML configuration string for an entry NFe job into settings on a
 * TorrelioEntryNFeJobVO. Single values are read by tag name through XmlManipulation.TagSeek and
 * converted with a default for each field. Repeated elements (event notifications, CNPJ lists,
 * CFOP/finality pairs) are read through LINQ to XML. Most values go into a new XMLEntryNFeConfigVO
 * that is attached to the job only at the end, while a few are written onto the job as decoding
 * goes. Connection ids become connection objects through OutputConnectionManager and the class's
 * input connection service. A conversion error stops decoding partway: the job keeps any fields
 * already set, and XMLConfig is not replaced.
 */
using System;
using System.Collections.Specialized;
using log4net;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Logo;
using JalvaTec.eForms.VO.Printer;
using System.Collections.Generic;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.eForms.VO.EntryDestConsult;
using Oblato.Parser;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.Util;
using System.Xml.Linq;

namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractJobDAOImpl
    : AbstractDAOImpl, IJobDAO, IDatabaseDAO
    {

        /// <summary>
        /// Fills the given job from its config XML. It returns nothing; every result is written
        /// onto the job, either directly or through the config object assigned as the last step.
        /// Nothing here checks that the xml is valid: XDocument.Parse throws XmlException on
        /// malformed text, and the Convert calls throw FormatException on values they cannot read.
        /// </summary>
        protected void DecodeEntryNFeDocumentsConfigFields(TorrelioEntryNFeJobVO job, string xml)
        {
            TorrelioEntryNFeJobVO.XMLEntryNFeConfigVO oConfig = new TorrelioEntryNFeJobVO.XMLEntryNFeConfigVO();
            // This parser handles the single-value settings through TagSeek. The repeated elements
            // below are read from separate XDocument parses of the same xml string.
            XmlManipulation parser = new XmlManipulation(xml);

            // This first group has no empty check. Convert.ToBoolean returns false for a null
            // string but throws FormatException for an empty string or any text other than
            // "true"/"false" (case-insensitive). These tags must therefore hold a real value.
            oConfig.SendImmediatelyToCold = Convert.ToBoolean(parser.TagSeek("SendImmediatelyToCold"));
            oConfig.ConfirmationERPDirectory = parser.TagSeek("ConfirmationERPDirectory");
            oConfig.SendImmediatelyToERP = Convert.ToBoolean(parser.TagSeek("SendImmediatelyToERP"));
            oConfig.SendConfirmationToColdByERP = Convert.ToBoolean(parser.TagSeek("SendConfirmationToColdByERP"));
            oConfig.ReplaceSemicolon = Convert.ToBoolean(parser.TagSeek("ReplaceSemicolon"));
            oConfig.Formulary1 = parser.TagSeek("Formulary1");
            oConfig.Formulary2 = parser.TagSeek("Formulary2");
            oConfig.FormularyCCe = parser.TagSeek("FormularyCCe");
            oConfig.FormularyLandscape1 = parser.TagSeek("FormularyLandscape1");
            oConfig.FormularyLandscape2 = parser.TagSeek("FormularyLandscape2");
            // Convert.ToInt32 also returns 0 for null but throws on an empty string, so an empty
            // QtyItemsFormulary tag fails here. The landscape counts just below, by contrast, fall
            // back to 0.
            oConfig.QtyItemsFormulary1 = Convert.ToInt32(parser.TagSeek("QtyItemsFormulary1"));
            oConfig.QtyItemsFormulary2 = Convert.ToInt32(parser.TagSeek("QtyItemsFormulary2"));

            string strQtyItemsFormularyLandscape1 = parser.TagSeek("QtyItemsFormularyLandscape1");
            string strQtyItemsFormularyLandscape2 = parser.TagSeek("QtyItemsFormularyLandscape2");

            // IsNullOrWhiteSpace treats blank text such as "  " as missing and yields 0, instead
            // of letting Convert.ToInt32 throw on it.
            oConfig.QtyItemsFormularyLandscape1 = !String.IsNullOrWhiteSpace(strQtyItemsFormularyLandscape1) ? Convert.ToInt32(strQtyItemsFormularyLandscape1) : 0;
            oConfig.QtyItemsFormularyLandscape2 = !String.IsNullOrWhiteSpace(strQtyItemsFormularyLandscape2) ? Convert.ToInt32(strQtyItemsFormularyLandscape2) : 0;
            // What is read is decided by the literal tag names passed to TagSeek, not by the
            // property names, which are spelled differently. The stored configuration must use
            // these exact tag spellings.
            oConfig.LandscapeWithoutDeliveryOrWithdraw1 = parser.TagSeek("LandscapeWithoutDELIVERYORWithdraw1");
            oConfig.LandscapeWithoutDeliveryOrWithdraw2 = parser.TagSeek("LandscapeWithoutDELIVERYORWithdraw2");

            // These count tags are spelled differently again from the properties they fill. A
            // blank value gives 0, as with the landscape counts above.
            string strQtyItemsLandscapeWithoutDeliveryOrWithdraw1 = parser.TagSeek("QtyItensLandscapeWithoutWithdraw1");
            string strQtyItensLandscapeWithoutDeliveryOrWithdraw2 = parser.TagSeek("QtyItensLandscapeWithoutWithdraw2");

            oConfig.QtyItemsLandscapeWithoutDeliveryOrWithdraw1 = !String.IsNullOrWhiteSpace(strQtyItemsLandscapeWithoutDeliveryOrWithdraw1) ? Convert.ToInt32(strQtyItemsLandscapeWithoutDeliveryOrWithdraw1) : 0;
            oConfig.QtyItemsLandscapeWithoutDeliveryOrWithdraw2 = !String.IsNullOrWhiteSpace(strQtyItensLandscapeWithoutDeliveryOrWithdraw2) ? Convert.ToInt32(strQtyItensLandscapeWithoutDeliveryOrWithdraw2) : 0;
            // Same pattern as the landscape pair: the form name is copied as text, and its item
            // count below defaults to 0 when blank.
            oConfig.PortraitWithoutDeliveryOrWithdraw1 = parser.TagSeek("PortraitWithoutDELIVERYORWithdraw1");
            oConfig.PortraitWithoutDeliveryOrWithdraw2 = parser.TagSeek("PortraitWithoutDELIVERYORWithdraw2");

            string strQtyItemsPortraitWithoutDeliveryOrWithdraw1 = parser.TagSeek("QtyItensPortraitWithoutDeliveryOrWithdraw1");
            string strQtyItemsPortraitWithoutDeliveryOrWithdraw2 = parser.TagSeek("QtyItensPortraitWithoutDeliveryOrWithdraw2");

            oConfig.QtyItemsPortraitWithoutDeliveryOrWithdraw1 = !String.IsNullOrWhiteSpace(strQtyItemsPortraitWithoutDeliveryOrWithdraw1) ? Convert.ToInt32(strQtyItemsPortraitWithoutDeliveryOrWithdraw1) : 0;
            oConfig.QtyItemsPortraitWithoutDeliveryOrWithdraw2 = !String.IsNullOrWhiteSpace(strQtyItemsPortraitWithoutDeliveryOrWithdraw2) ? Convert.ToInt32(strQtyItemsPortraitWithoutDeliveryOrWithdraw2) : 0;

            oConfig.CCe = parser.TagSeek("CCe");
            // No empty guard here either: an empty EmailAccount or NFeColdConnectionID tag throws,
            // while a null result converts to 0.
            oConfig.EmailAccount = Convert.ToInt32(parser.TagSeek("EmailAccount"));
            oConfig.NFeColdConnectionID = Convert.ToInt32(parser.TagSeek("NFeColdConnectionID"));
            // Each ternary calls TagSeek twice, once to test for emptiness and once to convert. A
            // missing value gives 0.
            oConfig.InfAdicPrintBreaker = string.IsNullOrEmpty(parser.TagSeek("InfAdicPrintBreaker")) ? 0 : Convert.ToInt32(parser.TagSeek("InfAdicPrintBreaker"));
            oConfig.InfAdicPrintBreakerLandscape = string.IsNullOrEmpty(parser.TagSeek("InfAdicPrintBreakerLandscape")) ? 0 : Convert.ToInt32(parser.TagSeek("InfAdicPrintBreakerLandscape"));

            // Reads every Notification under EventsNotifications. Each one becomes a Notifications
            // entry appended in document order, and duplicate entries are kept.
            var eventsNotifications = XDocument
                .Parse(xml)
                .FindElement("EventsNotifications")
                .FindChildren("Notification");


            foreach (var eventNotification in eventsNotifications)
            {
                Notifications notification = new Notifications();
                notification.EventType = eventNotification
                    .FindChild("EventType")
                    .ValueOrDefault();

                notification.Dest = eventNotification
                    .FindChild("Dest")
                    .ValueOrDefault();

                // BodySubjectID is the only notification field converted to a number. Text that is
                // not an integer throws and stops the whole decode.
                notification.BodySubjectID = Convert.ToInt32(eventNotification
                    .FindChild("BodySubjectID")
                    .ValueOrDefault());

                // Appends to the list the config object starts with, so notifications add to
                // whatever that list already holds.
                oConfig.EventsNotifications.notifications.Add(notification);
            }

            string strLogoId = parser.TagSeek("LogoId");

            // The logo is replaced only when LogoId has text. It is then a new LogoVO carrying
            // just the Id, parsed as a 64-bit value. Otherwise job.Logo stays as it was.
            if (!String.IsNullOrEmpty(strLogoId))
            {
                job.Logo = new LogoVO() { Id = Convert.ToInt64(strLogoId) };
            }

            // From here on, the remaining tags are read up front into locals and converted further
            // down, each with its own default when the tag is empty.
            string strInfCteComplxObsPrintBreaker = parser.TagSeek("InfCteComplxObsPrintBreaker");
            string strProcessEvents = parser.TagSeek("ProcessEvents");
            string sEventsNotificationsEmailAccountID = parser.TagSeek("EventsNotificationsEmailAccountID");
            string strIntegrateCancelEventAsProcCanc = parser.TagSeek("IntegrateCancelEventAsProcCanc");
            string strValidateReceivedDocuments = parser.TagSeek("ValidateReceivedDocuments");
            string strFilterDocumentsByCnpj = parser.TagSeek("FilterDocumentsByCNPJ");
            string strValidateByEmitCNPJ = parser.TagSeek("ValidateByEmitCNPJ");
            string strBlockByEmitCNPJ = parser.TagSeek("BlockByEmitCNPJ");
            string strNotProcessDocumentsTransference = parser.TagSeek("NotProcessDocumentsTransference");
            string strAmbientKind = parser.TagSeek("AmbientKind");
            string strSharedEmailAccountId = parser.TagSeek("SharedEmailAccountID");

            string strEventConnection = parser.TagSeek("EventInputConnectionId");
            string strUFDestConsult = parser.TagSeek("UFDestConsult");
            string strDontIntegrateVTotTrib = parser.TagSeek("DontIntegrateVTotTrib");
            string strDontIntegrateNFCI = parser.TagSeek("DontIntegrateNFCI");
            string strDontIntegrateIndIntermed = parser.TagSeek("DontIntegrateIndIntermed");
            string strDontIntegrateNT2015003 = parser.TagSeek("DontIntegrateNT2015003");
            string strReturnNItemOnTxtLayout = parser.TagSeek("ReturnNItemOnTxtLayout");
            string strSVCANNFeConnectionId = parser.TagSeek("SVCANNFeConnectionId");
            string strSVCRSNFeConnectionId = parser.TagSeek("SVCRSNFeConnectionId");
            string strBlockOperationConfirmEvent = parser.TagSeek("BlockOperationConfirmEvent");
            string strIgnoreCstat217 = parser.TagSeek("IgnoreCstat217");
            string strIgnoreDigestValueValidation = parser.TagSeek("IgnoreDigestValueValidation");
            string strDontValidateDocumentOnSefaz = parser.TagSeek("DontValidateDocumentOnSefaz");
            string strValidateContent = parser.TagSeek("ValidateContent");
            string strDontIntegrateTransferDocuments = parser.TagSeek("DontIntegrateTransferDocuments");
            string strDontInsertColdTransferDocuments = parser.TagSeek("DontInsertColdTransferDocuments");
            string strBlockDocumentsDuplicate = parser.TagSeek("BlockDocumentsDuplicate");
            string strUtilizeManualDfe = parser.TagSeek("UtilizeManualDfe");
            string strDontBlockSimultaneousEvent = parser.TagSeek("DontBlockSimultaneousEvent");
            string strUseAuditorNFe = parser.TagSeek("UseAuditorNFe");
            string strUseDocTransferAuditorNFe = parser.TagSeek("UseDocTransferAuditorNFe");
            string strWSAuditorReceipt = parser.TagSeek("WSAuditorReceipt");
            string strAuditorUser = parser.TagSeek("AuditorUser");
            string strAuditorPassword = parser.TagSeek("AuditorPassword");
            string strIgnoreMedicalData = parser.TagSeek("IgnoreMedicalData");
            string strProcessForbiddenDocuments = parser.TagSeek("ProcessForbiddenDocuments");
            string strDFeConsultNotReceivedDocuments = parser.TagSeek("DFeConsultNotReceivedDocuments");
            string strDFeConsultKind = parser.TagSeek("DFeConsultKind");
            string strAuthDateDFeConsult = parser.TagSeek("AuthDateDFeConsult");
            string strDFeForDocumentsReceivedByEmail = parser.TagSeek("DFeForDocumentsReceivedByEmail");
            string strUseAutomaticNegativeManifestation = parser.TagSeek("UseAutomaticNegativeManifestation");
            string strDoNotGenerateNegativeManifestationForRefundDocument = parser.TagSeek("DoNotGenerateNegativeManifestationForRefundDocument");
            string strUseCFOPCombinationForNegativeManifestation = parser.TagSeek("UseCFOPCombinationForNegativeManifestation");
            string strNegativeManifestationInterval = parser.TagSeek("NegativeManifestationInterval");
            string strNegativeManifestationDays = parser.TagSeek("NegativeManifestationDays");
            string strNegativeManifestationInternalInterval = parser.TagSeek("NegativeManifestationInternalInterval");
            string strNegativeManifestationInterstateInterval = parser.TagSeek("NegativeManifestationInterstateInterval");
            string strNegativeManifestationZoneIncentiveInterval = parser.TagSeek("NegativeManifestationZoneIncentiveInterval");
            string strValidateCnpjTransporter = parser.TagSeek("ValidateCnpjTransporter");
            string strValidateCnpjOutsource = parser.TagSeek("ValidateCnpjOutsource");
            string strDFeConsultIntegrateDocumentsOnly = parser.TagSeek("DFeConsultIntegrateDocumentsOnly");
            string strAutomaticXMLDownload = parser.TagSeek("AutomaticXMLDownload");
            string strProcNFeDistDFeLayout = parser.TagSeek("ProcNFeDistDFeLayout");
            string strPrintEntryDocuments = parser.TagSeek("PrintEntryDocuments");
            string rawData = parser.TagSeek("RawData");
            string strFormsConnectionId = parser.TagSeek("FormsConnectionId");
            string strPrinterId = parser.TagSeek("PrinterId");
            string strFormularyType = parser.TagSeek("FormularyType");
            string strDynamicFieldLandscapeId = parser.TagSeek("DynamicFieldLandscapeId");
            string strTORRELIOSpaceDataAnalysis = parser.TagSeek("TORRELIOSpaceDataAnalysis");
            string strTORRELIOSpaceFinancialReconciliation = parser.TagSeek("TORRELIOSpaceFinancialReconciliation");

            // ProcessEvents goes onto the job itself, not the config. The && short-circuits, so an
            // empty tag gives false without calling Convert.ToBoolean.
            job.ProcessEvents = !string.IsNullOrEmpty(strProcessEvents) && Convert.ToBoolean(strProcessEvents);
            // For numeric ids in this block, empty means 0. Non-empty text must be a valid integer
            // or the decode throws.
            oConfig.EventsNotificationsEmailAccountId = !string.IsNullOrEmpty(sEventsNotificationsEmailAccountID) ? Convert.ToInt32(sEventsNotificationsEmailAccountID) : 0;
            oConfig.IntegrateCancelEventAsProcCanc = !string.IsNullOrEmpty(strIntegrateCancelEventAsProcCanc) ? Convert.ToBoolean(strIntegrateCancelEventAsProcCanc) : false;
            oConfig.ValidateReceivedDocuments = !string.IsNullOrEmpty(strValidateReceivedDocuments) ? Convert.ToBoolean(strValidateReceivedDocuments) : false;
            oConfig.FilterDocumentsByCnpj = !string.IsNullOrEmpty(strFilterDocumentsByCnpj) ? Convert.ToBoolean(strFilterDocumentsByCnpj) : false;
            oConfig.ValidateByEmitCNPJ = !string.IsNullOrEmpty(strValidateByEmitCNPJ) ? Convert.ToBoolean(strValidateByEmitCNPJ) : false;
            oConfig.BlockByEmitCNPJ = !string.IsNullOrEmpty(strBlockByEmitCNPJ) ? Convert.ToBoolean(strBlockByEmitCNPJ) : false;
            oConfig.NotProcessDocumentsTransference = !string.IsNullOrEmpty(strNotProcessDocumentsTransference) ? Convert.ToBoolean(strNotProcessDocumentsTransference) : false;
            // AmbientKind is the only field in this block checked with IsNullOrWhiteSpace. The
            // others use IsNullOrEmpty, so a whitespace-only value in them reaches Convert and
            // throws.
            oConfig.AmbientKind = !String.IsNullOrWhiteSpace(strAmbientKind) ? Convert.ToInt32(strAmbientKind) : 0;
            oConfig.SharedEmailAccountId = !string.IsNullOrEmpty(strSharedEmailAccountId) ? Convert.ToInt32(strSharedEmailAccountId) : 0;
            // These four integration flags default to true when their tag is empty, unlike the
            // other flags here, which default to false.
            oConfig.DontIntegrateVTotTrib = !string.IsNullOrEmpty(strDontIntegrateVTotTrib) ? Convert.ToBoolean(strDontIntegrateVTotTrib) : true;
            oConfig.DontIntegrateNFCI = !string.IsNullOrEmpty(strDontIntegrateNFCI) ? Convert.ToBoolean(strDontIntegrateNFCI) : true;
            oConfig.DontIntegrateIndIntermed = !string.IsNullOrEmpty(strDontIntegrateIndIntermed) ? Convert.ToBoolean(strDontIntegrateIndIntermed) : true;
            oConfig.DontIntegrateNT2015003 = !string.IsNullOrEmpty(strDontIntegrateNT2015003) ? Convert.ToBoolean(strDontIntegrateNT2015003) : true;
            oConfig.ReturnNItemOnTxtLayout = !string.IsNullOrEmpty(strReturnNItemOnTxtLayout) ? Convert.ToBoolean(strReturnNItemOnTxtLayout) : false;
            oConfig.BlockOperationConfirmEvent = !string.IsNullOrEmpty(strBlockOperationConfirmEvent) ? Convert.ToBoolean(strBlockOperationConfirmEvent) : false;
            oConfig.IgnoreCstat217 = !string.IsNullOrEmpty(strIgnoreCstat217) ? Convert.ToBoolean(strIgnoreCstat217) : false;
            oConfig.UseAuditorNFe = !string.IsNullOrEmpty(strUseAuditorNFe) ? Convert.ToBoolean(strUseAuditorNFe) : false;
            oConfig.UseDocTransferAuditorNFe = !string.IsNullOrEmpty(strUseDocTransferAuditorNFe) ? Convert.ToBoolean(strUseDocTransferAuditorNFe) : false;
            oConfig.IgnoreDigestValueValidation = !string.IsNullOrEmpty(strIgnoreDigestValueValidation) ? Convert.ToBoolean(strIgnoreDigestValueValidation) : false;
            oConfig.DontValidateDocumentOnSefaz = !string.IsNullOrEmpty(strDontValidateDocumentOnSefaz) ? Convert.ToBoolean(strDontValidateDocumentOnSefaz) : false;
            oConfig.ValidateContent = !string.IsNullOrEmpty(strValidateContent) ? Convert.ToBoolean(strValidateContent) : false;
            oConfig.DontIntegrateTransferDocuments = !string.IsNullOrEmpty(strDontIntegrateTransferDocuments) ? Convert.ToBoolean(strDontIntegrateTransferDocuments) : false;
            oConfig.DontInsertColdTransferDocuments = !string.IsNullOrEmpty(strDontInsertColdTransferDocuments) ? Convert.ToBoolean(strDontInsertColdTransferDocuments) : false;
            oConfig.BlockDocumentsDuplicate = !string.IsNullOrEmpty(strBlockDocumentsDuplicate) ? Convert.ToBoolean(strBlockDocumentsDuplicate) : false;
            // UtilizeManualDfe is set on the job rather than the config, so code that reads it
            // looks at the job.
            job.UtilizeManualDfe = !string.IsNullOrEmpty(strUtilizeManualDfe) ? Convert.ToBoolean(strUtilizeManualDfe) : false;
            oConfig.DontBlockSimultaneousEvent = !string.IsNullOrEmpty(strDontBlockSimultaneousEvent) ? Convert.ToBoolean(strDontBlockSimultaneousEvent) : false;
            oConfig.DFeForDocumentsReceivedByEmail = !string.IsNullOrEmpty(strDFeForDocumentsReceivedByEmail) ? Convert.ToBoolean(strDFeForDocumentsReceivedByEmail) : false;

            // WSAuditorReceipt is overwritten only when the tag has text; otherwise the config
            // keeps its initial value. The auditor user and password below are copied
            // unconditionally, empty or not.
            if (!String.IsNullOrEmpty(strWSAuditorReceipt)) oConfig.WSAuditorReceipt = strWSAuditorReceipt;

            oConfig.AuditorUser = strAuditorUser;
            oConfig.AuditorPassword = strAuditorPassword;
            oConfig.ProcessForbiddenDocuments = !string.IsNullOrEmpty(strProcessForbiddenDocuments) ? Convert.ToBoolean(strProcessForbiddenDocuments) : false;
            oConfig.IgnoreMedicalData = !string.IsNullOrEmpty(strIgnoreMedicalData) ? Convert.ToBoolean(strIgnoreMedicalData) : false;
            // Each CNPJ child of CNPJList is added to CnpjList in document order, with duplicates
            // kept. This lookup has no null-conditional, unlike the block list below.
            var cnpjList = XDocument
                .Parse(xml)
                .FindElement("CNPJList")
                .FindChildren("CNPJ");
            cnpjList.ForEach(cnpj => oConfig.CnpjList.Add(cnpj.ValueOrDefault()));

            // CNPJBlockList is optional. If FindElement returns null, the null-conditional
            // operators skip the loop and CnpjBlockList keeps its initial contents.
            var cnpjBlockList = XDocument
                .Parse(xml)
                .FindElement("CNPJBlockList")
                ?.FindChildren("CNPJ");
            cnpjBlockList?.ForEach(cnpj => oConfig.CnpjBlockList.Add(cnpj.ValueOrDefault()));

            oConfig.UseAutomaticNegativeManifestation = !string.IsNullOrEmpty(strUseAutomaticNegativeManifestation) ? Convert.ToBoolean(strUseAutomaticNegativeManifestation) : false;
            oConfig.DoNotGenerateNegativeManifestationForRefundDocument = !string.IsNullOrEmpty(strDoNotGenerateNegativeManifestationForRefundDocument) ? Convert.ToBoolean(strDoNotGenerateNegativeManifestationForRefundDocument) : false;
            oConfig.UseCFOPCombinationForNegativeManifestation = !string.IsNullOrEmpty(strUseCFOPCombinationForNegativeManifestation) ? Convert.ToBoolean(strUseCFOPCombinationForNegativeManifestation) : false;
            // The general interval and the three interval kinds below default to 120, and the day
            // count defaults to 30, whenever their tags are empty.
            oConfig.NegativeManifestationInterval = !string.IsNullOrEmpty(strNegativeManifestationInterval) ? Convert.ToInt32(strNegativeManifestationInterval) : 120;
            oConfig.NegativeManifestationDays = !string.IsNullOrEmpty(strNegativeManifestationDays) ? Convert.ToInt32(strNegativeManifestationDays) : 30;

            oConfig.NegativeManifestationInternalInterval =
                !string.IsNullOrEmpty(strNegativeManifestationInternalInterval)
                    ? Convert.ToInt32(strNegativeManifestationInternalInterval)
                    : 120;

            oConfig.NegativeManifestationInterstateInterval =
                !string.IsNullOrEmpty(strNegativeManifestationInterstateInterval)
                    ? Convert.ToInt32(strNegativeManifestationInterstateInterval)
                    : 120;

            oConfig.NegativeManifestationZoneIncentiveInterval =
                !string.IsNullOrEmpty(strNegativeManifestationZoneIncentiveInterval)
                    ? Convert.ToInt32(strNegativeManifestationZoneIncentiveInterval)
                    : 120;

            oConfig.ValidateCnpjTransporter = !string.IsNullOrEmpty(strValidateCnpjTransporter) ? Convert.ToBoolean(strValidateCnpjTransporter) : false;
            oConfig.ValidateCnpjOutsource = !string.IsNullOrEmpty(strValidateCnpjOutsource) ? Convert.ToBoolean(strValidateCnpjOutsource) : false;
            oConfig.DFeConsultIntegrateDocumentsOnly = !string.IsNullOrEmpty(strDFeConsultIntegrateDocumentsOnly) ? Convert.ToBoolean(strDFeConsultIntegrateDocumentsOnly) : false;
            oConfig.AutomaticXMLDownload = !string.IsNullOrEmpty(strAutomaticXMLDownload) ? Convert.ToBoolean(strAutomaticXMLDownload) : false;
            oConfig.ProcNFeDistDFeLayout = !string.IsNullOrEmpty(strProcNFeDistDFeLayout) ? Convert.ToBoolean(strProcNFeDistDFeLayout) : false;

            // This parsed document is kept in docXml and reused for the zone-incentive CNPJ list
            // and the CFOP combinations that follow.
            var docXml = XDocument.Parse(xml);

            var incentiveZoneCnpjList =
                docXml
                 .FindElement("CnpjListOfZoneIncentive")
                 .FindChildren("CNPJ");
            // Each CNPJ under CnpjListOfZoneIncentive is appended to IncentiveZoneCnpjList in
            // document order.
            incentiveZoneCnpjList
                .ForEach(cnpj =>
                    oConfig.IncentiveZoneCnpjList
                        .Add(cnpj.ValueOrDefault())
                );

            oConfig.PrintEntryDocuments = !string.IsNullOrEmpty(strPrintEntryDocuments) ? Convert.ToBoolean(strPrintEntryDocuments) : false;

            // RawData is stored exactly as TagSeek returned it, without conversion or an empty
            // check.
            oConfig.RawData = rawData;
            oConfig.FormsConnectionId = !string.IsNullOrEmpty(strFormsConnectionId) ? Convert.ToInt32(strFormsConnectionId) : 0;
            oConfig.PrinterId = !string.IsNullOrEmpty(strPrinterId) ? Convert.ToInt32(strPrinterId) : 0;

            // FormularyType defaults to 1 rather than 0, unlike the connection, printer and
            // dynamic-field ids around it.
            oConfig.FormularyType = !string.IsNullOrEmpty(strFormularyType) ? Convert.ToInt32(strFormularyType) : 1;
            oConfig.DynamicFieldLandscapeId = !string.IsNullOrEmpty(strDynamicFieldLandscapeId) ? Convert.ToInt32(strDynamicFieldLandscapeId) : 0;
            // The same DynamicFieldLandscapeId is copied onto the job, so job-level and
            // config-level readers see one value.
            job.DynamicFieldLandscapeId = oConfig.DynamicFieldLandscapeId;

            // Recomputes both print-breaker values from the same tags with the same rule as
            // earlier, so the result matches the first assignment.
            oConfig.InfAdicPrintBreaker = string.IsNullOrEmpty(parser.TagSeek("InfAdicPrintBreaker")) ? 0 : Convert.ToInt32(parser.TagSeek("InfAdicPrintBreaker"));
            oConfig.InfAdicPrintBreakerLandscape = string.IsNullOrEmpty(parser.TagSeek("InfAdicPrintBreakerLandscape")) ? 0 : Convert.ToInt32(parser.TagSeek("InfAdicPrintBreakerLandscape"));

            // A plain text search on the raw xml decides whether to look for the element. Each
            // CFOPFinalityCombination becomes a CFOP/Finality pair in document order, and repeated
            // CFOP values produce separate entries.
            if (xml.IndexOf("CFOPFinalityCombinations") > -1)
            {
                foreach (var element in docXml.FindElement("CFOPFinalityCombinations")?.FindChildren("CFOPFinalityCombination"))
                {
                    string cfop = element.FindChild("CFOP").ValueOrDefault();
                    string finality = element.FindChild("Finality").ValueOrDefault();

                    oConfig.CFOPCombinations.Add(new KeyValuePair<string, string>(cfop, finality));
                }
            }

            // The two TORRELIO flags follow the same rule: they are written only when the tag has
            // a value, otherwise the config keeps its initial value.
            if (!String.IsNullOrEmpty(strTORRELIOSpaceDataAnalysis))
                oConfig.TORRELIOSpaceDataAnalysis = Convert.ToBoolean(strTORRELIOSpaceDataAnalysis);

            // Matches the rule of the existing comment above: an empty tag leaves the financial
            // reconciliation flag at its initial value.
            if (!String.IsNullOrEmpty(strTORRELIOSpaceFinancialReconciliation))
                oConfig.TORRELIOSpaceFinancialReconciliation = Convert.ToBoolean(strTORRELIOSpaceFinancialReconciliation);

            // Integração de evento
            if (!String.IsNullOrEmpty(strSVCANNFeConnectionId)) job.SVCANNFeConnection = (NfeConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(Convert.ToInt32(strSVCANNFeConnectionId));
            // Each SVC connection is set only when its id tag has text. The explicit cast to
            // NfeConnectionVO throws InvalidCastException if the manager returns a different,
            // non-null connection type.
            if (!String.IsNullOrEmpty(strSVCRSNFeConnectionId)) job.SVCRSNFeConnection = (NfeConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(Convert.ToInt32(strSVCRSNFeConnectionId));
            // "-1" is treated like an empty tag, meaning no event connection, and
            // InputConnectionToERPFiles then keeps its previous value. Any other text is converted
            // and looked up through the input connection service.
            if (!String.IsNullOrEmpty(strEventConnection) && strEventConnection != "-1") job.InputConnectionToERPFiles = inputConnectionService.GetInputConnection(Convert.ToInt32(strEventConnection));
            job.DFeConsultNotReceivedDocuments = !String.IsNullOrEmpty(strDFeConsultNotReceivedDocuments) ? Convert.ToBoolean(strDFeConsultNotReceivedDocuments) : false;
            // Empty gives the enum's zero value. Otherwise the integer is cast straight to
            // DFeConsultKindEnum, and the cast does not check that the number is a defined member.
            job.DFeConsultKind = !String.IsNullOrEmpty(strDFeConsultKind) ? (JalvaTec.eForms.VO.EntryDestConsult.DFeConsult.DFeConsultKindEnum)Convert.ToInt32(strDFeConsultKind) : 0;
            try
            {
                // The date is read first with pt-BR rules (day/month), and an empty tag gives
                // DateTime.Now. On any failure the catch retries with en-US (month/day). For
                // example, text whose second field is above 12 fails as a pt-BR month but succeeds
                // under en-US, where that field is the day.
                job.AuthDateDFeConsult = !String.IsNullOrEmpty(strAuthDateDFeConsult) ? Convert.ToDateTime(strAuthDateDFeConsult, System.Globalization.CultureInfo.GetCultureInfo("pt-BR")) : DateTime.Now;
            }
            catch
            {
                // If en-US parsing also fails, the exception leaves this catch block and ends the
                // decode. The config is then never assigned to the job.
                job.AuthDateDFeConsult = !String.IsNullOrEmpty(strAuthDateDFeConsult) ? DateTime.Parse(strAuthDateDFeConsult, new System.Globalization.CultureInfo("en-US")) : DateTime.Now;
            }

            // The ConsultConnections text is split into id strings by GetTagArrayValues. Each id
            // is resolved through OutputConnectionManager and cast to NfeConnectionVO.
            StringCollection consultConnections = parser.GetTagArrayValues(parser.TagSeek("ConsultConnections"));

            foreach (string consultConnectionId in consultConnections)
            {
                // Ids are appended to the job's existing EventConnections without clearing it
                // first, so decoding twice into the same job adds each connection again.
                job.EventConnections.Add((NfeConnectionVO)OutputConnectionManager
                    .Instance
                    .GetOutputConnection(Convert.ToInt32(consultConnectionId)));
            }
            // UFDestConsult is stored on the job as an integer, with 0 when the tag is empty.
            job.UFDestConsult = !String.IsNullOrEmpty(strUFDestConsult) ? Convert.ToInt32(strUFDestConsult) : 0;

            // The config object is attached only after every step above has succeeded. A throw
            // earlier leaves XMLConfig untouched, but the job keeps any direct fields already
            // written.
            job.XMLConfig = oConfig;
        }
    }
}

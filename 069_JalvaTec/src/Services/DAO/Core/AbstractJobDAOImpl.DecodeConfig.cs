/*
 * Copies settings from a job's XML configuration document onto an existing job object, changing it
 * in place rather than building a new one. The method cleans and parses the text, reads most
 * settings once into local strings, and then applies them through type checks on the job's runtime
 * type. Settings shared by every job come first, then the electronic-job settings with a single
 * NFe, CTe or MDFe branch, then separate blocks for entry and form jobs. Conversions go through
 * Convert and Enum.Parse, so bad text throws partway and leaves the job partly updated. The only
 * outside state read is the central-ambient flag that controls some MDFe settings.
 */
using JalvaTec.eForms.VO.Job;
using System;
using System.Collections;
using JalvaTec.Core.DAO;
using System.Collections.Generic;
using System.Data;
using System.Xml.Linq;
using JalvaTec.Util;
using JalvaTec.Services.Business.TorrelioJob;
using System.Linq;
using JalvaTec.eForms.VO.Logo;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.Services.Util;
using Newtonsoft.Json;
using JalvaTec.Services.DAO.Core;


namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractJobDAOImpl : AbstractDAOImpl, IJobDAO
    {
        /// <summary>
        /// Applies the settings found in configXml to objTorrelioJob in place. Most settings are
        /// applied only when their element is present and non-empty, so an absent element leaves
        /// the current value alone; the places that break this rule are noted where they occur.
        /// Which properties are touched depends on the runtime type of the job. Boolean values must
        /// read "True" or "False" (case-insensitive, surrounding spaces allowed); "1", "yes" and
        /// the like throw FormatException. A failed conversion stops the method partway, so
        /// properties assigned earlier stay set and later ones keep their old values.
        /// </summary>
        public void DecodeJobConfigXml(string configXml, TorrelioJobVO objTorrelioJob)
        {
            // A null or empty document leaves the job exactly as it was, and no defaults are
            // applied.
            if (string.IsNullOrEmpty(configXml))
                return;

            // XDocument.Parse throws XmlException for text that is not well-formed. Nothing has
            // been assigned at that point, so the job is left unchanged.
            configXml = HelperXml.CleanXml(configXml);

            // Every lookup below runs against doc, not against the string. Reassigning the
            // configXml parameter above changes only the method's local reference, never the
            // caller's variable.
            XDocument doc = XDocument.Parse(configXml);

            // Every value is read here once, before any assignment. The quoted element names are
            // the keys in stored documents and do not always match the variable or property names:
            // B2BOneOnOne feeds sendB2BOneToOne, and infCteComplxObsPrintBreakerLandscape starts
            // in lower case. Changing a quoted name stops existing documents from supplying that
            // setting.
            string certificatesAlertsEmails = doc.FindElement("CertificatesAlertsEmails").ValueOrDefault();
            // B2BCopyEmails applies to every job type and is copied as it stands. Nothing here
            // splits or validates the addresses, and an empty element cannot clear a list that is
            // already stored.
            string b2BCopyEmails = doc.FindElement("B2BCopyEmails").ValueOrDefault();
            // The values read on this line and the next three are applied only in the
            // electronic-job block. Entry and form jobs that are not electronic jobs ignore them.
            string generateErrorIntegrationOnSchemaFail = doc.FindElement("GenerateErrorIntegrationOnSchemaFail").ValueOrDefault();
            string sendB2BOneToOne = doc.FindElement("B2BOneOnOne").ValueOrDefault();
            string sendPdfB2bShortName = doc.FindElement("SendPdfB2bShortName").ValueOrDefault();
            string simplifiedHeader = doc.FindElement("SimplifiedHeader").ValueOrDefault();

            // Read into automaticCalcContingencyDate but applied as CalculateContingencyDate, and
            // only by the CTe and MDFe branches. An NFe job ignores this element.
            string automaticCalcContingencyDate = doc.FindElement("CalculateContingencyDate").ValueOrDefault();

            // LotSizeEvents, FileSizeEvents and TimeOutEvents feed the NFe branch and the entry
            // NFe block. They are filtered through IsIn instead of an emptiness check, so both "0"
            // and empty count as "keep the current value".
            string lotSizeEvents = doc.FindElement("LotSizeEvents").ValueOrDefault();
            string fileSizeEvents = doc.FindElement("FileSizeEvents").ValueOrDefault();
            string timeOutEvents = doc.FindElement("TimeOutEvents").ValueOrDefault();
            // IntegrateCancEventsAsCanc is read by the NFe and CTe branches only. MDFe and entry
            // jobs never look at it.
            string integrateCancEventsAsCanc = doc.FindElement("IntegrateCancEventsAsCanc").ValueOrDefault();
            // UseOffline is applied only by the CTe branch. No other job type in this method reads
            // it.
            string useOffline = doc.FindElement("UseOffline").ValueOrDefault();
            // The SVC settings read here and on the following lines are applied the same way by
            // the NFe and CTe branches. MDFe jobs ignore all of them.
            string useSVC = doc.FindElement("UseSVC").ValueOrDefault();
            // BlockSendWithoutPix is read only by the NFe branch.
            string blockSendWithoutPix = doc.FindElement("BlockSendWithoutPix").ValueOrDefault();
            // SVCKind is later passed to Enum.Parse. The text must name an SVCKindEnum member with
            // exact case, or be a number.
            string svcKind = doc.FindElement("SVCKind").ValueOrDefault();
            string automateContingencyDocumentsGenerationSendSVC = doc.FindElement("AutomateContingencyDocumentsGenerationSendSVC").ValueOrDefault();
            string automateNullifySVC = doc.FindElement("AutomateNullifySVC").ValueOrDefault();
            string reuseSerieAndNDocSVC = doc.FindElement("ReuseSerieAndNDocSVC").ValueOrDefault();
            // These three values do not come from the document. Because svcReturnTimeOut is empty,
            // the SVCReturnTimeOut checks below never assign, and that property keeps its current
            // value. The two "False" strings always pass their checks, so AutomateCanInuSVC and
            // AutomateContingencyDocumentsGenerationReturnSVC are always set to false on NFe and
            // CTe jobs.
            string svcReturnTimeOut = string.Empty; // Fixo no Job
            string automateCanInuSVC = "False";// Fixo no Job
            string automateContingencyDocumentsGenerationReturnSVC = "False"; //Fixo no Job
            // The ADe values on this line and the next two, the three InfCteComplxObs values and
            // the two ADe values after them are all read only by the CTe branch.
            string useADe = doc.FindElement("UseADe").ValueOrDefault();
            string generateADeIntegration = doc.FindElement("GenerateADeIntegration").ValueOrDefault();
            string aDeToken = doc.FindElement("ADeToken").ValueOrDefault();
            string infCteComplxObsLineBreakerCharacters = doc.FindElement("InfCteComplxObsLineBreakerCharacters").ValueOrDefault();
            string infCteComplxObsPrintBreaker = doc.FindElement("InfCteComplxObsPrintBreaker").ValueOrDefault();
            string infCteComplxObsPrintBreakerLandscape = doc.FindElement("infCteComplxObsPrintBreakerLandscape").ValueOrDefault();
            string aDeVersion = doc.FindElement("ADeVersion").ValueOrDefault();
            string aDeContingencyOption = doc.FindElement("ADeContingencyOption").ValueOrDefault();
            // IntegrateOnlyOldCstats is applied to NFe jobs and to the entry NFe, entry CTe and
            // entry CTe OS jobs. CTe and MDFe jobs do not receive it.
            string integrateOnlyOldCstats = doc.FindElement("IntegrateOnlyOldCstats").ValueOrDefault();
            // DontIntegrateEventsCstats reaches more job types than almost any other flag: NFe,
            // CTe and all three entry blocks. Only MDFe and form jobs skip it.
            string dontIntegrateEventsCstats = doc.FindElement("DontIntegrateEventsCstats").ValueOrDefault();
            // This value and the next two are read only by the entry NFe block. Each is checked
            // there with IsNullOrWhiteSpace, so a blank value is skipped instead of throwing.
            string automaticKnowledgeForNegatives = doc.FindElement("AutomaticKnowledgeForNegatives").ValueOrDefault();
            string integrateWithTorrelioConnect = doc.FindElement("IntegrateWithTORRELIOConnect").ValueOrDefault();
            string integrateManifestResend = doc.FindElement("IntegrateManifestResend").ValueOrDefault();
            // The four EPEC elements on this line and the next three start in lower case in stored
            // documents. Both the NFe and CTe branches read them, but two of them feed differently
            // named properties in the two branches.
            string automateNullifyEpec = doc.FindElement("automateNullifyEPEC").ValueOrDefault();
            string automateContingDocGenEpec = doc.FindElement("automateContingDocGenEpec").ValueOrDefault();
            string reuseSerieNdocEpec = doc.FindElement("reuseSerieNdocEPEC").ValueOrDefault();
            string useEpec = doc.FindElement("useEPEC").ValueOrDefault();
            // PrintCCe applies to NFe and CTe jobs. PrintPortal on the next line applies to NFe
            // jobs only.
            string printCCe = doc.FindElement("PrintCCe").ValueOrDefault();
            string printPortal = doc.FindElement("PrintPortal").ValueOrDefault();
            string addFCPInfCpl = doc.FindElement("AddFCPInfCpl").ValueOrDefault();
            string deliveryProhibited = doc.FindElement("DeliveryProhibited").ValueOrDefault();
            // SearchColdDoc is applied only by the CTe branch.
            string searchColdDoc = doc.FindElement("SearchColdDoc").ValueOrDefault();
            // Both HandleResentDocument flags are applied on their own in the electronic block.
            // Nothing in this method stops both from being true at once.
            string handleResentDocumentAsReprint = doc.FindElement("HandleResentDocumentAsReprint").ValueOrDefault();
            string handleResentDocumentAsStatusFinalIntegration = doc.FindElement("HandleResentDocumentAsStatusFinalIntegration").ValueOrDefault();
            // EncodeCompressTypeID is the most widely used value. The electronic block and the
            // entry NFe, entry CTe, entry CTe OS and form blocks all turn it through Int16 into
            // JobEncodeType in the same way.
            string encodeCompressTypeID = doc.FindElement("EncodeCompressTypeID").ValueOrDefault();
            // PrinterOriginaryDoc, PrinterOriginaryKeyDoc and the contrast flag two lines below
            // are read only by the MDFe branch. There they combine to decide PrintOriginaryDoc.
            string printerOriginaryDoc = doc.FindElement("PrinterOriginaryDoc").ValueOrDefault();
            string printerOriginaryKeyDoc = doc.FindElement("PrinterOriginaryKeyDoc").ValueOrDefault();
            // The quoted element name reads ConstrastCNPJCPFSerieNumberDocument, while the
            // variable spells Seri without the final e. Stored documents must match the quoted
            // string.
            string constrastCNPJCPFSeriNumberDocument = doc.FindElement("ConstrastCNPJCPFSerieNumberDocument").ValueOrDefault();
            // ContingencyEPECTotalPrint is applied by the NFe and CTe branches behind a whitespace
            // check. In both branches "0" is parsed and stored, not treated as "keep".
            string contingencyEPECTotalPrint = doc.FindElement("ContingencyEPECTotalPrint").ValueOrDefault();
            // UseAuditorNFe and the five auditor values after it are read only by the NFe branch.
            string useAuditorNFe = doc.FindElement("UseAuditorNFe").ValueOrDefault();
            string wsAuditorReceipt = doc.FindElement("WSAuditorReceipt").ValueOrDefault();
            string auditorUser = doc.FindElement("AuditorUser").ValueOrDefault();
            // AuditorPassword goes straight from the element text onto the NFe job. This method
            // does no transformation on it, and an empty element keeps the password already
            // stored.
            string auditorPassword = doc.FindElement("AuditorPassword").ValueOrDefault();
            string auditorNFeBlockDocumentWithInconsistencies = doc.FindElement("AuditorNFeBlockDocumentWithInconsistencies").ValueOrDefault();
            string auditorNFeContingencyOption = doc.FindElement("AuditorNFeContingencyOption").ValueOrDefault();
            // The two SearchAutomaticallyB2B flags, UseB2BLegacyDefaultName and
            // UseEmailDestForSendB2B are applied in the shared electronic block, so NFe, CTe and
            // MDFe jobs all receive them.
            string searchAutomaticallyB2BForCancel = doc.FindElement("SearchAutomaticallyB2BForCancel").ValueOrDefault();
            string searchAutomaticallyB2BForCCe = doc.FindElement("SearchAutomaticallyB2BForCCe").ValueOrDefault();
            string useB2BLegacyDefaultName = doc.FindElement("UseB2BLegacyDefaultName").ValueOrDefault();
            // SendDeliveryReceiptImageByB2B is applied only by the CTe branch, even though it is
            // read next to the shared B2B flags.
            string sendDeliveryReceiptImageByB2B = doc.FindElement("SendDeliveryReceiptImageByB2B").ValueOrDefault();
            string useEmailDestForSendB2B = doc.FindElement("UseEmailDestForSendB2B").ValueOrDefault();
            // ERPState is applied only to NFe jobs, as an Int32.
            string erpState = doc.FindElement("ERPState").ValueOrDefault();
            string active = doc.FindElement("Active").ValueOrDefault();
            // CreateNewColdUserAutomatic is applied only by the NFe branch.
            string createNewColdUserAutomatic = doc.FindElement("CreateNewColdUserAutomatic").ValueOrDefault();
            // ReconsultInterval and ResendInterval apply to NFe and CTe jobs. SyncParalelism is
            // applied by the NFe, CTe and MDFe branches.
            string reconsultInterval = doc.FindElement("ReconsultInterval").ValueOrDefault();
            string syncParalelism = doc.FindElement("SyncParalelism").ValueOrDefault();
            string resendInterval = doc.FindElement("ResendInterval").ValueOrDefault();
            // GenerateEPECConciliationPendingIntegration, FileEnvAsPrintBatch and
            // ReduceInfAdFiscoTag are NFe-only. The first and last of these use whitespace checks.
            string generateEPECConciliationPendingIntegration = doc.FindElement("GenerateEPECConciliationPendingIntegration").ValueOrDefault();
            string fileEnvAsPrintBatch = doc.FindElement("FileEnvAsPrintBatch").ValueOrDefault();
            string reduceInfAdFiscoTag = doc.FindElement("ReduceInfAdFiscoTag").ValueOrDefault();
            // IntegrateProc, IntegrateProcEvt and RemoveSpecialAndAccentedCharacters are applied
            // in the shared electronic block.
            string integrateProc = doc.FindElement("IntegrateProc").ValueOrDefault();
            string integrateProcEvt = doc.FindElement("IntegrateProcEvt").ValueOrDefault();
            string removeSpecialAndAccentedCharacters = doc.FindElement("RemoveSpecialAndAccentedCharacters").ValueOrDefault();
            // IntegrateCodeBarFsda is applied only by the CTe branch.
            string integrateCodeBarFsda = doc.FindElement("IntegrateCodeBarFsda").ValueOrDefault();
            string remotePrintPackageGenerated = doc.FindElement("RemotePrintPackageGenerated").ValueOrDefault();
            string connectionOfflineTime = doc.FindElement("ConnectionOfflineTime").ValueOrDefault();
            // UpdateHourOnDhEmiForEpec is applied by the NFe and CTe branches. Both use
            // IsNullOrWhiteSpace, so a blank value is ignored.
            string updateHourOnDhEmiForEpec = doc.FindElement("UpdateHourOnDhEmiForEpec").ValueOrDefault();
            // AlwaysWaitReceptionTime is applied by all three electronic branches, always behind
            // an emptiness check.
            string alwaysWaitReceptionTime = doc.FindElement("AlwaysWaitReceptionTime").ValueOrDefault();
            string integrateSubWhenAuthorizeOrForbidContingency = doc.FindElement("IntegrateSubWhenAuthorizeOrForbidContingency").ValueOrDefault();
            // ProcessB2BInContingency, ReplicateNfciToInfAdProd and AddRastroToInfAdProd are
            // NFe-only.
            string processB2BInContingency = doc.FindElement("ProcessB2BInContingency").ValueOrDefault();
            string replicateNfciToInfAdProd = doc.FindElement("ReplicateNfciToInfAdProd").ValueOrDefault();
            string addRastroToInfAdProd = doc.FindElement("AddRastroToInfAdProd").ValueOrDefault();
            // InfAdicInfCplLineBreakerCharacters is applied with a check in the NFe branch, but
            // with no check in the MDFe branch, where an absent element still overwrites the
            // value.
            string infAdicInfCplLineBreakerCharacters = doc.FindElement("InfAdicInfCplLineBreakerCharacters").ValueOrDefault();
            // Both InfAdic print breakers always apply to NFe jobs. MDFe jobs take them only when
            // the central-ambient flag is set.
            string infAdicPrintBreaker = doc.FindElement("InfAdicPrintBreaker").ValueOrDefault();
            string infAdicPrintBreakerLandscape = doc.FindElement("InfAdicPrintBreakerLandscape").ValueOrDefault();
            // DynamicFieldLandscapeId is set directly on an NFe job. On an entry NFe job it is
            // written into the job's XMLConfig object instead.
            string dynamicFieldLandscapeId = doc.FindElement("DynamicFieldLandscapeId").ValueOrDefault();
            // The four ItemsDuplicate values are applied only to NFe jobs, each parsed as an Int32
            // with no range check.
            string itemsDuplicatePage1 = doc.FindElement("ItemsDuplicatePage1").ValueOrDefault();
            string itemsDuplicatePage2 = doc.FindElement("ItemsDuplicatePage2").ValueOrDefault();
            string itemsDuplicateLandscapePage1 = doc.FindElement("ItemsDuplicateLandscapePage1").ValueOrDefault();
            string itemsDuplicateLandscapePage2 = doc.FindElement("ItemsDuplicateLandscapePage2").ValueOrDefault();
            // UseDirectPrintConfigFromOutputConn is applied in the shared electronic block.
            string useDirectPrintConfigFromOutputConn = doc.FindElement("UseDirectPrintConfigFromOutputConn").ValueOrDefault();
            // The two Wait elements, including WaitCancOrCloseEvets as spelled in the quoted name,
            // are MDFe-only. Each falls back to false when missing.
            string waitPendingCancOrCloseEvents = doc.FindElement("WaitPendingCancOrCloseEvents").ValueOrDefault();
            string waitCancOrCloseEvets = doc.FindElement("WaitCancOrCloseEvets").ValueOrDefault();
            // CreateUserForVeicProp is MDFe-only and falls back to false. The four CreateUserFor
            // flags after it are CTe-only and keep the current value when absent.
            string createUserForVeicProp = doc.FindElement("CreateUserForVeicProp").ValueOrDefault();
            string createUserForRem = doc.FindElement("CreateUserForRem").ValueOrDefault();
            string createUserForExped = doc.FindElement("CreateUserForExped").ValueOrDefault();
            string createUserForReceb = doc.FindElement("CreateUserForReceb").ValueOrDefault();
            string createUserForDest = doc.FindElement("CreateUserForDest").ValueOrDefault();
            // AddRenavamToPlate is MDFe-only, with the same fallback to false.
            string addRenavamToPlate = doc.FindElement("AddRenavamToPlate").ValueOrDefault();
            string addQRCodeValue = doc.FindElement("AddQRCodeValue").ValueOrDefault();
            // PrintDAMDFeInPortrait is applied only to MDFe jobs, and only in a central ambient.
            string printDAMDFeInPortrait = doc.FindElement("PrintDAMDFeInPortrait").ValueOrDefault();
            // B2BCancBodySubjectId applies to NFe, CTe and MDFe jobs. B2BTicketBodySubjectId on
            // the next line applies only to NFe jobs.
            string b2BCancBodySubjectId = doc.FindElement("B2BCancBodySubjectId").ValueOrDefault();
            string b2BTicketBodySubjectId = doc.FindElement("B2BTicketBodySubjectId").ValueOrDefault();
            // AddDadosAdicToIntegrations is NFe-only. AutomateIfOnlySvcIsActive on the next line
            // applies to NFe and CTe jobs.
            string addDadosAdicToIntegrations = doc.FindElement("AddDadosAdicToIntegrations").ValueOrDefault();
            string automateIfOnlySvcIsActive = doc.FindElement("AutomateIfOnlySvcIsActive").ValueOrDefault();
            // This value and the next three, through ValidateUFBeforeSend, are applied in the
            // shared electronic block.
            string validateSchemasDocumentsBeforeSend = doc.FindElement("ValidateSchemasDocumentsBeforeSend").ValueOrDefault();
            string generateDateHour = doc.FindElement("GenerateDateHour").ValueOrDefault();
            string dontModifyInfCpl = doc.FindElement("DontModifyInfCpl").ValueOrDefault();
            string validateUFBeforeSend = doc.FindElement("ValidateUFBeforeSend").ValueOrDefault();
            // UseFSDA is applied only by the CTe branch.
            string useFSDA = doc.FindElement("UseFSDA").ValueOrDefault();
            // The quoted element name has a v after "add" that the variable name lacks. It is
            // applied only to CTe jobs, behind a whitespace check.
            string addICMSSTOnEPEC = doc.FindElement("addvICMSSTOnEPEC").ValueOrDefault();
            // agroupProductLots is looked up with a lower-case first letter and applied only to
            // NFe jobs, as is OrderItemsAlphabetically.
            string agroupProductLots = doc.FindElement("agroupProductLots").ValueOrDefault();
            string orderItemsAlphabetically = doc.FindElement("OrderItemsAlphabetically").ValueOrDefault();
            // TORRELIOSpaceDataAnalysis applies to NFe, CTe and entry CTe jobs.
            // TORRELIOSpaceFinancialReconciliation on the next line applies only to NFe jobs.
            string TORRELIOSpaceDataAnalysis = doc.FindElement("TORRELIOSpaceDataAnalysis").ValueOrDefault();
            string TORRELIOSpaceFinancialReconciliation = doc.FindElement("TORRELIOSpaceFinancialReconciliation").ValueOrDefault();
            // BlockCanInuUntilEpecSync is NFe-only.
            string blockCanInuUntilEpecSync = doc.FindElement("BlockCanInuUntilEpecSync").ValueOrDefault();
            // LogoId is applied to every job type and must be whole-number text.
            string logoId = doc.FindElement("LogoId").ValueOrDefault();
            // EpecContingencySeries is applied by the NFe and CTe branches as a string, with no
            // conversion.
            string epecContingencySeries = doc.FindElement("EpecContingencySeries").ValueOrDefault();


            // This setting, B2BCopyEmails and the logo apply to every job type. Convert.ToString
            // on a string returns that same string.
            if (!string.IsNullOrEmpty(certificatesAlertsEmails))
                objTorrelioJob.CertificatesAlertsEmails = Convert.ToString(certificatesAlertsEmails);

            // An empty element skips the assignment, so no document can blank out an address list
            // that is already stored. Only non-empty text replaces it.
            if (!string.IsNullOrEmpty(b2BCopyEmails))
                objTorrelioJob.B2BCopyEmails = Convert.ToString(b2BCopyEmails);

            // The logo is replaced with a new LogoVO that carries only the Id. Text that is not a
            // whole number throws FormatException, and a number beyond Int64 range throws
            // OverflowException.
            if (!string.IsNullOrEmpty(logoId))
            {
                // The job's whole Logo reference is swapped for a new object. Only Id is set by
                // this initializer, so anything carried on the previous LogoVO is no longer
                // reachable from the job.
                objTorrelioJob.Logo = new LogoVO
                {
                    Id = Convert.ToInt64(logoId)
                };
            }

            // Settings shared by all electronic job types are applied first. After that, at most
            // one of the NFe, CTe or MDFe branches runs, checked in that order.
            if (objTorrelioJob is TORRELIOEletronicJobVO)
            {
                // The cast cannot fail because the is check just passed. The local refers to the
                // same object and only gives typed access to the electronic-job properties.
                TORRELIOEletronicJobVO objTORRELIOEletronicJob = (TORRELIOEletronicJobVO)objTorrelioJob;

                // Example: " TRUE " converts to true, because Boolean parsing ignores case and
                // surrounding spaces. "1" throws FormatException after the email and logo settings
                // above have already been applied.
                if (!string.IsNullOrEmpty(remotePrintPackageGenerated))
                    objTORRELIOEletronicJob.RemotePrintPackageGenerated = Convert.ToBoolean(remotePrintPackageGenerated);

                // Each flag in this block is assigned on its own. A throw on one leaves the flags
                // before it set and the flags after it unchanged.
                if (!string.IsNullOrEmpty(generateErrorIntegrationOnSchemaFail))
                    objTORRELIOEletronicJob.GenerateErrorIntegrationOnSchemaFail = Convert.ToBoolean(generateErrorIntegrationOnSchemaFail);

                if (!string.IsNullOrEmpty(sendB2BOneToOne))
                    objTORRELIOEletronicJob.SendB2BOneToOne = Convert.ToBoolean(sendB2BOneToOne);

                if (!string.IsNullOrEmpty(sendPdfB2bShortName))
                    objTORRELIOEletronicJob.SendPdfB2bShortName = Convert.ToBoolean(sendPdfB2bShortName);

                if (!string.IsNullOrEmpty(simplifiedHeader))
                    objTORRELIOEletronicJob.SimplifiedHeader = Convert.ToBoolean(simplifiedHeader);

                // Nothing in this method ties the two HandleResentDocument flags together, so a
                // document can turn both on or both off.
                if (!string.IsNullOrEmpty(handleResentDocumentAsStatusFinalIntegration))
                    objTORRELIOEletronicJob.HandleResentDocumentAsStatusFinalIntegration = Convert.ToBoolean(handleResentDocumentAsStatusFinalIntegration);

                if (!string.IsNullOrEmpty(handleResentDocumentAsReprint))
                    objTORRELIOEletronicJob.HandleResentDocumentAsReprint = Convert.ToBoolean(handleResentDocumentAsReprint);

                // The Int16 cast accepts any number in range, including one with no named
                // JobEncodeType member. Text outside -32768..32767 throws OverflowException, and
                // non-numeric text throws FormatException.
                if (!string.IsNullOrEmpty(encodeCompressTypeID))
                    objTORRELIOEletronicJob.EncodeCompressType = (JobEncodeType)Convert.ToInt16(encodeCompressTypeID);

                // The B2B search flags here are set for every electronic job. Which documents they
                // later affect is decided outside this method.
                if (!string.IsNullOrEmpty(searchAutomaticallyB2BForCancel))
                    objTORRELIOEletronicJob.SearchAutomaticallyB2BForCancel = Convert.ToBoolean(searchAutomaticallyB2BForCancel);

                if (!string.IsNullOrEmpty(searchAutomaticallyB2BForCCe))
                    objTORRELIOEletronicJob.SearchAutomaticallyB2BForCCe = Convert.ToBoolean(searchAutomaticallyB2BForCCe);

                if (!string.IsNullOrEmpty(useB2BLegacyDefaultName))
                    objTORRELIOEletronicJob.UseB2BLegacyDefaultName = Convert.ToBoolean(useB2BLegacyDefaultName);

                if (!string.IsNullOrEmpty(useEmailDestForSendB2B))
                    objTORRELIOEletronicJob.UseEmailDestForSendB2B = Convert.ToBoolean(useEmailDestForSendB2B);

                if (!string.IsNullOrEmpty(useDirectPrintConfigFromOutputConn))
                    objTORRELIOEletronicJob.UseDirectPrintConfigFromOutputConn = Convert.ToBoolean(useDirectPrintConfigFromOutputConn);

                // IntegrateProc and IntegrateProcEvt are separate flags. Setting one has no effect
                // on the other here.
                if (!string.IsNullOrEmpty(integrateProc))
                    objTORRELIOEletronicJob.IntegrateProc = Convert.ToBoolean(integrateProc);

                if (!string.IsNullOrEmpty(integrateProcEvt))
                    objTORRELIOEletronicJob.IntegrateProcEvt = Convert.ToBoolean(integrateProcEvt);

                if (!string.IsNullOrEmpty(removeSpecialAndAccentedCharacters))
                    objTORRELIOEletronicJob.RemoveSpecialAndAccentedCharacters = Convert.ToBoolean(removeSpecialAndAccentedCharacters);

                if (!string.IsNullOrEmpty(validateSchemasDocumentsBeforeSend))
                    objTORRELIOEletronicJob.ValidateSchemasDocumentsBeforeSend = Convert.ToBoolean(validateSchemasDocumentsBeforeSend);

                if (!string.IsNullOrEmpty(generateDateHour))
                    objTORRELIOEletronicJob.GenerateDateHour = Convert.ToBoolean(generateDateHour);

                if (!string.IsNullOrEmpty(dontModifyInfCpl))
                    objTORRELIOEletronicJob.DontModifyInfCpl = Convert.ToBoolean(dontModifyInfCpl);

                // This is the last setting shared by all electronic jobs. From here, the specific
                // branch chosen depends only on the runtime type.
                if (!string.IsNullOrEmpty(validateUFBeforeSend))
                    objTORRELIOEletronicJob.ValidateUFBeforeSend = Convert.ToBoolean(validateUFBeforeSend);

                // Because the chain uses else if, a type that inherits from TorrelioNfeJobVO would
                // take this branch and never reach the CTe or MDFe checks.
                if (objTorrelioJob is TorrelioNfeJobVO)
                {
                    // A typed local over the same object, used for the NFe-only properties that
                    // follow.
                    TorrelioNfeJobVO objTORRELIONfeJob = (TorrelioNfeJobVO)objTorrelioJob;
                    // Both "0" and empty mean "keep the current value". Any other text must parse
                    // as Int32. Example: "0" keeps an existing 50, "20" sets 20, and a single
                    // space is not in the list and throws FormatException.
                    objTORRELIONfeJob.LotSizeEvents = lotSizeEvents.IsIn("0", "") ? objTORRELIONfeJob.LotSizeEvents : Convert.ToInt32(lotSizeEvents);
                    // Example: "4096" sets FileSizeEvents to 4096. "00" is not in the keep list,
                    // so it parses to 0 and overwrites the current value. "4096KB" throws
                    // FormatException before TimeOutEvents is touched.
                    objTORRELIONfeJob.FileSizeEvents = fileSizeEvents.IsIn("0", "") ? objTORRELIONfeJob.FileSizeEvents : Convert.ToInt32(fileSizeEvents);
                    // Negative text such as "-5" is parsed and stored, because only "0" and empty
                    // are filtered out.
                    objTORRELIONfeJob.TimeOutEvents = timeOutEvents.IsIn("0", "") ? objTORRELIONfeJob.TimeOutEvents : Convert.ToInt32(timeOutEvents);

                    // The series text is stored as it came back from the lookup, with no
                    // conversion or trimming in this method.
                    if (!string.IsNullOrEmpty(epecContingencySeries))
                        objTORRELIONfeJob.EpecContingencySeries = epecContingencySeries;

                    if (!string.IsNullOrEmpty(integrateCancEventsAsCanc))
                        objTORRELIONfeJob.IntegrateCancEventsAsCanc = Convert.ToBoolean(integrateCancEventsAsCanc);

                    if (!string.IsNullOrEmpty(integrateOnlyOldCstats))
                        objTORRELIONfeJob.IntegrateOnlyOldCstats = Convert.ToBoolean(integrateOnlyOldCstats);

                    if (!string.IsNullOrEmpty(dontIntegrateEventsCstats))
                        objTORRELIONfeJob.DontIntegrateEventsCstats = Convert.ToBoolean(dontIntegrateEventsCstats);

                    if (!string.IsNullOrEmpty(printCCe))
                        objTORRELIONfeJob.PrintCCe = Convert.ToBoolean(printCCe);

                    if (!string.IsNullOrEmpty(printPortal))
                        objTORRELIONfeJob.PrintPortal = Convert.ToBoolean(printPortal);

                    if (!string.IsNullOrEmpty(addFCPInfCpl))
                        objTORRELIONfeJob.AddFCPInfCpl = Convert.ToBoolean(addFCPInfCpl);

                    // This check uses IsNullOrWhiteSpace, so a value made only of spaces is
                    // skipped. Checks that use IsNullOrEmpty pass such a value on to Convert,
                    // where it throws FormatException.
                    if (!string.IsNullOrWhiteSpace(deliveryProhibited))
                        objTORRELIONfeJob.DeliveryProhibited = Convert.ToBoolean(deliveryProhibited);

                    // UseSVC is applied here and again in the CTe branch in the same way. MDFe
                    // jobs ignore it.
                    if (!string.IsNullOrEmpty(useSVC))
                        objTORRELIONfeJob.UseSVC = Convert.ToBoolean(useSVC);

                    if (!string.IsNullOrEmpty(blockSendWithoutPix))
                        objTORRELIONfeJob.BlockSendWithoutPix = Convert.ToBoolean(blockSendWithoutPix);

                    // Enum.Parse is case-sensitive and throws ArgumentException for an unknown
                    // name. A numeric string is accepted even when no member has that value, so
                    // "99" yields (SVCKindEnum)99.
                    if (!string.IsNullOrEmpty(svcKind))
                        objTORRELIONfeJob.SvcKind = (SVCKindEnum)Enum.Parse(typeof(SVCKindEnum), svcKind);

                    // The three SVC automation flags here are read from the document. The two SVC
                    // flags assigned a few lines below come from the fixed "False" strings
                    // instead.
                    if (!string.IsNullOrEmpty(automateContingencyDocumentsGenerationSendSVC))
                        objTORRELIONfeJob.AutomateContingencyDocumentsGenerationSendSVC = Convert.ToBoolean(automateContingencyDocumentsGenerationSendSVC);

                    if (!string.IsNullOrEmpty(automateNullifySVC))
                        objTORRELIONfeJob.AutomateNullifySVC = Convert.ToBoolean(automateNullifySVC);

                    if (!string.IsNullOrEmpty(reuseSerieAndNDocSVC))
                        objTORRELIONfeJob.ReuseSerieAndNDocSVC = Convert.ToBoolean(reuseSerieAndNDocSVC);

                    if (!string.IsNullOrEmpty(svcReturnTimeOut))
                        objTORRELIONfeJob.SVCReturnTimeOut = Convert.ToInt32(svcReturnTimeOut);

                    if (!string.IsNullOrEmpty(automateCanInuSVC))
                        objTORRELIONfeJob.AutomateCanInuSVC = Convert.ToBoolean(automateCanInuSVC);

                    if (!string.IsNullOrEmpty(automateContingencyDocumentsGenerationReturnSVC))
                        objTORRELIONfeJob.AutomateContingencyDocumentsGenerationReturnSVC = Convert.ToBoolean(automateContingencyDocumentsGenerationReturnSVC);

                    if (!string.IsNullOrEmpty(useAuditorNFe))
                        objTORRELIONfeJob.UseAuditorNFe = Convert.ToBoolean(useAuditorNFe);

                    // The three auditor strings are copied as they stand. An empty element keeps
                    // the previous receipt address, user or password instead of clearing it.
                    if (!string.IsNullOrEmpty(wsAuditorReceipt))
                        objTORRELIONfeJob.WSAuditorReceipt = wsAuditorReceipt;

                    if (!string.IsNullOrEmpty(auditorUser))
                        objTORRELIONfeJob.AuditorUser = auditorUser;

                    if (!string.IsNullOrEmpty(auditorPassword))
                        objTORRELIONfeJob.AuditorPassword = auditorPassword;

                    // Only the auditor flags are converted. The auditor strings above are stored
                    // without any checking.
                    if (!string.IsNullOrEmpty(auditorNFeBlockDocumentWithInconsistencies))
                        objTORRELIONfeJob.AuditorNFeBlockDocumentWithInconsistencies = Convert.ToBoolean(auditorNFeBlockDocumentWithInconsistencies);

                    // The rules of Enum.Parse apply here too: names must match exactly, and a
                    // number is accepted even without a matching member.
                    if (!string.IsNullOrEmpty(auditorNFeContingencyOption))
                        objTORRELIONfeJob.AuditorNFeContingencyOption = (AuditorContingencyOptionEnum)Enum.Parse(typeof(AuditorContingencyOptionEnum), auditorNFeContingencyOption);

                    // The NFe EPEC group: UseEPEC and the three automation flags each follow the
                    // usual rule that an empty element keeps the current value.
                    if (!string.IsNullOrEmpty(useEpec))
                        objTORRELIONfeJob.UseEPEC = Convert.ToBoolean(useEpec);

                    if (!string.IsNullOrEmpty(automateNullifyEpec))
                        objTORRELIONfeJob.AutomateNullifyEPEC = Convert.ToBoolean(automateNullifyEpec);

                    // On NFe jobs this element sets the property named with Alternative...EPEC. On
                    // CTe jobs it sets a property without the EPEC suffix.
                    if (!string.IsNullOrEmpty(automateContingDocGenEpec))
                        objTORRELIONfeJob.AutomateAlternativeContingencyDocumentsGenerationEPEC = Convert.ToBoolean(automateContingDocGenEpec);

                    if (!string.IsNullOrEmpty(reuseSerieNdocEpec))
                        objTORRELIONfeJob.ReuseSerieAndNDocEPEC = Convert.ToBoolean(reuseSerieNdocEpec);

                    // Only NFe jobs take the Active element; the other job types ignore it.
                    if (!string.IsNullOrEmpty(active))
                        objTORRELIONfeJob.Active = Convert.ToBoolean(active);

                    // CreateNewColdUserAutomatic is applied only here, for NFe jobs.
                    if (!string.IsNullOrEmpty(createNewColdUserAutomatic))
                        objTORRELIONfeJob.CreateNewColdUserAutomatic = Convert.ToBoolean(createNewColdUserAutomatic);

                    // A plain Int32 parse with no range check. "0" or a negative number is stored
                    // as it stands, unlike LotSizeEvents, where "0" means keep.
                    if (!string.IsNullOrEmpty(reconsultInterval))
                        objTORRELIONfeJob.ReconsultInterval = Convert.ToInt32(reconsultInterval);

                    // ResendInterval follows the same plain parse: "30" gives 30, and " 30 " also
                    // gives 30, since surrounding spaces are allowed.
                    if (!string.IsNullOrEmpty(resendInterval))
                        objTORRELIONfeJob.ResendInterval = Convert.ToInt32(resendInterval);

                    // Uses a whitespace check, so "   " is skipped here but would throw in a check
                    // that only rejects empty.
                    if (!string.IsNullOrWhiteSpace(generateEPECConciliationPendingIntegration))
                        objTORRELIONfeJob.GenerateEPECConciliationPendingIntegration = Convert.ToBoolean(generateEPECConciliationPendingIntegration);

                    // Example: "2" gives 2, while "abc" throws FormatException. In that case none
                    // of the NFe settings after this line, including ConnectionOfflineTime and the
                    // lists, are applied.
                    if (!string.IsNullOrEmpty(erpState))
                        objTORRELIONfeJob.ERPState = Convert.ToInt32(erpState);

                    // FileEnvAsPrintBatch is guarded with IsNullOrEmpty, so a space-only value
                    // throws.
                    if (!string.IsNullOrEmpty(fileEnvAsPrintBatch))
                        objTORRELIONfeJob.FileEnvAsPrintBatch = Convert.ToBoolean(fileEnvAsPrintBatch);

                    // ReduceInfAdFiscoTag uses a whitespace check, so a blank value is ignored.
                    if (!string.IsNullOrWhiteSpace(reduceInfAdFiscoTag))
                        objTORRELIONfeJob.ReduceInfAdFiscoTag = Convert.ToBoolean(reduceInfAdFiscoTag);

                    // An NFe job gets -1 whenever ConnectionOfflineTime is missing or empty. The
                    // CTe and MDFe branches instead keep the existing value when the element is
                    // absent.
                    if (!string.IsNullOrEmpty(connectionOfflineTime))
                        objTORRELIONfeJob.ConnectionOfflineTime = Convert.ToInt32(connectionOfflineTime);
                    else
                        objTORRELIONfeJob.ConnectionOfflineTime = -1;

                    // A whitespace-only value is skipped. Any other text must be an integer, and
                    // "0" is stored as zero.
                    if (!string.IsNullOrWhiteSpace(contingencyEPECTotalPrint))
                        objTORRELIONfeJob.ContingencyEPECTotalPrint = Convert.ToInt32(contingencyEPECTotalPrint);


                    // Entries are appended to CNPJs without clearing the collection first. Running
                    // this twice on the same job object doubles the list, and duplicates inside
                    // the document are kept as well. Blank entries are dropped. A missing
                    // CNPJList, or one with no CNPJ children, yields an empty sequence through the
                    // null-conditional chain and the ?? fallback. The CNPJs collection must
                    // already exist on the job.
                    IEnumerable<string> cNPJList = doc.FindElement("CNPJList")?.FindChildren("CNPJ")?.Select(x => x.ValueOrDefault())?.Where(x => !string.IsNullOrWhiteSpace(x)) ?? new List<string>();
                    foreach (string cnpj in cNPJList)
                    {
                        objTORRELIONfeJob.CNPJs.Add(cnpj);
                    }

                    // CPFList follows the same pattern as CNPJList and appends to CPFs, which must
                    // already exist on the job. Repeat calls add duplicates.
                    IEnumerable<string> cPFList = doc.FindElement("CPFList")?.FindChildren("CPF")?.Select(x => x.ValueOrDefault())?.Where(x => !string.IsNullOrWhiteSpace(x)) ?? new List<string>();
                    foreach (string cpf in cPFList)
                    {
                        objTORRELIONfeJob.CPFs.Add(cpf);
                    }

                    // DFeCNPJList is read unconditionally for NFe jobs. MDFe jobs read the same
                    // list only in a central ambient.
                    IEnumerable<string> dFeCNPJList = doc.FindElement("DFeCNPJList")?.FindChildren("DFeCNPJ")?.Select(x => x.ValueOrDefault())?.Where(x => !string.IsNullOrWhiteSpace(x)) ?? new List<string>();
                    foreach (string dfeCNPJ in dFeCNPJList)
                    {
                        objTORRELIONfeJob.DFeCNPJs.Add(dfeCNPJ);
                    }

                    // Whitespace-checked, like the same flag in the CTe branch.
                    if (!string.IsNullOrWhiteSpace(updateHourOnDhEmiForEpec))
                        objTORRELIONfeJob.UpdateHourOnDhEmiForEpec = Convert.ToBoolean(updateHourOnDhEmiForEpec);

                    // The three flags here, AlwaysWaitReceptionTime,
                    // IntegrateSubWhenAuthorizeOrForbidContingency and ProcessB2BInContingency,
                    // are guarded only against empty, so a space-only value throws.
                    if (!string.IsNullOrEmpty(alwaysWaitReceptionTime))
                        objTORRELIONfeJob.AlwaysWaitReceptionTime = Convert.ToBoolean(alwaysWaitReceptionTime);

                    if (!string.IsNullOrEmpty(integrateSubWhenAuthorizeOrForbidContingency))
                        objTORRELIONfeJob.IntegrateSubWhenAuthorizeOrForbidContingency = Convert.ToBoolean(integrateSubWhenAuthorizeOrForbidContingency);

                    if (!string.IsNullOrEmpty(processB2BInContingency))
                        objTORRELIONfeJob.ProcessB2BInContingency = Convert.ToBoolean(processB2BInContingency);

                    if (!string.IsNullOrEmpty(replicateNfciToInfAdProd))
                        objTORRELIONfeJob.ReplicateNfciToInfAdProd = Convert.ToBoolean(replicateNfciToInfAdProd);

                    if (!string.IsNullOrEmpty(addRastroToInfAdProd))
                        objTORRELIONfeJob.AddRastroToInfAdProd = Convert.ToBoolean(addRastroToInfAdProd);

                    // Stored as raw text. An empty element leaves the current characters in place,
                    // whereas the MDFe branch overwrites them without a check.
                    if (!string.IsNullOrEmpty(infAdicInfCplLineBreakerCharacters))
                        objTORRELIONfeJob.InfAdicInfCplLineBreakerCharacters = infAdicInfCplLineBreakerCharacters;


                    // Example: "80" sets 80. "80.5" throws FormatException, because
                    // Convert.ToInt32 on a string accepts only integers.
                    if (!string.IsNullOrEmpty(infAdicPrintBreaker))
                        objTORRELIONfeJob.InfAdicPrintBreaker = Convert.ToInt32(infAdicPrintBreaker);


                    if (!string.IsNullOrEmpty(infAdicPrintBreakerLandscape))
                        objTORRELIONfeJob.InfAdicPrintBreakerLandscape = Convert.ToInt32(infAdicPrintBreakerLandscape);

                    // Set directly on the NFe job. The entry NFe block writes the same element
                    // into XMLConfig instead.
                    if (!string.IsNullOrEmpty(dynamicFieldLandscapeId))
                        objTORRELIONfeJob.DynamicFieldLandscapeId = Convert.ToInt32(dynamicFieldLandscapeId);

                    // The four ItemsDuplicate values are independent integers. Nothing here
                    // relates the portrait values to the landscape ones.
                    if (!string.IsNullOrEmpty(itemsDuplicatePage1))
                        objTORRELIONfeJob.ItemsDuplicatePage1 = Convert.ToInt32(itemsDuplicatePage1);

                    if (!string.IsNullOrEmpty(itemsDuplicatePage2))
                        objTORRELIONfeJob.ItemsDuplicatePage2 = Convert.ToInt32(itemsDuplicatePage2);

                    if (!string.IsNullOrEmpty(itemsDuplicateLandscapePage1))
                        objTORRELIONfeJob.ItemsDuplicateLandscapePage1 = Convert.ToInt32(itemsDuplicateLandscapePage1);

                    if (!string.IsNullOrEmpty(itemsDuplicateLandscapePage2))
                        objTORRELIONfeJob.ItemsDuplicateLandscapePage2 = Convert.ToInt32(itemsDuplicateLandscapePage2);

                    // Both body-subject IDs use whitespace checks, so blank text leaves them
                    // alone. Any other text must be an integer.
                    if (!string.IsNullOrWhiteSpace(b2BCancBodySubjectId))
                        objTORRELIONfeJob.B2BCancBodySubjectId = Convert.ToInt32(b2BCancBodySubjectId);

                    if (!string.IsNullOrWhiteSpace(b2BTicketBodySubjectId))
                        objTORRELIONfeJob.B2BTicketBodySubjectId = Convert.ToInt32(b2BTicketBodySubjectId);

                    // AddDadosAdicToIntegrations and AutomateIfOnlySvcIsActive, on the next line,
                    // are the last two NFe flags before the lot and analysis settings.
                    if (!string.IsNullOrEmpty(addDadosAdicToIntegrations))
                        objTORRELIONfeJob.AddDadosAdicToIntegrations = Convert.ToBoolean(addDadosAdicToIntegrations);
                    if (!string.IsNullOrEmpty(automateIfOnlySvcIsActive))
                        objTORRELIONfeJob.AutomateIfOnlySvcIsActive = Convert.ToBoolean(automateIfOnlySvcIsActive);

                    if (!string.IsNullOrEmpty(agroupProductLots))
                        objTORRELIONfeJob.AgroupProductLots = Convert.ToBoolean(agroupProductLots);

                    if (!string.IsNullOrEmpty(orderItemsAlphabetically))
                        objTORRELIONfeJob.OrderItemsAlphabetically = Convert.ToBoolean(orderItemsAlphabetically);

                    // SyncParalelism is parsed with no bound, so "0" or a negative value is stored
                    // as given.
                    if (!string.IsNullOrEmpty(syncParalelism))
                        objTORRELIONfeJob.SyncParalelism = Convert.ToInt32(syncParalelism);

                    if (!string.IsNullOrEmpty(TORRELIOSpaceDataAnalysis))
                        objTORRELIONfeJob.TORRELIOSpaceDataAnalysis = Convert.ToBoolean(TORRELIOSpaceDataAnalysis);

                    if (!string.IsNullOrEmpty(TORRELIOSpaceFinancialReconciliation))
                        objTORRELIONfeJob.TORRELIOSpaceFinancialReconciliation = Convert.ToBoolean(TORRELIOSpaceFinancialReconciliation);

                    // This is the last NFe setting. A throw anywhere earlier in the branch would
                    // have left it unchanged.
                    if (!string.IsNullOrEmpty(blockCanInuUntilEpecSync))
                        objTORRELIONfeJob.BlockCanInuUntilEpecSync = Convert.ToBoolean(blockCanInuUntilEpecSync);
                }
                else if (objTorrelioJob is TorrelioCteJobVO)
                {
                    // This branch reads the same elements as the NFe branch, but some feed
                    // differently named properties. automateContingDocGenEpec sets
                    // AutomateAlternativeContingencyDocumentsGeneration, and reuseSerieNdocEpec
                    // sets ReuseSerieNDocEPEC.
                    TorrelioCteJobVO objTORRELIOCteJob = (TorrelioCteJobVO)objTorrelioJob;

                    // The CTe branch starts with the EPEC series, copied as text, the same as in
                    // the NFe branch.
                    if (!string.IsNullOrEmpty(epecContingencySeries))
                        objTORRELIOCteJob.EpecContingencySeries = epecContingencySeries;

                    // UseOffline is the one setting that only CTe jobs receive from the offline
                    // group.
                    if (!string.IsNullOrEmpty(useOffline))
                        objTORRELIOCteJob.UseOffline = Convert.ToBoolean(useOffline);

                    if (!string.IsNullOrEmpty(useEpec))
                        objTORRELIOCteJob.UseEPEC = Convert.ToBoolean(useEpec);

                    if (!string.IsNullOrEmpty(automateNullifyEpec))
                        objTORRELIOCteJob.AutomateNullifyEPEC = Convert.ToBoolean(automateNullifyEpec);

                    if (!string.IsNullOrEmpty(automateContingDocGenEpec))
                        objTORRELIOCteJob.AutomateAlternativeContingencyDocumentsGeneration = Convert.ToBoolean(automateContingDocGenEpec);

                    if (!string.IsNullOrEmpty(reuseSerieNdocEpec))
                        objTORRELIOCteJob.ReuseSerieNDocEPEC = Convert.ToBoolean(reuseSerieNdocEpec);

                    // Applied here and in the MDFe branch, but never to NFe jobs.
                    if (!string.IsNullOrEmpty(automaticCalcContingencyDate))
                        objTORRELIOCteJob.CalculateContingencyDate = Convert.ToBoolean(automaticCalcContingencyDate);

                    if (!string.IsNullOrEmpty(useSVC))
                        objTORRELIOCteJob.UseSVC = Convert.ToBoolean(useSVC);

                    // The same Enum.Parse rules apply as in the NFe branch: exact case, and
                    // numbers are accepted even without a matching member.
                    if (!string.IsNullOrEmpty(svcKind))
                        objTORRELIOCteJob.SvcKind = (SVCKindEnum)Enum.Parse(typeof(SVCKindEnum), svcKind);

                    if (!string.IsNullOrEmpty(automateContingencyDocumentsGenerationSendSVC))
                        objTORRELIOCteJob.AutomateContingencyDocumentsGenerationSendSVC = Convert.ToBoolean(automateContingencyDocumentsGenerationSendSVC);

                    if (!string.IsNullOrEmpty(automateNullifySVC))
                        objTORRELIOCteJob.AutomateNullifySVC = Convert.ToBoolean(automateNullifySVC);

                    if (!string.IsNullOrEmpty(reuseSerieAndNDocSVC))
                        objTORRELIOCteJob.ReuseSerieAndNDocSVC = Convert.ToBoolean(reuseSerieAndNDocSVC);

                    if (!string.IsNullOrEmpty(svcReturnTimeOut))
                        objTORRELIOCteJob.SVCReturnTimeOut = Convert.ToInt32(svcReturnTimeOut);

                    if (!string.IsNullOrEmpty(automateCanInuSVC))
                        objTORRELIOCteJob.AutomateCanInuSVC = Convert.ToBoolean(automateCanInuSVC);

                    if (!string.IsNullOrEmpty(automateContingencyDocumentsGenerationReturnSVC))
                        objTORRELIOCteJob.AutomateContingencyDocumentsGenerationReturnSVC = Convert.ToBoolean(automateContingencyDocumentsGenerationReturnSVC);

                    // UseADe and the ADe settings after it exist only on CTe jobs.
                    if (!string.IsNullOrEmpty(useADe))
                        objTORRELIOCteJob.UseADe = Convert.ToBoolean(useADe);

                    // On MDFe jobs, the same AddQRCodeValue element sets AddValueQRCode, and there
                    // it falls back to false when absent.
                    if (!string.IsNullOrEmpty(addQRCodeValue))
                        objTORRELIOCteJob.AddQRCodeValue = Convert.ToBoolean(addQRCodeValue);

                    if (!string.IsNullOrEmpty(generateADeIntegration))
                        objTORRELIOCteJob.GenerateADeIntegration = Convert.ToBoolean(generateADeIntegration);

                    // The token is copied as text. An empty element keeps any token already
                    // stored.
                    if (!string.IsNullOrEmpty(aDeToken))
                        objTORRELIOCteJob.ADeToken = Convert.ToString(aDeToken);

                    if (!string.IsNullOrEmpty(infCteComplxObsLineBreakerCharacters))
                        objTORRELIOCteJob.InfCteComplxObsLineBreakerCharacters = infCteComplxObsLineBreakerCharacters;

                    // Both InfCteComplxObs print breakers must be integer text. Any other text
                    // throws FormatException.
                    if (!string.IsNullOrEmpty(infCteComplxObsPrintBreaker))
                        objTORRELIOCteJob.InfCteComplxObsPrintBreaker = Convert.ToInt32(infCteComplxObsPrintBreaker);

                    if (!string.IsNullOrEmpty(infCteComplxObsPrintBreakerLandscape))
                        objTORRELIOCteJob.InfCteComplxObsPrintBreakerLandscape = Convert.ToInt32(infCteComplxObsPrintBreakerLandscape);

                    if (!string.IsNullOrEmpty(aDeVersion))
                        objTORRELIOCteJob.ADeVersion = Convert.ToString(aDeVersion);

                    // ADeContingencyOption goes through Enum.Parse. An unknown name throws
                    // ArgumentException, while a number is accepted even without a matching
                    // member.
                    if (!string.IsNullOrEmpty(aDeContingencyOption))
                        objTORRELIOCteJob.ADeContingencyOption = (ADeContingencyOptionEnum)Enum.Parse(typeof(ADeContingencyOptionEnum), aDeContingencyOption);

                    if (!string.IsNullOrEmpty(printCCe))
                        objTORRELIOCteJob.PrintCCe = Convert.ToBoolean(printCCe);

                    // SearchColdDoc is set only on CTe jobs.
                    if (!string.IsNullOrEmpty(searchColdDoc))
                        objTORRELIOCteJob.SearchColdDoc = Convert.ToBoolean(searchColdDoc);

                    if (!string.IsNullOrEmpty(integrateCancEventsAsCanc))
                        objTORRELIOCteJob.IntegrateCancEventsAsCanc = Convert.ToBoolean(integrateCancEventsAsCanc);

                    if (!string.IsNullOrEmpty(dontIntegrateEventsCstats))
                        objTORRELIOCteJob.DontIntegrateEventsCstats = Convert.ToBoolean(dontIntegrateEventsCstats);

                    if (!string.IsNullOrEmpty(connectionOfflineTime))
                        objTORRELIOCteJob.ConnectionOfflineTime = Convert.ToInt32(connectionOfflineTime);

                    if (!string.IsNullOrEmpty(reconsultInterval))
                        objTORRELIOCteJob.ReconsultInterval = Convert.ToInt32(reconsultInterval);

                    if (!string.IsNullOrEmpty(syncParalelism))
                        objTORRELIOCteJob.SyncParalelism = Convert.ToInt32(syncParalelism);

                    if (!string.IsNullOrEmpty(resendInterval))
                        objTORRELIOCteJob.ResendInterval = Convert.ToInt32(resendInterval);

                    if (!string.IsNullOrWhiteSpace(updateHourOnDhEmiForEpec))
                        objTORRELIOCteJob.UpdateHourOnDhEmiForEpec = Convert.ToBoolean(updateHourOnDhEmiForEpec);

                    if (!string.IsNullOrEmpty(alwaysWaitReceptionTime))
                        objTORRELIOCteJob.AlwaysWaitReceptionTime = Convert.ToBoolean(alwaysWaitReceptionTime);

                    if (!string.IsNullOrEmpty(integrateSubWhenAuthorizeOrForbidContingency))
                        objTORRELIOCteJob.IntegrateSubWhenAuthorizeOrForbidContingency = Convert.ToBoolean(integrateSubWhenAuthorizeOrForbidContingency);

                    // Whitespace-checked, the same way as in the NFe and MDFe branches.
                    if (!string.IsNullOrWhiteSpace(b2BCancBodySubjectId))
                        objTORRELIOCteJob.B2BCancBodySubjectId = Convert.ToInt32(b2BCancBodySubjectId);

                    // IntegrateCodeBarFsda and AutomateIfOnlySvcIsActive, on the next line, are
                    // each guarded only against empty.
                    if (!string.IsNullOrEmpty(integrateCodeBarFsda))
                        objTORRELIOCteJob.IntegrateCodeBarFsda = Convert.ToBoolean(integrateCodeBarFsda);
                    if (!string.IsNullOrEmpty(automateIfOnlySvcIsActive))
                        objTORRELIOCteJob.AutomateIfOnlySvcIsActive = Convert.ToBoolean(automateIfOnlySvcIsActive);

                    // The four CreateUserFor flags in this branch keep the current value when
                    // absent. MDFe's CreateUserForVeicProp falls back to false instead.
                    if (!string.IsNullOrEmpty(createUserForRem))
                        objTORRELIOCteJob.CreateUserForRem = Convert.ToBoolean(createUserForRem);

                    if (!string.IsNullOrEmpty(createUserForExped))
                        objTORRELIOCteJob.CreateUserForExped = Convert.ToBoolean(createUserForExped);

                    if (!string.IsNullOrEmpty(createUserForReceb))
                        objTORRELIOCteJob.CreateUserForReceb = Convert.ToBoolean(createUserForReceb);

                    if (!string.IsNullOrEmpty(createUserForDest))
                        objTORRELIOCteJob.CreateUserForDest = Convert.ToBoolean(createUserForDest);

                    // Blank text is skipped, and "0" is stored as zero.
                    if (!string.IsNullOrWhiteSpace(contingencyEPECTotalPrint))
                        objTORRELIOCteJob.ContingencyEPECTotalPrint = Convert.ToInt32(contingencyEPECTotalPrint);

                    if (!string.IsNullOrEmpty(useFSDA))
                        objTORRELIOCteJob.UseFSDA = Convert.ToBoolean(useFSDA);

                    // AddvICMSSTOnEPEC is whitespace-checked and set only for CTe jobs.
                    if (!string.IsNullOrWhiteSpace(addICMSSTOnEPEC))
                        objTORRELIOCteJob.AddvICMSSTOnEPEC = Convert.ToBoolean(addICMSSTOnEPEC);

                    if (!string.IsNullOrEmpty(sendDeliveryReceiptImageByB2B))
                        objTORRELIOCteJob.SendDeliveryReceiptImageByB2B = Convert.ToBoolean(sendDeliveryReceiptImageByB2B);

                    // CTe jobs take TORRELIOSpaceDataAnalysis but not
                    // TORRELIOSpaceFinancialReconciliation, which only the NFe branch reads.
                    if (!string.IsNullOrEmpty(TORRELIOSpaceDataAnalysis))
                        objTORRELIOCteJob.TORRELIOSpaceDataAnalysis = Convert.ToBoolean(TORRELIOSpaceDataAnalysis);

                }
                else if (objTorrelioJob is TorrelioMDFeJobVO)
                {
                    // Reached only when the job is neither an NFe nor a CTe job.
                    TorrelioMDFeJobVO objNDDMDFeJob = (TorrelioMDFeJobVO)objTorrelioJob;

                    // Guarded in the usual way, so an absent element keeps the current
                    // CalculateContingencyDate.
                    if (!string.IsNullOrEmpty(automaticCalcContingencyDate))
                        objNDDMDFeJob.CalculateContingencyDate = Convert.ToBoolean(automaticCalcContingencyDate);

                    if (!string.IsNullOrEmpty(connectionOfflineTime))
                        objNDDMDFeJob.ConnectionOfflineTime = Convert.ToInt32(connectionOfflineTime);

                    // For MDFe jobs, this flag and the ternaries below fall back to false when
                    // their element is absent or empty. They do not keep the job's current value
                    // as the guarded assignments do.
                    objNDDMDFeJob.ConstrastCNPJCPFSerieNumberDoc = !string.IsNullOrEmpty(constrastCNPJCPFSeriNumberDocument) ? Convert.ToBoolean(constrastCNPJCPFSeriNumberDocument) : false;

                    // A non-blank PrinterOriginaryKeyDoc always decides. The contrast flag matters
                    // only when that value is blank: if ConstrastCNPJCPFSerieNumberDoc is true,
                    // printing of the originary document is turned off; otherwise
                    // PrinterOriginaryDoc decides. Examples: KeyDoc "True" gives true even with
                    // contrast on. KeyDoc blank and contrast "True" gives false. KeyDoc blank,
                    // contrast absent and PrinterOriginaryDoc "True" gives true. The contrast flag
                    // has to be assigned above before this check reads it.
                    if (string.IsNullOrWhiteSpace(printerOriginaryKeyDoc))
                    {
                        // An absent or empty PrinterOriginaryDoc gives false here, as with
                        // the other MDFe flags.
                        if (objNDDMDFeJob.ConstrastCNPJCPFSerieNumberDoc)
                            objNDDMDFeJob.PrintOriginaryDoc = false;
                        else
                            objNDDMDFeJob.PrintOriginaryDoc = !string.IsNullOrEmpty(printerOriginaryDoc) ? Convert.ToBoolean(printerOriginaryDoc) : false;
                    }
                    else
                    {
                        // Reached only when PrinterOriginaryKeyDoc has non-blank text. "true" or "
                        // False " converts, and anything else throws FormatException instead of
                        // taking the false fallback used elsewhere.
                        objNDDMDFeJob.PrintOriginaryDoc = Convert.ToBoolean(printerOriginaryKeyDoc);
                    }

                    // AlwaysWaitReceptionTime keeps its current value when absent, unlike the MDFe
                    // flags below that fall back to false.
                    if (!string.IsNullOrEmpty(alwaysWaitReceptionTime))
                        objNDDMDFeJob.AlwaysWaitReceptionTime = Convert.ToBoolean(alwaysWaitReceptionTime);

                    // These entries are appended without clearing and without removing duplicates,
                    // as in the NFe branch. Blank entries are skipped, and a missing list adds
                    // nothing.
                    IEnumerable<string> cNPJList = doc.FindElement("CNPJList")?.FindChildren("CNPJ")?.Select(x => x.ValueOrDefault())?.Where(x => !string.IsNullOrWhiteSpace(x)) ?? new List<string>();
                    foreach (string cnpj in cNPJList)
                    {
                        objNDDMDFeJob.CNPJs.Add(cnpj);
                    }

                    // The CPF list is appended to CPFs in the same way, so that collection must
                    // already exist.
                    IEnumerable<string> cPFList = doc.FindElement("CPFList")?.FindChildren("CPF")?.Select(x => x.ValueOrDefault())?.Where(x => !string.IsNullOrWhiteSpace(x)) ?? new List<string>();
                    foreach (string cpf in cPFList)
                    {
                        objNDDMDFeJob.CPFs.Add(cpf);
                    }

                    // Example: an absent element sets false even if the job held true before.
                    // "True" sets true, and "y" throws FormatException.
                    objNDDMDFeJob.WaitCancOrCloseEvents = !string.IsNullOrEmpty(waitCancOrCloseEvets) ? Convert.ToBoolean(waitCancOrCloseEvets) : false;

                    // CreateUserForVeicProp follows the same rule: missing or empty text gives
                    // false.
                    objNDDMDFeJob.CreateUserForVeicProp = !string.IsNullOrEmpty(createUserForVeicProp) ? Convert.ToBoolean(createUserForVeicProp) : false;

                    // AddRenavamToPlate likewise falls back to false when its element is missing
                    // or empty.
                    objNDDMDFeJob.AddRenavamToPlate = !string.IsNullOrEmpty(addRenavamToPlate) ? Convert.ToBoolean(addRenavamToPlate) : false;

                    objNDDMDFeJob.AddValueQRCode = !string.IsNullOrEmpty(addQRCodeValue) ? Convert.ToBoolean(addQRCodeValue) : false;

                    // This is assigned with no check. An absent or empty element overwrites the
                    // current value with whatever the lookup returned, whereas the NFe branch
                    // keeps the current value.
                    objNDDMDFeJob.InfAdicInfCplLineBreakerCharacters = infAdicInfCplLineBreakerCharacters;

                    objNDDMDFeJob.WaitPendingCancOrCloseEvents = !string.IsNullOrEmpty(waitPendingCancOrCloseEvents) ? Convert.ToBoolean(waitPendingCancOrCloseEvents) : false;

                    // DFeCNPJs, portrait printing and the print breakers are applied to MDFe jobs
                    // only in a central ambient. Anywhere else these elements are ignored, and the
                    // job keeps its current values even when the document holds them.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        // The central-ambient flag is read when this line runs, so the same
                        // document can give different MDFe results depending on that setting at
                        // call time.
                        IEnumerable<string> dFeCNPJList = doc.FindElement("DFeCNPJList")?.FindChildren("DFeCNPJ")?.Select(x => x.ValueOrDefault())?.Where(x => !string.IsNullOrWhiteSpace(x)) ?? new List<string>();
                        foreach (string dfeCNPJ in dFeCNPJList)
                        {
                            objNDDMDFeJob.DFeCNPJs.Add(dfeCNPJ);
                        }
                        
                        // PrintDAMDFeInPortrait keeps its current value when absent, even inside
                        // the central block.
                        if (!string.IsNullOrEmpty(printDAMDFeInPortrait))
                            objNDDMDFeJob.PrintDAMDFeInPortrait = Convert.ToBoolean(printDAMDFeInPortrait);

                        // This is a whitespace check, whereas the NFe branch uses IsNullOrEmpty
                        // for the same element. "  " is skipped here but throws for an NFe job.
                        if (!string.IsNullOrWhiteSpace(infAdicPrintBreaker))
                            objNDDMDFeJob.InfAdicPrintBreaker = Convert.ToInt32(infAdicPrintBreaker);

                        if (!string.IsNullOrWhiteSpace(infAdicPrintBreakerLandscape))
                            objNDDMDFeJob.InfAdicPrintBreakerLandscape = Convert.ToInt32(infAdicPrintBreakerLandscape);
                    }

                    // SyncParalelism is applied to MDFe jobs whatever the ambient, after the
                    // central block.
                    if (!string.IsNullOrEmpty(syncParalelism))
                        objNDDMDFeJob.SyncParalelism = Convert.ToInt32(syncParalelism);

                    // The last MDFe setting. It is whitespace-checked like the other body-subject
                    // IDs.
                    if (!string.IsNullOrWhiteSpace(b2BCancBodySubjectId))
                        objNDDMDFeJob.B2BCancBodySubjectId = Convert.ToInt32(b2BCancBodySubjectId);
                }
            }


            // This is not part of the electronic chain above. This check and the ones after it are
            // independent ifs, so a job that matches more than one type receives every matching
            // block. Here the LotSizeEvents and FileSizeEvents elements feed lotSize and FileSize,
            // with the same rule that "0" or empty keeps the current value.
            if (objTorrelioJob is TorrelioEntryNFeJobVO)
            {
                // A typed local over the same job object, scoped to this block.
                TorrelioEntryNFeJobVO objEntryNFeJobVO = (TorrelioEntryNFeJobVO)objTorrelioJob;
                objEntryNFeJobVO.lotSize = lotSizeEvents.IsIn("0", "") ? objEntryNFeJobVO.lotSize : Convert.ToInt32(lotSizeEvents);
                objEntryNFeJobVO.FileSize = fileSizeEvents.IsIn("0", "") ? objEntryNFeJobVO.FileSize : Convert.ToInt32(fileSizeEvents);
                // TimeOutEvents keeps its own name on this type, with the same rule that "0" or
                // empty keeps the current value.
                objEntryNFeJobVO.TimeOutEvents = timeOutEvents.IsIn("0", "") ? objEntryNFeJobVO.TimeOutEvents : Convert.ToInt32(timeOutEvents);

                // The same Int16 conversion as in the electronic block. Text outside the Int16
                // range throws OverflowException.
                if (!string.IsNullOrEmpty(encodeCompressTypeID))
                    objEntryNFeJobVO.EncodeCompressType = (JobEncodeType)Convert.ToInt16(encodeCompressTypeID);

                if (!string.IsNullOrEmpty(integrateOnlyOldCstats))
                    objEntryNFeJobVO.IntegrateOnlyOldCstats = Convert.ToBoolean(integrateOnlyOldCstats);

                if (!string.IsNullOrEmpty(dontIntegrateEventsCstats))
                    objEntryNFeJobVO.DontIntegrateEventsCstats = Convert.ToBoolean(dontIntegrateEventsCstats);

                // These three entry-only flags all use whitespace checks, so blank text leaves
                // them unchanged.
                if (!string.IsNullOrWhiteSpace(automaticKnowledgeForNegatives))
                    objEntryNFeJobVO.AutomaticKnowledgeForNegatives = Convert.ToBoolean(automaticKnowledgeForNegatives);

                if (!string.IsNullOrWhiteSpace(integrateWithTorrelioConnect))
                    objEntryNFeJobVO.IntegrateWithTORRELIOConnect = Convert.ToBoolean(integrateWithTorrelioConnect);

                if (!string.IsNullOrWhiteSpace(integrateManifestResend))
                    objEntryNFeJobVO.IntegrateManifestResend = Convert.ToBoolean(integrateManifestResend);

                // XMLConfig must be non-null on the job, or this assignment throws
                // NullReferenceException.
                if (!string.IsNullOrEmpty(dynamicFieldLandscapeId))
                    objEntryNFeJobVO.XMLConfig.DynamicFieldLandscapeId = Convert.ToInt32(dynamicFieldLandscapeId);
            }

            if (objTorrelioJob is TorrelioEntryCTeJobVO)
            {
                // This local is scoped to the block, so reusing the name objEntryNFeJobVO does not
                // clash with the entry NFe block's local.
                TorrelioEntryCTeJobVO objEntryNFeJobVO = (TorrelioEntryCTeJobVO)objTorrelioJob;
                // The document's LotSizeEvents, FileSizeEvents and TimeOutEvents are not used for
                // this job type. The three values always end up as 500, 1 and 30. Each conditional
                // gives the same result as a plain assignment: a FileSize of 200 becomes 500, and
                // one already at 500 stays 500.
                objEntryNFeJobVO.FileSize = objEntryNFeJobVO.FileSize != 500 ? 500 : objEntryNFeJobVO.FileSize;
                objEntryNFeJobVO.lotSize = objEntryNFeJobVO.lotSize != 1 ? 1 : objEntryNFeJobVO.lotSize;

                objEntryNFeJobVO.TimeOutEvents = objEntryNFeJobVO.TimeOutEvents != 30 ? 30 : objEntryNFeJobVO.TimeOutEvents;

                // Only the encoding and the flags after it come from the document for entry CTe
                // jobs.
                if (!string.IsNullOrEmpty(encodeCompressTypeID))
                    objEntryNFeJobVO.EncodeCompressType = (JobEncodeType)Convert.ToInt16(encodeCompressTypeID);

                if (!string.IsNullOrEmpty(integrateOnlyOldCstats))
                    objEntryNFeJobVO.IntegrateOnlyOldCstats = Convert.ToBoolean(integrateOnlyOldCstats);

                if (!string.IsNullOrEmpty(dontIntegrateEventsCstats))
                    objEntryNFeJobVO.DontIntegrateEventsCstats = Convert.ToBoolean(dontIntegrateEventsCstats);

                // Entry CTe jobs take TORRELIOSpaceDataAnalysis, while entry CTe OS jobs do not.
                if (!string.IsNullOrEmpty(TORRELIOSpaceDataAnalysis))
                    objEntryNFeJobVO.TORRELIOSpaceDataAnalysis = Convert.ToBoolean(TORRELIOSpaceDataAnalysis);

            }

            if (objTorrelioJob is TorrelioEntryCTeOSJobVO)
            {
                // Another block-scoped local, this time typed as the entry CTe OS job.
                TorrelioEntryCTeOSJobVO objEntryNFeJobVO = (TorrelioEntryCTeOSJobVO)objTorrelioJob;
                // As with entry CTe jobs, the document's sizes and timeout are ignored here.
                // FileSize, lotSize and TimeOutEvents always end up as 500, 1 and 30.
                objEntryNFeJobVO.FileSize = objEntryNFeJobVO.FileSize != 500 ? 500 : objEntryNFeJobVO.FileSize;
                objEntryNFeJobVO.lotSize = objEntryNFeJobVO.lotSize != 1 ? 1 : objEntryNFeJobVO.lotSize;
                objEntryNFeJobVO.TimeOutEvents = objEntryNFeJobVO.TimeOutEvents != 30 ? 30 : objEntryNFeJobVO.TimeOutEvents;

                // Converted the same way as in the other blocks, through Int16 to JobEncodeType.
                if (!string.IsNullOrEmpty(encodeCompressTypeID))
                    objEntryNFeJobVO.EncodeCompressType = (JobEncodeType)Convert.ToInt16(encodeCompressTypeID);

                if (!string.IsNullOrEmpty(integrateOnlyOldCstats))
                    objEntryNFeJobVO.IntegrateOnlyOldCstats = Convert.ToBoolean(integrateOnlyOldCstats);

                // Entry CTe OS jobs take only the encoding and the two Cstats flags from the
                // document. The sizes and timeout above are fixed.
                if (!string.IsNullOrEmpty(dontIntegrateEventsCstats))
                    objEntryNFeJobVO.DontIntegrateEventsCstats = Convert.ToBoolean(dontIntegrateEventsCstats);
            }


            // EncodeCompressType, UseZplPrint and the Zpl fields are set through the base job
            // type, and the Zpl elements are read only for this job type.
            if (objTorrelioJob is TorrelioFormJobVO)
            {
                // Assigned through the base reference, so no cast is needed. If an earlier block
                // also set EncodeCompressType from the same element, this gives the same value
                // again.
                if (!string.IsNullOrEmpty(encodeCompressTypeID))
                    objTorrelioJob.EncodeCompressType = (JobEncodeType)Convert.ToInt16(encodeCompressTypeID);

                // UseZplPrint is looked up here rather than with the other values, so it is read
                // only for form jobs.
                var useZplPrintString = doc.FindElement("UseZplPrint").ValueOrDefault();
                // A value other than "True" or "False" throws FormatException before ZplModel and
                // ZplFileName are assigned.
                if (!string.IsNullOrEmpty(useZplPrintString))
                    objTorrelioJob.UseZplPrint = Convert.ToBoolean(useZplPrintString);

                // ZplModel and ZplFileName are assigned with no check. An absent element
                // overwrites any current value with whatever the lookup returned.
                objTorrelioJob.ZplModel = doc.FindElement("ZplModel").ValueOrDefault();
                objTorrelioJob.ZplFileName = doc.FindElement("ZplFileName").ValueOrDefault();
            }
        }

    }
}

/*
 * Reads a job's XML configuration text and copies its settings onto a new configuration object and
 * onto the job itself: one method serves CTe entry jobs, the other CTeOS entry jobs. Each method
 * looks up scalar settings by tag name through `TagSeek` and converts them with `Convert`, mostly
 * falling back to a default when the text is empty. It turns stored connection ids into connection
 * objects through `OutputConnectionManager.Instance` and the `inputConnectionService` field, and
 * attaches the finished configuration to the job as its last step. The CTe method reads repeating
 * groups (notifications and CNPJ lists) by parsing the text with `XDocument`, while the CTeOS
 * method reads them as flat string collections from `GetTagArrayValues`.
 */
using JalvaTec.Core.DAO;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using Oblato.Parser;
using Quartz;
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Xml.Linq;

namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractJobDAOImpl : AbstractDAOImpl, IJobDAO, IDatabaseDAO
    {
        /// <summary>
        /// Fills `job` from `xml`. Most settings go into a new `XMLEntryCTeConfigVO`, but
        /// `ProcessEvents`, `UtilizeManualDfe`, the DFe consult fields and the resolved connections
        /// are set directly on `job`. The input text is parsed several times: once by
        /// `XmlManipulation`, and once more by `XDocument.Parse` for each repeating group. Any
        /// failed conversion throws out of the method; the date field is the only one with a retry.
        /// </summary>
        protected void DecodeEntryCTeDocumentsConfigFields(JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryCTeJobVO job, string xml)
        {
            // The configuration is built locally and attached to the job only at the end of the
            // method, so it is never left half-filled on the job.
            JalvaTec.eForms.Services.Business.TorrelioJob.XMLEntryCTeConfigVO xmlConfig = new JalvaTec.eForms.Services.Business.TorrelioJob.XMLEntryCTeConfigVO();
            // Wraps the raw text so that each setting can be fetched by tag name with `TagSeek`;
            // later calls read from this one wrapper.
            Oblato.Parser.XmlManipulation xmlConfigTorrelio = new Oblato.Parser.XmlManipulation(xml);

            // The form and layout values are read as strings first, so the assignments below can
            // test each one for emptiness before converting it.
            string strFormularyCTeLandscapeName = xmlConfigTorrelio.TagSeek("FormularyCTeLandscapeName");
            string strFormularyCTeLandscapeID = xmlConfigTorrelio.TagSeek("FormularyCTeLandscapeID");
            string strFormularyCTeName = xmlConfigTorrelio.TagSeek("FormularyCTeName");
            string strFormularyCTeID = xmlConfigTorrelio.TagSeek("FormularyCTeID");
            string strFormularyType = xmlConfigTorrelio.TagSeek("FormularyType");
            string strInfCteComplxObsPrintBreaker = xmlConfigTorrelio.TagSeek("InfCteComplxObsPrintBreaker");
            string strInfCteComplxObsPrintBreakerLandscape = xmlConfigTorrelio.TagSeek("InfCteComplxObsPrintBreakerLandscape");
            string strProcCTeDistDFeLayout = xmlConfigTorrelio.TagSeek("ProcCTeDistDFeLayout");

            // An empty or missing break value becomes 0, both for the normal layout and for the
            // landscape layout.
            xmlConfig.InfCteComplxObsPrintBreaker = !String.IsNullOrEmpty(strInfCteComplxObsPrintBreaker) ? Convert.ToInt32(strInfCteComplxObsPrintBreaker) : 0;
            xmlConfig.InfCteComplxObsPrintBreakerLandscape = !string.IsNullOrEmpty(strInfCteComplxObsPrintBreakerLandscape) ? Convert.ToInt32(strInfCteComplxObsPrintBreakerLandscape) : 0;
            // This value has no emptiness guard. `Convert.ToBoolean` returns false for null, but
            // throws `FormatException` for an empty string or for text other than "True" or
            // "False" (case is ignored).
            xmlConfig.SendImmediatelyToCold = Convert.ToBoolean(xmlConfigTorrelio.TagSeek("SendImmediatelyToCold"));
            // The directory is stored exactly as read, so it may be null or empty.
            xmlConfig.ConfirmationERPDirectory =
            xmlConfigTorrelio.TagSeek("ConfirmationERPDirectory");

            xmlConfig.SendImmediatelyToERP = Convert.ToBoolean(xmlConfigTorrelio.TagSeek("SendImmediatelyToERP"));
            xmlConfig.SendConfirmationToColdByERP = Convert.ToBoolean(xmlConfigTorrelio.TagSeek("SendConfirmationToColdByERP"));
            xmlConfig.ReplaceSemicolon = Convert.ToBoolean(xmlConfigTorrelio.TagSeek("ReplaceSemicolon"));
            // The email account id has no guard: null converts to 0, and empty or non-numeric text
            // throws.
            xmlConfig.EmailAccount = Convert.ToInt32(xmlConfigTorrelio.TagSeek("EmailAccount"));

            // The cold connection id is stored as a plain integer here and is not resolved to a
            // connection object.
            xmlConfig.CTeColdConnectionID = Convert.ToInt32(xmlConfigTorrelio.TagSeek("CTeColdConnectionID"));
            // CCe is kept as raw text.
            xmlConfig.CCe = xmlConfigTorrelio.TagSeek("CCe");

            // An empty form type defaults to 1, not to 0 as most other numeric settings do.
            xmlConfig.FormularyType = !String.IsNullOrEmpty(strFormularyType) ? Convert.ToInt16(strFormularyType) : (short)1;
            xmlConfig.FormularyCTeID = !String.IsNullOrEmpty(strFormularyCTeID) ? Convert.ToInt32(strFormularyCTeID) : 0;
            // A missing form name is normalised to `String.Empty`, so later readers never get null
            // for this field.
            xmlConfig.FormularyCTeName = !String.IsNullOrEmpty(strFormularyCTeName) ? strFormularyCTeName : String.Empty;
            xmlConfig.FormularyCTeLandscapeID = !string.IsNullOrEmpty(strFormularyCTeLandscapeID) ? Convert.ToInt32(strFormularyCTeLandscapeID) : 0;
            xmlConfig.FormularyCTeLandscapeName = !string.IsNullOrEmpty(strFormularyCTeLandscapeName) ? strFormularyCTeLandscapeName : String.Empty;
            // An absent layout flag means false.
            xmlConfig.ProcCTeDistDFeLayout = !string.IsNullOrEmpty(strProcCTeDistDFeLayout) ? Convert.ToBoolean(strProcCTeDistDFeLayout) : false;

            // Parses the whole text again as an `XDocument` to reach each `Notification` element
            // under `EventsNotifications`.
            var notificationConfigs = XDocument.Parse(xml).FindElement("EventsNotifications").FindChildren("Notification");
            foreach (var notificationConfig in notificationConfigs)
            {
                // Each notification element becomes its own `Notifications` entry, and the entries
                // are appended in the order the elements appear.
                JalvaTec.eForms.Services.Business.TorrelioJob.Notifications notificationJob = new JalvaTec.eForms.Services.Business.TorrelioJob.Notifications();
                notificationJob.EventType = notificationConfig.FindChild("EventType").ValueOrDefault();
                notificationJob.Dest = notificationConfig.FindChild("Dest").ValueOrDefault();
                // A missing `BodySubjectID` converts to 0 only if `ValueOrDefault` yields null;
                // empty or non-numeric text throws.
                notificationJob.BodySubjectID = Convert.ToInt32(notificationConfig.FindChild("BodySubjectID").ValueOrDefault());
                xmlConfig.EventsNotifications.notifications.Add(notificationJob);
            }

            // The second group of settings is read up front in the same way as the first, so every
            // value below is tested for emptiness before it is converted.
            string strProcessEvents = xmlConfigTorrelio.TagSeek("ProcessEvents");
            string strEventsNotificationsEmailAccountId = xmlConfigTorrelio.TagSeek("EventsNotificationsEmailAccountID");
            string strIntegrateCancelEventAsProcCanc = xmlConfigTorrelio.TagSeek("IntegrateCancelEventAsProcCanc");
            string strIntegrateProcEvt = xmlConfigTorrelio.TagSeek("IntegrateProcEvt");
            string strValidateReceivedDocuments = xmlConfigTorrelio.TagSeek("ValidateReceivedDocuments");
            string strFilterDocumentsByCnpj = xmlConfigTorrelio.TagSeek("FilterDocumentsByCNPJ");
            string strProcessOnlyIfCnpjIsTaker = xmlConfigTorrelio.TagSeek("ProcessOnlyIfCnpjIsTaker");
            string strValidateByEmitCNPJ = xmlConfigTorrelio.TagSeek("ValidateByEmitCNPJ");
            string strBlockByEmitCNPJ = xmlConfigTorrelio.TagSeek("BlockByEmitCNPJ");
            string strValidateCnpjOutsource = xmlConfigTorrelio.TagSeek("ValidateCnpjOutsource");
            string strValidateRemCNPJ = xmlConfigTorrelio.TagSeek("ValidateRemCNPJ");
            string strValidateExpedCNPJ = xmlConfigTorrelio.TagSeek("ValidateExpedCNPJ");
            string strValidateRecebCNPJ = xmlConfigTorrelio.TagSeek("ValidateRecebCNPJ");
            string strNotProcessDocumentsTransference = xmlConfigTorrelio.TagSeek("NotProcessDocumentsTransference");
            string strAmbientKind = xmlConfigTorrelio.TagSeek("AmbientKind");
            string strSharedEmailAccountId = xmlConfigTorrelio.TagSeek("SharedEmailAccountID");
            string strSVCRSConnectionId = xmlConfigTorrelio.TagSeek("SVCRSConnectionId");
            string strSVCSPConnectionId = xmlConfigTorrelio.TagSeek("SVCSPConnectionId");
            string strEventInputConnectionId = xmlConfigTorrelio.TagSeek("EventInputConnectionId");
            string strDontIntegrateVTotTrib = xmlConfigTorrelio.TagSeek("DontIntegrateVTotTrib");
            string ignoreCstat217 = xmlConfigTorrelio.TagSeek("IgnoreCstat217");
            string ignoreDigestValueValidation = xmlConfigTorrelio.TagSeek("IgnoreDigestValueValidation");
            string strDontValidateDocumentOnSefaz = xmlConfigTorrelio.TagSeek("DontValidateDocumentOnSefaz");
            string strValidateContent = xmlConfigTorrelio.TagSeek("ValidateContent");
            string strProcessForbiddenDocuments = xmlConfigTorrelio.TagSeek("ProcessForbiddenDocuments");
            string strDFeConsultNotReceivedDocuments = xmlConfigTorrelio.TagSeek("DFeConsultNotReceivedDocuments");
            string strDFeConsultKind = xmlConfigTorrelio.TagSeek("DFeConsultKind");
            string strAuthDateDFeConsult = xmlConfigTorrelio.TagSeek("AuthDateDFeConsult");
            string strConnectionDFeID = xmlConfigTorrelio.TagSeek("CTeConnectionDFeID");
            string strUseADe = xmlConfigTorrelio.TagSeek("UseADe");

            string strIntegrateADeReject = xmlConfigTorrelio.TagSeek("IntegrateADeReject");
            string strADeToken = xmlConfigTorrelio.TagSeek("ADeToken");
            string strADeVersion = xmlConfigTorrelio.TagSeek("ADeVersion");
            string strDontIntegrateTransferDocuments = xmlConfigTorrelio.TagSeek("DontIntegrateTransferDocuments");
            string strDontInsertColdTransferDocuments = xmlConfigTorrelio.TagSeek("DontInsertColdTransferDocuments");
            string strBlockDocumentsDuplicate = xmlConfigTorrelio.TagSeek("BlockDocumentsDuplicate");
            string strUtilizeManualDfe = xmlConfigTorrelio.TagSeek("UtilizeManualDfe");
            string strTorrelioSpaceDataAnalysis = xmlConfigTorrelio.TagSeek("TORRELIOSpaceDataAnalysis");

            // The `&&` short-circuits, so an empty or missing value gives false without calling
            // `Convert`. The result goes on the job, not on the configuration.
            job.ProcessEvents = !String.IsNullOrEmpty(strProcessEvents) && System.Convert.ToBoolean(strProcessEvents);
            xmlConfig.EventsNotificationsEmailAccountId = !String.IsNullOrEmpty(strEventsNotificationsEmailAccountId) ? System.Convert.ToInt32(strEventsNotificationsEmailAccountId) : 0;
            xmlConfig.IntegrateCancelEventAsProcCanc = !String.IsNullOrEmpty(strIntegrateCancelEventAsProcCanc) ? System.Convert.ToBoolean(strIntegrateCancelEventAsProcCanc) : false;
            xmlConfig.IntegrateProcEvt = !String.IsNullOrEmpty(strIntegrateProcEvt) ? System.Convert.ToBoolean(strIntegrateProcEvt) : false;
            xmlConfig.ValidateReceivedDocuments = !String.IsNullOrEmpty(strValidateReceivedDocuments) ? System.Convert.ToBoolean(strValidateReceivedDocuments) : false;
            xmlConfig.FilterDocumentsByCnpj = !String.IsNullOrEmpty(strFilterDocumentsByCnpj) ? System.Convert.ToBoolean(strFilterDocumentsByCnpj) : false;
            xmlConfig.ProcessOnlyIfCnpjIsTaker = !String.IsNullOrEmpty(strProcessOnlyIfCnpjIsTaker) ? System.Convert.ToBoolean(strProcessOnlyIfCnpjIsTaker) : false;
            xmlConfig.ValidateRemCNPJ = !String.IsNullOrEmpty(strValidateRemCNPJ) ? System.Convert.ToBoolean(strValidateRemCNPJ) : false;
            xmlConfig.ValidateExpedCNPJ = !String.IsNullOrEmpty(strValidateExpedCNPJ) ? System.Convert.ToBoolean(strValidateExpedCNPJ) : false;
            xmlConfig.ValidateRecebCNPJ = !String.IsNullOrEmpty(strValidateRecebCNPJ) ? System.Convert.ToBoolean(strValidateRecebCNPJ) : false;
            xmlConfig.ValidateByEmitCNPJ = !String.IsNullOrEmpty(strValidateByEmitCNPJ) ? System.Convert.ToBoolean(strValidateByEmitCNPJ) : false;
            xmlConfig.BlockByEmitCNPJ = !String.IsNullOrEmpty(strBlockByEmitCNPJ) ? System.Convert.ToBoolean(strBlockByEmitCNPJ) : false;
            xmlConfig.ValidateCnpjOutsource = !String.IsNullOrEmpty(strValidateCnpjOutsource) ? System.Convert.ToBoolean(strValidateCnpjOutsource) : false;
            xmlConfig.NotProcessDocumentsTransference = !String.IsNullOrEmpty(strNotProcessDocumentsTransference) ? System.Convert.ToBoolean(strNotProcessDocumentsTransference) : false;
            // `AmbientKind` is tested with `IsNullOrWhiteSpace`, so text that is only spaces
            // becomes 0 instead of reaching `Convert.ToInt32`, which would throw on it.
            xmlConfig.AmbientKind = !String.IsNullOrWhiteSpace(strAmbientKind) ? System.Convert.ToInt32(strAmbientKind) : 0;
            xmlConfig.SharedEmailAccountId = !String.IsNullOrEmpty(strSharedEmailAccountId) ? System.Convert.ToInt32(strSharedEmailAccountId) : 0;
            // This is the one flag whose default is true: an absent `DontIntegrateVTotTrib` tag
            // turns the behaviour on.
            xmlConfig.DontIntegrateVTotTrib = !String.IsNullOrEmpty(strDontIntegrateVTotTrib) ? System.Convert.ToBoolean(strDontIntegrateVTotTrib) : true;
            xmlConfig.IgnoreCstat217 = !String.IsNullOrEmpty(ignoreCstat217) ? System.Convert.ToBoolean(ignoreCstat217) : false;
            xmlConfig.IgnoreDigestValueValidation = !String.IsNullOrEmpty(ignoreDigestValueValidation) ? System.Convert.ToBoolean(ignoreDigestValueValidation) : false;
            xmlConfig.DontValidateDocumentOnSefaz = !String.IsNullOrEmpty(strDontValidateDocumentOnSefaz) ? System.Convert.ToBoolean(strDontValidateDocumentOnSefaz) : false;
            xmlConfig.ValidateContent = !String.IsNullOrEmpty(strValidateContent) ? System.Convert.ToBoolean(strValidateContent) : false;
            xmlConfig.ProcessForbiddenDocuments = !String.IsNullOrEmpty(strProcessForbiddenDocuments) ? System.Convert.ToBoolean(strProcessForbiddenDocuments) : false;
            xmlConfig.DontIntegrateTransferDocuments = !String.IsNullOrEmpty(strDontIntegrateTransferDocuments) ? System.Convert.ToBoolean(strDontIntegrateTransferDocuments) : false;
            xmlConfig.DontInsertColdTransferDocuments = !String.IsNullOrEmpty(strDontInsertColdTransferDocuments) ? System.Convert.ToBoolean(strDontInsertColdTransferDocuments) : false;
            xmlConfig.BlockDocumentsDuplicate = !String.IsNullOrEmpty(strBlockDocumentsDuplicate) ? System.Convert.ToBoolean(strBlockDocumentsDuplicate) : false;
            xmlConfig.TORRELIOSpaceDataAnalysis = !String.IsNullOrEmpty(strTorrelioSpaceDataAnalysis) ? System.Convert.ToBoolean(strTorrelioSpaceDataAnalysis) : false;
            // `UtilizeManualDfe` is stored on the job rather than on the configuration.
            job.UtilizeManualDfe = !String.IsNullOrEmpty(strUtilizeManualDfe) ? System.Convert.ToBoolean(strUtilizeManualDfe) : false;

            // Each `CNPJ` child under `CNPJList` adds one entry, in document order; duplicates are
            // kept as they are.
            var cnpNodeList = XDocument.Parse(xml).FindElement("CNPJList").FindChildren("CNPJ");
            cnpNodeList.ForEach(cnpj => xmlConfig.CnpjList.Add(cnpj.ValueOrDefault()));

            // The null-conditional operators let the block list be skipped quietly when
            // `CNPJBlockList` is absent, leaving `CnpjBlockList` unchanged.
            XDocument.Parse(xml).FindElement("CNPJBlockList")?.FindChildren("CNPJ")?.ForEach(cnpj => xmlConfig.CnpjBlockList.Add(cnpj.ValueOrDefault()));

            xmlConfig.UseADe = !String.IsNullOrEmpty(strUseADe) ? Convert.ToBoolean(strUseADe) : false;

            xmlConfig.IntegrateADeReject = !String.IsNullOrEmpty(strIntegrateADeReject) ? Convert.ToBoolean(strIntegrateADeReject) : false;

            // The token and version are copied without conversion or defaulting, so they can be
            // null or empty.
            xmlConfig.ADeToken = strADeToken;
            xmlConfig.ADeVersion = strADeVersion;

            // A connection is looked up only when an id is present. The cast throws
            // `InvalidCastException` if the manager returns an object that is not a
            // `CteConnectionVO`; a null result passes through as null.
            if (!String.IsNullOrEmpty(strSVCRSConnectionId))
                job.SVCRSConnection = (JalvaTec.Services.Business.OutputConnection.CteConnectionVO)JalvaTec.eForms.Services.Business.OutputConnection.OutputConnectionManager.Instance.GetOutputConnection(Convert.ToInt32(strSVCRSConnectionId));

            if (!String.IsNullOrEmpty(strSVCSPConnectionId))
                job.SVCSPConnection = (JalvaTec.Services.Business.OutputConnection.CteConnectionVO)JalvaTec.eForms.Services.Business.OutputConnection.OutputConnectionManager.Instance.GetOutputConnection(Convert.ToInt32(strSVCSPConnectionId));

            // Both an empty value and the literal "-1" mean that no input connection is set, and
            // `InputConnectionToERPFiles` is left untouched.
            if (!string.IsNullOrEmpty(strEventInputConnectionId) && strEventInputConnectionId != "-1")
                job.InputConnectionToERPFiles = inputConnectionService.GetInputConnection(Convert.ToInt32(strEventInputConnectionId));

            job.DFeConsultNotReceivedDocuments = !String.IsNullOrEmpty(strDFeConsultNotReceivedDocuments) ? System.Convert.ToBoolean(strDFeConsultNotReceivedDocuments) : false;

            // The integer is cast to the enum without a range check, so any number is accepted; a
            // missing value gives the enum member with value 0.
            job.DFeConsultKind = (JalvaTec.eForms.VO.EntryDestConsult.DFeConsult.DFeConsultKindEnum)(!String.IsNullOrEmpty(strDFeConsultKind) ? System.Convert.ToInt32(strDFeConsultKind) : 0);

            // The date is parsed day-first under pt-BR, and if that fails it is parsed month-first
            // under en-US. Values valid in both orders are therefore read day-first.
            try
            {
                // With no value the job gets `DateTime.Now`, the local current time.
                job.AuthDateDFeConsult = !String.IsNullOrEmpty(strAuthDateDFeConsult) ? System.Convert.ToDateTime(strAuthDateDFeConsult, CultureInfo.GetCultureInfo("pt-BR")) : DateTime.Now;
            }
            catch
            {
                // If the en-US parse also fails, its exception leaves the catch block and ends the
                // method, so `job.XMLConfig` is not assigned.
                job.AuthDateDFeConsult = !String.IsNullOrEmpty(strAuthDateDFeConsult) ? System.DateTime.Parse(strAuthDateDFeConsult, new CultureInfo("en-US")) : DateTime.Now;
            }

            // Text that is only spaces is treated as absent and gives 0.
            xmlConfig.CTeConnectionDFeID = !String.IsNullOrWhiteSpace(strConnectionDFeID) ? System.Convert.ToInt32(strConnectionDFeID) : 0;

            // Only a positive id is resolved to a connection, so 0 and negative ids leave
            // `CTeDfeConnection` untouched.
            if (xmlConfig.CTeConnectionDFeID > 0)
                job.CTeDfeConnection = (JalvaTec.Services.Business.OutputConnection.CteConnectionVO)JalvaTec.eForms.Services.Business.OutputConnection.OutputConnectionManager.Instance.GetOutputConnection(xmlConfig.CTeConnectionDFeID);

            // Assigning the configuration last means an exception anywhere above leaves
            // `job.XMLConfig` as it was. Job properties already set before the failure, such as
            // `ProcessEvents` or the connections, stay changed.
            job.XMLConfig = xmlConfig;

        }

        /// <summary>
        /// Fills a CTeOS job from `xml` following the same pattern as the CTe method, with CTeOS
        /// form tags. The repeating groups (notifications, CNPJ list and block list) are read
        /// through `XmlManipulation.GetTagArrayValues` on the inner text of each group, instead of
        /// through `XDocument`.
        /// </summary>
        protected void DecodeEntryCTeOSDocumentsConfigFields(JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryCTeOSJobVO job, string xml)
        {
            // As in the CTe method, the configuration is built locally and attached only at the
            // end.
            JalvaTec.eForms.Services.Business.TorrelioJob.XMLEntryCTeOSConfigVO xmlConfig = new JalvaTec.eForms.Services.Business.TorrelioJob.XMLEntryCTeOSConfigVO();
            Oblato.Parser.XmlManipulation xmlConfigTorrelio = new Oblato.Parser.XmlManipulation(xml);

            string strFormularyCTeOSLandscapeName = xmlConfigTorrelio.TagSeek("FormularyCTeOSLandscapeName");
            string strFormularyCTeOSLandscapeID = xmlConfigTorrelio.TagSeek("FormularyCTeOSLandscapeID");
            string strFormularyCTeOSName = xmlConfigTorrelio.TagSeek("FormularyCTeOSName");
            string strFormularyCTeOSID = xmlConfigTorrelio.TagSeek("FormularyCTeOSID");
            string strFormularyType = xmlConfigTorrelio.TagSeek("FormularyType");
            string strProcCTeOSDistDFeLayout = xmlConfigTorrelio.TagSeek("ProcCTeOSDistDFeLayout");
            // `UtilizeManualDfe` is read early here and stored directly on the job.
            string strUtilizeManualDfe = xmlConfigTorrelio.TagSeek("UtilizeManualDfe");

            // The flags and ids in this block have no emptiness guard: null converts to false or
            // 0, while empty or malformed text throws.
            xmlConfig.SendImmediatelyToCold = Convert.ToBoolean(xmlConfigTorrelio.TagSeek("SendImmediatelyToCold"));
            xmlConfig.ConfirmationERPDirectory = xmlConfigTorrelio.TagSeek("ConfirmationERPDirectory");
            xmlConfig.SendImmediatelyToERP = Convert.ToBoolean(xmlConfigTorrelio.TagSeek("SendImmediatelyToERP"));
            xmlConfig.SendConfirmationToColdByERP = Convert.ToBoolean(xmlConfigTorrelio.TagSeek("SendConfirmationToColdByERP"));
            xmlConfig.ReplaceSemicolon = Convert.ToBoolean(xmlConfigTorrelio.TagSeek("ReplaceSemicolon"));
            xmlConfig.EmailAccount = Convert.ToInt32(xmlConfigTorrelio.TagSeek("EmailAccount"));
            // The cold connection id is kept as an integer and is not resolved to a connection
            // object.
            xmlConfig.CTeColdConnectionID = Convert.ToInt32(xmlConfigTorrelio.TagSeek("CTeColdConnectionID"));
            xmlConfig.CCe = xmlConfigTorrelio.TagSeek("CCe");

            // An empty form type defaults to 1, as in the CTe method.
            xmlConfig.FormularyType = !String.IsNullOrEmpty(strFormularyType) ? Convert.ToInt16(strFormularyType) : (short)1;
            xmlConfig.FormularyCTeOSID = !String.IsNullOrEmpty(strFormularyCTeOSID) ? Convert.ToInt32(strFormularyCTeOSID) : 0;
            xmlConfig.FormularyCTeOSName = !String.IsNullOrEmpty(strFormularyCTeOSName) ? strFormularyCTeOSName : String.Empty;
            // This guarded value can be replaced by the unguarded read a few lines below.
            xmlConfig.FormularyCTeOSLandscapeID = !String.IsNullOrEmpty(strFormularyCTeOSLandscapeID) ? Convert.ToInt32(strFormularyCTeOSLandscapeID) : 0;
            xmlConfig.FormularyCTeOSLandscapeName = !String.IsNullOrEmpty(strFormularyCTeOSLandscapeName) ? strFormularyCTeOSLandscapeName : String.Empty;
            xmlConfig.ProcCTeOSDistDFeLayout = !String.IsNullOrEmpty(strProcCTeOSDistDFeLayout) ? Convert.ToBoolean(strProcCTeOSDistDFeLayout) : false;
            job.UtilizeManualDfe = !String.IsNullOrEmpty(strUtilizeManualDfe) ? Convert.ToBoolean(strUtilizeManualDfe) : false;

            // A plain substring search on the raw text decides the re-read, so the tag name
            // appearing anywhere in the text triggers it. The re-read replaces the guarded value:
            // null gives 0, and an empty tag makes `Convert.ToInt32` throw.
            if (xml.IndexOf("FormularyCTeOSLandscapeID") > -1)
                xmlConfig.FormularyCTeOSLandscapeID = Convert.ToInt32(xmlConfigTorrelio.TagSeek("FormularyCTeOSLandscapeID"));
            
            // `TagSeek` returns the inner text of `EventsNotifications`, and `GetTagArrayValues`
            // flattens it into one string per leaf value. The loop below relies on each
            // notification's values arriving in the order EventType, Dest, BodySubjectID.
            StringCollection valuesEventNotification = xmlConfigTorrelio.GetTagArrayValues(xmlConfigTorrelio.TagSeek("EventsNotifications"));

            // Each pass consumes three values: `i` itself, then two more through `++i`, and the
            // loop's own `i++` then moves to the next group. For 6 values, the passes start at 0
            // and 3 and the loop stops at 6. A count that is not a multiple of three makes the
            // collection indexer throw `ArgumentOutOfRangeException`.
            for (int i = 0; i < valuesEventNotification.Count; i++)
            {
                JalvaTec.eForms.Services.Business.TorrelioJob.Notifications notificationJob = new JalvaTec.eForms.Services.Business.TorrelioJob.Notifications();
                notificationJob.EventType = valuesEventNotification[i];
                notificationJob.Dest = valuesEventNotification[++i];
                // The third value of each group must be numeric text; null gives 0, and anything
                // else non-numeric throws.
                notificationJob.BodySubjectID = Convert.ToInt32(valuesEventNotification[++i]);
                xmlConfig.EventsNotifications.notifications.Add(notificationJob);
            }

            // The remaining settings are read as strings first, as in the CTe method, so each one
            // can be tested for emptiness before conversion.
            string strProcessEvents = xmlConfigTorrelio.TagSeek("ProcessEvents");
            string strEventsNotificationsEmailAccountId = xmlConfigTorrelio.TagSeek("EventsNotificationsEmailAccountID");
            string strIntegrateCancelEventAsProcCanc = xmlConfigTorrelio.TagSeek("IntegrateCancelEventAsProcCanc");
            string strValidateReceivedDocuments = xmlConfigTorrelio.TagSeek("ValidateReceivedDocuments");
            string strFilterDocumentsByCnpj = xmlConfigTorrelio.TagSeek("FilterDocumentsByCNPJ");
            string strProcessOnlyIfCnpjIsTaker = xmlConfigTorrelio.TagSeek("ProcessOnlyIfCnpjIsTaker");
            string strValidateByEmitCNPJ = xmlConfigTorrelio.TagSeek("ValidateByEmitCNPJ");
            string strBlockByEmitCNPJ = xmlConfigTorrelio.TagSeek("BlockByEmitCNPJ");
            string strValidateCnpjOutsource = xmlConfigTorrelio.TagSeek("ValidateCnpjOutsource");
            string strValidateRemCNPJ = xmlConfigTorrelio.TagSeek("ValidateRemCNPJ");
            string strValidateExpedCNPJ = xmlConfigTorrelio.TagSeek("ValidateExpedCNPJ");
            string strValidateRecebCNPJ = xmlConfigTorrelio.TagSeek("ValidateRecebCNPJ");
            string strNotProcessDocumentsTransference = xmlConfigTorrelio.TagSeek("NotProcessDocumentsTransference");
            string strAmbientKind = xmlConfigTorrelio.TagSeek("AmbientKind");
            string strSharedEmailAccountId = xmlConfigTorrelio.TagSeek("SharedEmailAccountID");
            string strSVCRSConnectionId = xmlConfigTorrelio.TagSeek("SVCRSConnectionId");
            string strSVCSPConnectionId = xmlConfigTorrelio.TagSeek("SVCSPConnectionId");
            string strEventInputConnectionId = xmlConfigTorrelio.TagSeek("EventInputConnectionId");
            string strDontIntegrateVTotTrib = xmlConfigTorrelio.TagSeek("DontIntegrateVTotTrib");
            string ignoreCstat217 = xmlConfigTorrelio.TagSeek("IgnoreCstat217");
            string ignoreDigestValueValidation = xmlConfigTorrelio.TagSeek("IgnoreDigestValueValidation");
            string strDontValidateDocumentOnSefaz = xmlConfigTorrelio.TagSeek("DontValidateDocumentOnSefaz");
            string strValidateContent = xmlConfigTorrelio.TagSeek("ValidateContent");
            string strProcessForbiddenDocuments = xmlConfigTorrelio.TagSeek("ProcessForbiddenDocuments");
            string strDFeConsultNotReceivedDocuments = xmlConfigTorrelio.TagSeek("DFeConsultNotReceivedDocuments");
            string strDFeConsultKind = xmlConfigTorrelio.TagSeek("DFeConsultKind");
            string strAuthDateDFeConsult = xmlConfigTorrelio.TagSeek("AuthDateDFeConsult");
            string strConnectionDFeID = xmlConfigTorrelio.TagSeek("CTeConnectionDFeID");
            string strUseADe = xmlConfigTorrelio.TagSeek("UseADe");
            string strIntegrateADeReject = xmlConfigTorrelio.TagSeek("IntegrateADeReject");
            string strADeToken = xmlConfigTorrelio.TagSeek("ADeToken");
            string strADeVersion = xmlConfigTorrelio.TagSeek("ADeVersion");
            string strBlockDocumentsDuplicate = xmlConfigTorrelio.TagSeek("BlockDocumentsDuplicate");

            // The short-circuiting `&&` makes an empty value false. The result is stored on the
            // job.
            job.ProcessEvents = !String.IsNullOrEmpty(strProcessEvents) && System.Convert.ToBoolean(strProcessEvents);
            xmlConfig.EventsNotificationsEmailAccountId = !String.IsNullOrEmpty(strEventsNotificationsEmailAccountId) ? System.Convert.ToInt32(strEventsNotificationsEmailAccountId) : 0;
            xmlConfig.IntegrateCancelEventAsProcCanc = !String.IsNullOrEmpty(strIntegrateCancelEventAsProcCanc) ? System.Convert.ToBoolean(strIntegrateCancelEventAsProcCanc) : false;
            xmlConfig.ValidateReceivedDocuments = !String.IsNullOrEmpty(strValidateReceivedDocuments) ? System.Convert.ToBoolean(strValidateReceivedDocuments) : false;
            xmlConfig.FilterDocumentsByCnpj = !String.IsNullOrEmpty(strFilterDocumentsByCnpj) ? System.Convert.ToBoolean(strFilterDocumentsByCnpj) : false;
            xmlConfig.ProcessOnlyIfCnpjIsTaker = !String.IsNullOrEmpty(strProcessOnlyIfCnpjIsTaker) ? System.Convert.ToBoolean(strProcessOnlyIfCnpjIsTaker) : false;
            xmlConfig.ValidateByEmitCNPJ = !String.IsNullOrEmpty(strValidateByEmitCNPJ) ? System.Convert.ToBoolean(strValidateByEmitCNPJ) : false;
            xmlConfig.BlockByEmitCNPJ = !String.IsNullOrEmpty(strBlockByEmitCNPJ) ? System.Convert.ToBoolean(strBlockByEmitCNPJ) : false;
            xmlConfig.ValidateCnpjOutsource = !String.IsNullOrEmpty(strValidateCnpjOutsource) ? System.Convert.ToBoolean(strValidateCnpjOutsource) : false;
            xmlConfig.NotProcessDocumentsTransference = !String.IsNullOrEmpty(strNotProcessDocumentsTransference) ? System.Convert.ToBoolean(strNotProcessDocumentsTransference) : false;
            // Text that is only spaces counts as absent and gives 0.
            xmlConfig.AmbientKind = !String.IsNullOrWhiteSpace(strAmbientKind) ? System.Convert.ToInt32(strAmbientKind) : 0;
            xmlConfig.SharedEmailAccountId = !String.IsNullOrEmpty(strSharedEmailAccountId) ? System.Convert.ToInt32(strSharedEmailAccountId) : 0;
            // An absent `DontIntegrateVTotTrib` tag defaults to true, matching the CTe method.
            xmlConfig.DontIntegrateVTotTrib = !String.IsNullOrEmpty(strDontIntegrateVTotTrib) ? System.Convert.ToBoolean(strDontIntegrateVTotTrib) : true;
            xmlConfig.IgnoreCstat217 = !String.IsNullOrEmpty(ignoreCstat217) ? System.Convert.ToBoolean(ignoreCstat217) : false;
            xmlConfig.IgnoreDigestValueValidation = !String.IsNullOrEmpty(ignoreDigestValueValidation) ? System.Convert.ToBoolean(ignoreDigestValueValidation) : false;
            xmlConfig.DontValidateDocumentOnSefaz = !String.IsNullOrEmpty(strDontValidateDocumentOnSefaz) ? System.Convert.ToBoolean(strDontValidateDocumentOnSefaz) : false;
            xmlConfig.ValidateContent = !String.IsNullOrEmpty(strValidateContent) ? System.Convert.ToBoolean(strValidateContent) : false;
            xmlConfig.ProcessForbiddenDocuments = !String.IsNullOrEmpty(strProcessForbiddenDocuments) ? System.Convert.ToBoolean(strProcessForbiddenDocuments) : false;
            xmlConfig.BlockDocumentsDuplicate = !String.IsNullOrEmpty(strBlockDocumentsDuplicate) ? System.Convert.ToBoolean(strBlockDocumentsDuplicate) : false;

            // Every flat value found inside `CNPJList` is appended in order, with no deduplication
            // or trimming.
            StringCollection cpnjNodeList = xmlConfigTorrelio.GetTagArrayValues(xmlConfigTorrelio.TagSeek("CNPJList"));
            foreach (var cnpj in cpnjNodeList)
            {
                xmlConfig.CnpjList.Add(cnpj);
            }

            // Values inside `CNPJBlockList` are appended to the block list in the same flat way.
            StringCollection cnpjBlockList = xmlConfigTorrelio.GetTagArrayValues(xmlConfigTorrelio.TagSeek("CNPJBlockList"));
            foreach (var cpf in cnpjBlockList)
            {
                xmlConfig.CnpjBlockList.Add(cpf);
            }

            // The resolution rules match the CTe method: lookup only when an id is present, and a
            // cast that throws if the returned object is not a `CteConnectionVO`.
            if (!String.IsNullOrEmpty(strSVCRSConnectionId))
                job.SVCRSConnection = (JalvaTec.Services.Business.OutputConnection.CteConnectionVO)JalvaTec.eForms.Services.Business.OutputConnection.OutputConnectionManager.Instance.GetOutputConnection(Convert.ToInt32(strSVCRSConnectionId));

            if (!String.IsNullOrEmpty(strSVCSPConnectionId))
                job.SVCSPConnection = (JalvaTec.Services.Business.OutputConnection.CteConnectionVO)JalvaTec.eForms.Services.Business.OutputConnection.OutputConnectionManager.Instance.GetOutputConnection(Convert.ToInt32(strSVCSPConnectionId));

            // An empty value or "-1" means no input connection is set.
            if (!string.IsNullOrEmpty(strEventInputConnectionId) && strEventInputConnectionId != "-1")
                job.InputConnectionToERPFiles = inputConnectionService.GetInputConnection(Convert.ToInt32(strEventInputConnectionId));
            job.DFeConsultNotReceivedDocuments = !String.IsNullOrEmpty(strDFeConsultNotReceivedDocuments) ? System.Convert.ToBoolean(strDFeConsultNotReceivedDocuments) : false;

            // The integer is cast to the enum without range checking; a missing value gives the
            // member with value 0.
            job.DFeConsultKind = (JalvaTec.eForms.VO.EntryDestConsult.DFeConsult.DFeConsultKindEnum)(!String.IsNullOrEmpty(strDFeConsultKind) ? System.Convert.ToInt32(strDFeConsultKind) : 0);

            // The date is tried day-first under pt-BR, then month-first under en-US. A failure in
            // the fallback escapes before `XMLConfig` is assigned.
            try
            {
                job.AuthDateDFeConsult = !String.IsNullOrEmpty(strAuthDateDFeConsult) ? System.Convert.ToDateTime(strAuthDateDFeConsult, CultureInfo.GetCultureInfo("pt-BR")) : DateTime.Now;
            }
            catch
            {
                job.AuthDateDFeConsult = !String.IsNullOrEmpty(strAuthDateDFeConsult) ? System.DateTime.Parse(strAuthDateDFeConsult, new CultureInfo("en-US")) : DateTime.Now;
            }

            // The DFe connection id is stored on the configuration, and text that is only spaces
            // gives 0.
            xmlConfig.CTeConnectionDFeID = !String.IsNullOrWhiteSpace(strConnectionDFeID) ? System.Convert.ToInt32(strConnectionDFeID) : 0;

            // Assigned last, so a conversion failure anywhere above leaves the job's previous
            // `XMLConfig` in place.
            job.XMLConfig = xmlConfig;
        }
    }
}

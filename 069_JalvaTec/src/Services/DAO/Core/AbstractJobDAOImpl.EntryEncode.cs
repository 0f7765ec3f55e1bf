/*
 * Serializes the settings of entry-document jobs into indented XML text, and loads one such job
 * from the database. Each of the three encoders opens a StringWriter wrapped by an XmlTextWriter
 * and writes an EntryDocumentsConfig root holding one fields element. Inside it, one child per
 * setting is written in a fixed order, with values taken from both the job object and its
 * XMLConfig. All three add nested lists for event notifications and CNPJ lists, and the NFe
 * encoder also adds connection, zone-incentive and CFOP lists. The encoders share no state, and
 * each returns the text after closing its writer. The lookup reads through the DAO's shared
 * dbConnection and dbTransaction and hands the matching row to the entry-job fill method.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Logo;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using System.Data.OleDb;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using System.Web.UI.WebControls;

namespace JalvaTec.Services.DAO.Core
{
    /// <summary>
    /// Classe que implementa a interface IJobDAO.
    /// </summary>
    public abstract partial class AbstractJobDAOImpl : AbstractDAOImpl, IJobDAO
    {
        /// <summary>
        /// Builds the NFe job's configuration XML from job and job.XMLConfig and returns it as a
        /// string. XMLConfig, its EventsNotifications.notifications, CnpjList, CnpjBlockList,
        /// IncentiveZoneCnpjList and CFOPCombinations, and job.EventConnections are all
        /// dereferenced without null checks, so each must be non-null or a NullReferenceException
        /// ends the call before any text is returned.
        /// </summary>
        protected string EncodeEntryNFeDocumentsConfigFields(TorrelioEntryNFeJobVO job)
        {
            // Collects everything the XML writer emits; its text is read only after the writer is
            // closed at the end of the method.
            StringWriter stringWriter = new StringWriter();
            // WriteStartDocument is never called, so the result has no XML declaration and begins
            // directly with the EntryDocumentsConfig element.
            XmlTextWriter xWriter = new XmlTextWriter(stringWriter);

            // With indented formatting each element starts on its own line, so the returned string
            // contains line breaks and leading spaces between elements.
            xWriter.Formatting = Formatting.Indented;

            // The root and the fields element stay open for the whole method and are closed by the
            // two WriteEndElement calls just before Close; every setting below becomes a direct
            // child of fields unless a list element is open.
            xWriter.WriteStartElement("EntryDocumentsConfig");
            xWriter.WriteStartElement("fields");

            // Boolean settings go through bool.ToString, so they are stored as the words True or
            // False rather than 1 or 0.
            xWriter.WriteElementString("SendImmediatelyToCold", job.XMLConfig.SendImmediatelyToCold.ToString());
            xWriter.WriteElementString("ConfirmationERPDirectory", job.XMLConfig.ConfirmationERPDirectory.ToString());
            xWriter.WriteElementString("SendImmediatelyToERP", job.XMLConfig.SendImmediatelyToERP.ToString());
            xWriter.WriteElementString("SendConfirmationToColdByERP", job.XMLConfig.SendConfirmationToColdByERP.ToString());
            xWriter.WriteElementString("ReplaceSemicolon", job.XMLConfig.ReplaceSemicolon.ToString());
            xWriter.WriteElementString("FormularyType", job.XMLConfig.FormularyType.ToString());

            // Form names are written verbatim as element text; XmlTextWriter escapes characters
            // such as & and <, and a null name yields an empty element rather than an exception.
            xWriter.WriteElementString("Formulary1", job.XMLConfig.Formulary1);
            xWriter.WriteElementString("Formulary2", job.XMLConfig.Formulary2);
            xWriter.WriteElementString("FormularyCCe", job.XMLConfig.FormularyCCe);
            xWriter.WriteElementString("FormularyLandscape1", job.XMLConfig.FormularyLandscape1);
            xWriter.WriteElementString("FormularyLandscape2", job.XMLConfig.FormularyLandscape2);

            // Item counts are written as plain decimal text from ToString, one element per form.
            xWriter.WriteElementString("QtyItemsFormulary1", job.XMLConfig.QtyItemsFormulary1.ToString());
            xWriter.WriteElementString("QtyItemsFormulary2", job.XMLConfig.QtyItemsFormulary2.ToString());
            xWriter.WriteElementString("QtyItemsFormularyLandscape1", job.XMLConfig.QtyItemsFormularyLandscape1.ToString());
            xWriter.WriteElementString("QtyItemsFormularyLandscape2", job.XMLConfig.QtyItemsFormularyLandscape2.ToString());

            // These tag names are spelled differently from the properties they come from, and the
            // stored XML uses the tag spelling, so renaming one side does not rename the other.
            xWriter.WriteElementString("LandscapeWithoutDELIVERYORWithdraw1", job.XMLConfig.LandscapeWithoutDeliveryOrWithdraw1);
            xWriter.WriteElementString("LandscapeWithoutDELIVERYORWithdraw2", job.XMLConfig.LandscapeWithoutDeliveryOrWithdraw2);

            // The tag says QtyItens and drops DeliveryOr while the property says
            // QtyItems...DeliveryOrWithdraw; the value is still the property's count.
            xWriter.WriteElementString("QtyItensLandscapeWithoutWithdraw1", job.XMLConfig.QtyItemsLandscapeWithoutDeliveryOrWithdraw1.ToString());
            xWriter.WriteElementString("QtyItensLandscapeWithoutWithdraw2", job.XMLConfig.QtyItemsLandscapeWithoutDeliveryOrWithdraw2.ToString());

            xWriter.WriteElementString("PortraitWithoutDELIVERYORWithdraw1", job.XMLConfig.PortraitWithoutDeliveryOrWithdraw1);
            xWriter.WriteElementString("PortraitWithoutDELIVERYORWithdraw2", job.XMLConfig.PortraitWithoutDeliveryOrWithdraw2);

            xWriter.WriteElementString("QtyItensPortraitWithoutDeliveryOrWithdraw1", job.XMLConfig.QtyItemsPortraitWithoutDeliveryOrWithdraw1.ToString());
            xWriter.WriteElementString("QtyItensPortraitWithoutDeliveryOrWithdraw2", job.XMLConfig.QtyItemsPortraitWithoutDeliveryOrWithdraw2.ToString());

            xWriter.WriteElementString("CCe", job.XMLConfig.CCe);
            
            xWriter.WriteElementString("EmailAccount", job.XMLConfig.EmailAccount.ToString());
            xWriter.WriteElementString("NFeColdConnectionID", job.XMLConfig.NFeColdConnectionID.ToString());
            // ProcessEvents is read from the job itself, not from XMLConfig, so fields mixes
            // job-level and XMLConfig values in one flat list.
            xWriter.WriteElementString("ProcessEvents", job.ProcessEvents.ToString());
            xWriter.WriteElementString("EventsNotificationsEmailAccountID", job.XMLConfig.EventsNotificationsEmailAccountId.ToString());
            // When Logo is null the ?. operator yields a null string and the element is written
            // empty, as <LogoId />; connection ids below use the text -1 for the same absent case
            // instead, so the two conventions differ.
            xWriter.WriteElementString("LogoId", job.Logo?.Id.ToString());
            xWriter.WriteElementString("InfAdicPrintBreaker", job.XMLConfig.InfAdicPrintBreaker.ToString());
            xWriter.WriteElementString("TORRELIOSpaceDataAnalysis", job.XMLConfig.TORRELIOSpaceDataAnalysis.ToString());
            xWriter.WriteElementString("TORRELIOSpaceFinancialReconciliation", job.XMLConfig.TORRELIOSpaceFinancialReconciliation.ToString());
            // The EventsNotifications container is opened before the count check, so it is always
            // present; with no notifications it closes as the empty element <EventsNotifications
            // />.
            xWriter.WriteStartElement("EventsNotifications");

            // With a count of zero the loop would write nothing anyway, so the check does not
            // change the output; it only guards the foreach.
            if (job.XMLConfig.EventsNotifications.notifications.Count > 0)
            {
                foreach (Notifications not in job.XMLConfig.EventsNotifications.notifications)
                {
                    // Each notification becomes one Notification element with EventType, Dest and
                    // BodySubjectID in that order, so two notifications produce two sibling
                    // Notification elements.
                    xWriter.WriteStartElement("Notification");
                    xWriter.WriteElementString("EventType", not.EventType);
                    xWriter.WriteElementString("Dest", not.Dest);
                    xWriter.WriteElementString("BodySubjectID", not.BodySubjectID.ToString());
                    xWriter.WriteEndElement();
                }
            }
            // Closes EventsNotifications; if the start and end calls here ever fall out of
            // balance, every following setting would be nested inside the list instead of under
            // fields.
            xWriter.WriteEndElement();
            xWriter.WriteElementString("ValidateReceivedDocuments", job.XMLConfig.ValidateReceivedDocuments.ToString());
            // One CNPJ child is written per list entry in enumeration order; duplicates and empty
            // strings are written as they are, with no filtering.
            xWriter.WriteStartElement("CNPJList");

            if (job.XMLConfig.CnpjList.Count > 0)
            {
                foreach (string cnpj in job.XMLConfig.CnpjList)
                {
                    xWriter.WriteElementString("CNPJ", cnpj);
                }
            }
            xWriter.WriteEndElement();

            // The block list uses the same CNPJ child tag as CNPJList, so the two lists are told
            // apart only by their parent element.
            xWriter.WriteStartElement("CNPJBlockList");

            if (job.XMLConfig.CnpjBlockList.Count > 0)
            {
                foreach (string cnpj in job.XMLConfig.CnpjBlockList)
                {
                    xWriter.WriteElementString("CNPJ", cnpj);
                }
            }
            xWriter.WriteEndElement();
            // These CNPJ filter flags are written after both lists, so each list and the flags
            // that act on it sit as siblings under fields.
            xWriter.WriteElementString("FilterDocumentsByCNPJ", job.XMLConfig.FilterDocumentsByCnpj.ToString());
            xWriter.WriteElementString("ValidateByEmitCNPJ", job.XMLConfig.ValidateByEmitCNPJ.ToString());
            xWriter.WriteElementString("BlockByEmitCNPJ", job.XMLConfig.BlockByEmitCNPJ.ToString());
            xWriter.WriteElementString("NotProcessDocumentsTransference", job.XMLConfig.NotProcessDocumentsTransference.ToString());
            xWriter.WriteElementString("AmbientKind", job.XMLConfig.AmbientKind.ToString());
            xWriter.WriteElementString("SharedEmailAccountID", job.XMLConfig.SharedEmailAccountId.ToString());
            xWriter.WriteElementString("IntegrateCancelEventAsProcCanc", job.XMLConfig.IntegrateCancelEventAsProcCanc.ToString());
            // A missing ERP input connection is stored as the text -1; otherwise its id is
            // written, so a connection with id 7 produces 7.
            xWriter.WriteElementString("EventInputConnectionId", job.InputConnectionToERPFiles == null ? "-1" : job.InputConnectionToERPFiles.id.ToString());
            xWriter.WriteElementString("DontIntegrateVTotTrib", job.XMLConfig.DontIntegrateVTotTrib.ToString());
            xWriter.WriteElementString("DontIntegrateNFCI", job.XMLConfig.DontIntegrateNFCI.ToString());
            xWriter.WriteElementString("DontIntegrateIndIntermed", job.XMLConfig.DontIntegrateIndIntermed.ToString());
            xWriter.WriteElementString("DontIntegrateNT2015003", job.XMLConfig.DontIntegrateNT2015003.ToString());
            xWriter.WriteElementString("ReturnNItemOnTxtLayout", job.XMLConfig.ReturnNItemOnTxtLayout.ToString());

            #region Connections

            // Only the id of each event connection is stored, one ConnectionID element per
            // connection, inside a ConsultConnections element that is written even when the
            // collection is empty.
            xWriter.WriteStartElement("ConsultConnections");

            if (job.EventConnections.Count > 0)
            {
                foreach (var connection in job.EventConnections)
                {
                    xWriter.WriteElementString("ConnectionID", connection.id.ToString());
                }
            }
            xWriter.WriteEndElement();

            // UFDestConsult is also a job-level property and is written with its ToString text.
            xWriter.WriteElementString("UFDestConsult", job.UFDestConsult.ToString());
            // Both contingency connections follow the same rule as the ERP input connection: a
            // null connection is written as -1, otherwise its id.
            xWriter.WriteElementString("SVCANNFeConnectionId", job.SVCANNFeConnection == null ? "-1" : job.SVCANNFeConnection.id.ToString());
            xWriter.WriteElementString("SVCRSNFeConnectionId", job.SVCRSNFeConnection == null ? "-1" : job.SVCRSNFeConnection.id.ToString());
            xWriter.WriteElementString("BlockOperationConfirmEvent", job.XMLConfig.BlockOperationConfirmEvent.ToString());

            #endregion

            xWriter.WriteElementString("IgnoreCstat217", job.XMLConfig.IgnoreCstat217.ToString());
            xWriter.WriteElementString("IgnoreDigestValueValidation", job.XMLConfig.IgnoreDigestValueValidation.ToString());
            xWriter.WriteElementString("DontValidateDocumentOnSefaz", job.XMLConfig.DontValidateDocumentOnSefaz.ToString());
            xWriter.WriteElementString("ValidateContent", job.XMLConfig.ValidateContent.ToString());
            xWriter.WriteElementString("UseAuditorNFe", job.XMLConfig.UseAuditorNFe.ToString());
            xWriter.WriteElementString("UseDocTransferAuditorNFe", job.XMLConfig.UseDocTransferAuditorNFe.ToString());
            // The auditor endpoint, user and password are plain strings written verbatim as
            // element text; a null value gives an empty element.
            xWriter.WriteElementString("WSAuditorReceipt", job.XMLConfig.WSAuditorReceipt);
            xWriter.WriteElementString("AuditorUser", job.XMLConfig.AuditorUser);
            xWriter.WriteElementString("AuditorPassword", job.XMLConfig.AuditorPassword);

            xWriter.WriteElementString("ProcessForbiddenDocuments", job.XMLConfig.ProcessForbiddenDocuments.ToString());
            xWriter.WriteElementString("DFeConsultNotReceivedDocuments", job.DFeConsultNotReceivedDocuments.ToString());
            // The consult kind is written as the number returned by GetHashCode rather than
            // through ToString like the other settings, so the stored value is numeric text.
            xWriter.WriteElementString("DFeConsultKind", job.DFeConsultKind.GetHashCode().ToString());
            // Date drops the time of day before formatting, so HH:mm:ss always comes out as
            // 00:00:00; a value at 14:30 is stored as midnight of the same day. The / separators
            // in a custom format follow the current culture's date separator.
            xWriter.WriteElementString("AuthDateDFeConsult", job.AuthDateDFeConsult.Date.ToString("dd/MM/yyyy HH:mm:ss"));
            xWriter.WriteElementString("DontIntegrateTransferDocuments", job.XMLConfig.DontIntegrateTransferDocuments.ToString());
            xWriter.WriteElementString("DontInsertColdTransferDocuments", job.XMLConfig.DontInsertColdTransferDocuments.ToString());
            xWriter.WriteElementString("UseAutomaticNegativeManifestation", job.XMLConfig.UseAutomaticNegativeManifestation.ToString());
            xWriter.WriteElementString("IgnoreMedicalData", job.XMLConfig.IgnoreMedicalData.ToString());
            xWriter.WriteElementString("DoNotGenerateNegativeManifestationForRefundDocument", job.XMLConfig.DoNotGenerateNegativeManifestationForRefundDocument.ToString());
            xWriter.WriteElementString("UseCFOPCombinationForNegativeManifestation", job.XMLConfig.UseCFOPCombinationForNegativeManifestation.ToString());
            // The negative manifestation day counts and intervals are written as their ToString
            // text, each in its own element, in the order shown.
            xWriter.WriteElementString("NegativeManifestationInterval", job.XMLConfig.NegativeManifestationInterval.ToString());
            xWriter.WriteElementString("NegativeManifestationDays", job.XMLConfig.NegativeManifestationDays.ToString());
            xWriter.WriteElementString("NegativeManifestationInternalInterval", job.XMLConfig.NegativeManifestationInternalInterval.ToString());
            xWriter.WriteElementString("NegativeManifestationInterstateInterval", job.XMLConfig.NegativeManifestationInterstateInterval.ToString());
            xWriter.WriteElementString("NegativeManifestationZoneIncentiveInterval", job.XMLConfig.NegativeManifestationZoneIncentiveInterval.ToString());
            xWriter.WriteElementString("BlockDocumentsDuplicate", job.XMLConfig.BlockDocumentsDuplicate.ToString());
            xWriter.WriteElementString("DontBlockSimultaneousEvent", job.XMLConfig.DontBlockSimultaneousEvent.ToString());
            // UtilizeManualDfe comes from the job, not from XMLConfig, like the other DFe consult
            // settings nearby.
            xWriter.WriteElementString("UtilizeManualDfe", job.UtilizeManualDfe.ToString());
            xWriter.WriteElementString("DFeForDocumentsReceivedByEmail", job.XMLConfig.DFeForDocumentsReceivedByEmail.ToString());
            xWriter.WriteElementString("ValidateCnpjTransporter", job.XMLConfig.ValidateCnpjTransporter.ToString());
            xWriter.WriteElementString("ValidateCnpjOutsource", job.XMLConfig.ValidateCnpjOutsource.ToString());
            xWriter.WriteElementString("DFeConsultIntegrateDocumentsOnly", job.XMLConfig.DFeConsultIntegrateDocumentsOnly.ToString());
            xWriter.WriteElementString("AutomaticXMLDownload", job.XMLConfig.AutomaticXMLDownload.ToString());
            xWriter.WriteElementString("ProcNFeDistDFeLayout", job.XMLConfig.ProcNFeDistDFeLayout.ToString());

            #region List of Zone Incentive
            // The zone-incentive CNPJs reuse the CNPJ child tag, one element per entry, under
            // their own container that is present even when the list is empty.
            xWriter.WriteStartElement("CnpjListOfZoneIncentive");

            if (job.XMLConfig.IncentiveZoneCnpjList.Count > 0)
            {
                foreach (string cnpj in job.XMLConfig.IncentiveZoneCnpjList)
                {
                    xWriter.WriteElementString("CNPJ", cnpj);
                }
            }
            xWriter.WriteEndElement();
            #endregion

            // DynamicFieldLandscapeId is read from the job rather than from XMLConfig.
            xWriter.WriteElementString("DynamicFieldLandscapeId", job.DynamicFieldLandscapeId.ToString());
            xWriter.WriteElementString("PrintEntryDocuments", job.XMLConfig.PrintEntryDocuments.ToString());
            xWriter.WriteElementString("RawData", job.XMLConfig.RawData.ToString());
            xWriter.WriteElementString("FormsConnectionId", job.XMLConfig.FormsConnectionId.ToString());
            xWriter.WriteElementString("PrinterId", job.XMLConfig.PrinterId.ToString());

            // PjlHeaderData
            xWriter.WriteElementString("pjlHeaderData", job.PjlHeaderData);
            xWriter.WriteElementString("pjlHeaderData", job.PjlHeaderData);

            #region CFOPFinalityCombinations

            // Each pair in CFOPCombinations becomes one CFOPFinalityCombination element whose CFOP
            // child holds the key and whose Finality child holds the value, so a pair with key A
            // and value B writes CFOP A and Finality B. Pairs are written in the collection's
            // enumeration order.
            xWriter.WriteStartElement("CFOPFinalityCombinations");

            if (job.XMLConfig.CFOPCombinations.Count > 0)
            {
                foreach (var cfopFinaltiyCombination in job.XMLConfig.CFOPCombinations)
                {
                    xWriter.WriteStartElement("CFOPFinalityCombination");
                    xWriter.WriteElementString("CFOP", cfopFinaltiyCombination.Key);
                    xWriter.WriteElementString("Finality", cfopFinaltiyCombination.Value);
                    xWriter.WriteEndElement();
                }
            }
            xWriter.WriteEndElement();

            #endregion

            // Closes fields and then the root; both calls are needed so that the document is well
            // formed when the writer is closed.
            xWriter.WriteEndElement();
            xWriter.WriteEndElement();
            // Close flushes the writer's buffered output into the StringWriter; reading the
            // StringWriter before this point could return incomplete text.
            xWriter.Close();
            return stringWriter.ToString();
        }

        /// <summary>
        /// Builds the CTe job's configuration XML with the same root, fields element and list
        /// shapes as the NFe encoder, but with CTe-specific settings and no form item counts, CFOP
        /// pairs, zone-incentive list or consult connections. XMLConfig, its notification list,
        /// CnpjList and CnpjBlockList must be non-null.
        /// </summary>
        protected string EncodeEntryCTeDocumentsConfigFields(TorrelioEntryCTeJobVO job)
        {
            StringWriter stringWriter = new StringWriter();
            XmlTextWriter xWriter = new XmlTextWriter(stringWriter);

            xWriter.Formatting = Formatting.Indented;

            xWriter.WriteStartElement("EntryDocumentsConfig");
            xWriter.WriteStartElement("fields");
            // The print-breaker settings come first here, so the order of children under fields is
            // not the same for CTe and NFe jobs, even for settings they share.
            xWriter.WriteElementString("InfCteComplxObsPrintBreaker", job.XMLConfig.InfCteComplxObsPrintBreaker.ToString());
            xWriter.WriteElementString("InfCteComplxObsPrintBreakerLandscape", job.XMLConfig.InfCteComplxObsPrintBreakerLandscape.ToString());
            // These five flags and their tag names match the NFe encoder, so both job types store
            // them under the same element names.
            xWriter.WriteElementString("SendImmediatelyToCold", job.XMLConfig.SendImmediatelyToCold.ToString());
            xWriter.WriteElementString("ConfirmationERPDirectory", job.XMLConfig.ConfirmationERPDirectory.ToString());
            xWriter.WriteElementString("SendImmediatelyToERP", job.XMLConfig.SendImmediatelyToERP.ToString());
            xWriter.WriteElementString("SendConfirmationToColdByERP", job.XMLConfig.SendConfirmationToColdByERP.ToString());
            xWriter.WriteElementString("ReplaceSemicolon", job.XMLConfig.ReplaceSemicolon.ToString());

            xWriter.WriteElementString("CCe", job.XMLConfig.CCe);

            //Formulario da CTe no Paisagem
            xWriter.WriteElementString("FormularyCTeLandscapeName", job.XMLConfig.FormularyCTeLandscapeName);
            // The landscape form is stored twice, as its name and as its numeric id in a separate
            // element.
            xWriter.WriteElementString("FormularyCTeLandscapeID", job.XMLConfig.FormularyCTeLandscapeID.ToString());

            //Formulario da CTe no Retrato
            xWriter.WriteElementString("FormularyCTeName", job.XMLConfig.FormularyCTeName);
            xWriter.WriteElementString("FormularyCTeID", job.XMLConfig.FormularyCTeID.ToString());

            //Formulario
            xWriter.WriteElementString("FormularyType", job.XMLConfig.FormularyType.ToString());

            // CTe jobs store their cold connection under CTeColdConnectionID, where NFe jobs use
            // NFeColdConnectionID.
            xWriter.WriteElementString("EmailAccount", job.XMLConfig.EmailAccount.ToString());
            xWriter.WriteElementString("CTeColdConnectionID", job.XMLConfig.CTeColdConnectionID.ToString());
            xWriter.WriteElementString("ProcessEvents", job.ProcessEvents.ToString());
            xWriter.WriteElementString("EventsNotificationsEmailAccountID", job.XMLConfig.EventsNotificationsEmailAccountId.ToString());
            // A null Logo again gives an empty LogoId element rather than -1.
            xWriter.WriteElementString("LogoId", job.Logo?.Id.ToString());
            xWriter.WriteElementString("ProcCTeDistDFeLayout", job.XMLConfig.ProcCTeDistDFeLayout.ToString());
            // Notifications use the same Notification layout as the NFe encoder, and the container
            // is written even when the list is empty.
            xWriter.WriteStartElement("EventsNotifications");
            if (job.XMLConfig.EventsNotifications.notifications.Count > 0)
            {
                foreach (Notifications not in job.XMLConfig.EventsNotifications.notifications)
                {
                    xWriter.WriteStartElement("Notification");
                    xWriter.WriteElementString("EventType", not.EventType);
                    xWriter.WriteElementString("Dest", not.Dest);
                    xWriter.WriteElementString("BodySubjectID", not.BodySubjectID.ToString());
                    xWriter.WriteEndElement();
                }
            }
            xWriter.WriteEndElement();
            xWriter.WriteElementString("ValidateReceivedDocuments", job.XMLConfig.ValidateReceivedDocuments.ToString());
            // ValidateCnpjOutsource comes before the CNPJ lists here, while the NFe encoder writes
            // it much later.
            xWriter.WriteElementString("ValidateCnpjOutsource", job.XMLConfig.ValidateCnpjOutsource.ToString());
            // One CNPJ element per entry in enumeration order, inside a container that is always
            // written.
            xWriter.WriteStartElement("CNPJList");
            if (job.XMLConfig.CnpjList.Count > 0)
            {
                foreach (string cnpj in job.XMLConfig.CnpjList)
                {
                    xWriter.WriteElementString("CNPJ", cnpj);
                }
            }
            xWriter.WriteEndElement();

            // The block list shares the CNPJ child tag with CNPJList and differs only by parent
            // element.
            xWriter.WriteStartElement("CNPJBlockList");

            if (job.XMLConfig.CnpjBlockList.Count > 0)
            {
                foreach (string cnpj in job.XMLConfig.CnpjBlockList)
                {
                    xWriter.WriteElementString("CNPJ", cnpj);
                }
            }
            xWriter.WriteEndElement();
            xWriter.WriteElementString("FilterDocumentsByCNPJ", job.XMLConfig.FilterDocumentsByCnpj.ToString());
            // ProcessOnlyIfCnpjIsTaker appears only in the CTe and CTeOS output.
            xWriter.WriteElementString("ProcessOnlyIfCnpjIsTaker", job.XMLConfig.ProcessOnlyIfCnpjIsTaker.ToString());
            xWriter.WriteElementString("ValidateByEmitCNPJ", job.XMLConfig.ValidateByEmitCNPJ.ToString());
            xWriter.WriteElementString("BlockByEmitCNPJ", job.XMLConfig.BlockByEmitCNPJ.ToString());
            // The Rem, Exped and Receb CNPJ validation flags are written only by this encoder.
            xWriter.WriteElementString("ValidateRemCNPJ", job.XMLConfig.ValidateRemCNPJ.ToString());
            xWriter.WriteElementString("ValidateExpedCNPJ", job.XMLConfig.ValidateExpedCNPJ.ToString());
            xWriter.WriteElementString("ValidateRecebCNPJ", job.XMLConfig.ValidateRecebCNPJ.ToString());
            xWriter.WriteElementString("NotProcessDocumentsTransference", job.XMLConfig.NotProcessDocumentsTransference.ToString());
            xWriter.WriteElementString("AmbientKind", job.XMLConfig.AmbientKind.ToString());
            xWriter.WriteElementString("SharedEmailAccountID", job.XMLConfig.SharedEmailAccountId.ToString());
            xWriter.WriteElementString("IntegrateCancelEventAsProcCanc", job.XMLConfig.IntegrateCancelEventAsProcCanc.ToString());
            xWriter.WriteElementString("IntegrateProcEvt", job.XMLConfig.IntegrateProcEvt.ToString());
            // Absent SVCRS and SVCSP connections are stored as -1; otherwise each one's id is
            // written.
            xWriter.WriteElementString("SVCRSConnectionId", job.SVCRSConnection == null ? "-1" : job.SVCRSConnection.id.ToString());
            xWriter.WriteElementString("SVCSPConnectionId", job.SVCSPConnection == null ? "-1" : job.SVCSPConnection.id.ToString());
            xWriter.WriteElementString("EventInputConnectionId", job.InputConnectionToERPFiles == null ? "-1" : job.InputConnectionToERPFiles.id.ToString());
            xWriter.WriteElementString("DontIntegrateVTotTrib", job.XMLConfig.DontIntegrateVTotTrib.ToString());
            xWriter.WriteElementString("IgnoreCstat217", job.XMLConfig.IgnoreCstat217.ToString());
            xWriter.WriteElementString("IgnoreDigestValueValidation", job.XMLConfig.IgnoreDigestValueValidation.ToString());
            xWriter.WriteElementString("DontValidateDocumentOnSefaz", job.XMLConfig.DontValidateDocumentOnSefaz.ToString());
            xWriter.WriteElementString("ValidateContent", job.XMLConfig.ValidateContent.ToString());
            xWriter.WriteElementString("DontIntegrateTransferDocuments", job.XMLConfig.DontIntegrateTransferDocuments.ToString());
            xWriter.WriteElementString("DontInsertColdTransferDocuments", job.XMLConfig.DontInsertColdTransferDocuments.ToString());
            xWriter.WriteElementString("BlockDocumentsDuplicate", job.XMLConfig.BlockDocumentsDuplicate.ToString());
            xWriter.WriteElementString("ProcessForbiddenDocuments", job.XMLConfig.ProcessForbiddenDocuments.ToString());
            xWriter.WriteElementString("DFeConsultNotReceivedDocuments", job.DFeConsultNotReceivedDocuments.ToString());
            // As in the NFe encoder, the consult kind is stored as the GetHashCode result.
            xWriter.WriteElementString("DFeConsultKind", job.DFeConsultKind.GetHashCode().ToString());
            // The time of day is dropped by Date, so the stored time is always 00:00:00.
            xWriter.WriteElementString("AuthDateDFeConsult", job.AuthDateDFeConsult.Date.ToString("dd/MM/yyyy HH:mm:ss"));
            // The CTe DFe connection follows the -1-when-null rule.
            xWriter.WriteElementString("CTeConnectionDFeID", job.CTeDfeConnection == null ? "-1" : job.CTeDfeConnection.id.ToString());
            xWriter.WriteElementString("UseADe", job.XMLConfig.UseADe.ToString());
            xWriter.WriteElementString("IntegrateADeReject", job.XMLConfig.IntegrateADeReject.ToString());
            // The ADe token and version are raw strings; null values produce empty elements.
            xWriter.WriteElementString("ADeToken", job.XMLConfig.ADeToken);
            xWriter.WriteElementString("ADeVersion", job.XMLConfig.ADeVersion);
            xWriter.WriteElementString("UtilizeManualDfe", job.UtilizeManualDfe.ToString());
            xWriter.WriteElementString("TORRELIOSpaceDataAnalysis", job.XMLConfig.TORRELIOSpaceDataAnalysis.ToString());
            // Closes fields and the root, in that order, before the writer is closed.
            xWriter.WriteEndElement();
            xWriter.WriteEndElement();
            // Close must run before the StringWriter is read so that all buffered text is
            // included.
            xWriter.Close();
            return stringWriter.ToString();
        }

        /// <summary>
        /// Builds the CTeOS job's configuration XML, a smaller set of settings in the same root,
        /// fields and list shapes as the CTe encoder, with no print-breaker, ADe or Rem, Exped and
        /// Receb settings. XMLConfig, its notification list, CnpjList and CnpjBlockList must be
        /// non-null.
        /// </summary>
        protected string EncodeEntryCTeOSDocumentsConfigFields(TorrelioEntryCTeOSJobVO job)
        {
            StringWriter stringWriter = new StringWriter();
            XmlTextWriter xWriter = new XmlTextWriter(stringWriter);

            xWriter.Formatting = Formatting.Indented;

            xWriter.WriteStartElement("EntryDocumentsConfig");
            xWriter.WriteStartElement("fields");
            xWriter.WriteElementString("SendImmediatelyToCold", job.XMLConfig.SendImmediatelyToCold.ToString());
            // The ?. operator makes a null ConfirmationERPDirectory produce an empty element
            // instead of throwing.
            xWriter.WriteElementString("ConfirmationERPDirectory", job.XMLConfig.ConfirmationERPDirectory?.ToString());
            xWriter.WriteElementString("SendImmediatelyToERP", job.XMLConfig.SendImmediatelyToERP.ToString());
            xWriter.WriteElementString("SendConfirmationToColdByERP", job.XMLConfig.SendConfirmationToColdByERP.ToString());
            xWriter.WriteElementString("ReplaceSemicolon", job.XMLConfig.ReplaceSemicolon.ToString());

            xWriter.WriteElementString("EmailAccount", job.XMLConfig.EmailAccount.ToString());
            // CTeOS jobs store their cold connection under the same CTeColdConnectionID tag used
            // by CTe jobs.
            xWriter.WriteElementString("CTeColdConnectionID", job.XMLConfig.CTeColdConnectionID.ToString());
            xWriter.WriteElementString("ProcessEvents", job.ProcessEvents.ToString());
            xWriter.WriteElementString("EventsNotificationsEmailAccountID", job.XMLConfig.EventsNotificationsEmailAccountId.ToString());
            // A null Logo yields an empty LogoId element.
            xWriter.WriteElementString("LogoId", job.Logo?.Id.ToString());

            xWriter.WriteElementString("CCe", job.XMLConfig.CCe);
            // The landscape and portrait forms are each stored as a name element and a separate id
            // element.
            xWriter.WriteElementString("FormularyCTeOSLandscapeName", job.XMLConfig.FormularyCTeOSLandscapeName);
            xWriter.WriteElementString("FormularyCTeOSLandscapeID", job.XMLConfig.FormularyCTeOSLandscapeID.ToString());

            xWriter.WriteElementString("FormularyCTeOSName", job.XMLConfig.FormularyCTeOSName);
            xWriter.WriteElementString("FormularyCTeOSID", job.XMLConfig.FormularyCTeOSID.ToString());

            xWriter.WriteElementString("FormularyType", job.XMLConfig.FormularyType.ToString());

            // The DistDFe layout setting is written here as a CTeOS-specific tag.
            xWriter.WriteElementString("ProcCTeOSDistDFeLayout", job.XMLConfig.ProcCTeOSDistDFeLayout.ToString());

            // Same Notification layout as the other encoders; the container is always present,
            // even when empty.
            xWriter.WriteStartElement("EventsNotifications");
            if (job.XMLConfig.EventsNotifications.notifications.Count > 0)
            {
                foreach (Notifications not in job.XMLConfig.EventsNotifications.notifications)
                {
                    xWriter.WriteStartElement("Notification");
                    xWriter.WriteElementString("EventType", not.EventType);
                    xWriter.WriteElementString("Dest", not.Dest);
                    xWriter.WriteElementString("BodySubjectID", not.BodySubjectID.ToString());
                    xWriter.WriteEndElement();
                }
            }
            xWriter.WriteEndElement();
            xWriter.WriteElementString("ValidateReceivedDocuments", job.XMLConfig.ValidateReceivedDocuments.ToString());
            xWriter.WriteElementString("ValidateCnpjOutsource", job.XMLConfig.ValidateCnpjOutsource.ToString());

            // One CNPJ element per entry, with the container written even for an empty list.
            xWriter.WriteStartElement("CNPJList");
            if (job.XMLConfig.CnpjList.Count > 0)
            {
                foreach (string cnpj in job.XMLConfig.CnpjList)
                {
                    xWriter.WriteElementString("CNPJ", cnpj);
                }
            }
            xWriter.WriteEndElement();

            // Block-list entries use the same CNPJ tag and differ only by parent element.
            xWriter.WriteStartElement("CNPJBlockList");
            if (job.XMLConfig.CnpjBlockList.Count > 0)
            {
                foreach (string cnpj in job.XMLConfig.CnpjBlockList)
                {
                    xWriter.WriteElementString("CNPJ", cnpj);
                }
            }
            xWriter.WriteEndElement();

            xWriter.WriteElementString("FilterDocumentsByCNPJ", job.XMLConfig.FilterDocumentsByCnpj.ToString());
            // The CNPJ filter flags follow both lists, matching the CTe encoder's order for these
            // settings.
            xWriter.WriteElementString("ProcessOnlyIfCnpjIsTaker", job.XMLConfig.ProcessOnlyIfCnpjIsTaker.ToString());
            xWriter.WriteElementString("ValidateByEmitCNPJ", job.XMLConfig.ValidateByEmitCNPJ.ToString());
            xWriter.WriteElementString("BlockByEmitCNPJ", job.XMLConfig.BlockByEmitCNPJ.ToString());
            xWriter.WriteElementString("NotProcessDocumentsTransference", job.XMLConfig.NotProcessDocumentsTransference.ToString());
            xWriter.WriteElementString("AmbientKind", job.XMLConfig.AmbientKind.ToString());
            xWriter.WriteElementString("SharedEmailAccountID", job.XMLConfig.SharedEmailAccountId.ToString());
            xWriter.WriteElementString("IntegrateCancelEventAsProcCanc", job.XMLConfig.IntegrateCancelEventAsProcCanc.ToString());

            // Null connections are stored as -1, otherwise their id, for SVCRS, SVCSP and the ERP
            // input connection alike.
            xWriter.WriteElementString("SVCRSConnectionId", job.SVCRSConnection == null ? "-1" : job.SVCRSConnection.id.ToString());
            xWriter.WriteElementString("SVCSPConnectionId", job.SVCSPConnection == null ? "-1" : job.SVCSPConnection.id.ToString());
            xWriter.WriteElementString("EventInputConnectionId", job.InputConnectionToERPFiles == null ? "-1" : job.InputConnectionToERPFiles.id.ToString());

            xWriter.WriteElementString("DontIntegrateVTotTrib", job.XMLConfig.DontIntegrateVTotTrib.ToString());
            xWriter.WriteElementString("IgnoreCstat217", job.XMLConfig.IgnoreCstat217.ToString());
            xWriter.WriteElementString("IgnoreDigestValueValidation", job.XMLConfig.IgnoreDigestValueValidation.ToString());
            xWriter.WriteElementString("DontValidateDocumentOnSefaz", job.XMLConfig.DontValidateDocumentOnSefaz.ToString());
            xWriter.WriteElementString("ValidateContent", job.XMLConfig.ValidateContent.ToString());
            xWriter.WriteElementString("ProcessForbiddenDocuments", job.XMLConfig.ProcessForbiddenDocuments.ToString());
            xWriter.WriteElementString("DFeConsultNotReceivedDocuments", job.DFeConsultNotReceivedDocuments.ToString());
            // The consult kind is stored as its GetHashCode value.
            xWriter.WriteElementString("DFeConsultKind", job.DFeConsultKind.GetHashCode().ToString());
            // Date strips the time, so the time part of the stored text is always 00:00:00.
            xWriter.WriteElementString("AuthDateDFeConsult", job.AuthDateDFeConsult.Date.ToString("dd/MM/yyyy HH:mm:ss"));
            // A null CTe DFe connection is stored as -1.
            xWriter.WriteElementString("CTeConnectionDFeID", job.CTeDfeConnection == null ? "-1" : job.CTeDfeConnection.id.ToString());

            xWriter.WriteElementString("BlockDocumentsDuplicate", job.XMLConfig.BlockDocumentsDuplicate.ToString());
            xWriter.WriteElementString("UtilizeManualDfe", job.UtilizeManualDfe.ToString());

            // Closes fields and then the root element.
            xWriter.WriteEndElement();
            xWriter.WriteEndElement();
            // Flushes the writer into the StringWriter so the returned text is complete.
            xWriter.Close();
            return stringWriter.ToString();
        }

        /// <summary>
        /// Loads one entry job by its id, or returns null when no row matches both the id and the
        /// kind filter.
        /// </summary>
        public TorrelioEntryJobVO FindTorrelioEntryJobById(int id)
        {
            DataBaseParameters parameters = new DataBaseParameters();
            // The id is bound as an Int32 input parameter named JOBID, so its value never becomes
            // part of the SQL text.
            parameters.Add(dbProvider.CreateParameter("JOBID", id, ParameterDirection.Input, DbType.Int32));
            // The placeholder prefix comes from the provider's DBParameterPrefix, so the same
            // query text suits each supported database. The KIND filter limits results to the four
            // listed kind values; an id that belongs to a job of any other kind returns no row.
            string sqlQuery = "SELECT * FROM TBNDDJOB WHERE KIND IN (9, 10, 11, 12) AND ID = " + dbProvider.DBParameterPrefix() + "JOBID";

            // The query runs on the DAO's current connection and transaction, so it sees changes
            // already made in that transaction.
            DataSet jobsDataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlQuery, parameters);

            // An empty result gives null. Otherwise only the first row is passed to the fill
            // method, and any further rows are ignored.
            if (jobsDataSet.Tables[0].Rows.Count == 0)
                return null;
            else
                return FillTORRELIOEntryJob(jobsDataSet.Tables[0].Rows[0]);
        }
    }
}

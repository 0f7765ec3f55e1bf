/*
 * Gives IntegrationProcessor its error-message selection, field derivation and recovery behaviour,
 * all read from the current processor state (_processor.ProcessType, TorrelioJob, LogDocID) rather
 * than from parameters. GetErrorMessage picks the message reported when writing to the integration
 * base table fails. GetTpOp, GetPrinted and GetTpEmis derive the operation type, printed flag and
 * emission type for the integration record. GetEntryIntegrationType turns an ERPCall into an
 * ERPSituationNote. Recovery marks the process as Error for EFormsException, and the
 * ShouldIntegrateProc helpers allow proc files only when the job's integration is configured for
 * XML.
 */
using JalvaTec.eForms.Remoting;
using Ionic.Zip;
using TORRELIO.Certificado.Sdk.Consulta;
using TORRELIO.Certificado.Sdk.Gerenciamento;
using JalvaTec.eForms.EntryDocuments.ERPIntegration;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Utilities;
using JalvaTec.eForms.VO;
using JalvaTec.eFormsMessages;
using JalvaTec.License.VO;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    public partial class IntegrationProcessor : AbstractProcessor, IProcessor
    {
        #region Private Methods
        /// <summary>
        /// Maps the running process type to the message logged when the integration insert fails;
        /// erpIntegrationType only affects the IntegrationConsult case.
        /// </summary>
        private eFormsMessages.Messages GetErrorMessage(ERPCall erpIntegrationType)
        {
            // The switch reads _processor.ProcessType, so the same call returns different messages
            // depending on which processor is running.
            switch (_processor.ProcessType)
            {
                case ProcessorEnum.IntegrationPrintPrintedTpOp1:
                case ProcessorEnum.IntegrationPrintPrintedTpOp2:
                case ProcessorEnum.IntegrationPrintNotPrintedTpOp1:
                case ProcessorEnum.IntegrationPrintNotPrintedTpOp2:
                    // All four print variants share one message; GetTpOp and GetPrinted are what
                    // tell them apart.
                    return Messages.IMPOSSIBLE_TO_INSERT_DATA_IN_INTEGRATION_BASE_TABLE_PRINT;
                case ProcessorEnum.IntegrationSendAborted:
                case ProcessorEnum.IntegrationReturnAborted:
                    return Messages.IMPOSSIBLE_TO_INSERT_DATA_FROM_ABORTED_PROCESS;
                case ProcessorEnum.IntegrationSubstitution:
                    return Messages.FAILURE_WHILE_INTEGRATING_SUBSTITUTION_PROCESS;

                // Send-side process types, including rule, rejection, duplicate and schema-failure
                // variants, share the generic base-table message.
                case ProcessorEnum.IntegrationSendFromSendProcessRetXml:
                case ProcessorEnum.IntegrationSendRejected:
                case ProcessorEnum.IntegrationSendSchemaFail:
                case ProcessorEnum.IntegrationSendDuplicated:
                case ProcessorEnum.IntegrationSendForbidden:
                case ProcessorEnum.IntegrationSendRule10:
                case ProcessorEnum.IntegrationSendRule15:
                case ProcessorEnum.IntegrationSendRule16:
                case ProcessorEnum.IntegrationSendRule17:
                case ProcessorEnum.IntegrationSendRule18:
                case ProcessorEnum.IntegrationSendRule19:
                case ProcessorEnum.IntegrationSendRule20:
                case ProcessorEnum.IntegrationSendRule21:
                case ProcessorEnum.IntegrationSendRule22:
                case ProcessorEnum.IntegrationSendRule24:
                case ProcessorEnum.IntegrationSendRule25:
                case ProcessorEnum.IntegrationSendRule26:
                case ProcessorEnum.IntegrationSendRule27:
                case ProcessorEnum.IntegrationSendSpecificCStat:
                case ProcessorEnum.IntegrationSendRejectedAwaiting:
                case ProcessorEnum.IntegrationSendRejectedByADe:
                case ProcessorEnum.IntegrationSendRule36:
                    return Messages.IMPOSSIBLE_TO_INSERT_DATA_IN_INTEGRATION_BASE_TABLE;

                // Cancel-side process types, whether driven by a specific rule or a returned
                // cancel, CanInu or event XML, all get the cancel-table message.
                case ProcessorEnum.IntegrationCancelRule46:
                case ProcessorEnum.IntegrationCancelFromCancelProcessRetXml:
                case ProcessorEnum.IntegrationCancelFromCanInuProcessRetXml:
                case ProcessorEnum.IntegrationCancelRule1:
                case ProcessorEnum.IntegrationCancelRule11:
                case ProcessorEnum.IntegrationCancelRule22:
                case ProcessorEnum.IntegrationCancelRejected:
                case ProcessorEnum.IntegrationCancelRule27:
                case ProcessorEnum.IntegrationCancelSpecificCStat:
                case ProcessorEnum.IntegrationCancelRule15:
                case ProcessorEnum.IntegrationCancelRule18:
                case ProcessorEnum.IntegrationCancelRule34:
                case ProcessorEnum.IntegrationCancelFromEventProcessRetXml:
                case ProcessorEnum.IntegrationCancelRule28:
                case ProcessorEnum.IntegrationCancelRule29:
                case ProcessorEnum.IntegrationCancelFromRejectEventProcessRetXml:
                    return Messages.IMPOSSIBLE_TO_INSERT_DATA_IN_INTEGRATION_BASE_TABLE_CANC;

                case ProcessorEnum.IntegrationConsult:
                    // A consult can concern either a send or a cancel; for example, ReturnSend
                    // gives the plain base-table message, while any other ERPCall, such as
                    // ReturnCancel, gives the cancel variant.
                    return (erpIntegrationType == ERPCall.ReturnSend) ? Messages.IMPOSSIBLE_TO_INSERT_DATA_IN_INTEGRATION_BASE_TABLE : Messages.IMPOSSIBLE_TO_INSERT_DATA_IN_INTEGRATION_BASE_TABLE_CANC;

                case ProcessorEnum.IntegrationNullifyFromNullifyProcessRetXml:
                case ProcessorEnum.IntegrationNullifyFromCanInuProcessRetXml:
                case ProcessorEnum.IntegrationNullifyRejected:
                case ProcessorEnum.IntegrationNullifyRule27:
                case ProcessorEnum.IntegrationNullifyRule18:
                case ProcessorEnum.IntegrationNullifyRule19:
                    return Messages.IMPOSSIBLE_TO_INSERT_DATA_IN_INTEGRATION_BASE_TABLE_NULLIFY;

                case ProcessorEnum.IntegrationEPECAuthorized:
                case ProcessorEnum.IntegrationEPECRejected:
                    return Messages.IMPOSSIBLE_TO_INSERT_DATA_IN_INTEGRATION_BASE_TABLE_EPEC_EVENT;

                case ProcessorEnum.IntegrationEventCheckout:
                case ProcessorEnum.IntegrationEventRule18:
                case ProcessorEnum.IntegrationEventRule22:
                case ProcessorEnum.IntegrationEventRule27:
                case ProcessorEnum.IntegrationEventRule28:
                case ProcessorEnum.IntegrationEventRule29:
                case ProcessorEnum.IntegrationEventRule24:
                case ProcessorEnum.IntegrationConsultEvent:
                case ProcessorEnum.IntegrationConsultEventFromProcess:
                case ProcessorEnum.IntegrationEventRule31:
                case ProcessorEnum.IntegrationEventRule15:
                case ProcessorEnum.IntegrationEventRule30:
                case ProcessorEnum.IntegrationEventSpecificCStat:
                case ProcessorEnum.IntegrationEventFromEventProcessRetXml:
                case ProcessorEnum.IntegrationEventRule39:
                case ProcessorEnum.IntegrationEventSpecificCStatForCanInu:
                case ProcessorEnum.IntegrationEventRule38:
                case ProcessorEnum.IntegrationEventRule1:
                case ProcessorEnum.IntegrationEventRule32:
                case ProcessorEnum.IntegrationEventRule33:
                case ProcessorEnum.IntegrationEventRule3:
                case ProcessorEnum.IntegrationCancCheckout:
                case ProcessorEnum.IntegrationEventRule34:
                case ProcessorEnum.IntegrationEventRule35:
                case ProcessorEnum.IntegrationEventRule16:
                    return Messages.IMPOSSIBLE_TO_INSERT_DATA_IN_INTEGRATION_BASE_TABLE_EVENT;

                // Event types that carry the proc XML are reported with the proc-table message
                // rather than the event message.
                case ProcessorEnum.IntegrationEventFromEventProcessProcXml:
                case ProcessorEnum.IntegrationProcEventFromEventProcess:
                case ProcessorEnum.IntegrationProcEventRule35:
                    return Messages.IMPOSSIBLE_TO_INSERT_DATA_IN_INTEGRATION_BASE_TABLE_PROC;

                case ProcessorEnum.IntegrationADeRejection:
                    return Messages.FAILER_WHILE_INTEGRATING_OPERATION_ADE_REJECTION;

                case ProcessorEnum.IntegrationAuditorNFeRejection:
                case ProcessorEnum.IntegrationAuditorNFeReturn:
                    return Messages.IMPOSSIBLE_TO_INSERT_DATA_IN_INTEGRATION_BASE_TABLE_SEARCH;

                // Conversion, schema, file-content and invalid-key failures, plus entry
                // rejections, all report the reject-table message.
                case ProcessorEnum.EntryERPIntegrationReject:
                case ProcessorEnum.IntegrationConversionErrorsSendFromValidateSchema:
                case ProcessorEnum.IntegrationConversionErrorsFromFilter:
                case ProcessorEnum.IntegrationCheckFileContentErrorModalFormNotCadastred:
                case ProcessorEnum.IntegrationCheckFileContentErrorBadFormXML:
                case ProcessorEnum.IntegrationCheckFileContentErrorInvalidNFeKey:
                case ProcessorEnum.IntegrationCheckFileContentErrorInvalidCTeKey:
                case ProcessorEnum.IntegrationCheckFileContentErrorInvalidProcEmi:
                case ProcessorEnum.IntegrationCheckFileContentErrorFinalTag:
                case ProcessorEnum.EntryERPIntegrationRejectRule39:
                case ProcessorEnum.IntegrationInvalidNFeNullifyId:
                case ProcessorEnum.IntegrationInvalidCTeNullifyId:
                case ProcessorEnum.IntegrationNullifyConversionError:
                case ProcessorEnum.IntegrationCheckFileContentErrorInvalidTpEmis:
                case ProcessorEnum.EntryERPIntegrationRejectRule22:
                case ProcessorEnum.EntryERPIntegrationRejectRule27:
                case ProcessorEnum.EntryERPIntegrationRejectRule37:
                case ProcessorEnum.EntryERPIntegrationRejectRule24:
                case ProcessorEnum.EntryERPIntegrationRejectRule38:
                case ProcessorEnum.IntegrationCheckFileContentErrorInvalidMDFeKey:
                    return Messages.IMPOSSIBLE_TO_INSERT_DATA_IN_INTEGRATION_BASE_TABLE_REJECT;

                case ProcessorEnum.IntegrationLicenseRejectRule56:
                case ProcessorEnum.IntegrationLicenseRejectRule110:
                case ProcessorEnum.IntegrationLicenseRejectRule159:
                case ProcessorEnum.IntegrationLicenseRejectRule160:
                    return Messages.IMPOSSIBLE_TO_INSERT_DATA_IN_INTEGRATION_BASE_TABLE_LICENSE;

                case ProcessorEnum.IntegrationBol:
                    return Messages.IMPOSSIBLE_WRITE_BOL_DATA_TO_BASE;

                // Listed on its own but returns the same message as the send group.
                case ProcessorEnum.IntegrationRejectUFBeforeSend:
                    return Messages.IMPOSSIBLE_TO_INSERT_DATA_IN_INTEGRATION_BASE_TABLE;
                // Any process type not listed above falls back to the general integration failure
                // message.
                default:
                    return Messages.FAILURE_WHILE_INTEGRATING_PROCESS;
            }
        }
        /// <summary>
        /// Returns 1 only for the two TpOp1 print variants; every other process type, including
        /// non-print ones, yields 2.
        /// </summary>
        private int GetTpOp()
        {
            return
                (_processor.ProcessType == ProcessorEnum.IntegrationPrintPrintedTpOp1) ||
                (_processor.ProcessType == ProcessorEnum.IntegrationPrintNotPrintedTpOp1)
                    ? 1
                    : 2;
        }
        /// <summary>
        /// Emission type for the integration record, returned as a one-character string.
        /// </summary>
        private string GetTpEmis(string documentKey)
        {
            if (_processor.TorrelioJob is TorrelioNfeJobVO ||
                _processor.TorrelioJob is TorrelioEntryJobVO ||
                _processor.TorrelioJob is TorrelioCteJobVO ||
                _processor.TorrelioJob is TorrelioMDFeJobVO)
            {
                // For NF-e, entry, CT-e and MDF-e jobs, it is the character at index 34 (the 35th
                // position) of the key after its prefix is removed. A null key throws here, and so
                // does a stripped key shorter than 35 characters, because Substring rejects the
                // range.
                return (documentKey.RemoveDocumentKeyPrefix()).Substring(34, 1);
            }
            // Other job types have no key position to read, so the log document is queried: "2" if
            // it holds status CTeFS, otherwise "1".
            return _processor.LogDocumentService.HasStatus(_processor.LogDocID, LogDocumentStatusEnum.CTeFS) ? "2" : "1";
        }
        /// <summary>
        /// True only for IntegrationPrintPrintedTpOp1 and IntegrationPrintPrintedTpOp2; the
        /// NotPrinted variants and all other types give false.
        /// </summary>
        private bool GetPrinted()
        {
            return _processor.ProcessType == ProcessorEnum.IntegrationPrintPrintedTpOp1 ||
                _processor.ProcessType == ProcessorEnum.IntegrationPrintPrintedTpOp2;
        }
        /// <summary>
        /// Translates the ERP return call into the situation note recorded for entry integration;
        /// ReturnError maps to Reject.
        /// </summary>
        private ERPSituationNote GetEntryIntegrationType(ERPCall erpIntegrationType)
        {
            switch (erpIntegrationType)
            {
                case ERPCall.ReturnSend:
                    return ERPSituationNote.Send;
                case ERPCall.ReturnCancel:
                    return ERPSituationNote.Cancel;
                case ERPCall.ReturnError:
                    return ERPSituationNote.Reject;
                case ERPCall.ReturnEvent:
                    return ERPSituationNote.Event;
                case ERPCall.ReturnProcEvent:
                    return ERPSituationNote.ProcEvent;
                case ERPCall.ReturnAuditorNFe:
                    return ERPSituationNote.AuditorNFe;
                case ERPCall.ReturnRejectionADe:
                    return ERPSituationNote.ADe;
                // Unlisted calls are treated as Event, the same result as ReturnEvent.
                default:
                    return ERPSituationNote.Event;
            }
        }
        #endregion
        #region IProcessor Members

        /// <summary>
        /// Called after a failure. Only an EFormsException moves the process to Error status; any
        /// other exception leaves the status unchanged.
        /// </summary>
        public void Recovery(Exception ex)
        {
            try
            {
                // Uses _processorVO rather than _processor, so the status change targets the
                // ProcessID held there.
                if (ex is EFormsException)
                    _processorVO.ProcessService.SetProcessStatus(_processorVO.ProcessID, NewProcessStatus.Error);
            }
            catch (Exception exce)
            {
                // A failure while setting the status is caught and logged with the process ID and
                // document key, so Recovery itself does not throw.
                var message = string.Format(@"Erro no processo de recuperação do processo: {0} - documento: {1}",
                    _processorVO.ProcessID, _processorVO.DocumentKey);
                _log.Error(message, exce);
            }
        }

        /// <summary>
        /// Fixed identifier of this processor.
        /// </summary>
        public string Name
        {
            get
            {
                return "Integration";
            }
        }

        /// <summary>
        /// Proc integration for MDF-e needs two things: the job's integration file type is "xml"
        /// (compared case-insensitively through ToLower), and the caller passes isXML. If both
        /// hold, the job's IntegrateProc flag decides.
        /// </summary>
        private bool ShouldIntegrateProcMDFe(TorrelioMDFeJobVO mdfeJob, bool isXML)
        {
            // A Default integration reads FileType from DefaultIntegrationVO, while any other type
            // is cast to DatabaseIntegrationVO and reads TypeFile; a non-Default integration of
            // another class makes that cast throw. Example: FileType "XML" with isXML true returns
            // IntegrateProc, and isXML false returns false whatever the file type.
            if ((mdfeJob.Integration.Type == IntegrationType.Default ? ((DefaultIntegrationVO)mdfeJob.Integration).FileType.ToLower() == "xml" : ((DatabaseIntegrationVO)mdfeJob.Integration).TypeFile.ToLower() == "xml") && isXML)
                return mdfeJob.IntegrateProc;
            return false;
        }
        /// <summary>
        /// Same XML checks as the MDF-e variant, but isEvt picks the flag: IntegrateProcEvt for
        /// events, IntegrateProc otherwise.
        /// </summary>
        private bool ShouldIntegrateProcNFe(TorrelioNfeJobVO nfeJob, bool isEvt, bool isXML)
        {
            if ((nfeJob.Integration.Type == IntegrationType.Default ? ((DefaultIntegrationVO)nfeJob.Integration).FileType.ToLower() == "xml" : 
                ((DatabaseIntegrationVO)nfeJob.Integration).TypeFile.ToLower() == "xml") 
                && isXML)
                return isEvt ? nfeJob.IntegrateProcEvt : nfeJob.IntegrateProc;

            // Reached when the file type is not XML or isXML is false, so neither proc flag is
            // consulted.
            return false;
        }
        #endregion
    }
}

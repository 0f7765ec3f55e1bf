/*
 * Decides what happens to CTe documents that already have a log record, and records failure
 * outcomes for the filter. ValidatePendingDocument and CreateCode27IntegrationProcessor choose a
 * ProcessorEnum integration type from the process kind and job settings, then hand it to
 * _integrationHelper. They also write status and message rows through _databaseAccessFacade and
 * _pool. The private helpers rename output files by emission type, log emission-type failures, map
 * validation flags to an error, and check the tomador block of the CTe XML. Several methods read
 * or set instance state shared with the other partial files, such as
 * _filterProcessorRegistryProcess, _checkFileContentError and _errorIntegrationProcessType.
 */
namespace JalvaTec.eForms.New.CTeServices.Processor
{
    using System;
    using System.Linq;
    using System.Web.Services.Description;
    using System.Xml.Schema;
    using log4net;
    using JalvaTec.eForms.New.Core.Business.DTO;
    using JalvaTec.eForms.New.Core.Business.DTO.Processor;
    using JalvaTec.eForms.New.Core.Business.DTO.Processor.Filter;
    using JalvaTec.eForms.New.Core.Business.Impl;
    using JalvaTec.eForms.New.Core.Business.Exception;
    using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
    using JalvaTec.eForms.New.Core.Business.Model.Enum;
    using JalvaTec.eForms.New.Core.Business.Model.VO.FormType;
    using JalvaTec.eForms.New.Core.Business.Model.VO.IntegrationProcess;
    using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
    using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
    using JalvaTec.eForms.New.Core.Interfaces;
    using JalvaTec.eForms.New.Core.Util;
    using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
    using JalvaTec.eFormsMessages;
    using StatusMessages = JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages;
    using MessageType = JalvaTec.eForms.New.Core.Business.Model.Enum.MessageType;
    using JalvaTec.Services.Util;
    using System.IO;
    using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
    using JalvaTec.eForms.SEFAZ.WebReferences;
    using System.Xml.Linq;
    using JalvaTec.eForms.New.Core.Business.Impl.Pattern;
    using System.Runtime.Caching;
    using JalvaTec.eForms.New.Core.Util.Format;

    public partial class CTeConnectorFilterProcessor : AbstractConnectorFilterProcessor
    {
        #region Atributos

        /// <summary>
        /// Static, so a single lock object is shared by every instance of this class in the
        /// process.
        /// </summary>
        protected static object lockObject = new object();

        /// <summary>
        /// MemoryCache.Default is the process-wide default cache, so entries placed here are
        /// visible to any other code that uses the default cache.
        /// </summary>
        private static readonly MemoryCache _cache = MemoryCache.Default;

        #endregion Atributos

        #region Propriedades

        #region Propriedades Protected

        /// <summary>
        /// Returns false only when the document is sent to integration here; every other path
        /// returns true. A document without a log record, or with Id 0 or less, skips all checks
        /// and returns true at once.
        /// </summary>
        protected override bool ValidatePendingDocument(ProcessVO process, ProcessorEnum eventProcessType)
        {
            if (process.LogDocument != null && process.LogDocument.Id > 0)
            {
                var hasRegisterToGenerateNewDoc = _databaseAccessFacade.InvokeSingleMethod(() =>
                    _pool.ProcessService.HasRegisterToGenerateNewDoc(process.LogDocument.Id));

                // Uses the pending status already held in _isPendingDocumentStatus when it has a
                // value; otherwise it asks the log document service.
                var isPending = !_isPendingDocumentStatus.HasValue ? _databaseAccessFacade.InvokeSingleMethod(() =>
                   _pool.LogDocumentService.IsPendingDocument(process.LogDocument)) : _isPendingDocumentStatus.Value;

                if (isPending || hasRegisterToGenerateNewDoc)
                {
                    // The ";EVENTO" test ignores case because of ToUpper, but the "<infEvento "
                    // test is case-sensitive and needs the trailing space. When neither matches,
                    // msgType is 0 rather than a named MessageType.
                    var msgType = process.ProcessData.DocumentLegacy.ToUpper().Contains(";EVENTO") ||
                                              process.ProcessData.DocumentLegacy.Contains("<infEvento ") ? MessageType.Evento : 0;

                    #region Processo de integração

                    var processType = ProcessorEnum.GenerateIntegrationProcess;

                    if (process.Kind == ProcessorEnum.ProcessEventTypeDocFiscal)
                    {
                        // This check runs before the integration decision, so it applies to
                        // fiscal-document event kinds even when the document is later only marked
                        // as rejected.
                        VerifyEventProcessLogDocIdAndStatus(process, false);
                        processType = ProcessorEnum.GenerateIntegrationProcessEvent;
                    }

                    // Integration happens when a register for a new document exists or a pending
                    // process is found. Otherwise the document counts as already integrated and
                    // goes to the else branch.
                    if (hasRegisterToGenerateNewDoc || HasPendingProcess(process))
                    {
                        // The later checks override the event type chosen above. For example, a
                        // ProcessEventTypeDocFiscal document whose event type is
                        // GenerateIntegrationProcessEvent, in a job with IntegrateCancEventsAsCanc
                        // set, ends as GenerateIntegrationProcessForForm. The cast to
                        // TorrelioCteJobVO is only evaluated when the event type matches, because
                        // && short-circuits.
                        if (process.Kind == ProcessorEnum.ProcessXml || process.Kind == ProcessorEnum.ProcessEventTypeDocFiscalAuxiliar ||
                            (eventProcessType == ProcessorEnum.GenerateIntegrationProcessEvent && ((TorrelioCteJobVO)_filterProcessor.TorrelioJob).JobConfigXmlObject.Fields.IntegrateCancEventsAsCanc))
                        {
                            processType = ProcessorEnum.GenerateIntegrationProcessForForm;
                        }
                        else if (process.Kind == ProcessorEnum.ProcessReinf)
                        {
                            processType = ProcessorEnum.GenerateIntegrationProcessForFormReinf;
                        }

                        _log.DebugFormat("Documento em processamento: {0}", process.LogDocument.DocumentKey);
                        // A ProcessDataId of 0 means the data has not been stored yet. It is
                        // created first so the integration process points to a stored record.
                        if (process.ProcessData != null && process.ProcessDataId == 0)
                            process.ProcessData =
                            _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.Create(process.ProcessData));

                        _integrationHelper.CreateIntegrationProcess(_filterProcessor.TorrelioJob, process, processType);

                        // The original process is used as the owner of the log message below. When
                        // it has not been stored yet (Id below 1), its ProcessData is created
                        // before the process itself, so the process can reference stored data.
                        _filterProcessorRegistryProcess = GetOriginalProcess(_filterProcessor, _eventsHelperCTe.IsEventProcessTypeCTe(process.Kind));

                        if (_filterProcessorRegistryProcess.Id < 1)
                        {
                            if (_filterProcessorRegistryProcess.ProcessData.Id < 1)
                                _filterProcessorRegistryProcess.ProcessData =
                                    _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.Create(_filterProcessorRegistryProcess.ProcessData));

                            _filterProcessorRegistryProcess =
                                    _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.Create(_filterProcessorRegistryProcess));
                        }

                        // Implmentado para registrar log de que o Documento original como processado pois o mesmo já foi integrado
                        _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(
                            _filterProcessorRegistryProcess,
                            process.LogDocument,
                            MessageKindEnum.Geral,
                            StatusMessages.Informativo,
                            Messages.DocumentoIntegradoComSucesso.GetHashCode(),
                            messageType: msgType));

                        // The SendPendency status row is only written in a central environment;
                        // elsewhere only the message is recorded.
                        if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                            _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(
                                _filterProcessorRegistryProcess,
                                process.LogDocument,
                                null, status: LogDocumentStatusEnum.SendPendency));

                        return false;
                    }

                    #endregion Processo de integração
                    else // caso já integrado
                    {
                        process.LogDocument.DocumentStatus = (int)LogDocumentStatusEnum.Rejected;
                        _databaseAccessFacade.InvokeSingleMethod(
                            () => _pool.LogDocumentService
                                .UpdateById(process.LogDocument, process.LogDocument.GetPropertyInfo(() => process.LogDocument.DocumentStatus)));
                    }
                }
                // Runs both for already-integrated documents and for documents that are not
                // pending. It writes a value from LogDocumentPendingStatusEnum, cast to int, into
                // the same DocumentStatus column that elsewhere holds LogDocumentStatusEnum
                // values.
                if (process.Kind != ProcessorEnum.ProcessXml &&
                    process.Kind != ProcessorEnum.ProcessEventTypeDocFiscalAuxiliar &&
                    process.Kind != ProcessorEnum.ProcessNCCTe &&
                    process.Kind != ProcessorEnum.ProcessJSONIntegration &&
                    process.Kind != ProcessorEnum.ProcessEventTypeDocFiscal)
                {
                    process.LogDocument.DocumentStatus = (int)LogDocumentPendingStatusEnum.SendPending;
                    _databaseAccessFacade.InvokeSingleMethod(
                        () => _pool.LogDocumentService
                            .UpdateById(process.LogDocument, process.LogDocument.GetPropertyInfo(() => process.LogDocument.DocumentStatus)));
                }
            }
            return true;
        }

        /// <summary>
        /// A log document that has not been stored is only created. An existing one is marked
        /// Rejected with a message saying it was already sent, and in both cases an integration
        /// process is then created.
        /// </summary>
        protected override void CreateCode27IntegrationProcessor(ProcessVO process, ProcessorEnum eventProcessType)
        {
            if (process.LogDocument != null && process.LogDocument.Id < 1)
            {
                process.LogDocument =
                    _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.Create(process.LogDocument));
            }
            else if (process.LogDocument.Id > 0)
            {
                var msgType = process.ProcessData.DocumentLegacy.ToUpper().Contains(";EVENTO") ||
                                              process.ProcessData.DocumentLegacy.Contains("<infEvento ") ? MessageType.Evento : 0;

                // The created process replaces the local reference. However, the message and
                // status rows below are tied to _filterProcessorRegistryProcess, so that field
                // must already be set by the caller's flow.
                process = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.Create(process));
                process.LogDocument.DocumentStatus = (int)LogDocumentStatusEnum.Rejected;
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService
                    .UpdateById(process.LogDocument, process.LogDocument.GetPropertyInfo(() => process.LogDocument.DocumentStatus)));
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(
                    _filterProcessorRegistryProcess,
                    process.LogDocument,
                    MessageKindEnum.Geral,
                    StatusMessages.Informativo,
                    Messages.DocumentoJaFoiEnviadoParaSEFAZ.GetHashCode(),
                    JalvaTec.Util.Extension.GetDescription(Messages.DocumentoJaFoiEnviadoParaSEFAZ),
                    msgType));
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(
                    _filterProcessorRegistryProcess, process.LogDocument, null, status: LogDocumentStatusEnum.Rejected));
            }
            var processType = ProcessorEnum.GenerateIntegrationProcess;

            // True when the kind is ProcessEventTypeDocFiscal, ProcessEvent,
            // ProcessEventTypeDocFiscalAuxiliar, ProcessXmlTaxationMandados or ProcessEventCTeOS.
            // These kinds get the event integration type after their log document id and status
            // are checked.
            if (!(process.Kind != ProcessorEnum.ProcessEventTypeDocFiscal &&
                  process.Kind != ProcessorEnum.ProcessEvent &&
                  process.Kind != ProcessorEnum.ProcessEventTypeDocFiscalAuxiliar &&
                  process.Kind != ProcessorEnum.ProcessXmlTaxationMandados) ||
                 process.Kind == ProcessorEnum.ProcessEventCTeOS)
            {
                VerifyEventProcessLogDocIdAndStatus(process, true);
                processType = ProcessorEnum.GenerateIntegrationProcessEvent;
            }

            // ProcessReinf is not in the event group above, so a Reinf document always ends with
            // GenerateIntegrationProcessForFormReinf.
            if (process.Kind == ProcessorEnum.ProcessReinf)
            {
                processType = ProcessorEnum.GenerateIntegrationProcessForFormReinf;
            }

            if (!(process.Kind != ProcessorEnum.ProcessEventTypeDocFiscal &&
                  process.Kind != ProcessorEnum.ProcessEvent &&
                  process.Kind != ProcessorEnum.ProcessEventCTeOS &&
                  process.Kind != ProcessorEnum.ProcessXmlTaxationMandados) ||
                process.Kind == ProcessorEnum.ProcessEventTypeDocFiscalAuxiliar)
            {
                if (process.Kind == ProcessorEnum.ProcessXml || process.Kind == ProcessorEnum.ProcessJSONIntegration ||
                    (eventProcessType == ProcessorEnum.GenerateIntegrationProcessEvent && ((TorrelioCteJobVO)_filterProcessor.TorrelioJob).JobConfigXmlObject.Fields.IntegrateCancEventsAsCanc))
                {
                    processType = ProcessorEnum.GenerateIntegrationProcessForForm;
                }
                else if (process.Kind == ProcessorEnum.ProcessReinf)
                {
                    processType = ProcessorEnum.GenerateIntegrationProcessForFormReinf;
                }
            }

            _integrationHelper.CreateIntegrationProcess(_filterProcessor.TorrelioJob, process, processType);
        }

        #endregion Propriedades Protected

        #region Propriedades Public

        /// <summary>
        /// A fixed name for this processor, returned on every read.
        /// </summary>
        public override string Name
        {
            get
            {
                return "CTeConnectorFilterProcessor";
            }
        }

        #endregion Propriedades Public
        #endregion Propriedades

        #region Métodos

        #region Métodos Private

        /// <summary>
        /// Keeps only the file name without its extension, so any directory part is dropped too,
        /// and adds a suffix chosen by tpEmiss. For example, "docs/CTe1.xml" with tpEmiss "4"
        /// becomes "CTe1-epec-imp.xml". Codes "7" and "8" share a suffix, and any other code,
        /// including null, gets "-imp.xml".
        /// </summary>
        private void InsertFileNameExtension(string tpEmiss, ref ProcessVO formProcess)
        {
            switch (tpEmiss)
            {
                case "2":
                    formProcess.ProcessData.ProcessFileName = Path.GetFileNameWithoutExtension(formProcess.ProcessData.ProcessFileName) + "-offline-imp.xml";
                    break;

                case "4":
                    formProcess.ProcessData.ProcessFileName = Path.GetFileNameWithoutExtension(formProcess.ProcessData.ProcessFileName) + "-epec-imp.xml";
                    break;

                case "5":
                    formProcess.ProcessData.ProcessFileName = Path.GetFileNameWithoutExtension(formProcess.ProcessData.ProcessFileName) + "-fsda-imp.xml";
                    break;

                case "7":
                case "8":
                    formProcess.ProcessData.ProcessFileName = Path.GetFileNameWithoutExtension(formProcess.ProcessData.ProcessFileName) + "-svc-imp.xml";
                    break;

                default:
                    formProcess.ProcessData.ProcessFileName = Path.GetFileNameWithoutExtension(formProcess.ProcessData.ProcessFileName) + "-imp.xml";
                    break;
            }
        }

        /// <summary>
        /// Reloads the process and log document by the ids stored in processor.ProcessorData, so
        /// the message and status rows refer to stored records rather than to objects held in
        /// memory.
        /// </summary>
        private void InsertLogMessageAndStatus(IProcessor processor, string tpEmiss)
        {
            ProcessVO processProxy =
                    _databaseAccessFacade.InvokeSingleMethod(
                        () => _pool.ProcessService.LoadById(processor.ProcessorData.ProcessID));

            LogDocumentVO logDocumentProxy =
                _databaseAccessFacade.InvokeSingleMethod(
                    () => _pool.LogDocumentService.LoadById(processor.ProcessorData.LogDocID));

            #region GeneralMessages

            var message = Messages.DocumentoNaoIntegradoComEpecServicoMandatario;
            var status = LogDocumentStatusEnum.Rejected;

            // Every path through the switch assigns both values, so the initial values above never
            // reach the inserts. An unknown tpEmiss is logged the same way as "2", with
            // FailedOfflineCTe.
            switch (tpEmiss)
            {
                case "2":
                    status = LogDocumentStatusEnum.FailedOfflineCTe;
                    message = Messages.DocumentoOfflineNaoIntegradoComSucesso;
                    break;

                case "4":
                    status = LogDocumentStatusEnum.EPECRejected;
                    message = Messages.DocumentoNaoIntegradoComEpec;
                    break;

                case "5":
                    status = LogDocumentStatusEnum.FailedCteFs;
                    message = Messages.DocumentoNaoIntegradoComFSDA;
                    break;

                case "7":
                case "8":                    
                    status = LogDocumentStatusEnum.FailedOtherIssues;
                    message = Messages.DocumentoNaoIntegradoComOutrosProblemas;
                    break;

                default:
                    status = LogDocumentStatusEnum.FailedOfflineCTe;
                    message = Messages.DocumentoOfflineNaoIntegradoComSucesso;
                    break;
            }
            #endregion GeneralMessages

            // O método é usado para registrar as mensagens e status durante a integração.

            _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(
                processProxy,
                logDocumentProxy,
                MessageKindEnum.Geral,
                StatusMessages.Sucesso,
                message.GetHashCode()));

            _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(
                processProxy,
                logDocumentProxy,
                null, status: status));
        }

        /// <summary>
        /// Only the first true flag counts, in this order: badForm, invalidCTeKey,
        /// invalidCTeEventID, invalidProcEmi, invalidTpEmis, isDuplicate. For example, with both
        /// invalidCTeKey and isDuplicate set, the chosen error is ErroChaveCTeInvalida. With no
        /// flag set, ERRO_INTERNO and GenerateErrorIntegrationFilter remain.
        /// </summary>
        private string GenerateErrorIntegration(bool badForm, bool invalidCTeKey, bool invalidCTeEventID, bool invalidProcEmi, bool invalidTpEmis, bool isDuplicate, FilterProcessorDTO filterProcessor)
        {
            // These instance fields are left set after the call, so other methods can read the
            // chosen error and integration type.
            _checkFileContentError = Messages.ERRO_INTERNO;
            _errorIntegrationProcessType = ProcessorEnum.GenerateErrorIntegrationFilter;
            if (badForm)
            {
                _checkFileContentError = Messages.ArquivoFormatoNaoReconhecido;
                _errorIntegrationProcessType = ProcessorEnum.GenerateErrorIntegrationFilterBadForm;
            }
            else if (invalidCTeKey)
            {
                _checkFileContentError = Messages.ErroChaveCTeInvalida;
                _errorIntegrationProcessType = ProcessorEnum.GenerateErrorIntegrationFilterInvalidKeyAccess;
            }
            else if (invalidCTeEventID)
            {
                _checkFileContentError = Messages.ErroIDEventoInvalido;
                _errorIntegrationProcessType = ProcessorEnum.GenerateErrorIntegrationFilterInvalidEventId;
            }
            else if (invalidProcEmi)
            {
                _checkFileContentError = Messages.ErroProcEmiInvalido;
                _errorIntegrationProcessType = ProcessorEnum.GenerateErrorIntegrationFilterInvalidProcEmi;
            }
            else if (invalidTpEmis)
            {
                _checkFileContentError = Messages.ErroTpEmisInvalido;
                _errorIntegrationProcessType = ProcessorEnum.GenerateErrorIntegrationFilterInvalidTpEmis;
            }
            else if (isDuplicate)
            {
                _checkFileContentError = Messages.ArquivoDuplicado;
                _errorIntegrationProcessType = ProcessorEnum.GenerateErrorIntegrationFilterDuplicateCTe;
            }

            // The enum value's hash code serves as the message id for the lookup. The text found
            // is logged through InsertLog and also returned.
            var message = MessageFactory.Geral.GetMessage(_checkFileContentError.GetHashCode());
            InsertLog(filterProcessor, message);

            return message;
        }

        private bool ContainsTomador(ProcessVO process)
        {
            // A plain substring test, so it only finds the tag written exactly as "<toma3>", with
            // no attributes or namespace prefix.
            var containsTomador = process.ProcessData.DocumentLegacy.Contains("<toma3>");

            return containsTomador;
        }

        /// <summary>
        /// Reads toma from infCte/ide/toma3 and requires the matching party tag in the raw XML: 0
        /// needs rem, 1 exped, 2 receb and 3 dest. A toma value outside 0 to 3 matches no case and
        /// leaves isValid false.
        /// </summary>
        private bool ValidateTomador(ProcessVO process)
        {
            // XDocument.Parse throws on text that is not well-formed XML, and no exception is
            // caught here.
            var xProc = XDocument.Parse(process.ProcessData.DocumentLegacy);
            // Obtem o Tomador do Documento Atual

            var isValid = false;
            var tomador = xProc

                .FindElement("infCte")
                .FindChild("ide")
                .FindChild("toma3")
                .FindChild("toma").ValueOrDefault();

            var tomadorTag = "";
            switch (tomador)
            {
                case "0":
                    isValid = process.ProcessData.DocumentLegacy.Contains("<rem>");
                    tomadorTag = "rem";
                    break;

                case "1":
                    isValid = process.ProcessData.DocumentLegacy.Contains("<exped>");
                    tomadorTag = "exped";
                    break;

                case "2":
                    isValid = process.ProcessData.DocumentLegacy.Contains("<receb>");
                    tomadorTag = "receb";
                    break;

                case "3":
                    isValid = process.ProcessData.DocumentLegacy.Contains("<dest>");
                    tomadorTag = "dest";
                    break;
            }

            // On failure, the document is stored as a NotProcessed process and gets a Rejected
            // status and an unrecognised-format message. Its log document id is copied to
            // _filterProcessor before a generic integration process is created for the filter.
            if (!isValid)
            {
                _log.DebugFormat("Erro ao validar Documento {0}: Tomador {1} deve possuir o campo {2} ", process.ProcessData.ProcessFileName, tomador, tomadorTag);
                process.ProcessStatus = ProcessStatusEnum.NotProcessed;
                // The result only replaces the local parameter, so the inserts below use the newly
                // created process, but the caller's reference does not change.
                process = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.Create(process));
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(process, process.LogDocument, (int)LogDocumentStatusEnum.Rejected, LogDocumentStatusEnum.Rejected));
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, process.LogDocument, MessageKindEnum.Geral, StatusMessages.Informativo, Messages.ArquivoFormatoNaoReconhecido.GetHashCode()));

                InsertLog(_filterProcessor, MessageFactory.Geral.GetMessage(Messages.ArquivoFormatoNaoReconhecido.GetHashCode()));

                _filterProcessor.LogDocID = process.LogDocument.Id;
                _integrationHelper.CreateIntegrationProcess(_filterProcessor, ProcessorEnum.GenerateIntegrationProcess, null);
            }

            return isValid;
        }


        #endregion Métodos Private

        #region Métodos Public 

        #endregion Métodos Public

        #endregion Métodos
    }
}

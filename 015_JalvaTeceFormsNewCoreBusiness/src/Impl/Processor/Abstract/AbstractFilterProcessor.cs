/*
 * Runs the filter stage for one queued document and provides the shared steps that concrete filter
 * processors call. Process copies the incoming FilterProcessorDTO into process objects, opens a
 * batch queue manager thread and then hands control to the subclass's ProcessFilter. A database
 * failure re-queues the processor, and any other failure is rethrown as a FilterException. The
 * protected helpers persist event log documents, check a document's key against earlier log
 * documents of the same number, and pull auxiliary XML blocks out of a document. They use the
 * services pool and database facade filled in by the constructor.
 */
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Filter;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads;
using ConnectorServiceThreadManager = JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads.ConnectorServiceThreadManager;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Filter;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Adapter;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.Services.Util;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.Services.Business.Processor.Core;
using FilterException = JalvaTec.Services.Business.Processor.Core.FilterException;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using ILog = log4net.ILog;
using MessageCode = JalvaTec.eFormsMessages.Messages;

namespace JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract
{
    /// <summary>
    /// Concrete filters supply the adapter, validations, signing and the main ProcessFilter logic,
    /// and inherit the flow and helpers defined here.
    /// </summary>
    public abstract class AbstractFilterProcessor : AbstractProcessor
    {
        /// <summary>
        /// Writes to the filter log category, so key-update and blocking decisions from this class
        /// show up there.
        /// </summary>
        protected ILog _log = LogFactory.Instance.GetLogger(LogFactory.FilterLog);

        /// <summary>
        /// Starts null and is not assigned in this class, but ValidatePreviousDocumentKey uses it
        /// to create the integration process, so it must be set before that method runs.
        /// </summary>
        protected IIntegrationHelper _integrationHelper = null;
        /// <summary>
        /// Starts null; ValidatePreviousDocumentKey and SeparateExtraDoc dereference it, so it must
        /// be set before either is called.
        /// </summary>
        protected IXmlHelper _xmlHelper = null;
        /// <summary>
        /// Set on every Process call, just before ProcessFilter runs.
        /// </summary>
        protected IFormsBatchQueueManager _formsBatchQueueManager;
        /// <summary>
        /// The incoming DTO cast to its filter type by FillFilterProcessor; holds the job, input
        /// file name and original document.
        /// </summary>
        protected FilterProcessorDTO _filterProcessor;
        /// <summary>
        /// Built from the DTO ids with the original document as its legacy content; it is not
        /// persisted here.
        /// </summary>
        protected ProcessVO _filterProcessorProcess;
        /// <summary>
        /// Not assigned in this class, yet it is used as the owner of inserted statuses and is
        /// created in the database when a key mismatch blocks a document.
        /// </summary>
        protected ProcessVO _filterProcessorRegistryProcess;

        /// <summary>
        /// Hooks that each concrete filter implements for its document type; this class calls only
        /// ChangeProcessByPreviousDocument itself.
        /// </summary>
        protected abstract IAdapter GetAdapter(string fileExt);
        protected abstract bool ValidateEventSequentialNumber(ProcessVO process, ProcessorEnum eventProcessType);

        protected abstract void ChangeProcessByPreviousDocument(ProcessVO process, LogDocumentVO previousLogDocument);
        protected abstract bool ValidatePendingDocument(ProcessVO process, ProcessorEnum eventProcessType);
        protected abstract bool SignXMLAndValidateCertificate(ProcessVO process);
        protected abstract void CreateCode27IntegrationProcessor(ProcessVO process, ProcessorEnum eventProcessType);

        /// <summary>
        /// Main per-document work, called by Process after the filter fields and batch queue
        /// manager are ready.
        /// </summary>
        protected abstract void ProcessFilter();
        protected abstract ProcessStatusEnum GetNewProcessStatus(ProcessVO process, OutputConnectionVO outConn);

        public abstract string Name { get; }

        /// <summary>
        /// Base construction may already provide the services pool and database facade; only those
        /// still null are fetched from the Spring context by name.
        /// </summary>
        public AbstractFilterProcessor(ProcessorDTO processor) : base(processor)
        {
            if (_servicesPool == null)
                _servicesPool = (IServicesPool)SpringContextManager.Instance.GetObject("ServicesPool");

            if (_databaseFacade == null)
                _databaseFacade = (IDatabaseAccessFacade)SpringContextManager.Instance.GetObject("DatabaseAccessFacade");
        }

        public override void Process()
        {
            // FillFilterProcessor must run before ProcessFilter, because subclasses read the
            // fields it fills.
            try
            {
                FillFilterProcessor();

                _formsBatchQueueManager = (IFormsBatchQueueManager)ConnectorServiceThreadManager.Instance.CreateThread("FormsBatchQueueManager", "GLF", ThreadPriority.Normal, false, null);

                ProcessFilter();
            }
            catch (DatabaseException ex)
            {
                // The exception is kept on the processor data and the processor goes back on top
                // of the queue instead of failing; nothing is rethrown in this case.
                ProcessorData.DBException = ex;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
            catch (Exception ex)
            {
                // Messages from EFormsException are passed through unchanged, while any other
                // error gets a generic message naming the input file; the original is kept as the
                // inner exception.
                var dtoData = (FilterProcessorDTO)_processorDTO;
                var exceptionMessage = ex is EFormsException
                    ? ex.Message
                    : $"Erro fatal na execução do processo de filtro do documento: {dtoData.InputFileName}";
                throw new FilterException(exceptionMessage, ex);
            }
        }

        private void FillFilterProcessor()
        {
            // Throws InvalidCastException if the processor DTO is not a FilterProcessorDTO.
            _filterProcessor = (FilterProcessorDTO)_processorDTO;

            // Only ids and the legacy document are copied; every other ProcessVO field keeps its
            // default value.
            _filterProcessorProcess = new ProcessVO { Id = _filterProcessor.ProcessID };
            _filterProcessorProcess.RegistryProcessId = _filterProcessor.RegistryProcessID;
            _filterProcessorProcess.ProcessDataId = _filterProcessor.ProcessDataID;

            _filterProcessorProcess.ProcessData = new ProcessDataVO { Id = _filterProcessor.ProcessDataID };
            _filterProcessorProcess.ProcessData.DocumentLegacy = _filterProcessor.OriginalDocument;
        }

        /// <summary>
        /// Saves the event's log document when it has not been saved yet, finalized first if asked,
        /// and records the ProcessedEvent status against the registry process. The insert uses the
        /// stored instance returned by Create, so the status refers to a persisted id. A saved log
        /// document gets the status only once.
        /// </summary>
        protected void VerifyEventProcessLogDocIdAndStatus(ProcessVO eventProcess, bool finalizeLogDocument)
        {
            // An Id below 1 means the log document has not been stored yet, so it is created
            // before any status is attached.
            if (eventProcess.LogDocument.Id < 1)
            {
                if (finalizeLogDocument)
                    eventProcess.LogDocument.DocumentStatus = (short)LogDocumentPendingStatusEnum.Finalized;

                eventProcess.LogDocument = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.Create(eventProcess.LogDocument));

                // Because a new record cannot already carry ProcessedEvent, no HasStatus check is
                // needed on this branch.
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(_filterProcessorRegistryProcess, eventProcess.LogDocument, null, LogDocumentStatusEnum.ProcessedEvent));
            }
            else if (_databaseFacade.InvokeSingleMethod(() => !_servicesPool.LogDocumentStatusService.HasStatus(eventProcess.LogDocument.Id, LogDocumentStatusEnum.ProcessedEvent)))
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(_filterProcessorRegistryProcess, eventProcess.LogDocument, null, LogDocumentStatusEnum.ProcessedEvent));
        }

        /// <summary>
        /// Returns false only when a key mismatch blocks the document; every other path returns
        /// true. The ref flag becomes true only when an EntryFilter process takes its data from the
        /// previous log document.
        /// </summary>
        protected bool ValidatePreviousDocumentKey(ProcessVO process, ProcessorEnum eventProcessType, ref bool hasChangeProcessByPreviousDocument)
        {
            // Without a log document, the key is read from the identifying register of the legacy
            // XML.
            string documentKey = process.LogDocument == null
             ? _xmlHelper.GetIdentifyRegister(process.ProcessData.DocumentLegacy).Value
             : process.LogDocument.DocumentKey;

            // Only the serie and document number are kept; they fill the filter log record on the
            // event path below.
            DocKeyHelper.GetDocumentNumberCutFields(documentKey, out string _, out string _, out string serieS, out string documentNumberS);

            // Finds every log document of the same job that shares this key's document number,
            // which can include the current document itself.
            var prevLogDocs = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.FindAllLogDocumentByDocumentNumber(process.Job.Id, documentKey));

            // Drops the current document, documents already marked BlockedDocumentKey, and those
            // whose key month is "01", whose number equals their code and that have a nullify
            // process. What remains are earlier candidates to compare with.
            prevLogDocs.RemoveAll(doc => doc.Id == process.LogDocument.Id || _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.HasStatus(doc.Id, LogDocumentStatusEnum.BlockedDocumentKey)) ||
                (DocKeyHelper.GetMonthFromDocumentKey(doc.DocumentKey) == "01" && DocKeyHelper.GetDocumentNumberFromDocumentKey(doc.DocumentKey) == DocKeyHelper.GetDocumentCodeFromDocumentKey(doc.DocumentKey) && _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.HasNullifyProcess(doc.Id))));

            // With no remaining candidates, the document passes and the method returns true.
            if (prevLogDocs.Count > 0)
            {
                // If any candidate was marked SendAborted, every check below is skipped and the
                // method returns true.
                bool hasPendingPrevDoc = prevLogDocs.Any(doc => _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.HasStatus(doc.Id, LogDocumentStatusEnum.SendAborted)));

                if (!hasPendingPrevDoc)
                {
                    // The job must be a TorrelioEntryJobVO or a TorrelioEletronicJobVO; any other
                    // type fails this cast.
                    var ignoreChaveAcesso = _filterProcessor.TorrelioJob is TorrelioEntryJobVO ? ((TorrelioEntryJobVO)_filterProcessor.TorrelioJob).IgnoreKeyChanges : ((TorrelioEletronicJobVO)_filterProcessor.TorrelioJob).IgnoreKeyChanges;

                    // The last candidate in the order the service returns them is treated as the
                    // previous document.
                    var previousLog = prevLogDocs[prevLogDocs.Count - 1];

                    bool hasRelatedDoc = _databaseFacade.InvokeSingleMethod(() => _servicesPool.RelatedDocumentService.GetRelatedDocumentByLogDocId(previousLog.Id)) != null;

                    LogDocumentStatusEnum lastDocumentStatus = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.FindLatestLogDocumentStatus(previousLog.Id));

                    bool previousIsPendingDocument = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.IsPendingDocument(previousLog.Id));

                    // The key is moved over only when all of these hold: the keys differ, key
                    // changes are allowed, the current log document is unsaved (Id <= 0), the
                    // previous one has no related document, its latest status is neither
                    // ReturnPendency nor SendPendency, and it is not pending. Example: the same
                    // key with the flag on skips this block and reaches the EntryFilter check.
                    if (process.LogDocument.DocumentKey != previousLog.DocumentKey && ignoreChaveAcesso && process.LogDocument.Id <= 0 && (!hasRelatedDoc) && !lastDocumentStatus.IsEqualsAny(LogDocumentStatusEnum.ReturnPendency, LogDocumentStatusEnum.SendPendency) && !(previousIsPendingDocument))
                    {
                        _log.DebugFormat("Realizando atualização da chave {0} para chave {1}.", previousLog.DocumentKey, process.LogDocument.DocumentKey);

                        previousLog.DocumentKey = process.LogDocument.DocumentKey;
                        // The emission date comes from the dhEmi element of the current XML, not
                        // from the previous record.
                        previousLog.EmissionDate = Convert.ToDateTime(XDocument.Parse(process.ProcessData.DocumentLegacy).FindElement("dhEmi").ValueOrDefault());

                        _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.UpdateById(previousLog, previousLog.GetPropertyInfo(() => previousLog.EmissionDate),
                                                                                                                        previousLog.GetPropertyInfo(() => previousLog.EmissionType),
                                                                                                                        previousLog.GetPropertyInfo(() => previousLog.Model),
                                                                                                                        previousLog.GetPropertyInfo(() => previousLog.Serie),
                                                                                                                        previousLog.GetPropertyInfo(() => previousLog.DocumentNumber),
                                                                                                                        previousLog.GetPropertyInfo(() => previousLog.CNPJEmitBase),
                                                                                                                        previousLog.GetPropertyInfo(() => previousLog.CNPJEmitOrdem),
                                                                                                                        previousLog.GetPropertyInfo(() => previousLog.CNPJEmitDV)));
                        // From here on the process works on the existing, persisted log document
                        // instead of creating a new one.
                        process.LogDocument = previousLog;

                        _log.DebugFormat("Atualização realizada com sucesso.");

                        return true;
                    }

                    // Reached with differing or matching keys alike whenever key changes are not
                    // allowed, so the document is blocked in either case. With the flag on and the
                    // update conditions unmet, control falls through to the EntryFilter step
                    // instead.
                    if (ignoreChaveAcesso == false)
                    {
                        _log.DebugFormat("Documento bloqueado {0} - Chave de acesso diverge da chave anterior: {1}", process.LogDocument.DocumentKey, previousLog.DocumentKey);

                        var processKind = ProcessorEnum.Integration;

                        // File names containing "-ped-evt" are handled as document processing: the
                        // log document is cleared and the mismatch goes to the filter log rather
                        // than to a blocked status.
                        if (process.ProcessData.ProcessFileName.Contains("-ped-evt"))
                        {
                            processKind = ProcessorEnum.DocumentProcessing;

                            process.LogDocument = null;
                            process.ProcessStatus = ProcessStatusEnum.Processed;

                            if (_filterProcessor.TorrelioJob is TorrelioNfeJobVO)
                            {
                                // The event kind is chosen by a plain text match on the raw XML.
                                // The tag must appear exactly as written, and when neither value
                                // matches, Kind stays unchanged.
                                if (process.ProcessData.DocumentLegacy.Contains("<tpEvento>110111</tpEvento>"))
                                {
                                    process.Kind = ProcessorEnum.NFeEvento;
                                }
                                else if (process.ProcessData.DocumentLegacy.Contains("<tpEvento>110110</tpEvento>"))
                                {
                                    process.Kind = ProcessorEnum.NFeTreatment;
                                }
                            }
                            else if (_filterProcessor.TorrelioJob is TorrelioCteJobVO)
                            {
                                if (process.ProcessData.DocumentLegacy.Contains("<tpEvento>110111</tpEvento>"))
                                {
                                    process.Kind = ProcessorEnum.CTeEvento;
                                }
                                else if (process.ProcessData.DocumentLegacy.Contains("<tpEvento>110110</tpEvento>"))
                                {
                                    process.Kind = ProcessorEnum.CTeTreatment;
                                }
                            }

                            // Process data is stored before the process that refers to it.
                            _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.Create(process.ProcessData));
                            _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.Create(process));

                            var filter = new LogFilterDocumentVO
                            {
                                Job = process.Job,
                                Process = process,
                                FilterDate = DateTime.Now,
                                FilterMessage = "Chave de acesso diverge da chave anterior",
                                DocumentNumber = string.IsNullOrWhiteSpace(documentNumberS) ? 0 : Convert.ToInt32(documentNumberS),
                                Serie = string.IsNullOrWhiteSpace(serieS) ? (short)0 : Convert.ToInt16(serieS),
                            };

                            // This writes into the same ProcessData instance the process points
                            // to, after the process was already created.
                            filter.Process.ProcessData.ProcessFileName = _filterProcessor.InputFileName;

                            _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogFilterDocumentService.InsertLogFilterMessage(filter));
                        }
                        else
                        {
                            // A new log document is inserted directly as Finalized; an existing
                            // one is finalized in the database and in memory so both stay in step.
                            if (process.LogDocument.Id < 1)
                            {
                                var documentNumber = DocKeyHelper.GetDocumentNumberFromDocumentKey(process.LogDocument.DocumentKey);

                                // The flag passed is true only for CTeFilter processes.
                                var emissionDate = _xmlHelper.GetEmissionDate(process.ProcessData.DocumentLegacy, process.Kind == ProcessorEnum.CTeFilter);

                                process.LogDocument = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.InsertLogDocument(process.LogDocument.DocumentKey, documentNumber, process.Job, emissionDate, LogDocumentPendingStatusEnum.Finalized));
                            }
                            else
                            {
                                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.SetDocumentStatus(process.LogDocument.Id, LogDocumentPendingStatusEnum.Finalized));
                                process.LogDocument.DocumentStatus = LogDocumentPendingStatusEnum.Finalized.GetHashCode();
                            }

                            // Records the key-mismatch error against the log document that was
                            // just saved or finalized.
                            _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, process.LogDocument, MessageKindEnum.Geral, StatusMessages.Erro, MessageCode.ChaveDeAcessoDivergeDaChaveAnterior.GetHashCode(), null));

                            // Outside the central environment, the registry process and this
                            // process are persisted and the document gets Blocked and
                            // BlockedDocumentKey. The latter excludes it from later candidate
                            // lists.
                            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                            {
                                _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.Create(_filterProcessorRegistryProcess.ProcessData));
                                _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.Create(_filterProcessorRegistryProcess));

                                process.RegistryProcess = _filterProcessorRegistryProcess;

                                // The returned instance replaces the local process, so the
                                // statuses and later steps use the stored one.
                                process = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.Create(process));

                                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(process, process.LogDocument, null, LogDocumentStatusEnum.Blocked));
                                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(process, process.LogDocument, null, LogDocumentStatusEnum.BlockedDocumentKey));
                            }

                            // Subclasses may change the kind from its Integration default; the
                            // base hook leaves it unchanged.
                            FillIntegrationProcessType(ref processKind, process, eventProcessType);
                        }

                        // Both branches reach here, so on the event path the process data is
                        // created a second time before the integration process is queued.
                        _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.Create(process.ProcessData));

                        _integrationHelper.CreateIntegrationProcess(_filterProcessor.TorrelioJob, process, processKind, null);

                        // False tells the caller that the document was blocked and routed
                        // elsewhere.
                        return false;
                    }

                    // Only EntryFilter processes take their data from the previous log document;
                    // other kinds pass unchanged.
                    if (process.Kind == ProcessorEnum.EntryFilter)
                    {
                        _log.DebugFormat("Atualizando os dados do processo com base no logDocument anterior. Chave anterior: {0}", previousLog.DocumentKey);

                        ChangeProcessByPreviousDocument(process, previousLog);

                        hasChangeProcessByPreviousDocument = true;
                    }

                }
            }

            return true;
        }

        /// <summary>
        /// Base version does nothing; overrides can change the integration kind used for a blocked
        /// document.
        /// </summary>
        protected virtual void FillIntegrationProcessType(ref ProcessorEnum integrationProcessType, ProcessVO process, ProcessorEnum eventProcessType)
        {
        }

        /// <summary>
        /// Moves up to six auxiliary blocks out of the document and returns them wrapped in a
        /// single extradoc element, or null when none were found. fullXml is rewritten to the
        /// remaining root element.
        /// </summary>
        protected string SeparateExtraDoc(ref string fullXml)
        {
            string xml = String.Empty;

            if (!String.IsNullOrEmpty(fullXml))
            {
                // Parsed once; every removal below changes this same tree, and fullXml is
                // reserialized after each one so the next TagIsValid check sees the reduced text.
                XDocument fullDoc = XDocument.Parse(fullXml);

                if (_xmlHelper.TagIsValid(fullXml, "dadosAdic"))
                {
                    // The block keeps its own tags but loses namespace declarations before being
                    // appended.
                    string dadosAdic = _xmlHelper.RemoveNamespaceFromXml(fullDoc.FindElement("dadosAdic").ToString());

                    if (dadosAdic.Length > 0)
                    {
                        xml = xml + dadosAdic;

                        fullDoc.FindElement("dadosAdic").Remove();

                        // Root.ToString() writes only the root element, so any XML declaration
                        // from the input is not kept in fullXml.
                        fullXml = fullDoc.Root.ToString();
                    }
                }

                // Blocks are appended in a fixed order: dadosAdic, boleto, documentos,
                // itensDinamicos, impressaoControlada, tempoLimite. Example: with only boleto and
                // tempoLimite present, the result is extradoc wrapping boleto then tempoLimite.
                if (_xmlHelper.TagIsValid(fullXml, "boleto"))
                {
                    string boleto = _xmlHelper.RemoveNamespaceFromXml(fullDoc.FindElement("boleto").ToString());

                    if (boleto.Length > 0)
                    {
                        xml = xml + boleto;

                        fullDoc.FindElement("boleto").Remove();

                        fullXml = fullDoc.Root.ToString();
                    }
                }

                if (_xmlHelper.TagIsValid(fullXml, "documentos"))
                {
                    string documentos = _xmlHelper.RemoveNamespaceFromXml(fullDoc.FindElement("documentos").ToString());

                    if (documentos.Length > 0)
                    {
                        xml = xml + documentos;

                        fullDoc.FindElement("documentos").Remove();

                        fullXml = fullDoc.Root.ToString();
                    }
                }

                if (_xmlHelper.TagIsValid(fullXml, "itensDinamicos"))
                {
                    string itensDinamicos = _xmlHelper.RemoveNamespaceFromXml(fullDoc.FindElement("itensDinamicos").ToString());

                    if (itensDinamicos.Length > 0)
                    {
                        xml = xml + itensDinamicos;

                        fullDoc.FindElement("itensDinamicos").Remove();

                        fullXml = fullDoc.Root.ToString();
                    }
                }

                if (_xmlHelper.TagIsValid(fullXml, "impressaoControlada"))
                {
                    string impressaoControlada = _xmlHelper.RemoveNamespaceFromXml(fullDoc.FindElement("impressaoControlada").ToString());

                    if (impressaoControlada.Length > 0)
                    {
                        xml = xml + impressaoControlada;

                        fullDoc.FindElement("impressaoControlada").Remove();

                        fullXml = fullDoc.Root.ToString();
                    }
                }

                if (_xmlHelper.TagIsValid(fullXml, "tempoLimite"))
                {
                    // Same pattern as the blocks above, applied last.
                    string tempoLimite = _xmlHelper.RemoveNamespaceFromXml(fullDoc.FindElement("tempoLimite").ToString());
                    if (tempoLimite.Length > 0)
                    {
                        xml = xml + tempoLimite;
                        fullDoc.FindElement("tempoLimite").Remove();
                        fullXml = fullDoc.Root.ToString();
                    }
                }
            }

            // An empty or null input, or one with none of the six blocks, returns null and leaves
            // fullXml unchanged.
            return String.IsNullOrEmpty(xml) ? null : "<extradoc>" + xml + "</extradoc>";
        }
    }
}

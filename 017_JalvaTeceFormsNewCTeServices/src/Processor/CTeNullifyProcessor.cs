/*
 * Handles a request to void a range of CT-e numbers. Nullify loads the request XML from the
 * process data when the processor has none and reads the number range from it. It can then check
 * the XML against a schema, and it loads or creates one log document per number in the range
 * through GetDocuments. It stops early when a single number is already authorized, duplicated or
 * in a final status. Otherwise it sends the request, reads cStat from the reply and hands off to
 * FinishProcess or FinishProcessWithError. Most database writes are queued on one transaction
 * manager and run together; cold-storage processors are queued only after that transaction has
 * run.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.CTe;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Cold;
using JalvaTec.eForms.New.Core.Business.Constants;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Model.VO.Statistics;
using JalvaTec.eForms.New.Core.Business.Impl.Cache;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Core.Business.Util;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.CTeServices.Manager.WSManager;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.Services.Util;
using JalvaTec.eForms.Services.Util;
using WSCTeManager = JalvaTec.eForms.New.CTeServices.Manager.WSManager.WSCTeManager;
using eFormsMessages = JalvaTec.eFormsMessages.Messages;

namespace JalvaTec.eForms.New.CTeServices.Processor
{
    /// <summary>
    /// Voids a range of CT-e numbers. The private fields are filled at the start of Nullify, and
    /// the private methods read them, so those methods only work after Nullify has begun.
    /// </summary>
    public class CTeNullifyProcessor : AbstractNullifyProcessor
    {
        #region Propriedades

        /// <summary>
        /// The base processor DTO cast to its CT-e type at the start of Nullify; the later steps
        /// take the process id, log document id, XML and job from it.
        /// </summary>
        private CTeProcessorDTO _cteProcessor = null;

        /// <summary>
        /// Connection settings (UF, schema version, ambient type). Nullify sets them first and
        /// TryToSend loads them again just before sending.
        /// </summary>
        private CteConnectionVO _connection = null;

        /// <summary>
        /// The parsed request XML. Nullify reads the range and Id from it, and GetDocuments reads
        /// the year element from it when building each access key.
        /// </summary>
        private XDocument _inutXml = null;

        private IXmlHelperCTe _xmlHelperCTe = null;

        private IIntegrationHelper _integrationHelper = null;

        private IRepositoryHelper _repositoryHelper = null;

        private IStatisticsHelperCTe _statisticsHelperCTe = null;

        private IProcessorHelperCTe _processorHelperCTe = null;

        #endregion

        public CTeNullifyProcessor(ProcessorDTO processorDTO)
            : base(processorDTO)
        {

        }

        /// <summary>
        /// Returns false when the range is reversed or the schema check fails, and true on every
        /// other path, including early stops and a rejected reply. A false result only means those
        /// two cases ended the process with an error.
        /// </summary>
        public override bool Nullify()
        {
            // Maps each nine-digit zero-padded number to its log document id. For example, 42 maps
            // as "000000042" to the id of that number's record. Every later per-number lookup
            // indexes this map, so it must hold the whole range before anything is sent.
            Dictionary<string, long> dicDocuments = new Dictionary<string, long>();

            // Collects database calls through AddMethod and runs them in a batch, so the final
            // status changes for the process, its log documents and its statistics are written
            // together.
            ITransactionMethodsManager transactionManager = (ITransactionMethodsManager)SpringContextManager.Instance.GetObject("TransactionMethodsManager");

            // Cold-storage processors created by FinishProcess, keyed to the process records they
            // need. They are queued only after the transaction has run.
            Dictionary<ProcessorDTO, ProcessVO> coldProcessDic = new Dictionary<ProcessorDTO, ProcessVO>();


            _cteProcessor = (CTeProcessorDTO)_processorDTO;

            _connection = _processorHelperCTe.GetConnection(_cteProcessor);

            #region Obtem o xml de inutilizacao

            // The request XML is loaded from the stored process data only when the processor has
            // none. ExtraDoc is overwritten only when the stored value is not empty.
            if (String.IsNullOrEmpty(_cteProcessor.eXml))
            {
                ProcessVO _processVO = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetById(_cteProcessor.ProcessID));
                _processVO.ProcessData = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetById(_processVO.ProcessDataId));
                _cteProcessor.eXml = _processVO.ProcessData.DocumentLegacy;

                if (!string.IsNullOrEmpty(_processVO.ProcessData.ExtraDoc))
                    _cteProcessor.ExtraDoc = _processVO.ProcessData.ExtraDoc;
            }

            #endregion

            #region Obtem os dados do xml original

            // XDocument.Parse throws on malformed XML, and Convert.ToInt32 throws if a range
            // element holds non-numeric text; neither is caught here.
            _inutXml = XDocument.Parse(_cteProcessor.eXml);

            int nCT_ini = Convert.ToInt32(_inutXml.FindElement("nCTIni").Value);
            int nCT_fim = Convert.ToInt32(_inutXml.FindElement("nCTFin").Value);
            string id = _inutXml.FindElement("infInut").FindAttribute("Id").Value;
            // first_doc and last_doc are the lower and upper ends whatever order the request
            // gives, and the count includes both ends. For example, 10 to 14 gives 5 numbers.
            int first_doc = nCT_ini <= nCT_fim ? nCT_ini : nCT_fim;
            int last_doc = nCT_ini >= nCT_fim ? nCT_ini : nCT_fim;
            int nCT_count = (last_doc - first_doc) + 1;

            #endregion


            #region Verificando o intervalor dos numeros

            // A reversed range is rejected before any log documents exist, so the messages and
            // statuses are attached to the process's own log document.
            if (nCT_ini > nCT_fim)
            {

                _log.DebugFormat(@"Processo de inutilização finalizado com erro, pois a numeração do CT-e inicial estava maior que a numeração final do CT-e final - Processo: {0}",
                    _cteProcessor.ProcessID);

                ProcessVO process = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetById(_cteProcessor.ProcessID));

                transactionManager.AddMethod(
                    () => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, process.LogDocument, MessageKindEnum.Geral, StatusMessages.Sucesso, eFormsMessages.Messages.NumeracaoInutilizacaoInicialMariorQueFinal.GetHashCode()));
                transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(process, process.LogDocument, 10, LogDocumentStatusEnum.Failed));
                transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(process, process.LogDocument, 10, LogDocumentStatusEnum.Rejected));
                transactionManager.AddMethod(() => _servicesPool.ProcessService.UpdateById(process, new[] { process.GetPropertyInfo(() => process.ProcessStatus) }));

                // The status values are set after the updates are queued. This still works because
                // the queued lambdas read process when the transaction runs, not when they are
                // queued.
                process.ProcessStatus = ProcessStatusEnum.Error;
                process.LogDocument.DocumentStatus = LogDocumentPendingStatusEnum.Finalized.GetHashCode();
                transactionManager.AddMethod(() => _servicesPool.LogDocumentService.UpdateById(process.LogDocument, new[] { process.LogDocument.GetPropertyInfo(() => process.LogDocument.DocumentStatus) }));

                _integrationHelper.CreateIntegrationProcess(
                    _cteProcessor.TorrelioJob,
                    process,
                    ProcessorEnum.INTEGRATION_ERROR,
                    transactionManager);

                // Runs everything queued so far, the integration-error process included, and then
                // ends without contacting the web service.
                transactionManager.Invoke();

                return false;
            }

            #endregion

            LogDocumentVO logDocument = null;

            // RN10 - Valida schema do documento antes do envio
            var ndJob = (TorrelioCteJobVO)_processorDTO.TorrelioJob;
            // Schema validation is on if either the job configuration or the general settings
            // enable it.
            bool jobValidateSchemasDocumentsBeforeSend = ndJob.JobConfigXmlObject.Fields.ValidateSchemasDocumentsBeforeSend || GeneralSettingsCache.GeneralSettingsConfig.XmlObject.UseValidateSchemasDocumentsBeforeSend;
            bool isCteValid = false;

            bool isConnectionCte400 = _connection.ConnectionCte400;
            // Central mode forces the schema check even when validation is off. In that case
            // GetDocuments is called here and again below; the map indexer overwrites by number,
            // so each number keeps one entry.
            if (jobValidateSchemasDocumentsBeforeSend || GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                // The schema folder and file name both carry the connection's nullify version. For
                // version V this gives the folder ...\schemas\cte\V and the file inutCTe_vV.xsd
                // under the connector folder.
                var folderLocation = $@"{RegistryConfiguration.Instance.ConnectorFolder}\schemas\cte\{_connection.CabVersionNullify}";
                var schemaPath = $"inutCTe_v{_connection.CabVersionNullify}.xsd";

                var isValid = SchemaValidationManager.GetInstance().ValidateSchema(folderLocation, _inutXml.ToString(), schemaPath);
                // A valid schema counts only when the connection is not flagged ConnectionCte400;
                // when the flag is set, the rejection branch below runs even for a valid document.
                if (isValid && !isConnectionCte400)
                {
                    isCteValid = true;
                    _log.DebugFormat("Documento {0} com schema válido", _cteProcessor.DocumentKey);
                    GetDocuments(id, first_doc, last_doc, dicDocuments, jobValidateSchemasDocumentsBeforeSend, transactionManager, logDocument, isCteValid);
                }
                else
                {
                    isCteValid = false;
                    _log.DebugFormat("Documento {0} com schema inválido", _cteProcessor.DocumentKey);
                    GetDocuments(id, first_doc, last_doc, dicDocuments, jobValidateSchemasDocumentsBeforeSend, transactionManager, logDocument, isCteValid);

                    // On rejection the log documents are still created by GetDocuments, so every
                    // number gets its rejection messages. An integration-error process and a
                    // rejected statistics item are queued and committed before returning.
                    _integrationHelper.CreateIntegrationProcess(_cteProcessor, ProcessorEnum.INTEGRATION_ERROR, transactionManager);

                    StatisticsVO statItem = _statisticsHelperCTe.CreateStatisticsItem(
                     _inutXml.ToString(), _cteProcessor.DocumentKey, StatisticsStatusEnum.Rejected,
                     StatisticsDocumentTypeEnum.Saida, _cteProcessor.TorrelioJob, _connection.AmbientType);
                    transactionManager.AddMethod(() => _servicesPool.StatisticsService.InsertOrUpdateStatisticsItem(statItem));

                    _databaseFacade.InvokeTransactionMethods(transactionManager);
                    return false;
                }
            }


            #region Obtem os documentos filhos

            _log.DebugFormat(@"Iniciando a inutlização de {0} documento(s) - processo: {1}", nCT_count, _cteProcessor.ProcessID);

            // Without schema validation, this is where the log documents are loaded or created,
            // with an informative message on each.
            if (!jobValidateSchemasDocumentsBeforeSend)
                GetDocuments(id, first_doc, last_doc, dicDocuments, jobValidateSchemasDocumentsBeforeSend, transactionManager, logDocument);

            // For a single-number range that the connector already has as authorized or
            // duplicated, or that has an EPEC duplicate, the request is not sent. The process is
            // finalized as an error and true is returned.
            if (nCT_count == 1 && (_databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.HasStatus(dicDocuments.First().Value, new[] { LogDocumentStatusEnum.Authorized, LogDocumentStatusEnum.Duplicated })) ||
                _servicesPool.LogDocumentStatusService.HasEpecDuplicated(dicDocuments.First().Value)))
            {
                // The local logDocument is never set by GetDocuments, whose parameter is a copy,
                // so this falls back to a lookup by document key with its prefix removed.
                logDocument = logDocument ?? _servicesPool.LogDocumentService.FindLogDocumentByKey(_cteProcessor.TorrelioJob.Id, _cteProcessor.DocumentKey.RemoveDocumentKeyPrefix());
                FinalizeNullifyDocumentAutorized(logDocument, transactionManager, id);
                _databaseFacade.InvokeTransactionMethods(transactionManager);
                return true;
            }

            // A single number whose own log document carries one of these statuses goes through
            // CheckDocumentStatus. Only a true result stops here; otherwise the request is still
            // sent.
            if (nCT_count == 1 && _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.HasStatus(dicDocuments.First().Value, LogDocumentStatusEnum.Authorized, LogDocumentStatusEnum.Forbidden, LogDocumentStatusEnum.Cancelled)))
            {
                var docStatus = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.FindAllLogDocumentStatusEnum(_cteProcessor.LogDocID));
                if (CheckDocumentStatus(docStatus))
                {
                    return true;
                }
            }

            #endregion

            // TryToSend never throws for a send failure. It returns error XML built by the helper
            // instead, so the cStat parse below always has a reply to read.
            string retXml = TryToSend(_cteProcessor.eXml, first_doc, last_doc, dicDocuments);

            int cStat = Convert.ToInt32(XDocument.Parse(retXml).FindElement("cStat").Value);

            _log.DebugFormat(@"Processo de inutilização {0} - WS de inutlização retornou cStat {1} - {2}", _cteProcessor.ProcessID,
                cStat, MessageFactory.CTe.GetMessage(cStat));

            bool isSuccessNullify = false;

            // A 682 reply that the helper confirms as already voided is rewritten to a normal
            // reply and treated as 102, so it takes the success path.
            if (cStat.IsEqualsAny(new[] { 682 }) &&
                HelperXml.ValidateAlreadyNullifyDocument(retXml))
            {
                _log.DebugFormat(@"Ajustando retorno para documento com Cstat 682");
                retXml = HelperXml.FixXmlReturnNullify(retXml, _cteProcessor.DocumentKey, nCT_ini, nCT_fim);

                cStat = 102;
                isSuccessNullify = true;
                _log.DebugFormat(@"Retorno ajustado: " + retXml);
            }

            // && binds tighter than ||, so success means cStat 102, or cStat 682 together with the
            // confirmed flag; any other code goes to the error path.
            if (cStat.IsEqualsAny(new[] { 102 }) || cStat.Equals(682) && isSuccessNullify)
                FinishProcess(cStat, first_doc, last_doc, retXml, id, dicDocuments, transactionManager, coldProcessDic);
            else
                FinishProcessWithError(first_doc, last_doc, retXml, cStat, dicDocuments, transactionManager);

            // Runs at once, outside the transaction, on the processor's own log document.
            RemoveProcessAutoReprocess(_cteProcessor.ProcessID, cStat, _cteProcessor.LogDocID);

            // Commits what FinishProcess or FinishProcessWithError queued. The cold loop must come
            // after this so that the queued Create calls for the cold process records have run.
            _databaseFacade.InvokeTransactionMethods(transactionManager);

            foreach (var processor in coldProcessDic.Keys)
            {
                // Each cold processor DTO gets the id and data id of the process record created
                // for it before being resolved by the processor name for that process kind and
                // queued.
                processor.ProcessID = coldProcessDic[processor].Id;
                processor.ProcessDataID = coldProcessDic[processor].ProcessData.Id;

                IProcessor processorCold = (IProcessor)SpringContextManager.Instance.GetObject(
                       SpringObjectsConstants.GetProcessorNameByType(coldProcessDic[processor].Kind, _processorDTO.TorrelioJob)
                      , new object[] { processor });

                _processorDTO.QueueManager.ColdQueue.Enqueue(processorCold);
            }

            // Writes the files queued with AddFile. Only FinishProcess adds one, the reply XML.
            _repositoryHelper.WriteFiles();

            return true;
        }


        #region Recupera os documentos que serão utilizados na inutilizacao

        /// <summary>
        /// For each number from firstDoc to lastDoc, builds the 44-digit access key, finds the log
        /// document for it or creates one as SendPending, and stores its id in dicDocuments. With
        /// isValidateSchema, it also records the schema outcome: a valid document gets one message,
        /// while an invalid one is rejected, finalized and its process set to Error, with the
        /// transaction run inside the loop. Without validation it adds an informative message to
        /// each record. Reassigning logDocument has no effect outside this method.
        /// </summary>
        private void GetDocuments(string id, int firstDoc, int lastDoc, IDictionary<string, long> dicDocuments, bool isValidateSchema, ITransactionMethodsManager transactionManager, LogDocumentVO logDocument, bool isDocumentValid = false)
        {
            for (int cont = firstDoc; cont <= lastDoc; cont++)
            {
                // The number becomes nine zero-padded digits. For example, 123 becomes
                // "000000123", which is both the map key and part of the access key.
                string docNumber = Convert.ToString(cont).PadLeft(9, '0');

                // The key is built from the two-digit UF, the request's year element, fixed
                // literals, slices of the request Id at offsets 4, 18 and 20, the padded number,
                // and the number without its first digit. The Id must be at least 23 characters
                // long or Substring throws. For 123, the final piece is "00000123".
                string docKey = _connection.Uf.ToString().PadLeft(2, '0')
                                 + _inutXml.FindElement("ano").Value
                                 + "01"
                                 + id.Substring(4, 14)
                                 + id.Substring(18, 2)
                                 + id.Substring(20, 3)
                                 + docNumber
                                 + "1"
                                 + docNumber.Substring(1);

                // The check digit is computed over the 43 characters built so far and appended to
                // give the full key.
                docKey += JalvaTec.eForms.DataServices.Extensions.Helper.DataServiceHelper.CheckVerifierDigit(docKey);

                // Cleared on each pass so that a record found for an earlier number is never
                // reused when this number's split fails or its lookup finds nothing.
                logDocument = null;

                string docNrSerie, docNrUF, docNrAAMM, docNrCNPJCPF;

                string docNrYear, docNrMonth, docNrModel, docNrNumber, docNrTpEmis, docNrCode, docNrDV;
                // The lookup by key runs only when the key splits into its parts. If it does not
                // split, or nothing is found, a new record is inserted below.
                bool docNrSplit = _xmlHelperCTe.SplitAccessKey(
                            docKey, out docNrUF, out docNrYear, out docNrMonth, out docNrCNPJCPF, out docNrModel, out docNrSerie, out docNrNumber, out docNrTpEmis, out docNrCode, out docNrDV);
                docNrAAMM = docNrYear + docNrMonth;
                if (docNrSplit)
                {
                    logDocument = _databaseFacade.InvokeSingleMethod(
                        () => _servicesPool.LogDocumentService.FindLogDocumentByDocumentNumber(
                                _cteProcessor.TorrelioJob.Id,
                                docKey));
                }

                if (logDocument == null)
                {
                    logDocument = _databaseFacade.InvokeSingleMethod(
                        () => _servicesPool.LogDocumentService.InsertLogDocument(
                                docKey,
                                docNumber,
                                _cteProcessor.TorrelioJob,
                                DateTime.Now,
                                LogDocumentPendingStatusEnum.SendPending));
                }

                // The indexer overwrites an existing entry, so calling this method again for the
                // same range keeps one id per number.
                dicDocuments[docNumber] = logDocument.Id;

                if (isValidateSchema)
                {
                    // The record is loaded again through the map entry just set, so the messages
                    // attach to the stored row.
                    var logdoc = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.LoadById(dicDocuments[cont.ToString().PadLeft(9, '0')]));
                    var process = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetById(_cteProcessor.ProcessID));

                    if (isDocumentValid)
                    {
                        _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logdoc, MessageKindEnum.Geral, StatusMessages.Erro, eFormsMessages.Messages.ValidacaoSchemaRealizado.GetHashCode()));
                    }
                    else
                    {
                        _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logdoc, MessageKindEnum.Geral, StatusMessages.Sucesso, eFormsMessages.Messages.ValidacaoSchemaRealizado.GetHashCode()));
                        _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logdoc, MessageKindEnum.CTe, StatusMessages.Sucesso, 215));
                        _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(process, logdoc, 215, LogDocumentStatusEnum.Rejected));

                        logDocument.DocumentStatus = LogDocumentPendingStatusEnum.Finalized.GetHashCode();
                        transactionManager.AddMethod(() => _servicesPool.LogDocumentService.UpdateById(logdoc, new[] { logDocument.GetPropertyInfo(() => logDocument.DocumentStatus) }));

                        process.ProcessStatus = ProcessStatusEnum.Error;
                        transactionManager.AddMethod(() => _servicesPool.ProcessService.UpdateById(process, new[] { process.GetPropertyInfo(() => process.ProcessStatus) }));

                        // With validation on and an invalid schema, the shared transaction manager
                        // is run on each pass, so the status updates queued for each number are
                        // committed inside the loop.
                        _databaseFacade.InvokeTransactionMethods(transactionManager);
                    }
                }

                // Without schema validation, each number gets an informative message, with the
                // process loaded by the DTO's process id.
                if (!isValidateSchema)
                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(
                        _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.LoadById(_processorDTO.ProcessID)),
                        logDocument, MessageKindEnum.Geral, StatusMessages.Informativo, eFormsMessages.Messages.EntryDocumentoComSchemaInvalido.GetHashCode()));
            };
        }

        /// <summary>
        /// Queues everything for the case where the single number is already authorized or
        /// duplicated: a message and a rejected status on its log document, Finalized status,
        /// process Error and an integration-error process. The statistics item is built from a
        /// generated reply XML that carries the DocumentoAutorizado code and text, because no reply
        /// exists. The processor's own log document is finally set back to SendPending.
        /// </summary>
        private void FinalizeNullifyDocumentAutorized(LogDocumentVO logDocument, ITransactionMethodsManager transactionManager, string id)
        {
            _log.DebugFormat("Processo de inutilização - A inutilização não será enviada à SEFAZ pois o documento {0} se encontra autorizado ou duplicado na base do connector", logDocument.DocumentKey);

            _log.DebugFormat(@"Processo de inutilização - processo: {0} finalizado com erro", _cteProcessor.ProcessID);

            ProcessVO process = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetById(_cteProcessor.ProcessID));

            transactionManager.AddMethod(
                () => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral, StatusMessages.Sucesso, eFormsMessages.Messages.DocumentoAutorizado.GetHashCode()));
            transactionManager.AddMethod(
                () => _servicesPool.LogDocumentStatusService.InsertLogStatus(process, logDocument, eFormsMessages.Messages.DocumentoAutorizado.GetHashCode(), LogDocumentStatusEnum.Rejected));

            // The status is set on the object before the update runs, and the queued update writes
            // only the DocumentStatus property.
            logDocument.DocumentStatus = LogDocumentPendingStatusEnum.Finalized.GetHashCode();
            transactionManager.AddMethod(() => _servicesPool.LogDocumentService.UpdateById(logDocument, new[] { logDocument.GetPropertyInfo(() => logDocument.DocumentStatus) }));

            process.ProcessStatus = ProcessStatusEnum.Error;
            transactionManager.AddMethod(() => _servicesPool.ProcessService.UpdateById(process, new[] { process.GetPropertyInfo(() => process.ProcessStatus) }));

            _integrationHelper.CreateIntegrationProcess(
                _cteProcessor.TorrelioJob,
                process,
               ProcessorEnum.INTEGRATION_ERROR,
                transactionManager);

            string retXml = _xmlHelperCTe.GetFakeCTeInutXml(id, _connection.CabVersionNullify, _connection.AmbientType.GetHashCode(), eFormsMessages.Messages.DocumentoAutorizado.GetHashCode(), MessageFactory.CTe200.GetMessage(eFormsMessages.Messages.DocumentoAutorizado.GetHashCode()), false);

            StatisticsVO statItem = _statisticsHelperCTe.CreateStatisticsItem(
                        retXml, _cteProcessor.DocumentKey, StatisticsStatusEnum.Rejected,
                        StatisticsDocumentTypeEnum.Saida, _cteProcessor.TorrelioJob, _connection.AmbientType);

            transactionManager.AddMethod(() => _servicesPool.StatisticsService.InsertOrUpdateStatisticsItem(statItem));

            transactionManager.AddMethod(() => _servicesPool.LogDocumentService.SetDocumentStatus(_cteProcessor.LogDocID, LogDocumentPendingStatusEnum.SendPending));
        }

        #endregion


        #region Envia a solicitacao de inutilização

        /// <summary>
        /// Sends the inutCTe node of the request to the web service and returns the reply XML. On
        /// any exception it logs the error and, unless this is a reprocess run, adds a send-error
        /// message to each number at once. It then returns the error XML built from code 999, so
        /// the caller always gets a parseable reply.
        /// </summary>
        private string TryToSend(string xmlInut, int nCT_ini, int nCT_fim, IDictionary<string, long> dicDocuments)
        {
            string retXml = string.Empty;
            string message = string.Empty;

            // The connection is loaded again from the base DTO just before sending, replacing the
            // one set at the start of Nullify.
            _connection = _processorHelperCTe.GetConnection(_processorDTO);

            try
            {
                // The service client is created with the job's certificate and is disposed when
                // the call returns.
                using (var service = WSCTeManager.GetInutilizacao(_connection, ((TorrelioCteJobVO)_cteProcessor.TorrelioJob).CertficateName))
                    retXml = service.cteInutilizacaoCT(_xmlHelperCTe.GetXmlNode(xmlInut, "inutCTe")).OuterXml;

            }
            catch (Exception ex)
            {
                _log.ErrorFormat(@"Erro solicitando inutilização - processo: {0} - Detalhes: {1}", _cteProcessor.ProcessID, ex.FormatExceptionMsg());

                if (!_processorDTO.Reprocess)
                {
                    for (int cont = nCT_ini; cont <= nCT_fim; cont++)
                    {
                        var proc = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.LoadById(_cteProcessor.ProcessID));
                        // Every number from nCT_ini to nCT_fim must already be in dicDocuments, or
                        // this indexer throws KeyNotFoundException inside the catch block.
                        var logdoc = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.LoadById(dicDocuments[cont.ToString().PadLeft(9, '0')]));
                        _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(proc, logdoc, MessageKindEnum.Geral, StatusMessages.Sucesso, eFormsMessages.Messages.ERRO_AO_ENVIAR_DOCUMENTO_PARA_SEFAZ.GetHashCode()));
                    }
                }

                retXml = _xmlHelperCTe.GetNullifyXmlERP(xmlInut, 999, DocumentKindEnum.CTe, _connection.CabVersionNullify, _connection.AmbientType.ToString());
            }

            return retXml;
        }

        #endregion


        #region Verifica o status do documento

        /// <summary>
        /// Returns true and takes over the process when the status list contains Cancelled,
        /// Forbidden, Nullify or Substitute, checked in that order. Only the first match logs. For
        /// example, a list with both Forbidden and Cancelled logs the cancelled message. An empty
        /// list, or one without these statuses, returns false and changes nothing.
        /// </summary>
        private bool CheckDocumentStatus(List<LogDocumentStatusEnum> documentStatus)
        {
            bool blnStop = false;
            #region status

            if (documentStatus.Contains(LogDocumentStatusEnum.Cancelled))
            {
                _log.DebugFormat("O documento {0} já está cancelado na base do Connector", _cteProcessor.DocumentKey);
                blnStop = true;
            }
            else if (documentStatus.Contains(LogDocumentStatusEnum.Forbidden))
            {
                _log.DebugFormat("O documento {0} já está denegado na base do Connector", _cteProcessor.DocumentKey);
                blnStop = true;
            }
            else if (documentStatus.Contains(LogDocumentStatusEnum.Nullify))
            {
                _log.DebugFormat("O documento {0} já está inutilizado na base do Connector", _cteProcessor.DocumentKey);
                blnStop = true;
            }
            else if (documentStatus.Contains(LogDocumentStatusEnum.Nullify))
            {
                _log.DebugFormat("O documento {0} já está anulado, não pode ser cancelado. O processo de cancelamento será abortado", _cteProcessor.DocumentKey);
                blnStop = true;
            }
            else if (documentStatus.Contains(LogDocumentStatusEnum.Substitute))
            {
                _log.DebugFormat("O documento {0} já está substituido, não pode ser cancelado. O processo de cancelamento será abortado", _cteProcessor.DocumentKey);
                blnStop = true;
            }
            #endregion

            // Uses its own transaction manager, separate from the one in Nullify, and commits it
            // before returning true.
            if (blnStop)
            {
                ITransactionMethodsManager transactionManager = (ITransactionMethodsManager)SpringContextManager.Instance.GetObject("TransactionMethodsManager");

                var process = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.LoadById(_cteProcessor.ProcessID));
                var logDocument = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.LoadById(_cteProcessor.LogDocID));

                transactionManager.AddMethod(
                    () => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral, StatusMessages.Sucesso,
                        eFormsMessages.Messages.ErroDocumentoInutilizado.GetHashCode()));

                // When the job is set to treat resent documents as a final integration, the log
                // document is finalized, the process is set to Error and a consult process is
                // created. Otherwise the log document goes back to SendPending and an
                // authorization-send integration process is queued.
                if (((TorrelioJobVO)(_cteProcessor.TorrelioJob as TorrelioEletronicJobVO)).JobConfigXmlObject.Fields.HandleResentDocumentAsStatusFinalIntegration)
                {
                    logDocument.DocumentStatus = LogDocumentPendingStatusEnum.Finalized.GetHashCode();
                    process.ProcessStatus = ProcessStatusEnum.Error;
                    transactionManager.AddMethod(() => _servicesPool.LogDocumentService.UpdateById(logDocument, new[] { logDocument.GetPropertyInfo(() => logDocument.DocumentStatus) }));
                    transactionManager.AddMethod(() => _servicesPool.ProcessService.UpdateById(process, new[] { process.GetPropertyInfo(() => process.ProcessStatus) }));
                    var processorHelper = (IProcessorHelperCTe)SpringContextManager.Instance.GetObject("ProcessorHelperCTe");
                    // CreateConsultProcess is not given the transaction manager, so it runs apart
                    // from the updates queued here.
                    processorHelper.CreateConsultProcess(_cteProcessor, process, ProcessorEnum.CONNECTOR_CONSULTA, "1");
                    _log.DebugFormat("Processo de consulta na base de processamento criado com sucesso para o documento {0}", _cteProcessor.DocumentKey);
                }
                else
                {
                    transactionManager.AddMethod(
                        () => _servicesPool.LogDocumentService.SetDocumentStatus(_cteProcessor.LogDocID, LogDocumentPendingStatusEnum.SendPending));
                    transactionManager.AddMethod(
                        () => _servicesPool.ProcessService.SetProcessStatus(_cteProcessor.ProcessID, ProcessStatusEnum.Error));
                    _integrationHelper.CreateIntegrationProcess(_cteProcessor, ProcessorEnum.INTEGRATION_PROCESS_TYPE_SEND_AUTHORIZATION, transactionManager);
                }

                _databaseFacade.InvokeTransactionMethods(transactionManager);
                return true;
            }
            else
                return blnStop;
        }
        #endregion


        #region Finaliza o processo com sucesso

        /// <summary>
        /// Runs after the web service confirms the void. It saves the reply as a file, marks every
        /// number in the range with a Nullify status and Finalized, and sets the process to
        /// Processed with the completed reply XML. It then queues cold-storage processes where an
        /// output stores voided documents, or else allows the log documents to be deleted.
        /// Statistics and a CONNECTOR_INUTILIZACAO integration process are queued last. The
        /// per-number writes run at once, in parallel, not through the transaction.
        /// </summary>
        private void FinishProcess(int cStat, int nCT_ini, int nCT_fim, string xmlReturned, string id,
                IDictionary<string, long> dicDocuments, ITransactionMethodsManager transactionManager,
                Dictionary<ProcessorDTO, ProcessVO> coldProcessDic)
        {
            // Stays true only if no cold output on the job stores voided documents. While it is
            // true, the log documents are marked deletable below.
            bool isAllColdNableToSend = true;

            _log.DebugFormat(@"Processo de inutilização - processo: {0} finalizado com sucesso", _cteProcessor.ProcessID);


            var proc = XDocument.Parse(_cteProcessor.eXml);
            string idInut = proc.FindElement("infInut").FindAttribute("Id").ValueOrDefault();
            // The file name is the request Id followed by "-inu.xml"; the file is attached to the
            // log document of the first number in the range.
            string filename = idInut + "-inu.xml";

            _repositoryHelper.AddFile(xmlReturned, filename, _cteProcessor.TorrelioJob.Id, null, dicDocuments[nCT_ini.ToString().PadLeft(9, '0')]);

            ProcessVO process = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetById(_processorDTO.ProcessID));
            process.ProcessData = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetById(process.ProcessDataId));

            // A thread-safe collection, because Parallel.For adds to it from several threads. The
            // order of the records in it does not follow the number order.
            BlockingCollection<LogDocumentVO> logDocumentList = new BlockingCollection<LogDocumentVO>();

            #region Seta o log document e cria a mensagem de log de sucesso

            // The upper bound of Parallel.For is exclusive, so nCT_fim + 1 is needed to include
            // the last number. For example, 10 to 14 runs for 10 through 14.
            Parallel.For(nCT_ini, nCT_fim + 1, cont =>
            {
                LogDocumentVO logDocument = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.GetById(dicDocuments[cont.ToString().PadLeft(9, '0')]));

                logDocumentList.Add(logDocument);
            });

            Parallel.ForEach(logDocumentList, logDocument =>
            {
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.CTe, StatusMessages.Erro, cStat));
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(process, logDocument, cStat, LogDocumentStatusEnum.Nullify));

                logDocument.DocumentStatus = LogDocumentPendingStatusEnum.Finalized.GetHashCode();

                // These updates run at once on each record, not through the transaction manager.
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.UpdateById(logDocument, new[] { logDocument.GetPropertyInfo(() => logDocument.DocumentStatus) }));
            });

            #endregion

            // The reply is completed with the request Id and nullify version before it is stored
            // as RetXml and passed to the statistics helper.
            xmlReturned = _xmlHelperCTe.GetCompleteXmlInutCTe(xmlReturned, id, _connection.CabVersionNullify, true);
            process.ProcessStatus = ProcessStatusEnum.Processed;
            process.ProcessData.RetXml = xmlReturned;

            #region Atualiza o status do processo e adiciona na lista de métodos

            transactionManager.AddMethod(() => _servicesPool.ProcessService.UpdateById(process, new[] { process.GetPropertyInfo(() => process.ProcessStatus) }));
            // Process data is written at once with only CompressedRetXml, while the process status
            // update waits for the transaction.
            _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.UpdateById(process.ProcessData, new[] { process.ProcessData.GetPropertyInfo(() => process.ProcessData.CompressedRetXml) }));
            #endregion

            // Only a link group with children is checked for cold outputs.
            if (_processorDTO.TorrelioJob.TorrelioLinkComponent is TorrelioLinkGroupVO &&
                ((TorrelioLinkGroupVO)_processorDTO.TorrelioJob.TorrelioLinkComponent).Children.Count > 0)
            {
                // Children are visited in ConnectionType order; only Cold outputs are acted on.
                foreach (var connection in ((TorrelioLinkGroupVO)_processorDTO.TorrelioJob.TorrelioLinkComponent).Children.OrderBy(x => x.OutputConnection.ConnectionType))
                {

                    if (connection.OutputConnection.ConnectionType == OutputConnectionType.Cold)
                    {
                        // Each Cold output that stores voided documents gets its own cold
                        // processor DTO and a queued Create for its process record. Nullify fills
                        // in their ids after the commit and queues them.
                        if (((ColdConnectionVO)connection.OutputConnection).StoreNullifyDocs)
                        {
                            ColdProcessorDTO coldProcessor = (ColdProcessorDTO)_processorHelper.GetNullifyColdProcessorDTO(_processorDTO, connection.OutputConnection);

                            ProcessVO coldProcessVO = _processorHelper.GetProcessVO(connection.OutputConnection, ProcessorEnum.CTeColdSendEventNullify, _processorDTO);

                            transactionManager.AddMethod(() => _servicesPool.ProcessService.Create(coldProcessVO));

                            // Keyed by processor DTO, so each cold output adds its own entry.
                            coldProcessDic[coldProcessor] = coldProcessVO;

                            isAllColdNableToSend = false;
                        }
                    }
                }

            }

            // AllowDelete is set on each record and queued as an update of that property only.
            if (isAllColdNableToSend) logDocumentList.ForEach(logDocument =>
            {

                logDocument.AllowDelete = true;
                transactionManager.AddMethod(() => _servicesPool.LogDocumentService.UpdateById(logDocument, new[] { logDocument.GetPropertyInfo(() => logDocument.AllowDelete) }));
            });

            // The statistics items come from the completed reply XML, the job and the ambient
            // type.
            List<StatisticsVO> statisticList = _statisticsHelperCTe.CreateNullifyStatisticsItems(xmlReturned, _cteProcessor.TorrelioJob.Id, _connection.AmbientType);

            transactionManager.AddMethod(() => _servicesPool.StatisticsService.InsertNullifyStatisticsItems(statisticList));
            _integrationHelper.CreateIntegrationProcess(_cteProcessor, ProcessorEnum.CONNECTOR_INUTILIZACAO, transactionManager);

        }
        #endregion


        #region Finaliza o processo com erro

        /// <summary>
        /// Runs when the web service rejects the void. For each number it queues a message carrying
        /// cStat and its dynamic description, a Rejected status and Finalized. It then queues
        /// process Error, an integration-error process and a rejected statistics item. Last, it
        /// checks whether the rejection qualifies for automatic reprocessing.
        /// </summary>
        private void FinishProcessWithError(int nCT_ini, int nCT_fim, string xmlReturned, int cStat, IDictionary<string, long> dicDocuments, ITransactionMethodsManager transactionManager)
        {
            // The message text is built from cStat and the reply, so it may carry details specific
            // to that reply.
            string msgDescription = _xmlHelperCTe.GetDynamicMessage(cStat, "", xmlReturned);
            _log.DebugFormat(@"Processo de inutilização - processo: {0} finalizado com erro", _cteProcessor.ProcessID);

            ProcessVO process = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetById(_cteProcessor.ProcessID));

            for (int cont = nCT_ini; cont <= nCT_fim; cont++)
            {
                var logDocument = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.GetById(dicDocuments[cont.ToString().PadLeft(9, '0')]));
                transactionManager.AddMethod(
                    () => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.CTe, StatusMessages.Sucesso, cStat, msgDescription));
                transactionManager.AddMethod(
                    () => _servicesPool.LogDocumentStatusService.InsertLogStatus(process, logDocument, cStat, LogDocumentStatusEnum.Rejected));

                logDocument.DocumentStatus = LogDocumentPendingStatusEnum.Finalized.GetHashCode();
                transactionManager.AddMethod(() => _servicesPool.LogDocumentService.UpdateById(logDocument, new[] { logDocument.GetPropertyInfo(() => logDocument.DocumentStatus) }));
            }

            // Set after the loop, but the queued update reads the object when the transaction
            // runs.
            process.ProcessStatus = ProcessStatusEnum.Error;
            transactionManager.AddMethod(() => _servicesPool.ProcessService.UpdateById(process, new[] { process.GetPropertyInfo(() => process.ProcessStatus) }));

            _integrationHelper.CreateIntegrationProcess(
                   _cteProcessor.TorrelioJob,
                   process,
                   ProcessorEnum.INTEGRATION_ERROR,
                   transactionManager);

            StatisticsVO statItem = _statisticsHelperCTe.CreateStatisticsItem(
                        xmlReturned, _cteProcessor.DocumentKey, StatisticsStatusEnum.Rejected,
                        StatisticsDocumentTypeEnum.Saida, _cteProcessor.TorrelioJob, _connection.AmbientType);

            transactionManager.AddMethod(() => _servicesPool.StatisticsService.InsertOrUpdateStatisticsItem(statItem));

            // Called before the caller commits, with the log document taken from the loaded
            // process.
            _processorHelperCTe.VerifyProcessForAutoReprocess(cStat, _log, process, process.LogDocument);
        }
        #endregion

        /// <summary>
        /// Does nothing unless automatic reprocessing of rejected documents is on. When it is on,
        /// the auto-reprocess statuses are cleared if cStat is not in the configured
        /// comma-separated list. For example, with the list "10,20", cStat 20 keeps them and cStat
        /// 30 clears them. Entries are compared as exact strings, so "10, 20" would not match 20
        /// because of the space. processId is not used.
        /// </summary>
        private void RemoveProcessAutoReprocess(long processId, int cStat, long logDocId)
        {
            var config = GeneralSettings.Instance.AutomaticReprocessingConfig;

            if (config == null || !config.AutReprocessRejectedDoc)
                return;

            string[] outputCStatReject = config.OutputCStatReject.Split(',');
            if (!outputCStatReject.Contains(Convert.ToString(cStat)))
            {
                RemoveAllStatusAutoReprocess(logDocId);
            }
        }

        /// <summary>
        /// Removes only the first auto-reprocess status found, in the order maximum quantity,
        /// waiting, reprocessing. If a record has both the maximum-quantity and the waiting status,
        /// only the first is removed in this call. These calls run at once, outside any
        /// transaction.
        /// </summary>
        private void RemoveAllStatusAutoReprocess(long logDocId)
        {
            if (_servicesPool.LogDocumentStatusService.HasStatus(logDocId, new[]
            {
                LogDocumentStatusEnum.CTE_AUTO_REPROCESS_MAXIMUM_QUANTITY
            }))
            {
                _log.DebugFormat("Removendo todos os status {0} para o logDocId {1}", LogDocumentStatusEnum.CTE_AUTO_REPROCESS_MAXIMUM_QUANTITY, logDocId);
                _servicesPool.LogDocumentStatusService.RemoveByLogDocIdAndStatus(logDocId, new[]
                {
                    LogDocumentStatusEnum.CTE_AUTO_REPROCESS_MAXIMUM_QUANTITY
                });
            }
            else if (_servicesPool.LogDocumentStatusService.HasStatus(logDocId, new[]
            {
                LogDocumentStatusEnum.CTE_WAITING_AUTO_REPROCESS
            }))
            {
                _log.DebugFormat("Removendo todos os status {0} para o logDocId {1}", LogDocumentStatusEnum.CTE_WAITING_AUTO_REPROCESS, logDocId);
                _servicesPool.LogDocumentStatusService.RemoveByLogDocIdAndStatus(logDocId, new[]
                {
                    LogDocumentStatusEnum.CTE_WAITING_AUTO_REPROCESS
                });
            }
            else if (_servicesPool.LogDocumentStatusService.HasStatus(logDocId, new[]
            {
                LogDocumentStatusEnum.CTE_IS_REPROCESSING
            }))
            {
                _log.DebugFormat("Removendo todos os status {0} para o logDocId {1}", LogDocumentStatusEnum.CTE_IS_REPROCESSING, logDocId);
                _servicesPool.LogDocumentStatusService.RemoveByLogDocIdAndStatus(logDocId, new[]
                {
                    LogDocumentStatusEnum.CTE_IS_REPROCESSING
                });
            }
        }
    }
}

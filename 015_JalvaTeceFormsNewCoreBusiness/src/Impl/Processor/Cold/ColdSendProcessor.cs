/*
 * Sends one queued document to a cold store. Process runs the work only when at least a minute has
 * passed since LastExecution, and otherwise puts the processor back on the cold queue.
 * InsertDocument builds a process record from the DTO, completes the document XML, checks it, and
 * then takes one of two paths. It either writes a file through the cold helper when the configured
 * web service is local and a cold instance exists, or it starts an asynchronous web-service call
 * whose result is handled in InsertDocumentCompleted. Status updates and log messages are queued
 * on a transaction manager and committed together. _process and _logDocument are set at the start
 * of InsertDocument and read afterwards by the callback, Enqueue, ProcessError and Recovery.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using log4net;
using JalvaTec.Util.Log;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.DataServices.XmlData;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Cold;
using JalvaTec.eForms.New.Core.Business.Impl.Cache;
using JalvaTec.eForms.New.Core.Business.Impl.Cache.OutDocuments;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Core.Business.Model.VO.Executor;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Logo;
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Util;
using JalvaTec.eForms.New.Core.Business.WSColdWebService;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.Mappings.NHibernate;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eForms.Services.Util;
using NHibernate;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using StatusMessages = JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages;
using MessageType = JalvaTec.eForms.New.Core.Business.Model.Enum.MessageType;

namespace JalvaTec.eForms.New.Core.Business.Impl.Processor.Cold
{
#region Usings

#endregion
/// <summary>
/// Classe de processamento para envio cold (arquivo/banco de dados).
/// </summary>
    public class ColdSendProcessor : AbstractProcessor, IColdSendProcessor
    {
        #region Constantes / Properties / Campos

        /// <summary>
        /// Connection cold do job.
        /// </summary>
        private ColdConnectionVO _coldConnection;

        /// <summary>
        /// DTO do processador.
        /// </summary>
        private ColdProcessorDTO _coldProcessorDTO;

        /// <summary>
        /// ColdHelper
        /// </summary>
        private IColdHelper _coldHelper = null;

        /// <summary>
        /// Logger for the cold category; full payloads go to a separate details logger in
        /// LogColdDetails.
        /// </summary>
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.ColdLog);

    /// <summary>
    /// Detached process record rebuilt by FillProcessVO on every InsertDocument run; later status
    /// updates and message inserts use it, so they rely on InsertDocument having set it first.
    /// </summary>
    private ProcessVO _process;

        /// <summary>
        /// Holds only the Id taken from LogDocID; it is the key for message and status inserts and
        /// for the AllowDelete update on success.
        /// </summary>
        private LogDocumentVO _logDocument;
        
        #endregion

        #region Construtores

        /// <summary>
        /// Construtor default.
        /// </summary>
        /// <param name="processor">
        /// ProcessorDTO.
        /// </param>
        public ColdSendProcessor(ProcessorDTO processor) : base(processor)
        {
            // Both casts throw InvalidCastException if the processor is not a ColdProcessorDTO or
            // its output connection is not a ColdConnectionVO.
            _coldProcessorDTO = (ColdProcessorDTO)processor;
            _coldConnection = (ColdConnectionVO)processor.OutputConnection;
        }

        #endregion

        #region Métodos públicos

        /// <summary>
        /// Inicializa o processamento cold.
        /// </summary>
        public override void Process()
        {
            try
            {
                // Example: LastExecution 10:00:30 and now 10:01:10 gives 0.67 minutes, so the
                // processor is requeued instead of processed.
                var timeSpan = System.DateTime.Now.Subtract(_coldProcessorDTO.LastExecution);
                if (timeSpan.TotalMinutes >= 1)
                {
                    // The time is stamped before the insert, so a retry queued during this run
                    // waits another full minute before it is processed again.
                    _coldProcessorDTO.LastExecution = System.DateTime.Now;
                    InsertDocument();
                }
                else
                {
                    // Pauses 10 ms before appending the processor to the end of the cold queue,
                    // which slows repeated passes over items that are not yet due.
                    Thread.Sleep(10);
                    _coldProcessorDTO.QueueManager.ColdQueue.Enqueue(this);
                }
            }
            catch (DatabaseException ex)
            {
                // A database failure is stored on ProcessorData, and the processor goes to the top
                // of the queue so it is retried first; Process does not catch any other exception
                // type.
                ProcessorData.DBException = ex;
                ProcessorData.QueueManager.ColdQueue.EnqueueOnTop(this);
            }
        }
        #endregion

        #region Métodos privados
        /// <summary>
        /// Runs one send attempt: it prepares the XML payloads, writes an error and returns if the
        /// check fails, and then creates a file or calls the web service.
        /// </summary>
        private void InsertDocument()
        {
            _log.DebugFormat("Iniciando processo de inserção Cold  no processo: {0}", _coldProcessorDTO.ProcessID);

            // Must come first, because the steps below read _process.ProcessData and pass _process
            // to every message insert.
            FillProcessVO();

            _logDocument = new LogDocumentVO()
            {
                Id = _coldProcessorDTO.LogDocID
            };

            var xmlHelperCTe = (IXmlHelperCTe)SpringContextManager.Instance.GetObject("XmlHelperCTe");
            var coldWebService = CreateColdWebService();

            // Fills in eXml when it is empty. FillProcessVO copied DocumentsXml, eAutXml and
            // ExtraDoc into ProcessData, so eXml becomes DocumentsXml. The other two fields are
            // copied back only when they are non-empty.
            if (String.IsNullOrEmpty(_coldProcessorDTO.eXml))
            {
                _coldProcessorDTO.eXml = _process.ProcessData.DocumentLegacy;
                if (!String.IsNullOrEmpty(_process.ProcessData.RetXml))
                    _coldProcessorDTO.eAutXml = _process.ProcessData.RetXml;
                if (!String.IsNullOrEmpty(_process.ProcessData.ExtraDoc))
                    _coldProcessorDTO.ExtraDoc = _process.ProcessData.ExtraDoc;
            }

            var xmlDataAdic = _coldProcessorDTO.AddDataXml;

            long logoId;
            // TryParse leaves logoId at 0 when LogoId is null or not numeric, so the logo step is
            // skipped.
            long.TryParse(_coldProcessorDTO.TorrelioJob.JobConfigXmlObject.Fields.LogoId, out logoId);

            if (logoId > 0)
            {
                var logo = _databaseFacade.InvokeSingleMethod<LogoVO>(() => _servicesPool.LogoService.GetById(logoId));
                if (string.IsNullOrWhiteSpace(xmlDataAdic))
                {
                    // Example: a logo named L1 with no additional data gives
                    // "<dadosAdic><dadosAdicLogo>L1</dadosAdicLogo></dadosAdic>".
                    xmlDataAdic = "<dadosAdic><dadosAdicLogo>" + logo.Name + "</dadosAdicLogo></dadosAdic>";
                }
                else
                {
                    // The logo element is inserted before each closing dadosAdic tag. If there is
                    // no such tag, the additional data stays unchanged.
                    xmlDataAdic = xmlDataAdic.Replace("</dadosAdic>", "<dadosAdicLogo>" + logo.Name + "</dadosAdicLogo></dadosAdic>");
                }
            }

            // A DOCUMENTO_EVENTO_ID tag in the document XML marks the initial message as an event
            // message; otherwise it is general.
            var msgType = _coldProcessorDTO.DocumentsXml.Contains("<DOCUMENTO_EVENTO_ID>") ? MessageType.Evento : MessageType.Geral;
            // Retries have Reprocess set, so the "sending" message is written only on the first
            // attempt.
            if (!_coldProcessorDTO.Reprocess)
                _databaseFacade.InvokeSingleMethod(()=> _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument,
                          MessageKindEnum.Geral, StatusMessages.Informativo, (int)Messages.EnviandoDocumentoCold, null, msgType));

            // Buscando XmlData do documento
            if (String.IsNullOrEmpty(_coldProcessorDTO.XmlData))
                GetXmlData();

            // Removes all CR and LF characters. Example: "<a>\r\n<b>" becomes "<a><b>".
            var eXml = _coldProcessorDTO.eXml.Replace("\n", "").Replace("\r", "");
            var xmlDataClear = _coldProcessorDTO.XmlData.Replace("\n", "").Replace("\r", "");

            LogColdDetails(xmlDataAdic, eXml, xmlDataClear);


            // Methods added here are only queued; nothing reaches the database until
            // InvokeTransactionMethods runs.
            var transactionManager = (ITransactionMethodsManager)SpringContextManager.Instance.GetObject("TransactionMethodsManager");
            string message;
            // Filter jobs and extra documents carrying the EVTCCE form marker skip the check, and
            // short-circuiting means IsValidDocument is not even called for them. Any other
            // document goes to the error path when IsValidDocument returns false.
            if(!(_coldProcessorDTO.TorrelioJob is TorrelioFilterJobVO)
                && ((_coldProcessorDTO.ExtraDoc == null || !_coldProcessorDTO.ExtraDoc.Contains("<formulario>EVTCCE</formulario>"))
                    && !_coldHelper.IsValidDocument(eXml, xmlDataClear, _coldProcessorDTO.eAutXml, xmlDataAdic, out message))) // Se o documento não foi validado e não for um filtro
            {
                _log.ErrorFormat("Documento: {0} não será inserido pelo(s) seguinte(s) motivo(s): {1}", _coldProcessorDTO.DocumentKey, message);

                // The process is marked Error, and its update is queued together with an error
                // message.
                _process.ProcessStatus = ProcessStatusEnum.Error;
                transactionManager.AddMethod(() => _servicesPool.ProcessService.UpdateById(_process, _process.GetPropertyInfo(() => _process.ProcessStatus)));

                transactionManager.AddMethod(()=> _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument,
                         MessageKindEnum.Geral, StatusMessages.Erro, (int)Messages.ErroInsercaoCold, null, MessageType.Geral));

                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument,
                                                                               MessageKindEnum.Geral, StatusMessages.Informativo, (int)Messages.EnviandoDocumentoCold, null, MessageType.Geral));

                // Commits the queued error status and message. Returning here skips the send and
                // the memory release at the end.
                _databaseFacade.InvokeTransactionMethods(transactionManager, FlushMode.Auto);

                return;
            }

            // Enviar o Cold WS para inserir o documento
            ColdInstanceVO instance = null;
            // A cold instance exists only when the job has an executor, which is cast to
            // ExecutorVO.
            if (_coldProcessorDTO.TorrelioJob.Executor != null)
                instance = ((ExecutorVO)_coldProcessorDTO.TorrelioJob.Executor).ColdInstance;
            if (RegistryConfiguration.Instance.ColdUseNewService && 
                !String.IsNullOrEmpty(RegistryConfiguration.Instance.ColdFileSaveDirectory) && 
                (coldWebService.Url.ToLower().IndexOf("localhost") != -1 
                || coldWebService.Url.ToLower().IndexOf("127.0.0.1") != -1 
                || RegistryConfiguration.Instance.ColdForceLocal) && instance != null)
            {
                coldWebService = null;
                // On the file path, filter jobs carry an empty authorization XML; the web-service
                // path sends "FILTRO" instead.
                if (_coldProcessorDTO.TorrelioJob is TorrelioFilterJobVO)
                    _coldProcessorDTO.eAutXml = string.Empty;
                try
                {
                    _coldHelper.WorkPath = instance.WorkPath;
                    string errorMessage;

                    // A correction-letter extra document requires an NFe or CTe job, an ExtraDoc
                    // with the EVTCCE form marker, and the ExecuteColdWebServiceCCe process type.
                    // Only the CCe form part of XmlData is written, as an extra-document file.
                    if ((_coldProcessorDTO.TorrelioJob is TorrelioNfeJobVO
                        || _coldProcessorDTO.TorrelioJob is TorrelioCteJobVO)
                        &&  _coldProcessorDTO.ExtraDoc != null && _coldProcessorDTO.ExtraDoc.Contains("<formulario>EVTCCE</formulario>")
                        &&  _coldProcessorDTO.ProcessType == ProcessorEnum.ExecuteColdWebServiceCCe)
                    {
                        // Extracts the CCe form from the cleaned XmlData; the send branch below
                        // does the opposite and strips that form out.
                        string xmlDataCCeFormulary = xmlHelperCTe.GetCCeFormularyFromXmlData(xmlDataClear);

                        string caminho = _coldHelper.CreateExtraDocProcessFile(_coldConnection.Id, xmlDataCCeFormulary, 
                            _coldProcessorDTO.DocumentKey, _coldProcessorDTO.LogDocID, _coldProcessorDTO.ProcessID);
                    
                        _log.DebugFormat("Documento de Carta de Correção: {0} gerado com sucesso para posterior inserção. Processo {1}",
                            caminho, _coldProcessorDTO.ProcessID);
                    }
                    else if (!_process.ProcessData.DocumentLegacy.Contains("<evento"))
                    {
                        string xmlDataRemoveCCeFormulary = xmlHelperCTe.RemoveCCeFormularyFromXmlData(xmlDataClear);

                        // Writes the send file with the authorization XML, the document, XmlData
                        // without the CCe form, the additional data, and the forbidden flag.
                        string caminho = _coldHelper.CreateSendProcessFile(_coldConnection.Id, _coldProcessorDTO.eAutXml, eXml, xmlDataRemoveCCeFormulary, xmlDataAdic, out errorMessage,
                            _coldProcessorDTO.LogDocID, _coldProcessorDTO.ProcessID, _coldProcessorDTO.IsForbidden);
                            
                        _log.DebugFormat(_coldProcessorDTO.IsForbidden ? "Documento denegado: {0} gerado com sucesso para posterior inserção. Processo {1}" :
                            "Documento: {0} gerado com sucesso para posterior inserção. Processo {1}", caminho, _coldProcessorDTO.ProcessID);
                    }

                    // Reached after either branch or neither, so Processed here means no exception
                    // was thrown while building the files.
                    _process.ProcessStatus = ProcessStatusEnum.Processed;

                    transactionManager.AddMethod(
                        () =>
                        _servicesPool.ProcessService.UpdateById(_process,
                                                                 _process.GetPropertyInfo(
                                                                         () => _process.ProcessStatus)));
                }
                catch (Exception e)
                {
                    // Any exception from file creation is logged, the process is marked Error, and
                    // an error message is queued. The exception is not rethrown.
                    _log.ErrorFormat("Documento: {0} do processo {1} não teve o arquivo criado. Detalhes: {2}",
                        _coldProcessorDTO.DocumentKey,  _coldProcessorDTO.ProcessID, ExceptionHelper.FormatExceptionMsg(e));
                    _process.ProcessStatus = ProcessStatusEnum.Error;
                    transactionManager.AddMethod(
                        () =>
                        _servicesPool.ProcessService.UpdateById(_process,
                                                                 _process.GetPropertyInfo(
                                                                         () => _process.ProcessStatus)));

                    transactionManager.AddMethod(
                        () =>
                        _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument,
                                                                               MessageKindEnum.Geral,
                                                                               StatusMessages.Erro,
                                                                               (int)Messages.ErroInsercaoCold, null, MessageType.Geral));
                }

                // Commits either the Processed update or the error status and message, depending
                // on which were queued above.
                _databaseFacade.InvokeTransactionMethods(transactionManager, FlushMode.Auto);
            }
            else
            {
                // Only starts the asynchronous call. This method queues nothing on the local
                // transaction manager; status changes for this path are committed by
                // InsertDocumentCompleted with its own manager.
                SendByColdWebService(coldWebService, xmlDataAdic, eXml, xmlDataClear);

                _databaseFacade.InvokeTransactionMethods(transactionManager, FlushMode.Auto);
            }

            // Passes this processor, in a one-item list, to MemoryHelper.FreeMemoryOfProcessors.
            // The failed-check return above skips this step.
            var processVOs = new List<IProcessor>();
            processVOs.Add(this);
            MemoryHelper.FreeMemoryOfProcessors(processVOs);
        }

        /// <summary>
        /// Builds a detached process record from DTO fields only, with no database read. It sets
        /// the ids plus the document, return XML and extra document.
        /// </summary>
        private void FillProcessVO()
        {
            _process = new ProcessVO() { Id = _coldProcessorDTO.ProcessID };
            _process.ProcessData = new ProcessDataVO() {Id = _coldProcessorDTO.ProcessDataID};
            _process.ProcessData.DocumentLegacy =  _coldProcessorDTO.DocumentsXml;
            _process.ProcessData.RetXml = _coldProcessorDTO.eAutXml;
            _process.ProcessData.ExtraDoc = _coldProcessorDTO.ExtraDoc;
        }

        /// <summary>
        /// Creates the proxy for the web service and sets its URL, certificate callback and proxy.
        /// </summary>
        private ColdWebService CreateColdWebService()
        {
            var coldWebService = new ColdWebService();

            // Filtro que não registrou conexão
            if (_coldProcessorDTO.Reprocess)
                _coldConnection = OutCacheManager.Instance.GetOutputConnection(_coldConnection.Id);
            // On reprocess, the connection was first reloaded from OutCacheManager by its Id, so
            // this URL comes from the cached connection.
            coldWebService.Url = _coldConnection.WebServiceAddress;

            // ServicePointManager is process-wide, so this callback replaces any earlier one for
            // every HTTPS call in the process. It accepts a certificate only when there are no SSL
            // policy errors.
            System.Net.ServicePointManager.ServerCertificateValidationCallback =
                (se, cert, chain, sslerror) =>
                {
                    return sslerror == System.Net.Security.SslPolicyErrors.None;
                };

            // Uses the shared proxy only when ProxyHelper says one is configured.
            if (ProxyHelper.UseProxy)
                coldWebService.Proxy = ProxyHelper.Proxy;

            return coldWebService;
        }

        /// <summary>
        /// Envia o evento para o Cold por meio do WS.
        /// </summary>
        private void SendByColdWebService(ColdWebService coldWebService, string xmlDadosAdic, string eXml, string xmlDataClear)
        {
            // Exceptions thrown while starting the call are retried through Enqueue. Failures of
            // the call itself surface later when InsertDocumentCompleted reads the result.
            try
            {
                // Filter jobs send the literal "FILTRO" as the authorization XML.
                if (_coldProcessorDTO.TorrelioJob is TorrelioFilterJobVO)
                    _coldProcessorDTO.eAutXml = "FILTRO";

                // Removing the handler before adding it leaves exactly one subscription, so the
                // callback runs once per completion on this proxy.
                coldWebService.InsertDocumentCompleted -= InsertDocumentCompleted;
                coldWebService.InsertDocumentCompleted += InsertDocumentCompleted;
                _log.DebugFormat("Enviando documento: {0} pelo ColdService - processo: {1}",
                    _coldProcessorDTO.DocumentKey, _coldProcessorDTO.ProcessID);
                // Unlike the file path, the extra-document flag does not depend on the process
                // type; it only needs an NFe or CTe job and the EVTCCE marker.
                bool docExtra = (_coldProcessorDTO.TorrelioJob is TorrelioNfeJobVO || _coldProcessorDTO.TorrelioJob is TorrelioCteJobVO)
                               && (_coldProcessorDTO.ExtraDoc != null && _coldProcessorDTO.ExtraDoc.Contains("<formulario>EVTCCE</formulario>"));
                //Chama WebMethod
                coldWebService.InsertDocumentAsync(
                    eXml, xmlDataClear, xmlDadosAdic, _coldProcessorDTO.eAutXml, (int)_coldConnection.Id,
                    (int)_coldProcessorDTO.TorrelioJob.Id,
                    _coldProcessorDTO.LogDocID, _coldProcessorDTO.ProcessID, _coldProcessorDTO.IsForbidden, docExtra);

                // Logged once the asynchronous call has been started, not when the insert has
                // finished.
                _log.DebugFormat("Documento: {0} enviado - processo: {1}",
                    _coldProcessorDTO.DocumentKey, _coldProcessorDTO.ProcessID);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Falha ao enviar o documento: {0} pelo ColdService - Process: {1} - Erro: {2}",
                    _coldProcessorDTO.DocumentKey, _coldProcessorDTO.ProcessID, ex.Message);
                Enqueue();
            }
        }

        /// <summary>
        /// Gera arquivo de log do envio para cold pelo ws.
        /// </summary>
        private void LogColdDetails(string xmlDadosAdic, string eXml, string xmlDataClear)
        {
            // Writes the full document, XmlData, additional data, authorization XML, connection id
            // and job id to the cold details log.
            var log = LogFactory.Instance.GetLogger(LogFactory.ColdDetails);
            log.DebugFormat(Environment.NewLine + "NOTA {0}", eXml);
            log.DebugFormat(Environment.NewLine + "XMLDATA {0}", xmlDataClear);
            log.DebugFormat(Environment.NewLine + "DADOSADIC {0}", xmlDadosAdic);
            log.DebugFormat(Environment.NewLine + "AUTXML {0}", _coldProcessorDTO.eAutXml);
            log.DebugFormat(Environment.NewLine + "CONEXAO {0} - JOB {1}", _coldConnection.Id, _coldProcessorDTO.TorrelioJob.Id);
        }

        /// <summary>
        /// Monta a string de XMLData.
        /// </summary>
        private void GetXmlData()
        {
            // XmlData is built here only for CTe jobs. For any other job with empty XmlData, the
            // check below throws.
            if (_coldProcessorDTO.TorrelioJob is TorrelioCteJobVO)
            {
                // Runs when eXml has no infCTe element. It looks up a process of type
                // ExecuteColdWebService with Colded status for the same log document, to take its
                // XML.
                if (!_coldProcessorDTO.eXml.Contains("infCTe")) //Evento ou cancelamento de CTe
                {
                    //Buscar autorização de cancelamento
                    ProcessVO autProcess = _databaseFacade.InvokeSingleMethod<ProcessVO>(() => _servicesPool.ProcessService.GetProcess(
                                                  _coldProcessorDTO.LogDocID, ProcessorEnum.ExecuteColdWebService, LogDocumentStatusEnum.Colded));
                    if (autProcess != null)
                    {
                        autProcess.ProcessData = _databaseFacade.InvokeSingleMethod<ProcessDataVO>(() => _servicesPool.ProcessDataService.GetById(autProcess.ProcessDataId));
                        // Copies the found process's document, return XML and extra document onto
                        // ProcessorData.
                        ProcessorData.eXml = autProcess.ProcessData.DocumentLegacy;
                        ProcessorData.eAutXml = autProcess.ProcessData.RetXml;
                        ProcessorData.ExtraDoc = autProcess.ProcessData.ExtraDoc;
                    }
                }

                var cTeXmlDataParameters = new CTeXmlDataParameters();
                // Fills the conversion parameters for this job and printer before the XML is set
                // below.
                XMLDataUtil.FillConvertCTeXmlDataVO(cTeXmlDataParameters, _coldProcessorDTO.TorrelioJob.Id, _coldProcessorDTO.PrinterId);

                var xmlHelper = (IXmlHelperCTe)SpringContextManager.Instance.GetObject("XmlHelperCTe");
                var logDoc = _databaseFacade.InvokeSingleMethod<LogDocumentVO>(() => _servicesPool.RelatedDocumentService.GetParentLogDoc(_coldProcessorDTO.LogDocID));
                // True when the log document already has the Reprinted status; it is passed to the
                // reprint-message step.
                var hasDiscarded = _databaseFacade.InvokeSingleMethod<bool>(() => _servicesPool.LogDocumentStatusService.HasStatus(_coldProcessorDTO.LogDocID,
                                                                                                 LogDocumentStatusEnum.
                                                                                                     Reprinted));

                cTeXmlDataParameters.FilePath = _coldProcessorDTO.InputFileName;
                // These four transforms form a chain. Each one receives the XML produced by the
                // previous step, so their order decides the final XML.
                cTeXmlDataParameters.Xml = xmlHelper.GetXmlWithNprot(_coldProcessorDTO.eXml, _coldProcessorDTO.eAutXml);
                cTeXmlDataParameters.Xml = xmlHelper.GetXmlWithNRegEPEC(_coldProcessorDTO, cTeXmlDataParameters.Xml);
                cTeXmlDataParameters.Xml = xmlHelper.GetXmlWithDescDocOriginal(_coldProcessorDTO.LogDocID, cTeXmlDataParameters.Xml, logDoc);
                cTeXmlDataParameters.Xml = xmlHelper.GetXmlWithRePrintMessage(-1, cTeXmlDataParameters.Xml, GeneralSettingsCache.PrintConfig.XmlObject.MsgRePrint, false, hasDiscarded);

                if (!String.IsNullOrEmpty(_coldProcessorDTO.ExtraDoc))
                    cTeXmlDataParameters.ExtraDoc = _coldProcessorDTO.ExtraDoc;

                cTeXmlDataParameters.DocumentKey = _coldProcessorDTO.DocumentKey;
                // Codes are passed unconverted to the XmlData generation.
                cTeXmlDataParameters.ConvertCodesToString = false;
                _coldProcessorDTO.XmlData = XmlDataService.GetXmlDataCTe(cTeXmlDataParameters);
            }

            // Empty XmlData is logged and raised as a ColdException. Process does not catch it;
            // Recovery writes the error message and Error status for that exception type.
            if (String.IsNullOrEmpty(_coldProcessorDTO.XmlData))
            {
                _log.ErrorFormat("Envio para o COLD não realizado. Não foi possível gerar o xmldata para o processo {0}", _coldProcessorDTO.ProcessID);
                throw new JalvaTec.Services.Business.Processor.Core.ColdException("Não foi possível gerar o xmldata para o processo " + _coldProcessorDTO.ProcessID);
            }
        }


        /// <summary>
        /// Evento chamado na finalização do método assícrono do WS Cold
        /// </summary>
        private void InsertDocumentCompleted(object sender, InsertDocumentCompletedEventArgs e)
        {
            // Filled only in the Error branch, from the failing fields; when it is non-empty after
            // the switch, ProcessError is called.
            string operationSummary = string.Empty;
            // Uses its own transaction manager, because the one from InsertDocument was already
            // committed when the call started.
            var transactionManager = (ITransactionMethodsManager)SpringContextManager.Instance.GetObject("TransactionMethodsManager");

            try
            {
                _log.DebugFormat("Obtendo retorno da inserção cold, processo {0}", _coldProcessorDTO.ProcessID);

                // For generated asynchronous proxies, reading Result rethrows a failed call as a
                // TargetInvocationException, which is handled below.
                var result = e.Result;
                string logDetails = "Retorno da inserção cold do processo {0} - Detalhes: {1}";
                string detailResult = Environment.NewLine;
                detailResult = detailResult + ">> Documento: " + result.DocumentKey;
                detailResult = detailResult + Environment.NewLine + ">> Status: " + result.Status;
                detailResult = detailResult + Environment.NewLine + ">> Insert query: " + result.InsertQuery;
                // Appends each failing field as "name: message" with no separator. Example: "A: x"
                // and "B: y" are appended as "A: xB: y".
                if (result.Status == OperationStatusEnum.Error)
                {
                    foreach (FieldSummary detailResult2 in result.DetailList)
                        if (detailResult2.Status == OperationStatusEnum.Error)
                            detailResult = detailResult + detailResult2.FieldName + ": " + detailResult2.Message;
                }

                _log.DebugFormat(logDetails, _coldProcessorDTO.ProcessID, detailResult);

                switch (result.Status)
                {
                    // A file on the service side counts as Processed. No Colded status or success
                    // message is written yet.
                    case OperationStatusEnum.FileCreated:
                        _log.DebugFormat(_coldProcessorDTO.IsForbidden ? "Documento denegado: {0} gerado com sucesso para posterior inserção." :
                            "Documento: {0} gerado com sucesso para posterior inserção.",
                            result.DocumentKey);

                        _process.ProcessStatus = ProcessStatusEnum.Processed;

                        transactionManager.AddMethod(
                            () =>
                            _servicesPool.ProcessService.UpdateById(_process,
                                                                     _process.GetPropertyInfo(
                                                                             () => _process.ProcessStatus)));
                        break;

                    // A completed insert sets Processed and AllowDelete, and writes a success
                    // message and the Colded status, all in one commit.
                    case OperationStatusEnum.Success:
                        _log.DebugFormat(_coldProcessorDTO.IsForbidden ? "Documento denegado: {0} inserido com sucesso" :
                            "Documento: {0} inserido com sucesso",
                            result.DocumentKey);

                        _process.ProcessStatus = ProcessStatusEnum.Processed;

                        transactionManager.AddMethod(
                            () =>
                            _servicesPool.ProcessService.UpdateById(_process,
                                                                     _process.GetPropertyInfo(
                                                                             () => _process.ProcessStatus)));

                        _logDocument.AllowDelete = true;
                        transactionManager.AddMethod(
                            () =>
                            _servicesPool.LogDocumentService.UpdateById(_logDocument,
                                                                      _logDocument.GetPropertyInfo(
                                                                              () => _logDocument.AllowDelete)));

                        transactionManager.AddMethod(
                            () =>
                            _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument,
                                                                                   MessageKindEnum.Geral,
                                                                                   StatusMessages.Sucesso, (int)Messages.DocumentoInseridoCold, null, MessageType.Geral));
                        transactionManager.AddMethod(
                            () =>
                            _servicesPool.LogDocumentStatusService.InsertLogStatus(_process, _logDocument, null, LogDocumentStatusEnum.Colded));
                        break;

                    // A connection error is retried without writing an error message, unlike
                    // Enqueue. The return skips the commit and the memory release.
                    case OperationStatusEnum.DataBaseConnectionError:
                        _coldProcessorDTO.Reprocess = true;
                        _log.DebugFormat(_coldProcessorDTO.IsForbidden ? "Tentando novamente a inserção do documento denegado: {0} do processo {1}" : 
                            "Tentando novamente a inserção do documento: {0} do processo {1}", _coldProcessorDTO.InputFileName, _coldProcessorDTO.ProcessID);
                        _coldProcessorDTO.LastExecution = System.DateTime.Now;
                        _coldProcessorDTO.QueueManager.ColdQueue.Enqueue(this);
                        return;

                    case OperationStatusEnum.Error:

                        // An InsertQuery beginning with "ERRO: " is treated as final: the process
                        // is marked Error, the error is committed, and no retry follows.
                        if (result.InsertQuery.StartsWith("ERRO: "))
                        {
                            _log.ErrorFormat(_coldProcessorDTO.IsForbidden ? "Documento denegado: {0} não será inserido pelo(s) seguinte(s) motivo(s): {1}" :
                                "Documento: {0} não será inserido pelo(s) seguinte(s) motivo(s): {1}", result.DocumentKey, result.InsertQuery);

                            _process.ProcessStatus = ProcessStatusEnum.Error;
                            transactionManager.AddMethod(() => _servicesPool.ProcessService.UpdateById(_process, _process.GetPropertyInfo(() => _process.ProcessStatus)));

                            transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument,
                                                                                                                    MessageKindEnum.Geral, StatusMessages.Erro,
                                                                                                                    (int)Messages.ErroInsercaoCold, null, MessageType.Geral));
                            
                            _databaseFacade.InvokeTransactionMethods(transactionManager, FlushMode.Auto);

                            return;                                                            
                        } else {
                            _log.DebugFormat(_coldProcessorDTO.IsForbidden ? "Erro inserindo o documento denegado: {0} do processo {1}" :
                                "Erro inserindo o documento: {0} do processo {1}", _coldProcessorDTO.InputFileName, _coldProcessorDTO.ProcessID);
                            // Collects the failing fields for the checks below and for
                            // ProcessError.
                            foreach (FieldSummary detailResult2 in result.DetailList)
                                if (detailResult2.Status == OperationStatusEnum.Error)
                                    operationSummary = operationSummary + detailResult2.FieldName + ": " + detailResult2.Message;

                            // An error saying the document already exists is recorded as success:
                            // a success message, the Colded status, and Processed.
                            if (operationSummary.IndexOf("Hash Code inválido. O documento já existe.") != -1)
                            {
                                transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument,
                                                                                                                            MessageKindEnum.Geral, StatusMessages.Sucesso,
                                                                                                                            (int)Messages.DocumentoInseridoCold, null, MessageType.Geral));
                                transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(_process, _logDocument, null, LogDocumentStatusEnum.Colded));
                                _process.ProcessStatus = ProcessStatusEnum.Processed;
                                transactionManager.AddMethod(() => _servicesPool.ProcessService.UpdateById(_process, _process.GetPropertyInfo(() => _process.ProcessStatus)));
                                _databaseFacade.InvokeTransactionMethods(transactionManager, FlushMode.Auto);
                                return;
                            }

                            // This Oracle error text triggers a retry through Enqueue instead of
                            // an error status.
                            if (operationSummary.IndexOf("ORA-03114") != -1)
                            {
                                Enqueue();
                                return;
                            }
                        }

                        // Any other error text falls through with operationSummary set, so
                        // ProcessError handles it after the switch.
                        break;
                }
            }
            catch (System.Net.WebException ex)
            {
                // A WebException while reading the result is logged and retried.
                _log.ErrorFormat(_coldProcessorDTO.IsForbidden ? "WebException obtendo retorno da inserção do documento denegado: {0} do processo {1} - Detalhes: {2}" :
                    "WebException obtendo retorno da inserção do documento: {0} do processo {1} - Detalhes: {2}", _coldProcessorDTO.InputFileName, _coldProcessorDTO.ProcessID, ExceptionHelper.FormatExceptionMsg(ex));
                Enqueue();
                return;
            }
            catch (TargetInvocationException ex)
            {
                // Logs both the exception and its inner exception, with wording that depends on
                // whether the document is forbidden.
                if (_coldProcessorDTO.IsForbidden)
                {
                    _log.ErrorFormat("TargetInvocationException obtendo retorno da inserção do documento denegado: {0} do processo {1} - Detalhes: {2}",
                        _coldProcessorDTO.InputFileName, _coldProcessorDTO.ProcessID, ExceptionHelper.FormatExceptionMsg(ex));
                    _log.ErrorFormat("InnerException obtendo retorno da inserção do documento denegado: {0} do processo {1} - Detalhes: {2}",
                        _coldProcessorDTO.InputFileName, _coldProcessorDTO.ProcessID, ExceptionHelper.FormatExceptionMsg(ex.InnerException));
                }
                else
                {
                    _log.ErrorFormat("TargetInvocationException obtendo retorno da inserção do documento: {0} do processo {1} - Detalhes: {2}",
                        _coldProcessorDTO.InputFileName, _coldProcessorDTO.ProcessID, ExceptionHelper.FormatExceptionMsg(ex));
                    _log.ErrorFormat("InnerException obtendo retorno da inserção do documento: {0} do processo {1} - Detalhes: {2}",
                        _coldProcessorDTO.InputFileName, _coldProcessorDTO.ProcessID, ExceptionHelper.FormatExceptionMsg(ex.InnerException));
                }
                Enqueue();
                return;
            }

            // Only the Error branch fills operationSummary; FileCreated and Success leave it empty
            // and go straight to the commit.
            if (operationSummary.Length > 0)
                ProcessError(operationSummary, transactionManager);

            // Commits what the switch or ProcessError queued on this callback's manager.
            _databaseFacade.InvokeTransactionMethods(transactionManager, FlushMode.Auto);

            var processVOs = new List<IProcessor>();
            processVOs.Add(this);
            MemoryHelper.FreeMemoryOfProcessors(processVOs);
        }

        /// <summary>
        /// Handles layout-not-registered errors by queuing only an error message, leaving the
        /// process status unchanged. Any other error is logged, gets an error message and marks the
        /// process Error. Exceptions raised while queuing are logged and not rethrown.
        /// </summary>
        private void ProcessError(string errorMessage, ITransactionMethodsManager transactionManager)
        {
            try
            {
                // C.O. O layout referente ao documento não foi cadastrado.
                if (errorMessage.IndexOf("O layout informado não foi cadastrado.") != -1 || errorMessage.IndexOf("O arquivo de layout referente a este documento") != -1)
                {
                    
                    transactionManager.AddMethod(
                        () =>
                        _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument,
                                                                                    MessageKindEnum.Geral,
                                                                                    StatusMessages.Erro, (int)Messages.ErroInsercaoCold, null, MessageType.Geral));
                }
                else
                {
                    // The message includes the process id, the input file name and the collected
                    // field errors.
                    var message = string.Format(_coldProcessorDTO.IsForbidden ? "Erro no processo de inserção no cold do processo: {0} - documento denegado: {1} - Detalhes: {2}" :
                        "Erro no processo de inserção no cold do processo: {0} - documento: {1} - Detalhes: {2}",
                        _coldProcessorDTO.ProcessID, _coldProcessorDTO.InputFileName, errorMessage);

                    _log.Error(message);
                    transactionManager.AddMethod(
                      () => _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument,
                                               MessageKindEnum.Geral, StatusMessages.Erro, (int)Messages.ErroInsercaoCold, null, MessageType.Geral));

                    _process.ProcessStatus = ProcessStatusEnum.Error;

                    transactionManager.AddMethod(
                        () =>
                        _servicesPool.ProcessService.UpdateById(_process,
                                                                 _process.GetPropertyInfo(
                                                                         () => _process.ProcessStatus)));
                }
            }
            catch (Exception ex)
            {
                var message = string.Format("Erro no processo de recuperação do processo: {0} - documento: {1}",
                    _coldProcessorDTO.ProcessID, _coldProcessorDTO.InputFileName);
                _log.Error(message, ex);
            }
        }

        /// <summary>
        /// Only the first failure writes an error message at once, outside any transaction;
        /// Reprocess is true afterwards, so later retries skip it. The timestamp makes Process wait
        /// a minute before the next attempt.
        /// </summary>
        private void Enqueue()
        {
            if (!_coldProcessorDTO.Reprocess)
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument,
                                                                               MessageKindEnum.Geral,
                                                                               StatusMessages.Erro, (int)Messages.ErroInsercaoCold, null, MessageType.Geral));

            _log.DebugFormat("Tentando novamente a inserção do documento: {0} do processo {1}", _coldProcessorDTO.InputFileName, _coldProcessorDTO.ProcessID);
            _coldProcessorDTO.Reprocess = true;
            _coldProcessorDTO.LastExecution = System.DateTime.Now;
            _coldProcessorDTO.QueueManager.ColdQueue.Enqueue(this);
        }

        /// <summary>
        /// Método executado quando ocorre exceção no processo, retorna o status da Job para recomeçar o processamento.
        /// </summary>
        public override void Recovery(Exception ex)
        {
            // Acts only on ColdException; any other exception passed in is ignored here.
            if (ex is JalvaTec.Services.Business.Processor.Core.ColdException)
            {
                try
                {
                    var message = string.Format("Erro no processo de inserção no cold do processo: {0} - documento: {1} - Detalhes: {2}",
                        _coldProcessorDTO.ProcessID, _coldProcessorDTO.InputFileName, ex.Message);
                    _log.Error(message, ex);
                    // The message and the Error status are written as two separate single calls,
                    // not in one transaction.
                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(_process, _logDocument,
                                                                               MessageKindEnum.Geral,
                                                                               StatusMessages.Erro, (int)Messages.ErroInsercaoCold, null, MessageType.Geral));

                    _process.ProcessStatus = ProcessStatusEnum.Error;
                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.UpdateById(_process, _process.GetPropertyInfo(() => _process.ProcessStatus)));
                }
                catch (Exception e)
                {
                    // A failure while recording the error is logged and not rethrown.
                    var message = string.Format("Erro no processo de recuperação do processo: {0} - documento: {1}",
                        _coldProcessorDTO.ProcessID, _coldProcessorDTO.InputFileName);
                    _log.Error(message, e);
                }
            }
        }
        #endregion
    }
}

/*
 * Handles the synchronous SEFAZ return for a CT-e batch and the follow-up when the return reports
 * duplicity. ProcessSyncReturn reads the cStat and picks one path: connection-type errors mark the
 * connection unstable and log an error for every document, schema codes go to ValidSchemaXML,
 * other high codes go to RejectProcessors, 100 goes to ProcessReturn and 204 goes to
 * ProcessReturnConsultDuplicity. The duplicity path calls ConsultKey to query the document key
 * again. It then matches the returned digest against the stored send processes, queues database
 * writes on a transaction manager, commits them together, and enqueues any authorized processors.
 * All methods share the _processor state, such as ProcessID, LogDocID, eLotXml, IdentifyList and
 * DicProcessors, and the duplicity path changes some of those IDs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.CTe400.PL_CTe_300;
using log4net;
using JalvaTec.Services.Util;
using JalvaTec.eForms.Exceptions;
using JalvaTec.eForms.New.Core.VO;
using JalvaTec.eForms.New.SpringFactory;
using Spring.Transaction;
using NHibernate;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.Business.Exceptions;
using System.Data.SqlTypes;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.Core.Business.Interfaces;
using JalvaTec.eForms.New.Core.Business.Model;
using JalvaTec.eForms.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.ServicesManager;
using JalvaTec.eForms.DataServices.Message;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using System.Threading;
using JalvaTec.eForms.New.Core.Business.Model.VO.Batch;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Constants;
using JalvaTec.eForms.New.SpringContext;
using JalvaTec.eForms.New.Core.Business.DTO.Send.Processor;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Forms;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Batch;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.Services.Util;
using System.Data.OracleClient;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues;
using JalvaTec.eForms.Services.Business.PowerBI.Context.CTe;
using JalvaTec.eForms.Services.Business.PowerBI;
using JalvaTec.eForms.New.Core.Business.Model.Interfaces.Services.Process.Business;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads;
using ConnectorServiceThreadManager = JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads.ConnectorServiceThreadManager;
using JalvaTec.eForms.New.Core.Exceptions;

using StatusMessages = JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages;
using MessageType = JalvaTec.eForms.New.Core.Business.Model.Enum.MessageType;
///<Sumary>Classe base para os processadores de lotes (Envio e Retorno)</Sumary>
namespace JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract
{
    public abstract partial class AbstractBatchProcessor : AbstractProcessor, IBatchProcessor
    {
        #region Métodos

        //Verifica o cstat do xml para processar a conseqüência
        private void ProcessSyncReturn(BatchVO batch, string strRet, int cstat, IProcessor processor)
        {
            log.Debug(string.Format("Processando retorno do lote síncrono {0} com cStat {1}.", batch.Id, cstat));

            // Only the job fields ConnectionOfflineTime, EnableSefazUnstableControl and
            // CertficateName are read from this cast, so any job type other than TorrelioCteJobVO
            // throws InvalidCastException before the cStat is examined.
            TorrelioCteJobVO jobVO = (TorrelioCteJobVO)_processor.TorrelioJob;

            //Tratamento de erros cStat com 108, 109 ou 114 
            //Tratamento de erros de schema, quando o rejeitado for devido a inconsistência do XML passa o lote para o tratamento do schema
            if (SendManager.cStatsCTe.Contains(cstat) || cstat == 105 || cstat == 103) //se for erro de conexão, 108, 109 ou 114
            {
                if (jobVO.JobConfigXmlObject.Fields.EnableSefazUnstableControl)
                {
                    // Picks the offline time in order of preference: the job value if it is
                    // positive, otherwise the connection value if positive, otherwise 0. For
                    // example, a job value of 0 and a connection value of 15 gives 15.
                    int offlineTimeValueToFindInConfig = jobVO.JobConfigXmlObject.Fields.ConnectionOfflineTime > 0
                        ? jobVO.JobConfigXmlObject.Fields.ConnectionOfflineTime
                        : _cteConnection.ConfigXmlObject.Fields.ConnectionOfflineTime > 0
                        ? _cteConnection.ConfigXmlObject.Fields.ConnectionOfflineTime
                        : 0;

                    // Registers the connection ID, the chosen offline time and the job's
                    // certificate name with the shared UnstableConnectionManager singleton.
                    UnstableConnectionManager.Instance.AddUnstableConnection(_cteConnection.Id, offlineTimeValueToFindInConfig, jobVO.CertficateName, "1", true);
                    log.Debug(string.Format("Adicionando a conexão síncrona de id {0} e job {1} na lista de conexões instáveis.", _cteConnection.Id, jobVO.JobName));

                    // Stores the moment the connection became unstable in a field shared by the
                    // partial class, so code elsewhere in the class can measure from it.
                    _unstableConnectionStart = DateTime.Now;
                }
                // Builds the error text from the cStat and the raw return XML, passing an empty
                // default message.
                var xMotivo = _xmlHelperCTe.GetDynamicMessage(cstat, string.Empty, strRet);

                // Creates one error message for each key in IdentifyList. Each message uses the
                // batch-level ProcessID and LogDocID, not values taken from processorTmp. A key
                // missing from DicProcessors makes the dictionary lookup throw
                // KeyNotFoundException.
                _processor.IdentifyList.ForEach(key =>
                {
                    IProcessor processorTmp = _processor.DicProcessors[key];
                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.Create(this._processor.ProcessID, this._processor.LogDocID, MessageKindEnum.CTe, StatusMessages.Erro, cstat, xMotivo));
                });

                // This block does not return. After freeing memory, execution still runs the
                // branch chain below. For example, cStat 108 is logged here and then also reaches
                // RejectProcessors, while 103 or 105 reaches the switch default.
                MemoryHelper.FreeMemoryOfProcessors(_processor);
            }

            // Codes 215, 225 and 580 go to schema validation only while SchemaValidated is false.
            // If validation already ran, they satisfy the next condition, being above 200, and are
            // rejected. For example, 225 with SchemaValidated true goes to RejectProcessors.
            if (cstat.IsIn(215, 225, 580) && !_processor.SchemaValidated)
            {
                // Valida o schema do lote caso o SEFAZ retorne 215, 225 ou 580 e a flag SchemaValidated seja false (ou seja, não foi executado o serviço de validação antes de enviar para a SEFAZ) 
                ValidSchemaXML(_processor.eLotXml, cstat, strRet, batch);
            }
            else if ((cstat > 200 || cstat.IsIn(108, 109, 114)) && !cstat.IsEqualsAny(204))
            {
                // Se o retorno da SEFAZ for maior que 200 ou igual ao 108, 109 ou 114, faz a rejeição dos documentos do lote.
                RejectProcessors(cstat, strRet, batch);
            }
            else
            {
                // Only codes of 200 or below, other than 108, 109 and 114, reach this switch, plus
                // 204, which the previous condition excludes by name.
                switch (cstat)
                {
                    case 100:
                        //Emite log dizendo que o lote foi processado com sucesso e lote é aceita e processada a consequência das NF-es que estão no lote;
                        log.Debug(string.Format("Lote {0} processado com sucesso.", batch.Id));
                        // Uses the eXml of the processor passed in as a parameter, not of
                        // _processor, and passes false for the second flag.
                        ProcessReturn(strRet, false, batch, processor.ProcessorData.eXml);
                        break;
                    case 204:
                        log.Debug(string.Format("Lote {0} com duplicidade", batch.Id));
                        // The false argument is IsFakeReturn, because this return came straight
                        // from SEFAZ.
                        ProcessReturnConsultDuplicity(strRet, false, batch);
                        break;
                    default:
                        //Retorno inválido
                        log.ErrorFormat("Retorno invalido para o lote: {0} - cStat retornado {1}", _processor.LotID, cstat);
                        // Unlike the error logging above, this uses each document's own
                        // ProcessorData IDs to record a rejected-batch integration process per
                        // document.
                        _processor.IdentifyList.ForEach(documentKey => _integrationHelper.CreateIntegrationProcessHQL(_processor.DicProcessors[documentKey].ProcessorData, ProcessorEnum.RetornoComunicacaoLoteRejeitado, _processor.DicProcessors[documentKey].ProcessorData.ProcessDataID, _processor.DicProcessors[documentKey].ProcessorData.LogDocID, _processor.DicProcessors[documentKey].ProcessorData.RegistryProcessID));
                        break;
                }
            }
        }

        /// <summary>
        /// Reads xMsg and cMsg from the return and writes them as an error message against the
        /// documents in IdentifyList. Nothing is written unless both a non-blank text and a
        /// positive numeric code are present.
        /// </summary>
        private void LogSefazMessageToAllDocuments(string xml)
        {
            var globalSefazMessageCode = 0;
            // XDocument.Parse throws on malformed XML, and nothing in this method catches that.
            var xmlDocument = XDocument.Parse(xml);

            var globalSefazMessage = xmlDocument.FindElement("xMsg", true, false).ValueOrDefault();

            var globalSefazMessageCodeString = xmlDocument.FindElement("cMsg", true, false).ValueOrDefault();

            // A code that fails to parse, such as "A1", leaves globalSefazMessageCode at 0. The
            // check below then skips logging entirely.
            if (!string.IsNullOrEmpty(globalSefazMessageCodeString) && int.TryParse(globalSefazMessageCodeString, out var codeValue))
            {
                globalSefazMessageCode = codeValue;
            }

            if (!string.IsNullOrWhiteSpace(globalSefazMessage) && globalSefazMessageCode > default(int))
            {
                _processor.IdentifyList.ForEach(key =>
                {
                    IProcessor processorTmp = _processor.DicProcessors[key];
                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.Create(this._processor.ProcessID, this._processor.LogDocID, MessageKindEnum.CTe, StatusMessages.Erro, globalSefazMessageCode, globalSefazMessage));
                });
            }
        }

        /// <summary>
        /// Queries SEFAZ for the key and returns the generated authorization XML. It throws
        /// SEFAZConsultException when no attempt yields a result.
        /// </summary>
        private string ConsultKey(string chCte)
        {
            log.DebugFormat("Iniciando consulta da chave: " + chCte);

            string autXml = string.Empty;
            var loop = 1;
            var moveOnStatus = false;
            var jobVO = (TorrelioCteJobVO)_processor.TorrelioJob;

            // Allows at most three attempts. loop starts at 1 and increases after each try, so
            // three empty or failed attempts end with loop at 4. A non-empty result stops the loop
            // early.
            while (!moveOnStatus && loop < 4)
            {
                try
                {
                    // A fresh connection object is filled from the job's output connection on
                    // every attempt.
                    JalvaTec.Services.Business.OutputConnection.CteConnectionVO cteConnection = new JalvaTec.Services.Business.OutputConnection.CteConnectionVO();

                    #region Preenche informações para consulta automática do CT-e

                    // This cast is inside the try block. A non-CteConnectionVO output connection
                    // is therefore logged and retried like a webservice failure, and it ends in
                    // SEFAZConsultException.
                    CteConnectionVO cteConn = (CteConnectionVO)_processor.TorrelioJob.TorrelioLinkComponent.OutputConnection;

                    cteConnection.CabConsultation = cteConn.CabVersionConsultation;

                    cteConnection.cteConsultation = cteConn.cteConsultation;

                    cteConnection.ConnectionCte400 = cteConn.ConnectionCte400;

                    cteConnection.ambientType = (int)cteConn.AmbientType;

                    cteConnection.uf = (int)cteConn.Uf;

                    cteConnection.UseOnlyDefaultNamespace = cteConn.UseOnlyDefaultNamespace;

                    // The UF is taken from the key after its prefix is removed. The same stripped
                    // key is used to generate the CT-e below.
                    var uf = WSCTeManager.GetUFFromDocumentKey(chCte.RemoveDocumentKeyPrefix());

                    var xmlRetorno = WSCTeManager.GetWsConsultaSynchronous(cteConnection, jobVO.CertficateName, uf);
                    autXml = WSCTeManager.ReturnConsultAndGenerateCTe(xmlRetorno, chCte.RemoveDocumentKeyPrefix(), cteConnection);
                    #endregion

                    log.DebugFormat("Finalizando consulta: " + autXml);

                    // An empty result without an exception causes an immediate retry, with no
                    // pause.
                    moveOnStatus = !string.IsNullOrEmpty(autXml);
                }

                catch (Exception ex)
                {
                    log.ErrorFormat("Erro Consultando na SEFAZ o documento {0} - Detalhes: {1}", chCte, HelperXml.FormatExceptionMsg(ex));
                    // The one-second pause applies only after an exception.
                    Thread.Sleep(1000);
                }

                loop++;
            }

            // After the loop, loop is greater than 3 only when all three attempts ran. A blank
            // result at that point raises the exception instead of returning an empty string.
            if (loop > 3 && string.IsNullOrWhiteSpace(autXml))
            {
                throw new JalvaTec.eForms.VO.SEFAZConsultException("Webservice indisponível");
            }

            return autXml;
        }

        #endregion Métodos

        #region ReceiverProcessor

        //Processa o retorno dos documentos que retornaram com problemas na consulta de duplicidade
        public void ProcessReturnConsultDuplicity(string strRec, bool IsFakeReturn, BatchVO batch)
        {
            // Most database writes in this method are queued on this manager with AddMethod and
            // run together later by InvokeTransactionMethods. Queued work does not run until that
            // call.
            ITransactionMethodsManager transactionMethodsManager = (ITransactionMethodsManager)SpringFactory.SpringContextManager.Instance.GetObjectFromContext("Receive", "TransactionMethodsManager");

            // Passed to ProcessAuth and read at the end. Each key that is present by then is
            // turned into a processor and enqueued.
            IDictionary<ProcessorDTO, ProcessVO> autProdictor = new Dictionary<ProcessorDTO, ProcessVO>();

            List<string> documents = new List<string>();

            var autorizados = 0;

            var eLotXml = _processor.eLotXml;

            // Falls back to loading the batch XML still marked InProcessing when the processor
            // holds no copy in memory.
            if (string.IsNullOrEmpty(eLotXml))
            {
                eLotXml = _xmlHelperCTe.GetBatchXml(batch.Id, BatchStatusEnum.InProcessing, _processor.TorrelioJob);
            }

            XDocument retConsult = XDocument.Parse(strRec);
            XDocument retConsultFull = XDocument.Parse(eLotXml);
            //verifica se tem a tag CTeSimp para ter o caminho exato a busca as informações
            bool isCteSimp = retConsultFull.ElementExists("CTeSimp");
            log.Debug(string.Format("Lote {0} com duplicidade, será efetuado uma consulta.", batch.Id));

            #region Processar informações da duplicidade
            //Recupera o processamento atual do log document
            ProcessVO currentProcess =
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetProcess(_processor.LogDocID, ProcessorEnum.CTeSend));

            // Attaches the current process's log document to the batch. ProcessoReject reads it in
            // both the normal path and the catch block.
            batch.LogDocument = currentProcess.LogDocument;

            var xmlProtocol = string.Empty;
            var xmlConfirmed = string.Empty;
            var xmlAuthorized = string.Empty;
            XElement cte = null;

            var cstat = 0;
            //verifica se tem a tag CTeSimp para ter o caminho exato a busca as informações
            if (isCteSimp)
                cte = retConsultFull.FindElement("CTeSimp");
            else
                cte = retConsultFull.FindElement("CTe");

            XDocument Xret = XDocument.Parse(strRec);
            // A missing or non-numeric cStat leaves cstat at 0.
            int.TryParse(Xret.FindElement("cStat").ValueOrDefault(), out cstat);
            string msgDescription = _xmlHelperCTe.GetDynamicMessage(cstat, Xret.FindElement("xMotivo").ValueOrDefault(), null);

            var documentKey = currentProcess.LogDocument.DocumentKey;
            // Builds the infCte Id form, "CTe" followed by the key, used later to match the lot's
            // CT-e element.
            var infCteId = "CTe" + documentKey;

            try
            {
                // The consultation, authorization and rejection steps run only when HasStatus
                // returns false for the default status value. Otherwise execution goes straight to
                // the auto-reprocess check and the batch update.
                if (!_databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.HasStatus(currentProcess.LogDocId, default(LogDocumentStatusEnum))))
                {
                    // For a 204 return, the duplicity message and the Duplicated status are queued
                    // before the consultation. They are committed even if the document turns out
                    // to be authorized.
                    if (cstat == 204)
                    {
                        transactionMethodsManager.AddMethod(() => _servicesPool.LogDocumentMessageService.Create(this._processor.ProcessID, this._processor.LogDocID, MessageKindEnum.CTe, StatusMessages.Erro, 204, msgDescription, MessageType.Geral, currentProcess));
                        transactionMethodsManager.AddMethod(() => _servicesPool.LogDocumentStatusService.Create(_processor.ProcessID, _processor.LogDocID, cstat, LogDocumentStatusEnum.Duplicated, currentProcess));
                    }

                    //Consulta o documento automaticamente na SEFAZ
                    var autXml = ConsultKey(documentKey);

                    log.DebugFormat("Consulta realizada " + autXml);

                    // This is a literal text search, not an XML read. The tag must appear exactly
                    // as "<cStat>100</cStat>", at a position past the first character.
                    if (!string.IsNullOrEmpty(autXml) && autXml.IndexOf("<cStat>100</cStat>") > 0)
                    {
                        // The digest in the consultation result identifies which signed send XML
                        // SEFAZ actually authorized.
                        string digVal = XDocument.Parse(autXml).FindElement("digVal").ValueOrDefault();

                        ProcessVO authorizedProcess = null;
                        List<ProcessVO> processList = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetProcessList(_processor.LogDocID, ProcessorEnum.CTeSend));
                        // Each CTeSend process for the log document is loaded with its stored XML,
                        // and its DigestValue is compared with digVal. The first match wins and
                        // the loop stops.
                        foreach (ProcessVO sendProcess in processList)
                        {
                            sendProcess.ProcessData = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetById(sendProcess.ProcessDataId));
                            XDocument sendDocLegacy = XDocument.Parse(_xmlHelperCTe.RemoveNamespaceFromXml(sendProcess.ProcessData.DocumentLegacy));
                            var sendDigVal = sendDocLegacy.FindElement("DigestValue").ValueOrDefault();
                            // Overwritten on every pass. When no process matches, xmlConfirmed
                            // ends up holding the last process's stripped XML.
                            xmlConfirmed = _xmlHelperCTe.RemoveNamespaceFromXml(sendProcess.ProcessData.DocumentLegacy);
                            if (sendDigVal == digVal)
                            {
                                // A digest match overrides the returned cStat with 100 and clears
                                // the message. It also switches _processor's ProcessID,
                                // ProcessDataID, RegistryProcessID and eXml to the matched send
                                // process.
                                cstat = 100;
                                xmlProtocol = _xmlHelperCTe.GetRetReceptionPatternCTe(autXml);
                                msgDescription = null;
                                authorizedProcess = sendProcess;
                                xmlAuthorized = sendProcess.ProcessData.DocumentLegacy;
                                _processor.ProcessID = authorizedProcess.Id;
                                _processor.ProcessDataID = authorizedProcess.ProcessDataId;
                                _processor.RegistryProcessID = authorizedProcess.RegistryProcessId;
                                _processor.eXml = sendProcess.ProcessData.DocumentLegacy;
                                // If the lot's infCte Id equals either the prefixed or the bare
                                // key, the lot's CT-e element is used as the authorized and
                                // confirmed XML. An infCte without an Id attribute makes this line
                                // throw, and execution lands in the catch block.
                                string batchInfCteId = cte.FindChild("infCte").Attributes("Id").FirstOrDefault().Value;
                                if (batchInfCteId.Equals(infCteId) || batchInfCteId.Equals(documentKey))
                                {
                                    xmlAuthorized = cte.ToString();
                                    xmlConfirmed = _xmlHelperCTe.RemoveNamespaceFromXml(cte.ToString());
                                }
                                autorizados++;
                                break;
                            }
                            else
                            {
                                // For a non-matching process, the protocol falls back to the raw
                                // duplicity return.
                                xmlProtocol = strRec;
                            }
                        }
                        // With no digest match, only a log line is written. cstat keeps the
                        // returned value, for example 204, so the document goes to ProcessoReject
                        // below.
                        if (authorizedProcess == null)
                        {
                            log.DebugFormat("Rejeição: {0}", MessageFactory.Geral.GetMessage((int)Messages.Message230));
                        }
                    }

                    else if (!string.IsNullOrEmpty(autXml))
                        transactionMethodsManager.AddMethod(() => _servicesPool.LogDocumentMessageService.Create(this._processor.ProcessID, this._processor.LogDocID, MessageKindEnum.CTe, StatusMessages.Erro, int.Parse(XDocument.Parse(autXml).FindElement("cStat").Value), null, MessageType.Geral, currentProcess));
                    else
                        transactionMethodsManager.AddMethod(() => _servicesPool.LogDocumentMessageService.Create(this._processor.ProcessID, this._processor.LogDocID, MessageKindEnum.Geral, StatusMessages.Erro, (int)Messages.MSG106_FALHA_COMUNICACAO_SEFAZ, null, MessageType.Geral, currentProcess));

                    Thread.Sleep(10);

                    // cstat is 100 here after a digest match, or when the return itself carried
                    // 100.
                    if (cstat.Equals(100))
                    {
                        ProcessAuth(batch, transactionMethodsManager, autProdictor, msgDescription, xmlProtocol, xmlConfirmed, xmlAuthorized, cstat, infCteId);

                        TorrelioJobVO job = _processor.TorrelioJob;
                        // The emission is sent to PowerBI only when the job enables
                        // TORRELIOSpaceDataAnalysis. It carries the confirmed XML and the protocol
                        // chosen above.
                        if (job.JobConfigXmlObject.Fields.TORRELIOSpaceDataAnalysis)
                        {
                            CTeEmissionContext context = new CTeEmissionContext()
                            {
                                JobId = job.Id,
                                ClientId = job.PowerBIConfigObject.ClientId,
                                ClientSecret = job.PowerBIConfigObject.ClientSecret,
                                DocumentKey = _processor.DocumentKey,
                                DocumentLegacy = xmlConfirmed,
                                RetXml = xmlProtocol,
                                DocumentType = JalvaTec.eForms.VO.PowerBI.Enum.DocumentTypeEnum.Documento
                            };

                            PowerBIManager.InsertCTeEmission(context);


                        }
                    }
                    //Caso retorne qualquer coisa que não seja 100, adiciona o lote na fila de rejeitados
                    else
                    {
                        // Any other cStat rejects the document using the lot XML and the protocol
                        // built above.
                        ProcessoReject(transactionMethodsManager, documentKey, infCteId, cstat, msgDescription, eLotXml, xmlProtocol, batch.LogDocument);
                    }
                }
                // Runs whether or not the consultation happened, using the final cstat. After a
                // digest match that cstat is 100.
                HelperXml.VerifyProcessForAutoReprocess(this._processor.ProcessID, cstat, _processor.LogDocID, false, this.log, Convert.ToInt32(_processor.TorrelioJob.Kind));

                log.Debug(string.Format("Terminou de processar o documento {0} do lote id {1}", documentKey, batch.Id));

                // The batch status update is queued last. The single commit that follows therefore
                // writes it together with every method queued earlier.
                batch.BatchStatus = BatchStatusEnum.Received;
                batch.Id = Convert.ToInt64(batch.Id);
                transactionMethodsManager.AddMethod(() => _servicesPool.BatchService.UpdateById(batch, batch.GetPropertyInfo(() => batch.BatchStatus)));
                _databaseFacade.InvokeTransactionMethods(transactionMethodsManager, NHibernate.FlushMode.Commit);

                // The log document is marked Finalized in its own call, outside the queued
                // transaction.
                var logDocument = new LogDocumentVO() { Id = _processor.LogDocID, DocumentStatus = (int)LogDocumentPendingStatusEnum.Finalized };
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.UpdateById(logDocument, logDocument.GetPropertyInfo(() => logDocument.DocumentStatus)));

                IFormsBatchQueueManager batchQueueManager = (IFormsBatchQueueManager)ConnectorServiceThreadManager.Instance.CreateThread("FormsBatchQueueManager", "GLF", ThreadPriority.Normal, false, null);

                // Processors are enqueued only when a digest match counted at least one
                // authorization.
                if (autorizados > 0)
                {
                    foreach (var processorData in autProdictor.Keys)
                    {
                        // Copies the IDs of the mapped ProcessVO onto the DTO before the processor
                        // is created from it.
                        processorData.ProcessID = autProdictor[processorData].Id;
                        processorData.ProcessDataID = autProdictor[processorData].ProcessDataId;

                        // The Spring object name comes from the process kind and the job. The DTO
                        // is passed as the constructor argument.
                        IProcessor processor = (IProcessor)SpringFactory.SpringContextManager.Instance.GetObject
                            (SpringObjectsConstants.GetProcessorNameByType(autProdictor[processorData].Kind, _processor.TorrelioJob), new object[] { processorData });

                        // FormsProcessorDTO instances go to the batch queue manager thread. All
                        // other DTOs go to the processor's ColdQueue.
                        if (processorData is FormsProcessorDTO)
                        {
                            batchQueueManager.EnqueueProcessor(processor);
                        }

                        else
                        {
                            _processor.QueueManager.ColdQueue.Enqueue(processor);
                        }
                    }
                }

                log.DebugFormat("Lote: {0} atualizado no banco de dados com intervalo de processamento de {1}", batch.Id, DateTime.Now - batch.BatchDate);
                MemoryHelper.FreeMemoryOfProcessors(_processor);
            }
            catch (Exception ex)
            {
                // On any failure, the log document is finalized and the batch is set to Received
                // directly. The document is then rejected through the same transaction manager.
                log.DebugFormat("Erro no processamento do retorno da consulta de duplicidade do lote ID {0} Detalhes: {1}", _processor.LotID, ExceptionHelper.FormatExceptionMsg(ex));
                // Uses the lot's CT-e element as the confirmed XML for the rejection. If the lot
                // had neither a CTeSimp nor a CTe element, cte is null here and this call throws
                // out of the method.
                xmlConfirmed = _xmlHelperCTe.RemoveNamespaceFromXml(cte.ToString());
                var logDocument = new LogDocumentVO() { Id = _processor.LogDocID, DocumentStatus = (int)LogDocumentPendingStatusEnum.Finalized };
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.UpdateById(logDocument, logDocument.GetPropertyInfo(() => logDocument.DocumentStatus)));
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.BatchService.SetBatchStatus(Convert.ToInt64(batch.Id), BatchStatusEnum.Received));
                ProcessoReject(transactionMethodsManager, documentKey, infCteId, cstat, msgDescription, xmlConfirmed, xmlProtocol, batch.LogDocument);
                // If the failure came before the commit in the try block, methods queued there,
                // such as the 204 message and the Duplicated status, are committed now along with
                // the rejection, using FlushMode.Auto.
                _databaseFacade.InvokeTransactionMethods(transactionMethodsManager, NHibernate.FlushMode.Auto);
            }
            #endregion Processar informações da duplicidade
        }

        /// <summary>
        /// XmlDocument's indexer returns the first child element with the given name. At document
        /// level that can only be the root. For example, group "protCTe" on XML whose root is
        /// retCTe returns null.
        /// </summary>
        private XmlNode GetXmlNode(string xml, string group)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            XmlNode protocoloCTe = doc[group];
            return protocoloCTe;
        }

        #endregion ReceiverProcessor
    }
}

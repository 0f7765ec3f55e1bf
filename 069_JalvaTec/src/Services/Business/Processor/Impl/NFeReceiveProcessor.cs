/*
 * Polls the SEFAZ web service for the result of an NF-e lot that was already sent, and settles
 * every document in it. Process resolves the output connection, runs Abort, and checks
 * AllowProcess. VerifyReturn then queries by nRec and either re-enqueues the processor or finishes
 * the lot through ProcessReturn, RejectProcessors, ValidSchemaXML or the lot-not-found path.
 * Documents that time out or stay pending can be consulted one by one and settled through a
 * synthesized return. Most database writes of a step are gathered in a sameTransactionMethods list
 * and run by a single InvokeDAOMethods call.
 */
using Newtonsoft.Json;
using Oblato.Parser;

using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.Services.Business.NFeSend;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.User;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.eForms.Services;
using JalvaTec.eForms.Services.Business.FSDA;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.Services.Cache.OutDocuments;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eFormsMessages;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using log4net;
using JalvaTec.eForms.Services.Business.Abort;
using JalvaTec.eForms.Services.Business.SELDERIX;
using JalvaTec.eForms.ServicesManager;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using System.Data.SqlClient;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.PowerBI;
using JalvaTec.eForms.Services.Business.PowerBI.Context.NFe;
using JalvaTec.eForms.Services.ConciliacaoFiscalFinanceira;
using JalvaTec.eForms.VO.PowerBI.Enum;
using System.Xml;

namespace JalvaTec.Services.Business.Processor.Impl
{
    #region NFeReceiveProcessor

    /// <summary>
    /// One instance follows one lot across many queue passes, so its fields carry state between
    /// calls: the cached connection and its cache marker, the re-query counter, the queue choice
    /// and the offline-log throttle. The lot itself lives in the NFeProcessorVO taken from the base
    /// class. Its IdentifyList and DicProcessors are keyed by the same document keys, and both
    /// shrink together when documents leave the lot early.
    /// </summary>
    internal class NFeReceiveProcessor : AbstractProcessor, IProcessor
    {
        /// <summary>
        /// Typed view of _processorVO, reassigned at the start of every Process call; every other
        /// method reads it and assumes Process has already run in this instance.
        /// </summary>
        private NFeProcessorVO processor;
        /// <summary>
        /// Static, so all instances share one user service; only CreateColdUserAutomatic uses it.
        /// </summary>
        private static IUserService _userService = (IUserService)ConnectorServiceFactory.Instance.GetService(ServiceConst.User);
        private ILog log = LogFactory.Instance.GetLogger(LogFactory.ReceiveLog);
        private IConfigService _configService = (IConfigService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Config);
        /// <summary>
        /// Creates the separate lots used when part of the documents is settled by a synthesized
        /// return while the rest stays in this lot.
        /// </summary>
        private LotManager _lotManager = new LotManager();
        /// <summary>
        /// Output connection for this lot. It is resolved in Process and reused until
        /// OutCacheManager reports a newer cache time. SEFAZ calls, the XSD path, the pedRec
        /// header, statistics and unstable-connection marks all read it.
        /// </summary>
        private NfeConnectionVO connection;

        /// <summary>
        /// Indica se o processador atual vai enfileirar documentos no processador de retorno de recepcao
        /// </summary>
        private Boolean _enqueueInRet;

        /// <summary>
        /// Controle utilizado quando o processador precisa do cache do job.
        /// </summary>
        private DateTime _cacheDate = DateTime.Now;

        /// <summary>
        /// Contador da quantidade de revalidações de um mesmo documento
        /// </summary>
        private Byte _countReSend;

        /// <summary>
        /// Data do último log de conexão offline
        /// </summary>
        private DateTime _lastOfflineLog = DateTime.MinValue;

        /// <summary>
        /// Only stores the VO; the typed processor and the connection are set later, inside
        /// Process.
        /// </summary>
        public NFeReceiveProcessor(ProcessorVO processorVO) : base(processorVO) { }

        #region Método Principal

        /// <summary>
        /// Runs one pass for the lot. The order matters: the connection must be resolved before
        /// Abort and AllowProcess, which both read it. FirstTimeExecution is stamped on the first
        /// pass so that later timeouts measure the total time spent in reception.
        /// </summary>
        public void Process()
        {
            try
            {
                processor = (NFeProcessorVO)_processorVO;

                // Resolves the connection on the first pass and again whenever the output cache
                // was reloaded after _cacheDate. Abort compares against the same _cacheDate, so
                // advancing it here means Abort only reloads the job if the cache changes again
                // between the two checks.
                if (connection == null || (_cacheDate < OutCacheManager.Instance.InstanceCacheTime))
                {
                    // The character at index 37 of the first key is taken as the emission type,
                    // and all documents of the lot are treated as sharing it. For the two SVC
                    // types, the job's SVC connection is looked up first, and the job's own output
                    // connection is the fallback when that lookup returns null.
                    String tpEmis = processor.IdentifyList[0].Substring(37, 1);
                    if (tpEmis.IsIn(DocumentTpEmis.SVCAN, DocumentTpEmis.SVCRS))
                    {
                        connection = OutputConnectionManager.Instance.GetNFeSVCConnection(Convert.ToInt32(tpEmis), ((TorrelioNfeJobVO)processor.TorrelioJob).SVCConnection) ?? (NfeConnectionVO)_processorVO.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
                    }
                    else
                    {
                        connection = (NfeConnectionVO)_processorVO.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
                    }

                    _cacheDate = OutCacheManager.Instance.InstanceCacheTime;
                }

                // A default DateTime has year 1, so this detects the first pass.
                // FirstTimeExecution then anchors the 20 minute limits in VerifyReturn and the
                // timeouts checked in Abort.
                if (processor.FirstTimeExecution.Year == 1)
                    processor.FirstTimeExecution = DateTime.Now;

                // Abort returning true means the lot needs no further passes: either every
                // document was aborted, or the last ones were settled by a synthesized return. The
                // unstable-connection mark is dropped and the processor is not re-enqueued.
                if (Abort())
                {
                    if (((TorrelioNfeJobVO)processor.TorrelioJob).EnableSefazUnstableControl) UnstableConnectionManager.Instance.TryToRemoveUnstableConnection(connection.id, processor.TorrelioJob.CertName, "1");
                    return; //Caso o processo tenha sido abortado aqui ele já finaliza e volta para o for
                }

                // If the lot may not run yet, the processor goes back to its queue after a 10 ms
                // pause. LastExecution is left untouched, so the wait measured in AllowProcess
                // keeps counting from the previous real query.
                if (!AllowProcess())
                {
                    Thread.Sleep(10); //10 milliseconds
                    Enqueue();
                    return;
                }

                // Stamped before VerifyReturn so that both the reconsult interval and the five
                // minute not-found wait in AllowProcess start at this query.
                processor.LastExecution = DateTime.Now;

                // VerifyReturn returns false when the lot left the queue for good (settled,
                // rejected or failed). That is when the connection's unstable mark can be dropped;
                // true means the lot was re-enqueued.
                if (!VerifyReturn() && ((TorrelioNfeJobVO)processor.TorrelioJob).EnableSefazUnstableControl)
                {
                    UnstableConnectionManager.Instance.TryToRemoveUnstableConnection(connection.id, processor.TorrelioJob.CertName, "1");
                }
            }
            catch (SEFAZConsultException ex)
            {
                // SEFAZ consult failures are only logged and the processor is not re-enqueued
                // here; exception types other than these two are not caught in this method.
                log.DebugFormat("Ocorreu um erro ao contactar o Webservice da SEFAZ. Detalhes: {0}", ex.Message);
            }
            catch (DataBaseException exc)
            {
                // A database failure stores the exception on the VO and puts the processor at the
                // head of the queue, so the same pass is retried first. VerifyReturn, and
                // ValidSchemaXML through it, rethrow DataBaseException so that it arrives here.
                ProcessorData.DBException = exc;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }

        #endregion Método Principal

        /// <summary>
        /// Verifica se pode processar o lote atual. Lote não localizado na sefaz aguarda cinco minutos,
        /// conexão offline ou intervalo de reconsulta ainda não atingido também impedem o processamento.
        /// </summary>
        /// <returns></returns>
        private Boolean AllowProcess()
        {
            // now is the time elapsed since the last real query, not a clock time. Example: with
            // LotNotFound set and the last query 3 minutes ago, this returns false; at 6 minutes
            // the check moves on to the connection status.
            TimeSpan now = DateTime.Now.Subtract(processor.LastExecution);
            if (processor.LotNotFound && now.TotalMinutes < 5)
            { //Lote não encontrado na sefaz, aguarda cinco minutos para recomeçar
                return false;
            }
            else if (!SettingsNFeOutputConnectionStatusManager.Instance.IsOnline(processor.TorrelioJob.CertName, connection.id))
            {
                // The offline message is written at most once every 60 seconds per instance,
                // because this branch runs on every queue pass while the connection stays offline.
                if (DateTime.Now.Subtract(_lastOfflineLog).TotalSeconds >= 60)
                {
                    log.DebugFormat("Conexão {0} está configurada como offline, o processo de RETORNO da RECEPÇÃO do lote {1} será reenfileirado", connection.name, processor.LotID);
                    _lastOfflineLog = DateTime.Now;
                }
                return false;
            }

            // A reconsult interval below 1 falls back to 10 seconds. Example: interval 0 and a
            // last query 7 seconds ago gives 7 >= 10, which is false, so Process re-enqueues; at
            // 10 seconds the method returns true.
            int interval = ((TorrelioNfeJobVO)processor.TorrelioJob).ReconsultInterval < 1 ? 10 : ((TorrelioNfeJobVO)processor.TorrelioJob).ReconsultInterval;
            return now.TotalSeconds >= interval;
        }

        /// <summary>
        /// Enfileira o processador na fila de recepção ou de retorno da recepção
        /// </summary>
        private void Enqueue()
        {
            // _enqueueInRet is only set on the lot-not-found path in VerifyReturn and is never
            // cleared. From then on every requeue goes to the return-of-reception queue, and both
            // the lot VO and each document's VO are flagged as being in it.
            if (_enqueueInRet)
            {
                processor.InRetRecQueue = true;
                processor.IdentifyList.ForEach(delegate (String key)
                {
                    IProcessor dicProc = processor.DicProcessors[key];
                    dicProc.ProcessorData.InRetRecQueue = true;
                });

                processor.QueueManager.RetRecQueue.Enqueue(this);
            }
            else
                processor.QueueManager.ReceiveQueue.Enqueue(this);
        }

        /// <summary>
        /// Verifique se a nota foi recepcionada ou rejeitada
        /// </summary>
        /// <returns></returns>
        private Boolean VerifyReturn()
        {
            // Sends the consReciNFe query for the lot's nRec and routes the lot by cStat. Returns
            // true when the processor was put back in a queue, and false when the lot was finished
            // in this call, by whatever path.
            try
            {
                log.DebugFormat("Verificando retorno do processamento do lote: {0} - Processo: {1}", processor.LotID, processor.ProcessID);

                XmlManipulation xmlMan = new XmlManipulation();
                // nRec is read from the stored reception response of the send step; CreatePedRec
                // builds the query XML from it.
                String nrec = xmlMan.TagSeek(processor.eReceptionXml, "nRec");
                String strRecRecepcao = CreatePedRec(nrec);
                int cstat = 0;
                String strRec = string.Empty;
                Boolean isFakeReturn = false;

                // Starts at the current time and is overwritten right after the web service
                // returns, so it ends up holding the return time used by the unstable-connection
                // check below.
                DateTime wsSendCallDatetime = DateTime.Now;

                try
                {
                    //recupera o retorno da receitaa
                    ILog logWS = LogFactory.Instance.GetLogger(LogFactory.WSParams);
                    logWS.DebugFormat("Disparando consulta para o lote: {0}", processor.LotID);
                    logWS.DebugFormat("Parâmetros passado ao WS RetRecepcao - DADOS: {0} - LOTEID: {1}", strRecRecepcao, processor.LotID);

                    // The first two characters of the first key, once its prefix is removed, are
                    // passed to CallRetReceipt as an integer. Example: a key starting with 35
                    // passes 35.
                    var docKeyDivisionLogic = processor.IdentifyList[0].RemoveDocumentKeyPrefix().Substring(0, 2);
                    strRec = WSNFeManager.CallRetReceipt(connection, processor.TorrelioJob.CertName, Convert.ToInt32(docKeyDivisionLogic), strRecRecepcao);
                    wsSendCallDatetime = DateTime.Now;

                    //grava o retorno
                    logWS.DebugFormat("Retorno SEFAZ para o lote {0} - RETORNO: {1}", processor.LotID, strRec);

                    // cStat must parse as an integer. A response without it throws and falls into
                    // the catch below, as does a parse failure in LogSefazMessageToAllDocuments,
                    // so a call that was answered can still end as cStat 999.
                    cstat = int.Parse(xmlMan.TagSeek(strRec, "cStat"));

                    LogSefazMessageToAllDocuments(strRec);
                    // The lot-level SEFAZ message is logged from the raw response before
                    // FixRetConsReciNFe rewrites it; later steps parse the rewritten text.
                    strRec = HelperXml.FixRetConsReciNFe(strRec);
                }
                catch (Exception reTryException)
                {
                    // Any failure of the call or of reading its answer lands here. A timeout alert
                    // may be raised, and each document gets a retry message in central or regular
                    // wording. cStat 999 is then set, so the result still goes through the same
                    // classification as a real answer.
                    WSNFeManager.VerifyTimeoutExceptionAlert(reTryException, "retorno da recepção", connection);

                    processor.IdentifyList.ForEach(delegate (String key)
                    {
                        IProcessor recProcessor = processor.DicProcessors[key];

                        //Antigo mecanismo de atualização de mensagem durante timeout.
                        if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                            MessagesManager.InsertLogMessage(recProcessor, Messages.NFeCentralRetryConnectionReceipt, StatusMessages.Erro);
                        else
                            MessagesManager.InsertLogMessage(recProcessor, Messages.NFeRetryConnectionReceipt, StatusMessages.Erro);
                    });

                    processor.LastLogEntry = DateTime.Now;
                    log.ErrorFormat("Erro consultando resultado de processamento do lote {0} na URL {1}. Detalhes: {2}", processor.LotID, connection.nfeRegress, HelperXml.FormatExceptionMsg(reTryException));
                    cstat = 999;
                }

                log.DebugFormat("Recebeu retorno do web service CSTAT: {0}", cstat);

                // Codes in SendManager.cStats, plus 103 and 105, keep the lot waiting. The lot is
                // logged, optionally marked unstable, and re-enqueued unless one of the time
                // limits below ends it. Every other code goes to the rejection and result
                // branches.
                if (SendManager.cStats.Contains(cstat) || cstat == 105 || cstat == 103)
                { //Se não for rejeição
                    if (cstat == 105 || cstat == 103)
                    {
                        log.DebugFormat("Lote: {0} em processamento. CSTAT: {1}", processor.LotID, cstat);

                        // LotInProcessing is set for 103 and 105 only; tolerated codes leave it
                        // unchanged.
                        processor.LotInProcessing = true;
                    }
                    else
                    {
                        log.DebugFormat("CSTAT tolerado");
                    }

                    if (((TorrelioNfeJobVO)processor.TorrelioJob).EnableSefazUnstableControl)
                    {
                        // OfflineTime takes the job value when it is positive, otherwise the
                        // connection value when that is positive, otherwise 0.
                        // ConnectionOfflineDelay keeps the connection value when it is 0 or more,
                        // and defaults to 500 ms only when it is negative.
                        var OfflineTime = ((TorrelioNfeJobVO)processor.TorrelioJob).ConnectionOfflineTime > 0 ? ((TorrelioNfeJobVO)processor.TorrelioJob).ConnectionOfflineTime : connection.ConnectionOfflineTime > 0 ? connection.ConnectionOfflineTime : 0;
                        var ConnectionOfflineDelay = connection.ConnectionOfflineDelay >= 0 ? connection.ConnectionOfflineDelay : 500;
                        // The send time recorded on the VO is used when it is set. Otherwise the
                        // local return time is used, the difference is 0, and nothing is marked.
                        // Example: sent at 12:00:00.000, returned at 12:00:01.200, delay 500 gives
                        // 1200 > 500, which marks the connection unstable.
                        var SendDateTime = processor.WsSendCallDatetime > DateTime.MinValue ? processor.WsSendCallDatetime : wsSendCallDatetime;
                        if ((wsSendCallDatetime - SendDateTime).TotalMilliseconds > ConnectionOfflineDelay)
                            UnstableConnectionManager.Instance.AddUnstableConnection(connection.id, OfflineTime, processor.TorrelioJob.CertName, "1");
                    }

                    // The message for this cStat is built once and then logged with error status
                    // on every document of the lot.
                    string xMotivo = HelperXml.GetDynamicMessage(new NFeSendFactory(), cstat, "", strRec);

                    processor.IdentifyList.ForEach(delegate (String key)
                    {
                        IProcessor recProcessor = processor.DicProcessors[key];
                        MessagesManager.InsertLogMessage(recProcessor, MessageFactoryType.NFe, StatusMessages.Erro, cstat, xMotivo);
                    });

                    //Liberação de variavel para não estourar o limite de memória
                    HelperXml.FreeMemory(new List<IProcessor>(processor.DicProcessors.Values));

                    // _countReSend is 0 only on the first waiting pass, which starts the five
                    // minute window in StartDateReQueue. Because it is a Byte, it wraps back to 0
                    // after 255 increments, and that restarts the window on the following pass.
                    if (_countReSend == 0)
                        processor.StartDateReQueue = DateTime.Now;

                    TimeSpan tGastoReconsulta = DateTime.Now.Subtract(processor.StartDateReQueue);

                    // After five minutes of waiting, the lot's documents are consulted one by one;
                    // once 20 minutes have passed since FirstTimeExecution, not-found answers
                    // count as final too. True from ConsultStatusForUnstableRetRecept means no
                    // document is left in this lot, so the pass ends without a requeue. Otherwise
                    // the window restarts.
                    if (tGastoReconsulta.TotalMinutes >= 5)
                    { //A cada 5 minutos vai na sefaz pra descobrir o status dos outros documentos do lote
                        log.DebugFormat("Consultando documentos que estão pendentes de retorno no lote Id {0} ", processor.LotID);
                        if (ConsultStatusForUnstableRetRecept(DateTime.Now.Subtract(processor.FirstTimeExecution).TotalMinutes >= 20))
                        {
                            log.DebugFormat("Encontrados o status final de todos os documentos do lote Id {0} ", processor.LotID);
                            return false;
                        }

                        processor.StartDateReQueue = DateTime.Now;
                    }

                    // After 20 minutes in reception, the whole lot is rejected with cStat 37.
                    // cStat and xMotivo in the return are rewritten by exact text replacement, so
                    // each rewrite only applies when the tag appears in exactly that form.
                    // Example: <cStat>105</cStat> becomes <cStat>37</cStat>.
                    int timeOut = 20;
                    TimeSpan timeInReception = DateTime.Now.Subtract(processor.FirstTimeExecution);
                    if (timeInReception.TotalMinutes >= timeOut)
                    {
                        var xRet = strRec.Replace("<cStat>" + cstat + "</cStat>", "<cStat>37</cStat>").Replace("<xMotivo>" + xMotivo + "</xMotivo>", "<xMotivo>Tempo limite de " + timeOut + " minutos para espera do retorno atingido</xMotivo>");
                        cstat = 37;

                        RejectProcessors(cstat, xRet);

                        UnstableConnectionManager.Instance.TryToRemoveUnstableConnection(connection.id, processor.TorrelioJob.CertName, "1");

                        return false;
                    }

                    // Counts waiting passes so that the five minute window above is started only
                    // once.
                    _countReSend++;
                    Enqueue();
                    return true;
                }
                else
                {   //Rejeição ou pendencia de schema
                    // Schema rejections 215 and 225 get one local validation pass per lot.
                    // SchemaValidated is set when ValidSchemaXML resends, so a repeated 215 or 225
                    // falls to the next branch, where both are above 200 and reject every
                    // document.
                    if (cstat.IsEqualsAny(215, 225) && !processor.SchemaValidated)
                    {
                        ValidSchemaXML(processor.eLotXml, cstat, strRec);
                        return false;
                    }
                    else if (cstat > 200 || cstat.IsEqualsAny(108, 109, 114))
                    {
                        // Codes above 200, and 108, 109 and 114, finish the lot as rejected, with
                        // every document getting the same cStat and message.
                        RejectProcessors(cstat, strRec);
                        return false;
                    }
                    else
                    {
                        switch (cstat)
                        {
                            case 104:
                                log.DebugFormat("Lote: {0} processado com sucesso", processor.LotID);
                                // The lot was processed, and the return holds one protNFe per
                                // document; ProcessReturn handles them against the full lot.
                                // isFakeReturn is false here, so 999 entries go through the
                                // duplicate consult in ProcessReturn.
                                ProcessReturn(strRec, processor.DicProcessors, processor.IdentifyList, processor.LotID, isFakeReturn);
                                return false;

                            case 106:
                                // LotNotFound makes AllowProcess hold the lot for five minutes
                                // from LastExecution. AttemptConsultingCount grows by one on each
                                // 106: the first three answers requeue the lot, and the fourth,
                                // seen with the count at 3, ends it.
                                processor.LotNotFound = true;
                                log.DebugFormat("Lote: {0} não localizado", processor.LotID);
                                if (processor.AttemptConsultingCount == 3)
                                {
                                    log.DebugFormat("Lote: {0} - tempo limite de consultas expirado", processor.LotID);
                                    // Giving up writes the attempt status, the cancel-send status,
                                    // Error lot status and one rejected-send integration per
                                    // document, all in a single transaction.
                                    List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();

                                    ReceiveManager.AddAttemptStatus(processor, sameTransactionMethods);
                                    ReceiveManager.AddCancelSendStatus(processor, cstat, sameTransactionMethods, JalvaTec.eFormsMessages.MessageFactoryType.NFe);
                                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetLotStatus, Convert.ToInt64(processor.LotID), LotStatus.Error));

                                    processor.IdentifyList.ForEach(delegate (String documentKey)
                                    {
                                        //integração de retorno
                                        ERPManager.CreateIntegrationProcess(processor.DicProcessors[documentKey].ProcessorData, ProcessorEnum.IntegrationSendRejected, sameTransactionMethods);
                                    });

                                    processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                                    return false;
                                }

                                processor.AttemptConsultingCount = processor.AttemptConsultingCount + 1;
                                log.DebugFormat("Reconsultando o lote: {0} pela {1} vez", processor.LotID, processor.AttemptConsultingCount);
                                // From here on this instance requeues into the return-of-reception
                                // queue; see Enqueue.
                                _enqueueInRet = true;
                                ReceiveManager.SetAttemptStatus(processor);
                                Enqueue();
                                return true;

                            default:
                                // Any other code is logged as invalid and the lot is retried on a
                                // later pass; this branch has no attempt limit of its own.
                                log.ErrorFormat("Retorno invalido para o lote: {0} - cStat retornado {1}", processor.LotID, cstat);
                                Enqueue();
                                return true;
                        }
                    }
                }
            }
            catch (DataBaseException)
            {
                // Database errors bypass the generic handler below so that Process can requeue the
                // lot at the top instead of failing it.
                throw;
            }
            catch (Exception ex)
            {
                // Any other unexpected error ends the lot with Error status and finalizes each
                // document. For each document it also adds an automatic adjust request, built by
                // CreateAdjustOriginalProcess and CreateAdjustProcess.
                log.ErrorFormat("Erro durante a recepção do lote: {0} - Mensagem: {1}", processor.LotID, ex.ToString());

                List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();

                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetLotStatus, Convert.ToInt64(processor.LotID), LotStatus.Error));

                processor.IdentifyList.ForEach(delegate (String key)
                {
                    IProcessor recProcessor = processor.DicProcessors[key];
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, recProcessor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));

                    log.DebugFormat("Criando ped-ajuste automático para o documento: Chave = {0} - Job: {1}", recProcessor.ProcessorData.DocumentKey, recProcessor.ProcessorData.TorrelioJob.jobName);
                    // The connection id comes from the document's own job output connection, not
                    // from the resolved connection field, and the key is passed without its
                    // prefix.
                    int connectionID = recProcessor.ProcessorData.TorrelioJob.TORRELIOLinkComponent.OutputConnection.id;
                    String documentKey = key.RemoveDocumentKeyPrefix();
                    recProcessor.ProcessorData.ProcessService.AddProcess(CreateAdjustOriginalProcess(connectionID, recProcessor.ProcessorData.TorrelioJob.id, documentKey),
                        new List<NewProcessVO> { CreateAdjustProcess(connectionID, recProcessor.ProcessorData.TorrelioJob.id, documentKey, recProcessor.ProcessorData.LogDocID) });
                });

                // Lot and document statuses commit in one transaction, whereas AddProcess above
                // was called separately for each document.
                processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                return false;
            }
        }

        /// <summary>
        /// Copies a lot-level SEFAZ message (cMsg with xMsg) into every document's log with success
        /// status. It is written only when xMsg is not blank and cMsg parsed to a positive number;
        /// a missing or non-numeric cMsg leaves the code at 0, and then nothing is logged. The XML
        /// parse itself is outside the try, so malformed XML throws to the caller.
        /// </summary>
        private void LogSefazMessageToAllDocuments(string xml)
        {
            int globalSefazMessageCode = 0;

            var strRetReceptionXml = XDocument.Parse(xml);

            try
            {
                globalSefazMessageCode = Convert.ToInt32(strRetReceptionXml.FindElement("cMsg", true, true).ValueOrDefault()); ;
            }
            catch
            {
                //Caso com xMsg e sem cMsg no ret recepcao
                //Deixe o cMsg como zero e a mensagem será indevida.
            }

            string globalSefazMessage = strRetReceptionXml.FindElement("xMsg", true, true).ValueOrDefault();

            if (!string.IsNullOrWhiteSpace(globalSefazMessage) && globalSefazMessageCode > 0)
            {
                processor.IdentifyList.ForEach(delegate (String key)
                {
                    IProcessor recProcessor = processor.DicProcessors[key];

                    //Mensagens de sucesso apresentadas na sefaz no ret rep
                    MessagesManager.InsertLogMessage(recProcessor, MessageFactoryType.Unknown, StatusMessages.Sucesso, MessageType.Success, globalSefazMessageCode, globalSefazMessage);
                });
            }
        }

        /// <summary>
        /// Same rule as LogSefazMessageToAllDocuments, applied to one infProt fragment and one
        /// document. When a message is present, key must exist in processor.DicProcessors or the
        /// lookup throws.
        /// </summary>
        private void LogSefazMessageToDocument(string xml, string key)
        {
            int sefazCodeMessage = 0;

            var strRetReceptionXml = XDocument.Parse(xml);

            try
            {
                sefazCodeMessage = Convert.ToInt32(strRetReceptionXml.FindElement("cMsg", true, true).ValueOrDefault()); ;
            }
            catch
            {
                //Caso com xMsg e sem cMsg no ret recepcao
                //Deixe o cMsg como zero e a mensagem será indevida.
            }
            string sefazMessage = strRetReceptionXml.FindElement("xMsg", true, true).ValueOrDefault();

            if (!string.IsNullOrWhiteSpace(sefazMessage) && sefazCodeMessage > 0)
            {
                IProcessor recProcessor = processor.DicProcessors[key];

                //Mensagens de sucesso apresentadas na sefaz no ret rep
                MessagesManager.InsertLogMessage(recProcessor, MessageFactoryType.Unknown, StatusMessages.Sucesso, MessageType.Success, sefazCodeMessage, sefazMessage);
            }
        }

        /// <summary>
        /// Finishes every remaining document as rejected with one cStat and one message, then sets
        /// the lot to Received, all in one transaction. 215 and 225 record SchemaFail and the
        /// schema-error integration type; other codes record Rejected and the rejected-send
        /// integration.
        /// </summary>
        private void RejectProcessors(Int32 cstat, String strRecRecepcao)
        {
            // Document XML is loaded first because the statistics items built below read
            // ProcessorData.eXml.
            HelperXml.FillXmlDocuments(processor, processor.DicProcessors.Values.ToList());
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();

            var msgDescription = HelperXml.GetDynamicMessage(new NFeSendFactory(), cstat, "", strRecRecepcao);

            processor.IdentifyList.ForEach(delegate (String key)
            {
                IProcessor recProcessor = processor.DicProcessors[key];

                StatisticsItemVO item = new StatisticsItemVO(recProcessor.ProcessorData.eXml,
                    recProcessor.ProcessorData.DocumentKey,
                    StatisticsStatus.Rejected,
                    true,
                    StatisticsDocumentType.Saida,
                    processor.TorrelioJob,
                    connection.ambientType);
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, item));

                MessagesManager.AddLogMessage(recProcessor, Messages.PreparingToSend, StatusMessages.Warning, sameTransactionMethods);
                var logStatus = (LogDocumentStatusEnum)(cstat.GetHashCode().IsEqualsAny(215, 225) ? LogDocumentStatusEnum.SchemaFail : LogDocumentStatusEnum.Rejected);

                MessagesManager.AddLogMessageAndStatus(recProcessor, logStatus, MessageFactoryType.NFe, StatusMessages.Erro, cstat, sameTransactionMethods, msgDescription);
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, recProcessor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));

                // The integration process is created Deferred only when the SELDERIX registry flag
                // and the second front-end model are both on and the cStat appears in
                // FixableCstats; in every other case it is NotProcessed.
                var processStatus = (RegConfig.Instance.IsSELDERIX && GeneralSettings.Instance.FrontEndConfig.UseFrontEndSecondModel && GeneralSettings.Instance.FixableCstats.Any(x => x.FixableCstat == cstat.ToString()) ? NewProcessStatus.Deferred : NewProcessStatus.NotProcessed);
                if (processStatus == NewProcessStatus.Deferred) log.DebugFormat("O processo de integração será criado com status de adiado pois o cStat {0} consta na lista de rejeições passíveis de correção.", cstat);

                ProcessorEnum procEnum = (ProcessorEnum)(cstat.GetHashCode().IsEqualsAny(215, 225) ? ProcessorEnum.IntegrationConversionErrorsSendFromValidateSchema : ProcessorEnum.IntegrationSendRejected);
                ERPManager.CreateIntegrationProcess(recProcessor.ProcessorData, procEnum, sameTransactionMethods, processStatus);

                // With the second front-end model, a front-end document is written for fixable
                // codes. Without it, under SELDERIX, one is written only for documents already
                // printed under a contingency status.
                if (RegConfig.Instance.IsSELDERIX && GeneralSettings.Instance.FrontEndConfig.UseFrontEndSecondModel)
                {
                    if (GeneralSettings.Instance.FixableCstats.Any(x => x.FixableCstat == cstat.ToString()))
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateFrontEndDocument, recProcessor.ProcessorData, cstat));
                }
                else
                {
                    bool printedInContingency = recProcessor.ProcessorData.LogDocumentService.HasStatus(recProcessor.ProcessorData.LogDocID, new[] { LogDocumentStatusEnum.PrintedInFS, LogDocumentStatusEnum.PrintedInDPEC, LogDocumentStatusEnum.PrintedInEPEC, LogDocumentStatusEnum.PrintedInFSDA });
                    if (RegConfig.Instance.IsSELDERIX && !GeneralSettings.Instance.FrontEndConfig.UseFrontEndSecondModel && printedInContingency)
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateFrontEndDocument, recProcessor.ProcessorData, cstat));
                }

                // The auto-reprocess check runs once per document and is not part of the
                // transaction list.
                HelperXml.VerifyProcessForAutoReprocess(recProcessor.ProcessorData.ProcessID, cstat, recProcessor.ProcessorData.LogDocID, false, log, processor.TorrelioJob.kind);
            });

            // Received lot status is added last, so it commits together with every document's
            // rejection.
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetLotStatus, Convert.ToInt64(processor.LotID), LotStatus.Received));

            //Inclui o stattus do lote, tudo na mesma transação.
            processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

            log.DebugFormat("Rejeitados os {0} documento(s) do lote: {1}. XmlRetornado {2}", processor.DicProcessors.Count, processor.LotID, strRecRecepcao);
        }

        /// <summary>
        /// Handles a schema rejection of the whole lot. Each NFe is cut out of the lot XML and
        /// validated locally; invalid ones are finished as SchemaFail, and valid ones are sent
        /// again under the same lot id. If every document fails, the lot is set to Received. Any
        /// non-database error rejects the whole lot through RejectProcessors with the original
        /// cStat.
        /// </summary>
        private void ValidSchemaXML(String lotXml, Int32 cStat, String strRecRecepcao)
        {
            try
            {
                // Falls back to the stored sent-lot XML when the VO no longer holds it.
                if (string.IsNullOrEmpty(lotXml))
                    lotXml = HelperXml.GetLotXml(long.Parse(processor.LotID), LotStatus.Sent, processor.TorrelioJob);

                HelperXml.FillXmlDocuments(processor, processor.DicProcessors.Values.ToList());
                log.DebugFormat("Validando schema do lote ID {0} com {1} documentos", processor.LotID, processor.IdentifyList.Count);

                List<IProcessor> resendProcessor = new List<IProcessor>();
                String resendLotXml = lotXml;

                String schemaError = MessageFactory.NFe.GetMessage(cStat);
                // The XSD path is the connector folder, then schemas\nfe\<CabReceipt>, then the
                // subfolder that sorts first in descending name order, then nfe_v<CabReceipt>.xsd.
                // Example: subfolders A and B give B.
                String xsdPath = RegConfig.Instance.ConnectorFolder + @"\schemas\nfe\" + connection.CabReceipt;
                String validXsdPath = Directory.GetDirectories(xsdPath).OrderByDescending(x => x).FirstOrDefault();
                String nfeXsd = validXsdPath + "\\nfe_v" + connection.CabReceipt + ".xsd";
                String xmasTargetNameNfe = "http://www.portalfiscal.inf.br/nfe";

                XmlManipulation xmlMan = new XmlManipulation();
                XmlManipulation xmlManNfe = new XmlManipulation();
                xmlManNfe.XmlTargetName = xmasTargetNameNfe;
                xmlManNfe.UrlPath = nfeXsd;

                List<Int32> nfeOpenTags = new List<Int32>();

                // Collects the positions of every '<NFe ' opening tag in ascending order; the
                // trailing space means only tags that carry attributes are found.
                int index = lotXml.IndexOf(@"<NFe ");
                while (index > -1)
                {
                    nfeOpenTags.Add(index);
                    index = lotXml.IndexOf(@"<NFe ", index + 1);
                }

                List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();

                foreach (string key in processor.IdentifyList)
                {
                    IProcessor currentProcessor = processor.DicProcessors[key];

                    // The NFe opening tag for a key is the last one before the key's first
                    // occurrence; if none precedes it, position 0 is used. Example: tags at 120
                    // and 5400 with the key at 5460 give 5400.
                    int keyIndex = lotXml.IndexOf(key);
                    int nfeTagIndex = 0;

                    foreach (int tagIndex in nfeOpenTags)
                    {
                        if (tagIndex < keyIndex)
                            nfeTagIndex = tagIndex;
                        else
                            break;
                    }

                    // The rebuilt NFe is assembled from four parts: the opening tag up to its '>',
                    // the infNFe element selected by Id, the first Signature after the key (12 is
                    // the length of '</Signature>'), and a closing '</NFe>'.
                    int indexOfNFeCloseOpenTag = lotXml.IndexOf(">", nfeTagIndex) - nfeTagIndex + 1;
                    string lotNFeIndividual = lotXml.Substring(nfeTagIndex, indexOfNFeCloseOpenTag);
                    lotNFeIndividual += xmlMan.SelectTag(lotXml, "infNFe", "Id", key);
                    var indexOfInitSign = lotXml.IndexOf("<Signature", keyIndex);
                    var indexOfCloseSign = lotXml.IndexOf("</Signature>", keyIndex);
                    string signature = lotXml.Substring(indexOfInitSign, indexOfCloseSign + 12 - indexOfInitSign);

                    lotNFeIndividual += signature + "</NFe>";

                    // Valid documents are kept for the resend. Invalid ones are removed from the
                    // resend XML by exact text match, so a removal only happens when the rebuilt
                    // fragment equals the text in the lot.
                    if (xmlManNfe.IsValidSchema(lotNFeIndividual))
                    {
                        log.DebugFormat("Lote ID {0} documento {1} com schema válido", processor.LotID, key);
                        resendProcessor.Add(currentProcessor);
                    }
                    else
                    {
                        log.DebugFormat("Lote ID {0} documento {1} schema inválido", processor.LotID, key);
                        log.DebugFormat("Documento: {0} - REJEITADO - Motivo {1}", key, schemaError);
                        resendLotXml = resendLotXml.Replace(lotNFeIndividual, string.Empty);

                        //A atualização do status também está na mesmaTransação, mas dentro da validação pelo fato de ter que inserir em mais de um lugar, caso rejeição de schema
                        MessagesManager.AddLogMessageAndStatus(currentProcessor, LogDocumentStatusEnum.SchemaFail, MessageFactoryType.NFe, Messages.NFeInvalidSchemaSefaz, StatusMessages.Erro, cStat, sameTransactionMethods);
                        MessagesManager.AddLogMessage(currentProcessor, MessageFactoryType.NFe, StatusMessages.Erro, cStat, sameTransactionMethods);
                        // The integration follows CreateERPIntegrationProcessForSchemaFail. The
                        // document is then finalized and counted as a rejected output in
                        // statistics, all in the same transaction list.
                        CreateERPIntegrationProcessForSchemaFail(currentProcessor, sameTransactionMethods, cStat);
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, currentProcessor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));

                        StatisticsItemVO item = new StatisticsItemVO(lotNFeIndividual,
                        key,
                        StatisticsStatus.Rejected,
                        true,
                        StatisticsDocumentType.Saida,
                        processor.TorrelioJob,
                        connection.ambientType);
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, item));

                        if (RegConfig.Instance.IsSELDERIX && GeneralSettings.Instance.FrontEndConfig.UseFrontEndSecondModel)
                        {
                            if (GeneralSettings.Instance.FixableCstats.Any(x => x.FixableCstat == cStat.ToString()))
                                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateFrontEndDocument, currentProcessor.ProcessorData, cStat));
                        }
                        else
                        {
                            bool printedInContingency = currentProcessor.ProcessorData.LogDocumentService.HasStatus(currentProcessor.ProcessorData.LogDocID, new[] { LogDocumentStatusEnum.PrintedInFS, LogDocumentStatusEnum.PrintedInDPEC, LogDocumentStatusEnum.PrintedInEPEC, LogDocumentStatusEnum.PrintedInFSDA });
                            if (RegConfig.Instance.IsSELDERIX && !GeneralSettings.Instance.FrontEndConfig.UseFrontEndSecondModel && printedInContingency)
                                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateFrontEndDocument, currentProcessor.ProcessorData, cStat));
                        }

                        HelperXml.VerifyProcessForAutoReprocess(currentProcessor.ProcessorData.ProcessID, cStat, currentProcessor.ProcessorData.LogDocID, false, log, processor.TorrelioJob.kind);

                        // When data analysis or financial reconciliation is enabled for the job, a
                        // return is built by MountFakeInfProt from the lot response and the
                        // document, and passed to each enabled feature.
                        var job = ((TorrelioNfeJobVO)processor.TorrelioJob);
                        if (job.TORRELIOSpaceDataAnalysis || job.TORRELIOSpaceFinancialReconciliation)
                        {
                            string docKey = key.RemoveDocumentKeyPrefix();
                            string docLegacy = currentProcessor.ProcessorData.eXml;
                            string rejectRetXml = HelperXml.MountFakeInfProt(strRecRecepcao, docLegacy);
                            NFeEmissionContext context = new NFeEmissionContext()
                            {
                                Job = job,
                                DocumentKey = docKey,
                                DocumentLegacy = docLegacy,
                                RetXml = rejectRetXml,
                                DocumentType = DocumentTypeEnum.Documento
                            };

                            if (job.TORRELIOSpaceDataAnalysis)
                            {
                                log.DebugFormat("Iniciando processo de Análise de Dados para o documento {0}", context.DocumentKey);
                                PowerBIManager.InsertNFeEmission(context);
                            }

                            if (job.TORRELIOSpaceFinancialReconciliation)
                            {
                                log.DebugFormat("Iniciando processo de Conciliação Fiscal-Financeira para o documento {0}", context.DocumentKey);
                                TaxFinancialReconciliationManager.InsertNFeEmissionCFF(context);
                            }
                        }
                    }
                }

                // Valid documents keep the lot id: the lot is reset to Created with only their
                // process ids. SchemaValidated is set so that another 215 or 225 goes straight to
                // rejection, and the transaction runs before the resend.
                if (resendProcessor.Count > 0)
                {
                    List<long> processIDList = new List<long>();
                    resendProcessor.ForEach(pro => processIDList.Add(pro.ProcessorData.ProcessID));

                    LotVO lot = new LotVO();
                    lot.Status = LotStatus.Created;
                    lot.Lotid = Convert.ToInt32(processor.LotID);
                    lot.ListProcessID = processIDList;

                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetLot, lot));

                    //Atualiza as opções e status dos documentos, tudo na mesma transação.
                    processor.SchemaValidated = true;

                    //Inclui o stattus do lote, tudo na mesma transação.
                    processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

                    // Documents whose XML was cleared are reloaded from their stored process, with
                    // ExtraDoc restored when present, so the resend carries their content.
                    foreach (IProcessor proc in resendProcessor)
                    {
                        if (String.IsNullOrEmpty(proc.ProcessorData.eXml))
                        {
                            NewProcessVO pro = proc.ProcessorData.ProcessService.GetProcess(proc.ProcessorData.ProcessID);

                            proc.ProcessorData.eXml = pro.Document;

                            if (!string.IsNullOrEmpty(pro.ExtraDoc))
                                proc.ProcessorData.ExtraDoc = pro.ExtraDoc;
                        }
                    }

                    log.DebugFormat("Enviando novo lote ID {0} com {1} documentos", processor.LotID, resendProcessor.Count);
                    NFeSendManager sendManager = new NFeSendManager();
                    // When exactly one document remains and the connection does not set
                    // DisableSendSyncOnlyOneDoc, '<indSinc>0' is replaced by '<indSinc>1' in the
                    // lot text before sending.
                    if ((resendProcessor.Count == 1 && !connection.DisableSendSyncOnlyOneDoc && resendLotXml.Contains("<indSinc>0")))
                    {
                        log.DebugFormat("Alterando envio para modo síncrono pois o lote contém um único documento");
                        resendLotXml = resendLotXml.Replace("<indSinc>0", "<indSinc>1");
                    }
                    // The resend reuses processor.LotID and the connection resolved for this lot.
                    sendManager.SendLot(resendLotXml, resendProcessor, connection, processor, false, processor.LotID, DateTime.Now);
                }
                else
                {
                    //Não há documentos validos, erro de schema em todos os documentos, atualiza o status do lote.
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetLotStatus, Convert.ToInt64(processor.LotID), LotStatus.Received));

                    //Inclui apenas o status do lote, tudo na mesma transação.
                    processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                    log.DebugFormat("Todos os documentos do lote ID {0} estavam com falha de schema", processor.LotID);
                }
            }
            catch (DataBaseException dbEx)
            {
                log.DebugFormat("Erro de banco de dados validando schema do lote ID {0} Detalhes: {1}", processor.LotID, HelperXml.FormatExceptionMsg(dbEx));
                throw dbEx;
            }
            catch (Exception ex)
            {
                log.DebugFormat("Erro validando schema do lote ID {0} Detalhes: {1}", processor.LotID, HelperXml.FormatExceptionMsg(ex));
                // Any other failure, for example a key that does not occur in the lot XML so the
                // substring steps throw, falls back to rejecting every document with the original
                // cStat.
                RejectProcessors(cStat, strRecRecepcao);
            }
        }

        /// <summary>
        /// Consulta o status da NFe que estão na nossa base mas que não retornaram no ret-rec.
        /// Estes geralmente ficam pendentes por instabilidade na conexão.
        /// Verifica também documentos que continuam dizendo que o lote não foi localizado por mais de 20 minutos   
        /// </summary>
        /// <param name="rejectNotFound">Indica se documentos não localizados devem ser rejeitados</param>
        private Boolean ConsultStatusForUnstableRetRecept(Boolean rejectNotFound)
        {
            // Documents are pulled out of the lot when their consult returns 100 or 110, or 217 or
            // 613 when rejectNotFound is set. Pulled documents leave both IdentifyList and
            // DicProcessors and the lot row is rewritten with the rest;
            // ForceToProcessDocumentsToFakeReturn then settles them. Returns true only when no
            // document remains in this lot.
            List<dynamic> documentsToFakeReturn = new List<dynamic>();
            var lastProcessorCount = processor.DicProcessors.Count;
            bool consultWithProblems = false;

            // Once one consult returns empty, consultWithProblems stops the consults for all
            // remaining documents in this pass, and they all stay in the lot.
            processor.IdentifyList.RemoveAll(delegate (String documentKey)
            {
                if (consultWithProblems) return false;

                IProcessor recProcessor = processor.DicProcessors[documentKey];
                dynamic expandoObj = new ExpandoObject();
                string xmlConsult = ConsultDocument(documentKey, recProcessor);
                if (!string.IsNullOrEmpty(xmlConsult))
                {
                    string cStat = XDocument.Parse(xmlConsult).FindElement("cStat").ValueOrDefault();
                    // Each document is removed from DicProcessors inside the RemoveAll predicate,
                    // so both collections stay in step. The consult XML is kept to build the
                    // synthesized return.
                    if (cStat.IsIn("100", "110") || (cStat.IsIn("217", "613") && rejectNotFound))
                    {
                        expandoObj.DocumentKey = documentKey;
                        expandoObj.Processor = processor.DicProcessors[documentKey];
                        expandoObj.XmlConsult = xmlConsult;
                        processor.DicProcessors.Remove(documentKey);
                        documentsToFakeReturn.Add(expandoObj);

                        return true;
                    }
                }
                else
                {
                    consultWithProblems = true;
                }

                return false;
            });

            //Atualiza o lote fake para rodar novamente caso haja documentos fake-returns
            UpdateLotRemovingOldProcess(lastProcessorCount);

            return ForceToProcessDocumentsToFakeReturn(documentsToFakeReturn);
        }

        /// <summary>
        /// Enfileira/força um processamento de ret rece fake caso existam documentos fakeReturn.
        /// </summary>
        /// <param name="documentsToFakeReturn">documentos a serem processados como fake return</param>
        /// <returns>verdadeiro caso o lote atual tenha sido processado por completo</returns>
        private bool ForceToProcessDocumentsToFakeReturn(List<dynamic> documentsToFakeReturn)
        {
            // When other documents are still waiting, the pulled ones get a new lot from
            // _lotManager, marked Received, and are processed under it; false is returned so the
            // current lot keeps going. When none remain, they are processed under the current lot
            // id and true is returned. Example: a lot of 5 with 2 pulled gives a new 2-document
            // lot, and the 3 others stay.
            if (documentsToFakeReturn.Count > 0)
            {
                // The synthesized return always carries lot-level cStat 104, so ProcessReturn
                // reads it like a normally processed lot.
                string xMotivoNotFound = CreateRetConsReciFake(documentsToFakeReturn, connection);

                IDictionary<String, IProcessor> processorsToProcess = ((IEnumerable<dynamic>)documentsToFakeReturn).ToDictionary(x => (String)x.DocumentKey, x => (IProcessor)x.Processor);

                if (processor.DicProcessors.Values.Count > 0)
                {
                    TorrelioNfeJobVO job = (TorrelioNfeJobVO)processor.TorrelioJob;
                    List<IProcessor> listProcessors = processorsToProcess.Values.ToList();
                    LotInfo lotInfo = _lotManager.CreateLot(ref listProcessors, connection, job);

                    LotVO lot = new LotVO();
                    lot.Lotid = Convert.ToInt64(lotInfo.LotID);
                    lot.Status = LotStatus.Received;
                    processor.LogService.SetLot(lot);
                    ProcessReturn(xMotivoNotFound, processorsToProcess, processorsToProcess.Keys.ToList(), lotInfo.LotID, true);
                    return false;
                }
                else
                {
                    ProcessReturn(xMotivoNotFound, processorsToProcess, processorsToProcess.Keys.ToList(), processor.LotID.ToString(), true);
                    return true;
                }
            }
            else
                return false;
        }

        /// <summary>
        /// Rewrites the lot row as Sent with the process ids still in DicProcessors. This happens
        /// only when the count changed and some documents remain; an emptied lot is left for the
        /// callers to close. Example: 5 before and 3 after writes the 3 remaining ids.
        /// </summary>
        private void UpdateLotRemovingOldProcess(int oldProcessCount)
        {
            if (processor.DicProcessors.Count != oldProcessCount)
            {
                if (processor.DicProcessors.Values.Count > 0)
                {
                    LotVO lot = new LotVO();
                    lot.Status = LotStatus.Sent;
                    lot.Lotid = Convert.ToInt64(processor.LotID);
                    lot.ListProcessID = processor.DicProcessors.Values.Select(x => x.ProcessorData.ProcessID).ToList();
                    processor.LogService.SetLot(lot);
                }
            }
        }

        /// <summary>
        /// Processa o retorno de um documento na entrada
        /// </summary>
        /// <param name="strRec">String xml-retorno</param>
        /// <param name="dicProcessors">Lista de documentos associados ao lote</param>
        private void ProcessReturn(String strRec, IDictionary<String, IProcessor> dicProcessors, List<String> docKeyList, string batchId, Boolean isFakeReturn)
        {
            // Applies a processed-lot return to each document it names. Each infProt is matched
            // back to the lot XML and to dicProcessors, then handled as authorized (100, 150),
            // denied (110) or otherwise rejected, with most writes queued into one transaction
            // list. Queued files and follow-up Forms and Cold processors are handled after that
            // transaction. Keys in docKeyList with no matching infProt are rejected by
            // ProcessNotReturnedDocuments.
            Int32 expLot = 0;
            XmlManipulation xmlMan = new XmlManipulation();
            // The lot XML, taken from the VO or reloaded by batchId, supplies each document's
            // signed NFe for the repository and for statistics.
            String strLot = processor.eLotXml;
            if (string.IsNullOrEmpty(strLot))
                strLot = HelperXml.GetLotXml(long.Parse(batchId), LotStatus.Sent, processor.TorrelioJob);

            HelperXml.FillXmlDocuments(processor, dicProcessors.Values.ToList());

            // Walks each protNFe/infProt of the return in turn; inside the loop, xmlMan.XMLResult
            // holds the current fragment.
            xmlMan.ExecuteXMLReader(strRec, "protNFe", "infProt", true);

            log.DebugFormat("Varrendo as {0} notas do lote: {1}", docKeyList.Count, batchId);

            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
            IDictionary<ProcessorVO, NewProcessVO> mustProcessProc = new Dictionary<ProcessorVO, NewProcessVO>();
            List<MethodInvocationItem> listWriteFile = new List<MethodInvocationItem>();
            List<String> returnedDocKeys = new List<string>();

            while (xmlMan.Read())
            {
                String xmlChNFe = xmlMan.TagSeek(xmlMan.XMLResult, "chNFe");
                String reference = "NFe" + xmlChNFe.RemoveDocumentKeyPrefix();
                Int32 cStat = Int32.Parse(xmlMan.TagSeek(xmlMan.XMLResult, "cStat"));

                // An authorization (100 or 150) without nProt becomes 999 'Protocolo não retornado
                // pela SEFAZ', which sends it to the duplicate consult below. nProt is reduced to
                // digits and parsed; if it is empty or unparsable, idNProt stays 0.
                Boolean noProt = String.IsNullOrWhiteSpace(xmlMan.TagSeek(xmlMan.XMLResult, "nProt")) && (cStat == 100 || cStat == 150);
                String nProt = xmlMan.TagSeek(xmlMan.XMLResult, "nProt").OnlyNumerics();
                Int64 idNProt = 0;
                if (!String.IsNullOrWhiteSpace(nProt))
                    Int64.TryParse(nProt, out idNProt);

                // A denial (110) with idNProt 0 is checked again below by consulting the document.
                Boolean isDenialMissingProt = idNProt == 0 && cStat.IsEqualsAny(110);
                string xMotivo = xmlMan.TagSeek(xmlMan.XMLResult, "xMotivo");
                string getSefazMatchedMessage = HelperXml.GetDynamicMessage(new eFormsMessages.NFeSendFactory(), cStat, xMotivo);

                if (noProt)
                {
                    xMotivo = "Protocolo não retornado pela SEFAZ";
                    cStat = 999;
                }

                log.DebugFormat("Documento: {0} - lote: {1} - Motivo: {2}", xmlChNFe, batchId, string.IsNullOrEmpty(xMotivo) ? getSefazMatchedMessage : xMotivo);

                LogSefazMessageToDocument(xmlMan.XMLResult, "NFe" + xmlChNFe.RemoveDocumentKeyPrefix());

                // The document is looked up in the lot XML by Id in three tries: as an NFe element
                // with the reference, then as an Nfe element, then as an NFe element whose Id uses
                // an Nfe prefix. The infNFe Id found in it is then used as the key into
                // dicProcessors.
                String nfeDoc = xmlMan.SelectTag(strLot, "NFe", "Id", reference);

                if (string.IsNullOrWhiteSpace(nfeDoc))
                {
                    nfeDoc = xmlMan.SelectTag(strLot, "Nfe", "Id", reference);
                }

                if (string.IsNullOrWhiteSpace(nfeDoc))
                {
                    nfeDoc = xmlMan.SelectTag(strLot, "NFe", "Id", reference.Replace("NFe", "Nfe"));
                }

                String infNFe = xmlMan.TagSeekAttribute(nfeDoc, "infNFe", "Id");

                IProcessor proc;
                // Entries whose key is not in dicProcessors are logged together with every known
                // key and skipped. They are neither counted in expLot nor added to
                // returnedDocKeys.
                if (dicProcessors.ContainsKey(infNFe))
                {
                    proc = dicProcessors[infNFe];
                    returnedDocKeys.Add(infNFe);
                }
                else
                {
                    log.DebugFormat("Documento: {0} - lote: {1} - não consta na lista de processos.", infNFe, batchId);
                    log.DebugFormat("A lista de processos possui as seguintes chaves:");
                    foreach (string key in dicProcessors.Keys)
                    {
                        log.DebugFormat(key);
                    }
                    continue;
                }

                // expLot counts matched entries. When it stays 0, the transaction still runs, but
                // no repository files are written and no Forms or Cold processors are started.
                expLot++;

                // Statuses already on the document decide below whether it is treated as a
                // duplicate and whether it was already printed.
                List<LogDocumentStatusEnum> statListByPro = processor.LogDocumentService.FindAllLogDocumentStatusEnum(proc.ProcessorData.LogDocID);
                String strRetWS = xmlMan.XMLResult;

                // Resolves a denial that came without a protocol. If the consult still says 110
                // with no nProt, the document gets cStat 42 and a fixed message. Any other consult
                // answer replaces cStat and message, and the consult XML becomes the stored
                // return. An empty consult gives 999 and sets isFakeReturn, which skips the
                // duplicate consult below.
                if (isDenialMissingProt) //Consulta a nota na sefaz para pegar o retorno correto
                {
                    MessagesManager.InsertLogMessage(proc, MessageFactoryType.Unknown, StatusMessages.Erro, Messages.NFeStatusProcessing_Deny_StatusExceptionMissingProt.GetHashCode());

                    log.DebugFormat("Documento Denegado com protocolo não retornado pela SEFAZ, consultando status do documento " + xmlChNFe);
                    string strXmlConsult = ConsultDocument(xmlChNFe, proc);
                    if (!string.IsNullOrWhiteSpace(strXmlConsult))
                    {
                        XDocument consultRetXml = XDocument.Parse(strXmlConsult);
                        long.TryParse(consultRetXml.FindElement("nProt")?.ValueOrDefault(), out long nProtConsult);
                        int.TryParse(consultRetXml.FindElement("cStat")?.ValueOrDefault(), out int cStatConsult);

                        if (nProtConsult == 0 && cStatConsult.IsEqualsAny(110))
                        {
                            cStat = 42;
                            getSefazMatchedMessage = "Documento Denegado com protocolo não retornado pela SEFAZ";
                        }
                        else
                        {
                            cStat = cStatConsult;
                            getSefazMatchedMessage = HelperXml.GetDynamicMessage(new eFormsMessages.NFeSendFactory(), cStat, consultRetXml.FindElement("xMotivo").ValueOrDefault());
                        }

                        strRetWS = strXmlConsult;
                    }
                    else // Não localizou a nota na sefaz
                    {
                        cStat = 999;
                        getSefazMatchedMessage = "Rejeição: Erro não catalogado";
                        isFakeReturn = true;
                    }
                }

                // 204, or a 999 from a real return, triggers a duplicate check unless the document
                // is already Authorized. The document is marked Duplicated and consulted. If SEFAZ
                // shows 100 or 150, the document's stored NFeSend processes are searched for one
                // whose signature DigestValue equals the returned digVal.
                if (cStat == 204 || (!isFakeReturn && cStat == 999)) //Consulta duplicidades ou NFe não Localizada
                {
                    if (!statListByPro.Contains(LogDocumentStatusEnum.Authorized))
                    {
                        MessagesManager.AddLogMessageAndStatus(proc, LogDocumentStatusEnum.Duplicated, MessageFactoryType.NFe, StatusMessages.Warning, cStat, sameTransactionMethods, getSefazMatchedMessage);

                        string strXmlConsult = ConsultDocument(xmlChNFe, proc);
                        if (!string.IsNullOrEmpty(strXmlConsult) && (strXmlConsult.IndexOf("<cStat>100</cStat>") > 0
                                                                  || strXmlConsult.IndexOf("<cStat>150</cStat>") > 0))
                        {
                            NewProcessVO processVO = null;
                            List<NewProcessVO> listProcesses = ProcessorData.ProcessService.GetProcessList(proc.ProcessorData.LogDocID, ProcessorEnum.NFeSend);
                            XDocument xmlDoc = XDocument.Parse(strXmlConsult);

                            String retDigestValue = xmlDoc.FindElement("digVal").ValueOrDefault();

                            foreach (NewProcessVO item in listProcesses)
                            {
                                XDocument xmlDocDB = XDocument.Parse(uUtil.RemoveNamespaceFromXml(item.Document));

                                String xmlDigestValue = xmlDocDB.FindElement("DigestValue").ValueOrDefault();
                                // On a digest match, the document adopts the consulted cStat and a
                                // return rebuilt by GetRetReceptionPattern, and the message text
                                // is cleared. The document is also rebound to that process's ids
                                // and XML, so that later writes refer to the matching process.
                                if (xmlDigestValue == retDigestValue)
                                {
                                    if (strXmlConsult.IndexOf("<cStat>100</cStat>") > 0) cStat = 100;
                                    else if (strXmlConsult.IndexOf("<cStat>150</cStat>") > 0) cStat = 150;

                                    getSefazMatchedMessage = null;

                                    strRetWS = HelperXml.GetRetReceptionPattern(strXmlConsult);
                                    processVO = item;

                                    //O id do processo precisa estar associado ao objeto do retorno, pois os metodos de escrita e update, como no caso do StatisticsManager, pegam o ProcessID para referenciar o id no banco.
                                    proc.ProcessorData.ProcessID = processVO.ProcessID;
                                    proc.ProcessorData.ProcessDataID = processVO.ProcessDataID;
                                    proc.ProcessorData.RegistryProcessID = processVO.RegistryProcessID;
                                    proc.ProcessorData.eXml = item.Document;
                                    break;
                                }
                            }

                            // Without a match the cStat is unchanged, so the document continues
                            // into the rejection branch.
                            if (processVO == null)
                            {
                                log.DebugFormat("Rejeição: {0}", MessageFactory.Geral.GetMessage(Messages.ReceivedB2BProcessSendFromReceiveNotFound.GetHashCode()));
                            }
                        }
                        else if (!string.IsNullOrEmpty(strXmlConsult) && strXmlConsult.IndexOf("<cStat>999</cStat>") < 0)
                        {
                            // A consult answering with some other code only adds a warning
                            // carrying that code; the document's cStat is not changed.
                            MessagesManager.AddLogMessage(proc, MessageFactoryType.NFe, StatusMessages.Warning, int.Parse(xmlMan.TagSeek(strXmlConsult, "cStat")), sameTransactionMethods);
                        }
                        else if (string.IsNullOrEmpty(strXmlConsult))
                        {
                            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                                MessagesManager.AddLogMessage(proc, Messages.NFeCentralReConsultNotOk, StatusMessages.Erro, sameTransactionMethods);
                            else
                                MessagesManager.AddLogMessage(proc, Messages.NFeReConsultNotOk, StatusMessages.Erro, sameTransactionMethods);
                        }

                        Thread.Sleep(10);
                    }
                }

                // Authorized, in time or late. Repository files are named from the infNFe Id with
                // the suffixes -nfe, -aut and -extradoc, and are queued only when KeepRepository
                // is on.
                if (cStat.IsEqualsAny(100, 150))
                {
                    log.DebugFormat("Documento: {0} - lote: {1} - {2}", xmlChNFe, batchId, (cStat.Equals(100) ? "AUTORIZADO" : "AUTORIZADO FORA DO PRAZO"));

                    if (GeneralSettings.Instance.GeneralSettingsConfig.KeepRepository)
                    {
                        String file = infNFe + "-nfe.xml";
                        Repository.AddWriteFileMethod(nfeDoc, file, processor.TorrelioJob.id, proc.ProcessorData.DocumentKey, proc.ProcessorData.LogDocID, listWriteFile);

                        file = infNFe + "-aut.xml";
                        Repository.AddWriteFileMethod(strRetWS, file, processor.TorrelioJob.id, proc.ProcessorData.DocumentKey, proc.ProcessorData.LogDocID, listWriteFile);

                        if (!string.IsNullOrEmpty(proc.ProcessorData.ExtraDoc))
                        {
                            file = infNFe + "-extradoc.xml";
                            Repository.AddWriteFileMethod(proc.ProcessorData.ExtraDoc, file, processor.TorrelioJob.id, proc.ProcessorData.DocumentKey, proc.ProcessorData.LogDocID, listWriteFile);
                        }
                    }

                    // Adiciona o retorno na Reception 
                    proc.ProcessorData.eAutXml = strRetWS;
                    // The stored process is marked Processed with the authorization return. That
                    // change is queued in the transaction list, whereas InformComunicationsOnline
                    // is called immediately.
                    NewProcessVO process = processor.ProcessService.GetProcess(proc.ProcessorData.ProcessID);
                    process.AutXml = proc.ProcessorData.eAutXml;
                    process.Status = NewProcessStatus.Processed;

                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcess, process));
                    FSDAPrintBlockerManager.Instance.InformComunicationsOnline(process.JobID, process);

                    MessagesManager.AddLogMessageAndStatus(proc, LogDocumentStatusEnum.Authorized, MessageFactoryType.NFe, StatusMessages.Warning, cStat, sameTransactionMethods, getSefazMatchedMessage);

                    // In contingency, when the job waits for the final result and the document has
                    // no EPECAuthorized status, its awaiting integration is released as
                    // NotProcessed.
                    if (ContingencyHelper.IsContingency(proc.ProcessorData.TpEmis, processor.TorrelioJob) && ContingencyHelper.ShouldAwaitAuthorizationOrForbidden(processor.TorrelioJob, proc.ProcessorData.LogDocID) && !proc.ProcessorData.LogDocumentService.HasStatus(proc.ProcessorData.LogDocID, LogDocumentStatusEnum.EPECAuthorized))
                        AwaitingIntegrationManager.UpdateAwaitingIntegration(proc.ProcessorData.LogDocID, NewProcessStatus.NotProcessed, sameTransactionMethods);

                    ERPManager.CreateIntegrationProcess(proc.ProcessorData, ProcessorEnum.IntegrationSendFromSendProcessRetXml, sameTransactionMethods);

                    StatisticsItemVO item = new StatisticsItemVO(proc.ProcessorData.eXml,
                    proc.ProcessorData.DocumentKey,
                    StatisticsStatus.Authorized,
                    true,
                    StatisticsDocumentType.Saida,
                    processor.TorrelioJob,
                    connection.ambientType);
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, item));

                    // Pending EPEC statuses are removed once the document is authorized.
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.RemoveLogMessageStatus, proc.ProcessorData.LogDocID, LogDocumentStatusEnum.EPECPendingSync));
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.RemoveLogMessageStatus, proc.ProcessorData.LogDocID, LogDocumentStatusEnum.EPECBlocked));
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.RemoveLogMessageStatus, proc.ProcessorData.LogDocID, LogDocumentStatusEnum.CompletedEPECSyncAttempts));

                    //Atualiza os dados na mesma transação do autorizado.
                    processor.eXml = nfeDoc;
                    // The lot VO's eXml and eAutXml are overwritten for each document, so after
                    // the loop they hold the last authorized one; CreateB2BProcess right below
                    // reads processor.eXml.
                    processor.eAutXml = strRetWS;

                    proc.ProcessorData.eAutXml = strRetWS;

                    B2BHelper.CreateB2BProcess(processor.eXml, proc.ProcessorData.AddDataXml, process, false, sameTransactionMethods, log, proc.ProcessorData.TorrelioJob);

                    // Output connections are handled only when the job's component is a link group
                    // with members, and they are visited in ConnectionType order.
                    if (processor.TorrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO && ((TORRELIOLinkGroupVO)processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent.Count > 0)
                    {
                        String errorXml = string.Empty;
                        bool blockprint = false;

                        // Bloqueio de impressão por ocorrência.
                        if (!FSDAPrintBlockerManager.Instance.CanPrint(proc.ProcessorData.TorrelioJob.id))
                        {
                            // Printing is blocked when the FSDA blocker refuses it for the job, or
                            // when the additional data contains BloquearImpressao (which is also
                            // logged) or NaoImprimirDocumento. The block applies to Forms only;
                            // Cold outputs are not affected.
                            MessagesManager.AddLogMessageAndStatus(proc, LogDocumentStatusEnum.FSDAPrintBlocked, Messages.NFeFSDARetAEMyInCommunicationsTry, StatusMessages.Warning, sameTransactionMethods);
                            blockprint = true;
                        }

                        // Bloqueio de impressão por informação adicional.
                        if (proc.ProcessorData.AddDataXml != null)
                        {
                            if (proc.ProcessorData.AddDataXml.InvariantContains("<BloquearImpressao"))
                            {
                                log.DebugFormat("O documento {0} não será impresso pois possui a tag BloquearImpressao nos dados adicionais", process.DocumentKey);
                                MessagesManager.InsertLogMessageAndStatus(proc, LogDocumentStatusEnum.PrintBlockedByERP, Messages.PrintBlockedERP, StatusMessages.Warning);
                                blockprint = true;
                            }
                            if (proc.ProcessorData.AddDataXml.InvariantContains("<NaoImprimirDocumento"))
                            {
                                blockprint = true;
                            }
                        }
                        foreach (TORRELIOLinkComponentVO outputConnection in ((TORRELIOLinkGroupVO)processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent.OrderBy(x => x.OutputConnection.ConnectionType))
                        {
                            switch (outputConnection.OutputConnection.ConnectionType)
                            {
                                case OutputConnectionType.Form:
                                    // A Forms process is created only if no printed status is
                                    // present and printing is not blocked. A forms connection
                                    // chosen from the additional data replaces the group's
                                    // connection. Nothing is created when its Print flag is off or
                                    // when GetFormsProcessorVO returns null.
                                    if (!(statListByPro.Contains(LogDocumentStatusEnum.Printed) || statListByPro.Contains(LogDocumentStatusEnum.PrintedInFS) || statListByPro.Contains(LogDocumentStatusEnum.PrintedInDPEC) || 
                                        statListByPro.Contains(LogDocumentStatusEnum.PrintedInEPEC) || statListByPro.Contains(LogDocumentStatusEnum.PrintedInFSDA) || statListByPro.Contains(LogDocumentStatusEnum.PrintedInSVC)) && !blockprint)
                                    {
                                        FormConnectionVO formConnectionByExtraDoc = OutputConnectionManager.Instance.GetFormsConnectionByExtraDoc(proc.ProcessorData.AddDataXml);
                                        FormConnectionVO print = formConnectionByExtraDoc ?? (FormConnectionVO)outputConnection.OutputConnection;
                                        if (print.Print)
                                        {

                                            // The last argument is true for every emission type
                                            // other than Normal, SVCAN, SVCRS and DPEC.
                                            FormsProcessorVO formProcessor = ReceiveManager.GetFormsProcessorVO(proc, print, ref errorXml, true, !proc.ProcessorData.TpEmis.IsIn(DocumentTpEmis.Normal, DocumentTpEmis.SVCAN, DocumentTpEmis.SVCRS, DocumentTpEmis.DPEC));

                                            if (formProcessor != null)
                                            {
                                                NewProcessVO newProcess = ReceiveManager.GetNewProcessVO(print, ProcessorEnum.FormsSend, proc);
                                                if (formProcessor.PrinterId > 0)
                                                    newProcess.PrinterID = formProcessor.PrinterId;
                                                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, newProcess));
                                                mustProcessProc[formProcessor] = newProcess;
                                            }
                                        }
                                    }
                                    break;

                                case OutputConnectionType.Cold:
                                    // Every Cold member gets a ColdSend process, with no print or
                                    // block check.
                                    ColdProcessorVO coldProcessor = ReceiveManager.GetColdProcessorVO(proc, outputConnection.OutputConnection, ref errorXml, false);

                                    NewProcessVO newProcessCold = ReceiveManager.GetNewProcessVO(outputConnection.OutputConnection, ProcessorEnum.ColdSend, proc);
                                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, newProcessCold));
                                    mustProcessProc[coldProcessor] = newProcessCold;
                                    break;
                            }
                        }
                    }

                    // Creates a Cold user for the recipient's CNPJ when the job asks for it; this
                    // runs immediately and is not part of the transaction list.
                    if (((TorrelioNfeJobVO)processor.TorrelioJob).CreateNewColdUserAutomatic)
                        CreateColdUserAutomatic(nfeDoc);

                    if (RegConfig.Instance.IsSELDERIX)
                    {
                        if (processor.SELDERIXService.HasFrontEndRegister(proc.ProcessorData.TorrelioJob.id, proc.ProcessorData.DocumentKey))
                            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetFrontEndDocumentStatus, proc.ProcessorData.TorrelioJob.id, proc.ProcessorData.DocumentKey, SELDERIXFrontEndStatusVO.AuthorizedOrForbidden));

                        if (GeneralSettings.Instance.FrontEndConfig.UseFrontEndSecondModel)
                        {
                            // Deferred rejection integrations left from earlier attempts are set
                            // to Processed directly through the process service, not through the
                            // transaction list.
                            List<long> pendingProcesses = processor.ProcessService.GetProcessIdList(proc.ProcessorData.LogDocID, NewProcessStatus.Deferred, ProcessorEnum.IntegrationSendRejected, ProcessorEnum.IntegrationConversionErrorsSendFromValidateSchema);
                            if (pendingProcesses.Any())
                                pendingProcesses.ForEach(x => processor.ProcessService.SetProcessStatus(x, NewProcessStatus.Processed));
                        }
                    }
                }
                else if (cStat.IsEqualsAny(110))
                {
                    // Denied. Unlike the authorized path, the process row is saved immediately
                    // with SetProcess, the -nfe file is queued regardless of KeepRepository, and
                    // ExtraDoc is written straight away with Repository.WriteFile.
                    log.DebugFormat("Documento: {0} - lote: {1} - DENEGADO", xmlChNFe, batchId);

                    NewProcessVO process = processor.ProcessService.GetProcess(proc.ProcessorData.ProcessID);
                    proc.ProcessorData.eAutXml = strRetWS;
                    process.AutXml = proc.ProcessorData.eAutXml;
                    process.Status = NewProcessStatus.Processed;
                    processor.ProcessService.SetProcess(process);

                    String file = infNFe + "-nfe.xml";
                    Repository.AddWriteFileMethod(nfeDoc, file, processor.TorrelioJob.id, proc.ProcessorData.DocumentKey, proc.ProcessorData.LogDocID, listWriteFile);
                    if (!string.IsNullOrEmpty(proc.ProcessorData.ExtraDoc))
                    {
                        file = infNFe + "-extradoc.xml";
                        Repository.WriteFile(proc.ProcessorData.ExtraDoc, file, (long)processor.TorrelioJob.id, proc.ProcessorData.DocumentKey, proc.ProcessorData.LogDocID);
                    }

                    if (processor.TorrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO && ((TORRELIOLinkGroupVO)processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent.Count > 0)
                    {
                        foreach (TORRELIOLinkComponentVO outputConnection in ((TORRELIOLinkGroupVO)processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent)
                        {
                            switch (outputConnection.OutputConnection.ConnectionType)
                            {
                                // Cold members get a ColdSendForbidden process flagged
                                // IsForbidden; Forms members get nothing for a denied document.
                                case OutputConnectionType.Cold:
                                    String errorXml = string.Empty;
                                    ColdProcessorVO coldProcessor = ReceiveManager.GetColdProcessorVO(proc, outputConnection.OutputConnection, ref errorXml, false);

                                    NewProcessVO newProcessCold = ReceiveManager.GetNewProcessVO(outputConnection.OutputConnection, ProcessorEnum.ColdSendForbidden, proc);
                                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, newProcessCold));
                                    coldProcessor.ProcessDataID = newProcessCold.ProcessDataID;
                                    coldProcessor.IsForbidden = true;
                                    mustProcessProc[coldProcessor] = newProcessCold;

                                    break;
                            }
                        }
                    }

                    // The denial return is stored as -den.xml.
                    file = infNFe + "-den.xml";
                    Repository.AddWriteFileMethod(strRetWS, file, processor.TorrelioJob.id, proc.ProcessorData.DocumentKey, proc.ProcessorData.LogDocID, listWriteFile);

                    if (ContingencyHelper.IsContingency(proc.ProcessorData.TpEmis, processor.TorrelioJob) && ContingencyHelper.ShouldAwaitAuthorizationOrForbidden(processor.TorrelioJob, proc.ProcessorData.LogDocID))
                        AwaitingIntegrationManager.UpdateAwaitingIntegration(proc.ProcessorData.LogDocID, NewProcessStatus.NotProcessed, sameTransactionMethods);

                    MessagesManager.AddLogMessageAndStatus(proc, LogDocumentStatusEnum.Forbidden, MessageFactoryType.NFe, StatusMessages.Warning, cStat, sameTransactionMethods, getSefazMatchedMessage);
                    ERPManager.CreateIntegrationProcess(proc.ProcessorData, ProcessorEnum.IntegrationSendForbidden, sameTransactionMethods);

                    StatisticsItemVO item = new StatisticsItemVO(proc.ProcessorData.eXml,
                        proc.ProcessorData.DocumentKey,
                        StatisticsStatus.Forbidden,
                        true,
                        StatisticsDocumentType.Saida,
                        processor.TorrelioJob,
                        connection.ambientType);
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, item));

                    if (RegConfig.Instance.IsSELDERIX)
                    {
                        if (processor.SELDERIXService.HasFrontEndRegister(proc.ProcessorData.TorrelioJob.id, proc.ProcessorData.DocumentKey))
                            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetFrontEndDocumentStatus, proc.ProcessorData.TorrelioJob.id, proc.ProcessorData.DocumentKey, SELDERIXFrontEndStatusVO.AuthorizedOrForbidden));

                        if (GeneralSettings.Instance.FrontEndConfig.UseFrontEndSecondModel)
                        {
                            List<long> pendingProcesses = processor.ProcessService.GetProcessIdList(proc.ProcessorData.LogDocID, NewProcessStatus.Deferred, ProcessorEnum.IntegrationSendRejected, ProcessorEnum.IntegrationConversionErrorsSendFromValidateSchema);
                            if (pendingProcesses.Any())
                                pendingProcesses.ForEach(x => processor.ProcessService.SetProcessStatus(x, NewProcessStatus.Processed));
                        }
                    }
                }
                else
                {
                    // Any other code. 204 adds only the Duplicated status and a duplicated-send
                    // integration, and the document never gets Rejected. Other codes add Rejected,
                    // with an integration that is Deferred for fixable codes under the second
                    // front-end model.
                    log.DebugFormat("Documento: {0} - lote: {1} - REJEITADO", xmlChNFe, batchId);
                    if (cStat == 204)
                    {
                        //Não desativa o processo nem atualiza o banco pelo fato desse doc já ter sido transmitido e se tornou um autorizado depois.
                        MessagesManager.AddLogStatus(proc.ProcessorData.ProcessID, proc.ProcessorData.LogDocID, LogDocumentStatusEnum.Duplicated, cStat, sameTransactionMethods);

                        if (ContingencyHelper.IsContingency(proc.ProcessorData.TpEmis, processor.TorrelioJob) && ContingencyHelper.ShouldAwaitAuthorizationOrForbidden(processor.TorrelioJob, proc.ProcessorData.LogDocID))
                            AwaitingIntegrationManager.UpdateAwaitingIntegration(proc.ProcessorData.LogDocID, NewProcessStatus.NotProcessed, sameTransactionMethods);

                        ERPManager.CreateIntegrationProcess(proc.ProcessorData, ProcessorEnum.IntegrationSendDuplicated, sameTransactionMethods);
                    }
                    else
                    {
                        var processStatus = (RegConfig.Instance.IsSELDERIX && GeneralSettings.Instance.FrontEndConfig.UseFrontEndSecondModel && GeneralSettings.Instance.FixableCstats.Any(x => x.FixableCstat == cStat.ToString()) ? NewProcessStatus.Deferred : NewProcessStatus.NotProcessed);
                        if (processStatus == NewProcessStatus.Deferred) log.DebugFormat("O processo de integração será criado com status de adiado pois o cStat {0} consta na lista de rejeições passíveis de correção.", cStat);
                        MessagesManager.AddLogMessageAndStatus(proc, LogDocumentStatusEnum.Rejected, MessageFactoryType.NFe, StatusMessages.Warning, cStat, sameTransactionMethods, getSefazMatchedMessage);

                        // In contingency, when the job awaits the final result and the document
                        // lacks EPECAuthorized, the rejection becomes an awaiting-rejection
                        // integration. Otherwise CreateRejectionIntegration applies its EPEC
                        // attempt rule.
                        if (ContingencyHelper.IsContingency(proc.ProcessorData.TpEmis, processor.TorrelioJob) && ContingencyHelper.ShouldAwaitAuthorizationOrForbidden(processor.TorrelioJob, proc.ProcessorData.LogDocID) && !proc.ProcessorData.LogDocumentService.HasStatus(proc.ProcessorData.LogDocID, LogDocumentStatusEnum.EPECAuthorized))
                            ERPManager.CreateIntegrationProcess(proc.ProcessorData, ProcessorEnum.IntegrationSendRejectedAwaiting, sameTransactionMethods, processStatus);
                        else
                            CreateRejectionIntegration(cStat, proc, sameTransactionMethods, processStatus);
                    }

                    if (RegConfig.Instance.IsSELDERIX && GeneralSettings.Instance.FrontEndConfig.UseFrontEndSecondModel)
                    {
                        if (GeneralSettings.Instance.FixableCstats.Any(x => x.FixableCstat == cStat.ToString()))
                            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateFrontEndDocument, proc.ProcessorData, cStat));
                    }
                    else if (RegConfig.Instance.IsSELDERIX && !GeneralSettings.Instance.FrontEndConfig.UseFrontEndSecondModel && statListByPro.Contains(new[] { LogDocumentStatusEnum.PrintedInFS, LogDocumentStatusEnum.PrintedInDPEC, LogDocumentStatusEnum.PrintedInEPEC, LogDocumentStatusEnum.PrintedInFSDA }))
                    {
                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateFrontEndDocument, proc.ProcessorData, cStat));
                    }

                    // Statistics here use the lot's NFe text and the reference key, whereas the
                    // other branches use the document's eXml and DocumentKey.
                    StatisticsItemVO item = new StatisticsItemVO(nfeDoc,
                        reference,
                        StatisticsStatus.Rejected,
                        true,
                        StatisticsDocumentType.Saida,
                        processor.TorrelioJob,
                        connection.ambientType);
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, item));
                }

                // Every matched entry, whichever branch it took, is checked for automatic
                // reprocessing and finalized. It is also fed to data analysis and financial
                // reconciliation when the job enables them.
                HelperXml.VerifyProcessForAutoReprocess(proc.ProcessorData.ProcessID, cStat, proc.ProcessorData.LogDocID, false, log, processor.TorrelioJob.kind);
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, proc.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                TorrelioNfeJobVO job = (TorrelioNfeJobVO)processor.TorrelioJob;
                if (job.TORRELIOSpaceDataAnalysis || job.TORRELIOSpaceFinancialReconciliation)
                {
                    NFeEmissionContext context = new NFeEmissionContext()
                    {
                        Job = job,
                        DocumentKey = proc.ProcessorData.DocumentKey.RemoveDocumentKeyPrefix(),
                        DocumentLegacy = proc.ProcessorData.eXml,
                        RetXml = strRetWS,
                        DocumentType = DocumentTypeEnum.Documento
                    };

                    if (job.TORRELIOSpaceDataAnalysis)
                    {
                        log.DebugFormat("Iniciando processo de Análise de Dados para o documento {0}", context.DocumentKey);
                        PowerBIManager.InsertNFeEmission(context);
                    }

                    if (job.TORRELIOSpaceFinancialReconciliation)
                    {
                        log.DebugFormat("Iniciando processo de Conciliação Fiscal-Financeira para o documento {0}", context.DocumentKey);
                        TaxFinancialReconciliationManager.InsertNFeEmissionCFF(context);
                    }
                }
            }

            // The count logged is that of IdentifyList, which can differ from docKeyList when the
            // return was synthesized for a separate lot.
            log.DebugFormat("terminou de varrer as {0} notas do lote: {1}", processor.IdentifyList.Count, batchId);

            // Atualiza status do lote
            SendManager.AddUpdateLotMethod(String.Empty, batchId, LotStatus.Received, sameTransactionMethods, processor.TorrelioJob.GetEncodingCompressType);
            // Received lot status and the rejection of documents missing from the return join the
            // list before the single transaction runs.
            ProcessNotReturnedDocuments(returnedDocKeys, docKeyList, sameTransactionMethods);

            // Insere todos os processos e atualiza os documentos na mesma transação.
            processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

            // After the transaction, queued files are written. Each Forms or Cold VO then receives
            // the ids of its new process and gets a processor: Forms processors go to
            // FormsLotManager and Cold processors to the cold queue.
            if (expLot > 0)
            {
                Repository.WriteFiles(listWriteFile);

                foreach (ProcessorVO procVObyProc in mustProcessProc.Keys)
                {
                    procVObyProc.ProcessID = mustProcessProc[procVObyProc].ProcessID;
                    procVObyProc.ProcessDataID = mustProcessProc[procVObyProc].ProcessDataID;
                    IProcessor proc = ProcessorFactory.Instance.CreateProcessor(mustProcessProc[procVObyProc].ProcessorType, procVObyProc);

                    if (procVObyProc is FormsProcessorVO) FormsLotManager.Instance.EnqueueProcessor(proc);
                    else processor.QueueManager.ColdQueue.Enqueue(proc);
                }

                log.DebugFormat("Lote: {0} atualizado no banco de dados", processor.LotID);
            }
            else
            {
                log.DebugFormat("Rejeitados os {0} documento(s) do lote: {1}. XmlRetornado {2}", processor.DicProcessors.Count, processor.LotID, strRec);

                //Liberação de variavel para não estourar o limite de memória
                HelperXml.FreeMemory(new List<IProcessor>(processor.DicProcessors.Values));

                return;
            }

            //Liberação de variavel para não estourar o limite de memória
            HelperXml.FreeMemory(new List<IProcessor>(processor.DicProcessors.Values));
        }

        private void CompressXmls(NewProcessVO process)
        {
            var encoding = EncodingManager.GetEncodingToCompress(process.JobID);
            process.Document = String.IsNullOrEmpty(process.Document) ? null : Compression.Compress(process.Document, encoding);
            process.ExtraDoc = String.IsNullOrEmpty(process.ExtraDoc) ? null : Compression.Compress(process.ExtraDoc, encoding);
        }

        /// <summary>
        /// Cria o processo de integração de rejeição, respeitando o limite de tentativas de sincronização do EPEC.
        /// </summary>
        /// <param name="cstat">Código de status retornado pela SEFAZ.</param>
        /// <param name="recProcessor">Processador do documento.</param>
        /// <param name="sameTransactionMethods">Lista de métodos do banco a ser rodado na mesma transação.</param>
        /// <param name="processStatus">Status do processo de integração.</param>
        private void CreateRejectionIntegration(int cstat, IProcessor recProcessor, List<DAOMethodInvocationItem> sameTransactionMethods, NewProcessStatus processStatus = NewProcessStatus.NotProcessed)
        {
            // With SyncPendingEPEC on and cStat 468, an integration is created only when the count
            // of 468 rejections equals NumberOfAttemptsEPEC. In that case
            // CompletedEPECSyncAttempts is also written immediately, outside the list. Example:
            // with a limit of 3, counts 1, 2 and 3 create the integration only at 3. Every other
            // code always gets the rejected-send integration.
            if (GeneralSettings.Instance.AutomaticReprocessingConfig.SyncPendingEPEC && cstat == 468)
            {
                int rejectedCount = recProcessor.ProcessorData.LogDocumentService.GetRejectedStatusCount(recProcessor.ProcessorData.LogDocID, 468);
                if (rejectedCount == GeneralSettings.Instance.AutomaticReprocessingConfig.NumberOfAttemptsEPEC)
                {
                    log.DebugFormat("Tentativas de sincronização do EPEC esgotadas para a chave " + recProcessor.ProcessorData.DocumentKey);
                    MessagesManager.InsertLogMessageAndStatus(recProcessor, LogDocumentStatusEnum.CompletedEPECSyncAttempts, Messages.CompletedEPECSyncAttempts, StatusMessages.Erro);
                    ERPManager.CreateIntegrationProcess(recProcessor.ProcessorData, ProcessorEnum.IntegrationSendRejected, sameTransactionMethods, processStatus);
                }
            }
            else
            {
                ERPManager.CreateIntegrationProcess(recProcessor.ProcessorData, ProcessorEnum.IntegrationSendRejected, sameTransactionMethods, processStatus);
            }
        }

        /// <summary>
        /// Cria um novo usuario automaticamente para cada CNPJ do DEST de documentos recepcionados
        /// </summary>
        /// <param name="xmlNFe">XML da NFe</param>
        private void CreateColdUserAutomatic(String xmlNFe)
        {
            // Parses the authorized NFe. When dest has a CNPJ, it finds or creates an end user
            // named by it with ChangePwd set. It then grants that user a DEST_CNPJ permission on
            // each Cold connection whose metadata file has a search named DEST_CNPJ with allowable
            // exactly 'True'.
            XDocument doc = XDocument.Parse(xmlNFe);
            var cnpjDest = doc.FindElement("dest").FindChild("CNPJ").ValueOrDefault();
            if (!String.IsNullOrEmpty(cnpjDest))
            {
                UserComponent user = _userService.FindByName(cnpjDest);
                if (user == null)
                {
                    EndUserVO newUser = new EndUserVO { ChangePwd = true, IsAdmin = false, IsMaster = false, Name = cnpjDest, Password = cnpjDest, TabMonitor = TabMonitor.ProcessedDocuments };
                    user = newUser;
                    _userService.InsertUser(newUser);
                }

                foreach (ColdConnectionVO con in GetColdConnections(processor.TorrelioJob))
                {
                    XDocument fileRules = XDocument.Parse(con.metadataFile);
                    var searchs = fileRules.FindElements("search");
                    if (searchs.Any(x => x.Attribute("name").ValueOrDefault() == "DEST_CNPJ" && x.Attribute("allowable").ValueOrDefault() == "True"))
                    {
                        List<ColdPermission> lstPermission = _userService.FindUserColdPermissions(user.ID, con.id);
                        // Mask example: 12345678000190 becomes 12.345.678/0001-90; shorter values
                        // are left-padded with zeros to 14 digits first. An existing permission
                        // with the same masked value prevents adding a duplicate.
                        String cnpjDestMask = cnpjDest.PadLeft(14, '0').Insert(2, ".").Insert(6, ".").Insert(10, "/").Insert(15, "-");
                        if (!lstPermission.Any(x => x.FieldName == "DEST_CNPJ" && x.AllowedValues != null && x.AllowedValues.Any(y => y == cnpjDestMask)))
                        {
                            ColdPermission permission = new ColdPermission();
                            permission.ConnectionID = con.id;
                            permission.UserComponent = user;
                            permission.AllowedValues = new List<String> { cnpjDestMask };
                            permission.FieldName = "DEST_CNPJ";
                            _userService.InsertColdPermission(permission);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Retorna todas as conexões associadas ao grupo ou conexão.
        /// </summary>
        /// <param name="job">Job da integração.</param>
        /// <returns>Lista com as conexões da integração.</returns>
        private List<ColdConnectionVO> GetColdConnections(TorrelioJobVO job)
        {
            // Returns null when the job has no link component. Otherwise it returns the direct
            // Cold connection plus the Cold members of a group. The group part reads
            // processor.TorrelioJob, which is what the only caller passes as job.
            if (job.TORRELIOLinkComponent == null)
                return null;

            List<ColdConnectionVO> coldConnections = new List<ColdConnectionVO>();

            if (job.TORRELIOLinkComponent.OutputConnection is ColdConnectionVO)
            {
                coldConnections.Add((ColdConnectionVO)job.TORRELIOLinkComponent.OutputConnection);
            }

            if (processor.TorrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO && ((TORRELIOLinkGroupVO)processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent.Count > 0)
            {
                foreach (TORRELIOLinkComponentVO outputConnection in ((TORRELIOLinkGroupVO)processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent)
                {
                    if (outputConnection.OutputConnection.ConnectionType == OutputConnectionType.Cold)
                    {
                        coldConnections.Add((ColdConnectionVO)outputConnection.OutputConnection);
                    }
                }
            }

            return coldConnections;
        }

        /// <summary>
        /// Efetua a consulta do documento na SEFAZ ou Documento Search para saber se a NFe foi autorizada
        /// </summary>
        /// <param name="chnfe">Chave</param>
        /// <param name="recProcessor">Processador</param>
        /// <returns>Retorno da consulta</returns>
        private string ConsultDocument(string chnfe, IProcessor recProcessor)
        {
            // With document search enabled, asks GetAutXmlFromDocSearch again every 500 ms until
            // the answer is non-empty; an answer containing cStat 000 ends the loop with an empty
            // result. Otherwise a single SEFAZ consult is made, and a SEFAZConsultException yields
            // the empty string. Callers treat an empty result as a failed consult.
            var wsAut = string.Empty;
            if (GeneralSettings.Instance.GeneralSettingsConfig != null &&
                GeneralSettings.Instance.GeneralSettingsConfig.UseEformsDocSearch)
            {
                // As a side effect, the lot VO's DocumentKey is overwritten with the consulted
                // key.
                processor.DocumentKey = chnfe;
                while (string.IsNullOrEmpty(wsAut))
                {
                    wsAut = WSNFeManager.GetAutXmlFromDocSearch(recProcessor.ProcessorData, false, true, true);
                    if (wsAut != null && wsAut.Contains("<cStat>000</cStat>"))
                    {
                        wsAut = string.Empty;
                        break;
                    }

                    if (string.IsNullOrEmpty(wsAut))
                        System.Threading.Thread.Sleep(500);
                }
            }
            else
            {
                try
                {
                    wsAut = WSNFeManager.GetAutXml(chnfe, recProcessor, connection);
                }
                catch (SEFAZConsultException) { }
            }
            return wsAut;
        }

        /// <summary>
        /// Processa os documentos que não constavam no retRec
        /// </summary>
        /// <param name="returnedDocKeys">Lista de chaves retornadas</param>
        /// <param name="docKeyList">Lista com todas as chaves do lote</param>
        /// <param name="sameTransactionMethods">Lista de métodos para chamar na mesma transação do banco</param>
        private void ProcessNotReturnedDocuments(List<String> returnedDocKeys, List<String> docKeyList, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            // Every key in docKeyList with no matching infProt gets Rejected with cStat 999 and
            // the not-found message, is finalized, and receives a rejected-send integration. Such
            // a key must still be present in processor.DicProcessors rather than in the
            // dicProcessors argument, or the lookup throws.
            docKeyList.ForEach(delegate (String key)
            {
                if (!returnedDocKeys.Contains(key))
                {
                    log.DebugFormat("Documento {0} não estava presente no retorno da recepção", key);
                    IProcessor recProcessor = processor.DicProcessors[key];
                    MessagesManager.AddLogMessageAndStatus(recProcessor, LogDocumentStatusEnum.Rejected, MessageFactoryType.NFe, Messages.EDocumentNotFound, StatusMessages.Erro, 999, sameTransactionMethods);
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus, recProcessor.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                    ERPManager.CreateIntegrationProcess(recProcessor.ProcessorData, ProcessorEnum.IntegrationSendRejected, sameTransactionMethods);
                }
            });
        }

        /// <summary>
        /// Cria um ERPProcess de falha de schema (ou de rejeição aguardando, em contingência).
        /// Caso o job possua arquivo de integração e gere integração de erros em falha de schema, 
        /// também será gerado um ERPProcess de integração de erros de schema
        /// </summary>
        /// <param name="sendProcessor">Processador do documento.</param>
        /// <param name="sameTransactionMethods">Lista de métodos do banco a ser rodado na mesma transação.</param>
        /// <param name="cStat">Código de status retornado pela SEFAZ.</param>
        private void CreateERPIntegrationProcessForSchemaFail(IProcessor sendProcessor, List<DAOMethodInvocationItem> sameTransactionMethods, int cStat)
        {
            // Deferred status follows the same fixable-code rule as RejectProcessors. The second,
            // schema-errors integration is added only when the job has a FileIntegration and
            // GenerateErrorIntegrationOnSchemaFail is on.
            var processStatus = (RegConfig.Instance.IsSELDERIX && GeneralSettings.Instance.FrontEndConfig.UseFrontEndSecondModel && GeneralSettings.Instance.FixableCstats.Any(x => x.FixableCstat == cStat.ToString()) ? NewProcessStatus.Deferred : NewProcessStatus.NotProcessed);
            if (processStatus == NewProcessStatus.Deferred) log.DebugFormat("O processo de integração será criado com status de adiado pois o cStat {0} consta na lista de rejeições passíveis de correção.", cStat);

            if (ContingencyHelper.IsContingency(sendProcessor.ProcessorData.TpEmis, sendProcessor.ProcessorData.TorrelioJob) && ContingencyHelper.ShouldAwaitAuthorizationOrForbidden(sendProcessor.ProcessorData.TorrelioJob, sendProcessor.ProcessorData.LogDocID) && !sendProcessor.ProcessorData.LogDocumentService.HasStatus(sendProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.EPECAuthorized))
                ERPManager.CreateIntegrationProcess(sendProcessor.ProcessorData, ProcessorEnum.IntegrationSendRejectedAwaiting, sameTransactionMethods, processStatus);
            else
                ERPManager.CreateIntegrationProcess(sendProcessor.ProcessorData, ProcessorEnum.IntegrationSendSchemaFail, sameTransactionMethods, processStatus);

            if (!string.IsNullOrEmpty(((TORRELIOEletronicJobVO)sendProcessor.ProcessorData.TorrelioJob).FileIntegration) && ((TORRELIOEletronicJobVO)sendProcessor.ProcessorData.TorrelioJob).GenerateErrorIntegrationOnSchemaFail)
            {
                ERPManager.CreateIntegrationProcess(sendProcessor.ProcessorData, ProcessorEnum.IntegrationConversionErrorsSendFromValidateSchema, sameTransactionMethods, processStatus);
            }
        }

        /// <summary>
        /// Cria o pedRec
        /// </summary>
        /// <param name="nrec">número do lote</param>
        private String CreatePedRec(string nrec)
        {
            // versao is CabRegress, tpAmb is the connection's ambientType and nRec is the given
            // number. With UseOnlyDefaultNamespace only the default nfe namespace is declared;
            // otherwise the ds and xsi namespaces and a schemaLocation naming
            // consReciNFe_v<CabRegress>.xsd are added.
            String pedRec = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><consReciNFe versao=\"" + connection.CabRegress + "\" xmlns=\"http://www.portalfiscal.inf.br/nfe\"";

            if (!connection.UseOnlyDefaultNamespace)
                pedRec += " xmlns:ds=\"http://www.w3.org/2000/09/xmldsig#\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:schemaLocation=\"http://www.portalfiscal.inf.br/nfe consReciNFe_v" + connection.CabRegress + ".xsd\"";

            pedRec += "><tpAmb>" + connection.ambientType.ToString() + "</tpAmb><nRec>" + nrec + "</nRec></consReciNFe>";

            return pedRec;
        }

        #region Métodos All/Partial Abort

        /// <summary>
        /// For lots whose emission-type character is 1, 6 or 7, removes documents that were asked
        /// to abort or whose wait exceeded the job's return timeout. Each such document is
        /// consulted first. cStat 100, and 217 when the job does not automate the matching
        /// features, sends it to a synthesized return; otherwise AbortDocument.Abort decides
        /// whether it leaves. Returns true when the lot is finished.
        /// </summary>
        public bool Abort()
        {
            List<dynamic> documentsToFakeReturn = new List<dynamic>();
            var tpEmis = processor.IdentifyList[0].Substring(37, 1);
            if (tpEmis.IsIn("1", "6", "7"))
            {
                var lastProcessorCount = processor.DicProcessors.Count;
                TimeSpan timeInReception = DateTime.Now.Subtract(processor.FirstTimeExecution);
                processor.IdentifyList.RemoveAll(delegate (string documentKey)
                {
                    // The job is refreshed from the cache inside the predicate when _cacheDate is
                    // behind. Updating _cacheDate limits this to once per cache change, and the
                    // new job is pushed to every document VO.
                    if (_cacheDate < OutCacheManager.Instance.InstanceCacheTime)
                    {
                        TorrelioJobVO newJob = OutCacheManager.Instance.GetJobById(processor.TorrelioJob.id);
                        processor.TorrelioJob = newJob;
                        processor.DicProcessors.Values.ForEach(x => x.ProcessorData.TorrelioJob = newJob);
                        _cacheDate = OutCacheManager.Instance.InstanceCacheTime;
                    }
                    IProcessor recProcessor = processor.DicProcessors[documentKey];
                    // A document is kept unless one of three holds: it is in the abort requests;
                    // the type is Normal and ReturnReceiptTimeout is positive and exceeded; or the
                    // type is SVC and SVCReturnTimeOut is positive and exceeded. Example: a
                    // timeout of 30 with 31 minutes in reception selects the document.
                    if (!AbortRequestsManager.Instance.ContainsDocument(recProcessor.ProcessorData.LogDocID) &&
                    !(tpEmis == DocumentTpEmis.Normal && ((TORRELIOEletronicJobVO)processor.TorrelioJob).ReturnReceiptTimeout > 0 && timeInReception.TotalMinutes > ((TORRELIOEletronicJobVO)processor.TorrelioJob).ReturnReceiptTimeout) &&
                    !(tpEmis.IsIn(DocumentTpEmis.SVCAN, DocumentTpEmis.SVCRS) && ((TorrelioNfeJobVO)processor.TorrelioJob).SVCReturnTimeOut > 0 && timeInReception.TotalMinutes > ((TorrelioNfeJobVO)processor.TorrelioJob).SVCReturnTimeOut))
                        return false;
                    else
                    {
                        dynamic expandoObj = new ExpandoObject();
                        string xmlConsult = ConsultDocument(documentKey, recProcessor);
                        if (!string.IsNullOrEmpty(xmlConsult))
                        {
                            string cStat = XDocument.Parse(xmlConsult).FindElement("cStat").ValueOrDefault();
                            if (cStat == "100")
                            {
                                expandoObj.DocumentKey = documentKey;
                                expandoObj.Processor = processor.DicProcessors[documentKey];
                                expandoObj.XmlConsult = xmlConsult;
                                processor.DicProcessors.Remove(documentKey);
                                documentsToFakeReturn.Add(expandoObj);

                                return true;
                            }
                            else if (tpEmis == "1")
                            {
                                // For type '1', the 217 shortcut needs both
                                // AutomateContingencyDocumentsGenerationReturn and AutomateCanInu
                                // to be off; the other two types check the SVC flags instead.
                                if (!((TorrelioNfeJobVO)processor.TorrelioJob).AutomateContingencyDocumentsGenerationReturn && !((TorrelioNfeJobVO)processor.TorrelioJob).AutomateCanInu)
                                {
                                    if (cStat.IsIn("217"))
                                    {
                                        expandoObj.DocumentKey = documentKey;
                                        expandoObj.Processor = processor.DicProcessors[documentKey];
                                        expandoObj.XmlConsult = xmlConsult;
                                        processor.DicProcessors.Remove(documentKey);
                                        documentsToFakeReturn.Add(expandoObj);

                                        return true;
                                    }
                                }
                            }
                            else
                            {
                                if (!((TorrelioNfeJobVO)processor.TorrelioJob).AutomateContingencyDocumentsGenerationReturnSVC && !((TorrelioNfeJobVO)processor.TorrelioJob).AutomateNullifySVC)
                                {
                                    if (cStat.IsIn("217"))
                                    {
                                        expandoObj.DocumentKey = documentKey;
                                        expandoObj.Processor = processor.DicProcessors[documentKey];
                                        expandoObj.XmlConsult = xmlConsult;
                                        processor.DicProcessors.Remove(documentKey);
                                        documentsToFakeReturn.Add(expandoObj);

                                        return true;
                                    }
                                }
                            }
                        }

                        // Documents not settled by the consult are aborted through AbortDocument;
                        // if it refuses, they stay in the lot.
                        if (AbortDocument.Abort(recProcessor, ProcessorEnum.NFeReceive))
                        {
                            processor.DicProcessors.Remove(documentKey);
                            return true;
                        }
                    }

                    return false;
                });

                // The lot is marked Aborted only when nothing remains and nothing goes to a
                // synthesized return. Otherwise the lot row is rewritten and the synthesized
                // return decides the result.
                if (processor.DicProcessors.Count == 0 && documentsToFakeReturn.Count == 0)
                {
                    //Caso todos os documentos do lote tenham sido abortados
                    ILog logger = LogFactory.Instance.GetLogger(LogFactory.ReceiveLog);
                    logger.DebugFormat("Todos os documentos do lote {0} foram abortados. Finalizando lote no banco de dados", processor.LotID);
                    processor.LogService.SetLotStatus(Convert.ToInt64(processor.LotID), LotStatus.Aborted);
                    return true;
                }
                else
                {
                    //Atualiza o lote fake para rodar novamente caso haja documentos não autorizados para rejeitar
                    UpdateLotRemovingOldProcess(lastProcessorCount);
                    return ForceToProcessDocumentsToFakeReturn(documentsToFakeReturn);
                }
            }
            return false;

        }

        #endregion Métodos All/Partial Abort

        /// <summary>
        /// Cria um retorno fake com os documentos recepcionados simulando erro de não catalogado.
        /// </summary>
        /// <param name="documentsToFakeReturn"></param>
        /// <returns>Xml de processamento de lote retornado</returns>
        private string CreateRetConsReciFake(List<dynamic> documentsToFakeReturn, NfeConnectionVO connection)
        {
            // Builds a retConsReciNFe with lot cStat 104 and one protNFe per document, filled from
            // that document's consult. tpAmb comes from the connection; verAplic, dhRecbto, nProt
            // and digVal come from the consult, with the last two included only when present.
            // Consult codes 217 and 613 become 999 'Rejeição: Erro não catalogado'.
            string retRecFake = "<retConsReciNFe><tpAmb>{0}</tpAmb><verAplic>Oblato Enterprise</verAplic><nRec>000000000000000</nRec><cStat>104</cStat><xMotivo>Lote Processado com Sucesso</xMotivo><cUF>{1}</cUF><dhRecbto>{2}</dhRecbto>{3}</retConsReciNFe>";
            string protNfeFake = string.Empty;
            XDocument notFoundConsultRetXml = null;

            foreach (dynamic resend in documentsToFakeReturn)
            {
                XDocument consultRetXml = XDocument.Parse((string)resend.XmlConsult);
                // The template is appended and then the whole accumulated string is formatted.
                // Earlier entries have already been filled, so only the placeholders of the new
                // entry are replaced.
                protNfeFake += "<protNFe><infProt> <tpAmb>{0}</tpAmb> <verAplic>{1}</verAplic> <chNFe>{2}</chNFe> <dhRecbto>{3}</dhRecbto> {4} {5} <cStat>{6}</cStat> <xMotivo>{7}</xMotivo> </infProt></protNFe>";

                var nProt = string.IsNullOrEmpty(consultRetXml.FindElement("nProt").ValueOrDefault()) ? string.Empty : "<nProt>" + consultRetXml.FindElement("nProt").ValueOrDefault() + "</nProt>";
                var digVal = string.IsNullOrEmpty(consultRetXml.FindElement("digVal").ValueOrDefault()) ? string.Empty : "<digVal>" + consultRetXml.FindElement("digVal").ValueOrDefault() + "</digVal>";
                string cStat = consultRetXml.FindElement("cStat").ValueOrDefault().IsIn("217", "613") ? "999" : consultRetXml.FindElement("cStat").ValueOrDefault();
                string xMotivo = cStat == "999" ? "Rejeição: Erro não catalogado" : consultRetXml.FindElement("xMotivo").ValueOrDefault();
                string documentKey = (string)resend.DocumentKey;

                protNfeFake = string.Format(protNfeFake,
                connection.ambientType,
                consultRetXml.FindElement("verAplic").ValueOrDefault(),
                documentKey.RemoveDocumentKeyPrefix(),
                consultRetXml.FindElement("dhRecbto").ValueOrDefault(),
                nProt,
                digVal,
                cStat,
                xMotivo);
            }

            // The lot's dhRecbto is taken from the first document, and cUF comes from the
            // connection. First throws on an empty list; both callers check Count before calling.
            notFoundConsultRetXml = XDocument.Parse((string)documentsToFakeReturn.First().XmlConsult);
            string dhRecbto = notFoundConsultRetXml.FindElement("dhRecbto").ValueOrDefault();

            retRecFake = string.Format(retRecFake,
                connection.ambientType,
                connection.uf,
                dhRecbto,
                protNfeFake);

            return retRecFake;
        }

        #region Métodos para criar processos de pedidos de ajustes automaticamente

        /// <summary>
        /// Cria o processo original que vai disparar o pedido de ajuste do documento pelo sistema.
        /// </summary>
        /// <param name="connectionID">ID da conexão</param>
        /// <param name="jobID">ID do Job</param>
        /// <param name="key">Chave do processo</param>
        /// <returns>O processo criado.</returns>
        private NewProcessVO CreateAdjustOriginalProcess(int connectionID, int jobID, string key)
        {
            // The Registry process is created already Processed. It holds the ajustar request in
            // OriginalDocument with Document left null, and is handed to AddProcess together with
            // the one from CreateAdjustProcess.
            NewProcessVO process = new NewProcessVO();

            process.ConnectionID = connectionID;
            process.Document = null;
            process.OriginalDocument = "<ajustar><chave>" + key + "</chave><integrarStatusFinal>1</integrarStatusFinal></ajustar>";
            process.InputFileName = "Automatic-ped-ajuste.xml";
            process.DocumentKey = key;
            process.JobID = jobID;
            process.ProcessorType = ProcessorEnum.Registry;
            process.Status = NewProcessStatus.Processed;

            return process;
        }

        /// <summary>
        /// Cria o pedido de ajuste que será utilizado pelo sistema para realizar a geração do NFeAdjust.
        /// </summary>
        /// <param name="connectionID">ID da conexão</param>
        /// <param name="jobID">ID do Job</param>
        /// <param name="key">Chave do processo</param>
        /// <param name="logdocid">ID do LogDocId</param>
        /// <returns>O processo de ajuste que será utilizado para gerar o NFeAdjust com o LogDocId correto.</returns>
        private NewProcessVO CreateAdjustProcess(int connectionID, int jobID, string key, long logdocid)
        {
            // Carries the same ajustar request as the Registry process, but in Document, together
            // with the document's LogDocId and NotProcessed status.
            NewProcessVO process = new NewProcessVO();

            process.ConnectionID = connectionID;
            process.Document = null;
            process.Document = "<ajustar><chave>" + key + "</chave><integrarStatusFinal>1</integrarStatusFinal></ajustar>";
            process.InputFileName = "Automatic-ped-ajuste.xml";
            process.DocumentKey = key;
            process.JobID = jobID;
            process.LogDocId = logdocid;
            process.ProcessorType = ProcessorEnum.NFeAdjust;
            process.Status = NewProcessStatus.NotProcessed;

            return process;
        }

        #endregion Métodos para criar processos de pedidos de ajustes automaticamente

        public void Recovery(Exception ex)
        {

        }

        public string Name
        {
            get { return "NFeReceive"; }
        }
    }

    #endregion NFeReceiveProcessor
}

/*
 * Runs a background queue that re-queries SEFAZ for the status of received NFe and CTe documents
 * about every 24 hours, until a document comes back cancelled or its query time limit runs out.
 * Callers put entries in with Add, and the worker thread drains them from a list shared under a
 * static lock. The singleton's constructor starts that thread, and Add restarts it if it has
 * exited. Each pass re-sorts the list, takes the entry verified longest ago once it is due,
 * rebuilds an EntryProcessorVO from the stored process and queries the web service through
 * WSEntryHelper. Depending on the result, the entry goes back to the tail, is put in alert, or is
 * finished with a batch of DAO calls run through the process service. VerifyAndRemoveProcess lets
 * other code pull an entry out and mark it Processed inside its own batch.
 */
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.Services.Util;
using JalvaTec.Util.Log;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using EntryConsultAlertManagers = JalvaTec.eForms.Services.Business.EntryDocuments.EntryConsultAlert;

namespace JalvaTec.eForms.Services.Business.EntryDocuments
{
    /// <summary>
    /// The only way to get an instance is Instance, and building it starts the worker thread, so
    /// the first access to Instance is what begins processing.
    /// </summary>
    public class EntryValidateReceivedDocumentsManager
    {
        private static EntryValidateReceivedDocumentsManager _instance;
        /// <summary>
        /// Fetched once at construction from the connector service factory; the worker uses it to
        /// reload each queued process by its ID.
        /// </summary>
        private IProcessService _processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);
        private log4net.ILog log = LogFactory.Instance.GetLogger(LogFactory.ManagerVerificationStatus);
        /// <summary>
        /// Pending documents. After each sort, index 0 is the entry verified longest ago.
        /// Additions, removals and the re-sort all take lockObject.
        /// </summary>
        private List<EntryValidateReceivedDocumentsVO> _documents = new List<EntryValidateReceivedDocumentsVO>();
        private log4net.ILog logWS = LogFactory.Instance.GetLogger(LogFactory.WSParams);
        /// <summary>
        /// Static and shared by the singleton getter and by every change to _documents, so
        /// Instance, Add, VerifyAndRemoveProcess and the worker all serialize on this one monitor.
        /// </summary>
        private static object lockObject = new object();

        private Thread _workThread;
        /// <summary>
        /// Hours between two status queries of the same document. It is also combined with each
        /// connection's TimeLimitCanc to decide when querying stops.
        /// </summary>
        private const int _verificationTime = 24;
        /// <summary>
        /// Set true whenever a thread is created. The loop also ends when Manager.InstanceIsAlive
        /// turns false.
        /// </summary>
        private bool _keepAlive;
        private EntryValidateReceivedDocumentsManager()
        {
            CreateThread();
        }

        /// <summary>
        /// Creation happens under the lock, so concurrent first accesses yield one manager and one
        /// worker thread.
        /// </summary>
        public static EntryValidateReceivedDocumentsManager Instance
        {
            get
            {
                lock (lockObject)
                {
                    if (_instance == null)
                        _instance = new EntryValidateReceivedDocumentsManager();
                }
                return _instance;
            }
        }

        /// <summary>
        /// A background thread, so it does not hold the process open at shutdown. Called from the
        /// constructor and from Add when the previous thread is no longer alive.
        /// </summary>
        private void CreateThread()
        {
            _keepAlive = true;
            this._workThread = new Thread(new ThreadStart(StartProcess));
            this._workThread.IsBackground = true;
            this._workThread.Name = "GVS";
            this._workThread.Priority = ThreadPriority.Normal;
            this._workThread.Start();
        }

        /// <summary>
        /// Each pass handles at most the one entry at the head of the list, then the loop starts
        /// over.
        /// </summary>
        private void StartProcess()
        {
            log.Info("Gerenciador de validação de documentos recebidos inicializado");
            while (this._keepAlive && JalvaTec.Services.Manager.Manager.InstanceIsAlive)
            {
                // While the database is offline, wait 10 s and skip the pass, since the steps
                // below load and persist process data.
                if (!DataBaseFailManager.DataBaseIsOnline)
                {
                    log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    System.Threading.Thread.Sleep(10000);
                    continue;
                }

                // A one-second pause between passes keeps the loop from spinning when the head
                // entry is dealt with quickly.
                System.Threading.Thread.Sleep(1000);

                try
                {
                    logWS.DebugFormat("{0} documentos pendentes para verificação", this._documents.Count());

                    // With an empty list the pass only logs the count, and the next pass follows
                    // after the one-second pause.
                    if (this._documents.Any())
                    {
                        lock (lockObject)
                        {
                            // Ascending order puts the oldest verification first, so if the head
                            // is not due, no other entry is; that is what lets the else branch
                            // sleep a minute. OrderBy is stable, so entries with equal times keep
                            // their queue order.
                            _documents = _documents.OrderBy(i => i.LastVerificationSefaz).ToList();
                        }

                        logWS.DebugFormat("Verificando regras de execução do documento: {0}, data atual: {1}. ultima verificação: {2} proximo processo: {3}", _documents[0].DocumentKey, System.DateTime.Now, _documents[0].LastVerificationSefaz, _documents[0].LastVerificationSefaz.AddHours(_verificationTime));

                        // Due once now is past the last verification plus 24 h. For example, an
                        // entry last checked Monday 08:00 is due after Tuesday 08:00. An entry
                        // whose LastVerificationSefaz was left at its default DateTime is due at
                        // once.
                        if (System.DateTime.Now > _documents[0].LastVerificationSefaz.AddHours(_verificationTime))
                        {
                            logWS.DebugFormat("Inicio de verificação de status para o Documento: {0}", _documents[0].DocumentKey);
                            var xc = new XmlManipulation();
                            EntryValidateReceivedDocumentsVO vc;

                            // The head is taken and removed under the lock. The branches below add
                            // vc back at the tail whenever it must be queried again.
                            lock (lockObject)
                            {
                                vc = _documents[0];
                                logWS.DebugFormat("Removendo Documento: {0}, da fila", _documents[0].DocumentKey);
                                _documents.RemoveAt(0);
                                logWS.DebugFormat("Documento: {0}, removido", vc.DocumentKey);
                            }

                            // The stored process supplies the document XML, the key used for
                            // prefix and tpEmis checks, and ProcessDataID.
                            var process = _processService.GetProcess(vc.ProcessID);
                            var nfc1 = new EntryProcessorVO();
                            var cac = JalvaTec.eForms.Services.Business.OutputConnection.OutputConnectionManager.Instance.GetOutputConnection(vc.OutputConnectionID);

                            logWS.DebugFormat("Criando processo de consulta para o Documento: {0}", vc.DocumentKey);

                            // The queue entry is copied into the processor VO that the
                            // WSEntryHelper consult calls read and update.
                            nfc1.TorrelioJob = vc.job;
                            nfc1.DocumentKey = vc.DocumentKey;
                            nfc1.ProcessID = vc.ProcessID;
                            nfc1.ProcessDataID = process.ProcessDataID;
                            nfc1.LogDocID = vc.LogDocID;
                            nfc1.DocSearchProtocol = vc.DocSearchProtocol;
                            // tpAmb comes from the stored XML. It is later parsed as an int for
                            // the connection lookup and for statistics, so a non-numeric value
                            // throws there.
                            nfc1.tpAmb = xc.TagSeekWithAttribute(process.Document, "tpAmb");

                            // versao is taken from the first of infNFe, cancNFe, infCte and
                            // cancCTe found in the XML. If none of them occurs, versao is not
                            // assigned here.
                            if (process.Document.IndexOf("infNFe") != -1)
                                nfc1.versao = xc.TagSeekAttribute(process.Document, "infNFe", "versao");
                            else if (process.Document.IndexOf("cancNFe") != -1)
                                nfc1.versao = xc.TagSeekAttribute(process.Document, "cancNFe", "versao");
                            else if (process.Document.IndexOf("infCte") != -1)
                                nfc1.versao = xc.TagSeekAttribute(process.Document, "infCte", "versao");
                            else if (process.Document.IndexOf("cancCTe") != -1)
                                nfc1.versao = xc.TagSeekAttribute(process.Document, "cancCTe", "versao");

                            // For a CTe key whose version is not 1.03, or an NFe key whose version
                            // is not 1.10, tpEmis is the single character at index 37 of the key.
                            // Otherwise it comes from the tpEmis tag, and only when HelperXml
                            // accepts that tag. A key with neither prefix always takes the tag
                            // path.
                            if ((process.DocumentKey.StartsWith("CTe") &&
                                 nfc1.versao != "1.03") ||
                                (process.DocumentKey.StartsWith("NFe") &&
                                 nfc1.versao != "1.10"))
                                nfc1.tpEmis = process.DocumentKey.Substring(37, 1);
                            else if (HelperXml.TagIsValid(process.Document, "tpEmis"))
                                nfc1.tpEmis = xc.TagSeekWithAttribute(process.Document, "tpEmis");

                            // Any exception other than SEFAZConsultException, whether from the
                            // consult or from persisting, falls to the catch below, which applies
                            // the time-limit rule with its own offset.
                            try
                            {

                                RetConsult obj;
                                List<DAOMethodInvocationItem> sameTransactionMethods;
                                try
                                {
                                    // Only an NFe key takes this branch; any other key is treated
                                    // as CTe. cac is cast to the matching connection type, so a
                                    // connection of the other type throws InvalidCastException
                                    // into the outer catch.
                                    if (process.DocumentKey.StartsWith("NFe"))
                                    {
                                        var tempConnection = (NfeConnectionVO)cac;

                                        // When the configured connection has no consultation
                                        // endpoint, one is resolved from the document. The two
                                        // characters after the three-letter prefix are the UF code
                                        // (key "NFe35…" gives 35), used together with tpEmis,
                                        // versao and tpAmb.
                                        if (String.IsNullOrEmpty(tempConnection.nfeConsultation))
                                        {
                                            var nfeUF = nfc1.DocumentKey.Substring(3, 2);
                                            cac = WSEntryHelper.GetNFeConnection(nfc1.tpEmis, nfc1.versao, int.Parse(nfeUF), int.Parse(nfc1.tpAmb), nfc1, nfc1.DocumentKey, log, false);
                                        }

                                        // If this connection and certificate are in alert, no
                                        // query is made and the entry goes back to the tail. Its
                                        // LastVerificationSefaz is left unchanged, so it stays
                                        // due, and continue jumps straight to the next pass.
                                        if (EntryConsultAlertManagers.NFeEntryConsultAlertManager.Instance.HaveConsultInAlert((NfeConnectionVO)cac, nfc1.TorrelioJob.CertName))
                                        {
                                            log.Debug("A conexão de saída está indisponível, o processo voltará ao final da fila");
                                            lock (lockObject) _documents.Add(vc);
                                            continue;
                                        }

                                        // Queries the NFe status through
                                        // WSEntryHelper.GetRetConsultWithSVRSFallback using the
                                        // possibly replaced connection.
                                        obj = WSEntryHelper.GetRetConsultWithSVRSFallback(nfc1, log, (NfeConnectionVO)cac);
                                    }
                                    else
                                    {
                                        var tempCTeConnection = (CteConnectionVO)cac;

                                        if (string.IsNullOrEmpty(tempCTeConnection.cteConsultation))
                                        {
                                            // The same UF extraction from key characters 3 and 4,
                                            // used for the CTe connection lookup.
                                            var cteUF = nfc1.DocumentKey.Substring(3, 2);

                                            cac = WSEntryHelper.GetCTeConnection(nfc1, cteUF, false, nfc1.DocumentKey, log);
                                        }
                                        if (EntryConsultAlertManagers.CTeEntryConsultAlertManager.Instance.HaveConsultInAlert((CteConnectionVO)cac, nfc1.TorrelioJob.CertName))
                                        {
                                            log.Debug("A conexão de saída está indisponível, o processo voltará ao final da fila");
                                            lock (lockObject) _documents.Add(vc);
                                            continue;
                                        }

                                        obj = WSEntryHelper.GetRetConsultCTe(nfc1, log, false, (CteConnectionVO)cac);
                                    }
                                }
                                catch (VO.SEFAZConsultException X)
                                {
                                    // The failure becomes a synthetic result with cStat 999. It
                                    // then goes through the alert check and, unless that code is
                                    // in the alert list, through the not-cancelled path.
                                    log.DebugFormat("Webservice indisponível. Motivo: {0} ", X.Message);
                                    obj = new RetConsult();
                                    obj.cStat = 999;
                                }

                                // The consult may have set a DocSearch protocol on nfc1; copying
                                // it back means a requeued entry carries it on the next query.
                                vc.DocSearchProtocol = nfc1.DocSearchProtocol;

                                if (obj == null)
                                {
                                    // The entry is requeued without touching
                                    // LastVerificationSefaz, so it is still due and is tried again
                                    // about a second later if it is still the oldest.
                                    log.DebugFormat("O documento {0}, ProtocolID {1} ainda não foi processado pelo DocSearch e seu processo voltará ao final da fila.", nfc1.DocumentKey, nfc1.DocSearchProtocol);
                                    lock (lockObject) _documents.Add(vc);
                                } //a consulta não retornou nada, pois o webserivce está caido, processo volta pro final da fila. 
                                else if (obj.cStat == 0)
                                {
                                    // cStat 0 is handled as an unavailable web service and gets
                                    // the same immediate requeue.
                                    log.DebugFormat("O WebService de consulta está indisponível", new object[] { });
                                    lock (lockObject) _documents.Add(vc);
                                }
                                else if (VerifyAndInsertSEFAZConsultAlert(process, obj, cac, nfc1, vc))
                                {
                                    // VerifyAndInsertSEFAZConsultAlert has already requeued the
                                    // entry and put the connection in alert, so only skipping to
                                    // the next pass is left.
                                    continue;
                                }
                                else
                                {
                                    // Collects the DAO calls of the steps below so one
                                    // InvokeDAOMethods call runs them together.
                                    sameTransactionMethods = new List<DAOMethodInvocationItem>();

                                    // Queued only for a cancelled document, ahead of the other
                                    // items of its batch.
                                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient &&
                                        (obj.cStat == cStats.Canceled.GetHashCode() || obj.cStat == cStats.CanceletOutOfDate.GetHashCode()))
                                        MessagesManager.AddLogMessageAndStatus(nfc1.ProcessID, nfc1.LogDocID, LogDocumentStatusEnum.AutomaticStatusConsult, eFormsMessages.Messages.DocumentoCanceladoSEFAZ,
                                            eFormsMessages.StatusMessages.Processing, sameTransactionMethods, null);
                                    logWS.DebugFormat("Verificando se o cStat: {0} é Cancelado: {1} ou Cancelado Fora de Prazo: {2}", obj.cStat, cStats.Canceled.GetHashCode(), cStats.CanceletOutOfDate.GetHashCode());

                                    // Cancelled or cancelled out of date finishes the document.
                                    // Any other cStat means it is not cancelled yet and may be
                                    // queried again.
                                    if (obj.cStat == cStats.Canceled.GetHashCode() ||
                                        obj.cStat == cStats.CanceletOutOfDate.GetHashCode())
                                    {
                                        logWS.DebugFormat("Atualizando status do Documento: {0}", nfc1.DocumentKey);
                                        // The stored AutXml is replaced by a cancel XML built from
                                        // the key, the returned protocol number and the receipt
                                        // time. The SetProcess item added next persists it.
                                        process.AutXml = HelperXml.GetEntryDocumentCancelCutXml(process.DocumentKey, obj.nProt, obj.dhRecbto);

                                        sameTransactionMethods.Add(
                                            new DAOMethodInvocationItem(
                                                DAOMethod.SetProcess,
                                                new object[] { process }));

                                        var ent = (TorrelioEntryJobVO)nfc1.TorrelioJob;
                                        var hasEvent = false;

                                        // Event searches are created only for a positive LogDocID
                                        // whose returned XML holds an NFe or CTe event. hasEvent
                                        // then stops FinalizeProcessWithSucess from adding the ERP
                                        // integration process. The EventsHelper calls run at once,
                                        // outside the batch.
                                        if (nfc1.LogDocID > 0)
                                        {

                                            if (obj.RetXml.Contains("<procEventoNFe"))
                                            {
                                                hasEvent = true;
                                                EventsHelper.CreateSearchEventsProcess(ent, nfc1.LogDocID, obj.connectionId);
                                            }
                                            else if (obj.RetXml.Contains("<procEventoCTe"))
                                            {
                                                hasEvent = true;
                                                EventsHelper.CreateSearchEventsProcessCTe(ent, nfc1.LogDocID, obj.connectionId, false);
                                            }
                                        }

                                        // Appends statuses, messages and the final Processed
                                        // status to the batch; the next line then writes the whole
                                        // batch in one call.
                                        FinalizeProcessWithSucess(sameTransactionMethods, nfc1, (TorrelioEntryJobVO)nfc1.TorrelioJob, hasEvent, obj.cStat);
                                        nfc1.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                                    }
                                    else
                                    {
                                        // Stamping the check time keeps the entry from being due
                                        // again for 24 h.
                                        vc.LastVerificationSefaz = System.DateTime.Now;
                                        //tempo limite que um documento é consultado tentando o cancelamento
                                        var limitTimeMin = cac is CteConnectionVO ?
                                            ((CteConnectionVO)cac).TimeLimitCanc :
                                            ((NfeConnectionVO)cac).TimeLimitCanc
                                            ;

                                        // Querying stops when the next check (now + 23 h) would
                                        // land after CreatedProcess plus TimeLimitCanc minutes.
                                        // For example, with 2880 min (48 h) and creation at hour
                                        // 0, a check at hour 24 gives 47 h, not past 48 h, so it
                                        // is requeued. A check at hour 25.5 gives 48.5 h, so the
                                        // process is marked Processed.
                                        if (vc.LastVerificationSefaz.AddHours(_verificationTime-1) > vc.CreatedProcess.AddMinutes(limitTimeMin))
                                        {
                                            log.DebugFormat("Finalizando o processo de validação do status para o documento {0}, pois excedeu o tempo limite de consulta.", nfc1.DocumentKey);
                                            
                                            sameTransactionMethods.Add(
                                                new DAOMethodInvocationItem(
                                                    DAOMethod.SetProcessStatus,
                                                    new object[] { nfc1.ProcessID, NewProcessStatus.Processed }));

                                            nfc1.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                                        }
                                        else
                                        {
                                            log.DebugFormat("Enfileirando processo de validação do status para o documento " + nfc1.DocumentKey + ".");
                                            lock (lockObject) _documents.Add(vc);
                                        }
                                    }
                                }
                            }
                            catch (System.Exception x)
                            {
                                // Items queued in the try's batch are not run here. A fresh batch
                                // carries only the status change.
                                log.DebugFormat("Tentando finalizar o processo de validação do status para o documento " + nfc1.DocumentKey);
                                //erro ao verificar status do processo, qualquer outro db que não o server ou servidor indisponivel

                                var sameTransactionMethods = new List<DAOMethodInvocationItem>();

                                vc.LastVerificationSefaz = System.DateTime.Now;
                                //tempo limite que um documento é consultado tentando o cancelamento
                                var limitTimeMin = cac is CteConnectionVO ?
                                    ((CteConnectionVO)cac).TimeLimitCanc :
                                    ((NfeConnectionVO)cac).TimeLimitCanc
                                    ;

                                // The same rule as the normal path, but with the full 24-hour
                                // offset. After an error, querying therefore stops up to an hour
                                // sooner; with 2880 min, a failing check at hour 24.5 already
                                // gives 48.5 h and ends it.
                                if (vc.LastVerificationSefaz.AddHours(_verificationTime) > vc.CreatedProcess.AddMinutes(limitTimeMin))
                                {
                                    sameTransactionMethods.Add(
                                                                new DAOMethodInvocationItem(
                                                                   DAOMethod.SetProcessStatus,
                                                                   new object[] { nfc1.ProcessID, NewProcessStatus.Processed }));

                                    nfc1.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                                }
                                else
                                {
                                    log.DebugFormat("Enfileirando processo de validação do status para o documento " + nfc1.DocumentKey + ".");
                                    lock (lockObject) _documents.Add(vc);
                                }

                            }
                        }
                        else
                        {
                            // The head is not due, so no entry is. The worker waits a minute, and
                            // entries added meanwhile are picked up on a later pass.
                            System.Threading.Thread.Sleep(60000);
                        }
                    }
                }
                catch (DataBaseException db)
                {
                    // Database errors are handed to DataBaseFailManager; any other error is
                    // logged. In both cases the loop goes on with the next pass.
                    DataBaseFailManager.Instance.AddNewException("Gerenciador de validação de documentos recebidos",
                     db);
                }
                catch (Exception x)
                {

                    log.ErrorFormat("Erro na execução do gerenciador de validação de documentos recebidos. Detalhes {0}", HelperXml.FormatExceptionMsg(x));
                }
            }
        }

        /// <summary>
        /// Returns true when the result is null or its cStat is in the CStatsToAlert list of the
        /// alert manager for the document type, chosen by the NFe prefix, else CTe. It then clears
        /// RetConsultXml, puts the connection in alert and requeues doc, so the caller must not
        /// requeue it again. From the worker loop, ret is never null here because null results are
        /// handled earlier.
        /// </summary>
        public bool VerifyAndInsertSEFAZConsultAlert(NewProcessVO baseProcess, RetConsult ret, OutputConnectionVO outputConnection, EntryProcessorVO processor, EntryValidateReceivedDocumentsVO doc)
        {

            if (baseProcess.DocumentKey.StartsWith("NFe"))
            {
                if (ret == null || ret.cStat.IsIn(EntryConsultAlertManagers.NFeEntryConsultAlertManager.Instance.CStatsToAlert.ToArray()))
                {
                    log.Debug("A conexão de saída está indisponível, o processo voltará ao final da fila");
                    processor.RetConsultXml = string.Empty;
                    EntryConsultAlertManagers.NFeEntryConsultAlertManager.Instance.AddConsultToAlert(processor, outputConnection);
                    lock (lockObject) _documents.Add(doc);
                    return true;
                }
            }
            else
            {
                if (ret == null || ret.cStat.IsIn(EntryConsultAlertManagers.CTeEntryConsultAlertManager.Instance.CStatsToAlert.ToArray()))
                {
                    log.Debug("A conexão de saída está indisponível, o processo voltará ao final da fila");
                    processor.RetConsultXml = string.Empty;
                    EntryConsultAlertManagers.CTeEntryConsultAlertManager.Instance.AddConsultToAlert(processor, outputConnection);
                    lock (lockObject) _documents.Add(doc);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Public way to queue a document. If the worker thread has exited, a new one is started
        /// first. No duplicate check is made, and errors are logged and swallowed, so the caller is
        /// not told of a failed add.
        /// </summary>
        public void Add(EntryValidateReceivedDocumentsVO entryValidateReceivedDocumentsVo)
        {
            try
            {
                lock (lockObject)
                {
                    if (!this._workThread.IsAlive)
                        this.CreateThread();

                    log.DebugFormat("Adicionando processo {0} ao gerenciador de validação de documentos recebidos", entryValidateReceivedDocumentsVo.ProcessID);
                    _documents.Add(entryValidateReceivedDocumentsVo);
                }
            }

            catch (Exception x)
            {
                log.ErrorFormat("Erro adicionando o processo {0} ao gerenciador de validação de documentos recebidos. Detalhes {1}",
                    entryValidateReceivedDocumentsVo.ProcessID, HelperXml.FormatExceptionMsg(x));
            }
        }

        /// <summary>
        /// Removes the first entry with this LogDocID and adds a SetProcessStatus Processed item
        /// for its process to the caller's batch. Nothing is persisted until the caller runs that
        /// batch. With no match, nothing changes. The entry the worker is currently handling is
        /// already out of the list, so it is not found here.
        /// </summary>
        public void VerifyAndRemoveProcess(long logdocId, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            lock (lockObject)
            {
                var idx = _documents.FindIndex(x => x.LogDocID == logdocId);

                if (idx > -1)
                {
                    var doc = _documents[idx];
                    log.DebugFormat(
                        string.Format(
                            "Removendo o documento {0}, com LogDocID {1} da posição {2} da lista de validação de documentos.",
                            doc.DocumentKey, doc.LogDocID, idx));

                    _documents.RemoveAt(idx);
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus,
                        new object[] { doc.ProcessID, NewProcessStatus.Processed }));
                }
            }
        }

        #region ProcessSteps

        /// <summary>
        /// Status and messages are added first. Integration, which is also skipped when events were
        /// found, and statistics are added only outside the central ambient. The Processed status
        /// comes last.
        /// </summary>
        private void FinalizeProcessWithSucess(List<DAOMethodInvocationItem> sameTransactionMethods, EntryProcessorVO processor, TorrelioEntryJobVO entryJob, bool hasEvent, int cStat)
        {
            InsertStatusAndMessages(sameTransactionMethods, processor, cStat);
            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient && !hasEvent) CreateIntegrationProcess(sameTransactionMethods, processor, entryJob);
            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                InsertStatistics(sameTransactionMethods, processor, entryJob);
            }

            log.DebugFormat("Finalizando processo {0} com sucesso", processor.ProcessID);
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus,
                new object[] { processor.ProcessID, NewProcessStatus.Processed }));
        }

        private void InsertStatistics(List<DAOMethodInvocationItem> sameTransactionMethods, EntryProcessorVO processor, TorrelioEntryJobVO entryJob)
        {
            // Statistics need the document XML, which is loaded from the stored process when the
            // processor has none. tpAmb must parse as an int, or this throws.
            if (String.IsNullOrEmpty(processor.eXml))
                processor.eXml = processor.ProcessService.GetProcess(processor.ProcessID).Document;
            log.DebugFormat("Inserindo estatísticas para o documento {0}", processor.DocumentKey);
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.InsertStatisticsCancelStatus,
                new object[] { processor.eXml, processor.DocumentKey, true, StatisticsDocumentType.Entrada, entryJob, processor.LogDocID, Int32.Parse(processor.tpAmb) }));
        }

        private void InsertStatusAndMessages(List<DAOMethodInvocationItem> sameTransactionMethods, EntryProcessorVO processor, int cStat)
        {
            // Adds EntryCancelled with the automatic consult message, then the out-of-date status
            // only for that cStat, and then ConfirmationOK and Confirmated in every case.
            MessagesManager.AddLogMessageAndStatus(processor.ProcessID,
                          processor.LogDocID,
                          LogDocumentStatusEnum.EntryCancelled,
                          eFormsMessages.Messages.ImportacaoConsultaAutomaticaSefaz,
                          eFormsMessages.StatusMessages.Processing,
                          sameTransactionMethods, null);

            if (cStat == cStats.CanceletOutOfDate.GetHashCode())
                MessagesManager.AddLogStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryCancelledOutOfDate, sameTransactionMethods);

            MessagesManager.AddLogStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmationOK, sameTransactionMethods);
            MessagesManager.AddLogStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.EntryConfirmated, sameTransactionMethods);
        }

        private void CreateIntegrationProcess(List<DAOMethodInvocationItem> sameTransactionMethods, EntryProcessorVO processor, TorrelioEntryJobVO entryJob)
        {
            // A new NotProcessed ERP integration process on the same job, LogDoc and process data,
            // with ConnectionID -1. It is only added to the batch here.
            var newProcess = new NewProcessVO();
            newProcess.JobID = entryJob.id;
            newProcess.LogDocId = processor.LogDocID;
            newProcess.ProcessDataID = processor.ProcessDataID;
            newProcess.ProcessorType = JalvaTec.Services.Business.Processor.Core.ProcessorEnum.EntryERPIntegrationProc;
            newProcess.Status = NewProcessStatus.NotProcessed;
            newProcess.ConnectionID = -1;

            log.DebugFormat("Inserindo processo de integração ProcCanc para o documento {0}", processor.DocumentKey);
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess,
                new object[] { newProcess }));
        }

        #endregion
    }
}

/*
 * Runs a three-stage pipeline for one entry job: it sends CT-e documents to the AD-e web services,
 * polls for the processing result, then fetches the audit result. Each stage has its own list,
 * lock object, worker thread, alive flag and last-activity time. The Add methods append a
 * processor and start that stage's worker when its flag is false. Each worker takes processors
 * from the head of its list, loads missing XML from the process service and calls the web service
 * for the document's environment. It collects the database changes for that processor and runs
 * them in one InvokeDAOMethods call. Workers stop after ten idle minutes with an empty list, or
 * when the manager instance is no longer alive.
 */
using log4net;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.ConsultaADe;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

namespace JalvaTec.eForms.Services.Business.ADe
{
    public class ADeQueues
    {
        /// <summary>
        /// Job whose id names the worker threads, whose jobName appears in the log lines, and whose
        /// XMLConfig supplies the AD-e token and the IntegrateADeReject switch.
        /// </summary>
        private TorrelioEntryCTeJobVO _entryJob;
        /// <summary>
        /// Pending processors for each stage, always taken from index 0 and appended at the end, so
        /// each list is first-in first-out; each list is guarded by the matching lock object below.
        /// </summary>
        private List<IProcessor> _processorsToSend = new List<IProcessor>();
        private List<IProcessor> _processorsToConsult = new List<IProcessor>();
        private List<IProcessor> _processorsToReturn = new List<IProcessor>();
        private object _lockProcessorsToSend = new object();
        private object _lockProcessorsToConsult = new object();
        private object _lockProcessorsToReturn = new object();
        /// <summary>
        /// Time of each stage's last web service attempt, or of its thread start; a worker exits
        /// once its list is empty and this time is ten or more minutes old.
        /// </summary>
        private DateTime _lastSend;
        private DateTime _lastConsult;
        private DateTime _lastReturn;
        /// <summary>
        /// True while a stage worker runs. The Start methods set it and the idle check clears it,
        /// both under the stage lock, so these paths never start a second worker for a stage. If a
        /// loop ends because Manager.InstanceIsAlive turned false, the flag stays true and later
        /// Add calls start no new worker.
        /// </summary>
        private bool _thSendIsAlive;
        private bool _thConsultIsAlive;
        private bool _thReturnIsAlive;
        /// <summary>
        /// Reads and writes the monitoring status rows that the Add methods check before inserting
        /// a pendency status.
        /// </summary>
        private LogDocumentServiceImpl _logDocumentService;
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.ADe);
        public ADeQueues(TorrelioEntryCTeJobVO entryJob)
        {
            _entryJob = entryJob;
            _logDocumentService = new LogDocumentServiceImpl();
        }
        /// <summary>
        /// Called by outside code and by the send worker itself whenever it requeues a processor
        /// after an offline wait or a failed call.
        /// </summary>
        public void AddProcessorToSend(IProcessor processor)
        {

            _log.Debug("Adicioanndo processo na fila de envio do AD-e");
            lock (_lockProcessorsToSend)
            {
                // Checking and starting inside the lock keeps two concurrent callers from both
                // seeing false and starting two workers.
                if (!_thSendIsAlive)
                    StartSendThread();
                // The SendPendencyADe monitoring status is inserted only when the document has
                // none, so requeues add no second row. ProcessSend removes it when the send is
                // accepted, rejected or aborted for lack of a tomador number.
                if (!_logDocumentService.FindAllLogDocumentStatusEnum(processor.ProcessorData.LogDocID).Contains(LogDocumentStatusEnum.SendPendencyADe))
                {
                    _logDocumentService.InsertLogMessageStatus(new LogDocumentStatusVO()
                    {
                        DocumentId = processor.ProcessorData.LogDocID,
                        ProcessId = processor.ProcessorData.ProcessID,
                        StatusDate = DateTime.Now,
                        Kind = LogDocumentStatusEnum.SendPendencyADe
                    });
                }
                // The new worker locks the same object first, so it waits until this append is
                // done and never sees an empty list on its first idle check.
                _processorsToSend.Add(processor);
            }
        }
        public void AddProcessorToConsult(IProcessor processor)
        {
            // Also called by the consult worker to requeue when the AD-e is still processing, the
            // last attempt is under ten seconds old, or the call failed.
            _log.Debug("Adicioanndo processo na consulta de envio do AD-e");
            lock (_lockProcessorsToConsult)
            {
                // Same lazy start as in AddProcessorToSend, done under the consult lock.
                if (!_thConsultIsAlive)
                    StartConsultThread();

                // The same guard applies to ReturnPendencyADe. It stays through the consult and
                // return stages and is removed when ProcessReturn commits the audit result or the
                // consult is rejected.
                if (!_logDocumentService.FindAllLogDocumentStatusEnum(processor.ProcessorData.LogDocID).Contains(LogDocumentStatusEnum.ReturnPendencyADe))
                {
                    _logDocumentService.InsertLogMessageStatus(new LogDocumentStatusVO()
                    {
                        DocumentId = processor.ProcessorData.LogDocID,
                        ProcessId = processor.ProcessorData.ProcessID,
                        StatusDate = DateTime.Now,
                        Kind = LogDocumentStatusEnum.ReturnPendencyADe
                    });
                }
                // Appended at the end; the consult worker takes from index 0.
                _processorsToConsult.Add(processor);
            }
        }
        /// <summary>
        /// Unlike the other two Add methods, this one checks and inserts no pendency status of its
        /// own.
        /// </summary>
        public void AddProcessorToReturn(IProcessor processor)
        {
            lock (_lockProcessorsToReturn)
            {
                _log.Debug("Adicioanndo processo na fila de retorno do AD-e");
                // Same lazy start under the return lock; ProcessReturn also calls this method to
                // requeue.
                if (!_thReturnIsAlive)
                    StartReturnThread();
                _processorsToReturn.Add(processor);
            }
        }
        /// <summary>
        /// Callers hold _lockProcessorsToSend. The flag is set before Start so a concurrent Add
        /// won't start another worker. _lastSend is reset so the new worker's idle check measures
        /// from now, not from the last send of an earlier worker.
        /// </summary>
        private void StartSendThread()
        {
            Thread th = new Thread(new ThreadStart(ProcessSend));
            // The name carries the job id, which tells apart the send workers of different jobs in
            // logs and debuggers.
            th.Name = "TEA_J" + _entryJob.id;
            _thSendIsAlive = true;
            _lastSend = DateTime.Now;
            th.Start();
        }
        /// <summary>
        /// Same steps as StartSendThread, for the consult list and its worker.
        /// </summary>
        private void StartConsultThread()
        {
            Thread thr = new Thread(new ThreadStart(ProcessConsult));
            thr.Name = "TCA_J" + _entryJob.id;
            _thConsultIsAlive = true;
            _lastConsult = DateTime.Now;
            thr.Start();
        }
        /// <summary>
        /// Same steps as StartSendThread, for the return list and its worker.
        /// </summary>
        private void StartReturnThread()
        {
            Thread thret = new Thread(new ThreadStart(ProcessReturn));
            thret.Name = "TRA_J" + _entryJob.id;
            _thReturnIsAlive = true;
            _lastReturn = DateTime.Now;
            thret.Start();
        }
        /// <summary>
        /// Send worker loop: one processor per pass. Each pass ends either with one batch of
        /// database changes or with the processor requeued.
        /// </summary>
        private void ProcessSend()
        {
            _log.DebugFormat("Iniciando a thread de envio AD-e do job {0}...", _entryJob.jobName);
            while (this._thSendIsAlive && JalvaTec.Services.Manager.Manager.InstanceIsAlive)
            {
                try
                {
                    lock (_lockProcessorsToSend)
                    {
                        // The idle check runs under the lock, so no Add can append between the
                        // check and clearing the flag. For example, with an empty list and the
                        // last send 12 minutes ago, the worker exits; at 9 minutes it keeps
                        // polling every 100 ms.
                        if (_processorsToSend.Count == 0 && (DateTime.Now - _lastSend).TotalMinutes >= 10)
                        {
                            _log.DebugFormat("A thread de envio AD-e do job {0} está ociosa há mais de 10 minutos e será finalizada...", _entryJob.jobName);
                            _thSendIsAlive = false;
                            // break ends the thread. A later Add sees the flag false and starts a
                            // new one.
                            break;
                        }
                    }
                    // While the database is marked offline the worker takes nothing and sleeps 10
                    // seconds per pass. The idle check above still runs first, and continue skips
                    // the 100 ms pause.
                    if (!DataBaseFailManager.DataBaseIsOnline)
                    {
                        _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                        Thread.Sleep(10000);
                        continue;
                    }
                    // Count is read outside the lock. Only this worker removes items, so a nonzero
                    // count still holds when the lock is taken below.
                    if (_processorsToSend.Count > 0)
                    {
                        IProcessor processor = null;
                        lock (_lockProcessorsToSend)
                        {
                            processor = _processorsToSend[0];
                            _processorsToSend.RemoveAt(0);
                        }
                        // An empty eXml is filled from the stored process Document; the tomador
                        // lookup and the send both need it.
                        if (string.IsNullOrEmpty(processor.ProcessorData.eXml))
                        {
                            processor.ProcessorData.eXml = processor.ProcessorData.ProcessService.GetProcess(processor.ProcessorData.ProcessID).Document;
                        }
                        // tpAmb "1" selects production throughout this method (version, service
                        // and status checks); any other value uses the homologation settings.
                        if (ADeStatusManager.Instance.IsADeOnline(((EntryProcessorVO)processor.ProcessorData).tpAmb))
                        {
                            _log.DebugFormat("Enviando CT-e {0} ao WS de envio AD-e", processor.ProcessorData.DocumentKey);
                            // This message is issued before the call, so each retry after a
                            // failure or offline wait issues it again.
                            MessagesManager.InsertLogMessage(processor, eFormsMessages.Messages.EntryToADeSent, eFormsMessages.StatusMessages.Sucesso, null);
                            EnviADe enviADeService = WSADeManager.GetEnvio(((EntryProcessorVO)processor.ProcessorData).tpAmb == "1");
                            string version = ((EntryProcessorVO)processor.ProcessorData).tpAmb == "1" ? GeneralSettings.Instance.ADeConfig.WebServicesProduction.SendVersion : GeneralSettings.Instance.ADeConfig.WebServicesHomolog.SendVersion;
                            string xmlReturned = string.Empty;
                            // Refreshing _lastSend on each attempt keeps the idle timer from
                            // ending a busy worker.
                            _lastSend = DateTime.Now;
                            // Namespaces are stripped first because GetCnpjFromToma looks elements
                            // up by bare name. A parse failure here throws to the generic catch
                            // below, after the processor has been removed from the list.
                            string cnpjFromToma = GetCnpjFromToma(XDocument.Parse(uUtil.RemoveNamespaceFromXml(processor.ProcessorData.eXml)));
                            // Every database change for this processor goes into this list and
                            // runs in a single InvokeDAOMethods call at the end of the branch.
                            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
                            // Without a tomador number no call is made: the document is finalized,
                            // the process set to Error and SendPendencyADe removed in one batch.
                            if (string.IsNullOrEmpty(cnpjFromToma))
                            {
                                _log.ErrorFormat("Não foi possível obter o CPF/CNPJ do tomador. O envio para o AD-e será abortado.");
                                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus,
                                    processor.ProcessorData.LogDocID,
                                    LogDocumentPendingStatusEnum.Finalized));
                                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus,
                                    processor.ProcessorData.ProcessID, NewProcessStatus.Error));
                                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.RemoveLogMessageStatus,
                                    processor.ProcessorData.LogDocID,
                                    LogDocumentStatusEnum.SendPendencyADe));
                                // Registro do processo em execução
                                processor.ProcessorData.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                                // continue goes straight to the next pass and skips the 100 ms
                                // pause.
                                continue;
                            }

                            string status;
                            try
                            {
                                // The send carries the job's token, the tomador number, the full
                                // CT-e XML and the configured send version.
                                xmlReturned = enviADeService.wsADeEnviCTe(
                                    _entryJob.XMLConfig.ADeToken,
                                    cnpjFromToma,
                                    processor.ProcessorData.eXml,
                                    version);
                            }
                            catch (Exception e)
                            {
                                _log.ErrorFormat("Erro enviando CT-e {0} ao WS de envio AD-e. Detalhes: {1}", processor.ProcessorData.DocumentKey, HelperXml.FormatExceptionMsg(e));
                                // The failure is reported to ADeStatusManager with the token, the
                                // tomador and the environment. The processor then goes to the end
                                // of the list after 30 seconds.
                                ADeStatusManager.Instance.SetADeOffline(_entryJob.XMLConfig.ADeToken, cnpjFromToma, ((EntryProcessorVO)processor.ProcessorData).tpAmb);
                                // The sleep blocks this worker, so the whole send list waits 30
                                // seconds, not just this item.
                                Thread.Sleep(30000);
                                AddProcessorToSend(processor);
                                continue;
                            }
                            _log.DebugFormat("XML retornado pelo WS de envio AD-e para o CT-e {0}: {1}", processor.ProcessorData.DocumentKey, xmlReturned);
                            XmlManipulation parser = new XmlManipulation();
                            // CodRet "001" is the only send result treated as accepted; any other
                            // value, including an empty one, takes the rejection branch.
                            status = parser.TagSeek(xmlReturned, "CodRet");
                            if (status == "001")
                            {
                                MessagesManager.AddLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.SentToADe, sameTransactionMethods);
                                MessagesManager.InsertLogMessage(processor, eFormsMessages.Messages.EntryToADeAuthorizedReceived, eFormsMessages.StatusMessages.Informativo, null);
                                // Registro do processo de consulta
                                NewProcessVO cp = new NewProcessVO();
                                cp.ProcessDataID = processor.ProcessorData.ProcessDataID;
                                cp.JobID = processor.ProcessorData.TorrelioJob.id;
                                cp.LogDocId = processor.ProcessorData.LogDocID;
                                cp.ProcessorType = ProcessorEnum.EntryConsultADe;
                                cp.Status = NewProcessStatus.NotProcessed;
                                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, cp));

                                // Persistencia do XML do ADe
                                cp.AutXml = xmlReturned;
                                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcess, cp));

                                // Indica que o retorno do envio foi processado com sucesso e já pode ser processado outro retorno
                                processor.ProcessorData.LastExecution = DateTime.Now;
                                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus,
                                    processor.ProcessorData.ProcessID, NewProcessStatus.Processed));
                            }
                            else
                            {
                                // Rejection: int.Parse turns the CodRet text into the numeric
                                // message code, so "215" is logged as code 215. The document is
                                // finalized and the send process set to Error.
                                MessagesManager.AddLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.Rejected, sameTransactionMethods);
                                // Salvando a mensagem no banco de dados
                                MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.RejectedByADe,
                                    eFormsMessages.MessageFactoryType.CTe, eFormsMessages.StatusMessages.Informativo,
                                    int.Parse(status), sameTransactionMethods);

                                // IntegrateADeReject decides whether an ERP integration process
                                // for the rejection is added to the same batch.
                                if (_entryJob.XMLConfig.IntegrateADeReject)
                                    ERPManager.CreateIntegrationProcess(processor.ProcessorData, ProcessorEnum.IntegrationSendRejectedByADe, sameTransactionMethods);

                                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus,
                                    processor.ProcessorData.LogDocID,
                                    LogDocumentPendingStatusEnum.Finalized));
                                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus,
                                    processor.ProcessorData.ProcessID, NewProcessStatus.Error));
                            }
                            // Remove a pendência de envio ao AD-e (interface de monitoramento)
                            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.RemoveLogMessageStatus,
                                    processor.ProcessorData.LogDocID,
                                    LogDocumentStatusEnum.SendPendencyADe));

                            // Registro do processo em execução
                            processor.ProcessorData.ProcessService.InvokeDAOMethods(sameTransactionMethods);


                        }
                        else
                        {
                            // AD-e is offline for this environment: the worker sleeps 30 seconds
                            // and appends the processor at the end, so items behind it come first
                            // on the next pass.
                            Thread.Sleep(30000);
                            AddProcessorToSend(processor);
                        }
                    }
                }
                catch (DataBaseException dbE)
                {
                    // Database errors are also passed to DataBaseFailManager under the send
                    // queue's name; the loop then continues with the next pass.
                    _log.ErrorFormat("Erro de banco de dados na thread de envio AD-e do Job {0}. Detalhes: {1}", _entryJob.jobName, HelperXml.FormatExceptionMsg(dbE));
                    DataBaseFailManager.Instance.AddNewException("Fila de envio AD-e", dbE);
                }
                catch (Exception e)
                {
                    // Any other exception is only logged, and the loop goes on.
                    _log.ErrorFormat("Erro na thread de envio AD-e do Job {0}. Detalhes: {1}", _entryJob.jobName, HelperXml.FormatExceptionMsg(e));
                }
                // The 100 ms pause keeps the loop from spinning while the list is empty.
                Thread.Sleep(100);
            }
        }
        /// <summary>
        /// Consult worker loop: it polls the AD-e with the send receipt until the result is final,
        /// then either registers the return stage or rejects the document.
        /// </summary>
        private void ProcessConsult()
        {
            _log.DebugFormat("Iniciando a thread de consulta AD-e do job {0}...", _entryJob.jobName);
            while (this._thConsultIsAlive && JalvaTec.Services.Manager.Manager.InstanceIsAlive)
            {
                try
                {
                    lock (_lockProcessorsToConsult)
                    {
                        // Same idle rule as the send worker: an empty list and ten minutes since
                        // the last consult end the worker.
                        if (_processorsToConsult.Count == 0 && (DateTime.Now - _lastConsult).TotalMinutes >= 10)
                        {
                            _log.DebugFormat("A thread de consulta AD-e do job {0} está ociosa há mais de 10 minutos e será finalizada...", _entryJob.jobName);
                            _thConsultIsAlive = false;
                            break;
                        }
                    }
                    // Database offline: the same 10-second wait as in the send worker.
                    if (!DataBaseFailManager.DataBaseIsOnline)
                    {
                        _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                        Thread.Sleep(10000);
                        continue;
                    }
                    if (_processorsToConsult.Count > 0)
                    {
                        IProcessor processor = null;
                        lock (_lockProcessorsToConsult)
                        {
                            processor = _processorsToConsult[0];
                            _processorsToConsult.RemoveAt(0);
                        }
                        // Throttle: a processor whose LastExecution is under 10 seconds old goes
                        // straight back to the end of the list. For example, one sent at second 0
                        // and taken at second 4 is requeued; taken at second 12, it is consulted.
                        if ((DateTime.Now - processor.ProcessorData.LastExecution).TotalSeconds < 10)
                        {
                            AddProcessorToConsult(processor);
                            continue;
                        }
                        // eAutXml holds the send receipt; when empty it is loaded from the stored
                        // process AutXml, where the send stage saved it.
                        if (string.IsNullOrEmpty(processor.ProcessorData.eAutXml))
                        {
                            processor.ProcessorData.eAutXml = processor.ProcessorData.ProcessService.GetProcess(processor.ProcessorData.ProcessID).AutXml;
                        }
                        // eXml is needed only to find the tomador number for the request.
                        if (string.IsNullOrEmpty(processor.ProcessorData.eXml))
                        {
                            processor.ProcessorData.eXml = processor.ProcessorData.ProcessService.GetProcess(processor.ProcessorData.ProcessID).Document;
                        }
                        // Offline AD-e leads to the same 30-second wait and requeue as in the send
                        // worker.
                        if (ADeStatusManager.Instance.IsADeOnline(((EntryProcessorVO)processor.ProcessorData).tpAmb))
                        {
                            XmlManipulation parser = new XmlManipulation();
                            _log.DebugFormat("Consultando CT-e {0} ao WS de consulta AD-e", processor.ProcessorData.DocumentKey);
                            ConsultaProc consultaService = WSADeManager.GetConsulta(((EntryProcessorVO)processor.ProcessorData).tpAmb == "1");
                            string xmlReturned = string.Empty;
                            // Refreshing _lastConsult on each attempt keeps the idle timer from
                            // ending a busy worker.
                            _lastConsult = DateTime.Now;
                            string cnpjFromToma = GetCnpjFromToma(XDocument.Parse(uUtil.RemoveNamespaceFromXml(processor.ProcessorData.eXml)));
                            try
                            {
                                // ProtReceb from the send receipt identifies the submission.
                                // WSADeManager builds the request XML from the environment, the
                                // tomador and that value.
                                string protReceb = parser.TagSeek(processor.ProcessorData.eAutXml, "ProtReceb");

                                xmlReturned = consultaService.wsADeConsCTe(
                                    _entryJob.XMLConfig.ADeToken,
                                    cnpjFromToma,
                                    WSADeManager.GetPedConsultXml(((EntryProcessorVO)processor.ProcessorData).tpAmb == "1", cnpjFromToma, protReceb));

                            }
                            catch (Exception e)
                            {
                                // LastExecution is refreshed on failure as well, so the 10-second
                                // throttle counts from this failed attempt.
                                processor.ProcessorData.LastExecution = DateTime.Now;
                                _log.ErrorFormat("Erro consultando CT-e {0} ao WS de consulta AD-e. Detalhes: {1}", processor.ProcessorData.DocumentKey, HelperXml.FormatExceptionMsg(e));
                                ADeStatusManager.Instance.SetADeOffline(_entryJob.XMLConfig.ADeToken, cnpjFromToma, ((EntryProcessorVO)processor.ProcessorData).tpAmb);
                                Thread.Sleep(30000);
                                AddProcessorToConsult(processor);
                                continue;
                            }
                            _log.DebugFormat("XML retornado pelo WS de consulta AD-e para o CT-e {0}: {1}", processor.ProcessorData.DocumentKey, xmlReturned);
                            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
                            // Consult CodRet values: "006" moves on to the return stage, "004" and
                            // "005" keep polling, and anything else rejects.
                            string status = new XmlManipulation().TagSeek(xmlReturned, "CodRet");
                            if (status == "006")
                            {
                                // Registro do processo de auditoria do retorno
                                NewProcessVO cp = new NewProcessVO();
                                cp.ProcessDataID = processor.ProcessorData.ProcessDataID;
                                cp.JobID = processor.ProcessorData.TorrelioJob.id;
                                cp.LogDocId = processor.ProcessorData.LogDocID;
                                cp.ProcessorType = ProcessorEnum.EntryReturnADe;
                                cp.Status = NewProcessStatus.NotProcessed;
                                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, cp));

                                // Indica que a consulta foi processado com sucesso e já pode ser processado outra consulta
                                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus,
                                    processor.ProcessorData.ProcessID, NewProcessStatus.Processed));
                            }
                            else if (status.IsIn(new string[] { "004", "005" }))
                            {
                                // Still in progress: LastExecution is set so the next poll waits
                                // at least 10 seconds. The batch stays empty, so the
                                // InvokeDAOMethods call below gets an empty list.
                                processor.ProcessorData.LastExecution = DateTime.Now;
                                AddProcessorToConsult(processor);
                            }
                            else
                            {
                                // Rejection at consult: the same steps as a rejected send, but
                                // ReturnPendencyADe is removed here, since no return stage
                                // follows.
                                MessagesManager.AddLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.Rejected, sameTransactionMethods);

                                // Salvando a mensagem no banco de dados
                                MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.RejectedByADe,
                                    eFormsMessages.MessageFactoryType.CTe, eFormsMessages.StatusMessages.Informativo,
                                    int.Parse(status), sameTransactionMethods);

                                if (_entryJob.XMLConfig.IntegrateADeReject)
                                    ERPManager.CreateIntegrationProcess(processor.ProcessorData, ProcessorEnum.IntegrationSendRejectedByADe, sameTransactionMethods);

                                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus,
                                    processor.ProcessorData.LogDocID,
                                    LogDocumentPendingStatusEnum.Finalized));
                                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus,
                                    processor.ProcessorData.ProcessID, NewProcessStatus.Error));
                                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.RemoveLogMessageStatus,
                                    processor.ProcessorData.LogDocID,
                                    LogDocumentStatusEnum.ReturnPendencyADe));
                            }

                            // Registro do processo em execução
                            processor.ProcessorData.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                        }
                        else
                        {
                            Thread.Sleep(30000);
                            AddProcessorToConsult(processor);
                        }
                    }
                }
                catch (DataBaseException dbE)
                {
                    _log.ErrorFormat("Erro de banco de dados na thread de consulta AD-e do Job {0}. Detalhes: {1}", _entryJob.jobName, HelperXml.FormatExceptionMsg(dbE));
                    DataBaseFailManager.Instance.AddNewException("Fila de consulta AD-e", dbE);
                }
                catch (Exception e)
                {
                    _log.ErrorFormat("Erro na thread de consulta AD-e do Job {0}. Detalhes: {1}", _entryJob.jobName, HelperXml.FormatExceptionMsg(e));
                }
                Thread.Sleep(100);
            }
        }
        /// <summary>
        /// Return worker loop: it fetches the audit result for a document, records acceptance or
        /// rejection, and checks the release parameter for a fiscal inconsistency.
        /// </summary>
        private void ProcessReturn()
        {
            _log.DebugFormat("Iniciando a thread de retorno AD-e do job {0}...", _entryJob.jobName);
            while (this._thReturnIsAlive && JalvaTec.Services.Manager.Manager.InstanceIsAlive)
            {
                try
                {
                    lock (_lockProcessorsToReturn)
                    {
                        // Same idle rule as the other workers, measured from _lastReturn.
                        if (_processorsToReturn.Count == 0 && (DateTime.Now - _lastReturn).TotalMinutes >= 10)
                        {
                            _log.DebugFormat("A thread de retorno AD-e do job {0} está ociosa há mais de 10 minutos e será finalizada...", _entryJob.jobName);
                            _thReturnIsAlive = false;
                            break;
                        }
                    }
                    if (!DataBaseFailManager.DataBaseIsOnline)
                    {
                        _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                        Thread.Sleep(10000);
                        continue;
                    }
                    if (_processorsToReturn.Count > 0)
                    {
                        IProcessor processor = null;
                        lock (_lockProcessorsToReturn)
                        {
                            processor = _processorsToReturn[0];
                            _processorsToReturn.RemoveAt(0);
                        }

                        // Both XML fields are filled from the stored process when empty: eAutXml
                        // supplies ProtReceb, and eXml supplies the tomador.
                        if (string.IsNullOrEmpty(processor.ProcessorData.eAutXml))
                        {
                            processor.ProcessorData.eAutXml = processor.ProcessorData.ProcessService.GetProcess(processor.ProcessorData.ProcessID).AutXml;
                        }

                        if (string.IsNullOrEmpty(processor.ProcessorData.eXml))
                        {
                            processor.ProcessorData.eXml = processor.ProcessorData.ProcessService.GetProcess(processor.ProcessorData.ProcessID).Document;
                        }
                        if (ADeStatusManager.Instance.IsADeOnline(((EntryProcessorVO)processor.ProcessorData).tpAmb))
                        {
                            XmlManipulation parser = new XmlManipulation();
                            _log.DebugFormat("Obtendo resultado da auditoria para o CT-e {0} no WS de retorno AD-e", processor.ProcessorData.DocumentKey);
                            RetADe retADeService = WSADeManager.GetRetorno(((EntryProcessorVO)processor.ProcessorData).tpAmb == "1");
                            string xmlReturned = string.Empty;
                            // Refreshing _lastReturn on each attempt keeps the idle timer from
                            // ending a busy worker.
                            _lastReturn = DateTime.Now;

                            string cnpjFromToma = GetCnpjFromToma(XDocument.Parse(uUtil.RemoveNamespaceFromXml(processor.ProcessorData.eXml)));
                            try
                            {
                                // Same ProtReceb lookup as in the consult stage; WSADeManager
                                // builds the return request from it.
                                string protReceb = parser.TagSeek(processor.ProcessorData.eAutXml, "ProtReceb");

                                xmlReturned = retADeService.wsADeRetCTe(
                                    _entryJob.XMLConfig.ADeToken,
                                    cnpjFromToma,
                                    WSADeManager.GetPedReturnXml(((EntryProcessorVO)processor.ProcessorData).tpAmb == "1", cnpjFromToma, protReceb));
                            }
                            catch (Exception e)
                            {
                                _log.ErrorFormat("Erro tentando obter resultado da auditoria para o CT-e {0} no WS de retorno AD-e. Detalhes: {1}", processor.ProcessorData.DocumentKey, HelperXml.FormatExceptionMsg(e));
                                // The failure is reported to ADeStatusManager, and the processor
                                // goes to the end of the list after 30 seconds.
                                ADeStatusManager.Instance.SetADeOffline(_entryJob.XMLConfig.ADeToken, cnpjFromToma, ((EntryProcessorVO)processor.ProcessorData).tpAmb);
                                Thread.Sleep(30000);
                                AddProcessorToReturn(processor);
                                continue;
                            }
                            _log.DebugFormat("XML retornado pelo WS de retorno AD-e para o CT-e {0}: {1}", processor.ProcessorData.DocumentKey, xmlReturned);
                            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
                            // The return version comes from production settings when tpAmb is "1",
                            // otherwise from homologation settings. It decides both the status tag
                            // and the accepted codes.
                            string version = ((EntryProcessorVO)processor.ProcessorData).tpAmb == "1" ? GeneralSettings.Instance.ADeConfig.WebServicesProduction.ReturnVersion : GeneralSettings.Instance.ADeConfig.WebServicesHomolog.ReturnVersion;
                            // Version "1.04" reads the status from Cod; every other version reads
                            // ParamLiberacaoNC.
                            string status = version == "1.04" ? new XmlManipulation().TagSeek(xmlReturned, "Cod") : new XmlManipulation().TagSeek(xmlReturned, "ParamLiberacaoNC");
                            // Accepted when the status is "000" for any version, or "002"/"003"
                            // for versions "3.00" and "4.00". For example, "1.04" with Cod "002"
                            // is rejected, while "4.00" with ParamLiberacaoNC "003" is accepted.
                            if (status == "000" || ((version == "3.00" || version == "4.00") && (status == "002" || status == "003")))
                            {
                                // Accepted: a ReturnedByADe status and message are logged, and the
                                // return process is marked Processed.
                                MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.ReturnedByADe,
                                    eFormsMessages.Messages.EntryReturnedByADe, eFormsMessages.StatusMessages.Informativo, sameTransactionMethods);

                                // Indica que o retorno foi processado com sucesso e já pode ser processado outro retorno
                                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus,
                                    processor.ProcessorData.ProcessID, NewProcessStatus.Processed));
                            }
                            else
                            {
                                // Rejected: the process is reloaded so the infDOCCTe part of the
                                // response can be stored as its AutXml. The process is still
                                // marked Processed, while the document is finalized.
                                NewProcessVO process = processor.ProcessorData.ProcessService.GetProcess(processor.ProcessorData.ProcessID);
                                process.AutXml = parser.TagSeekWithTagName(xmlReturned, "infDOCCTe");
                                process.Status = NewProcessStatus.Processed;
                                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcess, process));

                                // The numeric code comes from int.Parse of the same status text
                                // used in the check above.
                                MessagesManager.AddLogStatus(processor.ProcessorData.ProcessID, processor.ProcessorData.LogDocID, LogDocumentStatusEnum.Rejected, sameTransactionMethods);
                                // Salvando a mensagem no banco de dados
                                MessagesManager.AddLogMessageAndStatus(processor, LogDocumentStatusEnum.RejectedByADe,
                                    eFormsMessages.MessageFactoryType.ADe, eFormsMessages.Messages.ADeAuditSingleReject, eFormsMessages.StatusMessages.Informativo,
                                    int.Parse(status), sameTransactionMethods);
                                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus,
                                    processor.ProcessorData.LogDocID,
                                    LogDocumentPendingStatusEnum.Finalized));
                                // IntegrateADeReject adds an ERP integration process for the audit
                                // rejection to the same batch.
                                if (_entryJob.XMLConfig.IntegrateADeReject)
                                    ERPManager.CreateIntegrationProcess(processor.ProcessorData, ProcessorEnum.IntegrationADeRejection, sameTransactionMethods);
                            }
                            // Runs for both outcomes and only adds items to the batch, so the
                            // inconsistency status and warning commit together with the result.
                            CheckInconsistency(xmlReturned, processor.ProcessorData, parser, sameTransactionMethods);

                            // Remove a pendência de retorno do AD-e (interface de monitoramento)
                            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.RemoveLogMessageStatus,
                                    processor.ProcessorData.LogDocID,
                                    LogDocumentStatusEnum.ReturnPendencyADe));

                            // Registro do processo em execução
                            processor.ProcessorData.ProcessService.InvokeDAOMethods(sameTransactionMethods);
                        }
                        else
                        {
                            // Offline AD-e: a 30-second wait, then the processor goes to the end
                            // of the return list.
                            Thread.Sleep(30000);
                            AddProcessorToReturn(processor);
                        }
                    }
                }
                catch (DataBaseException dbE)
                {
                    // Database errors are passed to DataBaseFailManager under the return queue's
                    // name.
                    _log.ErrorFormat("Erro de banco de dados na thread de retorno AD-e do Job {0}. Detalhes: {1}", _entryJob.jobName, HelperXml.FormatExceptionMsg(dbE));
                    DataBaseFailManager.Instance.AddNewException("Fila de retorno AD-e", dbE);
                }
                catch (Exception e)
                {
                    _log.ErrorFormat("Erro na thread de retorno AD-e do Job {0}. Detalhes: {1}", _entryJob.jobName, HelperXml.FormatExceptionMsg(e));
                }
                Thread.Sleep(100);
            }
        }
        /// <summary>
        /// Reads ParamLiberacaoNC, passing infDOCCTe as an extra tag argument, and flags a fiscal
        /// inconsistency for any value other than "002". For example, an accepted "003" under
        /// version "4.00" still gets the ADeFiscalInconsistency status and a warning, while "002"
        /// adds nothing.
        /// </summary>
        private void CheckInconsistency(string xmlReturned, ProcessorVO process, XmlManipulation xml, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            string paramLiberacaoNC = xml.TagSeek(xmlReturned, "ParamLiberacaoNC", "infDOCCTe");
            // Se diferente de 002, registra a inconsistência fiscal do CT-e no monitoramento.
            if (!paramLiberacaoNC.Equals("002"))
            {
                MessagesManager.AddLogStatus(process.ProcessID, process.LogDocID, LogDocumentStatusEnum.ADeFiscalInconsistency, sameTransactionMethods);
                MessagesManager.AddLogMessage(
                    process.ProcessID,
                    process.LogDocID,
                    eFormsMessages.Messages.TemporarilyUnavailableInformation,
                    eFormsMessages.StatusMessages.Warning,
                    sameTransactionMethods);
            }
        }
        /// <summary>
        /// Returns the CNPJ, or failing that the CPF, of the party that acts as tomador in the
        /// CT-e, or an empty string when it can't be found. ProcessSend aborts on an empty result;
        /// the consult and return stages pass it to the request as is.
        /// </summary>
        private string GetCnpjFromToma(XDocument xDoc)
        {
            string cnpj = string.Empty;
            try
            {
                // toma03 and toma3 both hold the tomador indicator; when both are present, the
                // toma03 value wins.
                if (xDoc.ElementExists("toma03") || xDoc.ElementExists("toma3"))
                {
                    string toma03 = xDoc.FindElement("toma03")?.FindChild("toma")?.ValueOrDefault();
                    string toma3 = xDoc.FindElement("toma3")?.FindChild("toma")?.ValueOrDefault();
                    string toma = string.IsNullOrEmpty(toma03) ? toma3 : toma03;

                    // The indicator picks the party: "0" rem, "1" exped, "2" receb, "3" dest.
                    switch (toma)
                    {
                        case "0":
                            // Within each party the CNPJ is preferred and the CPF is the fallback.
                            // For example, toma "3" with a dest that has only a CPF returns that
                            // CPF.
                            string remCnpj = xDoc.FindElement("rem").FindChild("CNPJ")?.ValueOrDefault();
                            string remCpf = xDoc.FindElement("rem").FindChild("CPF")?.ValueOrDefault();
                            cnpj = string.IsNullOrEmpty(remCnpj) ? remCpf : remCnpj;
                            break;
                        case "1":
                            string expedCnpj = xDoc.FindElement("exped").FindChild("CNPJ")?.ValueOrDefault();
                            string expedCpf = xDoc.FindElement("exped").FindChild("CPF")?.ValueOrDefault();
                            cnpj = string.IsNullOrEmpty(expedCnpj) ? expedCpf : expedCnpj;
                            break;
                        case "2":
                            string recebCnpj = xDoc.FindElement("receb").FindChild("CNPJ")?.ValueOrDefault();
                            string recebCpf = xDoc.FindElement("receb").FindChild("CPF")?.ValueOrDefault();
                            cnpj = string.IsNullOrEmpty(recebCnpj) ? recebCpf : recebCnpj;
                            break;
                        case "3":
                            string destCnpj = xDoc.FindElement("dest").FindChild("CNPJ")?.ValueOrDefault();
                            string destCpf = xDoc.FindElement("dest").FindChild("CPF")?.ValueOrDefault();
                            cnpj = string.IsNullOrEmpty(destCnpj) ? destCpf : destCnpj;
                            break;
                        default:
                            // An unknown or missing indicator throws into the catch below, so the
                            // method returns an empty string.
                            throw new Exception("Tipo de tomador inválido ou não encontrado!");
                    }
                }
                else
                {
                    // Without toma03/toma3 the number comes from the toma4 group, again with CNPJ
                    // before CPF.
                    string toma4Cnpj = xDoc.FindElement("toma4").FindChild("CNPJ")?.ValueOrDefault();
                    string toma4Cpf = xDoc.FindElement("toma4").FindChild("CPF")?.ValueOrDefault();
                    cnpj = string.IsNullOrEmpty(toma4Cnpj) ? toma4Cpf : toma4Cnpj;
                }
            }
            catch (Exception e)
            {
                // Every failure is only logged with its message, and the empty string set at the
                // start is returned.
                _log.ErrorFormat("Ocorreu um erro ao buscar o CPF/CNPJ do tomador. Exception: {0}", e.Message);
            }

            return cnpj;
        }
    }
}

/*
 * Runs a worker loop that takes CT-e processors from the job's consult queue in ADeQueueManager
 * (_caller) and queries the AD-e consult web service about each one. ProcessorsToConsult is shared
 * with the code that adds items, under LockProcessorsToConsult. LastADeConsulted records the last
 * time the loop reached the service, and drives the idle shutdown. Based on the returned CodRet, a
 * processor moves to the return queue through AddProcessorToReturn, goes back to the consult
 * queue, or is closed with error log entries. Database writes are enlisted in _transactionManager
 * and run together by Invoke at the end of the online path, while an offline AD-e or a failed call
 * hands the item to the base contingency flow.
 */
using System;
using System.Xml.Linq;
using JalvaTec.eForms.New.Core.Business.Constants;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.CTe;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Services.Batch;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Enumerators;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.CTeServices.ConsultaADe;
using JalvaTec.eForms.New.CTeServices.Manager.WSManager;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Batch;
using JalvaTec.eFormsMessages;
using StatusMessages = JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages;

namespace JalvaTec.eForms.New.CTeServices.Manager.ADe.ProcessADeQueues
{
    /// <summary>
    /// Consult stage of the AD-e pipeline; its successful items feed the return queue that
    /// ProcessADeReturnQueue drains.
    /// </summary>
    public class ProcessADeConsultQueue : AbstractProcessADeQueue
    {
        public ProcessADeConsultQueue(ADeQueueManager adeQueueManager) : base(adeQueueManager)
        {
        }

        /// <summary>
        /// Loops while the service thread registered under ADeConsultQueue for this job is alive
        /// and the instance itself is alive.
        /// </summary>
        public override void Start()
        {
            while (ConnectorServiceThreadManager.Instance.ThreadIsAlive(ThreadNamesConstants.ADeConsultQueue(_caller.CteJob.Id))
                   && Core.Business.Impl.Manager.Instance.InstanceManager.InstanceIsAlive)
            {
                // One session per item, as the other queue threads of the service hold.
                using (Core.Business.Impl.Util.SessionHelper.CreateSessionScope())
                try
                {
                    lock (_caller.LockProcessorsToConsult)
                    {
                        // Idle shutdown happens only when the queue is empty and no web service
                        // call was made for 10 minutes, for example an empty queue with the last
                        // call 10.5 minutes ago. The check runs under the same lock that guards
                        // the queue.
                        if (_caller.ProcessorsToConsult.Count == 0 && (DateTime.Now - _caller.LastADeConsulted).TotalMinutes >= 10)
                        {
                            _log.DebugFormat("A thread de consulta AD-e do job {0} está ociosa há mais de 10 minutos e será finalizada...", _caller.CteJob.JobName);
                            ConnectorServiceThreadManager.Instance.RemoveThread();
                            // break leaves the loop at once; re-testing the loop condition could
                            // find a new thread of this name already started by an add.
                            break;
                        }
                    }

                    VerifyAbort(_caller.ProcessorsToConsult, _caller.LockProcessorsToConsult);

                    if (_caller.ProcessorsToConsult.Count > 0)
                    {
                        var processor = ExtractProcessorToProcess(_caller.LockProcessorsToConsult, _caller.ProcessorsToConsult);

                        var process = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.GetById(processor.ProcessorData.ProcessID));

                        process.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.GetById(process.ProcessDataId));

                        var logDocument = _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.GetById(processor.ProcessorData.LogDocID));

                        // Items tried less than 10 seconds ago go straight back to the queue. The
                        // continue skips the 100 ms sleep at the bottom, so the loop takes the
                        // next item at once. LastExecution is set on the failed and pending paths
                        // below, which is what starts this wait.
                        if ((DateTime.Now - processor.ProcessorData.LastExecution).TotalSeconds < 10)
                        {
                            _caller.AddProcessorToConsult(processor);
                            continue;
                        }

                        if (ADeStatusManager.GetInstance().IsADeOnline(_caller.CteJob))
                        {
                            // eAutXml is filled from the stored return XML only when it is still
                            // empty.
                            if (string.IsNullOrEmpty(processor.ProcessorData.eAutXml))
                                processor.ProcessorData.eAutXml = process.ProcessData.RetXml;

                            _log.DebugFormat("Consultando CT-e {0} ao WS de consulta AD-e", processor.ProcessorData.DocumentKey);

                            var ws = WSADeManager.GetConsulta(_caller.IsProductionAmbient);

                            string wsResult = string.Empty;

                            // Stamped before the call, so even a failing call counts as activity
                            // for the idle shutdown.
                            _caller.LastADeConsulted = DateTime.Now;

                            try
                            {
                                // numRegistro is the 14 characters at offset 6 of the key once its
                                // prefix is removed. A key shorter than 20 characters after the
                                // prefix, an unparsable RetXml, or any service error all land in
                                // the catch below.
                                string numRegistro = processor.ProcessorData.DocumentKey.RemoveDocumentKeyPrefix().Substring(6, 14);
                                string id = XDocument.Parse(process.ProcessData.RetXml).FindElement("infRetEnviADe").FindChild("ProtReceb").ValueOrDefault();
                                wsResult = ws.wsADeConsCTe(_caller.CteJob.JobConfigXmlObject.Fields.ADeToken, numRegistro, _xmlHelper.GetPedConsultADeXml(_caller.IsProductionAmbient, numRegistro, id));
                            }
                            catch (Exception ex)
                            {
                                // LastExecution is set first so the 10-second wait applies if the
                                // item returns. AD-e is then marked offline for this processor and
                                // the item goes to the contingency flow.
                                processor.ProcessorData.LastExecution = DateTime.Now;
                                _log.ErrorFormat("Erro consultando CT-e {0} ao WS de consulta AD-e. Detalhes: {1}", processor.ProcessorData.DocumentKey, ExceptionHelper.FormatExceptionMsg(ex));
                                ADeStatusManager.GetInstance().SetADeOffline(processor);
                                ExecuteADeContingencyFlow(processor, ADeQueueKindEnum.Consult, process, logDocument);
                                continue;
                            }

                            _log.DebugFormat("XML retornado pelo WS de consulta AD-e para o CT-e {0}: {1}", processor.ProcessorData.DocumentKey, wsResult);

                            string codRet;
                            try
                            {
                                // A response that cannot be read does not mark AD-e offline; the
                                // processor is only re-queued for another try.
                                codRet = XDocument.Parse(wsResult).FindElement("infRetConsADe").FindChild("CodRet").ValueOrDefault();
                            }
                            catch (Exception ex)
                            {
                                processor.ProcessorData.LastExecution = DateTime.Now;
                                _log.ErrorFormat("Erro lendo o retorno do WS de consulta AD-e para o CT-e {0}. Detalhes: {1}", processor.ProcessorData.DocumentKey, ExceptionHelper.FormatExceptionMsg(ex));
                                _caller.AddProcessorToConsult(processor);
                                continue;
                            }

                            // CodRet routes the item. "006" sets WaitingADeReturn and passes it to
                            // the return queue. "004" or "005" re-queue it for another consult
                            // after the 10-second wait. Any other code closes it as an AD-e error.
                            if (codRet == "006")
                            {
                                process.ProcessStatus = ProcessStatusEnum.WaitingADeReturn;
                                _transactionManager.AddMethod(() => _pool.ProcessService.UpdateById(process, process.GetPropertyInfo(() => process.ProcessStatus)));
                                _caller.AddProcessorToReturn(processor);
                            }
                            else if (codRet.IsIn(new[] { "004", "005" }))
                            {
                                processor.ProcessorData.LastExecution = DateTime.Now;
                                _caller.AddProcessorToConsult(processor);
                            }
                            else
                            {
                                // Error path: a SentToADe status, then ReturnPendencyADe carrying
                                // the numeric code, plus an error message. int.Parse requires
                                // codRet to be numeric.
                                _transactionManager.AddMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(process, logDocument, null, LogDocumentStatusEnum.SentToADe));
                                _transactionManager.AddMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(process, logDocument, int.Parse(codRet), LogDocumentStatusEnum.ReturnPendencyADe, MessageKindEnum.ADe));
                                _transactionManager.AddMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.ADe, StatusMessages.Erro, int.Parse(codRet)));
                                
                                // Created only when the job config enables GenerateADeIntegration;
                                // it receives the same _transactionManager as this item's writes.
                                if (_caller.CteJob.JobConfigXmlObject.Fields.GenerateADeIntegration)
                                    _integrationHelper.CreateIntegrationProcess(processor.ProcessorData, ProcessorEnum.ADeAuthorizationError, process.ProcessData, logDocument, process.RegistryProcess, _transactionManager);
                                
                                // Closing the document: the process becomes Processed and
                                // DocumentStatus is set to 2.
                                process.ProcessStatus = ProcessStatusEnum.Processed;
                                logDocument.DocumentStatus = 2;
                                _transactionManager.AddMethod(() => _pool.LogDocumentService.UpdateById(logDocument, logDocument.GetPropertyInfo(() => logDocument.DocumentStatus)));
                                _transactionManager.AddMethod(() => _pool.ProcessService.UpdateById(process, process.GetPropertyInfo(() => process.ProcessStatus)));
                            }

                            // Runs everything enlisted for this item; the 004/005 branch adds
                            // nothing here.
                            _transactionManager.Invoke();
                        }
                        else
                        {
                            // When AD-e is already reported offline, the item goes to the
                            // contingency flow without calling the service or touching
                            // LastADeConsulted.
                            ExecuteADeContingencyFlow(processor, ADeQueueKindEnum.Consult, process, logDocument);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any other exception is logged and the loop continues; the session scope is
                    // disposed either way.
                    _log.ErrorFormat("Erro na thread de consulta AD-e do Job {0}. Detalhes: {1}", _caller.CteJob.JobName, ExceptionHelper.FormatExceptionMsg(ex));
                }

                // Pause between items; the continue statements above bypass it.
                System.Threading.Thread.Sleep(100);
            }
        }
    }
}

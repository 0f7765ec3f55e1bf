/*
 * Runs a worker loop that takes CT-e processors from the job's return queue in ADeQueueManager and
 * fetches the audit result from the AD-e return web service. The consult loop fills this queue
 * when a consult answers "006". ProcessorsToReturn is shared under LockProcessorsToReturn, and
 * LastADeReturned drives the same 10-minute idle shutdown as the consult loop. The
 * ParamLiberacaoNC value in the answer decides between sending the document back to the job's
 * batch send queue and closing it as processed with the returned infDOCCTe XML stored. Writes are
 * enlisted in _transactionManager and run by one Invoke per online item, while an offline AD-e or
 * a failed call sends the item into the base contingency flow.
 */
using System;
using System.Collections.Generic;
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
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Job;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.CTeServices.Manager.WSManager;
using JalvaTec.eForms.New.CTeServices.RetornoADe;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Batch;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eFormsMessages;
using StatusMessages = JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages;

namespace JalvaTec.eForms.New.CTeServices.Manager.ADe.ProcessADeQueues
{
    /// <summary>
    /// Return stage of the AD-e pipeline, fed by the consult loop's hand-off through
    /// AddProcessorToReturn.
    /// </summary>
    public class ProcessADeReturnQueue : AbstractProcessADeQueue
    {
        public ProcessADeReturnQueue(ADeQueueManager adeQueueManager) : base(adeQueueManager)
        {
        }

        public override void Start()
        {
            // Loops while the ADeReturnQueue thread for this job and the instance are both alive.
            while (ConnectorServiceThreadManager.Instance.ThreadIsAlive(ThreadNamesConstants.ADeReturnQueue(_caller.CteJob.Id))
                   && Core.Business.Impl.Manager.Instance.InstanceManager.InstanceIsAlive)
            {
                // One session per item, as the other queue threads of the service hold.
                using (Core.Business.Impl.Util.SessionHelper.CreateSessionScope())
                try
                {
                    lock (_caller.LockProcessorsToReturn)
                    {
                        // Idle shutdown under the queue lock: empty queue and no return call for
                        // 10 minutes. Break leaves the loop at once instead of re-testing the
                        // thread name.
                        if (_caller.ProcessorsToReturn.Count == 0 && (DateTime.Now - _caller.LastADeReturned).TotalMinutes >= 10)
                        {
                            _log.DebugFormat("A thread de retorno AD-e do job {0} está ociosa há mais de 10 minutos e será finalizada...", _caller.CteJob.JobName);
                            ConnectorServiceThreadManager.Instance.RemoveThread();
                            break;
                        }
                    }

                    VerifyAbort(_caller.ProcessorsToReturn, _caller.LockProcessorsToReturn);

                    if (_caller.ProcessorsToReturn.Count > 0)
                    {
                        var processor = ExtractProcessorToProcess(_caller.LockProcessorsToReturn, _caller.ProcessorsToReturn);

                        var process = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.GetById(processor.ProcessorData.ProcessID));

                        process.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.GetById(process.ProcessDataId));

                        var logDocument = _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.GetById(processor.ProcessorData.LogDocID));

                        // Unlike the consult loop, this loop applies no 10-second wait on
                        // LastExecution, so each extracted item is sent to the service right away
                        // when AD-e is online.
                        if (ADeStatusManager.GetInstance().IsADeOnline(_caller.CteJob))
                        {
                            if (string.IsNullOrEmpty(processor.ProcessorData.eAutXml))
                                processor.ProcessorData.eAutXml = process.ProcessData.RetXml;

                            _log.DebugFormat("Obtendo resultado da auditoria para o CT-e {0} no WS de retorno AD-e", processor.ProcessorData.DocumentKey);

                            var ws = WSADeManager.GetRetorno(_caller.IsProductionAmbient);

                            var wsResult = string.Empty;

                            // Stamped before the call, so a failed call still resets the idle
                            // timer.
                            _caller.LastADeReturned = DateTime.Now;

                            try
                            {
                                // Uses the same request data as the consult: 14 characters from
                                // offset 6 of the unprefixed key, and ProtReceb from the stored
                                // return XML. A failure in any of these or in the call marks AD-e
                                // offline and runs the contingency flow, without setting
                                // LastExecution.
                                string numRegistro = processor.ProcessorData.DocumentKey.RemoveDocumentKeyPrefix().Substring(6, 14);
                                string id = XDocument.Parse(process.ProcessData.RetXml).FindElement("infRetEnviADe").FindChild("ProtReceb").ValueOrDefault();
                                wsResult = ws.wsADeRetCTe(_caller.CteJob.JobConfigXmlObject.Fields.ADeToken, numRegistro, _xmlHelper.GetPedReturnADeXml(_caller.IsProductionAmbient, numRegistro, id));
                            }
                            catch (Exception ex)
                            {
                                _log.ErrorFormat("Erro tentando obter resultado da auditoria para o CT-e {0} no WS de retorno AD-e. Detalhes: {1}", processor.ProcessorData.DocumentKey, ExceptionHelper.FormatExceptionMsg(ex));
                                ADeStatusManager.GetInstance().SetADeOffline(processor);
                                ExecuteADeContingencyFlow(processor, ADeQueueKindEnum.Return, process, logDocument);
                                continue;
                            }

                            _log.DebugFormat("XML retornado pelo WS de retorno AD-e para o CT-e {0}: {1}", processor.ProcessorData.DocumentKey, wsResult);

                            // Not wrapped in its own try, so an unparsable answer throws to the
                            // outer catch; this loop does not re-queue the item itself.
                            var doc = XDocument.Parse(wsResult);

                            var paramLiberacaoNC = doc.FindElement("infDOCCTe").FindChild("ParamLiberacaoNC").ValueOrDefault();

                            // Routing by ParamLiberacaoNC. "002" marks NotProcessed and resends.
                            // "003" does the same and is also flagged by CheckInconsistency. Any
                            // other value marks Processed and is flagged as well.
                            if (paramLiberacaoNC == "002" || paramLiberacaoNC == "003")
                            {
                                process.ProcessStatus = ProcessStatusEnum.NotProcessed;
                                _transactionManager.AddMethod(() => _pool.ProcessService.UpdateById(process, process.GetPropertyInfo(() => process.ProcessStatus)));

                                _transactionManager.AddMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(process, logDocument, null, LogDocumentStatusEnum.SefazDocumentNotFound));
                                _transactionManager.AddMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral, StatusMessages.Erro,
                                    (int)Messages.documento_nao_encontrado_na_sefaz));

                                // The send queue is looked up for this job and document through
                                // the Spring context's JobThreadManager. The processor is added
                                // right away, before the transaction below is invoked.
                                var sendQueue = (ICTeBatchQueueManager)((IJobThreadManager)SpringContextManager.Instance.GetObject("JobThreadManager")).GetBatchQueue(_caller.CteJob, (CTeProcessorDTO)processor.ProcessorData);

                                sendQueue.AddProcessorsList(new List<Core.IBusiness.Interfaces.Processor.IProcessor> { processor });
                            }
                            else
                            {
                                process.ProcessStatus = ProcessStatusEnum.Processed;
                                _transactionManager.AddMethod(() => _pool.ProcessService.UpdateById(process, process.GetPropertyInfo(() => process.ProcessStatus)));

                                // The stored return XML is replaced by the serialized infDOCCTe
                                // element and copied to eAutXml; the update names CompressedRetXml
                                // as the property to write.
                                process.ProcessData.RetXml = doc.FindElement("infDOCCTe").ToString();
                                processor.ProcessorData.eAutXml = process.ProcessData.RetXml;
                                _transactionManager.AddMethod(() => _pool.ProcessDataService.UpdateById(process.ProcessData, process.ProcessData.GetPropertyInfo(() => process.ProcessData.CompressedRetXml)));                               
                                _transactionManager.AddMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(process, logDocument, null, LogDocumentStatusEnum.SentToADe));
                                _transactionManager.AddMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(process, logDocument, (int)Messages.EntryToADeAuthorizedReceived, LogDocumentStatusEnum.ReturnPendencyADe, MessageKindEnum.Geral));
                                _transactionManager.AddMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral, StatusMessages.Erro,
                                    (int)Messages.EntryToADeAuthorizedReceived));
                                // This is the same DocumentStatus value of 2 that the consult loop
                                // writes when it closes a document.
                                logDocument.DocumentStatus = 2;
                                _transactionManager.AddMethod(() => _pool.LogDocumentService.UpdateById(logDocument, logDocument.GetPropertyInfo(() => logDocument.DocumentStatus)));
                                

                                if (_caller.CteJob.JobConfigXmlObject.Fields.GenerateADeIntegration)
                                    _integrationHelper.CreateIntegrationProcess(processor.ProcessorData, ProcessorEnum.ADeAuthorizationSuccess, process.ProcessData, logDocument, process.RegistryProcess, _transactionManager);
                            }

                            // Runs after either branch has enlisted its writes.
                            CheckInconsistency(paramLiberacaoNC, process, logDocument);

                            // Any ADeContingency status left for this log document is removed last
                            // on every online path, just before Invoke runs the whole batch.
                            _transactionManager.AddMethod(() => _pool.LogDocumentStatusService.RemoveByLogDocIdAndStatus(processor.ProcessorData.LogDocID, LogDocumentStatusEnum.ADeContingency));
                            _transactionManager.Invoke();
                        }
                        else
                        {
                            // When AD-e is reported offline, the item goes to contingency without
                            // a service call.
                            ExecuteADeContingencyFlow(processor, ADeQueueKindEnum.Return, process, logDocument);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Logged and the loop continues; the session scope is still disposed.
                    _log.ErrorFormat("Erro na thread de retorno AD-e do Job {0}. Detalhes: {1}", _caller.CteJob.JobName, ExceptionHelper.FormatExceptionMsg(ex));
                }

                // Pause between items; the continue in the call's catch skips it.
                System.Threading.Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Adds an ADeFiscalInconsistency status and an informative message for every value except
        /// "002", so both "003" and the processed path get them. A null value makes Equals throw
        /// NullReferenceException, which reaches the loop's outer catch before Invoke runs.
        /// </summary>
        private void CheckInconsistency(string paramLiberacaoNC, ProcessVO process, LogDocumentVO logDocument)
        {
            if (!paramLiberacaoNC.Equals("002"))
            {
                _transactionManager.AddMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(process, logDocument, null, LogDocumentStatusEnum.ADeFiscalInconsistency));
                _transactionManager.AddMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral, StatusMessages.Informativo, (int)Messages.InconsistenciaFiscalEncontradaPelaAuditoriaEletronica));
            }
        }
    }   
}

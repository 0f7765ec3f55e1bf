/*
 * Runs the per-job worker that drains the AD-e send queue: each pass takes one queued processor,
 * loads its process, process data and log document, and posts the document XML to the AD-e send
 * web service. The reply's CodRet decides the outcome: "001" queues updates marking the process as
 * waiting for consult and hands the processor to the consult queue, while any other code records a
 * rejection and finishes the process. A failed call or an offline AD-e status sends the item to
 * the contingency flow. The queue, its lock and LastADeSent live on _caller, and the thread ends
 * itself after 10 idle minutes.
 */
using JalvaTec.eForms.New.Core.Business.Constants;
using JalvaTec.eForms.New.Core.Business.Impl.Cache;
using JalvaTec.eForms.New.Core.Business.Impl.Manager;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Instance;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.Exceptions;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.Interfaces.Service;
using JalvaTec.eForms.New.Core.Util;
using NHibernate;
using System;
using System.Threading;
using System.Xml.Linq;

namespace JalvaTec.eForms.New.CTeServices.Manager.ADe.ProcessADeQueues
{
    public class ProcessADeSendQueue : AbstractProcessADeQueue
    {
        public ProcessADeSendQueue(ADeQueueManager adeQueueManager) : base(adeQueueManager) { }
        public override void Start()
        {
            // The loop runs only while the thread manager still lists a thread under this job's
            // send-queue name and the service instance is alive; clearing either stops it at the
            // next pass.
            while (ConnectorServiceThreadManager.Instance.ThreadIsAlive(ThreadNamesConstants.ADeSendQueue(_caller.CteJob.Id)) && InstanceManager.InstanceIsAlive)
            {
                // One session per item, as the other queue threads of the service hold.
                using (Core.Business.Impl.Util.SessionHelper.CreateSessionScope())
                try
                {
                    lock (_caller.LockProcessorsToSend)
                    {
                        // Idle shutdown: with an empty queue and no send attempt for 10 minutes
                        // (last attempt at 09:00, now 09:10), the thread unregisters itself. Test
                        // and removal both happen under LockProcessorsToSend, so code taking that
                        // lock sees them together.
                        if (_caller.ProcessorsToSend.Count == 0 && (DateTime.Now - _caller.LastADeSent).TotalMinutes >= 10)
                        {
                            _log.DebugFormat("A thread de envio AD-e do job {0} está ociosa há mais de 10 minutos e será finalizada...", _caller.CteJob.JobName);
                            ConnectorServiceThreadManager.Instance.RemoveThread();
                            // break ends Start at once; re-testing the loop could find a new
                            // thread of this name already started by an add.
                            break;
                        }
                    }

                    VerifyAbort(_caller.ProcessorsToSend, _caller.LockProcessorsToSend);
                    if (_caller.ProcessorsToSend.Count > 0)
                    {
                        // Each pass handles at most one processor.
                        IProcessor processor = ExtractProcessorToProcess(_caller.LockProcessorsToSend, _caller.ProcessorsToSend);
                        ProcessVO process = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.GetById(processor.ProcessorData.ProcessID));
                        // ProcessData is attached to the process because both outcomes below read
                        // or write it.
                        process.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.GetById(process.ProcessDataId));
                        LogDocumentVO logDocument = _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.GetById(processor.ProcessorData.LogDocID));

                        // When AD-e is flagged offline no call is tried and the item goes straight
                        // to contingency in the else branch.
                        if (ADeStatusManager.GetInstance().IsADeOnline(_caller.CteJob))
                        {
                            string cstat = string.Empty;

                            // Falls back to the stored legacy document when the processor carries
                            // no XML.
                            if (string.IsNullOrEmpty(processor.ProcessorData.eXml))
                                processor.ProcessorData.eXml = process.ProcessData.DocumentLegacy;

                            _log.DebugFormat("Enviando CT-e {0} ao WS de envio AD-e", processor.ProcessorData.DocumentKey);
                            _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral, StatusMessages.Informativo, JalvaTec.eFormsMessages.Messages.EnviandoDocumentoAoADe.GetHashCode()));

                            CTeServices.EnvioADe.EnviADe wsEnviADe = WSManager.WSADeManager.GetEnvio(_caller.IsProductionAmbient);
                            string strRetEnvEvento = string.Empty;

                            // Stamped before the call, so failed attempts also reset the 10-minute
                            // idle clock.
                            _caller.LastADeSent = DateTime.Now;

                            try
                            {
                                // The second argument is the 14 characters from index 6 of the key
                                // after its prefix is removed, which in the 44-digit CT-e access
                                // key layout is the issuer's CNPJ. The version comes from the
                                // production or homologation settings according to
                                // IsProductionAmbient. A key shorter than 20 characters throws
                                // here and lands in the catch below.
                                strRetEnvEvento = wsEnviADe.wsADeEnviCTe(_caller.CteJob.JobConfigXmlObject.Fields.ADeToken, processor.ProcessorData.DocumentKey.RemoveDocumentKeyPrefix().Substring(6, 14), processor.ProcessorData.eXml, _caller.IsProductionAmbient ? GeneralSettingsCache.ADeConfig.XmlObject.WebServicesProduction.ConsultVersion : GeneralSettingsCache.ADeConfig.XmlObject.WebServicesHomolog.ConsultVersion);

                                XDocument xmlRetEnvEvento = XDocument.Parse(strRetEnvEvento);
                                // Parsing and the CodRet lookup sit inside the try, so exceptions
                                // from a malformed reply are handled like a failed call.
                                XElement infEvento = xmlRetEnvEvento.FindElement("infRetEnviADe");
                                cstat = infEvento.FindChild("CodRet").ValueOrDefault();
                            }
                            catch (Exception ex)
                            {
                                _log.ErrorFormat("Erro enviando CT-e {0} ao WS de envio AD-e. Detalhes: {1}", processor.ProcessorData.DocumentKey, ExceptionHelper.FormatExceptionMsg(ex));
                                // Marks AD-e offline, so later passes skip the call and go to
                                // contingency while IsADeOnline reports false.
                                ADeStatusManager.GetInstance().SetADeOffline(processor);
                                ExecuteADeContingencyFlow(processor, ADeQueueKindEnum.Send, process, logDocument);
                                // continue skips the transaction and the 100 ms sleep, so the next
                                // item is taken at once; the using still disposes this pass's
                                // session.
                                continue;
                            }

                            _log.DebugFormat("XML retornado pelo WS de envio AD-e para o CT-e {0}: {1}", processor.ProcessorData.DocumentKey, strRetEnvEvento);

                            // Only "001" counts as accepted. Any other value goes to rejection,
                            // where int.Parse reads it as the rejection code, so a non-numeric
                            // value throws into the outer catch before Invoke.
                            if (cstat == "001")
                            {
                                // AddMethod only queues calls; nothing reaches the database until
                                // Invoke below.
                                _transactionManager.AddMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(process, logDocument, null, LogDocumentStatusEnum.SentToADe));
                                _transactionManager.AddMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral, StatusMessages.Sucesso, JalvaTec.eFormsMessages.Messages.DocumentoEnviadoAoADe.GetHashCode()));

                                process.ProcessData.RetXml = strRetEnvEvento;
                                process.ProcessStatus = ProcessStatusEnum.WaitingADeConsult;

                                // The lambdas read process and ProcessData when Invoke runs them,
                                // so the values set above are the ones written; the property
                                // passed through GetPropertyInfo names what is updated.
                                _transactionManager.AddMethod(() => _pool.ProcessDataService.UpdateById(process.ProcessData, process.ProcessData.GetPropertyInfo(() => process.ProcessData.CompressedRetXml)));
                                _transactionManager.AddMethod(() => _pool.ProcessService.UpdateById(process, process.GetPropertyInfo(() => process.ProcessStatus)));

                                processor.ProcessorData.eAutXml = strRetEnvEvento;
                                processor.ProcessorData.LastExecution = DateTime.Now;
                                // The same processor, now holding the send reply in eAutXml, joins
                                // the consult queue before Invoke runs.
                                _caller.AddProcessorToConsult(processor, false);
                            }
                            else
                            {
                                _transactionManager.AddMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(process, logDocument, null, LogDocumentStatusEnum.Rejected));
                                _transactionManager.AddMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(process, logDocument, int.Parse(cstat), LogDocumentStatusEnum.RejectedByADe, MessageKindEnum.ADe));
                                _transactionManager.AddMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.ADe, StatusMessages.Sucesso, int.Parse(cstat)));

                                // When the job config enables it, an AD integration process is
                                // built from the processor data and given the same
                                // _transactionManager as the rejection updates.
                                if (_caller.CteJob.JobConfigXmlObject.Fields.GenerateADeIntegration)
                                    _integrationHelper.CreateIntegrationProcess(processor.ProcessorData, ProcessorEnum.AD_INTEGRATION, process.ProcessData, logDocument, process.RegistryProcess, _transactionManager);

                                // A rejected document ends here: process Processed, log document
                                // Rejected, with no consult step.
                                process.ProcessStatus = ProcessStatusEnum.Processed;
                                logDocument.DocumentStatus = (int)LogDocumentStatusEnum.Rejected;

                                _transactionManager.AddMethod(() => _pool.LogDocumentService.UpdateById(logDocument, logDocument.GetPropertyInfo(() => logDocument.DocumentStatus)));
                                _transactionManager.AddMethod(() => _pool.ProcessService.UpdateById(process, process.GetPropertyInfo(() => process.ProcessStatus)));
                            }
                            // Runs on both outcomes, clearing the pending-send status of this log
                            // document in the same batch.
                            _transactionManager.AddMethod(() => _pool.LogDocumentStatusService.RemoveByLogDocIdAndStatus(processor.ProcessorData.LogDocID, LogDocumentStatusEnum.SendPendencyADe));
                            _transactionManager.Invoke(FlushMode.Auto);
                        }
                        else
                        {
                            // Offline AD-e: contingency without calling the service and without
                            // touching LastADeSent.
                            ExecuteADeContingencyFlow(processor, ADeQueueKindEnum.Send, process, logDocument);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any other failure of the pass is only logged; the loop goes on after the
                    // pause.
                    _log.ErrorFormat("Erro na thread de envio AD-e do Job {0}. Detalhes: {1}", _caller.CteJob.JobName, ExceptionHelper.FormatExceptionMsg(ex));
                }

                // Pauses 100 ms between passes, including empty ones, so an idle queue is polled
                // about ten times a second.
                Thread.Sleep(100);
            }
        }
    }
}

/*
 * Collects event processors into groups keyed by job, event type and output connection, and a
 * background thread decides when a group's accumulated event XML becomes a lot; the subclass
 * builds and delivers the lot through CreateEventLot. AddEventProcessor puts each processor in its
 * group's waiting list and restarts the worker if it has stopped. Every half second while the
 * database is online, the worker moves waiting processors into the group's lot XML as far as the
 * file size limit allows. It hands over groups that reached the configured event count or whose
 * timeout elapsed. Once no group holds waiting or ready processors, the worker stops until the
 * next add.
 */
using log4net;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job; // Utilizado para acessar a classe TorrelioJobVO
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Threading;

namespace JalvaTec.eForms.Services.Business.Events
{
    /**
     * Classe que possui o dever de fazer um tratamento mais minuncioso
     * nos eventos referentes a documentos delegados as conexoes.
     * Possui a capacidade de agrupar eventos em lotes para que no momento
     * da entrega dos eventos as conexoes de saida façam tratamento em arquivos
     * de eventos com varios elementos evitando conversoes a menos
     * */
    public abstract class EventsLotsManager
    {
        /// <summary>
        /// Checked on every loop pass, and returning false ends the worker; AddEventProcessor
        /// starts a new one only after that thread has died or _keepAlive is false.
        /// </summary>
        protected abstract bool ServiceInstanceIsAlive();
        /// <summary>
        /// Receives the groups chosen in one Process pass with ReadyProcessors and LotXml filled
        /// in; Process does not reset them, so calling ResetLotFields is left to the
        /// implementation.
        /// </summary>
        protected abstract void CreateEventLot(List<EventProcessorsGroup> groupsToMountLot);

        protected ILog _log = LogFactory.Instance.GetLogger(LogFactory.EventsLotsManager);
        protected static EventsLotsManager _instance;
        /// <summary>
        /// Static, so it is shared by every instance; it guards _processorsGroups, _keepAlive and
        /// the restart of the worker thread.
        /// </summary>
        protected static object _lockObject = new object();
        protected IEventService _eventService = (IEventService)ServiceFactory.Instance.Factory.GetService(ServiceConst.EventsService);
        /// <summary>
        /// Keyed by the string built in AddEventProcessor, with one group per key created on first
        /// use.
        /// </summary>
        private IDictionary<string, EventProcessorsGroup> _processorsGroups;
        private Thread _workThread;
        /// <summary>
        /// CheckInstance sets this to false when nothing is pending, which ends the loop after the
        /// current pass; AddEventProcessor then sees false and starts a fresh thread.
        /// </summary>
        private bool _keepAlive;

        /// <summary>
        /// The worker starts from the base constructor, so it can call ServiceInstanceIsAlive
        /// before a subclass constructor body has run.
        /// </summary>
        protected EventsLotsManager()
        {
            CreateThread();
        }

        private void CreateThread()
        {
            // Each restart through this method replaces the group dictionary, so groups held by
            // the previous thread are dropped; CheckInstance stops the loop only when no group has
            // pending processors.
            _processorsGroups = new Dictionary<string, EventProcessorsGroup>();
            _keepAlive = true;
            _workThread = new Thread(StartProcess);
            // A background thread does not keep the process running at shutdown.
            _workThread.IsBackground = true;
            _workThread.Name = "GLE";
            _workThread.Priority = ThreadPriority.Normal;
            _workThread.Start();
        }

        private void StartProcess()
        {
            _log.Info("Gerenciador de montagem de lotes de eventos inicializado");
            // The comparison with Thread.CurrentThread makes an older worker leave the loop after
            // its current pass once CreateThread has assigned a newer one.
            while (_keepAlive && _workThread == Thread.CurrentThread && ServiceInstanceIsAlive())
            {
                if (!DataBaseFailManager.DataBaseIsOnline)
                {
                    _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    // While the database is reported offline, it only waits 10 seconds between
                    // checks and does no lot work.
                    Thread.Sleep(10000);
                }
                else
                {
                    // The 500 ms pause sets the polling rate, so a timeout-based lot can be
                    // mounted up to about half a second after its deadline.
                    Thread.Sleep(500);
                    try
                    {
                        Process();
                        // CheckInstance runs only when Process did not throw, so a failed pass
                        // leaves _keepAlive as it was and the loop tries again.
                        CheckInstance();
                    }
                    catch (DataBaseException e)
                    {
                        // Database errors go to DataBaseFailManager. Other exceptions are only
                        // logged, and the loop continues with the next pass.
                        DataBaseFailManager.Instance.AddNewException("Gerenciador de montagem de lotes de evento", e);
                    }
                    catch (Exception e)
                    {
                        _log.ErrorFormat("Erro na execução do gerenciador de montagem de lotes de eventos . Detalhes {0}", HelperXml.FormatExceptionMsg(e));
                    }
                }
            }
        }

        private void Process()
        {
            List<EventProcessorsGroup> groupsToMountLot;
            lock (_lockObject)
            {
                // A snapshot taken under the lock lets AddEventProcessor add new groups while this
                // pass enumerates the copy.
                groupsToMountLot = new List<EventProcessorsGroup>(_processorsGroups.Values);
            }
            // Groups for CreateEventLot. A group is added at most once per pass, because every add
            // is followed by continue or break.
            List<EventProcessorsGroup> groupsToMountList = new List<EventProcessorsGroup>();
            foreach (EventProcessorsGroup pGroup in groupsToMountLot)
            {
                //Verificar se a quantidade de eventos prontos foram completamente atingidos para montar os lotes.
                if (pGroup.ReadyProcessors.Count == pGroup.GetLotSizeEvents())
                {
                    // The group filled up on an earlier pass, for example 10 ready with a lot size
                    // of 10, so it is sent without taking more waiting processors.
                    groupsToMountList.Add(pGroup);
                    continue;
                }
                // A partial lot is sent once the time since LastLotMounted reaches the timeout:
                // with a timeout of 30 and 4 ready processors, the group is selected on the first
                // pass at or after 30 seconds even though the lot size is 10.
                if (pGroup.ReadyProcessors.Count > 0)
                {
                    // Verificar se a quantidade de eventos prontos possuem procesadores 
                    // sendo que a recebida é menor do que o lote configurado, sendo assim deve verificar
                    // se pode completar  pelo  timeout e montar o lote.
                    if ((DateTime.Now - pGroup.LastLotMounted).TotalSeconds >= pGroup.GetTimeOutEvents())
                    {
                        groupsToMountList.Add(pGroup);
                        continue;
                    }
                }

                // Verificar se possui novos processors para serem adicionados 
                if (pGroup.WaitingProcessors.Count == 0) { continue; }

                // The group lock stops AddEventProcessor from adding to WaitingProcessors while
                // the list is enumerated.
                lock (pGroup.LockWaitingProcessors)
                {
                    // Processors are removed after the loop, since removing from WaitingProcessors
                    // inside the foreach would break the enumerator.
                    List<IProcessor> iProcessorProcessed = new List<IProcessor>();

                    foreach (IProcessor eventProcessor in pGroup.WaitingProcessors)
                    {
                        // This first test uses the empty lot. An event that would exceed even an
                        // empty lot can never be batched, so it is failed on its own instead of
                        // blocking the queue.
                        if (!uUtil.LotSizeIsValid(pGroup.DefaultEmptyLotXml + eventProcessor.ProcessorData.eXml, pGroup.GetFileSizeEvents()))
                        {
                            // Se o arquivo de evento for maior que o lote, não processamos o evento, 
                            // informamos na mensagem que o evento deve ser enviado para a SEFAZ separado da serie dos documentos

                            var eventProcessorVO = (EventProcessorVO)eventProcessor.ProcessorData;

                            // The same code 214 is written to the log message here and to the
                            // event record below.
                            MessagesManager.InsertLogMessageAndStatus(eventProcessor,
                                LogDocumentStatusEnum.SpecificCStatForIntegration,
                                eFormsMessages.Messages.EventXmlSizeExceedsValue,
                                eFormsMessages.StatusMessages.Erro,
                                214);

                            ERPManager.CreateIntegrationProcess(eventProcessor.ProcessorData, ProcessorEnum.IntegrationEventSpecificCStat, NewProcessStatus.NotProcessed);
                            eventProcessorVO.EventService.UpdateEvent(eventProcessorVO.EventID, 214, DateTime.Now, null);
                            // After the integration process, the event update and the Error
                            // status, the processor is marked for removal without joining the lot.
                            eventProcessorVO.ProcessService.SetProcessStatus(eventProcessorVO.ProcessID, NewProcessStatus.Error);

                            iProcessorProcessed.Add(eventProcessor);
                            continue;
                        }

                        // The second test uses the current lot. If the event fits it is added, and
                        // if not the current lot is sent and this event waits for the next one.
                        if (uUtil.LotSizeIsValid(pGroup.LotXml + eventProcessor.ProcessorData.eXml, pGroup.GetFileSizeEvents()))
                        {
                            // Se o arquivo de evento for menor ou igual ao lote, o processamos

                            var eventProcessorVO = (EventProcessorVO)eventProcessor.ProcessorData;
                            // Lots for MDF-e jobs are built by plain concatenation, with no footer
                            // to insert before.
                            if (eventProcessorVO.TorrelioJob is TorrelioMDFeJobVO) { pGroup.LotXml += eventProcessor.ProcessorData.eXml; }
                            else if (eventProcessor.ProcessorData.eXml.Contains("<regSaida"))
                            {
                                // Checkout events are inserted just before the checkout lot
                                // footer, so the footer stays at the end.
                                pGroup.LotXml = pGroup.LotXml.Replace(HelperXml.EventCheckouttLotFooter, eventProcessor.ProcessorData.eXml + HelperXml.EventCheckouttLotFooter);
                            }
                            else
                            {
                                if (eventProcessor.ProcessorData.eXml.Contains("<cancRegSaida "))
                                {
                                    // A checkout cancellation replaces the whole lot XML with its
                                    // own XML, and the group is selected at once, which ends the
                                    // scan of waiting processors.
                                    pGroup.LotXml = eventProcessor.ProcessorData.eXml;

                                    pGroup.ReadyProcessors.Add(eventProcessor);
                                    groupsToMountList.Add(pGroup);
                                    iProcessorProcessed.Add(eventProcessor);
                                    break;
                                }
                                // Other events go in just before the standard event lot footer.
                                pGroup.LotXml = pGroup.LotXml.Replace(HelperXml.EventLotFooter, eventProcessor.ProcessorData.eXml + HelperXml.EventLotFooter);
                            }

                            pGroup.ReadyProcessors.Add(eventProcessor);
                            iProcessorProcessed.Add(eventProcessor);

                            // Verificar se a quantidade de eventos prontos foram completamente atingidos 
                            // para montar os lotes.

                            if (pGroup.ReadyProcessors.Count == pGroup.GetLotSizeEvents())
                            {
                                // Stops at the configured count: with a lot size of 3, the third
                                // fitting event selects the group and a fourth stays waiting.
                                groupsToMountList.Add(pGroup);
                                break;
                            }
                        }
                        else
                        {
                            // The event fits an empty lot but not the current one, so the current
                            // lot is sent and this event is tested again next pass against the
                            // reset lot.
                            groupsToMountList.Add(pGroup);
                            break;
                        }
                    }

                    // Remover os eventProcessors que se tornaram prontos
                    foreach (IProcessor eventProcessor in iProcessorProcessed)
                    {
                        // Runs while the group lock is still held, and also removes the oversized
                        // events that were failed above.
                        pGroup.WaitingProcessors.Remove(eventProcessor);
                    }
                }
            }

            // CreateEventLot is called with no lock held by this thread, so the subclass can take
            // _lockObject or a group lock.
            if (groupsToMountList.Count > 0)
            {
                _log.DebugFormat("Criando {0} lote(s) novo(s) de eventos", groupsToMountList.Count);
                CreateEventLot(groupsToMountList);
            }
        }

        public void AddEventProcessor(IProcessor eventProcessor)
        {
            var eventProcessorVO = (EventProcessorVO)eventProcessor.ProcessorData;
            // Example: job id 7, event type hash 2 and connection id 12 give "7 - 2 - 12". With
            // TpEmis "3" the key becomes "7 - 2 - 12 - SCAN", a separate group for the same job,
            // type and connection.
            string hashCode = eventProcessorVO.TorrelioJob.id + " - " + eventProcessorVO.EventType.GetHashCode() + " - " + ((ConnectionVO)eventProcessorVO.OutputConnection).id;
            if (eventProcessorVO.TpEmis == "3") hashCode += " - SCAN";

            try
            {
                lock (_lockObject)
                {
                    // Restarts the thread if it exited or decided to stop while idle. Doing this
                    // under the lock ensures only one thread is created.
                    if (!_workThread.IsAlive || !_keepAlive) CreateThread();
                    // The group is built from the first processor's job, connection and event
                    // type; later processors with the same key reuse it.
                    if (!_processorsGroups.ContainsKey(hashCode))
                    {
                        _processorsGroups[hashCode] = new EventProcessorsGroup(eventProcessorVO.TorrelioJob, eventProcessorVO.OutputConnection, eventProcessorVO.EventType);
                    }

                    _log.DebugFormat("Adicionando processo de evento de {0} sequencial {1} do documento {2} ao gerenciador de montagem de lotes de evento",
                              eventProcessorVO.EventType.GetDescription(), eventProcessorVO.EventSequentialNumber, eventProcessorVO.DocumentKey);


                    // Locks nest as _lockObject and then the group lock. Process takes only the
                    // group lock, so the two paths cannot wait on each other.
                    lock (_processorsGroups[hashCode].LockWaitingProcessors)
                    {
                        _processorsGroups[hashCode].WaitingProcessors.Add(eventProcessor);
                    }
                }

                // Runs outside the lock. If it throws, the processor is already queued, and the
                // error is only logged.
                MessagesManager.InsertLogMessage(eventProcessor, eFormsMessages.Messages.EventClassified);

                _log.DebugFormat("Finalizado adição do processo de evento de {0} sequencial {1} do documento {2} ao gerenciador de montagem de lotes de evento",
                          eventProcessorVO.EventType.GetDescription(), eventProcessorVO.EventSequentialNumber, eventProcessorVO.DocumentKey);
            }
            catch (Exception e)
            {
                // The exception is logged and not rethrown, so the caller cannot tell whether the
                // processor was queued.
                _log.ErrorFormat("Erro adicionando processo de evento de {0} sequencial {1} do documento {2} ao gerenciador de montagem de lotes de evento. Detalhes {3}",
                          eventProcessorVO.EventType.GetDescription(), eventProcessorVO.EventSequentialNumber, eventProcessorVO.DocumentKey, HelperXml.FormatExceptionMsg(e));
            }
        }

        // Verifica se a thread está rodando e se tem processos para montar lote
        private void CheckInstance()
        {
            // Under the same lock as AddEventProcessor: an add either lands before this check and
            // keeps the worker alive, or runs after it, sees _keepAlive false and starts a new
            // thread.
            lock (_lockObject)
            {
                _keepAlive = false; //Passa flag de que deve parar a execução da thread
                foreach (EventProcessorsGroup pGroup in _processorsGroups.Values)
                {
                    if (pGroup.WaitingProcessors.Count > 0 || pGroup.ReadyProcessors.Count > 0)
                    {
                        _keepAlive = true; //Altera flag, a thread deve continuar rodando
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Batching state for one key. AddEventProcessor fills WaitingProcessors, the worker moves
    /// processors to ReadyProcessors and builds LotXml, and the subclass consumes the result in
    /// CreateEventLot.
    /// </summary>
    public class EventProcessorsGroup
    {
        public TorrelioJobVO Job;
        public OutputConnectionVO Connection;

        /// <summary>
        /// DefaultEmptyLotXml is the lot with no events. It is used for the oversize test and to
        /// reset LotXml.
        /// </summary>
        public string DefaultEmptyLotXml, LotXml;

        /// <summary>
        /// Guards WaitingProcessors only. ReadyProcessors and LotXml are changed by the worker
        /// without it.
        /// </summary>
        public object LockWaitingProcessors = new object();
        /// <summary>
        /// Set at construction, so the first timeout counts from when the group was created.
        /// </summary>
        public DateTime LastLotMounted = DateTime.Now;

        public List<IProcessor> WaitingProcessors = new List<IProcessor>();
        public List<IProcessor> ReadyProcessors = new List<IProcessor>();

        public long LotId = InitField.iNumberOpt;


        public EventProcessorsGroup(TorrelioJobVO job, OutputConnectionVO connection, EventEnum eventType)
        {
            Job = job;
            Connection = connection;
            // Checkout groups cast Connection to NfeConnectionVO for its checkout header, so a
            // checkout event on another connection type throws InvalidCastException.
            if (eventType == EventEnum.NFeCheckout)
                DefaultEmptyLotXml = HelperXml.GetEventCheckoutLotHeader(((NfeConnectionVO)Connection).CabCheckout, "000000000000000", "nfe") + HelperXml.EventCheckouttLotFooter;
            else
             if (connection is MdfeConnectionVO)
            {
                // MDF-e and CT-e connections get only the header, with no footer appended.
                DefaultEmptyLotXml = HelperXml.GetEventLotHeader();
            }
            else if (Connection is CteConnectionVO)
            {
                DefaultEmptyLotXml = HelperXml.GetEventLotHeader();
            }
            else
            {
                // Any other connection is cast to NfeConnectionVO for its events header and gets
                // the standard footer.
                DefaultEmptyLotXml = HelperXml.GetEventLotHeader(((NfeConnectionVO)Connection).CabEvents, "000000000000000", "nfe") + HelperXml.EventLotFooter;
            }

            LotXml = DefaultEmptyLotXml;

        }

        /// <summary>
        /// Clears ReadyProcessors but keeps WaitingProcessors, so events that did not fit the
        /// previous lot go into the next one.
        /// </summary>
        public void ResetLotFields()
        {
            ReadyProcessors.Clear();
            LastLotMounted = DateTime.Now;
            LotXml = DefaultEmptyLotXml;
            LotId = InitField.iNumberOpt;
        }

        /// <summary>
        /// For entry CT-e and CT-e OS jobs the ternary always yields 1: lotSize 5 gives 5 != 1, so
        /// 1; lotSize 1 gives 1. Unmatched job types return 0, which equals an empty
        /// ReadyProcessors count, so Process treats such a group as full.
        /// </summary>
        public int GetLotSizeEvents()
        {
            if (Job is TorrelioNfeJobVO) return ((TorrelioNfeJobVO)Job).LotSizeEvents;
            if (Job is TorrelioMDFeJobVO) return ((TorrelioMDFeJobVO)Job).LotSizeEvents;
            if (Job is TorrelioEntryNFeJobVO) return ((TorrelioEntryNFeJobVO)Job).lotSize;
            if (Job is TorrelioEntryCTeJobVO) return ((TorrelioEntryCTeJobVO)Job).lotSize != 1 ? 1 : ((TorrelioEntryCTeJobVO)Job).lotSize;
            if (Job is TorrelioEntryCTeOSJobVO) return ((TorrelioEntryCTeOSJobVO)Job).lotSize != 1 ? 1 : ((TorrelioEntryCTeOSJobVO)Job).lotSize;
            if (Job is TorrelioEntryMDFeJobVO) return 1;
            return 0;
        }

        /// <summary>
        /// The same pattern always yields 30 for entry CT-e and CT-e OS. Other job types, entry
        /// MDF-e among them, return 0, so any group with a ready processor passes the timeout test
        /// on the next pass.
        /// </summary>
        public int GetTimeOutEvents()
        {
            if (Job is TorrelioNfeJobVO) return ((TorrelioNfeJobVO)Job).TimeOutEvents;
            if (Job is TorrelioMDFeJobVO) return ((TorrelioMDFeJobVO)Job).TimeOutEvents;
            if (Job is TorrelioEntryNFeJobVO) return ((TorrelioEntryNFeJobVO)Job).TimeOutEvents;
            if (Job is TorrelioEntryCTeJobVO) return ((TorrelioEntryCTeJobVO)Job).TimeOutEvents != 30 ? 30 : ((TorrelioEntryCTeJobVO)Job).TimeOutEvents;
            if (Job is TorrelioEntryCTeOSJobVO) return ((TorrelioEntryCTeOSJobVO)Job).TimeOutEvents != 30 ? 30 : ((TorrelioEntryCTeOSJobVO)Job).TimeOutEvents;
            return 0;
        }

        /// <summary>
        /// Returns 500 for entry CT-e, CT-e OS and MDF-e jobs and 0 for unmatched types; Process
        /// passes this value to uUtil.LotSizeIsValid as the limit.
        /// </summary>
        public int GetFileSizeEvents()
        {
            if (Job is TorrelioNfeJobVO) return ((TorrelioNfeJobVO)Job).FileSizeEvents;
            if (Job is TorrelioMDFeJobVO) return ((TorrelioMDFeJobVO)Job).FileSizeEvents;
            if (Job is TorrelioEntryNFeJobVO) return ((TorrelioEntryNFeJobVO)Job).FileSize;
            if (Job is TorrelioEntryCTeJobVO) return ((TorrelioEntryCTeJobVO)Job).FileSize != 500 ? 500 : ((TorrelioEntryCTeJobVO)Job).FileSize;
            if (Job is TorrelioEntryCTeOSJobVO) return ((TorrelioEntryCTeOSJobVO)Job).FileSize != 500 ? 500 : ((TorrelioEntryCTeOSJobVO)Job).FileSize;
            if (Job is TorrelioEntryMDFeJobVO) return 500;
            return 0;
        }
    }
}

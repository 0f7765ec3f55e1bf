/*
 * Builds event lots and hands them off for sending. CreateEventLot first passes all groups to the
 * event service. Then, for each group, it builds a send object from the group's ready processors
 * and gives every event a key. It wraps the send object in a processor chosen by event type and
 * enqueues it on the first processor's queue manager. Last, it clears the group's lot fields.
 * ServiceInstanceIsAlive reports the manager's liveness flag, and Instance hands out one shared
 * object.
 */
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Manager;
using JalvaTec.Util;
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.Events
{
    public class ConnectorEventsLotsManager : EventsLotsManager
    {
        #region Construtores

        /// <summary>
        /// Private, so the only way to get an object is through Instance.
        /// </summary>
        private ConnectorEventsLotsManager()
        {
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Retorna a instância da classe <see cref="EventsLotsManager"/> usando implementação singleton
        /// </summary>
        public static EventsLotsManager Instance
        {
            get
            {
                // The null test runs inside the lock so two threads calling Instance at the same
                // moment cannot each build a separate object.
                lock (_lockObject)
                {
                    if (_instance == null)
                        _instance = new ConnectorEventsLotsManager();
                }

                return _instance;
            }
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Verifica a instancia está viva para conseguir fazer o envio dos lotes 
        /// </summary>
        /// <returns></returns>
        protected override bool ServiceInstanceIsAlive() 
        {
            // Passes Manager.InstanceIsAlive through unchanged.
            return Manager.InstanceIsAlive;
        }

        /// <summary>
        /// Cria o lote de eventos
        /// </summary>
        /// <param name="groupsToMountLot">Eventos que serão considerados na montagem do lote.</param>
        protected override void CreateEventLot(List<EventProcessorsGroup> groupsToMountLot)
        {
            // Runs before the loop, so the service receives every group before any of them is
            // enqueued or has its lot fields reset.
            _eventService.AddEventLotsAndUpdateProcess(groupsToMountLot);

            foreach (var item in groupsToMountLot)
            {
                #region Modificação XML

                var eventSend = new EletronicSendVO();
                eventSend.DicProcessors = new Dictionary<string, 
                    JalvaTec.Services.Business.Processor.Core.IProcessor>();
                eventSend.IdentifyList = new List<string>();
                // The queue manager, registry process id and input file name come from the first
                // ready processor alone, so ReadyProcessors must not be empty and the group's
                // processors are taken to share these values.
                eventSend.QueueManager = item.ReadyProcessors[0].ProcessorData.QueueManager;
                eventSend.TorrelioJob = item.Job;
                eventSend.LotID = item.LotId.ToString();
                // The lot XML is rewritten with the group's LotId so the XML that is sent carries
                // the same id as LotID above.
                eventSend.eLotXml = JalvaTec.Services.Util.HelperXml.UpdateLotID(item.LotXml, item.LotId);
                eventSend.RegistryProcessID = item.ReadyProcessors[0].ProcessorData.RegistryProcessID;
                eventSend.InputFileName = item.ReadyProcessors[0].ProcessorData.InputFileName;
                eventSend.LotDate = DateTime.Now;

                EventEnum eventType = EventEnum.Unknown;
                string eventIdList = string.Empty;
                string eventId = string.Empty;

                var xmlManipulation = new Oblato.Parser.XmlManipulation();

                foreach (var ready in item.ReadyProcessors)
                {
                    // Every ready processor's data must be an EventProcessorVO, or this cast
                    // throws InvalidCastException.
                    var eventProcessorVO = (EventProcessorVO)ready.ProcessorData;
                    eventType = eventProcessorVO.EventType;
                    // eventId is the Id attribute of the infEvento element in the event XML and is
                    // one of the inputs to the key built below.
                    eventId = xmlManipulation.TagSeekAttribute(eventProcessorVO.eXml, "infEvento", "Id");

                    string chave = EventsHelper.GetMDFeEventIdAttribute(eventProcessorVO.EventType,
                        eventProcessorVO.DocumentKey, 
                        eventProcessorVO.EventSequentialNumber, eventId);

                    eventSend.IdentifyList.Add(chave);
                    // IdentifyList keeps every key in order, but the dictionary indexer
                    // overwrites. Two processors with the same key therefore leave both entries in
                    // the list and only the later processor in the dictionary.
                    eventSend.DicProcessors[chave] = ready;

                    // With keys A and B, eventIdList ends as newline, A, newline, B, which puts
                    // each key on its own line in the log message.
                    eventIdList += Environment.NewLine + chave;
                }

                _log.DebugFormat("Lote de eventos de {0} criado com sucesso com {1} evento(s). LotID {2}, eventos do lote: {3}",
                    eventType.GetDescription(), item.ReadyProcessors.Count, item.LotId, eventIdList);

                // After the loop eventType holds the last ready processor's type. It picks both
                // the lot processor type here and the description in the log above.
                var processorType = EventsHelper.GetEventLotProcessorTypeByEventType(eventType);
                var processor = ProcessorFactory.Instance.CreateProcessor(processorType, eventSend);

                eventSend.QueueManager.Enqueue(processor);

                #endregion

                // Cleared only after the send object has taken LotId and the updated XML from this
                // group.
                item.ResetLotFields();
            }
        }

        #endregion
    }
}

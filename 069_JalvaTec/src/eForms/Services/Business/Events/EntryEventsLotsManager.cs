/*
 * Builds lots of ready entry events: one lazily created instance serves all callers, reports
 * whether the entry manager is running, and turns groups of ready event processors into persisted
 * lots. Lot creation first logs every process ID in the batch, then persists all groups and their
 * process statuses through the event service in one call, then logs each group's events and resets
 * its lot fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Services.EntryManager;

namespace JalvaTec.eForms.Services.Business.Events {
    public class EntryEventsLotsManager : EventsLotsManager {
        /// <summary>
        /// Construtor privado
        /// </summary>
        private EntryEventsLotsManager() {
        }

        /// <summary>
        /// Permite obter uma instância de Serviço de Eventos de processamento de entradas
        /// através de um singleton.
        /// </summary>
        public static EventsLotsManager Instance {
            get {
                // The lock makes the null check and the creation one atomic step, so concurrent
                // first callers share one instance; the return after the lock reads whatever was
                // stored.
                lock (_lockObject) {
                    if (_instance == null) {
                        _instance = new EntryEventsLotsManager();
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// Verifica se a instancia do EntryManager está em execução.
        /// </summary>
        protected override bool ServiceInstanceIsAlive() {
            return EntryManager.EntryManager.InstanceIsAlive;
        }

        protected override void CreateEventLot(List<EventProcessorsGroup> groupsToMountLot) {
            // Flattens the ready processors of all groups into one sequence of process IDs; it is
            // lazy and is enumerated only by the string.Join below, before anything is persisted.
            var processesIDs = groupsToMountLot.Select(g => g.ReadyProcessors.Select(p => p.ProcessorData.ProcessID)).SelectMany(i => i);
            _log.DebugFormat("Process IDs dos eventos do lote: {0}", string.Join("; ", processesIDs));

            _eventService.AddEventLotsAndUpdateProcess(groupsToMountLot);
            foreach (var group in groupsToMountLot) {
                // This starting value is logged only if a group has no ready processors; otherwise
                // each processor overwrites it and the last one's type is logged.
                var eventType = (EventEnum) 100;
                var eventIds = "";

                foreach (var processor in group.ReadyProcessors) {
                    var processorData = (EventProcessorVO) processor.ProcessorData;
                    eventType = processorData.EventType;
                    eventIds +=
                        Environment.NewLine + EventsHelper.GetEventIdAttribute(processorData.EventType, processorData.DocumentKey,
                            processorData.EventSequentialNumber);
                }

                _log.DebugFormat(
                    "Lote de eventos de {0} criado com sucesso com {1} evento(s). LotID {2}, eventos do lote: {3}",
                    eventType, group.ReadyProcessors.Count, group.LotId, eventIds);

                // Runs after the log line above, which reads group.LotId.
                group.ResetLotFields();
            }
        }
    }
}

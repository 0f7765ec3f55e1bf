/*
 * Declares the business-service contract for document events. It inserts them from a processor
 * item or a VO, records a status, registration time and protocol, and flags them as colded. It
 * also queries them by log document, type, sequence or status, groups them into lots, and reads
 * and updates events to adjust.
 */
using System;
using System.Collections.Generic;
using JalvaTec.Core.Service;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Process;

namespace JalvaTec.eForms.Services.Business.Events
{
    public interface IEventService : IBusinessService
    {
        void InsertEvent(EventProcessorVO eventProcessor);
        void InsertEvent(EventsVO eventsVO);
        void UpdateEvent(long eventId, int cStat, DateTime dhRegEvento, string nProt);

        /// <summary>
        /// The overloads with a DAOMethodInvocationItem list also take extra data-access calls
        /// named sameTransactionMethods, while the pair below take only the ids and the flag.
        /// </summary>
        void UpdateColdedEvent(long eventId, bool colded, List<DAOMethodInvocationItem> sameTransactionMethods);
        void UpdateColdedEvents(List<long> eventIds, bool colded, List<DAOMethodInvocationItem> sameTransactionMethods);

        void UpdateColdedEvent(long eventId, bool colded);
        void UpdateColdedEvents(List<long> eventIds, bool colded);

        /// <summary>
        /// Two overloads share this name, one keyed by log document, event type and nSeq, the other
        /// by a process id alone.
        /// </summary>
        bool HasPendingOrReceivedEvent(long logDocId, EventEnum eventType, short nSeq);

        string GetLastRetEvent(long logDocId);

        int GetNseqLastEspecificEvent(long logDocId, EventEnum eventType);

        bool HasPendingOrReceivedEvent(long processId);

        /// <summary>
        /// cStats and eventKinds are params arrays, so callers may pass none, and the
        /// implementation then receives an empty array.
        /// </summary>
        IList<EventsVO> FindEventByLog(long LogDocID, params int[] cStats);

        IList<EventsVO> FindEventsByLog(long logDocID, params EventEnum[] eventKinds);

        IList<EventsVO> FindEventsWithDocumentLegacyByLog(long logDocID, params EventEnum[] eventKinds);

        void AddEventLotsAndUpdateProcess(List<EventProcessorsGroup> eventsGroups);

        EventsVO GetLastEventByEventType(long logDocID, EventEnum tpEvent);

        void RemoveEventProcessFromLot(Int64 processId, long lotId);

        List<EventsVO> FindEvents(long logDocId, EventEnum eventType, short nSeq);

        Int64 GetEventByLogDocIdAndProcessDataId(long logDocId, long processDataId);

        List<UnauthorizedEventsManagerVO> FindAllEventsManager(UnauthorizedEventsManagerFilterVO filterData);

        int CountAllEventsManager(UnauthorizedEventsManagerFilterVO filterData);

        List<UnauthorizedEventsForActionVO> FindAllEventsForActions(Int64[] documentIds);

        Boolean AllowDisplayTabUnauthorizedEvents();

        Boolean HasStatus(string key, EventEnum eventType);

        EventToAdjustVO FindEventToAdjust(String key, Int64 jobId, EventEnum eventKind);
        void UpdateEventAdjusted(EventToAdjustVO adjustedEvent);
    }
}

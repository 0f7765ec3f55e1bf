/*
 * Declares event persistence on IDatabaseDAO, mostly keyed by a log document id. Events are
 * inserted singly from an EventProcessorVO or an EventsVO, or as a lot from an
 * EventProcessorsGroup. They are then updated with a status code, registration time and protocol.
 * Read calls filter by event kinds or status codes, and the string-keyed calls at the end work on
 * a distinct document key to find and store adjusted events.
 */
using System;
using System.Collections.Generic;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using System.Data;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.Events;

namespace JalvaTec.eForms.Services.DAO
{
    public interface IEventDAO : IDatabaseDAO
    {
        void InsertEvent(EventProcessorVO eventProcessor);
        void InsertEvent(EventsVO eventsVO);
        void UpdateEvent(long eventId, int cStat, DateTime dhRegEvento, string nProt);
        void UpdateColdedEvents(List<long> eventIds, Boolean colded);
        /// <summary>
        /// Two overloads: this one checks one log document for an event type and sequence number,
        /// while the other below takes only a process id.
        /// </summary>
        bool HasPendingOrReceivedEvent(long logDocId, EventEnum eventType, Int16 nSeq);
        string GetLastRetEvent(long logDocId);
        int GetNseqLastEspecificEvent(long logDocId,EventEnum eventType);
        bool HasPendingOrReceivedEvent(long processId);
        /// <summary>
        /// cStats is a params int array of status codes, unlike the filters below, which take
        /// EventEnum kinds.
        /// </summary>
        IList<EventsVO> FindEventByLog(long LogDocID, params int[] cStats);
        /// <summary>
        /// Returns two CStatStatus values through out parameters, so one call yields both results.
        /// </summary>
        void FindEventVOStatusByLogDocID(long logDocId, out JalvaTec.Services.Business.LogDocument.CStatStatus cancelled, out JalvaTec.Services.Business.LogDocument.CStatStatus annulment);
        IList<EventsVO> FindEventsByLog(long logDocID, params EventEnum[] eventKinds);
        IList<EventsVO> FindEventsWithDocByLog(long logDocID, params EventEnum[] eventKinds);
        IList<EventsVO> FindEventsWithDocumentLegacyByLog(long logDocID, params EventEnum[] eventKinds);
        void InsertEventLot(Services.Business.Events.EventProcessorsGroup lotGroup);        
        /// <summary>
        /// Public mapping from a DataSet to EventsVO items, usable on data the caller has already
        /// queried.
        /// </summary>
        IList<EventsVO> FillEventsVO(DataSet dsEvents);
        EventsVO GetLastEventByEventType(long logDocID, EventEnum tpEvent);
        /// <summary>
        /// Takes both the process id and the lot id to detach one event process from one lot.
        /// </summary>
        void RemoveEventProcessFromLot(long processId, long lotId);
        List<EventsVO> FindEvents(long logDocId, EventEnum eventType, Int16 nSeq);
        long GetEventByLogDocIdAndProcessDataId(long logDocId, long processDataId);
        List<UnauthorizedEventsManagerVO> FindAllEventsManager(UnauthorizedEventsManagerFilterVO filterData);
        /// <summary>
        /// Count counterpart of FindAllEventsManager, taking the same filter type.
        /// </summary>
        int CountAllEventsManager(UnauthorizedEventsManagerFilterVO filterData);
        List<UnauthorizedEventsForActionVO> FindAllEventsForActions(long[] documentIds);
        bool AllowDisplayTabUnauthorizedEvents();
        /// <summary>
        /// Checks if there's a cancel event with the informed protocol
        /// </summary>
        /// <param name="key">distinct document id</param>
        /// <param name="eventType">kind of event to search</param>
        /// <returns>true: if status CANCELED was found | false: if status CANCELED wasn't found</returns>
        bool HasStatus(string key, EventEnum eventType);

        /// <summary>
        /// Find event data needed to adjustment
        /// </summary>
        /// <param name="key">Distinct id document</param>
        EventToAdjustVO FindEventToAdjust(string key, long jobId, EventEnum eventKind);

        /// <summary>
        /// Update event adjusted data in database.
        /// </summary>
        void UpdateEventAdjusted(EventToAdjustVO adjustedEvent);
    }
}

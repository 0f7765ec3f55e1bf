/*
 * Service over EventVO entities, with lookups keyed by log document id. These narrow by cStat,
 * event type, sequence number or process data id.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Event;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Event
{
    /// <summary>
    /// Event Service, as EventServiceImpl (015) implements it.
    /// </summary>
    public interface IEventService : IServiceBase<EventVO>
    {
        /// <summary>
        /// Both overloads use params arrays, so callers can pass any number of int cStats or
        /// EventEnum values.
        /// </summary>
        IList<EventVO> FindEventByLog(long LogDocID, params int[] cStats);
        IList<EventVO> FindEventByLog(long LogDocID, params EventEnum[] eventTypes);
        bool HasPendingOrReceivedEvent(long LogDocID, EventEnum eventType, short nSeq);
        EventVO GetLastEventByEventType(long logDocId, EventEnum eventEnum);
        List<EventVO> FindEvents(long logDocId, EventEnum eventType, short nSeq);
        EventVO GetEventByLogDocIdAndProcessDataId(long logDocId, long processDataId);
        /// <summary>
        /// Here the sequence argument is a string, while HasPendingOrReceivedEvent and FindEvents
        /// take it as a short.
        /// </summary>
        bool HasStatusWithSameNSec(long logDocId, LogDocumentStatusEnum status, string nSeq, EventEnum eventKind);
    }
}

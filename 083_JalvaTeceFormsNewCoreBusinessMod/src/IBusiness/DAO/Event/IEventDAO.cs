/*
 * Declares the EventVO queries beyond IDaoBase, each keyed by a log document id. They cover
 * existence checks, lists filtered by cStat codes or by event types, the last event of a type,
 * events by type and sequence number, and the event tied to a process data id.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Event;
using JalvaTec.eForms.New.Core.DAO;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Event
{
    /// <summary>
    /// EventDAO, as EventDAOImpl (022) implements it.
    /// </summary>
    public interface IEventDAO : IDaoBase<EventVO>
    {
        /// <summary>
        /// Takes nSeq as a string, whereas HasPendingOrReceivedEvent and FindEvents take it as
        /// Int16.
        /// </summary>
        bool HasStatusWithSameNSec(long logDocId, LogDocumentStatusEnum status, string nSeq, EventEnum eventKind);
        IList<EventVO> FindEventByLog(long LogDocID, params int[] cStats);
        IList<EventVO> FindEventByLog(long LogDocID, params EventEnum[] eventTypes);
        bool HasPendingOrReceivedEvent(long LogDocID, EventEnum eventType, Int16 nSeq);
        EventVO GetLastEventByEventType(long logDocId, EventEnum eventEnum);
        List<EventVO> FindEvents(long logDocId, EventEnum eventType, Int16 nSeq);
        EventVO GetEventByLogDocIdAndProcessDataId(long logDocId, long processDataId);
    }
}

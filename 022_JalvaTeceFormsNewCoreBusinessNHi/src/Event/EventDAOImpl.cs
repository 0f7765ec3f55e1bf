/*
 * Queries the events tied to a log document, filtering by status code, event type, sequence number
 * or process data id. Each method reads through CurrentSession with LINQ and runs one query,
 * except HasStatusWithSameNSec, which runs up to two. That method first collects the process data
 * ids of matching events, then checks the document's statuses against them. List methods return an
 * empty list when nothing matches, and single-event lookups return null.
 */
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Event;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Event;
using NHibernate.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.Event
{
    public class EventDAOImpl : DaoBase<EventVO>, IEventDAO
    {
        public IList<EventVO> FindEventByLog(long LogDocID, params int[] cStats)
        {
            try
            {
                // Events whose CStat is null match none of the listed codes.
                var result = from m in CurrentSession.Query<EventVO>()
                             where m.LogDocument.Id == LogDocID && cStats.Contains(m.CStat.Value)
                             select m;
                return result.ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public IList<EventVO> FindEventByLog(long LogDocID, params EventEnum[] eventTypes)
        {
            try
            {
                var result = from m in CurrentSession.Query<EventVO>()
                             where m.LogDocument.Id == LogDocID && eventTypes.Contains(m.TpEvento)
                             select m;
                return result.ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool HasPendingOrReceivedEvent(long LogDocID, EventEnum eventType, Int16 nSeq)
        {
            try
            {
                // Matches when an event for this document, type and sequence has no CStat yet, or
                // a CStat of 135 or 136. Any other code, such as 100, does not count.
                var result = from events in CurrentSession.Query<EventVO>()
                             where
                                 events.LogDocument.Id == LogDocID &&
                                 events.NSeq == nSeq &&
                                 (int)events.TpEvento == (int)eventType &&
                                 (events.CStat == null || events.CStat == 135 || events.CStat == 136)
                             select events;

                // Any() runs an existence query instead of loading the events.
                return (result != null && result.Any());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// True when the document holds the status, written by the process of an event of this kind and sequence.
        /// </summary>
        public bool HasStatusWithSameNSec(long logDocId, LogDocumentStatusEnum status, string nSeq, EventEnum eventKind)
        {
            // Convert.ToInt16 turns "3" into 3 and a null string into 0. Text that is not a
            // number, or lies outside -32768..32767, throws.
            short seq = Convert.ToInt16(nSeq);
            List<long> processDataIds = CurrentSession.Query<EventVO>()
                .Where(e => e.LogDocument.Id == logDocId && e.NSeq == seq && (int)e.TpEvento == (int)eventKind)
                .Select(e => e.ProcessDataId).ToList();
            // With no matching event there is no process id to check, so the second query is
            // skipped.
            if (processDataIds.Count == 0) return false;
            // The status must belong to the same document and to a process whose
            // ProcessDataIdNullable is one of the collected ids. For example, events with process
            // data ids 7 and 9 match a status written by process 9.
            return CurrentSession.Query<LogDocumentStatusVO>()
                .Any(s => s.Document.Id == logDocId && s.Kind == status && processDataIds.Contains(s.Process.ProcessDataIdNullable.Value));
        }

        /// <summary>
        /// Metodo que retorna o evento mais recente (o mais novo) a partir do tipo de evento especificado.
        /// </summary>
        public EventVO GetLastEventByEventType(long logDocId, EventEnum eventEnum)
        {
            try
            {
                // Events without DHRegEvento are dropped before sorting, so the newest registered
                // event comes first. Returns null when no event qualifies.
                var p = CurrentSession.Query<EventVO>()
                    .Where(
                        events => events.LogDocument.Id == logDocId && (int)eventEnum == (int)events.TpEvento &&
                                  events.DHRegEvento != null).OrderByDescending(events => events.DHRegEvento);

                return p.FirstOrDefault();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Encontra um evento pelo Documento o tipo do evento e a sequencia.
        /// </summary>
        public List<EventVO> FindEvents(long logDocId, EventEnum eventType, Int16 nSeq)
        {
            try
            {
                var p = CurrentSession.Query<EventVO>()
                    .Where(
                        events =>
                            events.LogDocument.Id == logDocId && (int)events.TpEvento == (int)eventType &&
                            (events.NSeq == nSeq));

                return p.ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public EventVO GetEventByLogDocIdAndProcessDataId(long logDocId, long processDataId)
        {
            // Several events may share this document and process data id. The one with the highest
            // Id wins, and null comes back when none matches.
            return CurrentSession.Query<EventVO>()
                    .Where(e => e.LogDocument.Id == logDocId && e.ProcessDataId == processDataId)
                    .OrderByDescending(e => e.Id)
                    .FirstOrDefault();
        }
    }
}

using System;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Services;
using JalvaTec.eForms.New.Core.Business.Model.VO.Event;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Event;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Event;
using JalvaTec.eForms.New.Core.Business.Model.Enum;

namespace JalvaTec.eForms.New.Core.Business.Impl.Services.Event
{
    /// <summary>
    /// Service for EventVO that passes event queries for a log document straight to the DAO.
    /// </summary>
    public class EventServiceImpl : ServiceBase<EventVO>, IEventService
    {
        private IEventDAO dao;
        public EventServiceImpl(IEventDAO eventDao)
            : base(eventDao)
        {
            dao = eventDao;
        }

        /// <summary>
        /// Metodo para encontrar um ou mais eventos com base no logdocumento e os cstats
        /// </summary>
        /// <param name="LogDocID"> Id do log com os filtros para a execucao dos eventos </param>
        /// <param name="cStats"> Uma lista de cstat </param>
        /// <returns> uma lista de eventos em VO </returns>
        public IList<EventVO> FindEventByLog(long LogDocID, params int[] cStats)
        {
            // An empty cStats array is passed on as it is; how the DAO filters with it is decided
            // there.
            IList<EventVO> events = dao.FindEventByLog(LogDocID, cStats);
            return events;
        }

        /// <summary>
        /// Metodo para encontrar um ou mais eventos com base no logdocumento e os tipos de evento
        /// </summary>
        /// <param name="LogDocID"> Id do log com os filtros para a execucao dos eventos </param>
        /// <param name="eventTypes">Array de tipos de eventos</param>
        /// <returns> uma lista de eventos em VO </returns>
        public IList<EventVO> FindEventByLog(long LogDocID, params EventEnum[] eventTypes)
        {
            IList<EventVO> events = dao.FindEventByLog(LogDocID, eventTypes);
            return events;
        }

        /// <summary>
        /// Verifica se existe um evento em estado pendente ou recebido
        /// </summary>
        /// <param name="LogDocID"> Id do log</param>
        /// <param name="eventType">Tipo do evento</param>
        /// <param name="nSeq">Número da sequência</param>
        /// <returns> True, se encontrar um evento </returns>
        public bool HasPendingOrReceivedEvent(long LogDocID, EventEnum eventType, short nSeq)
        {
            // nSeq is a short here, while HasStatusWithSameNSec takes the sequence number as a
            // string.
            bool existsPendingOrReceivedEvent = dao.HasPendingOrReceivedEvent(LogDocID, eventType, nSeq);
            return existsPendingOrReceivedEvent;
        }

        /// <summary>
        /// Metodo para encontrar o último evento com base no log documento e no tipo de evento
        /// </summary>
        /// <param name="logDocId">Id do log</param>
        /// <param name="eventEnum">Tipo do evento</param>
        /// <returns>
        /// O último evento que atende aos critérios ou null caso não existente.
        /// </returns>
        public EventVO GetLastEventByEventType(long logDocId, EventEnum eventEnum)
        {
            EventVO eventVO = dao.GetLastEventByEventType(logDocId, eventEnum);

            return eventVO;
        }


        /// <summary>
        /// Procura os eventos de um log documento com o tipo de evento e o NSeq especificados.
        /// </summary>
        /// <param name="logDocId"></param>
        /// <param name="eventType"></param>
        /// <param name="nSeq"></param>
        /// <returns></returns>
        public List<EventVO> FindEvents(long logDocId, EventEnum eventType, short nSeq)
        {
            return dao.FindEvents(logDocId, eventType, nSeq);
        }

        /// <summary>
        /// Recupera o evento de uma determinada LOG_DOCUMENTS e PROCESS_DATA
        /// <param name="logDocId"> Id da log</param>
        /// <param name="processDataId"> Id dos dados do processo</param>
        /// <returns>EventVO</returns>
        /// </summary>
        public EventVO GetEventByLogDocIdAndProcessDataId(long logDocId, long processDataId)
        {
            return dao.GetEventByLogDocIdAndProcessDataId(logDocId, processDataId);

        }

        /// <summary>
        /// Checks whether the log document already has the given status for an event of this kind
        /// with the same sequence number.
        /// </summary>
        public bool HasStatusWithSameNSec(long logDocId, LogDocumentStatusEnum status, string nSeq, EventEnum eventKind)
        {
            bool existsStatus = dao.HasStatusWithSameNSec(logDocId, status, nSeq, eventKind);
            return existsStatus;
        }

    }
}

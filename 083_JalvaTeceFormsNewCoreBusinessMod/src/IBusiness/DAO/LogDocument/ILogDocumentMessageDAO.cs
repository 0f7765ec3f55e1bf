/*
 * Declares the message operations of a log document on top of IDaoBase<LogDocumentMessageVO>: a
 * description lookup keyed by log document, cStat code and message kind, reads by log document id,
 * removal by log document id and an update of its last-interaction time.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.DAO;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.LogDocument
{
    /// <summary>
    /// Log Document MessageDAO, as LogDocumentMessageDAOImpl (022) implements it.
    /// </summary>
    public interface ILogDocumentMessageDAO : IDaoBase<LogDocumentMessageVO>
    {
        string FindMsgDescriptionByCode(long logDocID, int cStat, MessageKindEnum messageKind);
        IEnumerable<LogDocumentMessageVO> Get1000LogDocumentMessage();
        IEnumerable<LogDocumentMessageVO> GetMessagesByLogdocid(long logDocId);
        void RemoveByLogDocIdHQL(long logDocId);
        void UpdateLastInteraction(long logDocId, DateTime datetime);
    }
}

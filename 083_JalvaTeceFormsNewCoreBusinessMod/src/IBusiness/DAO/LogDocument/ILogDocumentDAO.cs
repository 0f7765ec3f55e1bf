/*
 * Declares the lookups and updates of log documents on top of IDaoBase<LogDocumentVO>: single
 * documents by job and key, number or log document id, lists by document number or process, status
 * and rejection setters, an abort-request query and a per-job reset. Lookups take either a job id
 * with a key or number, a process id, or the log document id alone.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.DAO;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.LogDocument
{
    /// <summary>
    /// Log DocumentDAO, as LogDocumentDAOImpl (022) implements it.
    /// </summary>
    public interface ILogDocumentDAO : IDaoBase<LogDocumentVO>
    {
        string GetDocumentKeyByLogDocId(long logDocId);
        List<long> FindLogDocumentIdsWithAbortRequest(long jobId);
        LogDocumentVO FindLogDocumentByKey(long jobID, string documentKey);
        List<LogDocumentVO> FindAllLogDocumentByDocumentNumber(long jobID, string documentKey);
        List<LogDocumentVO> FindAllLogDocumentByDocumentNumberWithoutHidden(long jobID, string documentKey);
        void SetDocumentStatus(long logDocId, LogDocumentPendingStatusEnum newStatus);
        LogDocumentVO FindLogDocumentByDocumentNumber(long jobId, string documentKey);
        LogDocumentVO FindLogDocumentByNumber(long jobId, string documentNumber);
        bool LogDocExists(long logDocId);
        /// <summary>
        /// Takes the rejection as a short plus a MessageKindEnum, the same kind type that the
        /// message DAOs use with cStat codes.
        /// </summary>
        void SetLastRejectionAndRejectionKind(long logDocId, short lastRejection, MessageKindEnum kind);
        List<LogDocumentVO> FindAllLogDocsByProcessId(long processId);
        LogDocumentVO FindDocumentKeyForPrint(long jobId, string documentNumber, int documentSerie);
        long IsPendingDocument(long logDocId);
        void ResetProcess(long jobId);
        LogDocumentVO FindLogDocumentByLogDocId(long logDocId);
        LogDocumentVO FindLogDocumentByKeyHQL(long jobID, string documentKey);
    }
}

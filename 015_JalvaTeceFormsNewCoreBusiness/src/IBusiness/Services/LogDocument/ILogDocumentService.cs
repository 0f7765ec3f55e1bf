/*
 * Service over LogDocumentVO entities. It adds lookups by job id combined with a document key,
 * number or access key, and lookups by log document id or process id. It also covers pending
 * checks, allow-delete, status, rejection and last-interaction updates, and two ways to insert a
 * record.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.LogDocument
{
    /// <summary>
    /// Log Document Service, as LogDocumentServiceImpl (015) implements it.
    /// </summary>
    public interface ILogDocumentService : IServiceBase<LogDocumentVO>
    {
        LogDocumentVO Create(LogDocumentVO entity);
        /// <summary>
        /// Create and SaveOrUpdate both return a LogDocumentVO. Whether that is the same instance
        /// that was passed in is not fixed by this contract.
        /// </summary>
        LogDocumentVO SaveOrUpdate(LogDocumentVO entity);
        List<long> FindLogDocumentIdsWithAbortRequest(long jobId);
        void ResetProcess(long jobId);
        LogDocumentVO FindLogDocumentByKey(long jobID, string documentKey);
        string GetDocumentKeyByLogDocId(long logDocId);
        /// <summary>
        /// Has the same parameters and return type as FindLogDocumentByKey.
        /// </summary>
        LogDocumentVO FindLogDocumentByKeyHQL(long jobID, string documentKey);
        LogDocumentVO FindDocumentKeyForPrint(long jobId, string documentNumber, int documentSerie);
        List<LogDocumentVO> FindAllLogDocumentByDocumentNumber(long jobID, string accessKey);
        List<LogDocumentVO> FindAllLogDocumentByDocumentNumberWithoutHidden(long jobID, string documentKey);
        /// <summary>
        /// SetAllowDelete has a list form for many ids and a single-id form, both taking the same
        /// bool flag.
        /// </summary>
        void SetAllowDelete(List<long> logDocIds, bool allowDelete);
        void SetAllowDelete(long logDocId, bool allowDelete);
        void SetDocumentStatus(long logDocId, LogDocumentPendingStatusEnum newStatus);
        LogDocumentVO FindLogDocumentByDocumentNumber(long jobId, string documentKey);
        LogDocumentVO FindLogDocumentByNumber(long jobId, string documentNumber);
        /// <summary>
        /// IsPendingDocument accepts either a log document id or an already loaded LogDocumentVO.
        /// </summary>
        bool IsPendingDocument(long logDocID);
        bool IsPendingDocument(LogDocumentVO LogDocument);
        /// <summary>
        /// One overload takes an IProcessor and the emission date. The other takes the document
        /// key, number, job, date and pending status explicitly.
        /// </summary>
        LogDocumentVO InsertLogDocument(IProcessor processor, DateTime emissionDate);
        LogDocumentVO InsertLogDocument(string docKey, string docNumber, TorrelioJobVO job, DateTime emissionDate, LogDocumentPendingStatusEnum documentStatus);
        bool LogDocExists(long logDocId);
        void UpdateLastInteraction(LogDocumentVO logDoc);
        void SetLastRejectionAndRejectionKind(long logDocId, short lastRejection, MessageKindEnum kind);
        List<LogDocumentVO> FindAllLogDocsByProcessId(long processId);
        LogDocumentVO FindLogDocumentByLogDocId(long logDocId);
    }
}

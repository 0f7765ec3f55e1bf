/*
 * Declares the status-history queries and removals of log documents on top of
 * IDaoBase<LogDocumentStatusVO>. Most members take the log document id first and narrow it by
 * process id, processor kind or a set of LogDocumentStatusEnum values; the checks return bool, the
 * finders lists of VOs or of bare enum values. HasStatusHQL and FindAllLogDocumentStatusEnumHQL
 * mirror HasStatus and FindAllLogDocumentStatusEnum, with HasStatusHQL taking plain arrays instead
 * of params.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.DAO;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.LogDocument
{
    /// <summary>
    /// Log Document StatusDAO, as LogDocumentStatusDAOImpl (022) implements it.
    /// </summary>
    public interface ILogDocumentStatusDAO : IDaoBase<LogDocumentStatusVO>
    {
        List<LogDocumentStatusEnum> FindAllLogDocumentStatusEnum(long logDocId);
        List<LogDocumentStatusEnum> FindAllLogDocumentStatusEnumHQL(long logDocId);
        bool HasStatusHQL(long logDocID, LogDocumentStatusEnum[] statusList);
        bool HasStatusHQL(long logDocID, long processId, LogDocumentStatusEnum[] statusList);
        bool HasStatus(long logDocID, params LogDocumentStatusEnum[] statusList);
        /// <summary>
        /// A call with exactly one status binds to this overload rather than the params overload
        /// below it, because C# prefers a method applicable in normal form over one applicable only
        /// in expanded form; the same holds between the two FindAllLogDocumentStatusByKind
        /// overloads that take a process id.
        /// </summary>
        bool HasStatus(long logDocID, long processID, LogDocumentStatusEnum status);
        bool HasStatus(long logDocID, long processId, params LogDocumentStatusEnum[] statusList);
        List<LogDocumentStatusVO> FindAllLogDocumentStatusByKind(long logDocId, params LogDocumentStatusEnum[] specificStatus);
        List<LogDocumentStatusVO> FindAllLogDocumentStatusByKind(long logDocId, long processId, LogDocumentStatusEnum specificStatus);
        List<LogDocumentStatusVO> FindLastLogDocumentStatusByKindAndProcessKind( long logDocId, ProcessorEnum processKind, params LogDocumentStatusEnum[] statusList);
        List<LogDocumentStatusVO> FindAllLogDocumentStatusByKind(long logDocId, long processId, params LogDocumentStatusEnum[] statusList);
        List<LogDocumentStatusVO> FindAllLogDocumentStatusByLogDocument(long logDocId);
        void RemoveByLogDocIdAndStatusHQL(long logDocId, LogDocumentStatusEnum[] statusList);
        void RemoveByLogDocIdHQL(long logDocId);
        int GetRejectedStatusCount(long logDocId, int cStat);
        List<LogDocumentStatusVO> FindAllLogDocumentStatusById(long logDocumentId);
        bool HasEpecDuplicated(long logDocId);
        void RemoveLogStatusOlderHQL(long logDocId, LogDocumentStatusEnum kind);
        void UpdateLogStatus(LogDocumentStatusVO lds);
        List<LogDocumentStatusVO> FindOlderLogDocumentStatusByKind(long logDocId, LogDocumentStatusEnum kind);
        LogDocumentStatusEnum FindLatestLogDocumentStatus(long logDocId);
    }
}

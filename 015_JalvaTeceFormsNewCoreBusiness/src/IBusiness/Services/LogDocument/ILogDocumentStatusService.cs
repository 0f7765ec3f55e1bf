/*
 * Service over LogDocumentStatusVO entries tied to a log document. It adds queries for a
 * document's status enums or entries, and existence checks against sets of statuses. Entries can
 * be created with an optional cStat, kind or date. Removal works by document, by status, or for
 * the older entries of one kind.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.LogDocument
{
    /// <summary>
    /// Log Document Status Service, as LogDocumentStatusServiceImpl (015) implements it.
    /// </summary>
    public interface ILogDocumentStatusService : IServiceBase<LogDocumentStatusVO>
    {
        LogDocumentStatusVO Create(LogDocumentStatusVO entity);
        List<LogDocumentStatusEnum> FindAllLogDocumentStatusEnum(long logDocId);
        /// <summary>
        /// Several members come in pairs that differ only by an HQL suffix, such as this one,
        /// HasStatus, RemoveByLogDocIdAndStatus and RemoveLogStatusOlder. Each pair shares its
        /// parameter list and return type.
        /// </summary>
        List<LogDocumentStatusEnum> FindAllLogDocumentStatusEnumHQL(long logDocId);
        bool HasStatus(long logDocID, params LogDocumentStatusEnum[] statusList);
        bool HasStatus(long logDocID, long processId, params LogDocumentStatusEnum[] statusList);
        /// <summary>
        /// A call passing both ids and exactly one status binds to this overload rather than the
        /// params one above. C# prefers a method that applies without expanding a params array.
        /// </summary>
        bool HasStatus(long logDocID, long processID, LogDocumentStatusEnum status);
        bool HasStatusHQL(long logDocID, params LogDocumentStatusEnum[] statusList);
        bool HasStatusHQL(long logDocID, long processId, params LogDocumentStatusEnum[] statusList);
        /// <summary>
        /// FindAllLogDocumentStatusByKind has three overloads. The first takes the log document
        /// only, with any statuses. The other two add a process id and take either one status or a
        /// params array.
        /// </summary>
        List<LogDocumentStatusVO> FindAllLogDocumentStatusByKind(long logDocId, params LogDocumentStatusEnum[] specificStatus);
        List<LogDocumentStatusVO> FindAllLogDocumentStatusByKind(long logDocId, long processId, LogDocumentStatusEnum specificStatus);
        List<LogDocumentStatusVO> FindLastLogDocumentStatusByKindAndProcessKind(long logDocId, ProcessorEnum processKind, params LogDocumentStatusEnum[] statusList);
        List<LogDocumentStatusVO> FindAllLogDocumentStatusByKind(long logDocId, long processId, params LogDocumentStatusEnum[] statusList);
        List<LogDocumentStatusVO> FindAllLogDocumentStatusByLogDocument(long logDocId);
        /// <summary>
        /// cStat is int?, so an entry can be inserted without a code. The other InsertLogStatus
        /// overloads add a MessageKindEnum or a DateTime to the same arguments.
        /// </summary>
        void InsertLogStatus(ProcessVO process, LogDocumentVO logDoc, int? cStat, LogDocumentStatusEnum status);
        void InsertLogStatus(ProcessVO process, LogDocumentVO logDoc, int? cStat, LogDocumentStatusEnum status, MessageKindEnum kind);
        /// <summary>
        /// Create by ids takes an optional ProcessVO here and a MessageKindEnum in the next
        /// overload. A null fifth argument can only bind here, because the enum cannot be null.
        /// </summary>
        LogDocumentStatusVO Create(long processId, long logDocId, int? cStat, LogDocumentStatusEnum status, ProcessVO process = null);
        LogDocumentStatusVO Create(long processId, long logDocId, int? cStat, LogDocumentStatusEnum status, MessageKindEnum kind);
        void RemoveByLogDocIdAndStatus(long logDocId, params LogDocumentStatusEnum[] Status);
        void RemoveByLogDocIdAndStatusHQL(long logDocId, params LogDocumentStatusEnum[] statusList);
        void RemoveByLogDocIdHQL(long logDocId);
        int GetRejectedStatusCount(long logDocId, int cStat);
        List<LogDocumentStatusVO> FindAllLogDocumentStatusById(long logDocumentId);
        bool HasEpecDuplicated(long logDocId);
        /// <summary>
        /// Unlike InsertLogStatus, this variant takes plain ids, a non-nullable int cStat and an
        /// explicit status date.
        /// </summary>
        void InsertLogStatusHQL(long logDocId, long processId, int cStat, LogDocumentStatusEnum kind, DateTime dateStatus);
        /// <summary>
        /// Takes the same id, process id, cStat and kind as InsertLogStatusHQL, but no date.
        /// </summary>
        void UpdateLogStatus(long logDocId, long processId, int cStat, LogDocumentStatusEnum kind);
        void RemoveLogStatusOlderHQL(long logDocId, LogDocumentStatusEnum kind);
        void RemoveLogStatusOlder(long logDocId, LogDocumentStatusEnum kind);
        /// <summary>
        /// Returns a single LogDocumentStatusEnum rather than an entry, so the date and process of
        /// that status are not available from this call.
        /// </summary>
        LogDocumentStatusEnum FindLatestLogDocumentStatus(long logDocId);
        void InsertLogStatus(ProcessVO process, LogDocumentVO logDoc, int? cStat, LogDocumentStatusEnum status, DateTime dateStatus);
    }
}

/*
 * Records status history rows for log documents. For rejection statuses it also copies the
 * rejection code and kind onto the document through a separate log document service. Only the
 * overridden Create goes through the base service and then refreshes the document's
 * last-interaction time. The InsertLogStatus and id-based Create helpers build the row themselves
 * and call the DAO's Create directly, so they skip that refresh. Those helpers, apart from the
 * dated InsertLogStatus and InsertLogStatusHQL, run the rejection check before inserting. Lookups,
 * status checks and removals otherwise forward to the DAO.
 */
#region

using System;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.LogDocument;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.LogDocument;
using JalvaTec.eForms.New.Core.Services;
using JalvaTec.eForms.New.Core.Util;

#endregion

namespace JalvaTec.eForms.New.Core.Business.Impl.Services.LogDocument
{
    public partial class LogDocumentStatusServiceImpl : ServiceBase<LogDocumentStatusVO>, ILogDocumentStatusService
    {
        private ILogDocumentStatusDAO dao;
        /// <summary>
        /// Receives the document-side writes: LastInteraction from the Create override and the last
        /// rejection from InsertLastRejectionAndRejectionKind.
        /// </summary>
        private ILogDocumentService _logDocumentService = null;

        public LogDocumentStatusServiceImpl(ILogDocumentStatusDAO logDocumentStatusDao) : base(logDocumentStatusDao)
        {
            dao = logDocumentStatusDao;
        }

        /// <summary>
        /// Stores the document's last rejection code and kind, only for rejection statuses with a real cStat.
        /// </summary>
        private void InsertLastRejectionAndRejectionKind(long logDocId, LogDocumentStatusEnum status, int cStat, MessageKindEnum kind)
        {
            // Every caller maps a null cStat to 0 first, and 0 passes the > -1 test. For example,
            // Rejected with a null cStat stores rejection 0, while cStat -1 or a non-rejection
            // status stores nothing. Convert.ToInt16 throws OverflowException for codes above
            // 32767.
            if (cStat > -1 && status.IsEqualsAny(LogDocumentStatusEnum.Rejected, LogDocumentStatusEnum.RejectedByADe, LogDocumentStatusEnum.EPECRejected, LogDocumentStatusEnum.SchemaFail))
                _logDocumentService.SetLastRejectionAndRejectionKind(logDocId, Convert.ToInt16(cStat), kind);
        }

        /// <summary>
        /// The row is persisted by the base service first. Then the linked document's
        /// LastInteraction is refreshed, so each status inserted this way also marks activity on
        /// its document.
        /// </summary>
        public override LogDocumentStatusVO Create(LogDocumentStatusVO entity)
        {
            var ret = base.Create(entity);

            if (ret.Document != null)
            {
                _logDocumentService.UpdateLastInteraction(ret.Document);
            }
            else if (ret.LogDocId > 0)
            {
                // When only the id is known, a stub holding just that Id is attached to the
                // returned row and used for the update. For example, LogDocId 42 yields a Document
                // with Id 42. With neither a document nor a positive id, no interaction update
                // happens.
                ret.Document = new LogDocumentVO() {Id = ret.LogDocId};
                _logDocumentService.UpdateLastInteraction(ret.Document);
            }

            return ret;
        }

        public List<LogDocumentStatusEnum> FindAllLogDocumentStatusEnum(long logDocId)
        {
            return dao.FindAllLogDocumentStatusEnum(logDocId);
        }

        public List<LogDocumentStatusEnum> FindAllLogDocumentStatusEnumHQL(long logDocId)
        {
            return dao.FindAllLogDocumentStatusEnumHQL(logDocId);
        }

        /// <summary>
        /// The params overloads pass the status array to the DAO as given, including an empty one
        /// when no status is listed.
        /// </summary>
        public bool HasStatus(long logDocID, params LogDocumentStatusEnum[] statusList)
        {
            return dao.HasStatus(logDocID, statusList);
        }

        public bool HasStatus(long logDocID, long processId, params LogDocumentStatusEnum[] statusList)
        {
            return dao.HasStatus(logDocID, processId, statusList);
        }

        /// <summary>
        /// A call with two ids and exactly one status binds to this non-params overload under C#
        /// overload resolution, not to the params version above.
        /// </summary>
        public bool HasStatus(long logDocID, long processID, LogDocumentStatusEnum status)
        {
            return dao.HasStatus(logDocID, processID, status);
        }

        public bool HasStatusHQL(long logDocID, params LogDocumentStatusEnum[] statusList)
        {
            return dao.HasStatusHQL(logDocID, statusList);
        }

        public bool HasStatusHQL(long logDocID, long processId, params LogDocumentStatusEnum[] statusList)
        {
            return dao.HasStatusHQL(logDocID, processId, statusList);
        }

        public List<LogDocumentStatusVO> FindAllLogDocumentStatusByKind(long logDocId, params LogDocumentStatusEnum[] specificStatus)
        {
            return dao.FindAllLogDocumentStatusByKind(logDocId, specificStatus);
        }

        public List<LogDocumentStatusVO> FindAllLogDocumentStatusByKind(long logDocId, long processId, LogDocumentStatusEnum specificStatus)
        {
            return dao.FindAllLogDocumentStatusByKind(logDocId, processId, specificStatus);
        }

        public List<LogDocumentStatusVO> FindLastLogDocumentStatusByKindAndProcessKind(long logDocId, ProcessorEnum processKind, params LogDocumentStatusEnum[] statusList)
        {
            return dao.FindLastLogDocumentStatusByKindAndProcessKind(logDocId, processKind, statusList);
        }

        public List<LogDocumentStatusVO> FindAllLogDocumentStatusByKind(long logDocId, long processId, params LogDocumentStatusEnum[] statusList)
        {
            return dao.FindAllLogDocumentStatusByKind(logDocId, processId, statusList);
        }

        public List<LogDocumentStatusVO> FindAllLogDocumentStatusByLogDocument(long logDocId)
        {
            return dao.FindAllLogDocumentStatusByLogDocument(logDocId);
        }

        /// <summary>
        /// The message kind defaults to Geral.
        /// </summary>
        public void InsertLogStatus(ProcessVO process, LogDocumentVO logDoc, int? cStat, LogDocumentStatusEnum status)
        {
            InsertLogStatus(process, logDoc, cStat, status, MessageKindEnum.Geral);
        }

        public void InsertLogStatus(ProcessVO process, LogDocumentVO logDoc, int? cStat, LogDocumentStatusEnum status, MessageKindEnum kind)
        {
            // The rejection check runs before the status row is built, with a null cStat passed on
            // as 0.
            InsertLastRejectionAndRejectionKind(logDoc.Id, status, cStat ?? 0, kind);

            var logDocStatus = new LogDocumentStatusVO();
            logDocStatus.Kind = status;
            // A process whose Id is 0 is treated like no process, so an unsaved ProcessVO is not
            // linked to the row.
            logDocStatus.Process = process == null || process.Id == 0 ? (ProcessVO) null : process;
            logDocStatus.StatusDate = DateTime.Now;
            logDocStatus.Document = logDoc;
            logDocStatus.CStat = cStat ?? 0;

            // Goes straight to the DAO, so unlike the Create override the document's
            // LastInteraction is not refreshed.
            dao.Create(logDocStatus);
        }

        /// <summary>
        /// Links by ids through stub objects, and processId 0 or less leaves Process null. A
        /// supplied process replaces the stub process, and its LogDocument, when set, replaces the
        /// stub document. ProcessId and LogDocId still keep the passed ids. For example, processId
        /// 0, logDocId 5 and a process with Id 7 give Process Id 7 but ProcessId 0.
        /// </summary>
        public LogDocumentStatusVO Create(long processId, long logDocId, int? cStat, LogDocumentStatusEnum status, ProcessVO process = null)
        {
            // The message kind is always Geral in this overload.
            InsertLastRejectionAndRejectionKind(logDocId, status, cStat ?? 0, MessageKindEnum.Geral);

            var logDocStatus = new LogDocumentStatusVO();
            logDocStatus.Kind = status;
            logDocStatus.ProcessId = processId;
            logDocStatus.StatusDate = DateTime.Now;
            logDocStatus.LogDocId = logDocId;
            logDocStatus.Document = new LogDocumentVO { Id = logDocId };
            logDocStatus.Process = processId > 0 ? new ProcessVO { Id = processId } : null;
            logDocStatus.CStat = cStat ?? 0;
            if (process != null)
            {
                logDocStatus.Process = process;
                if (process.LogDocument != null)
                    logDocStatus.Document = process.LogDocument;
            }

            return dao.Create(logDocStatus);
        }

        /// <summary>
        /// Same id-based linking as the overload above, but the caller chooses the message kind for
        /// the rejection record and no process object can override the stubs.
        /// </summary>
        public LogDocumentStatusVO Create(long processId, long logDocId, int? cStat, LogDocumentStatusEnum status, MessageKindEnum kind)
        {
            InsertLastRejectionAndRejectionKind(logDocId, status, cStat ?? 0, kind);

            var logDocStatus = new LogDocumentStatusVO();
            logDocStatus.Kind = status;
            logDocStatus.ProcessId = processId;
            logDocStatus.StatusDate = DateTime.Now;
            logDocStatus.LogDocId = logDocId;
            logDocStatus.Document = new LogDocumentVO { Id = logDocId };
            logDocStatus.Process = processId > 0 ? new ProcessVO { Id = processId } : null;
            logDocStatus.CStat = cStat ?? 0;

            return dao.Create(logDocStatus);
        }

        /// <summary>
        /// Loads every matching row and deletes each through the DAO one by one. The HQL variant
        /// below hands the whole removal to the DAO instead.
        /// </summary>
        public void RemoveByLogDocIdAndStatus(long logDocId, params LogDocumentStatusEnum[] Status)
        {
            dao.FindAllLogDocumentStatusByKind(logDocId, Status).ForEach(x => dao.Delete(x));
        }

        public void RemoveByLogDocIdAndStatusHQL(long logDocId, params LogDocumentStatusEnum[] statusList)
        {
            dao.RemoveByLogDocIdAndStatusHQL(logDocId, statusList);
        }

        public void RemoveByLogDocIdHQL(long logDocId)
        {
            dao.RemoveByLogDocIdHQL(logDocId);
        }

        public int GetRejectedStatusCount(long logDocId, int cStat)
        {
            return dao.GetRejectedStatusCount(logDocId, cStat);
        }

        public List<LogDocumentStatusVO> FindAllLogDocumentStatusById(long logDocumentId)
        {
            return dao.FindAllLogDocumentStatusById(logDocumentId);
        }

        public bool HasEpecDuplicated(long logDocId)
        {
            return dao.HasEpecDuplicated(logDocId);
        }

        /// <summary>
        /// Sets only the id columns, with no Document or Process objects, and uses the caller's
        /// date. It skips the rejection update that the other insert helpers perform.
        /// </summary>
        public void InsertLogStatusHQL(long logDocId, long processId, int cStat, LogDocumentStatusEnum kind, DateTime dateStatus)
        {
            var logDocStatus = new LogDocumentStatusVO();
            logDocStatus.Kind = kind;
            logDocStatus.ProcessId = processId;
            logDocStatus.StatusDate = dateStatus;
            logDocStatus.LogDocId = logDocId;
            logDocStatus.CStat = cStat;

            dao.Create(logDocStatus);
        }

        public void UpdateLogStatus(long logDocId, long processId, int cStat, LogDocumentStatusEnum kind)
        {
            // A transient row carrying the ids, kind and cStat is handed to the DAO's
            // UpdateLogStatus. StatusDate is left unset here.
            var logDocStatus = new LogDocumentStatusVO();
            logDocStatus.Kind = kind;
            logDocStatus.ProcessId = processId;
            logDocStatus.LogDocId = logDocId;
            logDocStatus.CStat = cStat;

            dao.UpdateLogStatus(logDocStatus);
        }

        public void RemoveLogStatusOlderHQL(long logDocId, LogDocumentStatusEnum kind)
        {
            dao.RemoveLogStatusOlderHQL(logDocId, kind);
        }

        public void RemoveLogStatusOlder(long logDocId, LogDocumentStatusEnum kind)
        {
            // Fetches the older rows of this kind and deletes them individually.
            // RemoveLogStatusOlderHQL above leaves the removal to the DAO.
            dao.FindOlderLogDocumentStatusByKind(logDocId, kind).ForEach(x => dao.Delete(x));
        }

        public LogDocumentStatusEnum FindLatestLogDocumentStatus(long logDocId)
        {
            return dao.FindLatestLogDocumentStatus(logDocId);
        }

        /// <summary>
        /// Insere um log de documento para uma cStat específica
        /// </summary>
        /// <param name="process">Processo atual</param>
        /// <param name="logDoc">Documento</param>
        /// <param name="cStat">CStat</param>
        /// <param name="status">Tipo de Status</param>
        /// <param name="dateStatus">Data do Status</param>
        public void InsertLogStatus(ProcessVO process, LogDocumentVO logDoc, int? cStat, LogDocumentStatusEnum status, DateTime dateStatus)
        {
            // Unlike the other InsertLogStatus overloads, this one records no last rejection on
            // the document and stamps the given date instead of now.
            var logDocStatus = new LogDocumentStatusVO();
            logDocStatus.Kind = status;
            logDocStatus.Process = process == null || process.Id == 0 ? (ProcessVO) null : process;
            logDocStatus.StatusDate = dateStatus;
            logDocStatus.Document = logDoc;
            logDocStatus.CStat = cStat ?? 0;

            dao.Create(logDocStatus);
        }
    }
}

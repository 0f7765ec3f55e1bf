/*
 * Reads and updates log document records through the current NHibernate session, with lookups by
 * access key, by document number parts, by id or by process. The key-based lookups share one path.
 * They strip the key's prefix, then split it with HelperXml into issuer CNPJ, model, series,
 * number and emission type. The CNPJ is further split into base, order and check-digit parts that
 * match the stored columns. The update methods run HQL bulk updates straight against the database,
 * so entities already loaded in the session keep their old values until reloaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.LogDocument;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.Services.Util;
using NHibernate.Linq;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.LogDocument
{
    public class LogDocumentDAOImpl : DaoBase<LogDocumentVO>, ILogDocumentDAO
    {
        #region Implemented


        /// <summary>
        /// Matches on job, issuer CNPJ parts, emission type, model, series and number, then keeps
        /// the first candidate whose stored AccessKey equals the stripped key. The AccessKey check
        /// happens in memory on the fetched list. A key that differs only outside those parsed
        /// parts therefore returns null instead of a near match.
        /// </summary>
        public LogDocumentVO FindLogDocumentByKeyHQL(long jobID, string documentKey)
        {
            // The prefix must go before parsing, because GetDocumentNumberFields reads fields from
            // the key's positions and the AccessKey comparison below uses the stripped form.
            documentKey = documentKey.RemoveDocumentKeyPrefix();

            HelperXml.GetDocumentNumberFields(documentKey, out var cnpjEmit, out var model, out var serie, out var docNumber, out var emissionType);

            var cnpjAlfa = HelperXml.GetParamsCNPJAlfa(cnpjEmit);

            var logdoc = CurrentSession
                .CreateQuery(@"
            from LogDocumentVO l
            where l.Job.Id = :JobId
              and l.CNPJEmitBase = :CNPJEmitBase
              and l.CNPJEmitOrdem = :CNPJEmitOrdem
              and l.CNPJEmitDV = :CNPJEmitDV
              and l.EmissionType = :EmissionType
              and l.Model = :Model
              and l.Serie = :Serie
              and l.DocumentNumber = :DocumentNumber")
                .SetParameter("JobId", jobID)
                .SetParameter("CNPJEmitBase", cnpjAlfa.CnpjBase)
                .SetParameter("CNPJEmitOrdem", cnpjAlfa.CnpjOrdem)
                .SetParameter("CNPJEmitDV", cnpjAlfa.CnpjDv)
                .SetParameter("EmissionType", Convert.ToInt16(emissionType))
                .SetParameter("Model", Convert.ToInt16(model))
                .SetParameter("Serie", Convert.ToInt16(serie))
                .SetParameter("DocumentNumber", Convert.ToInt32(docNumber))
                .List<LogDocumentVO>()
                .FirstOrDefault(x => x.AccessKey == documentKey);

            return logdoc;
        }

        /// <summary>
        /// Projects only AccessKey, so no entity is loaded; returns null when no row has that id.
        /// </summary>
        public string GetDocumentKeyByLogDocId(long logDocId)
        {
            string documentKey;
            try
            {
                documentKey = CurrentSession.Query<LogDocumentVO>()
                    .Where(x => x.Id == logDocId)
                    .Select(x => x.AccessKey)
                    .FirstOrDefault();

            }
            catch (Exception e)
            {
                throw e;
            }
            return documentKey;
        }

        /// <summary>
        /// Returns ids of documents in this job that are still send- or receive-pending and have at
        /// least one AbortRequested status row. There is no Distinct, so a document with two such
        /// status rows appears twice in the list.
        /// </summary>
        public List<long> FindLogDocumentIdsWithAbortRequest(long jobId)
        {
            // GetHashCode on these enums yields their underlying integer values, which are
            // compared with the integer DocumentStatus column.
            var statusList = new int[] { LogDocumentPendingStatusEnum.SendPending.GetHashCode(), LogDocumentPendingStatusEnum.ReceivePending.GetHashCode() };

            return
            (from logdoc in CurrentSession.Query<LogDocumentVO>()
                 join docstatus in CurrentSession.Query<LogDocumentStatusVO>() on logdoc equals docstatus.Document
                 where logdoc.Job.Id == jobId &&
                       statusList.Contains(logdoc.DocumentStatus) &&
                       docstatus.Kind == LogDocumentStatusEnum.AbortRequested
                 select logdoc.Id).ToList();
        }

        /// <summary>
        /// Same filter and in-memory AccessKey match as FindLogDocumentByKeyHQL, expressed as a
        /// LINQ query instead of HQL.
        /// </summary>
        public LogDocumentVO FindLogDocumentByKey(long jobID, string documentKey)
        {
            List<LogDocumentVO> logdoclist;

            documentKey = documentKey.RemoveDocumentKeyPrefix();

            HelperXml.GetDocumentNumberFields(documentKey, out var cnpjEmit, out var model, out var serie, out var docNumber, out var emissionType);

            var cnpjAlfa = HelperXml.GetParamsCNPJAlfa(cnpjEmit);

            LogDocumentVO logdoc;
            try
            {
                logdoclist = CurrentSession.Query<LogDocumentVO>()
                    .Where(
                        doc => doc.Job.Id == jobID
                               && doc.CNPJEmitBase == cnpjAlfa.CnpjBase
                               && doc.CNPJEmitOrdem == cnpjAlfa.CnpjOrdem
                               && doc.CNPJEmitDV == cnpjAlfa.CnpjDv
                               && doc.EmissionType == Convert.ToInt16(emissionType)
                               && doc.Model == Convert.ToInt16(model)
                               && doc.Serie == Convert.ToInt16(serie)
                               && doc.DocumentNumber == Convert.ToInt32(docNumber)
                    ).ToList();

                logdoc = logdoclist.FirstOrDefault(x => x.AccessKey == documentKey);
            }
            catch (Exception e)
            {
                throw e;
            }
            return logdoc;
        }

        /// <summary>
        /// Emission type is parsed but not filtered on, so the same issuer, model, series and
        /// number returns every visible row across emission types. Only rows with Hidden false are
        /// returned, and an empty list means no match.
        /// </summary>
        public List<LogDocumentVO> FindAllLogDocumentByDocumentNumber(long jobID, string documentKey)
        {
            List<LogDocumentVO> logdoclist;

            try
            {
                documentKey = documentKey.RemoveDocumentKeyPrefix();

                HelperXml.GetDocumentNumberFields(documentKey, out var cnpjEmit, out var model, out var serie, out var docNumber, out var emissionType);

                var cnpjAlfa = HelperXml.GetParamsCNPJAlfa(cnpjEmit);

                var logdocQuery = CurrentSession.Query<LogDocumentVO>()
                    .Where(
                        doc => doc.Job.Id == jobID
                               && doc.CNPJEmitBase == cnpjAlfa.CnpjBase
                               && doc.CNPJEmitOrdem == cnpjAlfa.CnpjOrdem
                               && doc.CNPJEmitDV == cnpjAlfa.CnpjDv
                               && doc.Model == Convert.ToInt16(model)
                               && doc.Serie == Convert.ToInt16(serie)
                               && doc.DocumentNumber == Convert.ToInt32(docNumber)
                               && doc.Hidden == false
                    );

                logdoclist = logdocQuery.ToList();
            }
            catch (Exception e)
            {
                throw e;
            }
            return logdoclist;
        }

        /// <summary>
        /// Same filter as FindAllLogDocumentByDocumentNumber except that Hidden is not checked, so
        /// hidden and visible rows both come back.
        /// </summary>
        public List<LogDocumentVO> FindAllLogDocumentByDocumentNumberWithoutHidden(long jobID, string documentKey)
        {
            List<LogDocumentVO> logdoclist;

            try
            {
                documentKey = documentKey.RemoveDocumentKeyPrefix();

                HelperXml.GetDocumentNumberFields(documentKey, out var cnpjEmit, out var model, out var serie, out var docNumber, out var emissionType);

                var cnpjAlfa = HelperXml.GetParamsCNPJAlfa(cnpjEmit);

                var logdocQuery = CurrentSession.Query<LogDocumentVO>()
                    .Where(
                        doc => doc.Job.Id == jobID
                               && doc.CNPJEmitBase == cnpjAlfa.CnpjBase
                               && doc.CNPJEmitOrdem == cnpjAlfa.CnpjOrdem
                               && doc.CNPJEmitDV == cnpjAlfa.CnpjDv
                               && doc.Model == Convert.ToInt16(model)
                               && doc.Serie == Convert.ToInt16(serie)
                               && doc.DocumentNumber == Convert.ToInt32(docNumber)
                    );

                logdoclist = logdocQuery.ToList();
            }
            catch (Exception e)
            {
                throw e;
            }
            return logdoclist;
        }

        /// <summary>
        /// Writes the enum's integer value into DocumentStatus for one id; an unknown id updates
        /// zero rows without error.
        /// </summary>
        public void SetDocumentStatus(long logDocId, LogDocumentPendingStatusEnum newStatus)
        {
            CurrentSession.CreateQuery("update LogDocumentVO set DocumentStatus = :DocumentStatus where Id = :Id")
                .SetParameter("DocumentStatus", (int)newStatus)
                .SetParameter("Id", logDocId)
                .ExecuteUpdate();
        }

        /// <summary>
        /// Uses the same filter as FindAllLogDocumentByDocumentNumber, then takes the first row
        /// with no ordering. When several emission types share the number, which row is returned
        /// depends on the database.
        /// </summary>
        public LogDocumentVO FindLogDocumentByDocumentNumber(long jobId, string documentKey)
        {
            List<LogDocumentVO> logdoclist;

            LogDocumentVO logdoc;

            try
            {
                documentKey = documentKey.RemoveDocumentKeyPrefix();

                HelperXml.GetDocumentNumberFields(documentKey, out var cnpjEmit, out var model, out var serie, out var docNumber, out var emissionType);

                var cnpjAlfa = HelperXml.GetParamsCNPJAlfa(cnpjEmit);

                logdoclist = CurrentSession.Query<LogDocumentVO>()
                    .Where(
                        doc => doc.Job.Id == jobId
                               && doc.CNPJEmitBase == cnpjAlfa.CnpjBase
                               && doc.CNPJEmitOrdem == cnpjAlfa.CnpjOrdem
                               && doc.CNPJEmitDV == cnpjAlfa.CnpjDv
                               && doc.Model == Convert.ToInt16(model)
                               && doc.Serie == Convert.ToInt16(serie)
                               && doc.DocumentNumber == Convert.ToInt32(docNumber)
                               && doc.Hidden == false
                    ).ToList();

                logdoc = logdoclist.FirstOrDefault();
            }
            catch (Exception e)
            {
                throw e;
            }
            return logdoc;
        }

        /// <summary>
        /// Matches on job and number only, ignoring series and issuer, and returns the first
        /// visible row without ordering. Convert.ToInt32 throws on a non-numeric string.
        /// </summary>
        public LogDocumentVO FindLogDocumentByNumber(long jobId, string documentNumber)
        {
            IQueryable<LogDocumentVO> query;
            LogDocumentVO logdoc;
            try
            {
                query = CurrentSession.Query<LogDocumentVO>()
                .Where(
                    doc => doc.Job.Id == jobId
                           && doc.DocumentNumber == Convert.ToInt32(documentNumber)
                           && doc.Hidden == false
                );

                logdoc = query.FirstOrDefault();
            }
            catch (Exception e)
            {
                throw e;
            }
            return logdoc;
        }

        /// <summary>
        /// Loads matching ids into a list and tests it for any element, so the result is true when
        /// at least one row has that id.
        /// </summary>
        public bool LogDocExists(long logDocId)
        {
            IQueryable<long> query;
            bool ret;
            try
            {
                query = CurrentSession.Query<LogDocumentVO>()
                    .Where(
                        doc => doc.Id == logDocId
                    ).Select(
                        doc => doc.Id
                    );
                ret = query.ToList().Any();
            }
            catch (Exception e)
            {
                throw e;
            }
            return ret;
        }

        /// <summary>
        /// Stores the rejection code and the kind's underlying integer on one document in a single
        /// bulk update.
        /// </summary>
        public void SetLastRejectionAndRejectionKind(long logDocId, short lastRejection, MessageKindEnum kind)
        {
            CurrentSession.CreateQuery("update LogDocumentVO set lastRejection = :LastRejection, rejectionKind = :RejectionKind where Id = :Id")
                .SetParameter("LastRejection", lastRejection)
                .SetParameter("RejectionKind", kind.GetHashCode())
                .SetParameter("Id", logDocId)
                .ExecuteUpdate();
        }

        /// <summary>
        /// Reaches documents through their status rows linked to the process. Distinct keeps a
        /// document once even when it has several status rows for that process.
        /// </summary>
        public List<LogDocumentVO> FindAllLogDocsByProcessId(long processId)
        {
            var logdoc = (
                            from ld in CurrentSession.Query<LogDocumentVO>()
                                join lds in CurrentSession.Query<LogDocumentStatusVO>() on ld equals lds.Document
                                where lds.Process.Id == processId
                                select ld
                         )
                .Distinct()
                .ToList();

            return logdoc;
        }

        /// <summary>
        /// Filters on number, series and job and returns the whole first entity, or null. The
        /// number is bound as the given string rather than converted to an integer.
        /// </summary>
        public LogDocumentVO FindDocumentKeyForPrint(long jobId, string documentNumber, int documentSerie)
        {
            var logdoc = CurrentSession
                .CreateQuery("from LogDocumentVO l where l.DocumentNumber = :DocumentNumber and l.Serie = :DocumentSerie and l.Job.Id = :JobId")
                .SetParameter("DocumentNumber", documentNumber)
                .SetParameter("DocumentSerie", documentSerie)
                .SetParameter("JobId", jobId)
                .List<LogDocumentVO>()
                .FirstOrDefault();

            return logdoc;
        }

        /// <summary>
        /// Returns the document's DocumentStatus widened to long. A missing id gives 0 from
        /// FirstOrDefault, so callers cannot tell a missing row from a stored status of 0.
        /// </summary>
        public long IsPendingDocument(long logDocId)
        {
            var query = CurrentSession.Query<LogDocumentVO>().Where(logdoc => logdoc.Id == logDocId).Select(logdoc => logdoc.DocumentStatus);
            return query.FirstOrDefault();
        }

        /// <summary>
        /// Acts on ProcessVO rows, not log documents. It moves only this job's processes that are
        /// currently InProcessing back to NotProcessed, and leaves rows in other states untouched.
        /// </summary>
        public void ResetProcess(long jobId)
        {
            CurrentSession.CreateQuery("update ProcessVO set ProcessStatus = :ProcessStatusNew where JobId = :JobId and ProcessStatus = :ProcessStatus")
                .SetParameter("ProcessStatusNew", ProcessStatusEnum.NotProcessed.GetHashCode())
                .SetParameter("JobId", jobId)
                .SetParameter("ProcessStatus", ProcessStatusEnum.InProcessing.GetHashCode())
                .ExecuteUpdate();
        }

        /// <summary>
        /// Returns the full entity for the id, or null when none exists.
        /// </summary>
        public LogDocumentVO FindLogDocumentByLogDocId(long logDocId)
        {
            IQueryable<LogDocumentVO> query;
            LogDocumentVO logdoc;
            try
            {
                query = CurrentSession.Query<LogDocumentVO>()
                    .Where(
                        doc => doc.Id == logDocId
                    );

                logdoc = query.FirstOrDefault();
            }
            catch (Exception e)
            {
                throw e;
            }
            return logdoc;
        }

        #endregion

    }
}

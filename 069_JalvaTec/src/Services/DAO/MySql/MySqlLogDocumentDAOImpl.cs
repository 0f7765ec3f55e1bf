/*
 * Maps the processed-document queries and writes to MariaDB. New ids come from sequences through
 * NEXTVAL, and pages are cut with LIMIT offset, count. The searches share one pattern: the
 * parameters are collected, MountWhereClause from the base class builds the where clause, and the
 * joins are appended. When a key list is present, the session's TempKeys table is filled before
 * the query runs. The SQL then passes through string.Format twice, first for the joins and the
 * where clause and then to turn each remaining {0} into the provider's parameter prefix. Every
 * command runs on the inherited dbConnection and dbTransaction, so TempKeys stays visible to the
 * query that joins to it. The conditional inserts put their guard inside a single INSERT ...
 * SELECT statement.
 */
using System;
using System.Collections.Generic;
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.Services.Business.LogDocument.LogDocumentAdjustments;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the LogDocument DAO: the shared SQL of AbstractLogDocumentDAOImpl, with the
    /// document ids drawn from the TBLOGDOCUMENT_SEQ sequence where the base class reads a Firebird generator.
    /// The interface is implemented again so ILogDocumentDAO callers reach the forms of the base's non-virtual
    /// methods written here with new.
    /// </summary>
    public class MySqlLogDocumentDAOImpl : AbstractLogDocumentDAOImpl, ILogDocumentDAO
    {
        /// <summary>
        /// Each call advances the sequence and returns its next value; GetLong converts the scalar
        /// the provider returns.
        /// </summary>
        public override long GetNewLogDocID()
        {
            return GetLong(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, "SELECT NEXTVAL(TBLOGDOCUMENT_SEQ)"));
        }

        /// <summary>
        /// The form with the new id drawn from the sequence before the INSERT, shared with Informix.
        /// </summary>
        public override void InsertorUpdateLogDocument(LogDocumentVO document)
        {
            // All the work happens in the base helper; this override only chooses that path for
            // MariaDB.
            InsertOrUpdateLogDocumentWithSequenceId(document);
        }

        /// <summary>
        /// The instance of the thread running an entry-NFe job that holds the document, 0 when none (the
        /// shared query with LIMIT where it uses TOP).
        /// </summary>
        public override long GetInstanceId(string documentKey)
        {
            // The access key is split into its number fields, and the issuer text is split into
            // base, order and check-digit parts. When GetParamsCNPJAlfa gives null, the ?. below
            // passes null for all three issuer parameters.
            string cnpjEmit, model, serie, documentNumber, emissionType;
            HelperXml.GetDocumentNumberFields(documentKey, out cnpjEmit, out model, out serie, out documentNumber, out emissionType);
            CNPJCPFAlfanumerico cnpj = HelperXml.GetParamsCNPJAlfa(cnpjEmit);

            // Each parameter is given an explicit DbType, so the provider converts the text fields
            // cut from the key. JOBKIND is the enum's GetHashCode, which for an int-based enum is
            // its numeric value.
            DataBaseParameters parameters = new DataBaseParameters()
            {
                dbProvider.CreateParameter("EMISSIONTYPE", emissionType, ParameterDirection.Input, DbType.Int16),
                dbProvider.CreateParameter("MODEL", model, ParameterDirection.Input, DbType.Int16),
                dbProvider.CreateParameter("SERIE", serie, ParameterDirection.Input, DbType.Int16),
                dbProvider.CreateParameter("DOCUMENTNUMBER", documentNumber, ParameterDirection.Input, DbType.Int64),
                dbProvider.CreateParameter("CNPJEMITBASE", cnpj?.CnpjBase, ParameterDirection.Input, DbType.Int64),
                dbProvider.CreateParameter("CNPJEMITORDEM", cnpj?.CnpjOrdem, ParameterDirection.Input, DbType.Int32),
                dbProvider.CreateParameter("CNPJEMITDV", cnpj?.CnpjDv, ParameterDirection.Input, DbType.Int16),
                dbProvider.CreateParameter("JOBKIND", TorrelioJobType.EntryNFe.GetHashCode(), ParameterDirection.Input, DbType.Int16)
            };
            // The query reads from the inside out: the matching document rows give job ids, the
            // entry-NFe jobs among them give a thread id, and that thread gives the instance.
            // LIMIT 1 keeps the middle subquery to one row, so the "=" comparison still works when
            // several jobs match.
            string query = String.Format(@"SELECT INSTANCEID AS INSTANCE FROM TBTHREADJOB WHERE ID = 
                                (SELECT THREADID FROM TBNDDJOB WHERE KIND IN ( {0}JOBKIND ) AND ID IN
                                    (SELECT JOBID FROM TBLOGDOCUMENT WHERE EMISSIONTYPE = {0}EMISSIONTYPE AND MODEL = {0}MODEL AND SERIE = {0}SERIE
                                        AND DOCUMENTNUMBER = {0}DOCUMENTNUMBER AND CNPJEMITBASE = {0}CNPJEMITBASE AND CNPJEMITORDEM = {0}CNPJEMITORDEM
                                        AND CNPJEMITDV = {0}CNPJEMITDV) LIMIT 1)", dbProvider.DBParameterPrefix());

            DataSet returnSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);
            // A key that matches no document, job or thread leaves the result empty, and the
            // method returns 0.
            if (returnSet.Tables[0].Rows.Count == 0)
                return 0;

            DataRow row = returnSet.Tables[0].Rows[0];
            // A thread row whose INSTANCEID is NULL also comes back as 0.
            return GetLong(!row.IsNull("INSTANCE") ? row["INSTANCE"] : 0);
        }

        /// <summary>
        /// The ranking that picks a document's current status among its status rows (the lowest wins), as the shared
        /// queries write it.
        /// </summary>
        private const string CurrentStatusRanking = "  (case  when KIND = 1 then 1  when KIND = 62 then 2  when KIND = 99 then 3  when KIND = 100 then 4  when KIND = 33 then 5  when KIND = 32 then 6  when KIND = 7 then 7  when KIND = 0 then 8  when KIND = 3 then 9  when KIND = 36 then 10  when KIND = 39 and DOC.DOCUMENTSTATUS = 1 then 11  when KIND <> 0 and KIND <> 1 and KIND <> 3 and KIND <> 7 and kind <> 38 and kind <> 40 and DOC.DOCUMENTSTATUS = 1 then 12  when KIND = 96 then 13  when KIND = 31 then 14  when KIND = 37 then 15  when KIND = 89 then 16  when KIND = 88 then 17  when (KIND = 19 or KIND = 29 or KIND = 30 or KIND = 97 or KIND = 233 or KIND = 41) then 101  when (KIND = 24 or KIND = 98 or kind = 68) and 0 = 0 then 101  when (KIND = 108) and DOC.DOCUMENTSTATUS = 0 then 18 when KIND = 38 and DOC.DOCUMENTSTATUS = 0 then 19  when KIND <> 0 and KIND <> 1 and KIND <> 3 and KIND <> 7 and kind <> 39 and DOC.DOCUMENTSTATUS = 0 then 20  when KIND = 27 or KIND = 108 then 21  when KIND = 138 then 22  when KIND = 2 then 23  when KIND = 26 then 24  when KIND = 9 then 25 when KIND = 40 then 26  when KIND = 23 then 27  when KIND = 8 then 28  when KIND = 74 then 29  when KIND = 71 then 99  else 100 end)  ";

        /// <summary>
        /// The join to the newest status row of the filter's kind when only the current status counts (LIMIT where the
        /// shared query uses TOP).
        /// </summary>
        private static string CurrentStatusJoin(ProcessManagerFilterVO filter)
        {
            // The join is added only when the filter asks for the current status and that status
            // is not one of the two colded kinds. It is an inner join, so documents with no status
            // row of the chosen kind drop out. Status is an int, so only digits go into the text;
            // for example, Status 2 joins each document to its newest KIND = 2 row.
            if (filter.OnlyCurrentStatus && filter.Status != (int)LogDocumentStatusEnum.Colded
                && filter.Status != (int)LogDocumentStatusEnum.EntryColded)
                return " join TBLOGDOCUMENTSTATUS ds on ds.LOGDOCSTATUSID = (select LOGDOCSTATUSID " +
                    "from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND = " + filter.Status.ToString() + " order by LOGDOCSTATUSID DESC LIMIT 1) ";
            // Callers append the key-list join to this result, so the empty string stands for "no
            // extra join".
            return string.Empty;
        }

        /// <summary>
        /// Number of processed documents the filter finds (the shared count with LIMIT where it uses TOP).
        /// </summary>
        public override int CountAllLogDocumentManager(ProcessManagerFilterVO filter)
        {
            // With no key list the array stays empty and the temporary-table steps below are
            // skipped.
            string[] lines = Array.Empty<string>();
            var dataBaseParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            string join = CurrentStatusJoin(filter);

            if (!string.IsNullOrWhiteSpace(filter.KeyList))
            {
                // The split uses both CR and LF with RemoveEmptyEntries, so a CRLF pair does not
                // leave a blank line; "k1\r\nk2" gives two lines.
                lines = filter.KeyList.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                // The base class's key-list join refers to TempKeys, which is filled further down.
                join += CreateJoinKeyList();
            }

            // MountWhereClause also adds its own parameters to dataBaseParameters. The false
            // argument picks the processed-documents form; the corrections path passes true.
            string where = MountWhereClause(filter, dataBaseParameters, filter.User.JobIdList, false);
            // In this template {0} takes the where clause and {1} the joins, the reverse of the
            // order used by FindAllLogDocumentForActions' template.
            const string sqlTmp = "Select COUNT(DOC.LOGDOCID) FROM TBLOGDOCUMENT DOC JOIN TBNDDJOB JOB on JOB.ID = DOC.JOBID {1} WHERE (1 = 1) {0}";

            if (!string.IsNullOrWhiteSpace(filter.KeyList))
            {
                // TempKeys must exist and hold the keys before the count runs, because the joined
                // SQL reads it on this same session.
                CreateTemporaryTable();
                InsertDataTemporayTable(lines);
            }

            // The inner Format does not re-read the text it inserts, so a "{0}CURRENTSTATUS"
            // inside the where clause survives it; the outer Format then replaces that {0} with
            // the parameter prefix.
            string sql = string.Format(string.Format(sqlTmp, where, join), dbProvider.DBParameterPrefix());
            object result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql, dataBaseParameters);
            // A null scalar counts as 0.
            return result != null ? Convert.ToInt32(result) : 0;
        }

        /// <summary>
        /// One page of the processed documents the filter finds, in the grid's order: the SQL Server query with LIMIT 1
        /// where it uses TOP 1, and the page taken with LIMIT (CurrentPage counts from 1).
        /// </summary>
        public override List<LogDocumentManagerVO> FindAllLogDocumentManager(ProcessManagerFilterVO filter)
        {
            var dataBaseParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            // The offset is worked out from a page number that counts from 1. For example, page 3
            // with PageSize 50 gives FIRSTROW 100, so rows 101 to 150 are returned.
            dataBaseParameters.Add(dbProvider.CreateParameter("FIRSTROW", (filter.CurrentPage - 1) * filter.PageSize,
                                   ParameterDirection.Input, DbType.Int32));
            dataBaseParameters.Add(dbProvider.CreateParameter("PAGESIZE", filter.PageSize,
                                   ParameterDirection.Input, DbType.Int32));
            // The where parameters join the same list as FIRSTROW and PAGESIZE, and that single
            // list goes to the command.
            string where = MountWhereClause(filter, dataBaseParameters, filter.User.JobIdList, false);
            string join = CurrentStatusJoin(filter);
            string[] lines = Array.Empty<string>();

            if (!string.IsNullOrWhiteSpace(filter.KeyList))
            {
                lines = filter.KeyList.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                join += CreateJoinKeyList();
            }

            // Placeholders: {0} the joins, {1} the where clauses, {2} the order of the page (bare column names).
            string sql = @"SELECT * FROM (
                                SELECT DOC.LOGDOCID, DOC.SERIE, DOC.DOCUMENTSTATUS, DOC.DOCUMENTNUMBER, DOC.ACCESSKEY, DOC.JOBID, DOC.DEST,
                                    DOC.LASTREJECTION, REJECTIONKIND, DOC.EMISSIONDATE, DOC.CORRECTIONSTATUS, DOC.TOTALVALUE, DOC.TOTALVALUEDFE,
                                    DOC.XPED, DOC.DESTNAME, DOC.ERPCONTROL, DOC.CNPJEMITSTR,
                                    (SELECT KIND FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID ORDER BY (" + CurrentStatusRanking + @") LIMIT 1) KIND,
                                    (SELECT LOGDOCID FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID AND KIND = 6 LIMIT 1) COLDED,
                                    (SELECT CSTAT FROM TBEVENT WHERE LOGDOCID = DOC.LOGDOCID ORDER BY EVENTID DESC LIMIT 1) LASTEVENTSTATUS,
                                    (SELECT LOGDOCID FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID AND KIND IN (4, 5, 19, 29, 30, 78, 97, 101) LIMIT 1) PRINTED,
                                    (SELECT KIND FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID ORDER BY (CASE WHEN KIND = 27 THEN 1 WHEN KIND = 31 THEN 2
                                        WHEN KIND = 28 THEN 3 WHEN KIND = 24 THEN 4 WHEN KIND = 94 THEN 5 WHEN KIND = 96 THEN 6 WHEN KIND = 95 THEN 7
                                        WHEN KIND = 98 THEN 8 ELSE 100 END) LIMIT 1) DPECEPEC,
                                    (SELECT TPEVENTO FROM TBEVENT WHERE LOGDOCID = DOC.LOGDOCID AND CSTAT IN (135, 136) AND TPEVENTO IN (2, 3, 4, 5)
                                        ORDER BY EVENTID DESC LIMIT 1) LASTMANIFESTATION,
                                    DOC.LASTINTERACTION
                                FROM TBLOGDOCUMENT DOC
                                JOIN TBNDDJOB JOB ON JOB.ID = DOC.JOBID
                                {0}
                                WHERE (1 = 1) {1}
                            ) AS TABLERESULT
                            ORDER BY {2}
                            LIMIT {{0}}FIRSTROW, {{0}}PAGESIZE";
            // The doubled braces in the LIMIT come out of this first Format as {0}, which the
            // second Format turns into the prefix. ORDER BY applies to the outer TABLERESULT, so
            // the sort text must name the inner select's output columns.
            sql = string.Format(sql, join, where, SortingCommandFinal(filter.ListSorting));

            if (!string.IsNullOrWhiteSpace(filter.KeyList))
            {
                // The keys are loaded after the SQL text is built but before it runs, because the
                // query joins TempKeys.
                CreateTemporaryTable();
                InsertDataTemporayTable(lines);
            }

            // This second pass replaces every {0} left in the joins, the where clause and the
            // LIMIT.
            string finalSql = string.Format(sql, dbProvider.DBParameterPrefix());
            var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, finalSql, dataBaseParameters);
            // The false argument selects the processed-documents mapping rather than the
            // corrections mapping.
            return MountResultForSqlDataSet(ds, filter, false);
        }

        /// <summary>
        /// The documents an action of the processed-documents screen works on (print, abort, reprocess...): the chosen
        /// ones, or all the filter finds; the shared query with LIMIT 1 where it uses TOP 1.
        /// </summary>
        public override List<LogDocumentForActionVO> FindAllLogDocumentForActions(long[] documentIds, bool allSearch, ProcessManagerFilterVO filter)
        {
            DataBaseParameters dataBaseParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            // The join stays empty unless a key list is given, and the {1} slot then disappears
            // from the query.
            string join = string.Empty;

            // The left join can match several KIND 6 rows for one document. DS.LOGDOCID has the
            // same value on each of them, so DISTINCT folds them into one row per document.
            string query = @"select distinct DOC.LOGDOCID, DOC.ACCESSKEY, DOC.JOBID, DOC.DOCUMENTNUMBER, DOC.DEST, DS.LOGDOCID COLDED, DOC.SERIE, DOC.LASTINTERACTION,
                                (SELECT KIND FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID ORDER BY (" + CurrentStatusRanking + @") LIMIT 1) KIND,
                                (select LOGDOCID from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND in (4, 5, 19, 29, 30, 78, 97, 101, 233) LIMIT 1) PRINTED
                            from TBLOGDOCUMENT DOC join TBNDDJOB JOB on JOB.ID = DOC.JOBID
                            left join TBLOGDOCUMENTSTATUS DS on DS.LOGDOCID = DOC.LOGDOCID and DS.KIND = 6
                            {1}
                            where (1 = 1) {0} ";

            if (!string.IsNullOrWhiteSpace(filter.KeyList))
            {
                join = CreateJoinKeyList();
                CreateTemporaryTable();
                // Here the separators are strings, but the result is the same as the char split in
                // the other searches: one entry per non-empty line.
                InsertDataTemporayTable(filter.KeyList.Split(new[] { "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries));
            }

            // With allSearch the filter's where clause is used, and documentIds is ignored.
            // Otherwise the ids are joined as numbers, so ids 5 and 9 give " and DOC.LOGDOCID in (
            // 5,9 ) ".
            string where = (allSearch) ? MountWhereClause(filter, dataBaseParameters, filter.User.JobIdList, false) : " and DOC.LOGDOCID in ( " + string.Join(",", documentIds) + " ) ";
            // This condition is appended in both branches, so it also narrows a list of chosen
            // ids.
            if (filter.Status == 94 || filter.Status == 109)
                where += " and DOC.DOCUMENTSTATUS = 2 ";

            // Here {0} takes the where clause and {1} the join; the outer Format then fills in the
            // parameter prefix.
            string cmdText = string.Format(string.Format(query, where, join), dbProvider.DBParameterPrefix());
            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmdText, dataBaseParameters);

            List<LogDocumentForActionVO> rltDocumentsFound = new List<LogDocumentForActionVO>();
            foreach (DataRow docFound in dataSet.Tables[0].Rows)
            {
                // COLDED and PRINTED become flags that are true whenever their subquery found a
                // row. KIND is cast straight to the status enum.
                rltDocumentsFound.Add(new LogDocumentForActionVO()
                {
                    DocumentId = GetLong(docFound["LOGDOCID"]),
                    DocKey = HelperXml.GetCompleteDocumentKey(docFound),
                    JobId = GetLong(docFound["JOBID"]),
                    DocNumber = Convert.ToString(docFound["DOCUMENTNUMBER"]),
                    Dest = Convert.ToString(docFound["DEST"]),
                    Cold = (docFound["COLDED"] != null && !(docFound["COLDED"] is DBNull)),
                    Kind = (LogDocumentStatusEnum)Convert.ToInt32(docFound["KIND"]),
                    Serie = Convert.ToString(docFound["SERIE"]),
                    Printed = (docFound["PRINTED"] != null && !(docFound["PRINTED"] is DBNull)),
                    LastInteraction = Convert.ToDateTime(docFound["LASTINTERACTION"])
                });
            }
            return rltDocumentsFound;
        }
        /// <summary>
        /// The condition on the current (top-ranked) status: the shared form with LIMIT 1 where it uses TOP 1, and the
        /// chosen status as a parameter.
        /// </summary>
        protected override string MountCurrentStatusWhere(ProcessManagerFilterVO filter, DataBaseParameters parameters, LogDocumentStatusEnum status, bool isCorrection, string caseWhenExpression)
        {
            // Each branch compares the top-ranked kind, ranked by the caller's caseWhenExpression,
            // with a fixed set or with the chosen status. A correction search that matches none of
            // the branches adds nothing.
            string whereClause = string.Empty;
            // Return pendency requires DOCUMENTSTATUS 1, and then either a current kind of 39 or a
            // current kind outside 0, 1, 3, 7 and 38.
            if (status == LogDocumentStatusEnum.ReturnPendency)
                whereClause += @" and DOC.DOCUMENTSTATUS = 1 and ((SELECT KIND FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID ORDER BY (" + caseWhenExpression + @") LIMIT 1) = 39
                                or ((SELECT KIND FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID ORDER BY (" + caseWhenExpression + @") LIMIT 1) not in (0, 1, 3, 7, 38)))";
            else if (!isCorrection && status == LogDocumentStatusEnum.Rejected)
                whereClause += @" and (SELECT KIND FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID ORDER BY (" + caseWhenExpression + ") LIMIT 1) in (71, 2)";
            else if (!isCorrection)
            {
                // The value comes from filter.Status, not from the status argument. It goes into
                // the shared parameter list, which must be the same list the command runs with.
                parameters.Add(dbProvider.CreateParameter("CURRENTSTATUS", filter.Status, ParameterDirection.Input, DbType.Int32));
                // The {0} is left here for the caller's final Format to turn into the prefix.
                whereClause += " and (SELECT KIND FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID ORDER BY (" + caseWhenExpression + ") LIMIT 1) = {0}CURRENTSTATUS";
            }
            return whereClause;
        }

        /// <summary>
        /// The conditions of the statuses that need their own subqueries: the shared form with LIMIT 1 where it uses
        /// TOP 1, and the chosen status as a parameter.
        /// </summary>
        protected override string MountSpecialStatusWhere(ProcessManagerFilterVO filter, DataBaseParameters parameters, LogDocumentStatusEnum status, bool isCorrection)
        {
            // Each test uses a scalar subquery. LIMIT 1 keeps it to a single value, so "is null"
            // and "is not null" simply test whether any row exists.
            string whereClause = string.Empty;
            if (status == LogDocumentStatusEnum.WithoutDestinationEvents)
                whereClause += " and (select TPEVENTO from TBEVENT where LOGDOCID = DOC.LOGDOCID AND CSTAT = 135 and TPEVENTO in (2, 3, 4, 5) LIMIT 1) is null ";
            else if (status == LogDocumentStatusEnum.WithoutEvents)
                whereClause += " and (select TPEVENTO from TBEVENT where LOGDOCID = DOC.LOGDOCID LIMIT 1) is null";
            else if (status == LogDocumentStatusEnum.NotPrinted)
                whereClause += " and (select KIND from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND in (4, 5, 19, 29, 30, 78, 97, 101, 233) LIMIT 1) is null ";
            else if (status == LogDocumentStatusEnum.ReturnPendency)
            {
                // The same CURRENTSTATUS name as in MountCurrentStatusWhere is bound here from
                // filter.Status.
                parameters.Add(dbProvider.CreateParameter("CURRENTSTATUS", filter.Status, ParameterDirection.Input, DbType.Int32));
                whereClause += " and ({0}CURRENTSTATUS in (select KIND from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID) or DOC.DOCUMENTSTATUS = 1) ";
            }
            else if (isCorrection && status == LogDocumentStatusEnum.Rejected)
                whereClause += " and (select KIND from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND in (0, 71, 2, 9, 108) LIMIT 1) is not null ";
            else if (status == LogDocumentStatusEnum.Rejected)
                whereClause += " and (select KIND from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND in (71, 2) LIMIT 1) is not null ";
            else if (status == LogDocumentStatusEnum.Rejected999)
                whereClause += " and (select KIND from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND in (2) and CSTAT = 999 LIMIT 1) is not null ";
            else if (status == LogDocumentStatusEnum.AuthorizedOutOfDate)
                whereClause += " and 150 in (select CSTAT from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND in (0) and CSTAT is not null) ";
            // A status that needs no subquery returns the empty string, and the where clause is
            // unchanged.
            return whereClause;
        }

        /// <summary>
        /// The join to the newest rejection or schema-failure status row of a correction (LIMIT where the shared query
        /// uses TOP).
        /// </summary>
        private const string CorrectionStatusJoin = " join TBLOGDOCUMENTSTATUS ds on ds.LOGDOCSTATUSID = (select LOGDOCSTATUSID " +
            "from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND IN ({0}REJECTEDKIND, {0}SCHEMAFAILKIND) order by LOGDOCSTATUSID DESC LIMIT 1) ";

        /// <summary>
        /// The corrections' where clause: the shared one, and the correction status (All adds nothing, Unprocessed is
        /// the column NULL, any other by equality).
        /// </summary>
        private string CorrectionsWhere(ProcessManagerFilterVO filter, DataBaseParameters parameters)
        {
            // The true argument makes MountWhereClause build the corrections form of the shared
            // clause.
            string where = MountWhereClause(filter, parameters, filter.User.JobIdList, true);
            // Example: with All, nothing is added; with Unprocessed, only documents whose
            // CORRECTIONSTATUS is NULL are kept; any other value must match the column exactly.
            if (filter.CorrectionStatus != (int)LogDocumentCorrectionStatusEnum.All && filter.CorrectionStatus != (int)LogDocumentCorrectionStatusEnum.Unprocessed)
            {
                parameters.Add(dbProvider.CreateParameter("CORRECTIONSTATUS", filter.CorrectionStatus, ParameterDirection.Input, DbType.Int32));
                where += " AND DOC.CORRECTIONSTATUS = {0}CORRECTIONSTATUS ";
            }
            else if (filter.CorrectionStatus == (int)LogDocumentCorrectionStatusEnum.Unprocessed)
                where += " AND DOC.CORRECTIONSTATUS IS NULL ";
            return where;
        }

        /// <summary>
        /// These values bind the REJECTEDKIND and SCHEMAFAILKIND placeholders in
        /// CorrectionStatusJoin. They must be added whenever that join is part of the SQL.
        /// </summary>
        private void AddCorrectionKinds(DataBaseParameters parameters)
        {
            parameters.Add(dbProvider.CreateParameter("REJECTEDKIND", (int)LogDocumentStatusEnum.Rejected, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter("SCHEMAFAILKIND", (int)LogDocumentStatusEnum.SchemaFail, ParameterDirection.Input, DbType.Int32));
        }

        /// <summary>
        /// Number of corrections the filter finds (the shared count with LIMIT where it uses TOP).
        /// </summary>
        public override int CountAllLogDocumentCorrections(ProcessManagerFilterVO filter)
        {
            var dataBaseParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            string where = CorrectionsWhere(filter, dataBaseParameters);
            // The count always uses CorrectionStatusJoin, so it always binds both kinds.
            AddCorrectionKinds(dataBaseParameters);

            // MountSqlCorrections builds its text by concatenation, which keeps every {0} in the
            // where clause and the join. This one Format therefore fills them all in.
            string sql = string.Format(MountSqlCorrections(where, string.Empty, CorrectionStatusJoin, true), dbProvider.DBParameterPrefix());
            object result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql, dataBaseParameters);
            return result != null ? Convert.ToInt32(result) : 0;
        }

        /// <summary>
        /// One page of the corrections the filter finds (LIMIT where the shared query uses TOP and the row number; the
        /// page taken with LIMIT, CurrentPage counting from 1), then kept to the chosen correction type.
        /// </summary>
        public override List<LogDocumentManagerVO> FindAllLogDocumentCorrections(ProcessManagerFilterVO filter)
        {
            var dataBaseParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            dataBaseParameters.Add(dbProvider.CreateParameter("FIRSTROW", (filter.CurrentPage - 1) * filter.PageSize,
                                   ParameterDirection.Input, DbType.Int32));
            dataBaseParameters.Add(dbProvider.CreateParameter("PAGESIZE", filter.PageSize,
                                   ParameterDirection.Input, DbType.Int32));
            string where = CorrectionsWhere(filter, dataBaseParameters);
            string join = string.Empty;
            // This is the same rule CurrentStatusJoin applies. The kind parameters are added only
            // when the join is used.
            if (filter.OnlyCurrentStatus && filter.Status != (int)LogDocumentStatusEnum.Colded
                && filter.Status != (int)LogDocumentStatusEnum.EntryColded)
            {
                join = CorrectionStatusJoin;
                AddCorrectionKinds(dataBaseParameters);
            }

            // The sort text becomes the outer ORDER BY of MountSqlCorrections, after the page
            // filter has been applied.
            string sql = string.Format(MountSqlCorrections(where, SortingCommandFinal(filter.ListSorting), join, false), dbProvider.DBParameterPrefix());
            var ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, dataBaseParameters);

            List<LogDocumentManagerVO> documents = MountResultForSqlDataSet(ds, filter, true);
            // The type filter runs in memory on the page already fetched, so a page can hold fewer
            // than PageSize documents. A CorrectionType outside the four cases returns the page
            // unchanged.
            switch (filter.CorrectionType)
            {
                case (int)LogDocumentCorrectionType.NFe:
                    return documents.FindAll(x => x.LogDocumentCorrectionType == LogDocumentCorrectionType.NFe);
                case (int)LogDocumentCorrectionType.Cancel:
                    return documents.FindAll(x => x.LogDocumentCorrectionType == LogDocumentCorrectionType.Cancel);
                case (int)LogDocumentCorrectionType.Nullify:
                    return documents.FindAll(x => x.LogDocumentCorrectionType == LogDocumentCorrectionType.Nullify);
                case (int)LogDocumentCorrectionType.NFeCCe:
                    return documents.FindAll(x => x.LogDocumentCorrectionType == LogDocumentCorrectionType.NFeCCe);
                default:
                    return documents;
            }
        }

        /// <summary>
        /// The corrections view of the SQL Server form, with LIMIT 1 where it uses TOP 1: one page (LIMIT FIRSTROW,
        /// PAGESIZE in lastFilter's order) or, with countQuery, the count over the same filter.
        /// </summary>
        private static string MountSqlCorrections(string where, string lastFilter, string left, bool countQuery)
        {
            // The inner select works out each document's current kind with the shared ranking, and
            // counts its nullify status rows and its KIND 2 and 111 processes. For a count, the
            // columns the outer filter never reads are left out.
            var sql = "Select DOC.LOGDOCID, DOC.SERIE, DOC.DOCUMENTNUMBER, DOC.DOCUMENTSTATUS, DOC.ACCESSKEY, DOC.JOBID, DOC.DEST, DOC.LASTREJECTION, REJECTIONKIND, DOC.EMISSIONDATE, DOC.CORRECTIONSTATUS, DOC.TOTALVALUE, DOC.TOTALVALUEDFE, DOC.XPED, DOC.DESTNAME, ERPCONTROL, DOC.CNPJEMITSTR," +
                                @" (SELECT KIND FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID ORDER BY (" + CurrentStatusRanking + @") LIMIT 1) KIND," +
                                @" (SELECT COUNT(LOGDOCSTATUSID) FROM TBLOGDOCUMENTSTATUS LS INNER JOIN TBPROCESS P ON LS.PROCESSID = P.PROCESSID WHERE LS.LOGDOCID = DOC.LOGDOCID AND P.KIND = 6) as HAVENULLIFY," +
                                @" (SELECT COUNT(PROCESSID) FROM TBPROCESS P WHERE P.LOGDOCID = DOC.LOGDOCID AND P.KIND = 2) as HAVENFESEND," +
                                @" (SELECT COUNT(PROCESSID) FROM TBPROCESS P WHERE P.LOGDOCID = DOC.LOGDOCID AND P.KIND = 111) AS HAVENFECCE," +
                                " " + (countQuery ? String.Empty : "(select LOGDOCID from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND = 6 LIMIT 1) COLDED,") +
                                @" (select CSTAT from TBEVENT where TPEVENTO = 1 AND LOGDOCID = DOC.LOGDOCID ORDER BY EVENTID DESC LIMIT 1) LASTEVENTSTATUS," +
                                @" (select CSTAT from TBEVENT where TPEVENTO = 0  AND LOGDOCID = DOC.LOGDOCID ORDER BY EVENTID DESC LIMIT 1) LASTEVENTSTATUSCCE," +
                                " " + (countQuery ? String.Empty : "(select LOGDOCID from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND in (4, 5, 19, 29, 30, 78, 97, 101, 233) LIMIT 1) PRINTED,") +
                                " " + (countQuery ? String.Empty : "(select KIND from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID ORDER BY (case " +
                                    "when KIND = 27 then 1 when KIND = 31 then 2 when KIND = 28 then 3 when KIND = 24 then 4 " +
                                    "when KIND = 94 then 5 when KIND = 96 then 6 when KIND = 95 then 7 when KIND = 98 then 8 " +
                                    "else 100 end) LIMIT 1) DPECEPEC,") +
                                " " + (countQuery ? String.Empty : "(select TPEVENTO from TBEVENT where LOGDOCID = DOC.LOGDOCID AND CSTAT in (135,136) and TPEVENTO in (2, 3, 4, 5) ORDER BY EVENTID DESC LIMIT 1) LASTMANIFESTATION,") +
                                @" DOC.LASTINTERACTION" +
                               @" FROM TBLOGDOCUMENT DOC JOIN TBNDDJOB JOB on JOB.ID = DOC.JOBID " + left +
                               " WHERE (1 = 1) " + where;
            // This fragment is spliced into the outer condition as one of the alternatives.
            var sqlcounttQuery = "SELECT KIND FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID ORDER BY (" + CurrentStatusRanking + ") LIMIT 1) in (0, 71, 2, 9, 108)";

            // The inner select becomes the derived table DOC. The outer WHERE tests its computed
            // columns: KIND, the HAVE counts and the last event statuses.
            var filter = "(" + sql + ") DOC" +
                        " WHERE KIND IN (2, 71, 108, 9) AND (" + sqlcounttQuery +
                       @" OR (HAVENULLIFY > 0 AND KIND <> 0)" +
                       @" OR (HAVENFECCE > 0 AND KIND <> 0 AND LASTEVENTSTATUSCCE NOT IN (135, 136) AND LASTEVENTSTATUS NOT IN (135,136))" +
                       @" OR (KIND = 2 AND LASTEVENTSTATUS <> 0 AND HAVENFESEND <> 1 )" +
                       @" OR (KIND = 0 AND LASTEVENTSTATUS <> 0)" +
                       @" OR (KIND = 0 AND LASTEVENTSTATUSCCE Not in (135,136))";

            // Both forms share the same filtered derived table. Only the page form sorts and
            // applies the LIMIT placeholders.
            return countQuery ?
                "SELECT COUNT(*) FROM " + filter
                :
                "SELECT * FROM " + filter + " ORDER BY " + lastFilter + " LIMIT {0}FIRSTROW, {0}PAGESIZE";
        }

        /// <summary>
        /// Related-document ids from the TBRELATEDDOCUMENT_SEQ sequence, as on Oracle and Informix.
        /// </summary>
        public override long GetNewRelatedDocumentID()
        {
            // Each call takes the sequence's next value.
            return GetLong(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, "SELECT NEXTVAL(TBRELATEDDOCUMENT_SEQ)"));
        }

        /// <summary>
        /// Deletes the document's status rows of the kind dated before now (the SQL Server and Oracle form).
        /// </summary>
        public override void RemoveAllLogStatusByLogDocId(long logDocId, LogDocumentStatusEnum kind)
        {
            // DATESEARCH is the time of the call, so status rows of that kind dated at or after
            // that moment are kept.
            string cmdText = string.Format("DELETE FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = {0}LOGDOCID AND KIND = {0}KIND AND DATESTATUS < {0}DATESEARCH", dbProvider.DBParameterPrefix());

            DataBaseParameters dbParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            dbParameters.Add("LOGDOCID", logDocId);
            // GetHashCode on the status enum gives its numeric value, the form stored in KIND.
            dbParameters.Add("KIND", kind.GetHashCode());
            dbParameters.Add("DATESEARCH", DateTime.Now);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, cmdText, dbParameters, false);
        }

        /// <summary>
        /// The extra document of the newest log document with this number, issuer and job: the lowest process data
        /// row whose EXTRADOC is longer than one character (the shared query with LIMIT 1 where it uses TOP 1,
        /// CHAR_LENGTH for LEN).
        /// </summary>
        public override string FindExtraDocByDocumentNumberCutAndJobID(DocNumberFields docNumberCutParams, long jobId)
        {
            // With no number fields there is nothing to match, so the method returns null without
            // a query.
            if (docNumberCutParams == null) return null;

            // The inner subquery picks the document most recently touched (by LASTINTERACTION)
            // among those with this number, issuer and job. CHAR_LENGTH > 1 skips extra documents
            // that are empty or one character long, and NULL ones, since comparing NULL is never
            // true.
            string sql = string.Format(@"SELECT DT.EXTRADOC FROM TBPROCESSDATA DT INNER JOIN TBPROCESS PR ON DT.PROCESSDATAID = PR.PROCESSDATAID
                WHERE PR.LOGDOCID = (SELECT TL.LOGDOCID FROM TBLOGDOCUMENT TL WHERE TL.MODEL = {0}MODEL AND TL.SERIE = {0}SERIE AND TL.DOCUMENTNUMBER = {0}DOCUMENTNUMBER
                    AND TL.CNPJEMITBASE = {0}CNPJEMITBASE AND TL.CNPJEMITORDEM = {0}CNPJEMITORDEM AND TL.CNPJEMITDV = {0}CNPJEMITDV AND TL.JOBID = {0}JOBID
                    ORDER BY TL.LASTINTERACTION DESC LIMIT 1)
                AND CHAR_LENGTH(DT.EXTRADOC) > 1 ORDER BY DT.PROCESSDATAID ASC LIMIT 1", dbProvider.DBParameterPrefix());

            DataBaseParameters param = new DataBaseParameters(DatabaseContext.Instance.Provider);
            // Convert.ToInt16 and Convert.ToInt64 throw when the fields do not hold numbers that
            // fit.
            param.Add("MODEL", Convert.ToInt16(docNumberCutParams.Model));
            param.Add("SERIE", Convert.ToInt16(docNumberCutParams.Serie));
            param.Add("DOCUMENTNUMBER", Convert.ToInt64(docNumberCutParams.DocumentNumber));
            // Issuer parts that are missing are sent as DBNull. An "=" test against NULL is never
            // true, so such a call finds nothing and returns null.
            param.Add("CNPJEMITBASE", docNumberCutParams.CnpjBase ?? (object)DBNull.Value);
            param.Add("CNPJEMITORDEM", docNumberCutParams.CnpjOrdem ?? (object)DBNull.Value);
            param.Add("CNPJEMITDV", docNumberCutParams.CnpjDv == null ? (object)DBNull.Value : Convert.ToInt32(docNumberCutParams.CnpjDv.Value));
            param.Add("JOBID", jobId);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, param);
            // No table or no row gives null, as does a NULL value in the first column.
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) return null;
            object res = ds.Tables[0].Rows[0][0];
            return res == DBNull.Value ? null : Convert.ToString(res);
        }

        /// <summary>
        /// The pasted access keys in a session TEMPORARY table TempKeys (the name the shared joins use), made anew
        /// for each search, one row per key line with its values as parameters. The key is cut at the positions
        /// the shared form uses.
        /// </summary>
        public override void InsertDataTemporayTable(string[] lines)
        {
            // The DAO's own connection and transaction are passed on. A TEMPORARY table exists
            // only in the session that made it, and the search query runs on that same session.
            InsertMySqlTempKeys(dbConnection, dbTransaction, lines);
        }

        /// <summary>
        /// Shared with the EntryDocument form: drops and creates TempKeys on the DAO's connection and fills it.
        /// </summary>
        internal static void InsertMySqlTempKeys(IDbConnection connection, IDbTransaction transaction, string[] lines)
        {
            // Dropping first means keys from an earlier search on the same session do not stay in
            // the table.
            DataBaseHelper.ExecuteNonQuery(connection, transaction, CommandType.Text, "DROP TEMPORARY TABLE IF EXISTS TempKeys", false);
            DataBaseHelper.ExecuteNonQuery(connection, transaction, CommandType.Text,
                "CREATE TEMPORARY TABLE TempKeys (DOCUMENTNUMBER INT, SERIE SMALLINT, EMISSIONTYPE SMALLINT, MODEL SMALLINT, CNPJEMITBASE BIGINT, CNPJEMITORDEM INT, CNPJEMITDV SMALLINT)", false);
            // With no lines the table is left empty, since an INSERT with an empty VALUES list
            // would not run.
            if (lines.Length == 0)
                return;

            IProvider provider = DatabaseContext.Instance.Provider;
            string prefix = provider.DBParameterPrefix();
            var values = new List<string>();
            var parameters = new DataBaseParameters(provider);
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];
                // Characters 6 to 19 of the line are the issuer text.
                CNPJCPFAlfanumerico cnpj = HelperXml.GetParamsCNPJAlfa(line.Substring(6, 14));
                values.Add(string.Format("({0}N{1}, {0}S{1}, {0}E{1}, {0}M{1}, {0}B{1}, {0}O{1}, {0}D{1})", prefix, i));
                // The number comes from characters 25 to 33, the series from 22 to 24, the
                // emission type from 34 and the model from 20 to 21. A line shorter than 35
                // characters makes Substring throw, and non-digit text makes Convert throw.
                parameters.Add("N" + i, Convert.ToInt64(line.Substring(25, 9)));
                parameters.Add("S" + i, Convert.ToInt32(line.Substring(22, 3)));
                parameters.Add("E" + i, Convert.ToInt32(line.Substring(34, 1)));
                parameters.Add("M" + i, Convert.ToInt32(line.Substring(20, 2)));
                // Issuer parts that GetParamsCNPJAlfa cannot give are stored as DBNull.
                parameters.Add("B" + i, cnpj?.CnpjBase != null ? cnpj.CnpjBase.Value : (object)DBNull.Value);
                parameters.Add("O" + i, cnpj?.CnpjOrdem != null ? cnpj.CnpjOrdem.Value : (object)DBNull.Value);
                parameters.Add("D" + i, cnpj?.CnpjDv != null ? Convert.ToInt32(cnpj.CnpjDv.Value) : (object)DBNull.Value);
            }
            // The statement runs with the same connection and transaction used to create the
            // table.
            DataBaseHelper.ExecuteNonQuery(connection, transaction, CommandType.Text,
                "INSERT INTO TempKeys (DOCUMENTNUMBER, SERIE, EMISSIONTYPE, MODEL, CNPJEMITBASE, CNPJEMITORDEM, CNPJEMITDV) VALUES " + string.Join(", ", values), parameters, false);
        }

        /// <summary>
        /// The ids of the documents the processed-documents filter finds (the shared query with LIMIT where it uses
        /// TOP(1) for the current-status join).
        /// </summary>
        public new long[] FindOnlyLogDocIds(ProcessManagerFilterVO filter)
        {
            // The where clause and the current-status join are the same ones
            // FindAllLogDocumentManager uses. This query has no TempKeys step of its own.
            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            string whereClause = MountWhereClause(filter, parameters, filter.User.JobIdList, false);
            // The join text holds no braces, so one Format pass is enough to fill in the prefix
            // placeholders of the where clause.
            string sql = string.Format("SELECT DOC.LOGDOCID FROM TBLOGDOCUMENT DOC JOIN TBNDDJOB JOB on JOB.ID = DOC.JOBID " + CurrentStatusJoin(filter) + " where (1 = 1) " + whereClause,
                dbProvider.DBParameterPrefix());
            DataSet data = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            var result = new List<long>();
            foreach (DataRow row in data.Tables[0].Rows)
                result.Add(GetLong(row["LOGDOCID"]));
            return result.ToArray();
        }

        /// <summary>
        /// Inserts the message unless the document's process already has one with its code (INSERT ... SELECT
        /// where the shared form uses T-SQL IF NOT EXISTS).
        /// </summary>
        public new void InsertLogMessageIfNotExists(LogDocumentMessageVO message)
        {
            // The guard and the insert run as a single statement, with DUAL as a one-row source.
            // Only one message per document, process and code is added.
            string sql = string.Format(@"INSERT INTO TBLOGDOCMESSAGE (LOGDOCID, PROCESSID, MSGDATE, MSGCODE, MSGSTATUSID, KIND, MSGDESCRIPTION, MSGTYPE)
                SELECT {0}LOGDOCID, {0}PROCESSID, {0}MSGDATE, {0}MSGCODE, {0}MSGSTATUSID, {0}KIND, {0}MSGDESCRIPTION, {0}MSGTYPE FROM DUAL
                WHERE NOT EXISTS (SELECT 1 FROM TBLOGDOCMESSAGE WHERE LOGDOCID = {0}LOGDOCID AND PROCESSID = {0}PROCESSID AND MSGCODE = {0}MSGCODE)", dbProvider.DBParameterPrefix());
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, MessageParameters(message), false);
        }

        /// <summary>
        /// Inserts the message when the code of the process's last message (highest MSGID) differs from its own,
        /// or when the process has no message yet.
        /// </summary>
        public new void InsertLogMessageIfNotEqualsLast(LogDocumentMessageVO message)
        {
            // The <=> operator is equal-to that treats NULL as a value. With no earlier message
            // the subquery is NULL, NULL <=> code is false for a non-null code, and NOT makes the
            // insert run. A plain "=" would give NULL there and block the insert. If the code
            // itself is null and there is no earlier message, NULL <=> NULL is true, and nothing
            // is inserted.
            string sql = string.Format(@"INSERT INTO TBLOGDOCMESSAGE (LOGDOCID, PROCESSID, MSGDATE, MSGCODE, MSGSTATUSID, KIND, MSGDESCRIPTION, MSGTYPE)
                SELECT {0}LOGDOCID, {0}PROCESSID, {0}MSGDATE, {0}MSGCODE, {0}MSGSTATUSID, {0}KIND, {0}MSGDESCRIPTION, {0}MSGTYPE FROM DUAL
                WHERE NOT ((SELECT MSGCODE FROM TBLOGDOCMESSAGE WHERE LOGDOCID = {0}LOGDOCID AND PROCESSID = {0}PROCESSID ORDER BY MSGID DESC LIMIT 1) <=> {0}MSGCODE)", dbProvider.DBParameterPrefix());
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, MessageParameters(message), false);
        }

        /// <summary>
        /// Inserts the status when the kind of the process's last status (highest LOGDOCSTATUSID) differs from its
        /// own, or when the process has no status yet.
        /// </summary>
        public new void InsertLogStatusIfNotEqualsLast(LogDocumentStatusVO status)
        {
            // The same <=> guard is applied to the kind of the newest status row. For example, if
            // the last kind was 2, a new status with kind 2 is skipped and one with kind 3 is
            // inserted.
            string sql = string.Format(@"INSERT INTO TBLOGDOCUMENTSTATUS (LOGDOCID, PROCESSID, KIND, DATESTATUS, CSTAT)
                SELECT {0}LOGDOCID, {0}PROCESSID, {0}KIND, {0}DATESTATUS, {0}CSTAT FROM DUAL
                WHERE NOT ((SELECT KIND FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = {0}LOGDOCID AND PROCESSID = {0}PROCESSID ORDER BY LOGDOCSTATUSID DESC LIMIT 1) <=> {0}KIND)", dbProvider.DBParameterPrefix());
            // Kind is written as its numeric enum value through GetHashCode. CStat is passed
            // exactly as the object holds it.
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider)
            {
                { "LOGDOCID", status.DocumentId },
                { "PROCESSID", status.ProcessId },
                { "KIND", status.Kind.GetHashCode() },
                { "DATESTATUS", status.StatusDate },
                { "CSTAT", status.CStat }
            };
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Both message inserts get their parameters from here, a new list for each call. The
        /// status and kind enums become their numeric values, and MessageType is cast to int.
        /// </summary>
        private static DataBaseParameters MessageParameters(LogDocumentMessageVO message)
        {
            return new DataBaseParameters(DatabaseContext.Instance.Provider)
            {
                { "LOGDOCID", message.DocumentId },
                { "PROCESSID", message.ProcessId },
                { "MSGDATE", message.MessageDate },
                { "MSGCODE", message.MessageCode },
                { "MSGSTATUSID", message.Status.GetHashCode() },
                { "KIND", message.Kind.GetHashCode() },
                { "MSGDESCRIPTION", message.MessageDesc },
                { "MSGTYPE", (int)message.MessageType }
            };
        }
    }
}

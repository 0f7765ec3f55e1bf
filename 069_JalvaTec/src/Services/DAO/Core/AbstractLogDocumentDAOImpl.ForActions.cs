/*
 * Finds log documents together with the status data needed to decide what actions apply to them.
 * One SQL statement is built from a template with three slots: the row filter, provider-specific
 * subqueries for the dominant status kind and the printed flag, and an optional join to a
 * temporary key table. When the filter carries a key list, that table is created and filled before
 * the query runs. Each result row becomes a LogDocumentForActionVO.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Provider;
using JalvaTec.Services.Util;
using System;
using System.Collections.Generic;
using System.Data;

namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractLogDocumentDAOImpl : AbstractDAOImpl, ILogDocumentDAO, IDatabaseDAO
    {
        #region FindAllLogDocumentForActions

        /// <summary>
        /// When allSearch is true the rows are picked by the filter and documentIds is ignored;
        /// otherwise only the listed ids are returned and the filter still applies its Status check
        /// and key list.
        /// </summary>
        public virtual List<LogDocumentForActionVO> FindAllLogDocumentForActions(long[] documentIds, bool allSearch, ProcessManagerFilterVO filter)
        {
            // Collects any parameters that MountWhereClause adds, so they match the placeholders
            // it writes into the where text.
            DataBaseParameters dataBaseParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            // Stays empty unless a key list is given, so the {2} slot adds nothing and no
            // temporary table is used.
            string join = string.Empty;
            string[] keyList = Array.Empty<string>();

            // Slot {0} takes the where text, {1} the KIND and PRINTED subqueries, and {2} the key
            // join. DISTINCT collapses rows that the status join or the key join could repeat for
            // one document.
            string query = @"select distinct DOC.LOGDOCID, DOC.ACCESSKEY, DOC.JOBID, DOC.DOCUMENTNUMBER, DOC.DEST, DS.LOGDOCID COLDED, DOC.SERIE, DOC.LASTINTERACTION {1}
                            from TBLOGDOCUMENT DOC join TBNDDJOB JOB on JOB.ID = DOC.JOBID
                            left join TBLOGDOCUMENTSTATUS DS on DS.LOGDOCID = DOC.LOGDOCID and DS.KIND = 6
                            {2}
                            where (1 = 1) {0} ";

            // Whitespace-only key lists count as absent.
            if (!string.IsNullOrWhiteSpace(filter.KeyList))
            {
                // Each line is one key, and blank lines are dropped; "A\r\nB\n" gives ["A", "B"].
                keyList = filter.KeyList.Split(new[] { "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);

                // The join text is built first and the table is created and filled next, so the
                // join has rows to match once the main query runs.
                join = CreateJoinKeyList();

                CreateTemporaryTable();

                InsertDataTemporayTable(keyList);
            }

            // Holds the {1} slot: a KIND column chosen by rank and a PRINTED column.
            string sts = string.Empty;

            // Both branches rank every status row of the document with the same CASE and keep the
            // lowest rank. Oracle uses FIRST_VALUE with DISTINCT and takes any row via rownum = 1.
            // The other branch uses TOP 1 with ORDER BY. For example, a document with statuses 7
            // and 36 ranks them 7 and 10, so KIND is 7. Some ranks also depend on
            // DOC.DOCUMENTSTATUS, so the same kind can rank differently on different documents.
            if (DatabaseContext.Instance.Provider is ConnectorOracleProvider)
                sts = ", (SELECT DISTINCT First_Value(KIND) OVER (ORDER BY (  (case " +
                                        " when KIND = 1 then 1 " +
                                        " when KIND = 62 then 2 " +
                                        " when KIND = 99 then 3 " +
                                        " when KIND = 100 then 4 " +
                                        " when KIND = 33 then 5 " +
                                        " when KIND = 32 then 6 " +
                                        " when KIND = 7 then 7 " +
                                        " when KIND = 0 then 8 " +
                                        " when KIND = 3 then 9 " +
                                        " when KIND = 36 then 10 " +
                                        " when KIND = 39 and DOC.DOCUMENTSTATUS = 1 then 11 " +
                                        " when KIND <> 0 and KIND <> 1 and KIND <> 3 and KIND <> 7 and kind <> 38 and kind <> 40 and DOC.DOCUMENTSTATUS = 1 then 12 " +
                                        " when KIND = 96 then 13 " +
                                        " when KIND = 31 then 14 " +
                                        " when KIND = 37 then 15 " +
                                        " when KIND = 89 then 16 " +
                                        " when KIND = 88 then 17 " +
                                        " when (KIND = 19 or KIND = 29 or KIND = 30 or KIND = 97 or KIND = 233 or KIND = 41) then 101 " +
                                        " when (KIND = 24 or KIND = 98 or kind = 68) and 0 = 0 then 101 " +
                                        " when (KIND = 108) and DOC.DOCUMENTSTATUS = 0 then 18 when KIND = 38 and DOC.DOCUMENTSTATUS = 0 then 19 " +
                                        " when KIND <> 0 and KIND <> 1 and KIND <> 3 and KIND <> 7 and kind <> 39 and DOC.DOCUMENTSTATUS = 0 then 20 " +
                                        " when KIND = 27 or KIND = 108 then 21 " +
                                        " when KIND = 138 then 22 " +
                                        " when KIND = 2 then 23 " +
                                        " when KIND = 26 then 24 " +
                                        " when KIND = 9 then 25" +
                                        " when KIND = 40 then 26 " +
                                        " when KIND = 23 then 27 " +
                                        " when KIND = 8 then 28 " +
                                        " when KIND = 74 then 29 " +
                                        " when KIND = 71 then 99 " +
                                        " else 100 end) " +
                                            " )) FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID) KIND," +
                                            "\r\n                                (select LOGDOCID from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND in (4, 5, 19, 29, 30, 78, 97, 101, 233) and rownum = 1) PRINTED ";
            else
                sts = ", (SELECT TOP 1 KIND FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID ORDER BY (  (case " +
                                        " when KIND = 1 then 1 " +
                                        " when KIND = 62 then 2 " +
                                        " when KIND = 99 then 3 " +
                                        " when KIND = 100 then 4 " +
                                        " when KIND = 33 then 5 " +
                                        " when KIND = 32 then 6 " +
                                        " when KIND = 7 then 7 " +
                                        " when KIND = 0 then 8 " +
                                        " when KIND = 3 then 9 " +
                                        " when KIND = 36 then 10 " +
                                        " when KIND = 39 and DOC.DOCUMENTSTATUS = 1 then 11 " +
                                        " when KIND <> 0 and KIND <> 1 and KIND <> 3 and KIND <> 7 and kind <> 38 and kind <> 40 and DOC.DOCUMENTSTATUS = 1 then 12 " +
                                        " when KIND = 96 then 13 " +
                                        " when KIND = 31 then 14 " +
                                        " when KIND = 37 then 15 " +
                                        " when KIND = 89 then 16 " +
                                        " when KIND = 88 then 17 " +
                                        " when (KIND = 19 or KIND = 29 or KIND = 30 or KIND = 97 or KIND = 233 or KIND = 41) then 101 " +
                                        " when (KIND = 24 or KIND = 98 or kind = 68) and 0 = 0 then 101 " +
                                        " when (KIND = 108) and DOC.DOCUMENTSTATUS = 0 then 18 when KIND = 38 and DOC.DOCUMENTSTATUS = 0 then 19 " +
                                        " when KIND <> 0 and KIND <> 1 and KIND <> 3 and KIND <> 7 and kind <> 39 and DOC.DOCUMENTSTATUS = 0 then 20 " +
                                        " when KIND = 27 or KIND = 108 then 21 " +
                                        " when KIND = 138 then 22 " +
                                        " when KIND = 2 then 23 " +
                                        " when KIND = 26 then 24 " +
                                        " when KIND = 9 then 25" +
                                        " when KIND = 40 then 26 " +
                                        " when KIND = 23 then 27 " +
                                        " when KIND = 8 then 28 " +
                                        " when KIND = 74 then 29 " +
                                        " when KIND = 71 then 99 " +
                                        " else 100 end) " +
                                            " )) KIND," +
                                                "\r\n                                    (select top 1 LOGDOCID from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND in (4, 5, 19, 29, 30, 78, 97, 101, 233)) PRINTED ";

            // In the id branch the ids are joined into an IN list, so {1, 2} becomes " and
            // DOC.LOGDOCID in ( 1,2 ) ".
            string where = (allSearch) ? MountWhereClause(filter, dataBaseParameters, filter.User.JobIdList, false) : " and DOC.LOGDOCID in ( " + string.Join(",", documentIds) + " ) ";

            // For these two status filters, only documents whose DOCUMENTSTATUS is 2 are kept.
            // This is added on top of either branch.
            if (filter.Status == 94 || filter.Status == 109)
                where += " and DOC.DOCUMENTSTATUS = 2 ";

            // This first pass uses up the template's own {0}..{2} placeholders.
            query = string.Format(query, where, sts, join);

            // This second pass replaces any {0} still left in the composed text with the
            // provider's parameter prefix.
            string cmdText = string.Format(query, dbProvider.DBParameterPrefix());
            // The command runs on the DAO's current connection and transaction, so it sees the
            // temporary table filled above.
            System.Data.DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, cmdText, dataBaseParameters);

            // If the query matches no rows, an empty list is returned.
            List<LogDocumentForActionVO> rltDocumentsFound = new List<LogDocumentForActionVO>();

            // Only the first table of the result set is read.
            foreach (DataRow docFound in dataSet.Tables[0].Rows)
            {
                // COLDED comes from the left join on status kind 6, so Cold is true only when such
                // a status row exists. Printed is true when any status row with one of the listed
                // kinds exists. Kind is the lowest-ranked status picked by the subquery, cast to
                // LogDocumentStatusEnum.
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
            // Rows keep the order the database returned, because the query has no ORDER BY.
            return rltDocumentsFound;
        }
        #endregion
    }
}

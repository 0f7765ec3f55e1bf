/*
 * Serves the received-documents screen on MariaDB. The filter's WHERE text comes from
 * MountWhereClause, which rewrites the base filter's TOP 1 subqueries as LIMIT 1. When the user
 * has pasted access keys, a session TEMPORARY table is filled through the LogDocument DAO's
 * helper, and the condition from AddFilterTempKeys is appended to read it.
 * FindAllLogDocumentForActions returns the documents an action needs. FindAllEntryDocumentManager
 * returns one sorted, permission-filtered page for the grid, mapped by the base.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.EntryDocuments;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Util;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the EntryDocument DAO: the shared SQL of AbstractEntryDocumentDAOImpl runs as it stands,
    /// but for the queries written with TOP, here with LIMIT, and the pasted key list, in a session TEMPORARY table.
    /// The interface is implemented again so IEntryDocumentDAO callers reach the forms of the base's non-virtual
    /// grid and count written here with new.
    /// </summary>
    public class MySqlEntryDocumentDAOImpl : AbstractEntryDocumentDAOImpl, IEntryDocumentDAO
    {
        /// <summary>
        /// The received documents an action of the entry screen works on (manifestations, download, visualize...): the
        /// chosen ones, or all the filter finds; the shared query with LIMIT 1 where it uses TOP 1.
        /// </summary>
        public override List<LogDocumentForActionVO> FindAllLogDocumentForActions(long[] documentIds, bool allSearch, EntryDocumentFilterVO filterData)
        {
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            // With allSearch the filter decides the set; otherwise the chosen ids are written into
            // the text. Ids 5 and 9 give " and DOC.LOGDOCID in ( 5,9 ) ", and an empty array gives
            // an IN list with nothing in it.
            string whereClause = allSearch ? MountWhereClause(filterData, parameters) : string.Format(" and DOC.LOGDOCID in ( {0} ) ", string.Join(",", documentIds));
            // The status join can match two rows per document, one for each kind, and DISTINCT
            // folds them into one because every selected column repeats. KIND is the single status
            // that the ordering subquery puts first.
            string selectCommand = @"select DISTINCT DOC.LOGDOCID, DOC.ACCESSKEY, DOC.JOBID, DOC.DOCUMENTNUMBER, DS.LOGDOCID COLDED, EDOC.CNPJDESTSTR,
                                (SELECT KIND FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID ORDER BY (" + _subQueryActualStatus + @") LIMIT 1) KIND, EDOC.CNPJTOMASTR
                            FROM TBLOGDOCUMENT DOC
                                LEFT JOIN TBENTRYDOCUMENT EDOC on EDOC.LOGDOCID = DOC.LOGDOCID
                                LEFT JOIN TBLOGDOCUMENTSTATUS DS on DS.LOGDOCID = DOC.LOGDOCID and ( DS.KIND = 6 or DS.KIND = 52 )
                                LEFT JOIN TBNDDJOB JOB on JOB.ID = DOC.JOBID
                            where (1 = 1) and HIDDEN = 0 {0} ";

            if (!string.IsNullOrWhiteSpace(filterData.KeyList))
            {
                // The table, rows and indexes come in this order because the rows need the table,
                // and the key filter appended afterwards reads it.
                CreateTemporaryTable();
                // Pasted lines are split on CR and LF with empty entries dropped, so "A\r\nB\r\n"
                // yields the two keys A and B.
                InsertDataTemporayTable(filterData.KeyList.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
                CreateTemporaryTableIndexes();
                whereClause = whereClause + AddFilterTempKeys();
            }

            // There are two passes of string.Format. The first puts the where text into the query,
            // and the second turns every {0} now present, including those of the filter, into the
            // parameter prefix. Any braces in the filter text must therefore be only those
            // markers.
            string sqlSelect = string.Format(string.Format(selectCommand, whereClause), dbProvider.DBParameterPrefix());
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlSelect, parameters);
            List<LogDocumentForActionVO> list = new List<LogDocumentForActionVO>();
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                list.Add(new LogDocumentForActionVO()
                {
                    DocumentId = GetLong(dr["LOGDOCID"]),
                    DocKey = HelperXml.GetCompleteDocumentKey(dr),
                    JobId = GetLong(dr["JOBID"]),
                    DocNumber = Convert.ToString(dr["DOCUMENTNUMBER"]),
                    Cold = dr["COLDED"] != null && !(dr["COLDED"] is DBNull),
                    Kind = (LogDocumentStatusEnum)Convert.ToInt32(dr["KIND"]),
                    CNPJDest = Convert.ToString(dr["CNPJDESTSTR"]),
                    CNPJToma = Convert.ToString(dr["CNPJTOMASTR"]),
                });
            }

            return list;
        }

        /// <summary>
        /// The pasted access keys in the session TEMPORARY table TempKeys, as the LogDocument form fills it.
        /// </summary>
        public override void InsertDataTemporayTable(string[] lines)
        {
            // The helper runs on this DAO's connection and transaction. A TEMPORARY table is
            // visible only to the session that filled it, so the query that reads it must run on
            // that same connection.
            MySqlLogDocumentDAOImpl.InsertMySqlTempKeys(dbConnection, dbTransaction, lines);
        }

        /// <summary>
        /// The shared filter of the entry screen, its TOP 1 status subqueries in their LIMIT 1 form.
        /// </summary>
        protected override string MountWhereClause(EntryDocumentFilterVO filter, DataBaseParameters parameters)
        {
            return MySqlSqlForms.LimitForTop(base.MountWhereClause(filter, parameters));
        }

        /// <summary>
        /// One page of the received documents the filter finds for the user's permissions (CurrentPage counts from 1):
        /// the SQL Server grid with LIMIT 1 where it uses TOP 1, and the page taken with LIMIT where it numbers rows
        /// with ROW_NUMBER.
        /// </summary>
        public new List<EntryDocumentManagerVO> FindAllEntryDocumentManager(EntryDocumentFilterVO filter)
        {
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            // This is the page offset: CurrentPage 2 with PageSize 50 gives 50, so the final LIMIT
            // 50, 50 returns rows 51 to 100.
            parameters.Add(dbProvider.CreateParameter("FIRSTROW", (filter.CurrentPage - 1) * filter.PageSize, ParameterDirection.Input, DbType.Int32));
            parameters.Add(dbProvider.CreateParameter("PAGESIZE", filter.PageSize, ParameterDirection.Input, DbType.Int32));

            List<int> userPermissions = filter.User.GroupIdList;
            // A positive user id joins the group ids, so a job counts if a permission row that is
            // not denied exists for the user or for any of the groups.
            if (filter.User.Id > 0)
                userPermissions.Add(filter.User.Id);

            // The total-value condition is appended to the filter's where text, and both write
            // their values into the same parameter set.
            string whereClause = AddTotalValueWhereClause(MountWhereClause(filter, parameters), filter, parameters);
            if (!string.IsNullOrWhiteSpace(filter.KeyList))
            {
                InsertDataTemporayTable(filter.KeyList.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
                whereClause = whereClause + AddFilterTempKeys();
            }

            LogDocumentStatusEnum status = (LogDocumentStatusEnum)filter.Status;
            string left = string.Empty;
            // With OnlyCurrentStatus and a concrete status, the inner join to the document's
            // newest status row of that kind keeps only documents that have such a row. All and
            // ReturnPendency skip the join.
            if (filter.OnlyCurrentStatus && status != LogDocumentStatusEnum.All && status != LogDocumentStatusEnum.ReturnPendency)
                left = " join TBLOGDOCUMENTSTATUS ds on ds.LOGDOCSTATUSID = (select LOGDOCSTATUSID from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND = " + filter.Status.ToString() + " ORDER BY LOGDOCSTATUSID DESC LIMIT 1) ";

            // These are the numeric values of the listed events; LASTMANIFESTATION takes the
            // newest event of these types whose CSTAT is 135 or 136.
            string eventsNumbers = string.Join(", ", new[] { EventEnum.NFeGenericCancellationEvent, EventEnum.NFeOperationUnknown, EventEnum.NFeOperationConfirm,
                EventEnum.NFeOperationNotConfirmed, EventEnum.NFeOperationKnowledge, EventEnum.EntryRequestEvent, EventEnum.ReceiptOrReturnOfEmissionEvent }.Select(x => x.GetHashCode()));
            // The sort applies to the outer TABLERESULT, after DISTINCT, so it uses the result's
            // column names, and LIMIT then takes the page from the sorted rows.
            string finalSort = SortingCommandFinal(filter.ListSorting);

            string sqlSelect = @"SELECT * FROM (
                    SELECT DISTINCT
                        DOC.LOGDOCID, DOC.CNPJEMITSTR, DOC.SERIE, DOC.DOCUMENTNUMBER, DOC.DOCUMENTDATE, DOC.EMISSIONDATE,DOC.ACCESSKEY, DOC.XPED, DOC.DESTNAME, DOC.LASTINTERACTION, DOC.LASTREJECTION, DOC.REJECTIONKIND,
                        EDOC.CNPJDESTSTR, EDOC.CORPORATENAME, EDOC.TOTALVALUE, EDOC.TOTALVALUEDFE, DOC.JOBID,
                        (SELECT KIND FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = DOC.LOGDOCID ORDER BY (" + _subQueryActualStatus + @") LIMIT 1) KIND,
                        (select CSTAT from TBEVENT where LOGDOCID = DOC.LOGDOCID AND TPEVENTO NOT IN(30,31,32,33,36,37,38,39) ORDER BY EVENTID DESC LIMIT 1) LASTEVENTSTATUS,
                        (select CSTAT from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID AND KIND = 148 ORDER BY DATESTATUS DESC LIMIT 1) LASTINTEGRATIONSTATUS,
                        (select DATESTATUS from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID AND KIND = 148 ORDER BY DATESTATUS DESC LIMIT 1) DHINTEGRATION,
                        (select LOGDOCID from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and ( KIND = 6 or KIND = 52 ) LIMIT 1) COLDED,
                        (select TPEVENTO from TBEVENT where LOGDOCID = DOC.LOGDOCID AND CSTAT in (135,136) and TPEVENTO in ( " + eventsNumbers + @") ORDER BY EVENTID DESC LIMIT 1) LASTMANIFESTATION,
                        (select LOGDOCID from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND = 42 LIMIT 1) AUTHORIZED,
                        (select LOGDOCID from TBLOGDOCUMENTSTATUS where LOGDOCID = DOC.LOGDOCID and KIND = 43 LIMIT 1) CANCELLED,
                        (select ENTRYTYPE from TBENTRYDOCUMENT where LOGDOCID = DOC.LOGDOCID LIMIT 1) ORIGIN
                    FROM TBLOGDOCUMENT DOC
                    LEFT JOIN TBENTRYDOCUMENT EDOC on EDOC.LOGDOCID = DOC.LOGDOCID
                    JOIN TBNDDJOB JOB on JOB.ID = DOC.JOBID
                    JOIN TBMONITORPERMISSION PER on PER.NDDJOBID = JOB.ID AND PER.USERID in (" + string.Join(",", userPermissions) + @") and per.DENIED = 0 " + left + @"
                    WHERE (1 = 1) AND DOC.HIDDEN = 0 " + whereClause + @"
                ) AS TABLERESULT ORDER BY " + finalSort + " LIMIT {0}FIRSTROW, {0}PAGESIZE";

            // One string.Format fills every {0}, in the paging and in the where text alike, with
            // the provider's parameter prefix.
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, string.Format(sqlSelect, dbProvider.DBParameterPrefix()), parameters);
            return MountResultForSqlDataSet(ds, filter);
        }
    }
}

/*
 * Reads and updates process records for the automatic reprocessing of rejected documents, with
 * small helpers that decompress stored payloads and read single values. Each query puts a {0}
 * placeholder before every parameter name. string.Format fills it with the provider's parameter
 * prefix just before execution, and NOLOCK hints are removed whenever the provider is not SQL
 * Server. Both reprocess searches follow one pattern: a broad query collects candidate processes,
 * the candidates are grouped by LogDocId keeping the highest ProcessID, and a per-document query
 * over TBLOGDOCUMENTSTATUS then checks the rejection code, the retry count and the elapsed time.
 * Only processes that pass are decompressed and returned, and all statements run on the instance's
 * dbConnection and dbTransaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Provider;
using JalvaTec.Util;

namespace JalvaTec.Services.DAO.Core
{
    /// <summary>
    /// This class implements the DAO for access the TBProcess table in database.
    /// </summary>
    public abstract partial class AbstractProcessDAOImpl : AbstractDAOImpl, IProcessDAO
    {

        /// <summary>
        /// Retorna os tipos de processo de integração de eventos,
        /// separados por vírgula.
        /// </summary>
        /// <returns></returns>
        public string GetEventIntegrationProcessTypes()
        {
            // Joins the GetHashCode values of 18 ProcessorEnum members with commas, in the fixed
            // order written here, with no spaces, brackets or trailing comma.
            string processTypes = ProcessorEnum.IntegrationEventRule15.GetHashCode() + "," + ProcessorEnum.IntegrationEventRule18.GetHashCode() + "," +
                                           ProcessorEnum.IntegrationEventRule22.GetHashCode() + "," + ProcessorEnum.IntegrationEventRule27.GetHashCode() + "," +
                                           ProcessorEnum.IntegrationEventRule28.GetHashCode() + "," + ProcessorEnum.IntegrationEventRule29.GetHashCode() + "," +
                                           ProcessorEnum.IntegrationEventRule30.GetHashCode() + "," + ProcessorEnum.IntegrationEventRule32.GetHashCode() + "," +
                                           ProcessorEnum.IntegrationEventRule33.GetHashCode() + "," + ProcessorEnum.IntegrationEventRule34.GetHashCode() + "," +
                                           ProcessorEnum.IntegrationEventRule35.GetHashCode() + "," + ProcessorEnum.IntegrationEventRule39.GetHashCode() + "," +
                                           ProcessorEnum.IntegrationEventSpecificCStatForCanInu.GetHashCode() + "," + ProcessorEnum.IntegrationEventSpecificCStat.GetHashCode() + "," +
                                           ProcessorEnum.IntegrationEventFromEventProcessRetXml.GetHashCode() + "," + ProcessorEnum.IntegrationEventFromEventProcessProcXml.GetHashCode() + "," +
                                           ProcessorEnum.IntegrationCancCheckout.GetHashCode() + "," + ProcessorEnum.IntegrationEventCheckout.GetHashCode();

            return processTypes;
        }

        /// <summary>
        /// Moves the process rows of one document from WaitingConfirm to the given status in a
        /// single UPDATE. Rows of that document in any other status are left as they are, and if
        /// none is waiting the statement changes nothing.
        /// </summary>
        public void FinalizeWaitingProcess(long logDocId, NewProcessStatus status)
        {
            string query = @"UPDATE TBPROCESS SET PROCESSSTATUS = {0}PROCESSSTATUSNEW WHERE LOGDOCID = {0}LOGDOCID AND PROCESSSTATUS = {0}PROCESSSTATUS";

            // The {0} marks become the provider's prefix here, so the three names are bound as
            // parameters rather than read as literal text.
            query = string.Format(query, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("PROCESSSTATUSNEW", status.GetHashCode());
            parameters.Add("LOGDOCID", logDocId);
            parameters.Add("PROCESSSTATUS", NewProcessStatus.WaitingConfirm.GetHashCode());

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, parameters, false);
        }

        /// <summary>
        /// Decompresses the five stored payload fields in place and hands back the same instance,
        /// so callers may use either the argument or the return value. A null process returns null
        /// without touching anything.
        /// </summary>
        public NewProcessVO DeCompressProcess(NewProcessVO process)
        {
            if (process == null)
                return null;
            process.AutXml = Compression.DeCompress(process.AutXml);
            process.Document = Compression.DeCompress(process.Document);
            process.DocumentDeCompressed = Compression.DeCompress(process.DocumentDeCompressed);
            process.OriginalDocument = Compression.DeCompress(process.OriginalDocument);
            process.ExtraDoc = Compression.DeCompress(process.ExtraDoc);
            return process;
        }

        /// <summary>
        /// Relies on DeCompressProcess changing each element in place, which is why its return
        /// value is ignored. The list returned is the one passed in, and an empty list comes back
        /// unchanged.
        /// </summary>
        public List<NewProcessVO> DeCompressProcessList(List<NewProcessVO> processList)
        {
            foreach (NewProcessVO process in processList)
                DeCompressProcess(process);
            return processList;
        }

        /// <summary>
        /// Reads the NSU stored for one job and destination CNPJ pair. When no row exists the
        /// result is 0, and when several exist only the first row returned is read.
        /// </summary>
        public int GetUltSNUbyJobAndCNPJ(TorrelioJobVO torrelioJobVO, string CNPJ)
        {
            string sql = "select NSU FROM TBDESTMANUALCONSULTATION WHERE JOBID = {0}JOBID AND CNPJDEST = {0}CNPJDEST";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("JOBID", torrelioJobVO.id);
            parameters.Add("CNPJDEST", CNPJ);

            DataSet ds = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, sql, parameters);

            if (ds.Tables[0].Rows.Count < 1)
                return 0;

            return GetInt(ds.Tables[0].Rows[0]["NSU"]);
        }

        /// <summary>
        /// Returns the decompressed DOCUMENTLEGACY of one TBPROCESSDATA row, or an empty string
        /// when the id matches no row.
        /// </summary>
        public string GetDocumentLegacyFromProcessData(long processDataId)
        {
            string sql = "select DOCUMENTLEGACY from TBPROCESSDATA where PROCESSDATAID = {0}PROCESSDATAID";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("PROCESSDATAID", processDataId);

            DataSet ds = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, sql, parameters);

            if (ds.Tables[0].Rows.Count > 0)
            {
                string legacy = Convert.ToString(ds.Tables[0].Rows[0]["DOCUMENTLEGACY"]);
                legacy = Compression.DeCompress(legacy);
                return legacy;
            }
            return string.Empty;
        }

        /// <summary>
        /// Finds the newest status with CSTAT 142 for the document, takes the RETXML of the process
        /// that produced it, and returns the text of each chNFePend element found directly under
        /// its root.
        /// </summary>
        public List<string> FindEpecPendingConciliation(long documentId)
        {
            string sql = @"SELECT pd.RETXML FROM TBLOGDOCUMENTSTATUS ds
                                join TBPROCESS tp on tp.PROCESSID = ds.PROCESSID
                                join TBPROCESSDATA pd on pd.PROCESSDATAID = tp.PROCESSDATAID
                            WHERE ds.LOGDOCID = {0}LOGDOCID and ds.CSTAT = {0}STATUSKIND order by ds.LOGDOCSTATUSID desc";

            var parameters = new DataBaseParameters(dbProvider);
            parameters.Add("LOGDOCID", documentId);
            parameters.Add("STATUSKIND", "142");

            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            string retXml = string.Empty;

            // Rows arrive newest first (LOGDOCSTATUSID descending), so the break keeps only the
            // latest matching status's RETXML. With no rows, retXml stays empty.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                retXml = Convert.ToString(dr["RETXML"]);
                break;
            }

            // An empty or whitespace RETXML, or no matching status at all, yields an empty list
            // before any decompression or XML parsing is attempted.
            if (string.IsNullOrWhiteSpace(retXml))
                return new List<string>();

            var chavesNFePend = new List<string>();

            retXml = Compression.DeCompress(retXml);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(retXml);

            XmlNode protNode = doc.DocumentElement;
            // Only direct children of the root element are inspected, so a chNFePend nested deeper
            // is not collected. Names are compared exactly, including any namespace prefix.
            foreach (XmlNode node in protNode.ChildNodes)
            {
                if (node.Name == "chNFePend")
                    chavesNFePend.Add(node.InnerText);
            }

            return chavesNFePend;
        }


        /// <summary>
        /// Selects NFe and MDFe send processes of one executor thread whose document was rejected
        /// inside the search window and still qualifies for another automatic attempt.
        /// timeBetweenAttempts is in hours, and cStats is a comma-separated list of rejection codes
        /// compared as exact strings.
        /// </summary>
        public List<NewProcessVO> GetProcessRejectedForAutomaticReprocess(long executorId, int timeBetweenAttempts, int numberOfAttempts, string cStats)
        {
            // Ranks every status row of a document, and the subquery built from it keeps the KIND
            // with the smallest rank number. A KIND 2 row ranks 3 when DOCUMENTSTATUS is 1, 6 when
            // it is 0 and 8 otherwise. The document is therefore picked only when no status with a
            // smaller rank is present; for example, any KIND 1 row (rank 1) excludes it.
            string kindOrderBy = @"case when LDS.KIND = 1 or LDS.KIND = 62 or LDS.KIND = 99 or LDS.KIND = 100 or LDS.KIND = 33 or LDS.KIND = 32 or LDS.KIND = 7 or LDS.KIND = 0 or LDS.KIND = 3 or LDS.KIND = 36 then 1
                               when LDS.KIND = 39 and DOC.DOCUMENTSTATUS = 1 then 2
                               when LDS.KIND <> 0 and LDS.KIND <> 1 and LDS.KIND <> 3 and LDS.KIND <> 7 and LDS.kind <> 38 and LDS.kind <> 40 and DOC.DOCUMENTSTATUS = 1 then 3
                               when LDS.KIND = 96 or LDS.KIND = 31 or LDS.KIND = 37 or LDS.KIND = 89 or LDS.KIND = 88 then 4
                               when LDS.KIND = 19 or LDS.KIND = 29 or LDS.KIND = 30 or LDS.KIND = 97 or LDS.KIND = 41 or LDS.KIND = 24 or LDS.KIND = 98 or LDS.kind = 68 then 101 
                               when (LDS.KIND = 108 or LDS.KIND = 38) and DOC.DOCUMENTSTATUS = 0 then 5
                               when LDS.KIND <> 0 and LDS.KIND <> 1 and LDS.KIND <> 3 and LDS.KIND <> 7 and LDS.KIND <> 39 and DOC.DOCUMENTSTATUS = 0 then 6
                               when (LDS.KIND = 27 or LDS.KIND = 108) and DOC.DOCUMENTSTATUS = 1 then 7
                               when LDS.KIND = 2 then 8
                               else 100 end";

            // Three dialects of the same best-ranked KIND subquery: TOP 1 for SQL Server,
            // FIRST_VALUE over the ranking with DISTINCT collapsing to one row for Oracle, and
            // LIMIT 1 for MySQL. Any provider that is neither Oracle nor MySQL gets the TOP 1
            // form.
            string orderByStr = $@"SELECT TOP 1 KIND FROM TBLOGDOCUMENTSTATUS LDS WITH(NOLOCK) WHERE LDS.LOGDOCID = DOC.LOGDOCID ORDER BY ({kindOrderBy})";

            if (DatabaseContext.Instance.Provider is ConnectorOracleProvider)
                orderByStr = $@"(SELECT DISTINCT First_Value(KIND) OVER (ORDER BY ({kindOrderBy})) FROM TBLOGDOCUMENTSTATUS LDS WHERE LDS.LOGDOCID = DOC.LOGDOCID)";
            // MySQL has no TOP either: LIMIT 1 after the same ranking.
            else if (DatabaseContext.Instance.Provider is ConnectorMySqlProvider)
                orderByStr = $@"SELECT KIND FROM TBLOGDOCUMENTSTATUS LDS WHERE LDS.LOGDOCID = DOC.LOGDOCID ORDER BY ({kindOrderBy}) LIMIT 1";

            // In this interpolated string {{0}} comes out as {0}, so the prefix placeholders
            // survive until string.Format below while the ranking subquery is inserted now. A
            // process row appears once per matching rejected status, and the grouping after the
            // query absorbs those repeats.
            string query = $@" SELECT * 
                                FROM (
                                        SELECT PRO.PROCESSID, PRO.PROCESSDATAID, PRO.JOBID, PRO.LOGDOCID, PRO.PROCESSSTATUS, PRO.PRINTERID, PRO.STARTDATE, PRO.ENDDATE, PRO.KIND, PRO.CONNECTIONID, 
                                               PRO.REGISTRYPROCESSID, PRO.DOCSEARCHPROTOCOL, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, DOC.ACCESSKEY
                                        FROM TBPROCESS PRO WITH(NOLOCK)
                                        JOIN TBLOGDOCUMENTSTATUS DS WITH(NOLOCK) ON DS.PROCESSID = PRO.PROCESSID
	                                    JOIN TBPROCESSDATA TPD WITH(NOLOCK) ON PRO.PROCESSDATAID = TPD.PROCESSDATAID
                                        JOIN TBLOGDOCUMENT DOC WITH(NOLOCK) ON DOC.LOGDOCID = DS.LOGDOCID
                                        WHERE PRO.JOBID IN (SELECT ID FROM TBNDDJOB WHERE THREADID = {{0}}THREADID) AND PRO.KIND IN ({{0}}NFEKIND, {{0}}MDFEKIND) AND DS.KIND = {{0}}REJECTEDKIND AND DS.DATESTATUS >= {{0}}DATESEARCH AND ({orderByStr}) = 2 ) TEMP";

            // DATESEARCH reaches back (numberOfAttempts + 1) × timeBetweenAttempts hours. With 3
            // attempts 2 hours apart, only rejections from the last 8 hours are considered.
            DataBaseParameters parameters = new DataBaseParameters(dbProvider)
            {
                { "THREADID", executorId },
                { "NFEKIND", ProcessorEnum.NFeSend.GetHashCode() },
                { "MDFEKIND", ProcessorEnum.MDFeSend.GetHashCode() },
                { "REJECTEDKIND", LogDocumentStatusEnum.Rejected.GetHashCode() },
                {
                    "DATESEARCH",
                    DateTime.Now.AddHours(-((numberOfAttempts + 1) * timeBetweenAttempts))
                }
            };

            query = string.Format(query, dbProvider.DBParameterPrefix());
            // Only SQL Server keeps the WITH(NOLOCK) hints. For other providers they are removed
            // from the whole text, including the inserted ranking subquery.
            query = DatabaseContext.Instance.Provider is ConnectorSqlServerProvider ? query : query.Replace("WITH(NOLOCK)", string.Empty);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);

            List<NewProcessVO> processListTemp = new List<NewProcessVO>();

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                NewProcessVO processVO = new NewProcessVO();
                FillProcess(dr, processVO, false);
                processListTemp.Add(processVO);
            }

            // Groups by document and keeps the highest ProcessID, so each document is judged once,
            // by its latest matching process.
            var entryListGrouped = processListTemp.GroupBy(x => x.LogDocId);
            var statusListGrouped = new List<NewProcessVO>();

            foreach (var entryVo in entryListGrouped)
            {
                var process = entryVo.OrderBy(x => x.ProcessID).LastOrDefault();

                #region Buscar o último status rejeitado e com a data de recepção <= dataLimite.

                // Returns the rejected statuses of that process, newest first. It returns no rows
                // at all once the document carries any AutoReprocess, AutoCancReprocess or
                // blocked-reprocess status, which keeps it out of this search. This query runs
                // once per candidate document.
                string queryGetEntrieReject = @"SELECT CSTAT, DATESTATUS FROM TBLOGDOCUMENTSTATUS WITH(NOLOCK) WHERE PROCESSID = {0}PROCESSID AND KIND = {0}REJECTED 
                                     AND NOT EXISTS (
                                        SELECT LOGDOCID FROM TBLOGDOCUMENTSTATUS WITH(NOLOCK) 
                                        WHERE LOGDOCID = {0}LOGDOCID 
                                        AND KIND IN ({0}AUTOREPROCESSKIND, {0}AUTOCANCREPROCESSKIND, {0}AUTOREPROCESSBLOCKEDKIND)
                                     ) ORDER BY DATESTATUS DESC";

                var entriesParameters = new DataBaseParameters(dbProvider);
                entriesParameters.Add("PROCESSID", process.ProcessID);
                entriesParameters.Add("REJECTED", LogDocumentStatusEnum.Rejected.GetHashCode());
                entriesParameters.Add("LOGDOCID", process.LogDocId);
                entriesParameters.Add("AUTOREPROCESSKIND", LogDocumentStatusEnum.AutoReprocess.GetHashCode());
                entriesParameters.Add("AUTOCANCREPROCESSKIND", LogDocumentStatusEnum.AutoCancReprocess.GetHashCode());
                entriesParameters.Add("AUTOREPROCESSBLOCKEDKIND", LogDocumentStatusEnum.AutoReprocessBlockedForAutoReprocessByMethodOld.GetHashCode());

                queryGetEntrieReject = string.Format(queryGetEntrieReject, dbProvider.DBParameterPrefix());
                queryGetEntrieReject = DatabaseContext.Instance.Provider is ConnectorSqlServerProvider ? queryGetEntrieReject : queryGetEntrieReject.Replace("WITH(NOLOCK)", string.Empty);

                DataSet dsRetryStatus = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, queryGetEntrieReject, entriesParameters);

                if (dsRetryStatus.Tables[0].Rows.Count > 0)
                {
                    // Rows[0] is the latest rejection, and its CSTAT must appear in cStats. Split
                    // does not trim, so in "100, 200" the second entry is " 200" with its leading
                    // space and matches no plain "200".
                    var drEventBarred = dsRetryStatus.Tables[0].Rows[0];
                    var listCSTAT = cStats.Split(',');
                    if (listCSTAT.Contains(Convert.ToString(drEventBarred["CSTAT"])))
                    {
                        int lastRetryStasusByCSTAT = 0;

                        // Counts every rejection of this process carrying the same CSTAT as the
                        // latest one, the latest included, so a first rejection already counts as
                        // 1.
                        foreach (DataRow retriedLogdocRow in dsRetryStatus.Tables[0].Rows)
                        {
                            if (Convert.ToString(drEventBarred["CSTAT"]) == Convert.ToString(retriedLogdocRow["CSTAT"]))
                                lastRetryStasusByCSTAT++;
                        }

                        // Accepts when that count is at most numberOfAttempts and the latest
                        // rejection is at least timeBetweenAttempts hours old. Example: with 3
                        // attempts, a 2-hour interval, now at 12:00, a count of 3 and the latest
                        // rejection at 10:30, the count passes but 10:30 is after 10:00, so the
                        // document waits until 12:30.
                        if (drEventBarred != null && lastRetryStasusByCSTAT <= numberOfAttempts && Convert.ToDateTime(drEventBarred["DATESTATUS"]) <= DateTime.Now.AddHours(-timeBetweenAttempts))
                        {
                            // Only accepted processes are decompressed; candidates that fail keep
                            // their stored compressed fields.
                            process = this.DeCompressProcess(process);
                            statusListGrouped.Add(process);
                        }
                    }
                }

                #endregion
            }

            return statusListGrouped;
        }

        /// <summary>
        /// Entry-side counterpart of the send search. Three helpers append candidates to one shared
        /// list, which is then grouped per document and filtered by rejection code, retry count and
        /// age as on the send side, with four status kinds read instead of one.
        /// </summary>
        public List<NewProcessVO> GetEntryProcessRejectedForAutomaticReprocess(List<int> jobIds, int timeBetweenAttempts, int numberOfAttempts, string cStats)
        {
            List<NewProcessVO> list = new List<NewProcessVO>();
            List<NewProcessVO> entryListGrouped = new List<NewProcessVO>();

            GetRejectedEntryProcsProcess(jobIds, timeBetweenAttempts, numberOfAttempts, list);
            GetRejectedEntryEventProcess(jobIds, timeBetweenAttempts, numberOfAttempts, list);
            GetRejectedEntryEventSearchProcess(jobIds, list);

            var entryListGroupedTemp = list.GroupBy(x => x.LogDocId);

            foreach (var entryVo in entryListGroupedTemp)
            {
                var process = entryVo.OrderBy(x => x.ProcessID).LastOrDefault();

                #region Buscar o último status rejeitado e com a data de recepção <= dataLimite.

                // Ascending LOGDOCSTATUSID puts the oldest status first and the latest last, the
                // reverse of the send-side query, hence the different row indexes read below. This
                // query itself does not exclude documents already auto-reprocessed; for the procs
                // candidates that exclusion is made in GetRejectedEntryProcsProcess.
                string queryGetEntrieReject = @"SELECT * FROM TBLOGDOCUMENTSTATUS WITH(NOLOCK) WHERE PROCESSID = {0}PROCESSID AND KIND IN ({0}REJECTED, {0}FAIL, {0}REJECTEDEVENTKIND, {0}REJECTEDKIND) order by LOGDOCSTATUSID ASC";

                var entriesParameters = new DataBaseParameters(dbProvider);
                entriesParameters.Add("PROCESSID", process.ProcessID);
                entriesParameters.Add("REJECTED", LogDocumentStatusEnum.EntryRejectedConfirmation.GetHashCode());
                entriesParameters.Add("FAIL", LogDocumentStatusEnum.EntryFailed.GetHashCode());
                entriesParameters.Add("REJECTEDEVENTKIND", LogDocumentStatusEnum.RejectedEvent.GetHashCode());
                entriesParameters.Add("REJECTEDKIND", LogDocumentStatusEnum.Rejected.GetHashCode());

                queryGetEntrieReject = string.Format(queryGetEntrieReject, dbProvider.DBParameterPrefix());
                queryGetEntrieReject = DatabaseContext.Instance.Provider is ConnectorSqlServerProvider ? queryGetEntrieReject : queryGetEntrieReject.Replace("WITH(NOLOCK)", string.Empty);

                DataSet dsRetryStatus = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, queryGetEntrieReject, entriesParameters);

                if (dsRetryStatus.Tables[0].Rows.Count > 0)
                {
                    // drEventBarred is the latest status row, while isEntryRejectedEvent is
                    // decided by the oldest row's KIND being "75", compared as text.
                    var drEventBarred = dsRetryStatus.Tables[0].Rows[dsRetryStatus.Tables[0].Rows.Count - 1];
                    bool isEntryRejectedEvent = dsRetryStatus.Tables[0].Rows[0]["KIND"].ToString() == "75";
                    var listCSTAT = cStats.Split(',');
                    if (listCSTAT.Contains(Convert.ToString(drEventBarred["CSTAT"])))
                    {
                        int lastRetryStasusByCSTAT = 0;

                        foreach (DataRow retriedLogdocRow in dsRetryStatus.Tables[0].Rows)
                        {
                            if (Convert.ToString(drEventBarred["CSTAT"]) == Convert.ToString(retriedLogdocRow["CSTAT"]))
                            {
                                // When the oldest status has KIND 75, only KIND 75 rows with the
                                // same CSTAT are counted; otherwise every listed kind with that
                                // CSTAT counts. Example: a KIND 75 row, a row of another kind and
                                // a second KIND 75 row, all with the same CSTAT, count 2 here
                                // instead of 3.
                                if (isEntryRejectedEvent)
                                {
                                    if (Convert.ToString(retriedLogdocRow["KIND"]) == "75")
                                        lastRetryStasusByCSTAT++;
                                }
                                else
                                {
                                    lastRetryStasusByCSTAT++;
                                }
                            }
                        }

                        // Same acceptance rule as the send-side search: a count of at most
                        // numberOfAttempts and a latest status at least timeBetweenAttempts hours
                        // old.
                        if (drEventBarred != null && lastRetryStasusByCSTAT <= numberOfAttempts && Convert.ToDateTime(drEventBarred["DATESTATUS"]) <= DateTime.Now.AddHours(-timeBetweenAttempts))
                        {
                            process = this.DeCompressProcess(process);
                            entryListGrouped.Add(process);
                        }
                    }
                }

                #endregion
            }

            return entryListGrouped;
        }

        /// <summary>
        /// Appends to processList the entry processes whose document was rejected or failed inside
        /// the search window, whose best-ranked status is KIND 47 or KIND 44 under the two rankings
        /// below, and that carry no auto-reprocess status yet.
        /// </summary>
        private void GetRejectedEntryProcsProcess(List<int> jobIds, int timeBetweenAttempts, int numberOfAttempts, List<NewProcessVO> processList)
        {
            // Under this ranking kinds 3, 43, 45, 48 and 42 outrank 47, so a document qualifies
            // through KIND 47 only when none of them is present.
            string kindOrderBy = @"case when LDS.KIND = 3 or LDS.KIND = 43 or LDS.KIND = 45 or LDS.KIND = 48 or LDS.KIND = 42 then 1
                                    when LDS.KIND = 47 then 2 else 100 end";

            // Here 47 and 46 also outrank 44, so KIND 44 wins only when none of those seven kinds
            // is present. A document passes if either ranking yields its target kind.
            string kindOrderByAuth = @"case when LDS.KIND = 3 or LDS.KIND = 43 or LDS.KIND = 45 or LDS.KIND = 48 or LDS.KIND = 42 or LDS.KIND = 47 or LDS.KIND = 46 then 1
                                    when LDS.KIND = 44 then 2 else 100 end";

            string orderByStr = string.Empty;
            string orderByAuthStr = string.Empty;

            if (DatabaseContext.Instance.Provider is ConnectorOracleProvider)
            {
                orderByStr = $@"(SELECT DISTINCT First_Value(KIND) OVER (ORDER BY ({kindOrderBy})) FROM TBLOGDOCUMENTSTATUS LDS WHERE LDS.LOGDOCID = DOC.LOGDOCID)";
                orderByAuthStr = $@"(SELECT DISTINCT First_Value(KIND) OVER (ORDER BY ({kindOrderByAuth})) FROM TBLOGDOCUMENTSTATUS LDS WHERE LDS.LOGDOCID = DOC.LOGDOCID)";
            }
            else if (DatabaseContext.Instance.Provider is ConnectorMySqlProvider)
            {
                // MySQL: LIMIT 1 after the same rankings.
                orderByStr = $@"SELECT KIND FROM TBLOGDOCUMENTSTATUS LDS WHERE LDS.LOGDOCID = DOC.LOGDOCID ORDER BY ({kindOrderBy}) LIMIT 1";
                orderByAuthStr = $@"SELECT KIND FROM TBLOGDOCUMENTSTATUS LDS WHERE LDS.LOGDOCID = DOC.LOGDOCID ORDER BY ({kindOrderByAuth}) LIMIT 1";
            }
            else
            {
                // The bare SELECT forms get their parentheses where they are inserted into the
                // query. The Oracle form carries its own, giving double parentheses, which SQL
                // accepts.
                orderByStr = $@"SELECT TOP 1 KIND FROM TBLOGDOCUMENTSTATUS LDS WITH(NOLOCK) WHERE LDS.LOGDOCID = DOC.LOGDOCID ORDER BY ({kindOrderBy})";
                orderByAuthStr = $@"SELECT TOP 1 KIND FROM TBLOGDOCUMENTSTATUS LDS WITH(NOLOCK) WHERE LDS.LOGDOCID = DOC.LOGDOCID ORDER BY ({kindOrderByAuth})";
            }

            // Built by plain concatenation rather than interpolation, so the {0} placeholders are
            // written with single braces here.
            String query = @"SELECT * FROM (
                            SELECT PRO.PROCESSID, PRO.PROCESSDATAID, PRO.JOBID, PRO.LOGDOCID, PRO.PROCESSSTATUS, PRO.PRINTERID, PRO.STARTDATE, PRO.ENDDATE, PRO.KIND, PRO.CONNECTIONID, 
                                    PRO.REGISTRYPROCESSID, PRO.DOCSEARCHPROTOCOL, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, DOC.ACCESSKEY
                            FROM TBPROCESS PRO WITH(NOLOCK) 
                                    JOIN TBLOGDOCUMENTSTATUS DS WITH(NOLOCK) ON DS.PROCESSID = PRO.PROCESSID
	                                JOIN TBPROCESSDATA TPD WITH(NOLOCK) ON PRO.PROCESSDATAID = TPD.PROCESSDATAID
                                    JOIN TBLOGDOCUMENT DOC WITH(NOLOCK) ON DOC.LOGDOCID = DS.LOGDOCID
                                    ";
            // Candidate jobs are limited to KIND 9, 10 or 11 with an ENTRYEXECUTORID set, whatever
            // jobIds holds.
            query += " WHERE PRO.JOBID in (SELECT ID FROM TBNDDJOB WHERE KIND IN (9, 10, 11) AND ENTRYEXECUTORID IS NOT NULL)";

            // The outer WHERE on TEMP drops any document that already has an AutoReprocess,
            // AutoCancReprocess or blocked-reprocess status anywhere in its history.
            query += @" AND PRO.KIND IN ({0}ENTRYAUTH, {0}ENTRYNFE, {0}ENTRYCTE, {0}ENTRYCTEOS, {0}ENTRYCANCCTE, {0}ENTRYCANCNFE, {0}ENTRYCTESIMP) AND DS.KIND IN ({0}REJECTEDKIND, {0}FAILKIND) AND DS.DATESTATUS >= {0}DATESEARCH AND
                                    ((" + orderByStr + ") = 47 OR (" + orderByAuthStr + @") = 44)) TEMP
                            WHERE TEMP.LOGDOCID NOT IN (SELECT LOGDOCID 
			                                   FROM TBLOGDOCUMENTSTATUS WITH(NOLOCK)
			                                   WHERE KIND IN ({0}AUTOREPROCESSKIND, {0}AUTOCANCREPROCESSKIND, {0}AUTOREPROCESSBLOCKEDKIND))";

            // DATESEARCH uses the same (numberOfAttempts + 1) × timeBetweenAttempts hour window as
            // the send-side search.
            DataBaseParameters parameters = new DataBaseParameters
            {
                {"ENTRYAUTH", ProcessorEnum.EntryAuthConfirm.GetHashCode()},
                {"ENTRYNFE", ProcessorEnum.EntryProcNFe.GetHashCode()},
                {"ENTRYCTE", ProcessorEnum.EntryProcCTe.GetHashCode()},
                {"ENTRYCTEOS", ProcessorEnum.EntryProcCTeOS.GetHashCode()},
                {"ENTRYCANCCTE", ProcessorEnum.EntryProcCancCTe.GetHashCode()},
                {"ENTRYCANCNFE", ProcessorEnum.EntryProcCancNFe.GetHashCode()},
                {"ENTRYCTESIMP", ProcessorEnum.EntryProcCTeSimp.GetHashCode()},
                {"REJECTEDKIND", LogDocumentStatusEnum.EntryRejectedConfirmation.GetHashCode()},
                {"FAILKIND", LogDocumentStatusEnum.EntryFailed.GetHashCode()},
                {
                    "DATESEARCH",
                    DateTime.Now.AddHours(-((numberOfAttempts + 1) * timeBetweenAttempts))
                },
                {"AUTOREPROCESSKIND", LogDocumentStatusEnum.AutoReprocess.GetHashCode()},
                {"AUTOCANCREPROCESSKIND", LogDocumentStatusEnum.AutoCancReprocess.GetHashCode()},
                {"AUTOREPROCESSBLOCKEDKIND", LogDocumentStatusEnum.AutoReprocessBlockedForAutoReprocessByMethodOld.GetHashCode()}
            };

            // Narrows the search further to the given jobs, when any are passed.
            if (jobIds != null && jobIds.Count > 0)
            {
                // Must run before string.Format, because the clause it returns contains {0}JOBIDn
                // placeholders that the format call turns into prefixed parameter names. The
                // filter is appended after TEMP, so it applies to the outer SELECT.
                GetJobWhereFilter(jobIds, ref parameters, out string jobWhereClausule);
                query += " AND TEMP.JOBID IN (" + jobWhereClausule + ")";
            }

            query = string.Format(query, dbProvider.DBParameterPrefix());

            query = DatabaseContext.Instance.Provider is ConnectorSqlServerProvider ? query : query.Replace("WITH(NOLOCK)", string.Empty);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);

            // Rows are appended without grouping. The repeats produced by several matching status
            // rows are left for the grouping by LogDocId in
            // GetEntryProcessRejectedForAutomaticReprocess.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                NewProcessVO processVO = new NewProcessVO();
                FillProcess(dr, processVO, false);
                processList.Add(processVO);
            }
        }

        /// <summary>
        /// Builds a comma-separated list of placeholders, one per job id, and adds matching JOBIDn
        /// parameters. For ids [5, 9] the clause is "{0}JOBID0,{0}JOBID1" with JOBID0 = 5 and
        /// JOBID1 = 9. An empty list gives an empty clause, which is why
        /// GetRejectedEntryProcsProcess checks the count first. A null parameters collection is
        /// replaced by a new one bound to dbProvider, hence the ref.
        /// </summary>
        protected void GetJobWhereFilter(List<int> jobIds, ref DataBaseParameters parameters, out string jobWhereClausule)
        {
            if (parameters == null)
                parameters = new DataBaseParameters(dbProvider);

            jobWhereClausule = string.Empty;
            for (int i = 0; i < jobIds.Count; i++)
            {
                jobWhereClausule += i == 0 ? "{0}JOBID" + i.ToString() : ",{0}JOBID" + i.ToString();
                parameters.Add("JOBID" + i.ToString(), jobIds[i]);
            }
        }
    }
}

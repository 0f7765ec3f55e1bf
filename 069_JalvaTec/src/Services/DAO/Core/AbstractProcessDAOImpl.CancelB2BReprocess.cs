/*
 * Reads and writes process records for automatic reprocessing. It selects rejected cancellation
 * processes, B2B processes that failed to send, and rejected entry processes that are due to run
 * again. It looks up the input file name of a document's latest process data, and inserts Recopi
 * requests. Every query is built by filling `string.Format` placeholders with the provider's
 * parameter prefix. The SQL Server `WITH(NOLOCK)` hint is added or removed depending on
 * `DatabaseContext.Instance.Provider`. All commands run on the shared `dbConnection` and
 * `dbTransaction`, so they take part in whatever transaction the caller has opened.
 */
using JalvaTec.eForms.Services.Business.Process;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.Recopi;
using JalvaTec.eFormsMessages;
using JalvaTec.License.VO;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Xml.XPath;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.EPrint.Core;
using JalvaTec.eForms.Services;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Security;
using JalvaTec.Services.DAO;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Services;
using JalvaTec.Services.Manager;
using JalvaTec.eForms.DataServices;
using JalvaTec.Services.Provider;
using JalvaTec.Util;
using JalvaTec.License.Util;

namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractProcessDAOImpl : AbstractDAOImpl, IProcessDAO, IDatabaseDAO
    {
        /// <summary>
        /// Returns the cancellation processes that were rejected and may now be retried. SQL finds
        /// the latest rejected process per document, and each document is then checked against its
        /// own rejection history. `cStats` is a comma-separated list of CSTAT codes that allow a
        /// retry, compared as exact strings, so a value such as "101, 102" (with a space) does not
        /// match 102.
        /// </summary>
        public List<NewProcessVO> GetProcessCancelRejectedForAutomaticReprocess(long executorId, int timeBetweenAttempts, int numberOfAttempts, string cStats)
        {
            // The inner query keeps, for each LOGDOCID, the highest PROCESSID among the cancel or
            // cancel-event processes that have a Rejected status inside the search window. The
            // outer joins then add the process row, its process data and the document access key.
            string sql = @"SELECT TEMP.LOGDOCID, TEMP.PROCESSID, PRO.PROCESSDATAID, PRO.JOBID, PRO.PROCESSSTATUS, PRO.PRINTERID, PRO.STARTDATE, PRO.ENDDATE, PRO.KIND, PRO.CONNECTIONID, 
                                PRO.REGISTRYPROCESSID, PRO.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, DOC.ACCESSKEY
                                FROM (
    	                            SELECT PRO.LOGDOCID, MAX(PRO.PROCESSID) PROCESSID
	                                FROM TBPROCESS PRO WITH(NOLOCK)
	                                INNER JOIN TBLOGDOCUMENTSTATUS DS WITH(NOLOCK) ON DS.PROCESSID = PRO.PROCESSID
	                                WHERE PRO.JOBID IN (SELECT ID FROM TBNDDJOB WHERE THREADID = {0}THREADID) AND PRO.KIND IN ({0}NFECANCELINUTKIND, {0}NFECANCELEVENTKIND, {0}NFECANCELEVENTLOTKIND, {0}MDFECANCELEVENTKIND, {0}MDFECANCELEVENTLOTKIND) 
                                          AND DS.KIND = {0}REJECTEDKIND AND DS.DATESTATUS >= {0}DATESEARCH
	                                GROUP BY PRO.LOGDOCID
                                ) TEMP
                                INNER JOIN TBPROCESS PRO WITH(NOLOCK) ON PRO.PROCESSID = TEMP.PROCESSID
                                INNER JOIN TBPROCESSDATA TPD WITH(NOLOCK) ON PRO.PROCESSDATAID = TPD.PROCESSDATAID
                                INNER JOIN TBLOGDOCUMENT DOC WITH(NOLOCK) ON DOC.LOGDOCID = PRO.LOGDOCID";

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("THREADID", executorId);
            parameters.Add("NFECANCELINUTKIND", ProcessorEnum.NFeCancelOrInut.GetHashCode());
            parameters.Add("NFECANCELEVENTKIND", ProcessorEnum.NFeCancelEvent.GetHashCode());
            parameters.Add("NFECANCELEVENTLOTKIND", ProcessorEnum.NFeCancelEventLot.GetHashCode());
            parameters.Add("MDFECANCELEVENTKIND", ProcessorEnum.MDFeCancelEvent.GetHashCode());
            parameters.Add("MDFECANCELEVENTLOTKIND", ProcessorEnum.MDFeCancelEventLot.GetHashCode());
            parameters.Add("REJECTEDKIND", LogDocumentStatusEnum.Rejected.GetHashCode());
            // The search window covers every allowed attempt plus one extra interval. For example,
            // 3 attempts spaced 2 hours apart look back (3 + 1) * 2 = 8 hours.
            parameters.Add("DATESEARCH", DateTime.Now.AddHours(-((numberOfAttempts + 1) * timeBetweenAttempts)));

            sql = string.Format(sql, dbProvider.DBParameterPrefix());
            // `WITH(NOLOCK)` is SQL Server syntax, so it is stripped for any other provider. The
            // match depends on the exact leading space in " WITH(NOLOCK)".
            sql = DatabaseContext.Instance.Provider is ConnectorSqlServerProvider ? sql : sql.Replace(" WITH(NOLOCK)", string.Empty);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
            List<NewProcessVO> processes = new List<NewProcessVO>();

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                var process = new NewProcessVO();
                // The false flag is passed on to `FillProcess` unchanged. The rows still hold
                // compressed data until `DeCompressProcess` runs on the ones that are accepted.
                FillProcess(row, process, false);
                processes.Add(process);
            }

            var groupedItems = processes.GroupBy(x => x.LogDocId);

            List<NewProcessVO> processReturn = new List<NewProcessVO>();

            foreach (var item in groupedItems)
            {
                // Within each document group, the process with the highest ProcessID is the one
                // that gets checked and returned.
                NewProcessVO process = item.OrderBy(x => x.ProcessID).LastOrDefault();

                // Lists this process's Rejected statuses, newest first. It returns nothing at all
                // if the document already has a status with CSTAT 102 or 256, if it already
                // carries an auto-reprocess or reprocess-blocked mark, or if it has a TBEVENT row
                // with TPEVENTO 1, 6 or 8, NSEQ 1 and CSTAT 135 or 136.
                string sqlValidate = @"SELECT CSTAT, DATESTATUS FROM TBLOGDOCUMENTSTATUS WITH(NOLOCK) WHERE PROCESSID = {0}PROCESSID AND KIND = {0}REJECTED 
                                    AND NOT EXISTS(
                                        SELECT LOGDOCID FROM TBLOGDOCUMENTSTATUS WITH(NOLOCK) WHERE LOGDOCID = {0}LOGDOCID1 AND CSTAT IN(102, 256)
	                                    UNION SELECT LOGDOCID FROM TBLOGDOCUMENTSTATUS WITH(NOLOCK) WHERE LOGDOCID = {0}LOGDOCID2 AND KIND IN({0}AUTOREPROCESSKIND, {0}AUTOCANCREPROCESSKIND, {0}AUTOREPROCESSBLOCKEDKIND)
	                                    UNION SELECT LOGDOCID FROM TBEVENT WITH(NOLOCK) WHERE LOGDOCID = {0}LOGDOCID3 AND TPEVENTO IN (1,6,8) AND NSEQ = 1 AND CSTAT IN (135,136)
                                    ) order by DATESTATUS desc";

                DataBaseParameters dbParameters = new DataBaseParameters(dbProvider);
                dbParameters.Add("PROCESSID", process.ProcessID);
                dbParameters.Add("REJECTED", LogDocumentStatusEnum.Rejected.GetHashCode());
                // The same document id is bound under three names, one for each subquery of the
                // NOT EXISTS union.
                dbParameters.Add("LOGDOCID1", process.LogDocId);
                dbParameters.Add("LOGDOCID2", process.LogDocId);
                dbParameters.Add("AUTOREPROCESSKIND", LogDocumentStatusEnum.AutoReprocess.GetHashCode());
                dbParameters.Add("AUTOCANCREPROCESSKIND", LogDocumentStatusEnum.AutoCancReprocess.GetHashCode());
                dbParameters.Add("AUTOREPROCESSBLOCKEDKIND", LogDocumentStatusEnum.AutoReprocessBlockedForAutoReprocessByMethodOld.GetHashCode());
                dbParameters.Add("LOGDOCID3", process.LogDocId);

                sqlValidate = string.Format(sqlValidate, dbProvider.DBParameterPrefix());
                sqlValidate = DatabaseContext.Instance.Provider is ConnectorSqlServerProvider ? sqlValidate : sqlValidate.Replace(" WITH(NOLOCK)", string.Empty);

                var dsValitade = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlValidate, dbParameters);

                // An empty result means either that the process has no rejection or that one of
                // the exclusions applied, so the document is skipped.
                if (dsValitade.Tables[0].Rows.Count > 0)
                {
                    // Because the rows are ordered by DATESTATUS descending, row 0 is the most
                    // recent rejection. Its CSTAT decides whether a retry is allowed.
                    DataRow logDocStatusRow = dsValitade.Tables[0].Rows[0];

                    string[] cStatsArray = cStats.Split(',');

                    if (cStatsArray.Contains(Convert.ToString(logDocStatusRow["CSTAT"])))
                    {
                        int qtd = 0;

                        // Counts the rejections that share the latest CSTAT, including the latest
                        // one itself. The count stands for the number of attempts already made
                        // with that outcome.
                        foreach (DataRow dr in dsValitade.Tables[0].Rows)
                        {
                            if (Convert.ToString(logDocStatusRow["CSTAT"]) == Convert.ToString(dr["CSTAT"])) qtd++;
                        }

                        // Retries only while the attempt count is within the limit and the latest
                        // rejection is at least `timeBetweenAttempts` hours old. For example, with
                        // a limit of 3, three matching rejections still pass but four do not; a
                        // rejection 90 minutes old with a 2-hour interval waits.
                        if (logDocStatusRow != null && qtd <= numberOfAttempts && Convert.ToDateTime(logDocStatusRow["DATESTATUS"]) <= DateTime.Now.AddHours(-timeBetweenAttempts))
                        {
                            // Only accepted processes are decompressed, so the cost of
                            // decompression is paid just for the ones that are returned.
                            process = DeCompressProcess(process);
                            processReturn.Add(process);
                        }
                    }
                }

            }

            return processReturn;
        
        }
        /// <summary>
        /// Finds the PROCESSFILENAME of the most recent process data for the document with this
        /// access key. It only considers processes whose kind is in `processTypeList` and jobs that
        /// are either entry jobs or emission jobs. It returns an empty string when nothing matches.
        /// </summary>
        public string GetInputFileNameByDocumentKey(string documentKey, List<ProcessorEnum> processTypeList, bool isEntryjob)
        {
            // Process kinds are written straight into the SQL as a numeric list instead of being
            // bound as parameters. An empty `processTypeList` leaves the IN list empty.
            StringBuilder sbProcessTypeParam = new StringBuilder();
            for (int i = 0; i < processTypeList.Count; i++)
            {
                if (i > 0)
                    sbProcessTypeParam.Append(",");

                sbProcessTypeParam.Append(processTypeList[i].GetHashCode());
            }

            // `isEntryjob` picks between the entry job types and the emission job types. The two
            // lists are joined into text and substituted into the SQL as well.
            var jobtypes = isEntryjob ? String.Join(",", new List<String> { TorrelioJobType.EntryNFe.GetHashCode().ToString(), TorrelioJobType.EntryCTe.GetHashCode().ToString(), TorrelioJobType.EntryMDFe.GetHashCode().ToString() }) :
                                    String.Join(",", new List<String> { TorrelioJobType.CCe.GetHashCode().ToString(), TorrelioJobType.CTE_ANUL.GetHashCode().ToString(), TorrelioJobType.CTe.GetHashCode().ToString(), TorrelioJobType.CTE_MULTIMODAL.GetHashCode().ToString(), TorrelioJobType.CCe.GetHashCode().ToString(), TorrelioJobType.CTeOS.GetHashCode().ToString(), TorrelioJobType.MDFe.GetHashCode().ToString(), TorrelioJobType.NFe.GetHashCode().ToString() });

            string cnpjEmit;
            string model;
            string serie;
            string docNumber;
            string emissionType;

            // The emitter CNPJ, model, series, number and emission type are taken from the access
            // key. The key still carries its prefix at this point; the prefix is removed only
            // later, for the ACCESSKEY comparison.
            HelperXml.GetDocumentNumberFields(documentKey, out cnpjEmit, out model, out serie, out docNumber, out emissionType);

            // Splits the emitter CNPJ into base, order and check digit, which match the three
            // CNPJEMIT columns that are compared separately.
            var cnpjAlfa = HelperXml.GetParamsCNPJAlfa(cnpjEmit);

            // `MAX(PROCESSDATAID)` picks the latest process data for the document, and the outer
            // join then reads its file name. Unlike the first query, this one has no NOLOCK hint.
            string sql = @"SELECT PROCESSFILENAME FROM 
	                                    (SELECT MAX(TP.PROCESSDATAID) PROCESSDATAID
	                                        FROM TBLOGDOCUMENT TLD
	                                        INNER JOIN TBPROCESS TP ON TLD.LOGDOCID = TP.LOGDOCID AND TP.KIND IN ({0})
                                            INNER JOIN TBNDDJOB JOB ON JOB.ID = TLD.JOBID AND JOB.KIND IN ({1})
	                                        WHERE CNPJEMITBASE = {2}CNPJEMITBASE 
                                              AND CNPJEMITORDEM = {2}CNPJEMITORDEM 
                                              AND CNPJEMITDV = {2}CNPJEMITDV
                                              AND MODEL = {2}MODEL
                                              AND EMISSIONTYPE = {2}EMISSIONTYPE
                                              AND SERIE = {2}SERIE
                                              AND DOCUMENTNUMBER = {2}DOCUMENTNUMBER
                                              AND ACCESSKEY = {2}ACCESSKEY
	                                    ) PROCESS
                                    INNER JOIN TBPROCESSDATA TPD ON PROCESS.PROCESSDATAID = TPD.PROCESSDATAID";

            // Placeholder 0 is the kind list, 1 is the job type list and 2 is the parameter
            // prefix.
            sql = string.Format(sql, sbProcessTypeParam.ToString(), jobtypes, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            documentKey = documentKey.RemoveDocumentKeyPrefix();

            // Any missing part of the CNPJ is sent as DBNull rather than zero.
            parameters.Add("CNPJEMITBASE", cnpjAlfa.CnpjBase.HasValue ? cnpjAlfa.CnpjBase.Value : (object)DBNull.Value);
            parameters.Add("CNPJEMITORDEM", cnpjAlfa.CnpjOrdem.HasValue ? cnpjAlfa.CnpjOrdem.Value : (object)DBNull.Value);
            parameters.Add("CNPJEMITDV", cnpjAlfa.CnpjDv.HasValue ? Convert.ToInt32(cnpjAlfa.CnpjDv.Value) : (object)DBNull.Value);
            // Blank key fields fall back to 0. Non-numeric text makes the `Convert` calls throw.
            parameters.Add("MODEL", !String.IsNullOrWhiteSpace(model) ? Convert.ToInt16(model) : 0);
            parameters.Add("EMISSIONTYPE", !String.IsNullOrWhiteSpace(emissionType) ? Convert.ToInt16(emissionType) : 0);
            parameters.Add("SERIE", String.IsNullOrWhiteSpace(serie) ? 0 : Convert.ToInt32(serie));
            parameters.Add("DOCUMENTNUMBER", String.IsNullOrWhiteSpace(docNumber) ? 0 : Convert.ToInt64(docNumber));
            parameters.Add("ACCESSKEY", documentKey);

            var objResult = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            // An empty string stands for "not found", so callers do not need to check for null.
            return objResult == null ? string.Empty : objResult.ToString();

        }
        /// <summary>
        /// Same lookup as `GetInputFileNameByDocumentKey`, but it filters only by document number
        /// and series against the fixed emission job types. Documents from different emitters that
        /// share a number and series therefore compete, and the highest PROCESSDATAID wins.
        /// </summary>
        public string GetInputFileNameByNdocAndSerie(int nCTIni, short serie, List<ProcessorEnum> processTypeList)
        {

            StringBuilder sbProcessTypeParam = new StringBuilder();
            for (int i = 0; i < processTypeList.Count; i++)
            {
                if (i > 0)
                    sbProcessTypeParam.Append(",");

                sbProcessTypeParam.Append(processTypeList[i].GetHashCode());
            }

            var jobtypes = String.Join(",", new List<String> { TorrelioJobType.CCe.GetHashCode().ToString(), TorrelioJobType.CTE_ANUL.GetHashCode().ToString(), TorrelioJobType.CTe.GetHashCode().ToString(), TorrelioJobType.CTE_MULTIMODAL.GetHashCode().ToString(), TorrelioJobType.CCe.GetHashCode().ToString(), TorrelioJobType.CTeOS.GetHashCode().ToString(), TorrelioJobType.MDFe.GetHashCode().ToString(), TorrelioJobType.NFe.GetHashCode().ToString() });

            string sql = @"SELECT PROCESSFILENAME FROM 
	                                    (SELECT MAX(TP.PROCESSDATAID) PROCESSDATAID
	                                        FROM TBLOGDOCUMENT TLD
	                                        INNER JOIN TBPROCESS TP ON TLD.LOGDOCID = TP.LOGDOCID AND TP.KIND IN ({0})
                                            INNER JOIN TBNDDJOB JOB ON JOB.ID = TLD.JOBID AND JOB.KIND IN ({1})
	                                        WHERE DOCUMENTNUMBER = {2}DOCNUMBER AND SERIE = {2}SERIE
	                                    ) PROCESS
                                    INNER JOIN TBPROCESSDATA TPD ON PROCESS.PROCESSDATAID = TPD.PROCESSDATAID";

            sql = string.Format(sql, sbProcessTypeParam.ToString(), jobtypes, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("DOCNUMBER", nCTIni);
            parameters.Add("SERIE", serie);

            var objResult = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            return objResult == null ? string.Empty : objResult.ToString();

        }

        /// <summary>
        /// Appends to `processIdsReprocess` the process ids of B2B deliveries that failed and are
        /// due again, and returns how many were appended. The list is not cleared first, so ids
        /// from earlier calls stay in it.
        /// </summary>
        public long GetProcessB2BForAutomaticReprocess(long jobId, int B2BErrorMaxAttempt, int B2BErrorIntervalAttempt, ref List<long> processIdsReprocess)
        {
            long count = 0;

            // Both the hint and `OPTION(RECOMPILE)` apply to SQL Server only; every other provider
            // gets empty strings in their place.
            string nolock = DatabaseContext.Instance.Provider is ConnectorSqlServerProvider ? "WITH(NOLOCK)" : string.Empty;

            string option = DatabaseContext.Instance.Provider is ConnectorSqlServerProvider ? "OPTION(RECOMPILE)" : string.Empty;


            string sql = string.Empty;

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);

            // Selects the failed B2B, B2B event, notification and directory processes of the job
            // that logged one of the three B2B error messages. Rows are grouped by document and
            // end date, and each group keeps its highest process id. The HAVING clause divides the
            // row count of a group by three before comparing it with `B2BErrorMaxAttempt`.
            sql = @"SELECT
                                LOGDOCID, MAX(PROCESSID) PROCESSID, ENDDATE
                           FROM (   
                                SELECT 
                                    PRO.LOGDOCID, PRO.PROCESSID, PRO.ENDDATE 
                                FROM 
                                    TBPROCESS PRO {1}
                                INNER JOIN TBLOGDOCMESSAGE DOC {1} ON DOC.PROCESSID = PRO.PROCESSID 
                                WHERE 
                                    PRO.JOBID = {0}JOBID AND PRO.KIND IN ({0}B2B, {0}B2BEVENT, {0}B2BEVENTNOTIFY, {0}B2BDIRECTORY, {0}B2BEVENTDIRECTORY) AND PRO.PROCESSSTATUS IN ({0}PROCESSEDWITHERROR) AND MSGCODE IN ({0}MSGSENDB2BERROR, {0}MSGNOTIFICATIONSENDB2BERROR, {0}PROCESSOB2BDIRETORIOERRO)
                                ) TBRESULT
                           GROUP BY LOGDOCID, ENDDATE
                           HAVING (COUNT(TBRESULT.PROCESSID) / 3) <= {0}B2BMAXATTEMPT {2}";

            parameters.Add("JOBID", jobId);
            parameters.Add("B2B", ProcessorEnum.B2B.GetHashCode());
            parameters.Add("B2BEVENT", ProcessorEnum.B2BEvent.GetHashCode());
            parameters.Add("B2BEVENTNOTIFY", ProcessorEnum.EmailEventNotify.GetHashCode());
            parameters.Add("B2BDIRECTORY", ProcessorEnum.B2BDirectory.GetHashCode());
            parameters.Add("B2BEVENTDIRECTORY", ProcessorEnum.B2BEventDirectory.GetHashCode());
            parameters.Add("PROCESSEDWITHERROR", NewProcessStatus.Error.GetHashCode());
            parameters.Add("MSGSENDB2BERROR", JalvaTec.eFormsMessages.Messages.MSGSENDB2BERROR.GetHashCode());
            parameters.Add("MSGNOTIFICATIONSENDB2BERROR", JalvaTec.eFormsMessages.Messages.MSGNOTIFICATIONSENDB2BERROR.GetHashCode());
            parameters.Add("PROCESSOB2BDIRETORIOERRO", JalvaTec.eFormsMessages.Messages.ProcessoB2BDiretorioErro.GetHashCode());
            parameters.Add("B2BMAXATTEMPT", B2BErrorMaxAttempt);

            // Placeholder 0 is the parameter prefix, 1 is the NOLOCK hint and 2 is the trailing
            // query option.
            sql = string.Format(sql, dbProvider.DBParameterPrefix(), nolock, option);

            DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                // A group is retried only after `B2BErrorIntervalAttempt` minutes have passed
                // since its end date. For example, with 30 minutes, a failure that ended at 10:00
                // becomes eligible after 10:30.
                if (DateTime.Now > Convert.ToDateTime(row["ENDDATE"]).AddMinutes(B2BErrorIntervalAttempt))
                {
                    processIdsReprocess.Add(Convert.ToInt64(row["PROCESSID"]));
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// Returns the processes of NFe and MDFe jobs run by this executor that carry an
        /// AutoReprocess or AutoCancReprocess status dated now or earlier.
        /// </summary>
        public List<NewProcessVO> GetProcessRejectedForAutomaticReprocess(long executorId)
        {
            string sql = @"SELECT DS.PROCESSID 
                                  FROM TBLOGDOCUMENTSTATUS DS 
                                       INNER JOIN TBPROCESS PRO ON DS.PROCESSID = PRO.PROCESSID
                                       INNER JOIN TBNDDJOB JOB ON JOB.ID = PRO.JOBID                                                                  
                                  WHERE PRO.JOBID IN (SELECT ID FROM TBNDDJOB WHERE THREADID = {0}THREADID) AND JOB.KIND IN ({0}NFEJOBKIND, {0}MDFEJOBKIND) AND DS.KIND IN ({0}AUTOREPROCESSKIND, {0}AUTOCANCREPROCESSKIND) AND DS.DATESTATUS <= {0}DATESEARCH";
            
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            // Dates up to the present moment are included, so statuses scheduled for the future
            // are picked up only once their time has come.
            DataBaseParameters parameters = new DataBaseParameters(dbProvider)
            {
                {"THREADID", executorId},
                {"NFEJOBKIND", TorrelioJobType.NFe.GetHashCode()},
                {"MDFEJOBKIND", TorrelioJobType.MDFe.GetHashCode()},
                {"AUTOREPROCESSKIND", LogDocumentStatusEnum.AutoReprocess.GetHashCode()},
                {"AUTOCANCREPROCESSKIND", LogDocumentStatusEnum.AutoCancReprocess.GetHashCode()},
                {"DATESEARCH", DateTime.Now}
            };

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
            List<NewProcessVO> processes = new List<NewProcessVO>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                long processId = Convert.ToInt64(row["PROCESSID"]);
                // A process can have several matching status rows, so each process id is loaded
                // only once. A `GetProcess` result of null is simply dropped.
                if (processes.All(x => x.ProcessID != processId))
                {
                    NewProcessVO process = GetProcess(processId);
                    if (process != null) processes.Add(process);
                }
            }
            return processes;
        }

        /// <summary>
        /// Returns the distinct ids of processes that carry an AutoReprocess or AutoCancReprocess
        /// status dated now or earlier. It looks only at jobs of kind 9, 10 or 11 that have an
        /// entry executor, optionally narrowed to `jobIds`.
        /// </summary>
        public List<long> GetEntryProcessRejectedForAutomaticReprocess(List<int> jobIds)
        {
            string nolock = DatabaseContext.Instance.Provider is ConnectorSqlServerProvider ? "WITH(NOLOCK)" : string.Empty; 

            string sql = @"SELECT DS.PROCESSID 
                                  FROM TBLOGDOCUMENTSTATUS DS {1}
                                       INNER JOIN TBPROCESS PRO {1} ON DS.PROCESSID = PRO.PROCESSID
                                       INNER JOIN TBNDDJOB JOB ON JOB.ID = PRO.JOBID ";
              
                // This parameter collection is built without the provider, unlike the other
                // methods in this file.
                DataBaseParameters parameters = new DataBaseParameters
                {
                    {"AUTOREPROCESSKIND", LogDocumentStatusEnum.AutoReprocess.GetHashCode()},
                    {"AUTOCANCREPROCESSKIND", LogDocumentStatusEnum.AutoCancReprocess.GetHashCode()},
                    {"DATESEARCH", DateTime.Now}
                };

                sql += " WHERE PRO.JOBID in (SELECT ID FROM TBNDDJOB WHERE KIND IN (9, 10, 11) AND ENTRYEXECUTORID IS NOT NULL)";

                // A null or empty `jobIds` means no narrowing, so every matching job is searched.
                // Otherwise `GetJobWhereFilter` adds its own parameters to the collection and
                // returns the clause that refers to them.
                if (jobIds != null && jobIds.Count > 0)
                {
                    GetJobWhereFilter(jobIds, ref parameters, out string jobWhereClausule);
                    sql += " AND PRO.JOBID IN (" + jobWhereClausule + ")";
                }
                
                sql += " AND DS.KIND IN ({0}AUTOREPROCESSKIND, {0}AUTOCANCREPROCESSKIND) AND DS.DATESTATUS <= {0}DATESEARCH";

                // The whole text, including the job clause appended above, goes through
                // `string.Format` at this point. Placeholder 0 is the prefix and 1 is the NOLOCK
                // hint.
                sql = string.Format(sql, dbProvider.DBParameterPrefix(), nolock);
            
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);
            List<long> processes = new List<long>();

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                long processId = Convert.ToInt64(row["PROCESSID"]);
                // Status rows can repeat a process id, so only the first occurrence is kept, in
                // query order.
                if (!processes.Contains(processId))
                {
                    processes.Add(processId);
                }
            }

            return processes;
        }

        /// <summary>
        /// Inserts one TBRECOPI row per DTO, using only the first request of each DTO. A DTO with
        /// no requests throws. The rows are written one at a time inside the current transaction,
        /// so a failure partway leaves the earlier inserts to that transaction's outcome.
        /// </summary>
        public virtual void InsertRecopiProcesses(List<RecopiDTO> processes)
        {
            string sqlInsert;
            DataBaseParameters parameters;

            sqlInsert = @"INSERT INTO TBRECOPI(JOBID, INTERNALID, REQUESTXML, STATUS, PROCESSDATE, TPOP, ORIGUF, DESTUF, CSTAT, MSGDESCRIPTION,
                                                   CNPJORIGSTR, CNPJORIGBASE, CNPJORIGORDEM, CNPJORIGDV,
                                                   CNPJDESTSTR, CNPJDESTBASE, CNPJDESTORDEM, CNPJDESTDV)
                             VALUES({0}JOBID, {0}INTERNALID, {0}REQUESTXML, {0}STATUS, {0}PROCESSDATE, {0}TPOP, {0}ORIGUF, {0}DESTUF, {0}CSTAT, {0}MSGDESCRIPTION,
                                    {0}CNPJORIGSTR, {0}CNPJORIGBASE, {0}CNPJORIGORDEM, {0}CNPJORIGDV,
                                    {0}CNPJDESTSTR, {0}CNPJDESTBASE, {0}CNPJDESTORDEM, {0}CNPJDESTDV)";
            // The SQL text is formatted once and reused, and each row gets a new parameter
            // collection.
            sqlInsert = string.Format(sqlInsert, dbProvider.DBParameterPrefix());

            foreach (RecopiDTO process in processes)
            {
                var request = process.Requests[0];
                var origParams = HelperXml.GetParamsCNPJAlfa(request.CNPJOrig);
                var destParams = HelperXml.GetParamsCNPJAlfa(request.CNPJDest);


                parameters = new DataBaseParameters
                {
                    { "JOBID", process.JobId },
                    { "INTERNALID", process.Requests[0].InternalId },
                    { "REQUESTXML", process.RequestXml },
                    { "STATUS", process.ProcessStatus.GetHashCode() },
                    { "PROCESSDATE", DateTime.Now },
                    { "TPOP", process.Requests[0].TpOp },
                    { "ORIGUF", process.Requests[0].CNPJOrigUF },
                    { "DESTUF", process.Requests[0].CNPJDestUF },                   
                };

                // A missing general error status is stored as NULL rather than zero.
                if (process.GeneralErrorStatus.HasValue) parameters.Add("CSTAT", process.GeneralErrorStatus.Value); else parameters.Add("CSTAT", DBNull.Value);

                parameters.Add("MSGDESCRIPTION", process.GeneralErrorDescription);

                // Each CNPJ is stored both as the original string and split into base, order and
                // check digit, with a NULL in any part that could not be parsed.
                parameters.Add("CNPJORIGSTR", request.CNPJOrig);
                parameters.Add("CNPJORIGBASE", origParams.CnpjBase.HasValue ? origParams.CnpjBase.Value : (object)DBNull.Value);
                parameters.Add("CNPJORIGORDEM", origParams.CnpjOrdem.HasValue ? origParams.CnpjOrdem.Value : (object)DBNull.Value);
                parameters.Add("CNPJORIGDV", origParams.CnpjDv.HasValue ? Convert.ToInt32(origParams.CnpjDv.Value) : (object)DBNull.Value);
                
                parameters.Add("CNPJDESTSTR", request.CNPJDest);
                parameters.Add("CNPJDESTBASE", destParams.CnpjBase.HasValue ? destParams.CnpjBase.Value : (object)DBNull.Value);
                parameters.Add("CNPJDESTORDEM", destParams.CnpjOrdem.HasValue ? destParams.CnpjOrdem.Value : (object)DBNull.Value);
                parameters.Add("CNPJDESTDV", destParams.CnpjDv.HasValue ? Convert.ToInt32(destParams.CnpjDv.Value) : (object)DBNull.Value);

                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlInsert, parameters, false);
            }
        }
    }
}

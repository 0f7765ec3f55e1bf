/*
 * Reads pending work from TBPROCESS, joined with TBPROCESSDATA, TBLOGDOCUMENT and in most reads
 * TBEVENT, and draws new process ids from MariaDB sequences. Each reader runs one SELECT, fills a
 * NewProcessVO per row through the base's FillProcess, then passes the rows through the base's
 * decompression before returning them as a list or a queue. Every query this class runs uses the
 * base's dbConnection and dbTransaction, so it takes part in whatever transaction the caller has
 * open. Some filters are bound as parameters under the provider's prefix, while others are numbers
 * written straight into the SQL text; GetPendingEntryQuery only returns a template for the caller
 * to fill.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.Recopi;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.DAO.Core;
using JalvaTec.eForms.VO.Job;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the process DAO: the shared SQL of AbstractProcessDAOImpl, with the
    /// ids drawn from the TBPROCESS_SEQ and TBPROCESSDATA_SEQ sequences and the pending reads
    /// capped by LIMIT where the other engines use TOP, FIRST or ROWNUM.
    /// </summary>
    public class MySqlProcessDAOImpl : AbstractProcessDAOImpl
    {
        /// <summary>
        /// NEXTVAL advances TBPROCESS_SEQ by one on each call and returns the new value; GetLong
        /// converts the scalar the provider returns into a long.
        /// </summary>
        public override long GetNewProcessID()
        {
            return GetLong(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, "SELECT NEXTVAL(TBPROCESS_SEQ)"));
        }

        /// <summary>
        /// The same as GetNewProcessID, but it draws from TBPROCESSDATA_SEQ, which numbers the
        /// TBPROCESSDATA rows separately from TBPROCESS.
        /// </summary>
        public override long GetNewProcessDataID()
        {
            return GetLong(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, "SELECT NEXTVAL(TBPROCESSDATA_SEQ)"));
        }

        /// <summary>
        /// Returns the 500 lowest-id not-processed rows for the given jobs. When events is true it uses the
        /// event integration kinds, otherwise the pending outbound kinds. lstJobs must not be
        /// empty, because its ids form the IN list.
        /// </summary>
        public override List<NewProcessVO> GetPendingProcess(List<TorrelioJobVO> lstJobs, bool events)
        {
            List<NewProcessVO> lstProcess = new List<NewProcessVO>();
            // Jobs with ids 3 and 7 give "3,7", which string.Format places into the IN list as
            // literal text rather than as parameters.
            String jobListString = String.Join(",", lstJobs.Select(x => x.id));

            // The TE derived table groups TBEVENT by PROCESSDATAID, TPEVENTO and NSEQ and keeps
            // the highest EVENTID of each group. A process whose data has events of two kinds
            // therefore still comes back as two rows. ORDER BY runs before LIMIT, so the 500 rows
            // are the lowest PROCESSIDs that match.
            string Query = @"SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, 
                           TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, TL.ACCESSKEY, TE.EVENTID, TE.TPEVENTO, TE.NSEQ
                           FROM TBPROCESS TP
                           LEFT JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                           LEFT JOIN TBLOGDOCUMENT TL ON TP.LOGDOCID = TL.LOGDOCID
                           LEFT OUTER JOIN (
                                 select distinct PROCESSDATAID, TPEVENTO, NSEQ, max(EVENTID) as EVENTID from TBEVENT group by PROCESSDATAID, TPEVENTO, NSEQ) TE 
                                    ON TP.PROCESSDATAID = TE.PROCESSDATAID 
                           WHERE
                                 TP.PROCESSSTATUS = {0} AND
                                 TP.KIND IN  ({1}) AND
                                 TP.JOBID IN ({2})
                           ORDER BY TP.PROCESSID
                           LIMIT 500";
            // {0} receives the numeric value of NotProcessed, {1} a kind list that the base builds
            // and that depends on events, and {2} the job ids. All three become literal text in
            // the SQL.
            Query = string.Format(Query, NewProcessStatus.NotProcessed.GetHashCode(), events ? GetEventIntegrationProcessTypes() : GetProcessTypesToPendingSearchOnOutJobs(), jobListString);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, Query);

            // FillProcess copies the row's columns into the new VO. Every reader in this class
            // passes false as its third argument.
            foreach (DataRow dataRow in ds.Tables[0].Rows)
            {
                NewProcessVO processVO = new NewProcessVO();
                FillProcess(dataRow, processVO, false);
                lstProcess.Add(processVO);
            }

            // Sorting again by ProcessID keeps the result in ascending order, whatever order
            // DeCompressProcessList hands back.
            List<NewProcessVO> lstResult = DeCompressProcessList(lstProcess).OrderBy(x => x.ProcessID).ToList();

            return lstResult;
        }

        /// <summary>
        /// Selects rows with status 0 or 5 and kind 106 or 168 whose job's TBNDDJOB.THREADID equals
        /// executorID, and only those with PROCESSID above sinceId. Because the rows are ordered by
        /// PROCESSID and capped at 500, a caller can page through them: pass 0 first, and if the
        /// last row returned has id 1500, pass 1500 on the next call. Both arguments are longs, so
        /// only digits are concatenated into the text. TP.* and TPD.* each bring their own
        /// PROCESSDATAID column.
        /// </summary>
        public override List<NewProcessVO> GetPendingProcessByExecutor(long executorID, long sinceId)
        {
            List<NewProcessVO> lstProcess = new List<NewProcessVO>();

            string Query = @"SELECT TP.*, TPD.*, TL.ACCESSKEY, TE.EVENTID, TE.TPEVENTO, TE.NSEQ
                           FROM TBPROCESS TP
                           LEFT JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                           LEFT JOIN TBLOGDOCUMENT TL ON TP.LOGDOCID = TL.LOGDOCID
                           LEFT OUTER JOIN (select distinct PROCESSDATAID, TPEVENTO, NSEQ, max(EVENTID) as EVENTID from TBEVENT group by PROCESSDATAID, TPEVENTO, NSEQ) TE ON TP.PROCESSDATAID = TE.PROCESSDATAID 
                           INNER JOIN TBNDDJOB TNJ ON TP.JOBID = TNJ.ID
                           WHERE TP.PROCESSSTATUS IN (0,5)
                           AND TP.KIND IN  (106, 168) 
                           AND TP.PROCESSID > " + sinceId.ToString() + @" 
                           AND TNJ.THREADID = " + executorID.ToString() + @"
                           ORDER BY TP.PROCESSID
                           LIMIT 500";

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, Query);

            foreach (DataRow dataRow in ds.Tables[0].Rows)
            {
                NewProcessVO processVO = new NewProcessVO();
                FillProcess(dataRow, processVO, false);
                lstProcess.Add(processVO);
            }

            List<NewProcessVO> lstResult = DeCompressProcessList(lstProcess).OrderBy(x => x.ProcessID).ToList();

            return lstResult;
        }

        /// <summary>
        /// Unlike the TE subquery in GetPendingProcess, this joins TBEVENT directly, so a process
        /// yields one row per event it has. It reads up to 4000 rows, binds all three filters as
        /// parameters, and keeps the SQL's PROCESSID order instead of sorting again after
        /// decompression.
        /// </summary>
        public override List<NewProcessVO> GetPendingEntryStatusValidationProcess(Int64 jobId)
        {
            List<NewProcessVO> lstProcess = new List<NewProcessVO>();

            string Query = @"SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, 
                           TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, 
                           TL.ACCESSKEY, TE.EVENTID, TE.TPEVENTO, TE.NSEQ
                           FROM TBPROCESS TP
                                LEFT JOIN TBLOGDOCUMENT TL ON  TP.LOGDOCID = TL.LOGDOCID
					            LEFT JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                                LEFT JOIN TBEVENT TE ON TP.PROCESSDATAID = TE.PROCESSDATAID
                           WHERE
                                TP.PROCESSSTATUS = {0}PROCESSSTATUS AND
                                TP.KIND = {0}KIND AND
                                TP.JOBID = {0}JOBID
                           ORDER BY PROCESSID ASC
                           LIMIT 4000";
            // The provider's parameter prefix replaces each {0}, turning "{0}JOBID" into the
            // prefix followed by JOBID. The names added below must match these exactly.
            Query = string.Format(Query, dbProvider.DBParameterPrefix());

            JalvaTec.Core.DAL.DataBaseParameters prms = new JalvaTec.Core.DAL.DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            prms.Add("PROCESSSTATUS", NewProcessStatus.NotProcessed.GetHashCode());
            prms.Add("KIND", ProcessorEnum.EntryStatusValidation.GetHashCode());
            prms.Add("JOBID", jobId);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, Query, prms);

            foreach (DataRow dataRow in ds.Tables[0].Rows)
            {
                NewProcessVO processVO = new NewProcessVO();
                FillProcess(dataRow, processVO, false);
                lstProcess.Add(processVO);
            }

            return DeCompressProcessList(lstProcess);
        }

        /// <summary>
        /// The inner joins leave out any process that has no TBPROCESSDATA row or no TBLOGDOCUMENT
        /// row. Each VO is decompressed on its own and enqueued, so the queue dequeues in ascending
        /// PROCESSID order.
        /// </summary>
        public override Queue<NewProcessVO> GetPendingB2BProcess(List<int> jobIdList)
        {
            List<ProcessorEnum> processorTypeEnumList = new List<ProcessorEnum>()
                                                        {
                                                            ProcessorEnum.B2B
                                                            , ProcessorEnum.B2BEvent
                                                            , ProcessorEnum.EmailEventNotify
                                                            , ProcessorEnum.B2BTicket
                                                        };

            Queue<NewProcessVO> outputQueue = new Queue<NewProcessVO>();
            string jobIds = string.Join(",", jobIdList);
            // The enum kinds are written as their numeric values, for example "a,b,c,d" for the
            // four kinds listed above; they are not bound as parameters.
            string processorTypeList = string.Join(",", processorTypeEnumList.Select(x => x.GetHashCode()));

            string Query = @"SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, TP.REGISTRYPROCESSID, 
                           TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, TL.ACCESSKEY
                           FROM TBPROCESS TP
                           INNER JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                           INNER JOIN TBLOGDOCUMENT TL ON TP.LOGDOCID = TL.LOGDOCID
                           WHERE TP.JOBID IN ({0}) AND TP.KIND IN ({1}) AND TP.PROCESSSTATUS = 0
                           ORDER BY TP.PROCESSID ASC
                           LIMIT 500";

            Query = string.Format(Query, jobIds, processorTypeList);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, Query);

            foreach (DataRow dataRow in ds.Tables[0].Rows)
            {
                NewProcessVO processVO = new NewProcessVO();

                FillProcess(dataRow, processVO, false);

                outputQueue.Enqueue(DeCompressProcess(processVO));
            }

            return outputQueue;
        }

        /// <summary>
        /// This has the same shape as GetPendingB2BProcess, limited to the two alert kinds.
        /// </summary>
        public override Queue<NewProcessVO> GetPendingB2BAlertProcess(List<int> jobIdList)
        {
            List<ProcessorEnum> processorTypeEnumList = new List<ProcessorEnum>()
                                                        {
                                                            ProcessorEnum.FSDAPrintBlockAlert,
                                                            ProcessorEnum.FSDAPrintBlockComunicationOnlineAlert
                                                        };

            Queue<NewProcessVO> outputQueue = new Queue<NewProcessVO>();
            string jobIds = string.Join(",", jobIdList);
            string processorTypeList = string.Join(",", processorTypeEnumList.Select(x => x.GetHashCode()));

            string Query = @"SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, TP.REGISTRYPROCESSID, 
                           TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, TL.ACCESSKEY
                           FROM TBPROCESS TP
                           INNER JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                           INNER JOIN TBLOGDOCUMENT TL ON TP.LOGDOCID = TL.LOGDOCID
                           WHERE TP.JOBID IN ({0}) AND TP.KIND IN ({1}) AND TP.PROCESSSTATUS = 0
                           ORDER BY TP.PROCESSID ASC
                           LIMIT 500";

            Query = string.Format(Query, jobIds, processorTypeList);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, Query);

            foreach (DataRow dataRow in ds.Tables[0].Rows)
            {
                NewProcessVO processVO = new NewProcessVO();

                FillProcess(dataRow, processVO, false);

                outputQueue.Enqueue(DeCompressProcess(processVO));
            }

            return outputQueue;
        }

        /// <summary>
        /// There is no job filter here: it takes the 500 lowest-id not-processed rows of kinds 189
        /// and 190 across all jobs.
        /// </summary>
        public override Queue<NewProcessVO> GetPendingB2BDirectoryProcess()
        {
            Queue<NewProcessVO> outputQueue = new Queue<NewProcessVO>();

            string Query = @"SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, TP.REGISTRYPROCESSID, 
                           TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, TL.ACCESSKEY
                           FROM TBPROCESS TP
                           INNER JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                           INNER JOIN TBLOGDOCUMENT TL ON TP.LOGDOCID = TL.LOGDOCID
                           WHERE TP.KIND IN (189, 190) AND TP.PROCESSSTATUS = 0
                           ORDER BY TP.PROCESSID ASC
                           LIMIT 500";

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, Query);

            foreach (DataRow dataRow in ds.Tables[0].Rows)
            {
                NewProcessVO processVO = new NewProcessVO();
                FillProcess(dataRow, processVO, false);
                outputQueue.Enqueue(DeCompressProcess(processVO));
            }

            return outputQueue;
        }

        /// <summary>
        /// Returns an unformatted template: callers supply {0} job ids, {1} status and {2} kinds.
        /// There is no ORDER BY, and TBEVENT joins give one row per event. The parentheses let the
        /// caller join several templates with UNION while each keeps its LIMIT.
        /// </summary>
        public override string GetPendingEntryQuery()
        {
            // The placeholder order differs from GetPendingProcess, with job ids at {0} and kinds
            // at {2}. Because there is no ORDER BY before LIMIT 4000, the server decides which
            // rows fill the cap when more match.
            return @"(SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, 
                           TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, 
                           TL.ACCESSKEY, TE.EVENTID, TE.TPEVENTO, TE.NSEQ
                           FROM TBPROCESS TP
                                LEFT JOIN TBLOGDOCUMENT TL ON  TP.LOGDOCID = TL.LOGDOCID
					            LEFT JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                                LEFT JOIN TBEVENT TE ON TP.PROCESSDATAID = TE.PROCESSDATAID
                           WHERE
                                TP.JOBID IN ({0}) AND
                                TP.PROCESSSTATUS = {1} AND
                                TP.KIND IN ({2})
                           LIMIT 4000)";
        }

        /// <summary>
        /// The oldest documentQuantity not-processed Recopi requests of the given jobs, capped by LIMIT
        /// where the shared form uses TOP.
        /// </summary>
        public override List<RecopiVO> FindRecopiRequestsToProcess(int documentQuantity, List<int> jobIdList)
        {
            // A null or empty list returns an empty list before any SQL is built, so the query
            // below never gets an empty IN list.
            if (jobIdList == null || jobIdList.Count == 0)
                return new List<RecopiVO>();

            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add("STATUS", NewProcessStatus.NotProcessed.GetHashCode());
            parameters.Add("DOCUMENTQUANTITY", documentQuantity);
            var jobs = new List<string>();
            // Each job id gets its own numbered parameter. For the list [4, 9] the placeholders
            // are "{0}JOBID1,{0}JOBID2", bound to 4 and 9. These placeholders are joined into the
            // format string before string.Format runs, so the same call fills in their prefix.
            for (int i = 0; i < jobIdList.Count; i++)
            {
                jobs.Add("{0}JOBID" + (i + 1));
                parameters.Add("JOBID" + (i + 1), jobIdList[i]);
            }

            // The row count is bound as DOCUMENTQUANTITY and used in LIMIT. ORDER BY ID ASC makes
            // the rows returned the oldest matching requests.
            string query = string.Format(@"SELECT ID, JOBID, INTERNALID, REQUESTXML, RETXML, STATUS, PROCESSDATE, TPOP, NPROT, CNPJORIGSTR, ORIGUF, CNPJDESTSTR, DESTUF, CSTAT, MSGDESCRIPTION
                                FROM TBRECOPI WHERE STATUS = {0}STATUS AND JOBID IN(" + string.Join(",", jobs) + ") ORDER BY ID ASC LIMIT {0}DOCUMENTQUANTITY", dbProvider.DBParameterPrefix());

            DataSet dataset = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);
            // Each row is mapped by the base's BuildRecopiRegister, and the list keeps the query's
            // ascending ID order.
            return dataset.Tables[0].Rows.Cast<DataRow>().Select(BuildRecopiRegister).ToList();
        }
    }
}

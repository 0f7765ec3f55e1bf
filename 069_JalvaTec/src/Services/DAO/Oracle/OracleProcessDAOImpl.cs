/*
 * Handles Oracle storage for the processing queue. It inserts process rows with their compressed
 * payloads, reads pending processes for several groups of workers, searches processed registry
 * items, and writes and reads TBRECOPI request rows. Every method runs on the inherited
 * dbConnection and dbTransaction, so its reads and writes become part of whatever transaction the
 * caller opened. AddProcess takes ids from the Oracle sequences first, then inserts the payload
 * row and then the process row that points to it. The pending readers map each row through
 * FillProcess and then run DeCompressProcessList or DeCompressProcess before handing results back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.Core.DAL;
using JalvaTec.Services.Business.Process;
using System.Data;
using System.Data.OracleClient;
using JalvaTec.Services.Util;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Util;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.Services.Business.Processor.Core;
using System.Text.RegularExpressions;
using JalvaTec.Services.DAO.Core;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.eForms.VO.Util;
using JalvaTec.eForms.Services.Business.Recopi;

namespace JalvaTec.Services.DAO.Oracle
{
    /// <summary>
    /// Oracle implementation of AbstractProcessDAOImpl. Queries either embed Oracle syntax such as
    /// ROWNUM and sequence NEXTVAL, or build OracleParameter objects with explicit OracleType
    /// values, so the class is tied to System.Data.OracleClient.
    /// </summary>
    public class OracleProcessDAOImpl : AbstractProcessDAOImpl
    {
        /// <summary>
        /// Reads the next value of TBPROCESS_SEQ inside the current transaction. Oracle sequence
        /// values are not returned on rollback, so process ids can have gaps but two calls never
        /// get the same value.
        /// </summary>
        public override long GetNewProcessID()
        {
            return GetLong(DataBaseHelper.ExecuteScalar(dbConnection,
                                                        dbTransaction,
                                                        CommandType.Text,
                                                        @"SELECT TBPROCESS_SEQ.NEXTVAL FROM DUAL"));
        }

        /// <summary>
        /// Same pattern as GetNewProcessID, but for TBPROCESSDATA_SEQ, which holds the ids of the
        /// payload rows that process rows refer to.
        /// </summary>
        public override long GetNewProcessDataID()
        {
            return GetLong(DataBaseHelper.ExecuteScalar(dbConnection,
                                                        dbTransaction,
                                                        CommandType.Text,
                                                        @"SELECT TBPROCESSDATA_SEQ.NEXTVAL FROM DUAL"));
        }

        public override void UpdateProcessData(NewProcessVO process)
        {
            throw new NotSupportedException();
        }

        public override void UpdateProcess(NewProcessVO process)
        {
            throw new NotSupportedException();
        }

        public override void UpdateEventProcess(EventProcessorVO process)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Inserts one process, and a payload row when needed, then stores the new id in
        /// process.ProcessID and returns it. It may also change process.InputFileName and
        /// process.ProcessDataID, so the caller's object does not stay as it was passed in.
        /// </summary>
        public override long AddProcess(NewProcessVO process)
        {
            // The pulse runs before any database work, so it still happens if one of the inserts
            // below throws.
            ThreadIntervalManager.Instance.Pulse(ProcessTypeEnum.Integration);

            DataBaseParameters parameters = new DataBaseParameters();

            // The process id is reserved before the payload insert. If a later insert fails, this
            // sequence value stays unused.
            long id = GetNewProcessID();

            // When either document text begins with '<', a ".txt" match in the file name is
            // replaced with ".xml", ignoring case. For example "NOTA.TXT" becomes "NOTA.xml".
            // InputFileName must not be null in this case, because Regex.Replace rejects a null
            // input.
            if ((!string.IsNullOrEmpty(process.OriginalDocument) && process.OriginalDocument.StartsWith("<")) ||
                (!string.IsNullOrEmpty(process.Document) && process.Document.StartsWith("<")))
                process.InputFileName = Regex.Replace(process.InputFileName, ".txt", ".xml", RegexOptions.IgnoreCase);

            // Because && binds tighter than ||, this reads as (not
            // ColdUpdateRelated/IntegrationProcEventRule35 and ProcessDataID == -1) or (an
            // EntrySearchEvents kind with a non-empty DocumentDeCompressed). For example, an
            // EntrySearchEventsNFe process that already has ProcessDataID 42 still enters this
            // branch when DocumentDeCompressed has text, while a ColdUpdateRelated process never
            // does.
            if (!process.ProcessorType.IsEqualsAny(
                    ProcessorEnum.ColdUpdateRelated,
                    ProcessorEnum.IntegrationProcEventRule35)
                && process.ProcessDataID == -1
                || process.ProcessorType.IsEqualsAny(
                        ProcessorEnum.EntrySearchEventsNFe, 
                        ProcessorEnum.EntrySearchEventsCTe, 
                        ProcessorEnum.EntrySearchEventsCTeOS) 
                && !string.IsNullOrEmpty(process.DocumentDeCompressed))
            {
                // A new payload id is always taken here, even if the process already carried one
                // through the second half of the condition. The value written later to
                // P_PROCESSDATAID is this new id.
                process.ProcessDataID = this.GetNewProcessDataID();
                // The encoding is chosen per job and is used for both the main document and
                // ExtraDoc, so both are compressed the same way.
                var encoding = EncodingManager.GetEncodingToCompress(process.JobID);
                string doc;
                // Registry kinds store OriginalDocument. Every other kind stores Document, or
                // DocumentDeCompressed when Document is null or empty.
                if (process.ProcessorType.IsEqualsAny(ProcessorEnum.Registry, ProcessorEnum.RegistryEvent))
                {
                    doc = JalvaTec.Util.Compression.Compress(process.OriginalDocument, encoding);
                }
                else
                {
                    // If Document is empty, the uncompressed copy is compressed in its place. No
                    // check is made here that DocumentDeCompressed itself has content.
                    doc = String.IsNullOrEmpty(process.Document)
                              ? JalvaTec.Util.Compression.Compress(process.DocumentDeCompressed, encoding)
                              : JalvaTec.Util.Compression.Compress(process.Document, encoding);
                }
                
                
                OracleParameter p1 = new OracleParameter("P_PROCESSDATAID", process.ProcessDataID);
                p1.OracleType = OracleType.Number;
                p1.Direction = ParameterDirection.Input;
                parameters.Add(p1);

                var p2 = new OracleParameter("P_DOCUMENTLEGACY", doc);
                p2.OracleType = OracleType.Clob;
                p2.Direction = ParameterDirection.Input;
                parameters.Add(p2);

                // A null file name is sent as DBNull.Value so the column is written as NULL. An
                // empty string is passed through unchanged.
                Object obj = null;
                if (process.InputFileName == null)
                    obj = DBNull.Value;
                else
                    obj = process.InputFileName;

                var p7 = new OracleParameter("P_PROCESSFILENAME", obj);
                p7.OracleType = OracleType.VarChar;
                p7.Direction = ParameterDirection.Input;
                parameters.Add(p7);

                // ExtraDoc is optional. Null becomes a NULL CLOB, and anything else, including an
                // empty string, is compressed with the job encoding.
                if (process.ExtraDoc == null)
                    obj = DBNull.Value;
                else
                    obj = JalvaTec.Util.Compression.Compress(process.ExtraDoc, encoding);

                var p8 = new OracleParameter("P_EXTRADOC", obj);
                p8.OracleType = OracleType.Clob;
                p8.Direction = ParameterDirection.Input;
                parameters.Add(p8);

                // The payload row is inserted through ADDPROCESSDATA before ADDPROCESS because the
                // process row refers to this ProcessDataID.
                DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, "ADDPROCESSDATA", parameters);
            }

            // The same parameter collection is reused for the process insert. Clearing it drops
            // the four payload parameters so they are not sent to ADDPROCESS.
            parameters.Clear();

            OracleParameter prm01 = new OracleParameter("P_PROCESSID", id);
            prm01.OracleType = OracleType.Number;
            prm01.Direction = ParameterDirection.Input;
            parameters.Add(prm01);

            Object val = null;
            // -1 is the "no payload" marker and is written as NULL. Any other value, including 0,
            // is stored as is.
            if (process.ProcessDataID == -1)
                val = DBNull.Value;
            else
                val = process.ProcessDataID;

            OracleParameter prm02 = new OracleParameter("P_PROCESSDATAID", val);
            prm02.OracleType = OracleType.Number;
            prm02.Direction = ParameterDirection.Input;
            parameters.Add(prm02);


            OracleParameter prm03 = new OracleParameter("P_JOBID", process.JobID);
            prm03.OracleType = OracleType.Number;
            prm03.Direction = ParameterDirection.Input;
            parameters.Add(prm03);

            // The check here is < 1 rather than == -1, so 0 and all negative log document ids
            // become NULL.
            if (process.LogDocId < 1)
                val = DBNull.Value;
            else
                val = process.LogDocId;

            OracleParameter prm04 = new OracleParameter("P_LOGDOCID", val);
            prm04.OracleType = OracleType.Number;
            prm04.Direction = ParameterDirection.Input;
            parameters.Add(prm04);


            // GetHashCode on an int-based enum returns its underlying integer value, so the status
            // code is what gets stored.
            OracleParameter prm05 = new OracleParameter("P_PROCESSSTATUS", process.Status.GetHashCode());
            prm05.OracleType = OracleType.Number;
            prm05.Direction = ParameterDirection.Input;
            parameters.Add(prm05);

            // Same -1 marker as ProcessDataID. PrinterID 0 would be stored as 0, not NULL.
            if (process.PrinterID == -1)
                val = DBNull.Value;
            else
                val = process.PrinterID;

            OracleParameter prm06 = new OracleParameter("P_PRINTERID", val);
            prm06.OracleType = OracleType.Number;
            prm06.Direction = ParameterDirection.Input;
            parameters.Add(prm06);

            // The start date is the local clock of the machine running this code, not the database
            // server time.
            OracleParameter prm08 = new OracleParameter("P_STARTDATE", DateTime.Now);
            prm08.OracleType = OracleType.Timestamp;
            prm08.Direction = ParameterDirection.Input;
            parameters.Add(prm08);

            // KIND stores the ProcessorEnum integer. The pending queries below filter on these
            // same integers.
            OracleParameter prm10 = new OracleParameter("P_KIND", process.ProcessorType.GetHashCode());
            prm10.OracleType = OracleType.Number;
            prm10.Direction = ParameterDirection.Input;
            parameters.Add(prm10);

            // Like LogDocId, any ConnectionID below 1 is written as NULL.
            if (process.ConnectionID < 1)
                val = DBNull.Value;
            else
                val = process.ConnectionID;

            OracleParameter prm11 = new OracleParameter("P_CONNECTIONID", val);
            prm11.OracleType = OracleType.Number;
            prm11.Direction = ParameterDirection.Input;
            parameters.Add(prm11);

            // RegistryProcessID uses the -1 marker. FindProcessed later joins on this column to
            // find registry processes.
            if (process.RegistryProcessID == -1)
                val = DBNull.Value;
            else
                val = process.RegistryProcessID;

            OracleParameter prm12 = new OracleParameter("P_REGISTRYPROCESSID", val);
            prm12.OracleType = OracleType.Number;
            prm12.Direction = ParameterDirection.Input;
            parameters.Add(prm12);

            
            // Inserts the process row. If this throws, the payload row from above exists only
            // inside the caller's transaction.
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, "ADDPROCESS", parameters);

            // ProcessID is assigned only after ADDPROCESS returns, so a failed insert leaves it
            // unchanged. ProcessDataID, however, may already have been replaced.
            process.ProcessID = id;

            return id;
        }

        /// <summary>
        /// Returns up to 500 not-yet-processed items for the given jobs. The events flag chooses
        /// between the event integration kinds and the outbound pending-search kinds.
        /// </summary>
        public override List<NewProcessVO> GetPendingProcess(List<TorrelioJobVO> lstJobs, bool events)
        {
            List<NewProcessVO> processList = new List<NewProcessVO>();

            List<int> jobsOUT = new List<int>();

            // Only the job ids are needed. They are passed to ConcatJobIdIn, whose result is
            // placed inside an IN (...) clause on TP.JOBID.
            foreach (TorrelioJobVO job in lstJobs)
            {
                jobsOUT.Add(job.id);
            }
            string ConcatJobIdIN = uIO.ConcatJobIdIn(jobsOUT, "TP.JOBID");

            // The TBEVENT subquery groups by PROCESSDATAID, TPEVENTO and NSEQ and keeps the
            // highest EVENTID of each group. A process whose payload has events with two different
            // TPEVENTO/NSEQ pairs therefore comes back as two rows.
            string sql = @"SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, 
                           TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, 
                           TL.ACCESSKEY, TE.EVENTID, TE.TPEVENTO, TE.NSEQ
                           FROM TBPROCESS TP 
                           LEFT JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                           LEFT JOIN TBLOGDOCUMENT TL ON TP.LOGDOCID = TL.LOGDOCID 
                           LEFT JOIN (select distinct PROCESSDATAID, TPEVENTO, NSEQ, max(EVENTID) as EVENTID from TBEVENT group by PROCESSDATAID, TPEVENTO, NSEQ) TE ON TP.PROCESSDATAID = TE.PROCESSDATAID
                           WHERE 
                                 TP.PROCESSSTATUS = {0} AND 
                                 TP.KIND IN  ({1}) AND
                                 (TP.JOBID IN ({2})) AND
                                 ROWNUM < 501
                           ORDER BY PROCESSID ASC";

            // {0} gets the NotProcessed status integer, {1} the comma list of kinds from the
            // chosen helper, and {2} the job id fragment. All three are placed as text, not bound
            // as parameters.
            sql = string.Format(sql, NewProcessStatus.NotProcessed.GetHashCode()
                                   , (events ? GetEventIntegrationProcessTypes() : GetProcessTypesToPendingSearchOnOutJobs())
                                   , ConcatJobIdIN);

            DataSet dsProcess = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

            foreach (DataRow row in dsProcess.Tables[0].Rows)
            {
                NewProcessVO process = new NewProcessVO();
                this.FillProcess(row, process, false);
                processList.Add(process);
            }
            
            // Rows are mapped without decompression first. The whole list is then passed through
            // DeCompressProcessList, and its result is what the caller gets.
            return DeCompressProcessList(processList);
        }

        /// <summary>
        /// Loads up to 4000 NotProcessed EntryStatusValidation items of one job. Unlike the queries
        /// around it, status, kind and job are bound as provider parameters.
        /// </summary>
        public override List<NewProcessVO> GetPendingEntryStatusValidationProcess(long jobId)
        {
            List<NewProcessVO> processList = new List<NewProcessVO>();

            // TBEVENT is joined directly, without grouping, so each matching event row produces
            // its own result row for the same process.
            string Sql = @"SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, 
                           TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC,
                           TL.ACCESSKEY, TE.EVENTID, TE.TPEVENTO, TE.NSEQ
                           FROM TBPROCESS TP
                                LEFT JOIN TBLOGDOCUMENT TL ON  TP.LOGDOCID = TL.LOGDOCID
					            LEFT JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                                LEFT JOIN TBEVENT TE ON TP.PROCESSDATAID = TE.PROCESSDATAID
                           WHERE
                                TP.PROCESSSTATUS = {0}PROCESSSTATUS AND
                                TP.KIND = {0}KIND AND
                                TP.JOBID = {0}JOBID AND
                                ROWNUM < 4001
                           ORDER BY PROCESSID ASC";

            // Only the provider's parameter prefix is placed into the SQL here. For example, with
            // ":" the clause becomes "TP.JOBID = :JOBID".
            Sql = string.Format(Sql, this.dbProvider.DBParameterPrefix());

            // Parameter names must match the placeholder names after the prefix. A missing or
            // misspelled one leaves an unbound placeholder, and the query fails when run.
            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("PROCESSSTATUS", (int)NewProcessStatus.NotProcessed);
            parameters.Add("KIND", (int)ProcessorEnum.EntryStatusValidation);
            parameters.Add("JOBID", jobId);

            DataSet dsProcess = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, Sql, parameters);

            foreach (DataRow row in dsProcess.Tables[0].Rows)
            {
                NewProcessVO process = new NewProcessVO();
                this.FillProcess(row, process, false);
                processList.Add(process);
            }

            return DeCompressProcessList(processList);
        }

        /// <summary>
        /// Matches both status codes 0 and 5 and both listed kinds, and applies them in the inner
        /// id query and again in the outer query. The inner query chooses which ids belong to the
        /// page, and the outer query adds payload, log key and event columns for them.
        /// </summary>
        public override List<NewProcessVO> GetPendingProcessByExecutor(long executorID, long sinceId)
        {
            List<NewProcessVO> processList = new List<NewProcessVO>();

            // Paging cursor: only items with PROCESSID strictly greater than sinceId are read, so
            // passing the last ID seen continues after it. The executor is matched through the
            // job's THREADID. At most the 500 lowest such process ids are returned.
            string sql = @"SELECT TP.*, TPD.*, TL.ACCESSKEY, TE.EVENTID, TE.TPEVENTO, TE.NSEQ
                           FROM TBPROCESS TP 
                           LEFT JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                           LEFT JOIN TBLOGDOCUMENT TL ON TP.LOGDOCID = TL.LOGDOCID 
                           LEFT JOIN (select distinct PROCESSDATAID, TPEVENTO, NSEQ, max(EVENTID) as EVENTID from TBEVENT group by PROCESSDATAID, TPEVENTO, NSEQ) TE ON TP.PROCESSDATAID = TE.PROCESSDATAID
                           INNER JOIN TBNDDJOB TNJ ON TP.JOBID = TNJ.ID
                           WHERE
                                 TP.PROCESSSTATUS IN (0,5) AND
                                 TP.KIND IN  (106, 168) AND
                                 TP.PROCESSID IN (SELECT PROCESSID FROM (SELECT P.PROCESSID FROM TBPROCESS P INNER JOIN TBNDDJOB J ON P.JOBID = J.ID
                                     WHERE P.PROCESSSTATUS IN (0,5) AND P.KIND IN (106, 168) AND P.PROCESSID > " + sinceId.ToString() + @" AND J.THREADID = " + executorID.ToString() + @"
                                     ORDER BY P.PROCESSID) WHERE ROWNUM < 501)
                           ORDER BY PROCESSID ASC";

            // SELECT TP.* and TPD.* both return a PROCESSDATAID column, so the result has it
            // twice. FillProcess is applied to these rows the same way as in the explicit-column
            // queries.
            DataSet dsProcess = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

            foreach (DataRow row in dsProcess.Tables[0].Rows)
            {
                NewProcessVO process = new NewProcessVO();
                this.FillProcess(row, process, false);
                processList.Add(process);
            }

            return DeCompressProcessList(processList);
        }

        /// <summary>
        /// Returns up to 500 status-0 B2B, B2B event, e-mail notification and ticket items for the
        /// given jobs, as a queue in PROCESSID order.
        /// </summary>
        public override Queue<NewProcessVO> GetPendingB2BProcess(List<int> jobIdList)
        {
            List<ProcessorEnum> processors = new List<ProcessorEnum>()
            {
                ProcessorEnum.B2B,
                ProcessorEnum.B2BEvent,
                ProcessorEnum.EmailEventNotify,
                ProcessorEnum.B2BTicket
            };
            Queue<NewProcessVO> processList = new Queue<NewProcessVO>();

            string ConcatJobIdIN = uIO.ConcatJobIdIn(jobIdList, "TP.JOBID");
            // The enum values are cast to int and joined with commas. With three kinds whose
            // values were 1, 2 and 3, the text would be "1,2,3", placed inside KIND IN (...).
            string Kinds = string.Join(",", processors.Select(x => (int)x));

            // Both joins are INNER, so an item without a payload row or without a log document is
            // not returned. Event columns are not selected here.
            string sql = @"SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, TP.REGISTRYPROCESSID, 
                           TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, TL.ACCESSKEY
                           FROM TBPROCESS TP
                           INNER JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                           INNER JOIN TBLOGDOCUMENT TL ON TP.LOGDOCID = TL.LOGDOCID
                           WHERE (TP.JOBID IN ({0})) AND TP.KIND IN ({1}) AND TP.PROCESSSTATUS = 0 AND ROWNUM < 501
                           ORDER BY TP.PROCESSID ASC";

            sql = string.Format(sql, ConcatJobIdIN, Kinds);

            DataSet dsProcess = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

            foreach (DataRow row in dsProcess.Tables[0].Rows)
            {
                NewProcessVO process = new NewProcessVO();
                this.FillProcess(row, process, false);
                // Each item is decompressed on its own before it is enqueued, so dequeue order
                // follows the SQL ORDER BY.
                processList.Enqueue(DeCompressProcess(process));
            }

            return processList;
        }

        /// <summary>
        /// Same shape as GetPendingB2BProcess, restricted to the two print-block alert kinds.
        /// </summary>
        public override Queue<NewProcessVO> GetPendingB2BAlertProcess(List<int> jobIdList)
        {
            List<ProcessorEnum> processors = new List<ProcessorEnum>()
            {
                ProcessorEnum.FSDAPrintBlockAlert,
                ProcessorEnum.FSDAPrintBlockComunicationOnlineAlert
            };

            Queue<NewProcessVO> processList = new Queue<NewProcessVO>();

            string ConcatJobIdIN = uIO.ConcatJobIdIn(jobIdList, "TP.JOBID");
            string Kinds = string.Join(",", processors.Select(x => (int)x));

            string sql = @"SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, TP.REGISTRYPROCESSID, 
                           TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, TL.ACCESSKEY
                           FROM TBPROCESS TP
                           INNER JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                           INNER JOIN TBLOGDOCUMENT TL ON TP.LOGDOCID = TL.LOGDOCID
                           WHERE TP.JOBID IN ({0}) AND TP.KIND IN ({1}) AND TP.PROCESSSTATUS = 0 AND ROWNUM < 501
                           ORDER BY TP.PROCESSID ASC";

            sql = string.Format(sql, ConcatJobIdIN, Kinds);

            DataSet dsProcess = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

            foreach (DataRow row in dsProcess.Tables[0].Rows)
            {
                NewProcessVO process = new NewProcessVO();
                this.FillProcess(row, process, false);
                processList.Enqueue(DeCompressProcess(process));
            }

            return processList;
        }

        /// <summary>
        /// Takes no job list, so it reads status-0 items of kinds 189 and 190 across all jobs, at
        /// most 500 per call.
        /// </summary>
        public override Queue<NewProcessVO> GetPendingB2BDirectoryProcess()
        {
            Queue<NewProcessVO> processList = new Queue<NewProcessVO>();

            string sql = @"SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, TP.REGISTRYPROCESSID, 
                           TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, TL.ACCESSKEY
                           FROM TBPROCESS TP
                           INNER JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                           INNER JOIN TBLOGDOCUMENT TL ON TP.LOGDOCID = TL.LOGDOCID
                           WHERE TP.KIND IN (189, 190) AND TP.PROCESSSTATUS = 0 AND ROWNUM < 501
                           ORDER BY TP.PROCESSID ASC";

            DataSet dsProcess = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);

            foreach (DataRow row in dsProcess.Tables[0].Rows)
            {
                NewProcessVO process = new NewProcessVO();
                this.FillProcess(row, process, false);
                processList.Enqueue(DeCompressProcess(process));
            }

            return processList;
        }

        /// <summary>
        /// Returns processed registry processes, one per TBPROCESS row, each referenced through
        /// REGISTRYPROCESSID by a process whose log document matches the filter. The filter is
        /// built from job ids, document key, number range and series, file name, date range and job
        /// kind group.
        /// </summary>
        public override DataTable FindProcessed(DatabaseManagementFilterVO filter, bool isJobEntry)
        {
            // The placeholders are filled only at the end. {0} is the parameter prefix, {1} is the
            // WHERE body of the inner query, built in filtroSql, and {2} is the outer kind list.
            // The date bounds are inclusive on both ends.
            string sql = @"SELECT P.PROCESSID, P.JOBID, R.JOBNAME, P.STARTDATE, PD.PROCESSFILENAME, PD.DOCUMENTLEGACY
                           FROM TBPROCESS P
                           INNER JOIN TBPROCESSDATA PD ON PD.PROCESSDATAID = P.PROCESSDATAID
                           INNER JOIN
                                (SELECT DISTINCT P.REGISTRYPROCESSID, J.JOBNAME
                                FROM TBPROCESS P
                                INNER JOIN TBLOGDOCUMENT LD ON LD.LOGDOCID = P.LOGDOCID
                                INNER JOIN TBNDDJOB J ON J.ID = P.JOBID
                                WHERE
                                {1}) R ON P.PROCESSID = R.REGISTRYPROCESSID
                           WHERE
                           P.KIND IN ({2}) AND
                           (P.PROCESSSTATUS IN (0, 1)) AND
                           P.STARTDATE >= {0}DATE_MIN AND
                           P.STARTDATE <= {0}DATE_MAX ";

            // The date bounds are always bound, so ProcessStartDate and ProcessEndDate must be set
            // for the query to filter anything.
            var dbParameters = new DataBaseParameters(dbProvider);

            //Carrega os parametros de consulta
            dbParameters.Add("DATE_MIN", filter.ProcessStartDate);
            dbParameters.Add("DATE_MAX", filter.ProcessEndDate);

            string filtroSql = string.Empty;
            // The job id restriction is always the first condition. Every later filter is appended
            // with a leading AND.
            string concatJobIdIN = uIO.ConcatJobIdIn(filter.JobIds, "J.ID");
            filtroSql += string.Format(" (J.ID IN ({0}))", concatJobIdIN);


            //Chave do documento
            if (!string.IsNullOrEmpty(filter.DocumentKey))
            {
                // After the prefix is removed, the key is read at fixed offsets: characters 6 to
                // 19 for the issuer CNPJ, 20 to 21 for the model, 22 to 24 for the series, 25 to
                // 33 for the number and 34 for the emission type. A key shorter than 35 characters
                // makes Substring throw ArgumentOutOfRangeException, and non-digit text makes
                // Convert throw FormatException.
                string cleanDocumentKey = filter.DocumentKey.RemoveDocumentKeyPrefix();
                var cnpj = HelperXml.GetParamsCNPJAlfa(cleanDocumentKey.Substring(6, 14));
                int model = Convert.ToInt32(cleanDocumentKey.Substring(20, 2));
                int serie = Convert.ToInt32(cleanDocumentKey.Substring(22, 3));
                long docNumber = Convert.ToInt64(cleanDocumentKey.Substring(25, 9));
                int emissionType = Convert.ToInt32(cleanDocumentKey.Substring(34, 1));
                // If GetParamsCNPJAlfa returns null, each CNPJ part is compared with 0 instead.
                filtroSql += " AND LD.CNPJEMITBASE = " + (cnpj?.CnpjBase ?? 0);
                filtroSql += " AND LD.CNPJEMITORDEM = " + (cnpj?.CnpjOrdem ?? 0);
                filtroSql += " AND LD.CNPJEMITDV = " + (cnpj?.CnpjDv ?? 0);
                filtroSql += " AND LD.DOCUMENTNUMBER = " + docNumber;
                filtroSql += " AND LD.SERIE = " + serie;
                filtroSql += " AND LD.EMISSIONTYPE = " + emissionType;
                filtroSql += " AND LD.MODEL = " + model;
            }

            //Numero Documento
            //Aceita apenas numero ou range de numeros
            if (!string.IsNullOrEmpty(filter.NrDocumentRange))
            {
                // Each parsed range item becomes one condition, and the items are joined with OR
                // inside one set of parentheses, so any one item matching is enough.
                filtroSql += " AND (";

                List<RangeFilterItem> ranges = RangeFilterItem.CreateItemsFromString(filter.NrDocumentRange);

                int i = 0;
                foreach (var range in ranges)
                {
                    if (i > 0)
                        filtroSql += " OR ";

                    // Items whose ValueNumeric is above InitField.iNumberOpt are treated as a
                    // single number. Every other item uses its inclusive min and max.
                    if (range.ValueNumeric > InitField.iNumberOpt)
                    {
                        filtroSql += "LD.DOCUMENTNUMBER = " + range.ValueNumeric;
                    }
                    else
                    {
                        // For example, a single item 5 followed by a range 10 to 20 produces "AND
                        // (LD.DOCUMENTNUMBER = 5 OR (LD.DOCUMENTNUMBER BETWEEN 10 AND 20))".
                        filtroSql += $"(LD.DOCUMENTNUMBER BETWEEN {range.MinValueNumeric} AND {range.MaxValueNumeric})";
                    }
                    i++;
                }

                filtroSql += ")";

                // The series filter is applied only together with a number range. With only a
                // series and no range, it is ignored.
                if (filter.Serie > -1)
                    filtroSql += " AND LD.SERIE = " + filter.Serie;
            }

            //Nome do arquivo
            if (!string.IsNullOrEmpty(filter.FileName))
            {
                // The backslash is doubled first, so the escapes added for % and _ on the next
                // lines are not doubled again. This call also changes filter.FileName on the
                // caller's object.
                filter.FileName = filter.FileName.Replace("\\", "\\\\");
                filter.FileName = filter.FileName.Replace("%", "\\%");
                filter.FileName = filter.FileName.Replace("_", "\\_");
                // This clause goes into the outer SQL, not filtroSql, and contains {0}, so the
                // final Format also gives it the parameter prefix.
                sql += " AND LOWER(PD.PROCESSFILENAME) LIKE {0}FILENAME";
                sql += " ESCAPE '\\'";
                // Wrapping the lowercased name in % gives a case-insensitive "contains" match. For
                // example "Nf_01" is bound as "%nf\_01%", where the underscore matches only
                // itself.
                dbParameters.Add("FILENAME", "%" + filter.FileName.ToLower() + "%");
            }

            // The isJobEntry flag chooses between two fixed lists of TBNDDJOB kinds, and the
            // Format call below uses the same flag to choose the process kinds.
            filtroSql += isJobEntry ? " AND (J.KIND = 9 OR J.KIND = 10 OR J.KIND = 11)" : " AND (J.KIND = 0 OR J.KIND = 1 OR J.KIND = 2 OR J.KIND = 3 OR J.KIND = 4 OR J.KIND = 5 OR J.KIND = 7)";

            // ORDER BY is added last, after the optional file name clause, so that clause still
            // belongs to the WHERE.
            sql += " ORDER BY P.STARTDATE DESC";

            //Busca
            string _sql = string.Format(sql.ToString(), this.dbProvider.DBParameterPrefix(), filtroSql, isJobEntry ? "99" : "99, 199");
            // One Format call puts in the prefix, the job filter text and the kind list ("99" or
            // "99, 199"). Only the first table of the result is returned.
            DataSet dsProcess = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, _sql, dbParameters);

            return dsProcess.Tables[0];
        }

        /// <summary>
        /// Inserts one TBRECOPI row for each DTO in the list, all inside the current transaction.
        /// An empty list inserts nothing.
        /// </summary>
        public override void InsertRecopiProcesses(List<RecopiDTO> processes)
        {
            string sql = @"INSERT INTO TBRECOPI(JOBID, INTERNALID, REQUESTXML, STATUS, PROCESSDATE, TPOP, ORIGUF, DESTUF, CSTAT, MSGDESCRIPTION,
                                                  CNPJORIGSTR, CNPJORIGBASE, CNPJORIGORDEM, CNPJORIGDV,
                                                  CNPJDESTSTR, CNPJDESTBASE, CNPJDESTORDEM, CNPJDESTDV)
                             VALUES({0}JOBID, {0}INTERNALID, {0}REQUESTXML, {0}STATUS, {0}PROCESSDATE, {0}TPOP, {0}ORIGUF, {0}DESTUF, {0}CSTAT, {0}MSGDESCRIPTION,
                                    {0}CNPJORIGSTR, {0}CNPJORIGBASE, {0}CNPJORIGORDEM, {0}CNPJORIGDV,
                                    {0}CNPJDESTSTR, {0}CNPJDESTBASE, {0}CNPJDESTORDEM, {0}CNPJDESTDV)";

            // The prefix is placed once, before the loop. Every row reuses the same SQL text with
            // a new set of parameters.
            sql = string.Format(sql, dbProvider.DBParameterPrefix());
            foreach (RecopiDTO process in processes)
            {
                // A fresh collection is created for each row, so parameters from one insert never
                // carry over into the next.
                DataBaseParameters parameters = new DataBaseParameters();
                // Only the first request of each DTO is stored. A DTO with an empty Requests list
                // makes this indexer throw.
                RecopiRequestDTO request = process.Requests[0];
                var cnpjOrig = HelperXml.GetParamsCNPJAlfa(request.CNPJOrig);
                var cnpjDest = HelperXml.GetParamsCNPJAlfa(request.CNPJDest);

                parameters.Add(CreateOracleParameter("JOBID", process.JobId, ParameterDirection.Input, OracleType.Number));
                parameters.Add(CreateOracleParameter("INTERNALID", process.Requests[0].InternalId, ParameterDirection.Input, OracleType.VarChar));
                parameters.Add(CreateOracleParameter("REQUESTXML", process.RequestXml, ParameterDirection.Input, OracleType.Clob));
                parameters.Add(CreateOracleParameter("STATUS", process.ProcessStatus.GetHashCode(), ParameterDirection.Input, OracleType.Number));
                parameters.Add(CreateOracleParameter("PROCESSDATE", DateTime.Now, ParameterDirection.Input, OracleType.Timestamp));
                parameters.Add(CreateOracleParameter("TPOP", process.Requests[0].TpOp, ParameterDirection.Input, OracleType.VarChar));
                parameters.Add(CreateOracleParameter("ORIGUF", process.Requests[0].CNPJOrigUF, ParameterDirection.Input, OracleType.VarChar));
                parameters.Add(CreateOracleParameter("DESTUF", process.Requests[0].CNPJDestUF, ParameterDirection.Input, OracleType.VarChar));
                // A missing GeneralErrorStatus is stored as NULL, typed as Number, so the
                // parameter still binds.
                if (process.GeneralErrorStatus.HasValue)
                {
                    parameters.Add(CreateOracleParameter("CSTAT", process.GeneralErrorStatus.Value, ParameterDirection.Input, OracleType.Number));
                }
                else
                {
                    parameters.Add(CreateOracleParameter("CSTAT", DBNull.Value, ParameterDirection.Input, OracleType.Number));
                }

                // Empty or whitespace-only descriptions are stored as NULL rather than as blank
                // text.
                if (!string.IsNullOrWhiteSpace(process.GeneralErrorDescription))
                {
                    parameters.Add(CreateOracleParameter("MSGDESCRIPTION", process.GeneralErrorDescription, ParameterDirection.Input, OracleType.VarChar));
                }
                else
                {
                    parameters.Add(CreateOracleParameter("MSGDESCRIPTION", DBNull.Value, ParameterDirection.Input, OracleType.VarChar));
                }
                // Each CNPJ is stored both as the original string and as its base, order and
                // check-digit numbers, as split by GetParamsCNPJAlfa.
                parameters.Add(CreateOracleParameter("CNPJORIGSTR", request.CNPJOrig, ParameterDirection.Input, OracleType.VarChar));
                parameters.Add(CreateOracleParameter("CNPJORIGBASE", cnpjOrig.CnpjBase, ParameterDirection.Input, OracleType.Number));
                parameters.Add(CreateOracleParameter("CNPJORIGORDEM", cnpjOrig.CnpjOrdem, ParameterDirection.Input, OracleType.Number));
                parameters.Add(CreateOracleParameter("CNPJORIGDV", cnpjOrig.CnpjDv, ParameterDirection.Input, OracleType.Number));
                parameters.Add(CreateOracleParameter("CNPJDESTSTR", request.CNPJDest, ParameterDirection.Input, OracleType.VarChar));
                parameters.Add(CreateOracleParameter("CNPJDESTBASE", cnpjDest.CnpjBase, ParameterDirection.Input, OracleType.Number));
                parameters.Add(CreateOracleParameter("CNPJDESTORDEM", cnpjDest.CnpjOrdem, ParameterDirection.Input, OracleType.Number));
                parameters.Add(CreateOracleParameter("CNPJDESTDV", cnpjDest.CnpjDv, ParameterDirection.Input, OracleType.Number));

                // One INSERT is run per DTO. A failure partway through leaves the earlier rows in
                // the transaction and stops the loop.
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
            }
        }

        /// <summary>
        /// Writes the outcome of one TBRECOPI request, found by its ID: response XML, status, CSTAT
        /// error code, message and protocol number.
        /// </summary>
        public override void UpdateRecopiRequest(RecopiVO request)
        {
            string sql = "UPDATE TBRECOPI SET RETXML = {0}RETXML, STATUS = {0}STATUS, CSTAT = {0}CSTAT, MSGDESCRIPTION = {0}MSGDESCRIPTION, NPROT = {0}NPROT WHERE ID = {0}ID";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters();
            // For every optional text field, null, empty or whitespace-only values become NULL.
            // This also clears any value the row held before.
            if (!string.IsNullOrWhiteSpace(request.RetXml))
                parameters.Add(CreateOracleParameter("RETXML", request.RetXml, ParameterDirection.Input, OracleType.Clob));
            else
                parameters.Add(CreateOracleParameter("RETXML", DBNull.Value, ParameterDirection.Input, OracleType.Clob));

            parameters.Add(CreateOracleParameter("STATUS", request.Status.GetHashCode(), ParameterDirection.Input, OracleType.Number));

            if (!string.IsNullOrWhiteSpace(request.Nprot))
                parameters.Add(CreateOracleParameter("NPROT", request.Nprot, ParameterDirection.Input, OracleType.VarChar));
            else
                parameters.Add(CreateOracleParameter("NPROT", DBNull.Value, ParameterDirection.Input, OracleType.VarChar));

            if (request.CstatError.HasValue)
                parameters.Add(CreateOracleParameter("CSTAT", request.CstatError.Value, ParameterDirection.Input, OracleType.Number));
            else
                parameters.Add(CreateOracleParameter("CSTAT", DBNull.Value, ParameterDirection.Input, OracleType.Number));

            if (!string.IsNullOrWhiteSpace(request.ErrorDescription))
                parameters.Add(CreateOracleParameter("MSGDESCRIPTION", request.ErrorDescription, ParameterDirection.Input, OracleType.VarChar));
            else
                parameters.Add(CreateOracleParameter("MSGDESCRIPTION", DBNull.Value, ParameterDirection.Input, OracleType.VarChar));

            // ID is the only key used. If no row has this ID, nothing is updated and no error is
            // raised here.
            parameters.Add(CreateOracleParameter("ID", request.Id, ParameterDirection.Input, OracleType.Number));
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Returns TBRECOPI rows with NotProcessed status for the given jobs, oldest ID first, at
        /// most documentQuantity of them.
        /// </summary>
        public override List<RecopiVO> FindRecopiRequestsToProcess(int documentQuantity, List<int> jobIdList)
        {
            // A null or empty job list returns an empty list without querying, since an empty IN
            // () clause would not be valid SQL.
            if (jobIdList == null || jobIdList.Count == 0) return new List<RecopiVO>();

            DataBaseParameters param = new DataBaseParameters();
            param.Add("STATUS", ((int)NewProcessStatus.NotProcessed));
            string concatJobIdIN = 
                uIO.ConcatJobIdIn(jobIdList, "JOBID");
            // ROWNUM < documentQuantity + 1 allows at most documentQuantity rows. For example 50
            // gives ROWNUM < 51, and 0 gives ROWNUM < 1, which returns nothing.
            string sqlCommand = 
                string.Format(@"SELECT ID, JOBID, INTERNALID, REQUESTXML, RETXML, STATUS, PROCESSDATE, TPOP, NPROT, CNPJORIGSTR, ORIGUF, CNPJDESTSTR, DESTUF, CSTAT, MSGDESCRIPTION 
                                FROM TBRECOPI WHERE STATUS = {0}STATUS AND (JOBID IN({1})) AND ROWNUM < {2} ORDER BY ID ASC", dbProvider.DBParameterPrefix(), concatJobIdIN, documentQuantity + 1);

            var dataSetResult = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlCommand, param);
            var recopiRequests = new List<RecopiVO>();
            foreach (DataRow dataRow in dataSetResult.Tables[0].Rows)
            {
                // BuildRecopiRegister maps one row. The column list above decides which fields it
                // can fill.
                recopiRequests.Add(BuildRecopiRegister(dataRow));
            }
            return recopiRequests;
        }

        /// <summary>
        /// Builds an input or output parameter with an explicit Oracle type. Setting the type
        /// matters most for DBNull.Value, which carries no type of its own.
        /// </summary>
        public OracleParameter CreateOracleParameter(string name, object value, ParameterDirection direction, OracleType type)
        {
            var oraParameter = new OracleParameter(name, value);
            oraParameter.OracleType = type;
            oraParameter.Direction = direction;
            return oraParameter;
        }

        /// <summary>
        /// Returns a template, not results. The caller must fill {0} with the job id list, {1} with
        /// the status integer and {2} with the kinds. The template has no ORDER BY and caps the
        /// result at 4000 rows.
        /// </summary>
        public override string GetPendingEntryQuery()
        {
            string sql = @"SELECT TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, 
                           TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC,
                           TL.ACCESSKEY, TE.EVENTID, TE.TPEVENTO, TE.NSEQ
                           FROM TBPROCESS TP
                                LEFT JOIN TBLOGDOCUMENT TL ON  TP.LOGDOCID = TL.LOGDOCID
					            LEFT JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                                LEFT JOIN TBEVENT TE ON TP.PROCESSDATAID = TE.PROCESSDATAID
                           WHERE
                                TP.JOBID IN ({0}) AND
                                TP.PROCESSSTATUS = {1} AND
                                TP.KIND IN ({2}) AND
                                ROWNUM < 4001";

            return sql;
        }

        /// <summary>
        /// Appends to the caller's processList the entry event processes whose log document status
        /// is rejected and that have not yet been marked for automatic reprocessing. It returns
        /// nothing itself and does not clear the list first.
        /// </summary>
        public override void GetRejectedEntryEventProcess(List<int> jobIds, int timeBetweenAttempts, int numberOfAttempts, List<NewProcessVO> processList)
        {
            DataBaseParameters parameters = new DataBaseParameters(this.dbProvider);

            string sql = string.Empty;
            // The process qualifies through a TBLOGDOCUMENTSTATUS row with the same PROCESSID.
            // That same process must be one of the listed event kinds and must have a TBEVENT row
            // on its payload dated on or after DATESEARCH.
            sql = @"SELECT *
                         FROM (
                               SELECT PRO.PROCESSID,
                                       PRO.PROCESSDATAID,
                                       PRO.JOBID,
                                       PRO.LOGDOCID,
                                       PRO.PROCESSSTATUS,
                                       PRO.PRINTERID,
                                       PRO.STARTDATE,
                                       PRO.ENDDATE,
                                       PRO.KIND,
                                       PRO.CONNECTIONID,
                                       PRO.REGISTRYPROCESSID,
                                       PRO.DOCSEARCHPROTOCOL
                                 FROM TBPROCESS PRO
                                WHERE EXISTS (SELECT 1
                                              FROM TBLOGDOCUMENTSTATUS LDS
                                              WHERE EXISTS (SELECT 1
                                                            FROM TBPROCESS A
                                                            WHERE EXISTS (SELECT 1
                                                                          FROM TBEVENT B
                                                                          WHERE B.EVENTDATE >= {0}DATESEARCH
                                                                            AND B.PROCESSDATAID = A.PROCESSDATAID)
                                                              AND A.KIND IN ({0}ENTRYCONFIRMEVENT, {0}ENTRYKNOWLEDGEEVENT, {0}ENTRYUNKNOWNEVENT, {0}ENTRYNOTCONFIRMEVENT,{0}ENTRYSERVICEINDISAGREEMENTEVT) 
                                       ";

            // The process must belong to a job of kind 9, 10 or 11 with an ENTRYEXECUTORID set.
            sql += " AND A.JOBID IN (SELECT ID FROM TBNDDJOB WHERE KIND IN (9, 10, 11) AND ENTRYEXECUTORID IS NOT NULL)";

            // The unqualified KIND here is the status row's kind, which must be rejected or
            // rejected event. The outer NOT EXISTS then drops any log document that already has
            // one of the three auto-reprocess status kinds.
            sql += @" AND A.PROCESSID = LDS.PROCESSID)
						  	     AND KIND in ({0}REJECTEDEVENTKIND, {0}REJECTEDKIND)
                                 AND LDS.PROCESSID = PRO.PROCESSID)) TEMP
                          WHERE NOT EXISTS (SELECT 1 FROM TBLOGDOCUMENTSTATUS Z 
							                          WHERE Z.KIND IN ({0}AUTOREPROCESSKIND,{0}AUTOCANCREPROCESSKIND,{0}AUTOREPROCESSBLOCKEDKIND)
                                                        AND Z.LOGDOCID = TEMP.LOGDOCID)";

            // The look-back window covers every allowed attempt plus one. With numberOfAttempts 3
            // and timeBetweenAttempts 2, events from the last (3 + 1) × 2 = 8 hours qualify.
            parameters.Add("DATESEARCH", DateTime.Now.AddHours(-((numberOfAttempts + 1) * timeBetweenAttempts)));

            // These five processor kinds are the event kinds checked in A.KIND IN (...). They are
            // bound as integers, not written into the SQL text.
            parameters.Add("ENTRYCONFIRMEVENT", (int)ProcessorEnum.NFeOperationConfirmEvent);
            parameters.Add("ENTRYKNOWLEDGEEVENT", (int)ProcessorEnum.NFeOperationKnowledgeEvent);
            parameters.Add("ENTRYUNKNOWNEVENT", (int)ProcessorEnum.NFeOperationUnknownEvent);
            parameters.Add("ENTRYNOTCONFIRMEVENT", (int)ProcessorEnum.NFeOperationNotConfirmedEvent);
            parameters.Add("ENTRYSERVICEINDISAGREEMENTEVT", (int)ProcessorEnum.CTeServiceDeliveryInDisagreementEvent);

            // Status kinds come from LogDocumentStatusEnum. Two mark rejection and three mark that
            // automatic reprocessing was already recorded.
            parameters.Add("REJECTEDEVENTKIND", (int)LogDocumentStatusEnum.RejectedEvent);
            parameters.Add("REJECTEDKIND", (int)LogDocumentStatusEnum.Rejected);
            parameters.Add("AUTOREPROCESSKIND", (int)LogDocumentStatusEnum.AutoReprocess);
            parameters.Add("AUTOCANCREPROCESSKIND", (int)LogDocumentStatusEnum.AutoCancReprocess);
            parameters.Add("AUTOREPROCESSBLOCKEDKIND", (int)LogDocumentStatusEnum.AutoReprocessBlockedForAutoReprocessByMethodOld);

            // Narrows the search further to the given jobs, when any are passed.
            if (jobIds != null && jobIds.Count > 0)
            {
                GetJobWhereFilter(jobIds, ref parameters, out string jobWhereClausule);
                sql += " AND TEMP.JOBID IN (" + jobWhereClausule + ")";
            }

            // Formatting runs after the optional job clause is added, so every {0} placeholder,
            // including any in that clause, gets the provider prefix.
            sql = string.Format(sql, this.dbProvider.DBParameterPrefix());

            var result = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            // Only TBPROCESS columns are selected, so FillProcess gets no payload, access key or
            // event data for these items, and they are not decompressed.
            foreach (DataRow row in result.Tables[0].Rows)
            {
                NewProcessVO process = new NewProcessVO();
                this.FillProcess(row, process, false);
                processList.Add(process);
            }
        }
    }
}

/*
 * Informix-specific data access for process records, extending AbstractProcessDAOImpl and using
 * its dbConnection, dbTransaction and dbProvider on every call. AddProcess takes a new id from an
 * Informix sequence, compresses the document and writes it through ADDPROCESSDATA when a new data
 * row is needed, then writes the process row through ADDPROCESS. The GetPending methods build
 * Informix SQL capped with FIRST n and run it. Each returned row is filled through FillProcess,
 * and its stored document is expanded through DeCompressProcess or DeCompressProcessList. Other
 * members refresh table statistics on small databases, check the server version, and read pending
 * RECOPI requests.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.Process;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.Recopi;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Job;
using JalvaTec.License.SupportComponent;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace JalvaTec.eForms.Services.DAO.Informix
{
    public class IfxProcessDAOImpl : AbstractProcessDAOImpl
    {
        /// <summary>
        /// Each call advances TBPROCESS_SEQ by one. SYSSEQUENCES serves only as a row source so
        /// that NEXTVAL can be evaluated, and FIRST 1 makes ExecuteScalar see exactly one row.
        /// </summary>
        public override long GetNewProcessID()
        {
            return GetLong(
                DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text,
                    @"SELECT FIRST 1 TBPROCESS_SEQ.NEXTVAL FROM SYSSEQUENCES")
            );
        }

        /// <summary>
        /// Same pattern as GetNewProcessID, but it draws from TBPROCESSDATA_SEQ, which numbers the
        /// rows written by ADDPROCESSDATA.
        /// </summary>
        public override long GetNewProcessDataID()
        {
            return GetLong(
                DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text,
                    @"SELECT FIRST 1 TBPROCESSDATA_SEQ.NEXTVAL FROM SYSSEQUENCES")
            );
        }

        public override void UpdateInformixStatistics()
        {
            // Statistics are rebuilt only while TBPROCESS holds 500 rows or fewer. At 500 rows all
            // six statements run. At 501 the method returns without touching anything.
            Int64 quantityRows = GetLong(
                                    DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, "SELECT COUNT(*) FROM TBPROCESS")
                                 );

            if (quantityRows > 500)
                return;
            

            // The three LOW passes drop the existing distributions of each table first. The HIGH
            // passes that follow then rebuild distributions only for the key columns of the same
            // three tables, so this order must be kept.
            DataBaseHelper.ExecuteNonQuery(
               dbConnection, dbTransaction, CommandType.Text,
               "UPDATE STATISTICS LOW FOR TABLE tbprocess DROP DISTRIBUTIONS;"
           );

            DataBaseHelper.ExecuteNonQuery(
               dbConnection, dbTransaction, CommandType.Text,
               "UPDATE STATISTICS LOW FOR TABLE tblot DROP DISTRIBUTIONS;"
           );
            
            DataBaseHelper.ExecuteNonQuery(
               dbConnection, dbTransaction, CommandType.Text,
               "UPDATE STATISTICS LOW FOR TABLE tbprocessdata DROP DISTRIBUTIONS;"
           );

            DataBaseHelper.ExecuteNonQuery(
               dbConnection, dbTransaction, CommandType.Text,
               "UPDATE STATISTICS HIGH FOR TABLE tbprocess (processid) DISTRIBUTIONS ONLY;"
           );

            DataBaseHelper.ExecuteNonQuery(
               dbConnection, dbTransaction, CommandType.Text,
               "UPDATE STATISTICS HIGH FOR TABLE tblot (lotid) DISTRIBUTIONS ONLY;"
           );

            DataBaseHelper.ExecuteNonQuery(
               dbConnection, dbTransaction, CommandType.Text,
               "UPDATE STATISTICS HIGH FOR TABLE tbprocessdata (processdataid) DISTRIBUTIONS ONLY;"
           );
        }

        public override Int64 AddProcess(NewProcessVO process)
        {
            // The pulse happens before any id is drawn or row written, so it fires even if a later
            // insert throws.
            ThreadIntervalManager.Instance.Pulse(ProcessTypeEnum.Integration);

            JalvaTec.Core.DAL.DataBaseParameters parameters = new DataBaseParameters(dbProvider);

            // The process id is reserved before the data row is written. It is copied into
            // process.ProcessID only after ADDPROCESS has run.
            Int64 processID = GetNewProcessID();

            // When either document text starts with "<", every case-insensitive match of the regex
            // ".txt" in InputFileName becomes ".xml". For example, "NF1.TXT" becomes "NF1.xml". A
            // null InputFileName makes Regex.Replace throw here.
            if (
                    process.OriginalDocument?.StartsWith("<") == true
                    || process.Document?.StartsWith("<") == true
                )
                process.InputFileName = Regex.Replace(
                                            process.InputFileName,
                                            ".txt", ".xml",
                                            RegexOptions.IgnoreCase
                                        );

            // A new data row is written in two cases. The first is when no ProcessDataID was given
            // (-1) and the type is neither ColdUpdateRelated nor IntegrationProcEventRule35. The
            // second is when the type is one of the three EntrySearchEvents kinds and
            // DocumentDeCompressed has text, even if a ProcessDataID was already set. In every
            // other case the caller's ProcessDataID, possibly -1, goes straight to ADDPROCESS.
            if (
                (
                    !process.ProcessorType.IsEqualsAny(
                        ProcessorEnum.ColdUpdateRelated,
                        ProcessorEnum.IntegrationProcEventRule35
                    )
                    && process.ProcessDataID == -1
                )
                ||
                (

                    process.ProcessorType.IsEqualsAny(
                        ProcessorEnum.EntrySearchEventsNFe,
                        ProcessorEnum.EntrySearchEventsCTe,
                        ProcessorEnum.EntrySearchEventsCTeOS
                    )
                    &&
                    !string.IsNullOrEmpty(process.DocumentDeCompressed)
                )
            )
            {
                // This overwrites any ProcessDataID the caller set, so the process row points at
                // the newly written data row.
                process.ProcessDataID = GetNewProcessDataID();

                // The encoding used for compression is chosen per job.
                Encoding encoding = EncodingManager.GetEncodingToCompress(process.JobID);

                // Registry and RegistryEvent always compress OriginalDocument. Every other type
                // compresses Document, or DocumentDeCompressed when Document is null or empty.
                string compressedDocument =
                    process.ProcessorType.IsEqualsAny(
                        ProcessorEnum.Registry, ProcessorEnum.RegistryEvent
                    ) ?
                    Compression.Compress(process.OriginalDocument, encoding) :
                    string.IsNullOrEmpty(process.Document) ?
                    Compression.Compress(process.DocumentDeCompressed, encoding) :
                    Compression.Compress(process.Document, encoding);

                parameters.Add("PROCESSDATAID", process.ProcessDataID, ParameterDirection.Input);

                JalvaTec.Core.DAL.IProvider provider = JalvaTec.Core.DAL.DatabaseContext.Instance.Provider;

                // The compressed document is built through the provider with an explicit
                // DbType.String. The plain name/value overload used for the other parameters is
                // not used here.
                IDataParameter documentLegacy =
                    provider.CreateParameter("DOCUMENTLEGACY", compressedDocument, ParameterDirection.Input, DbType.String);

                parameters.Add(documentLegacy);

                parameters.Add("PROCESSFILENAME", process.InputFileName, ParameterDirection.Input);

                // When ExtraDoc is null or empty, no EXTRADOC parameter is sent at all. It is
                // compressed with the same job encoding as the main document.
                if (!string.IsNullOrEmpty(process.ExtraDoc))
                {
                    IDataParameter extraDoc = 
                        provider.CreateParameter("EXTRADOC", Compression.Compress(process.ExtraDoc, encoding), ParameterDirection.Input, DbType.String);

                    parameters.Add(extraDoc);
                }

                // ADDPROCESSDATA runs before ADDPROCESS, so the data id already exists when the
                // process row refers to it.
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, "ADDPROCESSDATA", parameters);
            }

            // The same collection is reused for ADDPROCESS. Without Clear, the data-row parameters
            // would also be sent to the second procedure.
            parameters.Clear();

            parameters.Add("PROCESSID", processID, ParameterDirection.Input);
            // -1 is the "no data row" marker and is stored as NULL. This can only still hold here
            // when the block above did not run.
            if (process.ProcessDataID == -1)
                parameters.Add("PROCESSDATAID", DBNull.Value, ParameterDirection.Input);
            else
                parameters.Add("PROCESSDATAID", process.ProcessDataID, ParameterDirection.Input);
            parameters.Add("JOBID", process.JobID, ParameterDirection.Input);
            // Any LogDocId below 1, including 0, is stored as NULL.
            if (process.LogDocId < 1)
                parameters.Add("LOGDOCID", DBNull.Value, ParameterDirection.Input);
            else
                parameters.Add("LOGDOCID", process.LogDocId, ParameterDirection.Input);
            // GetHashCode on the enum supplies the numeric code written to the column. The same
            // convention is used for KIND and in the query filters below.
            parameters.Add("PROCESSSTATUS", process.Status.GetHashCode(), ParameterDirection.Input);
            // PrinterID and RegistryProcessID treat only -1 as empty. ConnectionID and LogDocId
            // treat anything below 1 as empty.
            if (process.PrinterID == -1)
                parameters.Add("PRINTERID", DBNull.Value, ParameterDirection.Input);
            else
                parameters.Add("PRINTERID", process.PrinterID, ParameterDirection.Input);
            // The start date is the local clock of the machine running this code, not the database
            // server's time.
            parameters.Add("STARTDATE", DateTime.Now, ParameterDirection.Input);
            parameters.Add("KIND", process.ProcessorType.GetHashCode(), ParameterDirection.Input);
            if (process.ConnectionID < 1)
                parameters.Add("CONNECTIONID", DBNull.Value, ParameterDirection.Input);
            else
                parameters.Add("CONNECTIONID", process.ConnectionID, ParameterDirection.Input);
            if (process.RegistryProcessID == -1)
                parameters.Add("REGISTRYPROCESSID", DBNull.Value, ParameterDirection.Input);
            else
                parameters.Add("REGISTRYPROCESSID", process.RegistryProcessID, ParameterDirection.Input);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, "ADDPROCESS", parameters);

            // The id is written back to the caller's object only after both inserts succeed.
            process.ProcessID = processID;

            return processID;
        }
        public override List<NewProcessVO> GetPendingProcess(List<TorrelioJobVO> lstJobs, bool events)
        {
            List<NewProcessVO> lstProcess = new List<NewProcessVO>();
            // The job ids are joined into a literal comma list, for example "3,7,12". An empty
            // lstJobs leaves the IN list empty.
            String jobListString = String.Join(",", lstJobs.Select(x => x.id));

            // FIRST 500 is applied without ORDER BY, so which 500 pending rows come back is up to
            // the database. The TE subquery keeps the highest EVENTID per PROCESSDATAID, TPEVENTO
            // and NSEQ. A data row with events in several such groups therefore yields one result
            // row per group for the same process.
            string Query = @"SELECT FIRST 500 TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, 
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
                                 TP.JOBID IN ({2})";
            // Placeholder {0} gets the NotProcessed code. {1} gets either the event-integration
            // kinds or the outbound-job kinds from the base class, depending on events. {2} gets
            // the job list.
            Query = string.Format(Query, NewProcessStatus.NotProcessed.GetHashCode(), events ? GetEventIntegrationProcessTypes() : GetProcessTypesToPendingSearchOnOutJobs(), jobListString);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, Query);

            foreach (DataRow dataRow in ds.Tables[0].Rows)
            {
                NewProcessVO processVO = new NewProcessVO();
                FillProcess(dataRow, processVO, false);
                lstProcess.Add(processVO);
            }

            // Results are sorted by ProcessID in memory, after decompression, because the SQL has
            // no ORDER BY.
            List<NewProcessVO> lstResult = DeCompressProcessList(lstProcess).OrderBy(x => x.ProcessID).ToList();

            return lstResult;
        }
        public override List<NewProcessVO> GetPendingProcessByExecutor(long executorID, long sinceId)
        {
            List<NewProcessVO> lstProcess = new List<NewProcessVO>();

            // The sinceId and executorID values are concatenated straight into the SQL as numbers.
            // With ORDER BY ascending and FIRST 500, a caller can page by passing the highest
            // ProcessID already read as sinceId. TP.* and TPD.* both carry PROCESSDATAID.
            string Query = @"SELECT FIRST 500 TP.*, TPD.*, TL.ACCESSKEY, TE.EVENTID, TE.TPEVENTO, TE.NSEQ
                           FROM TBPROCESS TP
                           LEFT JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                           LEFT JOIN TBLOGDOCUMENT TL ON TP.LOGDOCID = TL.LOGDOCID
                           LEFT OUTER JOIN (select distinct PROCESSDATAID, TPEVENTO, NSEQ, max(EVENTID) as EVENTID from TBEVENT group by PROCESSDATAID, TPEVENTO, NSEQ) TE ON TP.PROCESSDATAID = TE.PROCESSDATAID 
                           INNER JOIN TBNDDJOB TNJ ON TP.JOBID = TNJ.ID
                           WHERE TP.PROCESSSTATUS IN (0,5)
                           AND TP.KIND IN  (106, 168) 
                           AND TP.PROCESSID > " + sinceId.ToString() + @" 
                           AND TNJ.THREADID = " + executorID.ToString() + @"
                           ORDER BY TP.PROCESSID ASC";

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
        /// Up to 4000 EntryStatusValidation processes for one job are returned, in ProcessID order
        /// from the SQL.
        /// </summary>
        public override List<NewProcessVO> GetPendingEntryStatusValidationProcess(Int64 jobId)
        {
            List<NewProcessVO> lstProcess = new List<NewProcessVO>();

            // Unlike GetPendingProcess, TBEVENT is joined directly rather than grouped. A process
            // with several events comes back once per event row.
            string Query = @"SELECT FIRST 4000 TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, 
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
                           ORDER BY PROCESSID ASC";
            // The only format argument is the provider's parameter prefix. It is placed before
            // each name, so "{0}KIND" becomes prefix + "KIND", matching the names added to prms.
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
        public override Queue<NewProcessVO> GetPendingB2BProcess(List<int> jobIdList)
        {
            List<ProcessorEnum> processorTypeEnumList = new List<ProcessorEnum>()
                                                        {
                                                            ProcessorEnum.B2B
                                                            , ProcessorEnum.B2BEvent
                                                            , ProcessorEnum.EmailEventNotify
                                                            , ProcessorEnum.B2BTicket
                                                        };

            // A Queue is used so consumers dequeue in the ascending ProcessID order set by the
            // SQL.
            Queue<NewProcessVO> outputQueue = new Queue<NewProcessVO>();
            string jobIds = string.Join(",", jobIdList);
            string processorTypeList = string.Join(",", processorTypeEnumList.Select(x => x.GetHashCode()));

            // The INNER JOINs drop any pending process that has no TBPROCESSDATA or TBLOGDOCUMENT
            // row. Status 0 is written as a literal instead of a parameter.
            string Query = @"SELECT FIRST 500 TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, TP.REGISTRYPROCESSID, 
                           TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, TL.ACCESSKEY
                           FROM TBPROCESS TP
                           INNER JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                           INNER JOIN TBLOGDOCUMENT TL ON TP.LOGDOCID = TL.LOGDOCID
                           WHERE TP.JOBID IN ({0}) AND TP.KIND IN ({1}) AND TP.PROCESSSTATUS = 0
                           ORDER BY TP.PROCESSID ASC";

            Query = string.Format(Query, jobIds, processorTypeList);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, Query);

            foreach (DataRow dataRow in ds.Tables[0].Rows)
            {
                NewProcessVO processVO = new NewProcessVO();

                FillProcess(dataRow, processVO, false);

                // Each process is decompressed individually as it is enqueued, rather than as a
                // list.
                outputQueue.Enqueue(DeCompressProcess(processVO));
            }

            return outputQueue;
        }
        /// <summary>
        /// Same query shape as GetPendingB2BProcess, restricted to the two FSDA print-block alert
        /// kinds.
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

            string Query = @"SELECT FIRST 500 TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, TP.REGISTRYPROCESSID, 
                           TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, TL.ACCESSKEY
                           FROM TBPROCESS TP
                           INNER JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                           INNER JOIN TBLOGDOCUMENT TL ON TP.LOGDOCID = TL.LOGDOCID
                           WHERE TP.JOBID IN ({0}) AND TP.KIND IN ({1}) AND TP.PROCESSSTATUS = 0
                           ORDER BY TP.PROCESSID ASC";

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
        public override Queue<NewProcessVO> GetPendingB2BDirectoryProcess()
        {
            Queue<NewProcessVO> outputQueue = new Queue<NewProcessVO>();

            // No job filter applies here. Pending rows of kinds 189 and 190 are read across all
            // jobs, oldest ProcessID first, at most 500.
            string Query = @"SELECT FIRST 500 TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, TP.REGISTRYPROCESSID, 
                           TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, TL.ACCESSKEY
                           FROM TBPROCESS TP
                           INNER JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                           INNER JOIN TBLOGDOCUMENT TL ON TP.LOGDOCID = TL.LOGDOCID
                           WHERE TP.KIND IN (189, 190) AND TP.PROCESSSTATUS = 0
                           ORDER BY TP.PROCESSID ASC";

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
        /// Reads the owner column of the ' VERSION' row in systables, removes the dots and compares
        /// the major digits plus two minor digits as a number, e.g. "9.52" gives "952", which is 952 and returns
        /// true, and "12.10" gives 1210. With no row the result is false. A value with fewer than two
        /// digits after the first dot makes Substring throw.
        /// </summary>
        public override bool AllowReprocessB2BErrorStatus()
        {
            string Query = "SELECT owner FROM systables WHERE TABNAME = ' VERSION'";

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, Query);

            if (ds.Tables[0].Rows.Count > 0)
            {
                string owner = Convert.ToString(ds.Tables[0].Rows[0]["owner"]);
                string version = owner.Replace(".", string.Empty);
                double currentVersion = Convert.ToDouble(version.Substring(0, Math.Max(3, owner.IndexOf('.') + 2)));

                if (currentVersion >= 952)
                    return true;
            }

            return false;
        }

        public override List<RecopiVO> FindRecopiRequestsToProcess(int documentQuantity, List<int> jobIdList)
        {
            // Returning early for a null or empty list keeps the IN clause below from ever being
            // empty.
            if (jobIdList == null || jobIdList.Count == 0)
                return new List<RecopiVO>();

            DataBaseParameters prms = new DataBaseParameters();
            prms.Add("STATUS", NewProcessStatus.NotProcessed.GetHashCode());

            // One named parameter is built per job id. For jobIdList [4, 9], the filter grows to
            // "{0}JOBID1,{0}JOBID2", and JOBID1=4 and JOBID2=9 are added to prms.
            string jobIdListFilter = string.Empty;
            int jobCount = 1;

            foreach (int jobId in jobIdList)
            {
                jobIdListFilter += "{0}JOBID" + jobCount.ToString();

                if (jobCount < jobIdList.Count)
                    jobIdListFilter += ",";

                prms.Add("JOBID" + jobCount.ToString(), jobId);
                jobCount++;
            }

            // The provider prefix is substituted only after the loop, so the placeholders in the
            // filter stay intact until then.
            jobIdListFilter = string.Format(jobIdListFilter, dbProvider.DBParameterPrefix());

            // documentQuantity goes straight into FIRST as a number. Status and job ids are bound
            // as parameters. ORDER BY ID takes the oldest requests first.
            string Query = string.Format(@"SELECT FIRST {0} ID, JOBID, INTERNALID, REQUESTXML, RETXML, STATUS, PROCESSDATE, TPOP, NPROT, CNPJORIGSTR, ORIGUF, CNPJDESTSTR, DESTUF, CSTAT, MSGDESCRIPTION 
                                FROM TBRECOPI WHERE STATUS = {1}STATUS AND JOBID IN({2}) ORDER BY ID ASC", documentQuantity, dbProvider.DBParameterPrefix(), jobIdListFilter);


            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, Query, prms);
            List<RecopiVO> lstRecopi = new List<RecopiVO>();

            foreach (DataRow dataRow in ds.Tables[0].Rows)
            {
                // Each row is mapped by BuildRecopiRegister. No decompression happens here, unlike
                // the process readers.
                lstRecopi.Add(
                    BuildRecopiRegister(dataRow)
                );
            }

            return lstRecopi;
        }

        public override string GetPendingEntryQuery()
        {
            // The caller must fill the placeholders: {0} with a comma list of job ids, {1} with
            // the status code, and {2} with a comma list of kinds. TBEVENT is joined without
            // grouping, so a process can appear once per event.
            return @"SELECT FIRST 4000 TP.PROCESSID, TP.PROCESSDATAID, TP.JOBID, TP.LOGDOCID, TP.PROCESSSTATUS, TP.PRINTERID, TP.STARTDATE, TP.ENDDATE, TP.KIND, TP.CONNECTIONID, 
                           TP.REGISTRYPROCESSID, TP.DOCSEARCHPROTOCOL, TPD.PROCESSDATAID, TPD.DOCUMENTLEGACY, TPD.RETXML, TPD.PROCESSFILENAME, TPD.EXTRADOC, 
                           TL.ACCESSKEY, TE.EVENTID, TE.TPEVENTO, TE.NSEQ
                           FROM TBPROCESS TP
                                LEFT JOIN TBLOGDOCUMENT TL ON  TP.LOGDOCID = TL.LOGDOCID
					            LEFT JOIN TBPROCESSDATA TPD ON TP.PROCESSDATAID = TPD.PROCESSDATAID
                                LEFT JOIN TBEVENT TE ON TP.PROCESSDATAID = TE.PROCESSDATAID
                           WHERE
                                TP.JOBID IN ({0}) AND
                                TP.PROCESSSTATUS = {1} AND
                                TP.KIND IN ({2})";
        }
    }
}

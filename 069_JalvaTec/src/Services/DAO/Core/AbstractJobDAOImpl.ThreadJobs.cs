/*
 * Reads and writes job rows in TBNDDJOB, thread records in TBTHREADJOB and entry executors in
 * TBENTRYEXECUTOR through DataBaseHelper. Every statement runs on the dbConnection and
 * dbTransaction fields, so all of it joins the caller's transaction. Lookups by a list of job ids
 * go through GetJobsEntry, which builds one SELECT whose IN lists hold at most 999 ids each,
 * joined by OR. Two mappers turn those rows into kind-specific entry job objects. Thread and
 * executor inserts read the new identity right after the INSERT and then point the listed jobs at
 * it by updating TBNDDJOB. SetThreadJob first reconciles assignments through UpdateExecutorJobs
 * and then updates the thread row.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.ColdInstance;
using JalvaTec.eForms.Services.Business.EntryExecutor;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.EntryExecutor;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.eForms.VO.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractJobDAOImpl : AbstractDAOImpl, IJobDAO, IDatabaseDAO
    {
        #region "JOBS"


        /// <summary>
        /// Resolves a job key to a full entry job in two steps: a scalar query finds the job ID,
        /// and FindTorrelioEntryJobById loads the object from that ID. Returns null when the key
        /// matches no row.
        /// </summary>
        public TorrelioEntryJobVO FindTorrelioEntryJobByJobKey(string jobKey)
        {
            // KIND is selected but only the scalar result is used, and it is parsed as the ID. The
            // JOBKEY placeholder name must match the name added to the parameters below.
            var query = $"SELECT ID, KIND FROM TBNDDJOB WHERE JOBKEY = {dbProvider.DBParameterPrefix()}JOBKEY";

            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("JOBKEY", jobKey);

            var result = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, query, parameters);
            if (result == null || result == DBNull.Value)
                return null;

            // The ID is parsed from its string form, so a value that is not an integer throws
            // FormatException rather than returning null.
            var torrelioJob = FindTorrelioEntryJobById(int.Parse(result.ToString()));

            return torrelioJob;
        }

        /// <summary>
        /// Returns an empty list, never null, when no executor has this cold instance. SELECT *
        /// hands FillEntryExecutor every column of the table.
        /// </summary>
        public List<EntryExecutorVO> FindEntryExecutorsByColdInstanceId(long instanceId)
        {
            var query = "SELECT * FROM TBENTRYEXECUTOR WHERE COLDINSTANCEID = " + instanceId;

            var _dataSetReturn = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);
            var _ListReturn = new List<EntryExecutorVO>();
            foreach (DataRow _Row in _dataSetReturn.Tables[0].Rows)
            {
                var objEntryExecutorVO = new EntryExecutorVO();
                FillEntryExecutor(_Row, objEntryExecutorVO);
                _ListReturn.Add(objEntryExecutorVO);
            }
            return _ListReturn;
        }

        /// <summary>
        /// Builds a single SELECT for all ids, splitting them so that no IN list holds more than
        /// 999 values. Both entry job mappers below depend on the column list selected here.
        /// </summary>
        private DataSet GetJobsEntry(long[] ids)
        {
            string query = null;
            // Fewer than 1000 ids fit in one IN list, so the simple form is used.
            if (ids.Length < 1000)
            {
                query = "SELECT ID, KIND, JOBNAME, JOBKEY, CERTNAME, ENTRYXML, FILEINTEGRATION, ENCODETYPEID, ENTRYEXECUTORID FROM TBNDDJOB WHERE ID IN (" + string.Join(",", ids) + ")";
            }
            else
            {
                // Example with 2500 ids: skip 0 takes 999 and starts the SELECT, skip 999 takes
                // 999 and appends "OR ID IN (...)", and skip 1998 takes the last 502 and appends
                // another OR. Skip 2997 yields an empty chunk, which ends the loop.
                var skip = 0;
                var chunkSize = 999;
                var chunk = ids.Skip(skip).Take(chunkSize).ToList();
                do
                {
                    var idList = string.Join(", ", chunk);
                    // A skip above zero marks a chunk after the first, so it extends the existing
                    // query instead of starting it.
                    if (skip > 0)
                        query = query + " OR ID IN (" + idList + ")";
                    else
                        query = "SELECT ID, KIND, JOBNAME, JOBKEY, CERTNAME, ENTRYXML, FILEINTEGRATION, ENCODETYPEID, ENTRYEXECUTORID FROM TBNDDJOB WHERE ID IN (" + idList + ")";

                    skip += chunkSize;
                    chunk = ids.Skip(skip).Take(chunkSize).ToList();
                } while (chunk.Count > 0);
            }
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);
        }

        /// <summary>
        /// Maps each row to the entry job class for its KIND and decodes the full entry
        /// configuration from ENTRYXML. Returns null, not an empty list, when no ids match, so
        /// callers must check for null.
        /// </summary>
        public List<TorrelioEntryJobVO> FindTorrelioEntryJobWithEntryXML(long[] ids)
        {
            var _dataSetReturn = GetJobsEntry(ids);
            if (_dataSetReturn.Tables[0].Rows.Count == 0) return null;

            var _ListReturn = new List<TorrelioEntryJobVO>();
            foreach (DataRow _Row in _dataSetReturn.Tables[0].Rows)
            {
                TorrelioEntryJobVO nnddEntryJobVO = null;
                // Every row's KIND must be one of the cases below (an entry kind, or the issuing kind
                // of the same document as FillTORRELIOEntryJob takes them), since the shared fields
                // after the switch are set on the object created here. A blank ENTRYXML leaves the
                // type-specific config at its defaults.
                switch ((TorrelioJobType)Convert.ToInt16(_Row["KIND"]))
                {
                    case TorrelioJobType.NFe:
                    case TorrelioJobType.EntryNFe:
                        nnddEntryJobVO = new TorrelioEntryNFeJobVO();
                        if (!string.IsNullOrWhiteSpace(Convert.ToString(_Row["ENTRYXML"])))
                            DecodeEntryNFeDocumentsConfigFields((TorrelioEntryNFeJobVO)nnddEntryJobVO, Convert.ToString(_Row["ENTRYXML"]));
                        break;
                    case TorrelioJobType.CTe:
                    case TorrelioJobType.EntryCTe:
                        nnddEntryJobVO = new TorrelioEntryCTeJobVO();
                        if (!string.IsNullOrWhiteSpace(Convert.ToString(_Row["ENTRYXML"])))
                            DecodeEntryCTeDocumentsConfigFields((TorrelioEntryCTeJobVO)nnddEntryJobVO, Convert.ToString(_Row["ENTRYXML"]));
                        break;
                    case TorrelioJobType.CTeOS:
                    case TorrelioJobType.EntryCTeOS:
                        nnddEntryJobVO = new TorrelioEntryCTeOSJobVO();
                        if (!string.IsNullOrWhiteSpace(Convert.ToString(_Row["ENTRYXML"])))
                            DecodeEntryCTeOSDocumentsConfigFields((TorrelioEntryCTeOSJobVO)nnddEntryJobVO, Convert.ToString(_Row["ENTRYXML"]));
                        break;
                    case TorrelioJobType.MDFe:
                    case TorrelioJobType.EntryMDFe:
                        nnddEntryJobVO = new TorrelioEntryMDFeJobVO();
                        if (!string.IsNullOrWhiteSpace(Convert.ToString(_Row["ENTRYXML"])))
                            DecodeEntryDocumentsMDFeConfigFields((TorrelioEntryMDFeJobVO)nnddEntryJobVO, Convert.ToString(_Row["ENTRYXML"]));
                        break;
                }

                // These shared columns are copied for every kind after the switch, so they
                // overwrite anything the decode step may have set on the same fields.
                nnddEntryJobVO.id = Convert.ToInt32(_Row["ID"]);
                nnddEntryJobVO.kind = Convert.ToInt16(_Row["KIND"]);
                nnddEntryJobVO.jobName = Convert.ToString(_Row["JOBNAME"]);
                nnddEntryJobVO.JobKey = Convert.ToString(_Row["JOBKEY"]);
                nnddEntryJobVO.CertName = Convert.ToString(_Row["CERTNAME"]);
                nnddEntryJobVO.FileIntegration = Convert.ToString(_Row["FILEINTEGRATION"]);
                // ENCODETYPEID is read as a short and then cast to JobEncodeType, so the stored
                // number must match a value of that enum.
                nnddEntryJobVO.EncodeType = (JobEncodeType)(short)Convert.ToInt16(_Row["ENCODETYPEID"]);

                _ListReturn.Add(nnddEntryJobVO);
            }

            return _ListReturn;
        }

        /// <summary>
        /// A lighter mapper than FindTorrelioEntryJobWithEntryXML: from ENTRYXML it reads only the
        /// email account settings, and it also carries the entry executor id. Returns null when no
        /// rows match.
        /// </summary>
        public List<TorrelioEntryJobVO> FindTorrelioEntryJobEmailControl(long[] ids)
        {
            var _dataSetReturn = GetJobsEntry(ids);
            if (_dataSetReturn.Tables[0].Rows.Count == 0) return null;

            var _ListReturn = new List<TorrelioEntryJobVO>();
            foreach (DataRow _Row in _dataSetReturn.Tables[0].Rows)
            {
                TorrelioEntryJobVO nnddEntryJobVO = null;
                // Only NFe, CTe and CTeOS and their entry kinds are handled here. Any other KIND
                // leaves nnddEntryJobVO null for the field assignments after the switch.
                switch ((TorrelioJobType)Convert.ToInt16(_Row["KIND"]))
                {
                    case TorrelioJobType.NFe:
                    case TorrelioJobType.EntryNFe:
                        nnddEntryJobVO = new TorrelioEntryNFeJobVO();
                        if (!string.IsNullOrWhiteSpace(Convert.ToString(_Row["ENTRYXML"])))
                        {
                            // Only the two email fields are filled into a fresh config object, and
                            // it replaces XMLConfig. Every other config setting stays at its
                            // default.
                            var xmlConfig = new TorrelioEntryNFeJobVO.XMLEntryNFeConfigVO();
                            var parser = new Oblato.Parser.XmlManipulation(Convert.ToString(_Row["ENTRYXML"]));
                            // EmailAccount goes straight through Convert.ToInt32, while
                            // SharedEmailAccountID falls back to 0 when its tag text is null or
                            // empty.
                            xmlConfig.EmailAccount = Convert.ToInt32(parser.TagSeek("EmailAccount"));
                            var emailId = parser.TagSeek("SharedEmailAccountID");
                            xmlConfig.SharedEmailAccountId = !string.IsNullOrEmpty(emailId) ? Convert.ToInt32(emailId) : 0;
                            ((TorrelioEntryNFeJobVO)nnddEntryJobVO).XMLConfig = xmlConfig;
                        }
                        break;
                    case TorrelioJobType.CTe:
                    case TorrelioJobType.EntryCTe:
                        nnddEntryJobVO = new TorrelioEntryCTeJobVO();
                        if (!string.IsNullOrWhiteSpace(Convert.ToString(_Row["ENTRYXML"])))
                        {
                            var xmlConfig = new XMLEntryCTeConfigVO();
                            var parser = new Oblato.Parser.XmlManipulation(Convert.ToString(_Row["ENTRYXML"]));
                            // Same email-only extraction as the NFe case, using the CTe config
                            // type.
                            xmlConfig.EmailAccount = Convert.ToInt32(parser.TagSeek("EmailAccount"));
                            var emailId = parser.TagSeek("SharedEmailAccountID");
                            xmlConfig.SharedEmailAccountId = !string.IsNullOrEmpty(emailId) ? Convert.ToInt32(emailId) : 0;
                            ((TorrelioEntryCTeJobVO)nnddEntryJobVO).XMLConfig = xmlConfig;
                        }
                        break;
                    case TorrelioJobType.CTeOS:
                    case TorrelioJobType.EntryCTeOS:
                        nnddEntryJobVO = new TorrelioEntryCTeOSJobVO();
                        if (!string.IsNullOrWhiteSpace(Convert.ToString(_Row["ENTRYXML"])))
                        {
                            var xmlConfig = new XMLEntryCTeOSConfigVO();
                            var parser = new Oblato.Parser.XmlManipulation(Convert.ToString(_Row["ENTRYXML"]));
                            // Same email-only extraction as the NFe case, using the CTeOS config
                            // type.
                            xmlConfig.EmailAccount = Convert.ToInt32(parser.TagSeek("EmailAccount"));
                            var emailId = parser.TagSeek("SharedEmailAccountID");
                            xmlConfig.SharedEmailAccountId = !string.IsNullOrEmpty(emailId) ? Convert.ToInt32(emailId) : 0;
                            ((TorrelioEntryCTeOSJobVO)nnddEntryJobVO).XMLConfig = xmlConfig;
                        }
                        break;
                }

                // Unlike the full mapper, JobKey is not copied here.
                nnddEntryJobVO.id = Convert.ToInt32(_Row["ID"]);
                nnddEntryJobVO.kind = Convert.ToInt16(_Row["KIND"]);
                nnddEntryJobVO.jobName = Convert.ToString(_Row["JOBNAME"]);
                nnddEntryJobVO.CertName = Convert.ToString(_Row["CERTNAME"]);
                nnddEntryJobVO.FileIntegration = Convert.ToString(_Row["FILEINTEGRATION"]);
                nnddEntryJobVO.EncodeType = (JobEncodeType)(short)Convert.ToInt16(_Row["ENCODETYPEID"]);
                // A new EntryExecutorVO holds only the executor id; no other executor data is
                // loaded.
                nnddEntryJobVO.EntryExecutor = new EntryExecutorVO();
                // A NULL ENTRYEXECUTORID becomes -1, so callers can test for "no executor" without
                // a null check.
                nnddEntryJobVO.EntryExecutor.id = _Row["ENTRYEXECUTORID"] != DBNull.Value ? Convert.ToInt32(_Row["ENTRYEXECUTORID"]) : -1;

                _ListReturn.Add(nnddEntryJobVO);
            }

            return _ListReturn;
        }

        /// <summary>
        /// Inserts the thread and points each of its jobs at it. TorrelioJobs must not be null; an
        /// empty list inserts the thread with no jobs.
        /// </summary>
        public virtual Int32 AddThreadJob(ThreadTORRELIOJobVO objThreadTORRELIOJob)
        {
            // Each {0} is replaced by the provider's parameter prefix, so the same text works with
            // whatever prefix the active database expects.
            string _strScript = "INSERT INTO TBTHREADJOB (NAME, PRIORITY, MOUNTLOTSBYFILE, COLDINSTANCEID, EVENT, VERSIONDLL) VALUES ({0}NAME, {0}PRIORITY, {0}MOUNTLOTSBYFILE, {0}COLDINSTANCEID, {0}EVENT, {0}VERSIONDLL)";
            _strScript = string.Format(_strScript, dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("NAME", objThreadTORRELIOJob.name);
            parameters.Add("PRIORITY", objThreadTORRELIOJob.jobPriority);
            // The boolean is stored as 1 or 0, which is the value the readers compare against 1
            // when rebuilding MountLotsByFile.
            parameters.Add("MOUNTLOTSBYFILE", objThreadTORRELIOJob.MountLotsByFile ? 1 : 0);
            if (objThreadTORRELIOJob.ColdInstance != null)
            {
                // With no cold instance, COLDINSTANCEID is written as NULL.
                parameters.Add("COLDINSTANCEID", objThreadTORRELIOJob.ColdInstance.Id.ToString());
            }
            else
            {
                parameters.Add("COLDINSTANCEID", DBNull.Value);
            }
            // New threads always start with EVENT 0, the value GetThreadJob and the by-instance
            // finders filter on, so a new thread is visible to them.
            parameters.Add("EVENT", 0);
            parameters.Add("VERSIONDLL", objThreadTORRELIOJob.VersionDll);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, _strScript, parameters, false);

            // The identity is read right after the INSERT, on the same connection and transaction,
            // because the job updates below need the new id.
            var threadId = (int)dbProvider.GetIdentity("TBTHREADJOB", dbConnection, dbTransaction);

            foreach (var job in objThreadTORRELIOJob.TorrelioJobs)
            {
                // Each listed job's THREADID is overwritten with the new id, even if the job
                // pointed at another thread before.
                _strScript = "UPDATE TBNDDJOB SET THREADID = " + threadId + " WHERE ID = " + job.id;
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, _strScript);
            }

            return threadId;
        }

        public DataSet GetThreadJob(int id, string dllVersion)
        {
            // The trailing space lets the optional AND clauses below be appended directly. Only
            // threads with EVENT 0 are returned.
            var _Filter = @"SELECT ID, NAME, PRIORITY, MOUNTLOTSBYFILE, INSTANCEID, VERSIONDLL FROM TBTHREADJOB WHERE EVENT = 0 ";
            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            // Passing InitField.iTextOpt turns off the version filter, which is how
            // FindThreadTORRELIOJobById ignores the version. dllVersion must not be null, since
            // Equals is called on it.
            if (!dllVersion.Equals(InitField.iTextOpt))
            {
                _Filter += "AND VERSIONDLL = " + dbProvider.DBParameterPrefix() + "VERSIONDLL ";
                parameters.Add("VERSIONDLL", dllVersion);
            }

            // Passing InitField.iNumberOpt skips the id filter. Example:
            // GetThreadJob(InitField.iNumberOpt, "v") returns every EVENT 0 thread whose
            // VERSIONDLL is "v".
            if (id != InitField.iNumberOpt)
            {
                _Filter += "AND ID = " + id + " ";
            }

            var _dataSetReturn = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, _Filter, parameters);

            return _dataSetReturn;
        }

        /// <summary>
        /// Looks the thread up by id across all DLL versions and maps the first row only. Returns
        /// null when no EVENT 0 thread has that id. TorrelioJobs and VersionDll are not filled.
        /// </summary>
        public ThreadTORRELIOJobVO FindThreadTORRELIOJobById(int id)
        {
            var _dataSetReturn = GetThreadJob(id, InitField.iTextOpt);
            if (_dataSetReturn.Tables[0].Rows.Count > 0)
            {
                var _Row = _dataSetReturn.Tables[0].Rows[0];

                var _ReturnVO = new ThreadTORRELIOJobVO();
                _ReturnVO.id = Convert.ToInt32(_Row["id"]);
                _ReturnVO.jobPriority = Convert.ToInt32(_Row["priority"]);
                _ReturnVO.MountLotsByFile = Convert.ToInt16(_Row["mountlotsbyfile"]) == 1;
                _ReturnVO.name = Convert.ToString(_Row["name"]);
                // A NULL INSTANCEID becomes -1 here, whereas FillThreadJob leaves
                // ConnectorInstanceId at its default in that case.
                _ReturnVO.ConnectorInstanceId = _Row["INSTANCEID"] == DBNull.Value ? -1 : Convert.ToInt64(_Row["INSTANCEID"]);

                return _ReturnVO;
            }
            return null;
        }

        /// <summary>
        /// Returns every EVENT 0 thread for the given DLL version, or for all versions when
        /// InitField.iTextOpt is passed. The list is empty when none match.
        /// </summary>
        public List<ThreadTORRELIOJobVO> FindAllThreadTORRELIOJob(string dllVersion)
        {
            var _dataSetReturn = GetThreadJob(InitField.iNumberOpt, dllVersion);
            var _ListReturn = new List<ThreadTORRELIOJobVO>();

            foreach (DataRow _Row in _dataSetReturn.Tables[0].Rows)
            {
                var thread = new ThreadTORRELIOJobVO();
                FillThreadJob(_Row, thread);

                _ListReturn.Add(thread);
            }

            return _ListReturn;
        }

        public List<ThreadTORRELIOJobVO> FindThreadTORRELIOJobsByInstanceId(long instanceId)
        {
            // Only EVENT 0 threads are listed, matching the filter in GetThreadJob.
            var query = "SELECT * FROM TBTHREADJOB WHERE EVENT = 0 AND INSTANCEID = " + instanceId;

            var _dataSetReturn = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);
            var _ListReturn = new List<ThreadTORRELIOJobVO>();
            foreach (DataRow _Row in _dataSetReturn.Tables[0].Rows)
            {
                var threadTORRELIOJob = new ThreadTORRELIOJobVO();
                FillThreadJob(_Row, threadTORRELIOJob);
                _ListReturn.Add(threadTORRELIOJob);
            }
            return _ListReturn;
        }

        public List<ThreadTORRELIOJobVO> FindThreadTORRELIOJobsByColdInstanceId(long instanceId)
        {
            // Same as the lookup above, but matches on COLDINSTANCEID instead of INSTANCEID.
            var query = "SELECT * FROM TBTHREADJOB WHERE EVENT = 0 AND COLDINSTANCEID = " + instanceId;

            var _dataSetReturn = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);
            var _ListReturn = new List<ThreadTORRELIOJobVO>();
            foreach (DataRow _Row in _dataSetReturn.Tables[0].Rows)
            {
                var threadTORRELIOJob = new ThreadTORRELIOJobVO();
                FillThreadJob(_Row, threadTORRELIOJob);
                _ListReturn.Add(threadTORRELIOJob);
            }
            return _ListReturn;
        }

        public bool HasThreadTORRELIOJobsByInstanceId(long instanceId)
        {
            // There is no EVENT filter here, so threads with any EVENT value count. This can
            // return true while FindThreadTORRELIOJobsByInstanceId returns an empty list.
            var query = "SELECT * FROM TBTHREADJOB WHERE INSTANCEID = " + instanceId;

            var _dataSetReturn = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);
            return _dataSetReturn.Tables[0].Rows.Count > 0;
        }

        public bool HasThreadTORRELIOJobsByColdInstanceId(long instanceId)
        {
            // Like HasThreadTORRELIOJobsByInstanceId, this ignores EVENT, so its result can differ
            // from the matching Find method.
            var query = "SELECT * FROM TBTHREADJOB WHERE COLDINSTANCEID = " + instanceId;

            var _dataSetReturn = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);
            return _dataSetReturn.Tables[0].Rows.Count > 0;
        }

        /// <summary>
        /// Shared row mapper for thread lists. DataRow column lookup ignores case, so the
        /// lower-case names resolve against the upper-case columns.
        /// </summary>
        private void FillThreadJob(DataRow row, ThreadTORRELIOJobVO thread)
        {
            thread.id = Convert.ToInt32(row["id"]);
            thread.jobPriority = Convert.ToInt32(row["priority"]);
            thread.name = Convert.ToString(row["name"]);
            thread.MountLotsByFile = Convert.ToInt16(row["mountlotsbyfile"]) == 1;
            // A NULL INSTANCEID leaves ConnectorInstanceId untouched instead of setting a marker
            // value.
            if(!row.IsNull("INSTANCEID"))
                thread.ConnectorInstanceId = Convert.ToInt64(row["INSTANCEID"]);
        }

        /// <summary>
        /// Updates the thread's name, priority and lot flag, after first bringing its job
        /// assignments in line with TorrelioJobs. Both steps run in the same transaction, and
        /// COLDINSTANCEID, EVENT and VERSIONDLL are not changed.
        /// </summary>
        public void SetThreadJob(ThreadTORRELIOJobVO objThreadTORRELIOJob)
        {
            string _strScript = @"UPDATE TBTHREADJOB SET
                                NAME = {0}NAME,
                                PRIORITY = {0}PRIORITY,
                                MOUNTLOTSBYFILE = {0}MOUNTLOTSBYFILE
                           WHERE ID = {0}ID";
            _strScript = string.Format(_strScript, dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("NAME", objThreadTORRELIOJob.name);
            parameters.Add("PRIORITY", objThreadTORRELIOJob.jobPriority);
            // Here the flag is passed as the string "1" or "0", while AddThreadJob passes the
            // integer 1 or 0.
            parameters.Add("MOUNTLOTSBYFILE", objThreadTORRELIOJob.MountLotsByFile ? "1" : "0");
            parameters.Add("ID", objThreadTORRELIOJob.id);

            // Passing false makes UpdateExecutorJobs work on the THREADID column, using the thread
            // id as the executor id. TorrelioJobs must not be null.
            UpdateExecutorJobs(objThreadTORRELIOJob.TorrelioJobs, objThreadTORRELIOJob.id, false);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, _strScript, parameters, false);
        }

        /// <summary>
        /// Brings one executor's job assignments in line with jobs, comparing against the list
        /// GetTorrelioJobList returns for this executor. Jobs only in jobs get the column set to
        /// executorId. Jobs only in that list get it set to NULL. Jobs in both are left alone. With
        /// current {1, 2} and requested {2, 3}, job 3 is assigned and job 1 released.
        /// </summary>
        private void UpdateExecutorJobs(List<TorrelioJobVO> jobs, int executorId, bool events)
        {
            // The current assignment list is loaded once, before any update, so both passes below
            // compare against the same snapshot.
            var torrelioJobList = GetTorrelioJobList(executorId, events);

            // Each lookup is a nested linear scan, so the cost grows with the product of the two
            // list sizes.
            foreach (var job in jobs)
            {
                var inThread = false;
                foreach (var threadJob in torrelioJobList)
                {
                    if (job.id == threadJob.id)
                    {
                        inThread = true;
                        break;
                    }
                }

                if (!inThread)
                {
                    // The events flag selects which foreign key column is assigned:
                    // EVENTEXECUTORID when true, THREADID when false.
                    var insertJobExecutor = string.Format("UPDATE TBNDDJOB SET {0} = {1} WHERE ID = {2}", events ? "EVENTEXECUTORID" : "THREADID", executorId, job.id);
                    DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, insertJobExecutor);
                }
            }

            // This second pass releases jobs that are still assigned but are no longer in the
            // requested list.
            foreach (var threadJob in torrelioJobList)
            {
                var inThread = false;
                foreach (var job in jobs)
                {
                    if (threadJob.id == job.id)
                    {
                        inThread = true;
                        break;
                    }
                }

                if (!inThread)
                {
                    var removeThreadJob = string.Format("UPDATE TBNDDJOB SET {0} = NULL WHERE ID = {1}", events ? "EVENTEXECUTORID" : "THREADID", threadJob.id);
                    DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, removeThreadJob);
                }
            }
        }

        public void UpdateJobEventsExecutorId(long jobId, long eventsExecutorId)
        {
            // Passing -1 clears the executor by writing NULL. Any other value is written as given.
            var query = "UPDATE TBNDDJOB SET EVENTEXECUTORID = " + (eventsExecutorId == -1 ? "NULL" : eventsExecutorId.ToString()) + " WHERE ID = " + jobId;
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query);
        }

        public void UpdateJobThreadID(long jobId, long threadId)
        {
            // As with the events executor, -1 clears THREADID to NULL.
            var query = "UPDATE TBNDDJOB SET THREADID = " + (threadId == -1 ? "NULL" : threadId.ToString()) + " WHERE ID = " + jobId;
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query);
        }

        public virtual void RemoveThreadJob(int id)
        {
            // Only the thread row is deleted. THREADID values in TBNDDJOB that point at it are not
            // changed here.
            string query = "DELETE FROM TBTHREADJOB WHERE ID = " + id;
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query);
        }
        #endregion

        #region "ENTRY EXECUTORS"

        public DataSet GetEntryExecutors(int id)
        {
            // Every condition is added with a leading "AND ". Substring(4) removes that word from
            // the first one, so only a non-empty filter adds a WHERE clause.
            var _Filter = string.Empty;
            var query = "SELECT ID, NAME, PRIORITY, ENTRYINSTANCEID, COLDINSTANCEID, CONFIGXML FROM TBENTRYEXECUTOR ";

            // Example: id 7 gives the filter "AND ID = 7 ", which becomes " WHERE ID = 7 ".
            // InitField.iNumberOpt adds no filter and returns every executor.
            if (id != InitField.iNumberOpt)
            {
                _Filter += "AND ID = " + id + " ";
            }

            query += _Filter.Length > 0 ? " WHERE " + _Filter.Substring(4) : string.Empty;

            var _dataSetReturn = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);

            return _dataSetReturn;
        }

        /// <summary>
        /// Same steps as AddThreadJob, for entry executors: insert, read the identity, then set
        /// ENTRYEXECUTORID on each listed job. ENTRYINSTANCEID is not written here, and
        /// TorrelioJobs must not be null.
        /// </summary>
        public Int32 AddEntryExecutor(EntryExecutorVO objEntryExecutor)
        {
            var strScript = string.Format("INSERT INTO TBENTRYEXECUTOR (NAME, PRIORITY, COLDINSTANCEID, CONFIGXML) VALUES ({0}NAME, {0}PRIORITY, {0}COLDINSTANCEID, {0}CONFIGXML)", dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("NAME", objEntryExecutor.name);
            parameters.Add("PRIORITY", objEntryExecutor.jobPriority);
            // The cast to object gives both branches of the conditional a common type so that
            // DBNull.Value and the id string can share one expression.
            parameters.Add("COLDINSTANCEID", objEntryExecutor.ColdInstance == null ? DBNull.Value : (object)objEntryExecutor.ColdInstance.Id.ToString());
            // The executor config object is serialized to text by EncodeEntryExecutorConfigXml
            // before it is stored.
            parameters.Add("CONFIGXML", EncodeEntryExecutorConfigXml(objEntryExecutor.ExecutorConfigXml));

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strScript, parameters, false);

            // As in AddThreadJob, the identity is read right after the INSERT and before the job
            // updates that use it.
            var entryId = (int)dbProvider.GetIdentity("TBENTRYEXECUTOR", dbConnection, dbTransaction);

            foreach (var job in objEntryExecutor.TorrelioJobs)
            {
                strScript = "UPDATE TBNDDJOB SET ENTRYEXECUTORID = " + entryId + " WHERE ID = " + job.id;
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, strScript);
            }

            return entryId;
        }

        /// <summary>
        /// Returns the first row for the id mapped with its cold instance and decoded config, or
        /// null when no executor has that id.
        /// </summary>
        public EntryExecutorVO FindEntryExecutorById(int id)
        {
            var _dataSetReturn = GetEntryExecutors(id);
            if (_dataSetReturn.Tables[0].Rows.Count > 0)
            {
                var _Row = _dataSetReturn.Tables[0].Rows[0];

                var _ReturnVO = new EntryExecutorVO();
                _ReturnVO.id = Convert.ToInt32(_Row["ID"]);
                _ReturnVO.jobPriority = Convert.ToInt32(_Row["PRIORITY"]);
                _ReturnVO.name = Convert.ToString(_Row["NAME"]);
                // The nullable columns are checked first, so a NULL value leaves the matching
                // property at its default.
                if(!_Row.IsNull("ENTRYINSTANCEID"))
                    _ReturnVO.EntryInstanceId = Convert.ToInt64(_Row["ENTRYINSTANCEID"]);
                if (!_Row.IsNull("COLDINSTANCEID"))
                    _ReturnVO.ColdInstance = new ColdInstanceServiceImpl().FindColdInstanceById(Convert.ToInt64(_Row["COLDINSTANCEID"]));
                if (!_Row.IsNull("CONFIGXML"))
                    DecodeEntryExecutorConfigXml(Convert.ToString(_Row["CONFIGXML"]), _ReturnVO.ExecutorConfigXml);

                return _ReturnVO;
            }
            return null;
        }

        /// <summary>
        /// No filter is applied, so every executor row is mapped. The list is empty when the table
        /// has none.
        /// </summary>
        public List<EntryExecutorVO> FindAllEntryExecutors()
        {
            var _dataSetReturn = GetEntryExecutors(InitField.iNumberOpt);
            var _ListReturn = new List<EntryExecutorVO>();

            foreach (DataRow _Row in _dataSetReturn.Tables[0].Rows)
            {
                var entryExecutor = new EntryExecutorVO();
                FillEntryExecutor(_Row, entryExecutor);

                _ListReturn.Add(entryExecutor);
            }

            return _ListReturn;
        }

        public List<EntryExecutorVO> FindExecutorsByInstanceId(long instanceId)
        {
            // Matches on ENTRYINSTANCEID. TBENTRYEXECUTOR is not filtered on EVENT here.
            var query = "SELECT * FROM TBENTRYEXECUTOR WHERE ENTRYINSTANCEID = " + instanceId;

            var _dataSetReturn = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);
            var _ListReturn = new List<EntryExecutorVO>();

            foreach (DataRow _Row in _dataSetReturn.Tables[0].Rows)
            {
                var entryExecutor = new EntryExecutorVO();
                FillEntryExecutor(_Row, entryExecutor);

                _ListReturn.Add(entryExecutor);
            }

            return _ListReturn;
        }
        #endregion
    }
}

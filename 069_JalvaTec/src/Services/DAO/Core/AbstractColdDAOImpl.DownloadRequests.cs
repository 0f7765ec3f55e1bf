/*
 * Data access for download requests: the TBREQUEST rows, their TBREQUESTINSTANCE work items and
 * the TBREQUESTDOCUMENT rows those items produce. Most methods build a SQL string, put in the
 * provider's parameter prefix with String.Format, run it through DataBaseHelper on the shared
 * dbConnection and dbTransaction, and map each row through FillColdRequestVO, FillRequestInstance
 * or FillRequestDocument. Status values are stored as the enums' integer values, and
 * DateTime.MinValue stands for "no date", both when reading FINISHDATE and when choosing delete
 * filters. Cleanup runs as a chain (documents, then instances, then requests) because each delete
 * finds its rows through the parent tables.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.VO.Cold;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractColdDAOImpl : AbstractDAOImpl, IColdDAO
    {
        /// <summary>
        /// Returns the user's requests in REQUESTID order. A row matches when USERNAME equals
        /// either the user's name or the text form of the user's Id.
        /// </summary>
        public List<ColdRequestVO> FindAllDownloadRequestByUser(ColdUserEntityDTO user)
        {
            String strDomain = String.Empty;

            // SQL equality never matches NULL, so a blank or whitespace domain is searched with IS
            // NULL instead of a parameter comparison.
            if (string.IsNullOrWhiteSpace(user.Domain))
                strDomain = "DOMAIN IS NULL";
            else
                strDomain = "DOMAIN = {0}DOMAIN";

            String Sql = @"SELECT REQUESTID, REQUESTNAME, COLDCONNECTIONID, REQUESTDATE, FINISHDATE, USERNAME, DOMAIN, REQUESTSTATUS, REQUESTDATA, REQUESTDISTRIBUTED
                           FROM TBREQUEST WHERE (USERNAME = {0}USERNAME OR USERNAME = {0}IDASUSERNAME) AND " + strDomain + @" ORDER BY REQUESTID";

            // {0} is replaced with the provider's parameter prefix, so each "{0}NAME" becomes a
            // named parameter in that provider's syntax.
            Sql = String.Format(Sql, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("USERNAME", user.UserName);
            parameters.Add("IDASUSERNAME", user.Id.ToString());

            // DOMAIN is only bound when the IS NULL branch was not taken, which keeps the bound
            // parameters matching the placeholders in the SQL.
            if (!string.IsNullOrWhiteSpace(user.Domain))
                parameters.Add("DOMAIN", user.Domain);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, Sql, parameters, dbProvider);

            List<ColdRequestVO> voList = new List<ColdRequestVO>();

            // Rows are mapped one to one, so no matching rows gives an empty list, not null.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                voList.Add(FillColdRequestVO(dr));
            }

            return voList;
        }

        /// <summary>
        /// Looks up one request through the SqlFindDlReqById query and returns null when no row
        /// matches. When several rows match, only the first is mapped.
        /// </summary>
        public ColdRequestVO FindRequestById(long id)
        {
            String sql = String.Format(SqlFindDlReqById, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("REQUESTID", id);
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters, dbProvider);

            if (ds.Tables[0].Rows.Count == 0)
                return null;

            return FillColdRequestVO(ds.Tables[0].Rows[0]);
        }

        /// <summary>
        /// Writes the new status and, for the three end states (Finished, ErrorRequest,
        /// FINISHED_INCOMPLETE), also stamps FINISHDATE with the local time. Any other status
        /// leaves the stored FINISHDATE as it was.
        /// </summary>
        public void UpdateRequestStatus(long requestId, RequestStatus status)
        {
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            // The statement is built with raw {0} placeholders and formatted once at the end,
            // after all clauses have been appended.
            StringBuilder sb = new StringBuilder("UPDATE TBREQUEST SET REQUESTSTATUS = {0}REQUESTSTATUS");
            parameters.Add("REQUESTSTATUS", Convert.ToInt16(status));

            switch (status)
            {
                case RequestStatus.Finished:
                case RequestStatus.ErrorRequest:
                case RequestStatus.FINISHED_INCOMPLETE:
                    sb.Append(", FINISHDATE = {0}FINISHDATE");
                    parameters.Add("FINISHDATE", DateTime.Now);
                    break;
            }

            sb.Append(" WHERE REQUESTID = {0}REQUESTID");
            parameters.Add("REQUESTID", requestId);

            // Parameters were added in the same order their placeholders appear: REQUESTSTATUS,
            // optional FINISHDATE, then REQUESTID.
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, String.Format(sb.ToString(), dbProvider.DBParameterPrefix()), parameters, false);
        }

        /// <summary>
        /// Counts all instances of a request whatever their status. COUNT always yields one row, so
        /// only a null DataSet produces the 0 fallback.
        /// </summary>
        public int GetRequestInstanceTotal(long requestId)
        {
            String sql = @"SELECT COUNT(REQUESTINSTANCEID) AS TOTAL FROM TBREQUESTINSTANCE WHERE REQUESTID = {0}REQUESTID";
            sql = String.Format(sql, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("REQUESTID", requestId);
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters, dbProvider);
            if (ds == null)
                return 0;

            int returnCount = Convert.ToInt32(ds.Tables[0].Rows[0][0]);
            return returnCount;
        }

        /// <summary>
        /// Adds the request's Finished instances to vo.InstanceList in REQUESTINSTANCEID order. The
        /// list is created on the first row, so it stays null when nothing matches, and a second
        /// call appends the same rows again.
        /// </summary>
        public void LoadRequestInstance(ColdRequestVO vo)
        {
            String sql = @"SELECT REQUESTINSTANCEID, FILENAME, INSTANCEID FROM TBREQUESTINSTANCE WHERE REQUESTID = {0}REQUESTID AND requestInstanceStatus = {0}STATUS ORDER BY REQUESTINSTANCEID";
            sql = String.Format(sql, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("REQUESTID", vo.RequestId);
            parameters.Add("STATUS", RequestInstanceStatus.Finished.GetHashCode());
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters, dbProvider);
            if (ds != null)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    RequestInstance ri = new RequestInstance();
                    // Reads by position, so the first two columns must stay REQUESTINSTANCEID and
                    // FILENAME in the SELECT above.
                    ri.RequestInstanceId = Convert.ToInt64(dr[0]);
                    ri.FileName = Convert.ToString(dr[1]);
                    ri.InstanceId = Convert.ToInt64(dr["INSTANCEID"]);
                    if (vo.InstanceList == null)
                        vo.InstanceList = new List<RequestInstance>();
                    vo.InstanceList.Add(ri);
                }
            }
        }

        /// <summary>
        /// Same query as the overload above, but it returns the instances instead of filling a VO.
        /// Unlike the Find methods, it returns null, not an empty list, when no Finished instance
        /// exists.
        /// </summary>
        public List<RequestInstance> LoadRequestInstance(long requestId)
        {
            List<RequestInstance> instances = null;

            String sql = @"SELECT REQUESTINSTANCEID, FILENAME, INSTANCEID FROM TBREQUESTINSTANCE WHERE REQUESTID = {0}REQUESTID AND requestInstanceStatus = {0}STATUS ORDER BY REQUESTINSTANCEID";
            sql = String.Format(sql, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("REQUESTID", requestId);
            parameters.Add("STATUS", RequestInstanceStatus.Finished.GetHashCode());
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters, dbProvider);
            if (ds != null)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    RequestInstance ri = new RequestInstance();

                    FillRequestInstance(dr, ri);
                    if (instances == null)
                        instances = new List<RequestInstance>();
                    instances.Add(ri);
                }
            }
            return instances;
        }

        /// <summary>
        /// Shared mapper for query results of different shapes. Id and file name are always
        /// required; every other field is set only when its column is present. For example,
        /// FindLostRequestInstances selects only two columns, so its instances keep default
        /// RequestId, InstanceId and status. DataRow column lookup by name ignores case here, so
        /// "requestinstanceid" finds REQUESTINSTANCEID.
        /// </summary>
        private void FillRequestInstance(DataRow row, RequestInstance ri)
        {
            ri.RequestInstanceId = Convert.ToInt64(row["requestinstanceid"]);
            ri.FileName = Convert.ToString(row["filename"]);

            if (row.Table.Columns.Contains("REQUESTID"))
                ri.RequestId = Convert.ToInt64(row["REQUESTID"]);

            if (row.Table.Columns.Contains("REQUESTINSTANCESTATUS"))
                ri.RequestInstanceStatus = (RequestInstanceStatus)Convert.ToInt32(row["REQUESTINSTANCESTATUS"]);

            if (row.Table.Columns.Contains("REQUESTDATA"))
                ri.RequestDataXML = Encoding.Default.GetString((byte[])row["REQUESTDATA"]);

            if (row.Table.Columns.Contains("COLDCONNECTIONID"))
                ri.ColdConnectionId = Convert.ToInt64(row["COLDCONNECTIONID"]);
            if (row.Table.Columns.Contains("INSTANCEID"))
                ri.InstanceId = Convert.ToInt64(row["INSTANCEID"]);
        }

        /// <summary>
        /// Maps a document row. DocumentData is cast straight to byte[], so a NULL documentData
        /// would throw here.
        /// </summary>
        private void FillRequestDocument(DataRow row, ColdRequestDocumentVO rd)
        {
            rd.RequestDocumentId = Convert.ToInt64(row["requestDocumentId"]);
            rd.DocumentData = (byte[])row["documentData"];
            rd.FileName = Convert.ToString(row["fileName"]);
        }

        /// <summary>
        /// Maps a full TBREQUEST row and needs every column the request SELECTs list, including a
        /// non-null REQUESTDATA blob.
        /// </summary>
        protected ColdRequestVO FillColdRequestVO(DataRow row)
        {
            ColdRequestVO vo = new ColdRequestVO();
            vo.RequestId = Convert.ToInt64(row["requestId"]);
            vo.RequestName = Convert.ToString(row["requestname"]);
            vo.ColdConnectionId = Convert.ToInt64(row["coldConnectionId"]);
            vo.RequestDate = Convert.ToDateTime(row["requestDate"]);
            // A NULL finish date (request not yet ended) becomes DateTime.MinValue, the same value
            // the delete methods treat as "no date filter".
            vo.FinishDate = Convert.IsDBNull(row["finishDate"]) ? DateTime.MinValue : Convert.ToDateTime(row["finishDate"]);
            vo.UserName = Convert.ToString(row["USERNAME"]);
            vo.Domain = Convert.ToString(row["DOMAIN"]);
            vo.RequestStatus = (RequestStatus)Convert.ToInt16(row["requestStatus"]);
            vo.RequestDataXML = Encoding.Default.GetString((Byte[])row["requestData"]);
            vo.RequestDistributed = Convert.ToBoolean(row["requestDistributed"]);

            return vo;
        }

        /// <summary>
        /// Throws unless a derived class overrides it.
        /// </summary>
        public virtual void CreateFileGeneratorTables()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Throws unless a derived class overrides it.
        /// </summary>
        public virtual void CreateColdUpdateReportTables()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// True when at least one instance is assigned to the given generator instance id. The id
        /// is written straight into the SQL text as a number.
        /// </summary>
        public bool ExistsRequestInstanceRegisters(long coldFileGeneratorInstanceId)
        {
            String sql = "SELECT COUNT(*) FROM TBREQUESTINSTANCE WHERE INSTANCEID = " + coldFileGeneratorInstanceId;

            return Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, System.Data.CommandType.Text, sql)) > 0;
        }

        /// <summary>
        /// Returns instances whose status is 0 or 1 and whose INSTANCEID is not in the given list.
        /// With an empty list, the NOT IN clause is left out and every instance with those statuses
        /// is returned.
        /// </summary>
        public List<RequestInstance> FindLostRequestInstances(List<long> registeredFileGeneratorInstances)
        {
            String strInstances = "";

            // Builds a comma-separated list. For example, [4, 7] gives "4, 7", and the query ends
            // in "instanceid not in (4, 7)".
            for (int i = 0; i < registeredFileGeneratorInstances.Count; i++)
            {
                if (i > 0)
                    strInstances += ", ";
                strInstances += registeredFileGeneratorInstances[i].ToString();
            }

            // Only REQUESTINSTANCEID and FILENAME are selected, so FillRequestInstance fills just
            // those two fields.
            String sql = "SELECT REQUESTINSTANCEID, FILENAME FROM TBREQUESTINSTANCE WHERE requestInstanceStatus in (0, 1)";

            if (registeredFileGeneratorInstances.Count > 0)
                sql += " AND instanceid not in (" + strInstances + ")";

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, sql, dbProvider);

            List<RequestInstance> instances = new List<RequestInstance>();

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                RequestInstance ri = new RequestInstance();
                FillRequestInstance(dr, ri);
                instances.Add(ri);
            }

            return instances;
        }

        /// <summary>
        /// Deletes the given instances and their documents in batches of at most 300 ids per
        /// statement. For example, 650 ids run as 300, 300 and 50. The caller's list is consumed
        /// and is empty when the method returns.
        /// </summary>
        public void DeleteRequestInstances(List<long> reqInstancesIds)
        {
            while (reqInstancesIds.Count > 0)
            {
                int toRemove = reqInstancesIds.Count > 300 ? 300 : reqInstancesIds.Count;

                List<long> requestInstancesTemp = reqInstancesIds.GetRange(0, toRemove);

                // Removing the batch from the front is what moves the loop forward. Without it,
                // the while condition would never become false.
                reqInstancesIds.RemoveRange(0, toRemove);

                StringBuilder strIds = new StringBuilder();

                foreach (long l in requestInstancesTemp)
                    strIds.Append(l.ToString() + ",");

                // Drops the trailing comma. For example, "5,9," becomes "5,9". An empty list never
                // enters the loop, so this never runs on an empty builder.
                strIds.Remove(strIds.Length - 1, 1);

                // Documents go first so that no TBREQUESTDOCUMENT row is left pointing at an
                // instance deleted in the next statement.
                String sql = "DELETE FROM TBREQUESTDOCUMENT WHERE REQUESTINSTANCEID IN(" + strIds.ToString() + ")";

                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, sql);

                sql = "DELETE FROM TBREQUESTINSTANCE WHERE REQUESTINSTANCEID IN(" + strIds.ToString() + ")";

                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, sql);
            }
        }

        /// <summary>
        /// Moves the given instances to newInstanceId and sets their status back to 0, using the
        /// same 300-id batching as DeleteRequestInstances. The caller's list is emptied as it goes.
        /// </summary>
        public void ChangeInstanceIdOfRequestInstances(long newInstanceId, List<long> reqInstancesIdsToChange)
        {
            while (reqInstancesIdsToChange.Count > 0)
            {
                int toChange = reqInstancesIdsToChange.Count > 300 ? 300 : reqInstancesIdsToChange.Count;

                List<long> requestInstancesTemp = reqInstancesIdsToChange.GetRange(0, toChange);

                reqInstancesIdsToChange.RemoveRange(0, toChange);

                StringBuilder strIds = new StringBuilder();

                foreach (long l in requestInstancesTemp)
                    strIds.Append(l.ToString() + ",");

                strIds.Remove(strIds.Length - 1, 1);

                // In this format string, {0} and {1} are the new instance id and the id list, not
                // a parameter prefix, so both values are written into the SQL as text.
                String sql = string.Format("UPDATE TBREQUESTINSTANCE SET instanceid = {0}, requestInstanceStatus = 0 WHERE REQUESTINSTANCEID IN ({1})", newInstanceId, strIds.ToString());

                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, sql);
            }
        }

        /// <summary>
        /// First step of cleanup: deletes the documents of instances that belong to requests with
        /// the given status. When finishDate is not MinValue, only requests finished on or before
        /// it are included. It must run before DeleteDownloadRequestsInstances and
        /// DeleteDownloadRequests, because its nested subqueries reach the documents through those
        /// rows.
        /// </summary>
        public void DeleteDownloadRequestsDocuments(RequestStatus status, DateTime finishDate)
        {
            String strFinishDate = "WHERE REQUESTSTATUS = {0}REQUESTSTATUS";

            // The date clause and the FINISHDATE parameter are added under the same condition, so
            // the SQL and the bound parameters always agree.
            if (finishDate != DateTime.MinValue)
                strFinishDate += " AND finishDate <= {0}FINISHDATE";

            strFinishDate = string.Format(strFinishDate, dbProvider.DBParameterPrefix());

            String sql = @"DELETE FROM TBREQUESTDOCUMENT WHERE REQUESTINSTANCEID IN
                  (
                      SELECT REQUESTINSTANCEID FROM TBREQUESTINSTANCE WHERE REQUESTID IN
                      (
                          SELECT REQUESTID FROM TBREQUEST " + strFinishDate + @"
                      )
                  )";

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("REQUESTSTATUS", status.GetHashCode());

            if (finishDate != DateTime.MinValue)
                parameters.Add("FINISHDATE", finishDate);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Second step of cleanup: deletes instances of the matching requests, using the same
        /// status and date filter. It runs after the document delete and before
        /// DeleteDownloadRequests; deleting the requests first would leave this subquery nothing to
        /// match.
        /// </summary>
        public void DeleteDownloadRequestsInstances(RequestStatus status, DateTime finishDate)
        {
            String strFinishDate = "WHERE REQUESTSTATUS = {0}REQUESTSTATUS";

            if (finishDate != DateTime.MinValue)
                strFinishDate += " AND finishDate <= {0}FINISHDATE";

            strFinishDate = string.Format(strFinishDate, dbProvider.DBParameterPrefix());

            String sql = @"DELETE FROM TBREQUESTINSTANCE WHERE REQUESTID IN
                  (
                      SELECT REQUESTID FROM TBREQUEST " + strFinishDate + @"
                  )";

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("REQUESTSTATUS", status.GetHashCode());

            if (finishDate != DateTime.MinValue)
                parameters.Add("FINISHDATE", finishDate);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Last step of cleanup: deletes the request rows themselves, using the same status and
        /// optional finish-date filter as the two methods above.
        /// </summary>
        public void DeleteDownloadRequests(RequestStatus status, DateTime finishDate)
        {
            String strFinishDate = "WHERE REQUESTSTATUS = {0}REQUESTSTATUS";

            if (finishDate != DateTime.MinValue)
                strFinishDate += " AND finishDate <= {0}FINISHDATE";

            strFinishDate = string.Format(strFinishDate, dbProvider.DBParameterPrefix());

            String sql = "DELETE FROM TBREQUEST " + strFinishDate;

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("REQUESTSTATUS", status.GetHashCode());

            if (finishDate != DateTime.MinValue)
                parameters.Add("FINISHDATE", finishDate);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Closes distributed requests that are still Processing once their instances are done. A
        /// request qualifies when it has at least one Finished instance and no instance still
        /// Created or Processing. It is then set to Finished with the current local time.
        /// </summary>
        public void FinishDownloadRequests()
        {
            String sql = @"update tbRequest set requestStatus = {0}NEWSTATUS, finishDate = {0}NEWDATE where requestDistributed = 1 AND requestStatus = {1} AND requestId in
                (
	                select distinct requestid from tbRequestInstance where requestInstanceStatus = {2}
                ) AND requestId NOT IN
                (
	                select distinct requestid from tbRequestInstance where requestInstanceStatus IN ({3},{4})
                )";
            // In the same format call, {0} becomes the parameter prefix and {1} through {4} become
            // status integers written straight into the SQL.
            sql = string.Format(sql, dbProvider.DBParameterPrefix(), RequestStatus.Processing.GetHashCode(), RequestInstanceStatus.Finished.GetHashCode(), RequestInstanceStatus.Created.GetHashCode(), RequestInstanceStatus.Processing.GetHashCode());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);

            parameters.Add("NEWSTATUS", RequestStatus.Finished.GetHashCode());
            parameters.Add("NEWDATE", DateTime.Now);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Sets a request to Canceled. Unlike UpdateRequestStatus, it does not set FINISHDATE.
        /// </summary>
        public void CancelDownloadRequest(long requestId)
        {
            String sql = "UPDATE tbRequest SET requestStatus = {0}NEWSTATUS WHERE requestId = {0}REQUESTID";

            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);

            parameters.Add("NEWSTATUS", RequestStatus.Canceled.GetHashCode());
            parameters.Add("REQUESTID", requestId);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Returns the requests with requestDistributed = 0 in REQUESTID order;
        /// SetRequestDistributed is what changes this flag.
        /// </summary>
        public List<ColdRequestVO> FindAllNotDistributedDownloadRequests()
        {
            String sql = @"SELECT REQUESTID, REQUESTNAME, COLDCONNECTIONID, REQUESTDATE, FINISHDATE, USERNAME, DOMAIN, REQUESTSTATUS, REQUESTDATA, REQUESTDISTRIBUTED
                           FROM TBREQUEST WHERE REQUESTDISTRIBUTED = 0 ORDER BY REQUESTID";

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, dbProvider);

            List<ColdRequestVO> voList = new List<ColdRequestVO>();

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                voList.Add(FillColdRequestVO(dr));
            }

            return voList;
        }

        /// <summary>
        /// Returns each generator instance id that still has instances with status 0 or 1 under a
        /// request whose status is 0. DISTINCT lists each id once.
        /// </summary>
        public List<long> FindAllInstanceInProcessing()
        {
            String sql = "SELECT DISTINCT INSTANCEID FROM TBREQUESTINSTANCE WHERE REQUESTINSTANCESTATUS IN (0,1) AND REQUESTID IN (SELECT REQUESTID FROM TBREQUEST WHERE REQUESTSTATUS IN (0))";

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, sql, dbProvider);

            List<long> returnList = new List<long>();

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                returnList.Add(Convert.ToInt64(dr["INSTANCEID"]));
            }

            return returnList;
        }

        /// <summary>
        /// Selects Finished requests that have at least one Finished instance and no instance still
        /// Created or Processing, in REQUESTID order. These are the same instance conditions
        /// FinishDownloadRequests uses before it marks a request Finished.
        /// </summary>
        public virtual List<ColdRequestVO> FindAllNotSendedEmailRequests()
        {
            String sql = @"SELECT REQUESTID, REQUESTNAME, COLDCONNECTIONID, REQUESTDATE, FINISHDATE, USERNAME, DOMAIN, REQUESTSTATUS, REQUESTDATA, REQUESTDISTRIBUTED
                            FROM TBREQUEST
                            WHERE REQUESTSTATUS = {0}
                                AND EXISTS (SELECT 1 FROM TBREQUESTINSTANCE T1 WHERE T1.REQUESTID = TBREQUEST.REQUESTID AND T1.REQUESTINSTANCESTATUS = {1})
                                AND NOT EXISTS (SELECT NULL FROM TBREQUESTINSTANCE T1 WHERE T1.REQUESTID = TBREQUEST.REQUESTID AND REQUESTINSTANCESTATUS IN ({2}, {3}))
                            ORDER BY REQUESTID";

            // The formatted values are all status integers, so this SQL has no bound parameters
            // and no prefix placeholder.
            sql = string.Format(sql,
                RequestStatus.Finished.GetHashCode(),
                RequestInstanceStatus.Finished.GetHashCode(),
                RequestInstanceStatus.Created.GetHashCode(),
                RequestInstanceStatus.Processing.GetHashCode()
            );

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, dbProvider);

            List<ColdRequestVO> voList = new List<ColdRequestVO>();

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                voList.Add(FillColdRequestVO(dr));
            }

            return voList;
        }

        /// <summary>
        /// Inserts one instance and returns its new id. The id is read through
        /// dbProvider.GetIdentity on the same connection and transaction as the insert.
        /// </summary>
        public long InsertRequestInstance(RequestInstance reqInstance)
        {
            String sql = @"INSERT INTO TBREQUESTINSTANCE (REQUESTID, INSTANCEID, FILENAME, REQUESTINSTANCESTATUS, REQUESTDATA)
                            VALUES ({0}REQUESTID, {0}INSTANCEID, {0}FILENAME, {0}REQUESTINSTANCESTATUS, {0}REQUESTDATA)";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("REQUESTID", reqInstance.RequestId);
            parameters.Add("INSTANCEID", reqInstance.InstanceId);
            parameters.Add("FILENAME", reqInstance.FileName);
            parameters.Add("REQUESTINSTANCESTATUS", reqInstance.RequestInstanceStatus.GetHashCode());
            // RequestDataXML must not be null here, because Encoding.GetBytes throws on a null
            // string.
            parameters.Add("REQUESTDATA", Encoding.Default.GetBytes(reqInstance.RequestDataXML));

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, sql, parameters, false);

            return dbProvider.GetIdentity("TBREQUESTINSTANCE", dbConnection, dbTransaction);
        }

        /// <summary>
        /// Sets the distributed flag, binding it as the text "1" or "0" rather than as a boolean.
        /// </summary>
        public void SetRequestDistributed(long requestId, bool requestDistributed)
        {
            String sql = "UPDATE TBREQUEST SET requestDistributed = {0}REQUESTDISTRIBUTED WHERE REQUESTID = {0}REQUESTID";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);

            parameters.Add("REQUESTDISTRIBUTED", (requestDistributed ? "1" : "0"));
            parameters.Add("REQUESTID", requestId);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Returns instances of one generator instance with the given status. The join to TBREQUEST
        /// adds COLDCONNECTIONID, so FillRequestInstance sets the connection, request, status and
        /// data fields. INSTANCEID is not selected, so it keeps its default value.
        /// </summary>
        public List<RequestInstance> FindRequestInstancesByStatus(long instanceId, RequestInstanceStatus status)
        {
            string sql = string.Format(@"SELECT TRI.REQUESTINSTANCEID, TRI.REQUESTID, TRI.FILENAME, TRI.REQUESTINSTANCESTATUS, TRI.REQUESTDATA, TR.COLDCONNECTIONID
                  FROM TBREQUESTINSTANCE TRI, TBREQUEST TR
                  WHERE TRI.REQUESTID = TR.REQUESTID AND
                        TRI.INSTANCEID = {0} AND
                        TRI.requestInstanceStatus = {1}",
                 instanceId, status.GetHashCode());

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, dbProvider);

            List<RequestInstance> requestInstances = new List<RequestInstance>();

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                RequestInstance ri = new RequestInstance();
                FillRequestInstance(dr, ri);
                requestInstances.Add(ri);
            }

            return requestInstances;
        }

        /// <summary>
        /// Changes the status of a single instance row. No timestamp is written.
        /// </summary>
        public void UpdateRequestInstanceStatus(long requestInstanceId, RequestInstanceStatus newStatus)
        {
            string sql = "UPDATE TBREQUESTINSTANCE SET REQUESTINSTANCESTATUS = {0}NEWSTATUS WHERE REQUESTINSTANCEID = {0}REQUESTINSTANCEID";
            sql = string.Format(sql, dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add("NEWSTATUS", newStatus.GetHashCode());
            parameters.Add("REQUESTINSTANCEID", requestInstanceId);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }

        /// <summary>
        /// Returns the documentId column of each document generated for the instance. This is a
        /// separate column from requestDocumentId, which the document lookups below return.
        /// </summary>
        public List<long> FindGeneratedRequestDocumentOIDs(long requestInstanceId)
        {
            String sql = "SELECT documentId FROM TBREQUESTDOCUMENT WHERE requestInstanceId = " + requestInstanceId.ToString();

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, sql, dbProvider);

            List<long> documentIds = new List<long>();

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                documentIds.Add(Convert.ToInt64(dr["documentId"]));
            }

            return documentIds;
        }

        /// <summary>
        /// Loads all documents of one instance, including their binary data.
        /// </summary>
        public List<ColdRequestDocumentVO> FindDocumentsByRequestInstanceId(long requestInstanceId)
        {
            String sql = "SELECT requestDocumentId, documentData, fileName FROM TBREQUESTDOCUMENT WHERE requestInstanceId = " + requestInstanceId.ToString();

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, sql, dbProvider);

            List<ColdRequestDocumentVO> requestDocuments = new List<ColdRequestDocumentVO>();

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                ColdRequestDocumentVO rdVO = new ColdRequestDocumentVO();
                FillRequestDocument(dr, rdVO);
                requestDocuments.Add(rdVO);
            }

            // Disposing the DataSet is safe here because the byte arrays already belong to the VOs
            // built above.
            ds.Dispose();

            return requestDocuments;
        }

        /// <summary>
        /// Loads the documents of all instances of a request, whatever each instance's status,
        /// using a subquery on TBREQUESTINSTANCE. Disposes the DataSet after mapping, as the
        /// per-instance lookup does.
        /// </summary>
        public List<ColdRequestDocumentVO> FindDocumentsByRequestId(long requestId)
        {
            String sql = "SELECT requestDocumentId, documentData, fileName FROM TBREQUESTDOCUMENT WHERE requestInstanceId IN (SELECT REQUESTINSTANCEID FROM TBREQUESTINSTANCE WHERE REQUESTID =" + requestId.ToString() + ")";
            
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, sql, dbProvider);

            List<ColdRequestDocumentVO> requestDocuments = new List<ColdRequestDocumentVO>();

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                ColdRequestDocumentVO rdVO = new ColdRequestDocumentVO();
                FillRequestDocument(dr, rdVO);
                requestDocuments.Add(rdVO);
            }

            ds.Dispose();

            return requestDocuments;
        }
    }
}

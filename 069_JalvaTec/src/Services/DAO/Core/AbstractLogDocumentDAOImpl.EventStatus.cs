/*
 * Reads and writes a document's event rows (TBEVENT) and its status history (TBLOGDOCUMENTSTATUS)
 * for one partial part of the log-document DAO. Every method builds SQL text with the provider's
 * parameter prefix, binds values through DataBaseParameters, and runs it on the shared
 * dbConnection and dbTransaction, so all calls join whatever transaction the DAO currently holds.
 * Query results come back as DataSets, and private fill helpers copy their rows into value
 * objects. Status kinds and process kinds are written into SQL as numbers, either as bound
 * parameters or as comma-joined IN lists built into the query text.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace JalvaTec.Services.DAO.Core
{
	public abstract partial class AbstractLogDocumentDAOImpl : AbstractDAOImpl, ILogDocumentDAO
	{
		/// <summary>
		/// Loads every event of the document in ascending EVENTID order and judges only the last
		/// row, the one with the highest EVENTID. It returns "success" when that row's CSTAT passes
		/// IsIn against EventSuccessCode, "error" otherwise, and null when the document has no
		/// events.
		/// </summary>
		public string CheckStatusOfLastCSTATEventByDocumentID(long documentId)
		{
			DataBaseParameters parameters = new DataBaseParameters(dbProvider);

			parameters.Add("DOCUMENTID", documentId);

			string sql = "SELECT * FROM TBEVENT WHERE TBEVENT.LOGDOCID = " + dbProvider.DBParameterPrefix() + "DOCUMENTID ORDER BY EVENTID ASC";

			DataSet data = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters, 500);

			// Se achou o registro retorna.
			if (data.Tables[0] != null && data.Tables[0].Rows != null && data.Tables[0].Rows.Count > 0)
			{
				int count = data.Tables[0].Rows.Count;
                
				// A DBNull CSTAT becomes an empty string through ToString, so it is reported as
				// "error" unless EventSuccessCode contains an empty string.
				return data.Tables[0].Rows[count - 1]["CSTAT"].ToString().IsIn(EventSuccessCode) ? "success" : "error";
			}

			return null;
        }

		/// <summary>
		/// Judges the newest status row of the given kind, ordered by DATESTATUS descending, and
		/// succeeds only when its CSTAT is "100". It returns null when the document has no status
		/// of that kind.
		/// </summary>
		public string CheckStatusOfLastCSTATByDocumentID(long documentId, LogDocumentStatusEnum kind)
		{
			DataBaseParameters parameters = new DataBaseParameters(dbProvider);

			parameters.Add("DOCUMENTID", documentId);
			// The kind goes into the KIND parameter through GetHashCode, the same conversion the
			// other kind filters in this class use.
			parameters.Add("KIND", kind.GetHashCode());

			// FIRST 1 limits the result to one row, so the count - 1 index below is always 0 and
			// picks the newest row.
			string sql = "SELECT FIRST 1 CSTAT FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = " + dbProvider.DBParameterPrefix() + "DOCUMENTID AND KIND = " + dbProvider.DBParameterPrefix() + "KIND ORDER BY DATESTATUS DESC";

			DataSet data = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters, 500);

			// Se achou o registro retorna.
			if (data.Tables[0] != null && data.Tables[0].Rows != null && data.Tables[0].Rows.Count > 0)
			{
				int count = data.Tables[0].Rows.Count;

				return data.Tables[0].Rows[count - 1]["CSTAT"].ToString().IsIn(new string[] { "100" }) ? "success" : "error";
			}

			return null;
		}

		/// <summary>
		/// Uses the same ascending EVENTID query as CheckStatusOfLastCSTATEventByDocumentID, but
		/// returns the last event's raw CSTAT text instead of a verdict. It returns null when there
		/// are no events, and an empty string when that event's CSTAT is DBNull.
		/// </summary>
		public string GetLastCSTATEventByDocumentID(long documentId)
		{
			DataBaseParameters parameters = new DataBaseParameters(dbProvider);

			parameters.Add("DOCUMENTID", documentId);

			string sql = "SELECT * FROM TBEVENT WHERE TBEVENT.LOGDOCID = " + dbProvider.DBParameterPrefix() + "DOCUMENTID ORDER BY EVENTID ASC";

			DataSet data = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters, 500);

			// Se achou o registro retorna.
			if (data.Tables[0] != null && data.Tables[0].Rows != null && data.Tables[0].Rows.Count > 0)
			{
				int count = data.Tables[0].Rows.Count;

				return data.Tables[0].Rows[count - 1]["CSTAT"].ToString();
			}

			return null;
		}

		/// <summary>
		/// Returns every event of the document ordered by DHREGEVENTO, each row mapped by
		/// FillLogEvents. It returns an empty list when no events exist.
		/// </summary>
		public List<EventsVO> FindAllLogEventStatus(long documentID)
		{
			DataBaseParameters parameters = new DataBaseParameters(dbProvider);

			parameters.Add("DOCUMENTID", documentID);

			string sql = "SELECT * FROM TBEVENT WHERE LOGDOCID = " + dbProvider.DBParameterPrefix() + "DOCUMENTID ORDER BY DHREGEVENTO";

			DataSet data = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters, 500);

			List<EventsVO> eventsList = new List<EventsVO>();
			foreach (DataRow row in data.Tables[0].Rows)
			{
				EventsVO eventVO = new EventsVO();
				FillLogEvents(eventVO, row);

				eventsList.Add(eventVO);
			}

			return eventsList;
        }
        /// <summary>
        /// Returns the NSEQ of the matching event with the highest EVENTID, or 0 when none matches.
        /// The loop returns on its first row, so only the first row of the descending order is ever
        /// read.
        /// </summary>
        public int GetLastNSeqEvent (long documentID)
        {
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);

            parameters.Add("DOCUMENTID", documentID);

            string sql = "SELECT NSEQ FROM TBEVENT WHERE LOGDOCID = " + dbProvider.DBParameterPrefix() + "DOCUMENTID  AND TPEVENTO = 0 AND CSTAT in(135,136) ORDER BY EVENTID DESC";
            DataSet data = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters, 500);
            foreach (DataRow row in data.Tables[0].Rows)
            {
                return Convert.ToInt32(row["NSEQ"]);
            }
            return 0;
        }
        /// <summary>
        /// Runs the same filter and order as GetLastNSeqEvent and also returns the first row's NSEQ
        /// or 0. It selects every column, but only NSEQ is read.
        /// </summary>
        public int GetCCes(long documentID)
        {
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);

            parameters.Add("DOCUMENTID", documentID);

            string sql = "SELECT * FROM TBEVENT WHERE LOGDOCID = " + dbProvider.DBParameterPrefix() + "DOCUMENTID  AND TPEVENTO = 0 AND CSTAT in(135,136) ORDER BY EVENTID DESC";
            DataSet data = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters, 500);
            foreach (DataRow row in data.Tables[0].Rows)
            {
                return Convert.ToInt32(row["NSEQ"]);
            }
            return 0;
        }

		/// <summary>
		/// Reads only the first joined row's KIND and turns it into a TorrelioJobType.
		/// </summary>
		public TorrelioJobType? FindJobTypeByDocumentId(long documentId) {
			DataBaseParameters parameters = new DataBaseParameters(dbProvider);

			parameters.Add("DOCUMENTID", documentId);

			string sql = "SELECT JOB.KIND FROM TBLOGDOCUMENT DOC INNER JOIN TBNDDJOB JOB ON DOC.JOBID = JOB.ID WHERE DOC.LOGDOCID = " + dbProvider.DBParameterPrefix() + "DOCUMENTID";

			DataSet data = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters, 500);

			// Se achou o registro retorna.
			if (data.Tables[0] != null && data.Tables[0].Rows != null && data.Tables[0].Rows.Count > 0) {
				// The inner join means a document without a job row returns null. The cast does
				// not check that KIND is a defined TorrelioJobType.
				return (TorrelioJobType)(int.Parse(data.Tables[0].Rows[0]["KIND"].ToString()));
			}

			return null;
		}

		/// <summary>
		/// Copies one message row into ldmvo. Kind and MessageCode are set before MessageDesc
		/// because the fallback description lookup needs both of them.
		/// </summary>
		private void FillLogDocumentMessage(LogDocumentMessageVO ldmvo, DataRow row)
		{
			ldmvo.MessageId = GetLong(row["MSGID"]);
			ldmvo.DocumentId = GetLong(row["LOGDOCID"]);
			// A blank PROCESSID leaves ProcessId at whatever value the object already holds.
			if (!string.IsNullOrWhiteSpace(row["PROCESSID"].ToString())) ldmvo.ProcessId = GetLong(row["PROCESSID"]);
			ldmvo.MessageDate = (DateTime)row["MSGDATE"];
			ldmvo.MessageCode = Convert.ToInt32(row["MSGCODE"]);
			ldmvo.Kind = (MessageFactoryType)Convert.ToInt32(row["KIND"]);
			// A blank MSGTYPE is read as 0 before it is cast to MessageType.
			ldmvo.MessageType = (MessageType)(!string.IsNullOrWhiteSpace(row["MSGTYPE"].ToString()) ? Convert.ToInt32(row["MSGTYPE"]) : 0);
			// When MSGDESCRIPTION is blank, the text comes from the MessageFactory registered for
			// this Kind, using the message code. For example, Kind K with code 12 gives
			// MessageFactories[K].GetMessage(12).
			ldmvo.MessageDesc = !string.IsNullOrWhiteSpace(row["MSGDESCRIPTION"].ToString()) ? row["MSGDESCRIPTION"].ToString() : MessageFactory.MessageFactories[ldmvo.Kind].GetMessage(ldmvo.MessageCode);
			ldmvo.Status = (StatusMessages)Convert.ToInt32(row["MSGSTATUSID"]);
		}

		/// <summary>
		/// Copies one TBEVENT row into evo. TPEVENTO, NSEQ, LOGDOCID and PROCESSDATAID are parsed
		/// from their text, so a blank value in any of them makes the parse throw.
		/// </summary>
		private void FillLogEvents(EventsVO evo, DataRow row)
		{
			evo.EventID = GetInt(row["EVENTID"]);

			evo.TpEvento = short.Parse(row["TPEVENTO"].ToString());

			evo.NSeq = short.Parse(row["NSEQ"].ToString());

			// NProt and CStat become null when their cells are blank, so callers must handle
			// missing values.
			if (!string.IsNullOrWhiteSpace(row["NPROT"].ToString())) evo.NProt = long.Parse(row["NPROT"].ToString());
			else evo.NProt = null;

			evo.EventDate = (DateTime)row["EVENTDATE"];

			evo.LogDocid = long.Parse(row["LOGDOCID"].ToString());

			evo.ProcessDataID = long.Parse(row["PROCESSDATAID"].ToString());

			if (!string.IsNullOrWhiteSpace(row["CSTAT"].ToString())) evo.CStat = short.Parse(row["CSTAT"].ToString());
			else evo.CStat = null;
			string colded = row["COLDED"].ToString();
			// COLDED may be stored as "1"/"0" or as boolean text. "1" goes through Int16 1 and
			// gives true, while text such as "True" goes straight to Convert.ToBoolean.
			evo.Colded = colded == "1" || colded == "0" ? Convert.ToBoolean(Convert.ToInt16(colded)) : Convert.ToBoolean(colded);
			// DHRegEvento is filled only when CSTAT is non-blank. In that case the DHREGEVENTO
			// cell is cast directly to DateTime.
			if (!string.IsNullOrWhiteSpace(row["CSTAT"].ToString())) evo.DHRegEvento = (DateTime)row["DHREGEVENTO"];
			else evo.DHRegEvento = null;
		}

		/// <summary>
		/// Inserts one status row. The provider prefix is placed into each {0} placeholder, and the
		/// values are bound as parameters.
		/// </summary>
		public void InsertLogMessageStatus(LogDocumentStatusVO logStatus)
		{
			string query = @"INSERT INTO TBLOGDOCUMENTSTATUS (LOGDOCID, PROCESSID, KIND, DATESTATUS, CSTAT) VALUES ({0}LOGDOCID, {0}PROCESSID, {0}KIND, {0}DATESTATUS, {0}CSTAT)";


			query = string.Format(query, dbProvider.DBParameterPrefix());

			DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
			parameters.Add("LOGDOCID", logStatus.DocumentId);
			parameters.Add("PROCESSID", logStatus.ProcessId);
			parameters.Add("KIND", (int)logStatus.Kind);
			parameters.Add("DATESTATUS", logStatus.StatusDate);
			// A CStat that is not greater than InitField.iNumberOpt is stored as SQL NULL rather
			// than as that number.
			if (logStatus.CStat > InitField.iNumberOpt) parameters.Add("CSTAT", logStatus.CStat);
			else parameters.Add("CSTAT", DBNull.Value);

			DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, parameters, false);
		}

		/// <summary>
		/// Deletes a single status row by its LOGDOCSTATUSID key.
		/// </summary>
		public void RemoveLogMessageStatus(long logDocStatusId)
		{
			string query = @"DELETE FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCSTATUSID = {0}LOGDOCSTATUSID";

			query = string.Format(query, dbProvider.DBParameterPrefix());

			DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
			parameters.Add("LOGDOCSTATUSID", logDocStatusId);

			DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, parameters, false);
		}

		/// <summary>
		/// Deletes every status row of the given kind for the document, whatever process or date it
		/// carries.
		/// </summary>
		public void RemoveLogMessageStatus(long logDocId, LogDocumentStatusEnum kind)
		{
			string query = @"DELETE FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = {0}LOGDOCID AND KIND = {0}KIND";

			query = string.Format(query, dbProvider.DBParameterPrefix());

			DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
			parameters.Add("LOGDOCID", logDocId);
			parameters.Add("KIND", kind.GetHashCode());

			DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, parameters, false);
		}

		/// <summary>
		/// It's important to know that the result of this kind of query, can change in function of three variables
		/// 1 - SQL Think about they are suport config and lazy configuration way
		/// 2 - The database configuration, used to create the script you can see below
		/// 3 - The dbProvider, in function of this provider the query may have little differences.
		/// </summary>
		/// <param name="masterItemId"> the master item of only documents you want </param>
		/// <returns> you can guarantee the most complete results with all documents of the master item   </returns>
		public List<LogDocumentSelectedVO> FindAllLogDocumentStatus(WayConnectionVO wayConnection, long masterItemId)
		{
			// The child table name and the sequence column name from wayConnection are written
			// into the SQL text itself. Only MASTERID is passed as a parameter.
			string childKey = wayConnection.GetSequenceField().ColumnName;
			
			// The join yields one row for each status of each visible document under the master. A
			// document with three statuses therefore appears three times, and a document with no
			// status does not appear.
			string query = @"SELECT CT.logdocid,CT.{0},STA.KIND, STA.DATESTATUS, STA.PROCESSID, DOC.DOCUMENTNUMBER,
								  DOC.ACCESSKEY, DOC.DOCUMENTDATE, DOC.JOBID, DOC.DOCUMENTSTATUS, DOC.HIDDEN
						   from {1} CT
						   inner join tblogdocument DOC on DOC.logdocid = CT.logdocid
						   inner join TBLOGDOCUMENTSTATUS STA on STA.logdocid = DOC.logdocid
						   where CT.masterid = {2}MASTERID AND DOC.HIDDEN = 0
						   ORDER BY STA.KIND";

			query = string.Format(query, childKey, wayConnection.ChildTableName, dbProvider.DBParameterPrefix());

			DataBaseParameters parameters = new DataBaseParameters(dbProvider);
			parameters.Add("MASTERID", masterItemId);

			DataSet data = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);

			List<LogDocumentSelectedVO> list = new List<LogDocumentSelectedVO>();
			// childKey is passed on so the fill helper can read the sequence column selected as
			// CT.{0}.
			FillLogDocumentStatusList(data, list, childKey);

			return list;
		}
		/// <summary>
		/// Using a specific logdocid (logDocId) this function should return the sequential status of the process
		/// </summary>
		/// <param name="documentId"> the document whose statuses you want </param>
		/// <returns> all statuses recorded for the document </returns>
		public List<LogDocumentSelectedVO> FindLogDocumentStatus(long documentId)
		{
			string query = @"SELECT DOC.logdocid,STA.KIND, STA.DATESTATUS, STA.PROCESSID,DOC.DOCUMENTNUMBER, DOC.EMISSIONDATE, 
								  DOC.ACCESSKEY ,DOC.DOCUMENTDATE, DOC.JOBID, DOC.HIDDEN, DOC.DOCUMENTSTATUS
						   from tblogdocument DOC
						   inner join TBLOGDOCUMENTSTATUS STA on STA.logdocid = DOC.logdocid
						   where DOC.logdocid = {0}DOCUMENTID";

			query = string.Format(query, dbProvider.DBParameterPrefix());

			DataBaseParameters parameters = new DataBaseParameters(dbProvider);
			parameters.Add("DOCUMENTID", documentId);

			DataSet data = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);
			List<LogDocumentSelectedVO> list = new List<LogDocumentSelectedVO>();
			// This query selects no child-table column, so an empty key is passed to the shared
			// fill helper.
			FillLogDocumentStatusList(data, list, "");

			return list;
		}

		/// <summary>
		/// Returns the document's statuses whose KIND is among the given kinds, newest
		/// LOGDOCSTATUSID first.
		/// </summary>
		public List<LogDocumentStatusVO> FindAllLogDocumentStatusByKind(long logDocId, params LogDocumentStatusEnum[] status)
		{
			string query = @"SELECT * FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = {0}LOGDOCID AND KIND IN ({1}) ORDER BY LOGDOCSTATUSID DESC";

			// The kinds become a literal IN list such as "3,7" built from their numeric values.
			// Only LOGDOCID is bound as a parameter.
			query = string.Format(query, dbProvider.DBParameterPrefix(), string.Join(",", status.Select(x => x.GetHashCode())));

			DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
			parameters.Add("LOGDOCID", logDocId);

			DataSet data = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);

			List<LogDocumentStatusVO> statusList = new List<LogDocumentStatusVO>();

			foreach (DataRow row in data.Tables[0].Rows)
			{
				LogDocumentStatusVO statusVO = new LogDocumentStatusVO();
				FillLogDocumentStatusVO(statusVO, row);

				statusList.Add(statusVO);
			}

			return statusList;
		}

		/// <summary>
		/// Returns a list holding at most one element: the newest status matching both the status
		/// kinds and the kinds of its process. It returns an empty list when nothing matches.
		/// </summary>
		public List<LogDocumentStatusVO> FindLastLogDocumentStatusByKindAndProcessKind(long logDocId, ProcessorEnum[] processKinds, params LogDocumentStatusEnum[] statusList)
		{

			// The inner join with TBPROCESS drops status rows whose PROCESSID has no process row.
			// LOGDOCSTATUSID breaks ties between rows that share the same DATESTATUS.
			string query = @"SELECT S.* FROM TBLOGDOCUMENTSTATUS S
                           INNER JOIN TBPROCESS P ON P.PROCESSID = S.PROCESSID
                           WHERE S.LOGDOCID = {0}LOGDOCID AND S.KIND IN ({1}) AND P.KIND IN ({2})
                           ORDER BY S.DATESTATUS DESC, S.LOGDOCSTATUSID DESC";

			query = string.Format(query, dbProvider.DBParameterPrefix(),
				string.Join(",", statusList.Select(x => x.GetHashCode())),
				string.Join(",", processKinds.Select(x => x.GetHashCode())));

			DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
			parameters.Add("LOGDOCID", logDocId);

			DataSet data = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);

			List<LogDocumentStatusVO> lastStatus = new List<LogDocumentStatusVO>();
			if (data.Tables[0].Rows.Count > 0)
			{
				LogDocumentStatusVO status = new LogDocumentStatusVO();
				FillLogDocumentStatusVO(status, data.Tables[0].Rows[0]);
				lastStatus.Add(status);
			}

			return lastStatus;
		}

		/// <summary>
		/// Returns every status row for the given document, process and single kind, newest
		/// LOGDOCSTATUSID first, with all three filters bound as parameters.
		/// </summary>
		public List<LogDocumentStatusVO> FindAllLogDocumentStatusByKind(long logDocId, long processId, LogDocumentStatusEnum status)
		{
			string query = @"SELECT * FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = {0}LOGDOCID AND KIND = {0}KIND and PROCESSID = {0}PROCESSID ORDER BY LOGDOCSTATUSID DESC";

			query = string.Format(query, dbProvider.DBParameterPrefix());

			DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
			parameters.Add("LOGDOCID", logDocId);
			parameters.Add("KIND", status.GetHashCode());
			parameters.Add("PROCESSID", processId);

			DataSet data = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);

			List<LogDocumentStatusVO> statusList = new List<LogDocumentStatusVO>();

			foreach (DataRow row in data.Tables[0].Rows)
			{
				LogDocumentStatusVO statusVO = new LogDocumentStatusVO();
				FillLogDocumentStatusVO(statusVO, row);

				statusList.Add(statusVO);
			}

			return statusList;
		}

		/// <summary>
		/// Works like the single-kind overload but accepts several kinds. The kinds go into the IN
		/// list as literal numbers.
		/// </summary>
		public List<LogDocumentStatusVO> FindAllLogDocumentStatusByKind(long logDocId, long processId, params LogDocumentStatusEnum[] statusList)
		{
			var kindsString = string.Join(",", statusList.Select(x => x.GetHashCode()));

			// The kind list is concatenated before string.Format runs. This is only possible
			// because the joined numbers and commas contain no braces that Format would read as
			// placeholders.
			string query = @"SELECT * FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = {0}LOGDOCID AND KIND IN (" + kindsString + @")  and PROCESSID = {0}PROCESSID ORDER BY LOGDOCSTATUSID DESC";

			query = string.Format(query, dbProvider.DBParameterPrefix());

			DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
			parameters.Add("LOGDOCID", logDocId);
			parameters.Add("PROCESSID", processId);

			DataSet data = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);

			List<LogDocumentStatusVO> list = new List<LogDocumentStatusVO>();

			foreach (DataRow row in data.Tables[0].Rows)
			{
				LogDocumentStatusVO status = new LogDocumentStatusVO();
				FillLogDocumentStatusVO(status, row);

				list.Add(status);
			}

			return list;
		}

		/// <summary>
		/// Returns the kind of every status row of the document, with repeats kept. The query has
		/// no ORDER BY, so the order is whatever the database returns.
		/// </summary>
		public List<LogDocumentStatusEnum> FindAllLogDocumentStatusEnum(long logDocId)
		{
			string query = @"SELECT KIND FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = {0}LOGDOCID";

			query = string.Format(query, dbProvider.DBParameterPrefix());

			DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
			parameters.Add("LOGDOCID", logDocId);

			DataSet data = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);
			List<LogDocumentStatusEnum> statusList = new List<LogDocumentStatusEnum>();

			foreach (DataRow row in data.Tables[0].Rows)
				statusList.Add((LogDocumentStatusEnum)Convert.ToInt32(row["KIND"]));

			return statusList;
		}
		/// <summary>
		/// method used to find the latest status of process
		/// </summary>
		public LogDocumentStatusEnum FindLatestLogDocumentStatusKind(long documentId)
        {
            // Descending LOGDOCSTATUSID puts the most recently inserted status in row 0.
            string query = @"SELECT KIND FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = " + dbProvider.DBParameterPrefix() + "DOCUMENTID ORDER BY LOGDOCSTATUSID DESC";

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);

            parameters.Add("DOCUMENTID", documentId);

            DataSet data = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);

            // In a central environment, a document with no status rows is reported as
            // InvalidDocument instead of being read from row 0.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && data.Tables[0].Rows.Count == 0)
                return LogDocumentStatusEnum.InvalidDocument;
            else
            {
                if (data.Tables[0].Rows.Count > 1)
                {
                    // When the newest kind is 2 and the one inserted just before it is 9, the
                    // earlier kind 9 is returned instead of 2. For example, rows read newest-first
                    // as 2, 9, 5 give 9.
                    if (Convert.ToInt32(data.Tables[0].Rows[0]["KIND"]) == 2 && Convert.ToInt32(data.Tables[0].Rows[1]["KIND"]) == 9)
                    {
                        return (LogDocumentStatusEnum)Convert.ToInt32(data.Tables[0].Rows[1]["KIND"]);
                    }
                }

                return (LogDocumentStatusEnum)Convert.ToInt32(data.Tables[0].Rows[0]["KIND"]);
            }
        }

		/// <summary>
		/// Returns the earliest DATESTATUS recorded for the given kind, because rows are sorted
		/// ascending and row 0 is read.
		/// </summary>
		public DateTime FindLogDocumentStatusDate(long logDocId, LogDocumentStatusEnum status)
		{
			string query = @"SELECT DATESTATUS FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = {0}LOGDOCID AND KIND = {0}KIND ORDER BY DATESTATUS";
			query = string.Format(query, dbProvider.DBParameterPrefix());

			DataBaseParameters parameters = new DataBaseParameters();
			parameters.Add("LOGDOCID", logDocId);
			parameters.Add("KIND", status.GetHashCode());

			DataSet data = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);

			return Convert.ToDateTime(data.Tables[0].Rows[0]["DATESTATUS"]);
		}

		/// <summary>
		/// Builds an OR-joined WHERE fragment from the range items parsed out of docRange, and adds
		/// the matching Int32 parameters to the caller's parameters. An empty item list yields an
		/// empty string.
		/// </summary>
		private string CreateDocNumberFilterWhere(string docRange, DataBaseParameters parameters)
		{
			string dbParamPrefix = dbProvider.DBParameterPrefix();

			StringBuilder whereFilterDocNumber = new StringBuilder();
			List<RangeFilterItem> docNumberFilter = RangeFilterItem.CreateItemsFromString(docRange);

			// index makes each parameter name unique, and it also decides when an " OR " separator
			// is needed before the next item.
			int index = 0;
			foreach (RangeFilterItem item in docNumberFilter)
			{
				if (index > 0)
					whereFilterDocNumber.Append(" OR ");

				// An item whose ValueNumeric is above InitField.iNumberOpt is matched exactly;
				// otherwise its MinValueNumeric and MaxValueNumeric bound an inclusive range. For
				// example, an exact item followed by a range item gives "DOCUMENTNUMBER =
				// pDOCUMENTNUMBER_0 OR (DOCUMENTNUMBER >= pDOCUMENTNUMBER_MIN_1 AND DOCUMENTNUMBER
				// <= pDOCUMENTNUMBER_MAX_1)", where p is the provider prefix.
				if (item.ValueNumeric > InitField.iNumberOpt)
				{
					whereFilterDocNumber.Append("DOCUMENTNUMBER = ").Append(dbParamPrefix + "DOCUMENTNUMBER_" + index.ToString());
					parameters.Add(dbProvider.CreateParameter("DOCUMENTNUMBER_" + index.ToString(), item.ValueNumeric, ParameterDirection.Input, DbType.Int32));
				}
				else
				{
					whereFilterDocNumber.Append("(DOCUMENTNUMBER >= ").Append(dbParamPrefix + "DOCUMENTNUMBER_MIN_" + index.ToString());
					whereFilterDocNumber.Append(" AND DOCUMENTNUMBER <= ").Append(dbParamPrefix + "DOCUMENTNUMBER_MAX_" + index.ToString());
					whereFilterDocNumber.Append(")");
					parameters.Add(dbProvider.CreateParameter("DOCUMENTNUMBER_MIN_" + index.ToString(), item.MinValueNumeric, ParameterDirection.Input, DbType.Int32));
					parameters.Add(dbProvider.CreateParameter("DOCUMENTNUMBER_MAX_" + index.ToString(), item.MaxValueNumeric, ParameterDirection.Input, DbType.Int32));
				}

				index++;
			}
			return whereFilterDocNumber.ToString();
		}
	}
}

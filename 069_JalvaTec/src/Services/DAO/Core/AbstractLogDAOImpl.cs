/*
 * Stores and reads log-document data: print markers in TBLOGDOCUMENTPRINTED, user actions in
 * TBLOGDOCUMENTACTION, processing lots in TBLOT, and event lots in TBLOTS with their process
 * links. Each method builds SQL text, binds values through DataBaseParameters, and runs it with
 * DataBaseHelper on the inherited dbConnection and dbTransaction, so all calls on one instance
 * share that connection and transaction. Parameter markers are written as {0}NAME and expanded
 * with dbProvider.DBParameterPrefix(), so one SQL text works with each provider's prefix. AddLot
 * takes an id from a generator and stores process ids as "(a,b)" text, which GetLotByProcessID
 * searches; SetLot and SetLotStatus then update the lot. Event lots are read in Created status,
 * changed by SetEventsLot and SetEventsLotStatus, and moved from InProcessing back to Created by
 * ResetEventsLots.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.Log;
using JalvaTec.eForms.VO.Log;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Provider;

namespace JalvaTec.Services.DAO.Core
{
    /// <summary>
    /// Abstract and implements ILogDAO; GetLot, GetNewLotID and AddLot are virtual, so a subclass
    /// can replace their SQL.
    /// </summary>
    public abstract class AbstractLogDAOImpl : AbstractDAOImpl, ILogDAO
    {
        /// <summary>
        /// Returns the ids from logDocIds that have a row in TBLOGDOCUMENTPRINTED, in the order the
        /// rows come back, and fills datePrinted with one date per id. logDocIds must hold at least
        /// one id, because the IN list is built only from its elements.
        /// </summary>
        public long[] GetPrintedLogDocIds(long[] logDocIds, out IDictionary<long, DateTime> datePrinted)
        {
            string prefix = dbProvider.DBParameterPrefix();
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            // Created before the query, so it comes back empty when none of the ids has been
            // printed.
            datePrinted = new Dictionary<long, DateTime>();
            
            StringBuilder sql = new StringBuilder("SELECT LOGDOCID" +
                                                ", PRINTEDDATE" +     
                                            " FROM TBLOGDOCUMENTPRINTED" +
                                            " WHERE LOGDOCID IN (");

            #region Create query
            // Each id gets its own parameter PARAM_i, so ids [5, 9] with prefix "@" give "IN
            // (@PARAM_0,@PARAM_1)". The comma goes before every element except the first.
            for (int i = 0; i < logDocIds.Length; i++)
            {
                if (i > 0) sql.Append(",");

                IDataParameter param = dbProvider.CreateParameter("PARAM_" + i, logDocIds[i], ParameterDirection.Input, DbType.String);
                parameters.Add(param);
                sql.Append(prefix + "PARAM_" + i);
            }

            sql.Append(")");

            string sqlFinal = string.Format(sql.ToString(), prefix);
            #endregion

            DataSet printedDocIds = DataBaseHelper.ExecuteDataSet(dbConnection,
                                                                  dbTransaction,
                                                                  CommandType.Text,
                                                                  sqlFinal,
                                                                  parameters);

            // Sized to the row count, so an id with two printed rows appears twice in the returned
            // array.
            long[] logDocIdPrinted = new long[printedDocIds.Tables[0].Rows.Count];

            int index = 0;

            foreach (DataRow rowDoc in printedDocIds.Tables[0].Rows)
            {
                logDocIdPrinted[index] = Convert.ToInt64(rowDoc["LOGDOCID"]);

                // Keeps the first PRINTEDDATE read for an id; adding a second row with the same
                // LOGDOCID without this guard would overwrite that date.
                if (!datePrinted.ContainsKey(logDocIdPrinted[index]))
                    datePrinted[logDocIdPrinted[index]] = Convert.ToDateTime(rowDoc["PRINTEDDATE"]);

                index++;
            }

            return logDocIdPrinted;
        }

        /// <summary>
        /// Deletes every printed marker for the given ids in one statement, built the same way as
        /// in GetPrintedLogDocIds. logDocIds must be non-empty so the IN list holds a value.
        /// </summary>
        public void RemovePrintedLogDocIds(long[] logDocIds)
        {
            string prefix = dbProvider.DBParameterPrefix();
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            StringBuilder sql = new StringBuilder("DELETE" +
                                            " FROM TBLOGDOCUMENTPRINTED" +
                                            " WHERE LOGDOCID IN (");

            #region Create query
            for (int i = 0; i < logDocIds.Length; i++)
            {
                if (i > 0)
                {
                    sql.Append(",");
                }

                IDataParameter param = dbProvider.CreateParameter("PARAM_" + i, logDocIds[i], ParameterDirection.Input, DbType.String);
                parameters.Add(param);
                sql.Append(prefix + "PARAM_" + i);
            }

            sql.Append(")");

            string sqlFinal = string.Format(sql.ToString(), prefix);
            #endregion

            DataBaseHelper.ExecuteNonQuery(dbConnection,
                                           dbTransaction,
                                           CommandType.Text,
                                           sqlFinal,
                                           parameters,
                                           false);
        }

        #region --- LOT

		/// <summary>
		/// Adds a filter only when a field differs from its "not set" value: InitField.iNumberOpt
		/// for Lotid and Connectionid, LotStatus.All for Status, and 0 for JobID. With every field
		/// unset, it returns all lots ordered by LOTID.
		/// </summary>
		public virtual DataTable GetLot(LotVO objLot)
		{
			string sql = "SELECT LOTID, RECEPTION, CONNECTIONID, LOTSTATUS, JOBID, PROCESSIDLIST, LOTDATE FROM TBLOT ";

			string paramPrefix = dbProvider.DBParameterPrefix();
			DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

			string condition = string.Empty;
			if (objLot.Lotid != (long)InitField.iNumberOpt)
			{
                IDataParameter param = dbProvider.CreateParameter("LOTID", objLot.Lotid, ParameterDirection.Input, DbType.Int64);
				parameters.Add(param);
				// Each condition starts with "AND " and ends with a space so the conditions can be
				// joined; the Substring(4) below strips the leading "AND " from the first one.
				condition += "AND LOTID = " + paramPrefix + "LOTID ";
			}

			if (objLot.Status != LotStatus.All)
			{
                IDataParameter param = dbProvider.CreateParameter("LOTSTATUS", objLot.Status.GetHashCode(), ParameterDirection.Input, DbType.Int32);
				parameters.Add(param);
				condition += "AND LOTSTATUS = " + paramPrefix + "LOTSTATUS ";
			}
            if (objLot.Connectionid != (long)InitField.iNumberOpt)
			{
                IDataParameter param = dbProvider.CreateParameter("CONNECTIONID", objLot.Connectionid, ParameterDirection.Input, DbType.Int32);
				parameters.Add(param);
				condition += "AND CONNECTIONID = " + paramPrefix + "CONNECTIONID ";
			}
            if (objLot.JobID != 0)
            {
                IDataParameter param = dbProvider.CreateParameter("JOBID", objLot.JobID, ParameterDirection.Input, DbType.Int32);
                parameters.Add(param);
                condition += "AND JOBID = " + paramPrefix + "JOBID ";
            }

			// Example with prefix "@": setting Lotid and JobID gives "AND LOTID = @LOTID AND JOBID
			// = @JOBID ". Substring(4) turns this into "LOTID = @LOTID AND JOBID = @JOBID ", which
			// goes after WHERE.
			sql += (condition.Length > 0 ? " WHERE " + condition.Substring(4) : "");
            sql += " ORDER BY LOTID ASC";
			DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection,
														dbTransaction,
														CommandType.Text,
														sql,
														parameters);

			return ds.Tables[0];
		}

		/// <summary>
		/// Writes the values straight into the SQL text instead of binding them. The status is
		/// written as its GetHashCode integer, the same form the other lot methods store in
		/// LOTSTATUS.
		/// </summary>
		public DataSet GetLots(LotStatus status, long connectionId)
		{
			string sql = string.Format("SELECT LOTID, JOBID, PROCESSIDLIST FROM TBLOT" +
										" WHERE LOTSTATUS = {0}" +
										" AND CONNECTIONID = {1}",
										status.GetHashCode(),
										connectionId);

			return DataBaseHelper.ExecuteDataSet(dbConnection,
													dbTransaction,
													CommandType.Text,
													sql);
		}

		/// <summary>
		/// Returns the LOTID of the first row found among lots in the given status. The four LIKE
		/// patterns cover processID as the first, a middle, the last and the only entry of the list
		/// AddLot writes. If no lot matches, Rows[0] on the empty table throws.
		/// </summary>
		public long GetLotByProcessID(LotStatus status, long processID)
		{
			// The id is matched as a whole entry of the stored "(a,b,...)" text, so processID 12
			// does not match "(112,5)".
			string sql = string.Format("SELECT LOTID FROM TBLOT" +
										" WHERE LOTSTATUS = {0}" +
                                        " AND (PROCESSIDLIST LIKE '%({1},%' OR PROCESSIDLIST LIKE '%,{1},%'" +
                                        " OR PROCESSIDLIST LIKE '%,{1})%' OR PROCESSIDLIST LIKE '%({1})%')",
                                        status.GetHashCode(),
                                        processID);

			sql = string.Format(sql, dbProvider.DBParameterPrefix());

			DataTable dt = DataBaseHelper.ExecuteDataSet(dbConnection,
													dbTransaction,
													CommandType.Text,
														sql).Tables[0];

			return Convert.ToInt64(dt.Rows[0]["LOTID"]);
		}

		/// <summary>
		/// GEN_ID(GEN_TBLOT_ID,1) moves the generator on by one and returns the new value. It is
		/// selected from the single-row RDB$DATABASE table, which is Firebird syntax.
		/// </summary>
		public virtual long GetNewLotID()
		{
			return GetLong(DataBaseHelper.ExecuteScalar(dbConnection,
													dbTransaction,
													CommandType.Text,
                                                    "SELECT GEN_ID(GEN_TBLOT_ID,1) FROM RDB$DATABASE"));
		}

		/// <summary>
		/// Writes the new id onto objLot before the insert, so the caller's object carries it
		/// afterwards; LOTDATE is the local time of the insert. Process ids are stored as one text
		/// value: [3, 7] becomes "(3,7,)" and the Replace gives "(3,7)". An empty list stays "()",
		/// which no LIKE pattern in GetLotByProcessID matches.
		/// </summary>
		public virtual long AddLot(LotVO objLot)
		{
			objLot.Lotid = GetNewLotID();

			string processIDList = "(";
			objLot.ListProcessID.ForEach(delegate(long ID) { processIDList += ID.ToString() + ","; });
			processIDList += ")";
			processIDList = processIDList.Replace(",)", ")");

			string sql = "INSERT INTO TBLOT (LOTID, JOBID, RECEPTION, LOTSTATUS, CONNECTIONID, PROCESSIDLIST, LOTDATE)" +
						" VALUES({0}LOTID, {0}JOBID, {0}RECEPTION, {0}LOTSTATUS, {0}CONNECTIONID, {0}PROCESSIDLIST, {0}LOTDATE)";

			sql = string.Format(sql, dbProvider.DBParameterPrefix());

			DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
			parameters.Add("LOTID", objLot.Lotid);
            parameters.Add("JOBID", objLot.JobID);
			parameters.Add("RECEPTION", objLot.Reception);
			parameters.Add("LOTSTATUS", objLot.Status.GetHashCode());
			parameters.Add("CONNECTIONID", objLot.Connectionid);
			parameters.Add("PROCESSIDLIST", processIDList);
            parameters.Add("LOTDATE", DateTime.Now);

			DataBaseHelper.ExecuteNonQuery(dbConnection,
											dbTransaction,
											CommandType.Text,
											sql,
											parameters,
											false);

			return objLot.Lotid;
		}

		/// <summary>
		/// Always rewrites LOTSTATUS, written into the text as an integer. RECEPTION changes only
		/// when the new value is non-empty, and PROCESSIDLIST only when the list has entries, so
		/// empty values leave the stored ones as they are.
		/// </summary>
		public void SetLot(LotVO objLot)
		{
			DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

			string sql = "UPDATE TBLOT SET LOTSTATUS = " + objLot.Status.GetHashCode();

			if (!string.IsNullOrEmpty(objLot.Reception))
			{
				sql += " , RECEPTION = {0}RECEPTION";
				// This Format expands only the {0} just appended, because the integer before it
				// has no braces. The later Format for PROCESSIDLIST works the same way, so the
				// prefix text must not contain braces.
				sql = string.Format(sql,dbProvider.DBParameterPrefix());
				parameters.Add("RECEPTION", objLot.Reception);
			}

			if (objLot.ListProcessID.Count > 0)
			{
				string processIDList = "(";
				objLot.ListProcessID.ForEach(delegate(long ID) { processIDList += ID.ToString() + ","; });
				processIDList += ")";
				// Uses the same "(a,b)" encoding as AddLot, so GetLotByProcessID still finds the
				// lot after an update.
				processIDList = processIDList.Replace(",)", ")");

				sql += " , PROCESSIDLIST = {0}PROCESSIDLIST";
				sql = string.Format(sql,
									dbProvider.DBParameterPrefix());
				parameters.Add("PROCESSIDLIST", processIDList);		
			}
			sql += string.Format(" WHERE LOTID = {0}LOTID", dbProvider.DBParameterPrefix());

			parameters.Add("LOTID", objLot.Lotid);

			DataBaseHelper.ExecuteNonQuery(dbConnection,
											dbTransaction,
											CommandType.Text,
											sql,
											parameters,
											false);
		}

		/// <summary>
		/// Changes only LOTSTATUS of one TBLOT row; SetEventsLotStatus does the same for TBLOTS.
		/// </summary>
		public void SetLotStatus(long lotId, LotStatus newStatus)
		{
			string sql = string.Format("UPDATE TBLOT SET LOTSTATUS = {0}LOTSTATUS WHERE LOTID = {0}LOTID",
										dbProvider.DBParameterPrefix());

			DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
			parameters.Add("LOTSTATUS", newStatus.GetHashCode());
			parameters.Add("LOTID", lotId);

			DataBaseHelper.ExecuteNonQuery(dbConnection,
											dbTransaction,
											CommandType.Text,
											sql,
											parameters,
											false);
        }

        #endregion

        #region --- PRINTED

        /// <summary>
        /// Adds one printed marker and stores Printed as 1 or 0. GetPrintedLogDocIds and
        /// RemovePrintedLogDocIds read and delete rows of the same table.
        /// </summary>
        public void InsertPrintedDocument(LogDocPrintedVO doc)
        {
			string sql = "INSERT INTO TBLOGDOCUMENTPRINTED (LOGDOCID, PRINTEDSTATUS, PRINTEDDATE)" +
						" VALUES ({0}LOGDOCID, {0}PRINTEDSTATUS, {0}PRINTEDDATE)";

			sql = string.Format(sql, dbProvider.DBParameterPrefix());

			DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
			parameters.Add("LOGDOCID", doc.LogDocId);
			parameters.Add("PRINTEDSTATUS", doc.Printed ? 1 : 0);
			parameters.Add("PRINTEDDATE", doc.DatePrinted);

			DataBaseHelper.ExecuteNonQuery(dbConnection,
											dbTransaction,
											CommandType.Text,
											sql,
											parameters,
											false);
        }

        #endregion

        #region --- ACTION

        /// <summary>
        /// Takes ACTIONDATE from the local clock here, not from the caller; GetActions sorts by
        /// this value.
        /// </summary>
        public void AddAction(long logDocId, ActionEnum kind, string login, string domain)
        {
			string sql = "INSERT INTO TBLOGDOCUMENTACTION (LOGDOCID, ACTIONDATE, KIND, USERNAME, DOMAIN)" +
						" VALUES ({0}LOGDOCID, {0}ACTIONDATE, {0}KIND, {0}USERNAME, {0}DOMAIN)";

			sql = string.Format(sql, dbProvider.DBParameterPrefix());

			DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
			parameters.Add("LOGDOCID", logDocId);
			parameters.Add("ACTIONDATE", DateTime.Now);
			parameters.Add("KIND", kind.GetHashCode());
			parameters.Add("USERNAME", login);
            parameters.Add("DOMAIN", domain);

			DataBaseHelper.ExecuteNonQuery(dbConnection,
											dbTransaction,
											CommandType.Text,
											sql,
											parameters,
											false);
        }

        /// <summary>
        /// Finds the log document through TBPROCESS first, then writes the same row AddAction
        /// writes. If no process row exists for processId, Rows[0] throws before anything is
        /// inserted.
        /// </summary>
        public void AddActionByProcessId(long processId, ActionEnum kind, string login, string domain)
        {
            string sql = "select * from TBPROCESS where PROCESSID = {0}PROCESSID";

            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add(dbProvider.CreateParameter("PROCESSID", processId, ParameterDirection.Input, DbType.Int64));
            var ds = DataBaseHelper.ExecuteDataSet(dbConnection,
                                            dbTransaction,
                                            CommandType.Text,
                                            sql,
                                            parameters);

            long logDocId = Convert.ToInt64(ds.Tables[0].Rows[0]["LOGDOCID"]);
            sql = "INSERT INTO TBLOGDOCUMENTACTION (LOGDOCID, ACTIONDATE, KIND, USERNAME, DOMAIN) " +
                "VALUES ({0}LOGDOCID, {0}ACTIONDATE, {0}KIND, {0}USERNAME, {0}DOMAIN) ";

            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            // Uses a new collection because the old one still holds PROCESSID, which the INSERT
            // does not name.
            parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("LOGDOCID", logDocId);
            parameters.Add("ACTIONDATE", DateTime.Now);
            parameters.Add("KIND", kind.GetHashCode());
            parameters.Add("USERNAME", login);
            parameters.Add("DOMAIN", domain);

            DataBaseHelper.ExecuteNonQuery(dbConnection,
                                            dbTransaction,
                                            CommandType.Text,
                                            sql,
                                            parameters,
                                            false);
        }

        /// <summary>
        /// Returns the action history of one document, oldest first.
        /// </summary>
        public DataSet GetActions(long logDocId)
        {
			string sql = "SELECT ACTIONDATE, KIND, USERNAME FROM TBLOGDOCUMENTACTION" +
						" WHERE LOGDOCID = {0}LOGDOCID" +
						" ORDER BY ACTIONDATE";

			sql = string.Format(sql, dbProvider.DBParameterPrefix());

			DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
			parameters.Add("LOGDOCID", logDocId);

			return DataBaseHelper.ExecuteDataSet(dbConnection,
												dbTransaction,
												CommandType.Text,
												sql,
												parameters);
        }

        /// <summary>
        /// Joins each action to its document and keeps actions of one kind whose date lies between
        /// startDate and endDate, both ends included. An empty jobIds adds no job filter, so
        /// actions of every job match.
        /// </summary>
        public DataSet GetActions(long[] jobIds, DateTime startDate, DateTime endDate, ActionEnum kind)
        {
            StringBuilder sql = new StringBuilder("SELECT DOC.SERIE" +
                                                ", DOC.DOCUMENTNUMBER" +
                                                ", DOC.EMISSIONDATE" +
                                                ", DAC.ACTIONDATE" +
                                                ", DAC.KIND" +
                                                ", DAC.USERNAME" +
                                            " FROM TBLOGDOCUMENTACTION DAC" +
                                            " INNER JOIN TBLOGDOCUMENT DOC ON DOC.LOGDOCID = DAC.LOGDOCID" +
                                            " WHERE DAC.ACTIONDATE >= {0}STARTDATE" +
                                            " AND DAC.ACTIONDATE <= {0}ENDDATE" +
                                            " AND DAC.KIND = {0}KIND");

            string prefix = dbProvider.DBParameterPrefix();
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("STARTDATE", startDate);
            parameters.Add("ENDDATE", endDate);
            parameters.Add("KIND", kind.GetHashCode());

            #region Create condition
            if (jobIds.Length > 0)
            {
                sql.Append(" AND (");

                for (int i = 0; i < jobIds.Length; i++)
                {
                    if (i > 0) sql.Append(" OR ");

                    IDataParameter param = dbProvider.CreateParameter("PARAM_" + i, jobIds[i], ParameterDirection.Input, DbType.String);
                    parameters.Add(param);
                    // Formats the clause at once with the prefix and index, e.g. "DOC.JOBID =
                    // @PARAM_1". The {0} markers in the base text are expanded only by the final
                    // Format after the loop.
                    sql.Append(string.Format("DOC.JOBID = {0}PARAM_{1}", prefix, i));
                }

                // AppendLine closes the OR group and adds a line break, which keeps it apart from
                // ORDER BY.
                sql.AppendLine(")");
            }
            sql.Append(" ORDER BY DAC.ACTIONDATE");

            string sqlFinal = string.Format(sql.ToString(), prefix);
            #endregion

            DataSet results = DataBaseHelper.ExecuteDataSet(dbConnection,
                                                            dbTransaction,
                                                            CommandType.Text,
                                                            sqlFinal,
                                                            parameters);

            return results;
        }		 
        #endregion

        #region ---- EVENTS LOT

        /// <summary>
        /// Returns TBLOTS rows in Created status for the given job ids. Each id is bound as its own
        /// parameter JOBID0, JOBID1 and so on. Lists of more than 500 ids are split into SELECTs of
        /// at most 500 ids joined by UNION ALL, and all of them share one parameter set.
        /// </summary>
        public DataTable GetEventsLots(List<int> jobIdList)
        {
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            string sql = string.Empty;
            int take = 500;
            string prefix = dbProvider.DBParameterPrefix();
            List<string> paramsList = new List<string>(jobIdList.Count);
            // On SQL Server the table is read WITH(NOLOCK), so rows that other transactions have
            // not committed can be returned. Other providers get nothing in the {2} slot.
            string withNolock = DatabaseContext.Instance.Provider is ConnectorSqlServerProvider ? "WITH(NOLOCK)" : string.Empty;
            string baseSql = "SELECT LOTID, JOBID, CREATEDATE, LOTSTATUS, RETURNDATE FROM TBLOTS {2} WHERE LOTSTATUS = {0} AND JOBID IN ({1})";
            for (int i = 0; i < jobIdList.Count; i++)
            {
                var key = $"JOBID{i}";
                parameters.Add(key, jobIdList[i]);
                paramsList.Add(key);
            }

            // A list of 500 ids or fewer gives a single SELECT with no ORDER BY; only the split
            // form sorts by LOTID.
            if (jobIdList.Count <= take)
            {
                var prms = string.Join(",", paramsList.Select(x => prefix + x));
                sql = string.Format(baseSql, LotStatus.Created.GetHashCode(), prms, withNolock);
            }
            else
            {
                // Example: 1200 ids give SELECTs over JOBID0–499, JOBID500–999 and JOBID1000–1199.
                // The next Skip(1500) yields no names, so prms becomes "" and Any() on that string
                // ends the loop.
                var first = true;
                var skip = 0;
                var prms = string.Join(",", paramsList.Skip(skip).Take(take).Select(x => prefix + x));

                while (prms.Any())
                {
                    if (first) first = false;
                    else sql += Environment.NewLine + " UNION ALL " + Environment.NewLine;

                    sql += string.Format(baseSql, LotStatus.Created.GetHashCode(), prms, withNolock);

                    skip += take;

                    prms = string.Join(",", paramsList.Skip(skip).Take(take).Select(x => prefix + x));
                }
                // This ORDER BY sorts the whole UNION ALL result, not just the last SELECT.
                sql += " ORDER BY LOTID ASC";
            }

            DataSet results = DataBaseHelper.ExecuteDataSet(dbConnection,
                                                            dbTransaction,
                                                            CommandType.Text,
                                                            sql,
                                                            parameters);

            return results.Tables[0];
        }

        /// <summary>
        /// Updates one event lot's status, and its RETURNDATE unless that equals DateTime.MinValue,
        /// which leaves the stored date as it is. If EventProcessIdList has entries, it then
        /// deletes the lot's TBPROCESSLOTS links to processes not in that list. A null or empty
        /// list keeps all links.
        /// </summary>
        public void SetEventsLot(EventLotVO lot)
        {
            string sql = "UPDATE TBLOTS SET LOTSTATUS = {0}LOTSTATUS ";
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("LOTSTATUS", lot.Status.GetHashCode());

            if (lot.ReturnDate != DateTime.MinValue)
            {
                sql += ", RETURNDATE = {0}RETURNDATE";
                parameters.Add("RETURNDATE", lot.ReturnDate);
            }

            sql += " WHERE LOTID = {0}LOTID";
            parameters.Add("LOTID", lot.Lotid);
            // A single Format call expands every {0} once the statement is complete.
            sql = string.Format(sql, dbProvider.DBParameterPrefix());

            DataBaseHelper.ExecuteNonQuery(dbConnection,
                                           dbTransaction,
                                           CommandType.Text,
                                           sql, parameters,
                                           false);

            if(lot.EventProcessIdList != null && lot.EventProcessIdList.Count > 0)
            {
                var plist = string.Empty;
                foreach (var id in lot.EventProcessIdList)
                {
                    // The ids go into the SQL text as a comma-separated list; Remove drops the
                    // trailing comma, so [4, 8] gives "4,8".
                    plist += id + ",";
                }
                plist = plist.Remove(plist.Length - 1);

                sql = "DELETE FROM TBPROCESSLOTS WHERE LOTID = {0}LOTID AND PROCESSID NOT IN ({1})";
                sql = string.Format(sql, dbProvider.DBParameterPrefix(), plist);
                // The collection is reused; clearing it removes LOTSTATUS and RETURNDATE, which
                // the DELETE does not name.
                parameters.Clear();
                parameters.Add("LOTID", lot.Lotid);

                DataBaseHelper.ExecuteNonQuery(dbConnection,
                                               dbTransaction,
                                               CommandType.Text,
                                               sql, parameters,
                                               false);                
            }
        }

        /// <summary>
        /// Works like SetLotStatus but on TBLOTS.
        /// </summary>
        public void SetEventsLotStatus(long lotId, LotStatus newStatus)
        {
            string sql = string.Format("UPDATE TBLOTS SET LOTSTATUS = {0}LOTSTATUS WHERE LOTID = {0}LOTID",
                                        dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("LOTSTATUS", newStatus.GetHashCode());
            parameters.Add("LOTID", lotId);

            DataBaseHelper.ExecuteNonQuery(dbConnection,
                                            dbTransaction,
                                            CommandType.Text,
                                            sql,
                                            parameters,
                                            false);
        }

        /// <summary>
        /// Moves every TBLOTS lot still in InProcessing back to Created when its job has THREADID
        /// or ENTRYEXECUTORID equal to executorId. After that, GetEventsLots, which reads Created
        /// lots, returns these lots again.
        /// </summary>
        public void ResetEventsLots(int executorId)
        {
            var sql = @"
    UPDATE TBLOTS {1}
       SET LOTSTATUS = {0}NEWSTATUS
     WHERE LOTID IN
     (
         SELECT LOTID
           FROM TBLOTS {2}
          WHERE LOTSTATUS = {0}OLDSTATUS
            AND JOBID IN
            (
                SELECT JOBID
                  FROM TBNDDJOB
                 WHERE THREADID = {0}THREADID
                    OR ENTRYEXECUTORID = {0}ENTRYEXECUTORID
            )
     )";

            bool isSqlServer = DatabaseContext.Instance.Provider is ConnectorSqlServerProvider; 
            // {0} takes the parameter prefix, {1} a ROWLOCK hint on the updated table and {2} a
            // NOLOCK hint on the subquery; both hints are added only on SQL Server.
            var sqlFinal = string.Format(sql, dbProvider.DBParameterPrefix(),
                                              isSqlServer ? "WITH(ROWLOCK)" : string.Empty,
                                                isSqlServer ? "WITH(NOLOCK)" : string.Empty);
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            parameters.Add("NEWSTATUS", LotStatus.Created.GetHashCode());
            parameters.Add("OLDSTATUS", LotStatus.InProcessing.GetHashCode());
            // executorId is bound twice under two names, one for each marker in the subquery.
            parameters.Add("THREADID", executorId);
            parameters.Add("ENTRYEXECUTORID", executorId);

            DataBaseHelper.ExecuteNonQuery(dbConnection,
                                            dbTransaction,
                                            CommandType.Text,
                                            sqlFinal,
                                            parameters, 
                                            false);
        }
        #endregion
    }
}

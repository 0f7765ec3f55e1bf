/*
 * Informix-specific data access for the processor manager. It moves processes, lots, events and
 * log documents from one status code to another, and it picks processes for reprocessing. The
 * status-change methods first run a SELECT FIRST n query that picks ids matching the old status
 * and the job, then run UPDATE statements that write the new value; where batching is used, each
 * IN list holds at most 300 ids. The count methods and the reprocess methods all build their
 * candidate list through GetIdsToReprocess, so counting and resetting see the same process ids.
 * Every statement runs on the inherited dbConnection and dbTransaction, so all reads and writes
 * join the caller's transaction.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.eForms.VO.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace JalvaTec.eForms.Services.DAO.Informix
{
	public class IfxProcessorManagerDAOImpl : AbstractProcessorManagerDAOImpl
	{
		/// <summary>
		/// Moves up to numRowsToChange processes of the job from any of the old statuses to
		/// newStatus, limited to the given processor kinds and taken in ascending processid order.
		/// Both lists must be non-empty: trimming the trailing comma of an empty string calls
		/// Substring with length -1, which throws.
		/// </summary>
		public override void ChangeProcessStatusByProcessorType(List<NewProcessStatus> oldStatusLst, NewProcessStatus newStatus, int jobId, List<ProcessorEnum> processorTypes, int numRowsToChange)
		{
			// FIRST {0} caps the number of rows Informix returns. {1} is the provider's parameter
			// prefix, so JOBID is bound as a parameter, while kinds and statuses are inlined as
			// numbers.
			string query = @"SELECT first {0} processid FROM tbprocess 
                           where PROCESSSTATUS IN ({3}) and jobid = {1}JOBID and KIND IN ({2}) 
                           order by processid";

			string types = string.Empty;

			// Builds a comma list from each enum's GetHashCode code; e.g. kinds with codes 3 and 7
			// give "3,7,", which is trimmed to "3,7".
			foreach (var item in processorTypes)
				types += item.GetHashCode().ToString() + ",";
			types = types.Substring(0, types.Length - 1);

			string oldStatus = string.Empty;
			foreach (var item in oldStatusLst)
				oldStatus += item.GetHashCode().ToString() + ",";
			oldStatus = oldStatus.Substring(0, oldStatus.Length - 1);

			query = string.Format(query, numRowsToChange, dbProvider.DBParameterPrefix(), types, oldStatus);

			// DatabaseContext.Instance.Provider decides the parameter format; the same collection
			// is reused for every UPDATE after Clear.
			DataBaseParameters cmdparms = new DataBaseParameters(DatabaseContext.Instance.Provider);
			cmdparms.Add("JOBID", jobId);

			DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, query, cmdparms);

			List<long> lIds = new List<long>();

			foreach (DataRow row in ds.Tables[0].Rows)
				lIds.Add(Convert.ToInt64(row["PROCESSID"]));

			// {0} receives the parameter prefix so NEWSTATUS is bound, and {1} receives the
			// inlined id list.
			string upd = "UPDATE TBPROCESS SET PROCESSSTATUS = {0}NEWSTATUS WHERE PROCESSID IN({1})";

			// Consumes the ids in chunks of at most 300 per UPDATE; e.g. 750 ids give statements
			// for 300, 300 and 150 ids, and no ids means no UPDATE runs.
			while (lIds.Count > 0)
			{
				List<long> lListIds = new List<long>();

				int takeNumber = lIds.Count > 300 ? 300 : lIds.Count;

				lListIds = lIds.GetRange(0, takeNumber);
				lIds.RemoveRange(0, takeNumber);
				StringBuilder sbIdsProcess = new StringBuilder();

				foreach (var item in lListIds)
				{
					sbIdsProcess.Append(item.ToString() + ",");
				}

				// Drops the trailing comma; the chunk always has at least one id, because the loop
				// only runs while ids remain.
				sbIdsProcess.Remove(sbIdsProcess.Length - 1, 1);

				query = string.Format(upd, dbProvider.DBParameterPrefix(), sbIdsProcess.ToString());

				// Clear removes JOBID, so the UPDATE carries only the NEWSTATUS parameter its text
				// names.
				cmdparms.Clear();
				cmdparms.Add("NEWSTATUS", newStatus.GetHashCode());

				DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, query, cmdparms);
			}
		}

		/// <summary>
		/// Sets CSTAT and DHREGEVENTO on the events tied to up to numLotToChanges lots of the job
		/// that are in status statusLot; the lots' own status is left unchanged. The chain runs
		/// from the lots through tbprocesslots to tbprocess.processdataid, then to the tbevent
		/// rows.
		/// </summary>
		public override void SetEventCstatByLotEventStatus(LotStatus statusLot, int cstat, int jobId, int numLotToChanges)
		{
			string query = @"SELECT first {0} LOTID FROM TBLOTS 
                           where LOTSTATUS = {1}OLDSTATUS and jobid = {1}JOBID 
                           order by LOTID";

			// The prefix fills both {1} slots, so OLDSTATUS and JOBID are bound as parameters.
			query = string.Format(query, numLotToChanges, dbProvider.DBParameterPrefix());
			DataBaseParameters cmdparms = new DataBaseParameters(DatabaseContext.Instance.Provider);
			cmdparms.Add("OLDSTATUS", statusLot.GetHashCode());
			cmdparms.Add("JOBID", jobId);
			DataSet dsQuery = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, query, cmdparms);

			string lotsIds = string.Empty;

			foreach (DataRow row in dsQuery.Tables[0].Rows)
				lotsIds += row["LOTID"].ToString() + ",";

			// An empty string means no lot matched, so no further query runs and no event is
			// touched.
			if (lotsIds.Length > 0)
			{
				lotsIds = lotsIds.Remove(lotsIds.Length - 1, 1);

				query = @"select 
				                                tbprocess.processdataid AS PROCESSDATAID
			                                from 
				                                tbprocesslots 
				                                inner join 
				                                tbprocess 
				                                on 
		                                           (tbprocesslots.processid = tbprocess.processid) 
		                                    where 
				                                tbprocesslots.LOTID in ({0})";
				// The lot ids are inlined; they come from the LOTID column read above.
				query = string.Format(query, lotsIds);

				DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, query);

				string eventsIds = string.Empty;

				foreach (DataRow row in dataSet.Tables[0].Rows)
					if (row["processdataid"] != DBNull.Value)
						eventsIds += row["processdataid"].ToString() + ",";

				// Processes with a null PROCESSDATAID add no entry.
				if (eventsIds.Length > 0)
				{
					eventsIds = eventsIds.Remove(eventsIds.Length - 1, 1);

					query = @"update tbevent set 
                                            CSTAT = {0}CSTAT,
                                            DHREGEVENTO = {0}DHREGEVENTO
                                        where
	                                         processdataid in 
	                                        ({1})";
					query = string.Format(query, dbProvider.DBParameterPrefix(), eventsIds);
					cmdparms.Clear();
					cmdparms.Add("CSTAT", cstat);
					// DHREGEVENTO takes the local clock at update time, and every matched event
					// gets the same value.
					cmdparms.Add("DHREGEVENTO", DateTime.Now);

					DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, query, cmdparms);
				}
			}
		}

		/// <summary>
		/// Uses the same lot selection as SetEventCstatByLotEventStatus, but follows each linked
		/// process to its LOGDOCID and writes documentStatus to those tblogdocument rows in one
		/// UPDATE, without batching.
		/// </summary>
		public override void SetDocumentStatusByLotEventStatus(LotStatus statusLot, LogDocumentPendingStatusEnum documentStatus,
			int jobId, int numLotToChanges)
		{
			string query = @"SELECT first {0} LOTID FROM TBLOTS 
                           where LOTSTATUS = {1}OLDSTATUS and jobid = {1}JOBID 
                           order by LOTID";

			query = string.Format(query, numLotToChanges, dbProvider.DBParameterPrefix());
			DataBaseParameters cmdparms = new DataBaseParameters(DatabaseContext.Instance.Provider);
			cmdparms.Add("OLDSTATUS", statusLot.GetHashCode());
			cmdparms.Add("JOBID", jobId);

			DataSet dsQuery = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, query, cmdparms);

			string lotsIds = string.Empty;

			foreach (DataRow row in dsQuery.Tables[0].Rows)
				lotsIds += row["LOTID"].ToString() + ",";

			if (lotsIds.Length > 0)
			{
				lotsIds = lotsIds.Remove(lotsIds.Length - 1, 1);

				query = @"select 
				                                p.logdocid AS LOGDOCID
			                                from 
				                                tbprocesslots pl 
				                                inner join 
				                                tbprocess p 
				                                on 
		                                           (pl.processid = p.processid) 
		                                    where 
				                                pl.LOTID in ({0})";
				query = string.Format(query, lotsIds);

				DataSet dataSet = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, query);

				string docsIds = string.Empty;

				foreach (DataRow row in dataSet.Tables[0].Rows)
					docsIds += row["LOGDOCID"].ToString() + ",";

				if (docsIds.Length > 0)
				{
					docsIds = docsIds.Remove(docsIds.Length - 1, 1);

					query = @"update tblogdocument set DOCUMENTSTATUS = {0}DOCUMENTSTATUS
                                  where
	                                logdocid in 
	                                ({1})";
					query = string.Format(query, dbProvider.DBParameterPrefix(), docsIds);
					cmdparms.Clear();
					cmdparms.Add("DOCUMENTSTATUS", documentStatus.GetHashCode());
					DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, query, cmdparms);
				}
			}
		}

		/// <summary>
		/// isEvent selects the lot table: TBLOTS when true, TBLOT otherwise. Both branches then
		/// move up to numRowsToChange lots of the job from oldStatus to newStatus in batches of 300
		/// ids.
		/// </summary>
		public override void ChangeLotStatus(LotStatus oldStatus, LotStatus newStatus, int jobId, int numRowsToChange, bool isEvent)
		{
			if (isEvent)
			{
				string query = @"SELECT first {0} LOTID FROM TBLOTS 
                           where LOTSTATUS = {1}OLDSTATUS and jobid = {1}JOBID 
                           order by LOTID";

				query = string.Format(query, numRowsToChange, dbProvider.DBParameterPrefix());
				DataBaseParameters cmdparms = new DataBaseParameters(DatabaseContext.Instance.Provider);
				cmdparms.Add("OLDSTATUS", oldStatus.GetHashCode());
				cmdparms.Add("JOBID", jobId);
				DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, query, cmdparms);

				List<long> lIds = new List<long>();

				foreach (DataRow row in ds.Tables[0].Rows)
					lIds.Add(Convert.ToInt64(row["LOTID"]));

				string upd = "UPDATE TBLOTS SET LOTSTATUS = {0}NEWSTATUS WHERE LOTID IN({1})";

				while (lIds.Count > 0)
				{
					List<long> lListLotsIds = new List<long>();

					int takeNumber = lIds.Count > 300 ? 300 : lIds.Count;

					lListLotsIds = lIds.GetRange(0, takeNumber);
					lIds.RemoveRange(0, takeNumber);
					StringBuilder sbIdsLots = new StringBuilder();

					foreach (var item in lListLotsIds)
					{
						sbIdsLots.Append(item.ToString() + ",");
					}

					sbIdsLots.Remove(sbIdsLots.Length - 1, 1);

					query = string.Format(upd, dbProvider.DBParameterPrefix(), sbIdsLots.ToString());

					cmdparms.Clear();
					cmdparms.Add("NEWSTATUS", newStatus.GetHashCode());
					DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, query, cmdparms);
				}
			}
			else
			{
				string query = @"SELECT first {0} LOTID FROM TBLOT 
                           where LOTSTATUS = {1}OLDSTATUS and jobid = {1}JOBID 
                           order by LOTID";

				query = string.Format(query, numRowsToChange, dbProvider.DBParameterPrefix());
				DataBaseParameters cmdparms = new DataBaseParameters(DatabaseContext.Instance.Provider);
				cmdparms.Add("OLDSTATUS", oldStatus.GetHashCode());
				cmdparms.Add("JOBID", jobId);
				DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, query, cmdparms);

				List<long> lIds = new List<long>();

				foreach (DataRow row in ds.Tables[0].Rows)
					lIds.Add(Convert.ToInt64(row["LOTID"]));

				string upd = "UPDATE TBLOT SET LOTSTATUS = {0}NEWSTATUS WHERE LOTID IN({1})";

				while (lIds.Count > 0)
				{
					List<long> lListLotsIds = new List<long>();

					int takeNumber = lIds.Count > 300 ? 300 : lIds.Count;

					lListLotsIds = lIds.GetRange(0, takeNumber);
					lIds.RemoveRange(0, takeNumber);
					StringBuilder sbIdsLots = new StringBuilder();

					foreach (var item in lListLotsIds)
					{
						sbIdsLots.Append(item.ToString() + ",");
					}

					sbIdsLots.Remove(sbIdsLots.Length - 1, 1);

					query = string.Format(upd, dbProvider.DBParameterPrefix(), sbIdsLots.ToString());

					cmdparms.Clear();
					cmdparms.Add("NEWSTATUS", newStatus.GetHashCode());
					DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, query, cmdparms);
				}
			}
		}

		/// <summary>
		/// Counts the ids GetIdsToReprocess would return, so the figure matches what
		/// ReprocessProcessEventError resets when given the same arguments.
		/// </summary>
		public override long GetCountFromTbProcessEventError(DatabaseManagementFilterVO filter, bool onlyEventError, ProcessorEnum[] processorType)
		{
			List<long> lProcessIds = GetIdsToReprocess(filter, onlyEventError, processorType);
			return lProcessIds.Count();
		}

		/// <summary>
		/// Counts with onlyEventError false, so no per-document event query is made.
		/// </summary>
		public override long GetCountFromTbProcess(DatabaseManagementFilterVO filter, ProcessorEnum processorType)
		{
			List<long> lProcessIds = GetIdsToReprocess(filter, false, processorType);
			return lProcessIds.Count();
		}

		public override List<long> GetProcessIdFromTbProcess(DatabaseManagementFilterVO filter, params ProcessorEnum[] processorType)
		{
			List<long> lProcessIds = GetIdsToReprocess(filter, false, processorType);
			return lProcessIds;
		}

		/// <summary>
		/// For each log document with DOCUMENTSTATUS 2 that matches the filter, returns the highest
		/// PROCESSID among its processes of the given kinds and jobs. With onlyEventError set, a
		/// document's process is kept only when none of its TBEVENT rows has CStat 135, which costs
		/// one extra query per document.
		/// </summary>
		private List<long> GetIdsToReprocess(DatabaseManagementFilterVO filter, bool onlyEventError,
			params ProcessorEnum[] processorType)
		{
			// IsEntryJobs picks which PROCESSSTATUS codes qualify; the condition text is inlined
			// as {0}.
			string eq = filter.IsEntryJobs ? "in (1, 2)" : "not in (0,4,5)";
			DataBaseParameters cmdparms = new DataBaseParameters(DatabaseContext.Instance.Provider);
			string jobIDs = BuildInParameters(cmdparms, "JOBID", filter.JobIds);

			StringBuilder query = new StringBuilder();
			query.AppendFormat(@"SELECT MAX(P.PROCESSID) PROCESSID, L.LOGDOCID FROM TBPROCESS P, TBLOGDOCUMENT L WHERE P.LOGDOCID = L.LOGDOCID AND P.PROCESSSTATUS {0} AND P.KIND IN ({1}) AND P.JOBID IN ({2}) " +
				" AND L.DOCUMENTSTATUS = 2 ", eq, string.Join(",", processorType.Select(x => x.GetHashCode())), jobIDs);

			// NrDocumentRange becomes OR'ed conditions followed by the SERIE parameter; e.g. items
			// 5 and 10..20 give (L.DOCUMENTNUMBER = 5 OR (L.DOCUMENTNUMBER >= 10 AND
			// L.DOCUMENTNUMBER <= 20)).
			if (!string.IsNullOrEmpty(filter.NrDocumentRange))
			{
				query.Append("AND (");

				var items = RangeFilterItem.CreateItemsFromString(filter.NrDocumentRange);
				int i = 0;
				foreach (RangeFilterItem item in items)
				{
					if (i > 0)
						query.Append(" OR ");

					// A ValueNumeric above -1 gives an equality test; otherwise MinValueNumeric
					// and MaxValueNumeric bound an inclusive range.
					if (item.ValueNumeric > -1)
						query.AppendFormat("L.DOCUMENTNUMBER = {0}", item.ValueNumeric);
					else
						query.AppendFormat("(L.DOCUMENTNUMBER >= {0} AND L.DOCUMENTNUMBER <= {1})", item.MinValueNumeric, item.MaxValueNumeric);

					i++;
				}

				query.Append(") AND L.SERIE = ").Append(dbProvider.DBParameterPrefix()).Append("SERIE");
				cmdparms.Add("SERIE", filter.Serie);
			}

			if (!string.IsNullOrEmpty(filter.DocumentKey))
			{
				query.Append(GetFilterByDocumentKey(filter.DocumentKey, "L"));
			}

			// Grouping by LOGDOCID together with MAX(P.PROCESSID) yields one process per document.
			query.Append(" GROUP BY L.LOGDOCID");

			DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, query.ToString(), cmdparms);

			string selectEvent = "SELECT * FROM TBEVENT WHERE LOGDOCID = ";
			List<long> lIds = new List<long>();

			foreach (DataRow row in ds.Tables[0].Rows)
			{
				string processId = row["PROCESSID"].ToString();
				// Blank PROCESSID values are skipped rather than passed to Convert.ToInt64.
				if (!string.IsNullOrWhiteSpace(processId))
				{
					long pId = Convert.ToInt64(processId);
					if (onlyEventError)
					{
						long logDocId = Convert.ToInt64(row["LOGDOCID"]);

						// logDocId was converted to a long just above, so it is appended straight
						// into the query text.
						string query2 = selectEvent + logDocId.ToString();
						DataSet ds2 = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, query2);

						List<EventsVO> lLogEvents = new List<EventsVO>();

						foreach (DataRow row2 in ds2.Tables[0].Rows)
							lLogEvents.Add(FillLogEvents(row2));

						if (!lLogEvents.Any(x => x.CStat == 135))
							lIds.Add(pId);
					}
					else
						lIds.Add(pId);
				}
			}

			return lIds;
		}

		/// <summary>
		/// Adds one parameter per value, named by the prefix plus its position, and returns the
		/// prefixed names joined by commas. E.g. JobIds 7 and 9 add JOBID0=7 and JOBID1=9 and
		/// return "&lt;p&gt;JOBID0,&lt;p&gt;JOBID1", where &lt;p&gt; is the provider prefix.
		/// </summary>
		private string BuildInParameters(DataBaseParameters cmdparms, string prefix, System.Collections.IEnumerable values)
		{
			List<string> names = new List<string>();
			foreach (object value in values)
			{
				string name = prefix + names.Count.ToString();
				cmdparms.Add(name, value);
				names.Add(dbProvider.DBParameterPrefix() + name);
			}
			return string.Join(",", names);
		}

		/// <summary>
		/// Maps one TBEVENT row to an EventsVO. NProt, CStat and DHRegEvento become null when their
		/// column text is blank; TPEVENTO, NSEQ, EVENTDATE, LOGDOCID and PROCESSDATAID are parsed
		/// or cast directly, so a null in any of them throws.
		/// </summary>
		private EventsVO FillLogEvents(DataRow row)
		{
			EventsVO eventObj = new EventsVO();

			eventObj.EventID = GetInt(row["EVENTID"]);
			eventObj.TpEvento = short.Parse(row["TPEVENTO"].ToString());
			eventObj.NSeq = short.Parse(row["NSEQ"].ToString());

			if (!string.IsNullOrWhiteSpace(row["NPROT"].ToString()))
				eventObj.NProt = long.Parse(row["NPROT"].ToString());
			else
				eventObj.NProt = null;

			eventObj.EventDate = (DateTime)row["EVENTDATE"];
			eventObj.LogDocid = long.Parse(row["LOGDOCID"].ToString());
			eventObj.ProcessDataID = long.Parse(row["PROCESSDATAID"].ToString());

			if (!string.IsNullOrWhiteSpace(row["CSTAT"].ToString()))
				eventObj.CStat = short.Parse(row["CSTAT"].ToString());
			else
				eventObj.CStat = null;

			string cold = row["COLDED"].ToString();
			// "1" and "0" go through Int16 to bool; any other text is parsed by Convert.ToBoolean,
			// e.g. "True".
			eventObj.Colded = cold == "1" || cold == "0" ? Convert.ToBoolean(Convert.ToInt16(cold)) : Convert.ToBoolean(cold);

			if (!string.IsNullOrWhiteSpace(row["DHREGEVENTO"].ToString()))
				eventObj.DHRegEvento = (DateTime)row["DHREGEVENTO"];
			else
				eventObj.DHRegEvento = null;

			return eventObj;
		}

		/// <summary>
		/// Resets every id GetIdsToReprocess finds to NotProcessed; with onlyEventError set,
		/// documents that have an event with CStat 135 are left out.
		/// </summary>
		public override void ReprocessProcessEventError(DatabaseManagementFilterVO filter, bool onlyEventError, ProcessorEnum[] processorType)
		{
			MountReprocessProcess(filter, onlyEventError, processorType);
		}

		public override void ReprocessProcess(DatabaseManagementFilterVO filter, ProcessorEnum processorType)
		{
			MountReprocessProcess(filter, false, processorType);
		}

		/// <summary>
		/// Resets FormsSend processes to PROCESSSTATUS 0. For each log document in status 2, it
		/// picks the lowest PROCESSID whose status is not 0, 4 or 5. Unlike MountReprocessProcess,
		/// all ids go into a single UPDATE.
		/// </summary>
		public override void ReprocessFormProcess(DatabaseManagementFilterVO filter)
		{
			DataBaseParameters cmdparms = new DataBaseParameters(DatabaseContext.Instance.Provider);
			string query = string.Format(@"SELECT MIN(P.PROCESSID) PROCESSID, P.LOGDOCID FROM TBPROCESS P, TBLOGDOCUMENT L WHERE P.LOGDOCID = L.LOGDOCID AND P.PROCESSSTATUS not in (0,4,5) AND P.KIND = {0} AND P.JOBID IN ({1}) AND L.DOCUMENTSTATUS = 2", ProcessorEnum.FormsSend.GetHashCode(), BuildInParameters(cmdparms, "JOBID", filter.JobIds));

			if (!string.IsNullOrEmpty(filter.NrDocumentRange))
			{
				query += " AND (";

				var items = RangeFilterItem.CreateItemsFromString(filter.NrDocumentRange);
				int i = 0;
				foreach (RangeFilterItem item in items)
				{
					if (i > 0)
						query += " OR ";

					// Here InitField.iNumberOpt is the threshold that separates a single document
					// number from a range.
					if (item.ValueNumeric > InitField.iNumberOpt)
					{
						query += string.Format(" DOCUMENTNUMBER = {0}", item.ValueNumeric);
					}
					else
					{
						query += string.Format(" DOCUMENTNUMBER >= {0}", item.MinValueNumeric);
						query += string.Format(" AND DOCUMENTNUMBER <= {0}", item.MaxValueNumeric);
					}

					i++;
				}

				query += string.Format(") AND SERIE = {0}SERIE", dbProvider.DBParameterPrefix());
				cmdparms.Add("SERIE", filter.Serie);
			}

			if (!string.IsNullOrEmpty(filter.DocumentKey))
			{
				query += GetFilterByDocumentKey(filter.DocumentKey, "L");
			}

			// Grouping by P.LOGDOCID together with MIN keeps the lowest-numbered process per
			// document.
			query += " GROUP BY P.LOGDOCID";

			DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, System.Data.CommandType.Text, query, cmdparms);

			List<long> lIds = new List<long>();

			foreach (DataRow row in ds.Tables[0].Rows)
			{
				lIds.Add(Convert.ToInt64(row["PROCESSID"]));
			}

			// Returning here means the UPDATE is never built with an empty IN list.
			if (lIds.Count == 0)
				return;

			var update = string.Format("UPDATE TBPROCESS SET PROCESSSTATUS = 0 WHERE PROCESSID IN ({0})", string.Join(",", lIds));

			DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, update);
		}

		/// <summary>
		/// Shared by both Reprocess overloads. It gathers candidates with GetIdsToReprocess and
		/// writes the code of NewProcessStatus.NotProcessed in UPDATE batches of 300 ids. The
		/// status code is inlined, so no parameters are passed.
		/// </summary>
		private void MountReprocessProcess(DatabaseManagementFilterVO filter, bool onlyEventError, params ProcessorEnum[] processorType)
		{
			List<long> lIds = this.GetIdsToReprocess(filter, onlyEventError, processorType);

			string upd = "UPDATE TBPROCESS SET PROCESSSTATUS = {0} WHERE PROCESSID IN({1})";

			while (lIds.Count > 0)
			{
				List<long> lListIds = new List<long>();

				int takeNumber = lIds.Count > 300 ? 300 : lIds.Count;

				lListIds = lIds.GetRange(0, takeNumber);
				lIds.RemoveRange(0, takeNumber);
				StringBuilder sbIdsProcess = new StringBuilder();

				foreach (var item in lListIds)
				{
					sbIdsProcess.Append(item.ToString() + ",");
				}

				sbIdsProcess.Remove(sbIdsProcess.Length - 1, 1);

				var query = string.Format(upd, NewProcessStatus.NotProcessed.GetHashCode(), sbIdsProcess.ToString());

				DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, System.Data.CommandType.Text, query);
			}
		}

		public virtual string MountTbProcessSelect(DatabaseManagementFilterVO filter, ProcessorEnum processorType, bool getDocKey, bool onlyProcessed, bool onlyFinalizedDocuments)
		{
			return "";
		}
	}
}

/*
 * Oracle versions of the processor-manager status updates, plus one B2B query builder. Each update
 * inlines the parameter prefix, and sometimes enum lists, into its SQL with string.Format. It
 * binds the remaining values as named parameters and runs on the inherited dbConnection and
 * dbTransaction. All updates cap the rows they touch the same way: an inner query orders the
 * candidates, the next level numbers them with rownum, and only rows with rnum up to the requested
 * count are kept. The three lot-based methods select the same lots when given the same status, job
 * and count.
 */
#region References

using JalvaTec.Services.Business.Process;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.eForms.VO.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.Services.Business.LogDocument;
using LotStatus = JalvaTec.Services.Business.Log.LotStatus;
using Processor = JalvaTec.Services.Business.Processor;

#endregion

namespace JalvaTec.eForms.Services.DAO.Oracle
{
    public class OracleProcessorManagerDAOImpl : AbstractProcessorManagerDAOImpl
    {
        /// <summary>
        /// Moves up to numRowsToChange processes of the job to newStatus, lowest PROCESSID first. A
        /// process qualifies when its status is in oldStatusLst and its KIND is in processorTypes.
        /// </summary>
        public override void ChangeProcessStatusByProcessorType(List<NewProcessStatus> oldStatusLst, NewProcessStatus newStatus,
            int jobId, List<Processor.Core.ProcessorEnum> processorTypes, int numRowsToChange)
        {
            // rownum is read in the middle query, after the inner ORDER BY has run. In a single
            // query Oracle numbers rows before sorting, which would cap an arbitrary set. A count
            // of zero or less matches no row.
            String updateCmd = @"UPDATE TBPROCESS SET PROCESSSTATUS = {0}NEWSTATUS WHERE PROCESSID IN(
                                SELECT processid FROM 
	                                (SELECT Q.*, rownum AS rnum FROM 
		                                ( select processid from tbprocess 
                                          where PROCESSSTATUS IN ({2}) and jobid = {0}JOBID and KIND IN ({1}) 
                                          order by processid) Q
	                                )
                                WHERE rnum <= {0}NUMROWS)";

            // Builds the KIND list from each enum's GetHashCode: types hashing to 3 and 5 give
            // "3,5," and the Substring trims it to "3,5". An empty list leaves an empty string,
            // and Substring(0, -1) then throws ArgumentOutOfRangeException, so at least one type
            // is needed.
            String processors = String.Empty;
            foreach (Processor.Core.ProcessorEnum processorType in processorTypes)
                processors += processorType.GetHashCode() + ",";
            processors = processors.Substring(0, processors.Length -1);

            // Same join for the old statuses, with the same need for at least one entry.
            String statusPossiveis = string.Empty;
            foreach (NewProcessStatus status in oldStatusLst)
                statusPossiveis += status.GetHashCode() + ",";
            statusPossiveis = statusPossiveis.Substring(0, statusPossiveis.Length -1);

            // {0} becomes the parameter prefix, {1} the KIND list and {2} the status list. The
            // lists go in as literals, while the new status, job and count stay bound parameters.
            updateCmd = string.Format(updateCmd, this.dbProvider.DBParameterPrefix(), processors, statusPossiveis);

            DataBaseParameters dbParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            dbParameters.Add("NEWSTATUS", newStatus.GetHashCode());
            dbParameters.Add("JOBID", jobId);
            dbParameters.Add("NUMROWS", numRowsToChange);

            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, updateCmd, dbParameters, false);
        }

        /// <summary>
        /// Sets CSTAT, and DHREGEVENTO to the current time, on each TBEVENT row whose PROCESSDATAID
        /// belongs to a process linked through TBPROCESSLOTS to one of the first numLotToChanges
        /// lots. Those lots come from TBLOTS with statusLot and jobId, ordered by LOTID. The lots
        /// keep their status here and are chosen by it, so running ChangeLotStatus on them first
        /// would make this pick the next lots instead.
        /// </summary>
        public override void SetEventCstatByLotEventStatus(LotStatus statusLot, int cstat, int jobId, int numLotToChanges)
        {
            string updateCmd = @"update tbevent set cstat = {0}CSTAT , dhregevento = {0}DHREGEVENTO 
                                  where
	                                processdataid in 
	                                (
			                                select 
				                                p.processdataid AS PROCESSDATAID
			                                from 
				                                tbprocesslots pl 
				                                inner join 
				                                tbprocess p 
				                                on 
		                                           (pl.processid = p.processid) 
		                                    where 
				                                pl.LOTID in (  SELECT LOTID FROM 
	                                                                (SELECT Q.*, rownum AS rnum FROM 
		                                                                  (select LOTID from TBLOTS 
                                                                          where LOTSTATUS = {0}OLDSTATUS and jobid = {0}JOBID  
                                                                          order by LOTID) Q)
                                                                WHERE rnum <= {0}NUMROWS)
	                                )";



            updateCmd = string.Format(updateCmd, dbProvider.DBParameterPrefix());
            DataBaseParameters dbParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            dbParameters.Add("CSTAT", cstat);
            // The timestamp comes from the application's local clock at call time, not from the
            // database.
            dbParameters.Add("DHREGEVENTO", DateTime.Now);
            dbParameters.Add("OLDSTATUS", statusLot.GetHashCode());
            dbParameters.Add("JOBID", jobId);
            dbParameters.Add("NUMROWS", numLotToChanges);
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, updateCmd, dbParameters, false);
        }

        /// <summary>
        /// Uses the same lot selection as SetEventCstatByLotEventStatus but writes documentStatus
        /// to the TBLOGDOCUMENT rows referenced by those lots' processes. It likewise relies on the
        /// lots still holding statusLot.
        /// </summary>
        public override void SetDocumentStatusByLotEventStatus(LotStatus statusLot, LogDocumentPendingStatusEnum documentStatus, int jobId, int numLotToChanges)
        {
            string updateCmd = @"  update tblogdocument set DOCUMENTSTATUS = {0}DOCUMENTSTATUS
                                  where
	                                logdocid in 
	                                (
			                                select 
				                                p.logdocid AS LOGDOCID
			                                from 
				                                tbprocesslots pl 
				                                inner join 
				                                tbprocess p 
				                                on 
		                                           (pl.processid = p.processid) 
		                                    where 
				                                pl.LOTID in (  SELECT LOTID FROM 
	                                                                (SELECT Q.*, rownum AS rnum FROM 
		                                                                  (select LOTID from TBLOTS 
                                                                          where LOTSTATUS = {0}OLDSTATUS and jobid = {0}JOBID  
                                                                          order by LOTID) Q)
                                                                WHERE rnum <= {0}NUMROWS)
	                                )	   ";

            updateCmd = string.Format(updateCmd, dbProvider.DBParameterPrefix());
            DataBaseParameters dbParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            dbParameters.Add("DOCUMENTSTATUS", documentStatus.GetHashCode());
            dbParameters.Add("OLDSTATUS", statusLot.GetHashCode());
            dbParameters.Add("JOBID", jobId);
            dbParameters.Add("NUMROWS", numLotToChanges);
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, updateCmd, dbParameters, false);
        }
		
		/// <summary>
		/// Moves up to numRowsToChange lots of the job from oldStatus to newStatus, lowest LOTID
		/// first. isEvent selects TBLOTS, the table the two event methods read; otherwise TBLOT is
		/// updated.
		/// </summary>
		public override void ChangeLotStatus(LotStatus oldStatus, LotStatus newStatus,
			int jobId, int numRowsToChange, bool isEvent)
		{
			if (isEvent)
			{
				// Uses the same rownum cap as the process update, so with equal status, job and
				// count it reaches the same lots the event methods touched.
				String updateCmd = @"UPDATE TBLOTS SET LOTSTATUS = {0}NEWSTATUS WHERE LOTID IN(
                                    SELECT LOTID FROM 
	                                (SELECT Q.*, rownum AS rnum FROM 
		                                  (select LOTID from TBLOTS 
                                          where LOTSTATUS = {0}OLDSTATUS and jobid = {0}JOBID  
                                          order by LOTID) Q)
                                WHERE rnum <= {0}NUMROWS)";
                updateCmd = string.Format(updateCmd, dbProvider.DBParameterPrefix());

				DataBaseParameters dbParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
				dbParameters.Add("NEWSTATUS", newStatus.GetHashCode());
				dbParameters.Add("OLDSTATUS", oldStatus.GetHashCode());
				dbParameters.Add("JOBID", jobId);
				dbParameters.Add("NUMROWS", numRowsToChange);

				DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, updateCmd, dbParameters, false);
			}
			else
			{
				String updateCmd = @"UPDATE TBLOT SET LOTSTATUS = {0}NEWSTATUS WHERE LOTID IN(
                                SELECT LOTID FROM 
	                                (SELECT Q.*, rownum AS rnum FROM 
		                                ( select LOTID from TBLOT 
                                          where LOTSTATUS = {0}OLDSTATUS and jobid = {0}JOBID  
                                          order by LOTID) Q
	                                )
                                WHERE rnum <= {0}NUMROWS)";
                updateCmd = string.Format(updateCmd, dbProvider.DBParameterPrefix());

				DataBaseParameters dbParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
				dbParameters.Add("NEWSTATUS", newStatus.GetHashCode());
				dbParameters.Add("OLDSTATUS", oldStatus.GetHashCode());
				dbParameters.Add("JOBID", jobId);
				dbParameters.Add("NUMROWS", numRowsToChange);

				DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, CommandType.Text, updateCmd, dbParameters, false);
			}
		}

        /// <summary>
        /// Returns a SELECT of PROCESSIDs as text without running it. It covers B2B work of the
        /// filtered jobs that has a RETXML in TBPROCESSDATA and whose process is neither
        /// InProcessing nor NotProcessed. Filter values are written into the text as literals, not
        /// bound.
        /// </summary>
        public override string MountTbProcessSelectForB2B(DatabaseManagementFilterVO filter, LogDocumentStatusEnum status)
		{
			string joinSql = ",";

            // Ids from filter.SimpleJobs win when that list has any entry; otherwise filter.JobIds
            // is used.
            IEnumerable<int> jobs = filter.SimpleJobs.Count > 0 ? filter.SimpleJobs.Select(x => x.Id) : filter.JobIds;
            string jobsIds = string.Join(joinSql, jobs);

            // <mark> Buscando processos em status/kind corretos
            StringBuilder sqlSelect = new StringBuilder();
			// LIKE '%' together with IS NOT NULL keeps only rows that have a RETXML value. The
			// trailing space lets the next fragment start directly with AND.
			sqlSelect.AppendFormat(@"SELECT TP.PROCESSID FROM TBPROCESS TP, TBPROCESSDATA TPD, TBLOGDOCUMENT TL WHERE TP.PROCESSDATAID = TPD.PROCESSDATAID AND TP.LOGDOCID = TL.LOGDOCID AND 
                              TP.JOBID IN ({0}) AND TPD.RETXML like '%' and TPD.RETXML is not null AND TP.PROCESSSTATUS NOT IN ({1}, {2}) ", jobsIds, NewProcessStatus.InProcessing.GetHashCode(), NewProcessStatus.NotProcessed.GetHashCode());

			// Authorized selects the B2B and B2BDirectory kinds; any other status selects B2BEvent
			// and B2BEventDirectory.
			sqlSelect.AppendFormat(" AND TP.KIND IN ({0}) ", status == LogDocumentStatusEnum.Authorized
                ? string.Join(",", new[]{Processor.Core.ProcessorEnum.B2B.GetHashCode(), Processor.Core.ProcessorEnum.B2BDirectory.GetHashCode()})
                : string.Join(",", new[] { Processor.Core.ProcessorEnum.B2BEvent.GetHashCode(), Processor.Core.ProcessorEnum.B2BEventDirectory.GetHashCode()}));

			// <mark> Filtros
			if (!string.IsNullOrEmpty(filter.NrDocumentRange))
			{
				// Has no leading space because the KIND fragment above ends with one.
				sqlSelect.Append("AND (");
				// Items are OR-ed inside one pair of parentheses. A single 10 and a range 20 to 30
				// give (TL.DOCUMENTNUMBER = 10 OR (TL.DOCUMENTNUMBER >= 20 AND TL.DOCUMENTNUMBER
				// <= 30)).
				List<RangeFilterItem> items = RangeFilterItem.CreateItemsFromString(filter.NrDocumentRange);
				int itemCount = 0;
				foreach (RangeFilterItem item in items)
				{
					if (itemCount > 0)
						sqlSelect.Append(" OR ");
					// A ValueNumeric above InitField.iNumberOpt marks an exact number; otherwise
					// the item is read as a range from its min and max values.
					if (item.ValueNumeric > InitField.iNumberOpt)
					{
						sqlSelect.Append("TL.DOCUMENTNUMBER = ").Append(item.ValueNumeric);
					}
					else
					{
						sqlSelect.Append("(TL.DOCUMENTNUMBER >= ").Append(item.MinValueNumeric);
						sqlSelect.Append(" AND TL.DOCUMENTNUMBER <= ").Append(item.MaxValueNumeric);
						sqlSelect.Append(")");
					}
					itemCount++;
				}
				// The series condition is added only together with a number range.
				sqlSelect.Append(") AND TL.SERIE = ").Append(filter.Serie);
			}
			if (!string.IsNullOrEmpty(filter.DocumentKey))
			{
				// Filtering by key is handed to the inherited GetFilterByDocumentKey, with TL as
				// the alias.
				sqlSelect.Append(GetFilterByDocumentKey(filter.DocumentKey, "TL"));
			}
			String selectCmd = sqlSelect.ToString();

			return selectCmd;
		}
    }
}

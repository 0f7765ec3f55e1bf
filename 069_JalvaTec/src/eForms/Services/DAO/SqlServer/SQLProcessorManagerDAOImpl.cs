#region NAMESPACES

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.Process;
using JalvaTec.eForms.VO.Util;
using JalvaTec.eForms.Services.Business.LogDocument;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;

#endregion

namespace JalvaTec.eForms.Services.DAO.SqlServer
{
    public class SQLProcessorManagerDAOImpl : AbstractProcessorManagerDAOImpl
    {

        /// <summary>
        /// This function alters the status of the processes which are under the list of ocessorTypes to newStatus.
        /// It only alters the status in the number of the rows contained in the parameter numRowsToChange.
        /// </summary>
        /// <param name="oldStatusLst">The oldStatusLst is your conditional list. ex (1, 2, 3 update to 4 only 200 rows)= statussList</param>
        /// <param name="newStatus">The newStatus is your new status to change for. ex (1, 2, 3 update to 4 only 200 rows)= newStatus - 4</param>
        /// <param name="jobId">The jobId is the identifier of the jobs as all the processes having this jobId will have the status altered.</param>
        /// <param name="processorTypes">The processorTypes is the list of processorTypes as the update will be made by processorTypes typed.</param>
        /// <param name="numRowsToChange">The numRowsToChange is used when we want to change for example (1, 2, 3 update to 4 only 200 rows)= numRowsToChange - 200</param>
        public override void ChangeProcessStatusByProcessorType(List<NewProcessStatus> oldStatusLst, NewProcessStatus newStatus, int jobId, List<ProcessorEnum> processorTypes, int numRowsToChange)
        {
            // row_number over PROCESSID caps the update to the lowest NUMROWS matching ids. For
            // example, statuses 1, 2, 3 with NUMROWS 200 change at most the 200 smallest
            // PROCESSIDs to the new status.
            string query = @"UPDATE TBPROCESS SET PROCESSSTATUS = {0}NEWSTATUS WHERE PROCESSID IN(
                                SELECT PROCESSID from
	                                (SELECT Q.*, row_number() over (order by processid) AS rnum 
	                                 FROM ( select processid from tbprocess where PROCESSSTATUS IN ({2}) and jobid = {0}JOBID and KIND IN ({1}) ) Q
	                                ) TBWITHROWNUM
                                WHERE rnum <= {0}NUMROWS)";
                                
            StringBuilder bilder = new StringBuilder();

            foreach (ProcessorEnum item in processorTypes)
                bilder.Append(item.GetHashCode().ToString() + ",");

            // Drops the trailing comma. An empty processorTypes leaves nothing to trim, so
            // Remove(-1, 1) throws ArgumentOutOfRangeException; callers must pass at least one
            // type.
            bilder.Remove(bilder.Length - 1, 1);

            StringBuilder bilderOldStatus = new StringBuilder();

            foreach (NewProcessStatus status in oldStatusLst)
                bilderOldStatus.Append(status.GetHashCode().ToString() + ",");

            // The same rule applies here: oldStatusLst must hold at least one status.
            bilderOldStatus.Remove(bilderOldStatus.Length - 1, 1);
            query = string.Format(query, this.dbProvider.DBParameterPrefix(), bilder, bilderOldStatus);

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            // Status and kind values are enum ints obtained through GetHashCode.
            parameters.Add("NEWSTATUS", newStatus.GetHashCode());
            parameters.Add("JOBID", jobId);
            parameters.Add("NUMROWS", numRowsToChange);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction,
                CommandType.Text, query, parameters, false);            
        }

        /// <summary>
        /// This function alters TBEvents rows CSTATUS when the parent TBLot is a TBLot Event.
        /// It is identified by the statusLot variable where you inform the type of the Event. 
        /// Also the jobId is passe as parameters for all the jobs as id. Every TBEvents that
        /// are from this jobId will be changed by this function.
        /// </summary>
        /// <param name="statusLot">The statusLot is the status of the lots whose events are going to be changed.</param>
        /// <param name="cstat">The cstat is the UPDATE field which receives the new value.</param>        
        public override void SetEventCstatByLotEventStatus(LotStatus statusLot, int cstat, int jobId, int numLotToChanges)
        {                                  
            // Lots are picked by their current status, the lowest LOTIDs first. This must run
            // before ChangeLotStatus moves those lots on, or they no longer match STATUSLOT.
            string query = @"update tbevent set cstat = {0}CSTAT , dhregevento = {0}DHREGEVENTO 
                                  where
	                                processdataid in 
	                                (
		                                select 
			                                p.processdataid AS PROCESSDATAID
		                                from 
				                                tbprocesslots pl with(nolock)
				                                inner join 
				                                tbprocess p with(nolock)
				                                on 
		                                           (pl.processid = p.processid) 
		                                    where 
				                                pl.LOTID in ( SELECT LOTID from
	                                                                (SELECT Q.*, row_number() over (order by LOTID) AS rnum 
	                                                                 FROM (select LOTID from TBLOTS with(nolock) where LOTSTATUS = {0}STATUSLOT and jobid = {0}JOBID) Q
	                                                                ) TBWITHROWNUM
                                                                WHERE rnum <= {0}NUMROWS)
	                                )";

            query = string.Format(query, this.dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("CSTAT", cstat);
            // The registration time comes from this machine's clock, not the database server's.
            parameters.Add("DHREGEVENTO", DateTime.Now);
            parameters.Add("STATUSLOT", statusLot.GetHashCode());
            parameters.Add("JOBID", jobId);
            parameters.Add("NUMROWS", numLotToChanges);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction,
                        CommandType.Text, query, parameters, false);

        }

        /// <summary>
        /// This function alters TBLogDocuments status when the parent TBLot is a TBLot Event.
        /// It is identified by the statusLot variable where you inform the type of the Event. 
        /// Also the jobId is passe as parameters for all the jobs as id. Every TBLogDocument that have
        /// as parent of entryDocuments an event and are from the jobId will be changed by this function.
        /// </summary>
        /// <param name="statusLot">The statusLot is parent one that they are going to alter the status.</param>
        /// <param name="documentStatus">The status ex: from pending to analysing.</param>
        public override void SetDocumentStatusByLotEventStatus(LotStatus statusLot, LogDocumentPendingStatusEnum documentStatus, int jobId, int numLotToChanges)
        {
            // The lot selection here matches SetEventCstatByLotEventStatus, so with equal
            // arguments and unchanged lots, both touch the same lots. The lot status must still be
            // unchanged when this runs.
            string query = @"  update tblogdocument set DOCUMENTSTATUS = {0}DOCUMENTSTATUS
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
				                                pl.LOTID in ( SELECT LOTID from
	                                                                (SELECT Q.*, row_number() over (order by LOTID) AS rnum 
	                                                                 FROM (select LOTID from TBLOTS where LOTSTATUS = {0}STATUSLOT and jobid = {0}JOBID) Q
	                                                                ) TBWITHROWNUM
                                                                WHERE rnum <= {0}NUMROWS)
	                                )	   ";

            query = string.Format(query, this.dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("DOCUMENTSTATUS", documentStatus.GetHashCode());
            parameters.Add("STATUSLOT", statusLot.GetHashCode());
            parameters.Add("JOBID", jobId);
            parameters.Add("NUMROWS", numLotToChanges);

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction,
                        CommandType.Text, query, parameters, false);

        }


        /// <summary>
        /// This function changes the status on the fields LOTSTATUS from 
        /// TBLOTS and TBLOT. As it's a numeric field we could change for however
        /// value we send for the new value. The variable is called NEWSTATUS.
        /// You have to tell what is the status you want to select and change it
        /// that is the variable OLDSTATUS ex (1, 2, 3 update to 4).
        /// So you always tell what is being the old status and the new one. 
        /// Obs: Eventhough some classes uses the enumerator LotStatus on this function 
        ///      other classes might use where they want to change for their needs.
        /// </summary>
        /// <param name="oldStatus">The oldStatus is your conditional from ex: oldStatus = 3. ex (3 update to 4)</param>
        /// <param name="newStatus">The newStatus is your new status to change for. ex (3 update to 4) = newStatus - 4</param>
        /// <param name="isEvent">The isEvent tells to the function if it's dealing with TBLOTS or TBLOT.</param>
        /// <param name="jobId">The jobId tells to the function which jobId it should change since it has to
        ///      update only the information inside this jobId.
        /// </param>
        public override void ChangeLotStatus(LotStatus oldStatus, LotStatus newStatus, int jobId, int numRowsToChange, bool isEvent)
        {
            // isEvent selects TBLOTS, the table InsertEventLot writes. Otherwise TBLOT is used.
            if (isEvent)
            {
                // Only the lowest NUMROWS LOTIDs currently in OLDSTATUS for the job are moved. For
                // example, 3 to 4 with NUMROWS 10 changes at most ten lots.
                string query = @"UPDATE TBLOTS SET LOTSTATUS = {0}NEWSTATUS WHERE LOTID IN(
                                SELECT LOTID from
	                                (SELECT Q.*, row_number() over (order by LOTID) AS rnum 
	                                 FROM (select LOTID from TBLOTS where LOTSTATUS = {0}OLDSTATUS and jobid = {0}JOBID ) Q
	                                ) TBWITHROWNUM
                                WHERE rnum <= {0}NUMROWS)";

                query = string.Format(query, this.dbProvider.DBParameterPrefix());

                DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
                parameters.Add("NEWSTATUS", newStatus.GetHashCode());
                parameters.Add("OLDSTATUS", oldStatus.GetHashCode());
                parameters.Add("JOBID", jobId);
                parameters.Add("NUMROWS", numRowsToChange);

                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction,
                            CommandType.Text, query, parameters, false);
            }
            else
            {
                string query = @"UPDATE TBLOT SET LOTSTATUS = {0}NEWSTATUS WHERE LOTID IN(
                                SELECT LOTID from
	                                (SELECT Q.*, row_number() over (order by LOTID) AS rnum 
	                                 FROM ( select LOTID from TBLOT where LOTSTATUS = {0}OLDSTATUS and jobid = {0}JOBID ) Q
	                                ) TBWITHROWNUM
                                WHERE rnum <= {0}NUMROWS)";

                query = string.Format(query, this.dbProvider.DBParameterPrefix());

                DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
                parameters.Add("NEWSTATUS", newStatus.GetHashCode());
                parameters.Add("OLDSTATUS", oldStatus.GetHashCode());
                parameters.Add("JOBID", jobId);
                parameters.Add("NUMROWS", numRowsToChange);

                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction,
                            CommandType.Text, query, parameters, false);

            }                   
                
        }

        /// <summary>
        /// Builds the SQL text only; the caller runs it. Values are written into the text, so it
        /// takes no parameters.
        /// </summary>
        public override string MountTbProcessSelectForB2B(DatabaseManagementFilterVO filter, LogDocumentStatusEnum status)
        {
            /* Create Where */
            string sIdValues = string.Join(",", filter.SimpleJobs.Count > 0 ? filter.SimpleJobs.Select(x => x.Id) : filter.JobIds);
            StringBuilder sbQuery = new StringBuilder();
            // Processes without a return XML, and those still in processing or not processed, are
            // left out.
            sbQuery.AppendFormat(@"SELECT TP.PROCESSID FROM TBPROCESS TP, TBPROCESSDATA TPD, TBLOGDOCUMENT TL WHERE TP.PROCESSDATAID = TPD.PROCESSDATAID AND TP.LOGDOCID = TL.LOGDOCID AND 
                              TP.JOBID IN ({0}) AND TPD.RETXML not like '' and TPD.RETXML is not null AND TP.PROCESSSTATUS NOT IN ({1}, {2}) ",
                              sIdValues,
                              (int)NewProcessStatus.InProcessing,
                              (int)NewProcessStatus.NotProcessed);

            // Authorized documents select the B2B kinds; any other status selects the B2B event
            // kinds.
            sbQuery.AppendFormat(" AND TP.KIND IN ({0}) ",
                                status == LogDocumentStatusEnum.Authorized ? string.Join(",", (int)ProcessorEnum.B2B,(int)ProcessorEnum.B2BDirectory) : string.Join(",", (int)ProcessorEnum.B2BEvent, (int)ProcessorEnum.B2BEventDirectory));

            if (!string.IsNullOrEmpty(filter.NrDocumentRange))
            {
                // Numbers range
                sbQuery.Append("AND (");
                // Each range is ORed inside one parenthesised group, and the series filter is
                // appended only when a range is given.
                List<RangeFilterItem> ranges = RangeFilterItem.CreateItemsFromString(filter.NrDocumentRange);
                int i = 0;
                foreach (var range in ranges)
                {
                    if (i > 0)
                        sbQuery.Append(" OR ");

                    // A value above InitField.iNumberOpt is treated as a single document number.
                    // Otherwise the item is taken as an inclusive min to max range.
                    if (range.ValueNumeric > InitField.iNumberOpt)
                    {
                        sbQuery.Append("TL.DOCUMENTNUMBER = ").Append(range.ValueNumeric);
                    }
                    else
                    {
                        sbQuery.Append("(TL.DOCUMENTNUMBER >= ").Append(range.MinValueNumeric);
                        sbQuery.Append(" AND TL.DOCUMENTNUMBER <= ").Append(range.MaxValueNumeric);
                        sbQuery.Append(")");
                    }

                    i++;
                }
                sbQuery.Append(") AND TL.SERIE = ").Append(filter.Serie);
            }

            if (!string.IsNullOrEmpty(filter.DocumentKey))
            {
                // The document key filter is built for the TL alias, the TBLOGDOCUMENT join above.
                sbQuery.Append(GetFilterByDocumentKey(filter.DocumentKey, "TL"));
            }

            return sbQuery.ToString();
        }
    }
}

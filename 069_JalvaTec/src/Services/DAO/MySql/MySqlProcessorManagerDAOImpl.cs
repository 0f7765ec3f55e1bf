using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Process;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the ProcessorManager DAO: the shared SQL of AbstractProcessorManagerDAOImpl runs as it
    /// stands, but for the lot and status moves the base leaves empty, which the SQL Server, Oracle and Informix DAOs
    /// write for their engines: here the lowest ids first, at most the given number, through a LIMIT in a derived table
    /// (MariaDB reads the table an UPDATE changes only through one).
    /// </summary>
    public class MySqlProcessorManagerDAOImpl : AbstractProcessorManagerDAOImpl
    {
        /// <summary>
        /// Moves at most numRowsToChange of the job's lots (TBLOTS for event lots, else TBLOT) from the old status to the new.
        /// </summary>
        public override void ChangeLotStatus(LotStatus oldStatus, LotStatus newStatus, int jobId, int numRowsToChange, bool isEvent)
        {
            string table = isEvent ? "TBLOTS" : "TBLOT";
            string query = string.Format(@"UPDATE {1} SET LOTSTATUS = {0}NEWSTATUS WHERE LOTID IN (SELECT LOTID FROM
                (SELECT LOTID FROM {1} WHERE LOTSTATUS = {0}OLDSTATUS AND JOBID = {0}JOBID ORDER BY LOTID LIMIT {0}NUMROWS) T)", dbProvider.DBParameterPrefix(), table);

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("NEWSTATUS", newStatus.GetHashCode());
            parameters.Add("OLDSTATUS", oldStatus.GetHashCode());
            parameters.Add("JOBID", jobId);
            parameters.Add("NUMROWS", numRowsToChange);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, parameters, false);
        }

        /// <summary>
        /// Moves at most numRowsToChange of the job's processes of the kinds and old statuses to the new status.
        /// </summary>
        public override void ChangeProcessStatusByProcessorType(List<NewProcessStatus> oldStatusLst, NewProcessStatus newStatus, int jobId, List<ProcessorEnum> processorTypes, int numRowsToChange)
        {
            string prefix = dbProvider.DBParameterPrefix();
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("NEWSTATUS", newStatus.GetHashCode());
            parameters.Add("JOBID", jobId);
            parameters.Add("NUMROWS", numRowsToChange);
            for (int i = 0; i < oldStatusLst.Count; i++)
                parameters.Add("OLDSTATUS" + i, oldStatusLst[i].GetHashCode());
            for (int i = 0; i < processorTypes.Count; i++)
                parameters.Add("KIND" + i, processorTypes[i].GetHashCode());

            string query = string.Format(@"UPDATE TBPROCESS SET PROCESSSTATUS = {0}NEWSTATUS WHERE PROCESSID IN (SELECT PROCESSID FROM
                (SELECT PROCESSID FROM TBPROCESS WHERE PROCESSSTATUS IN ({1}) AND JOBID = {0}JOBID AND KIND IN ({2}) ORDER BY PROCESSID LIMIT {0}NUMROWS) T)",
                prefix,
                string.Join(",", oldStatusLst.Select((s, i) => prefix + "OLDSTATUS" + i)),
                string.Join(",", processorTypes.Select((k, i) => prefix + "KIND" + i)));
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, parameters, false);
        }

        /// <summary>
        /// Sets the document status of the documents in the job's first numLotToChanges event lots of the status.
        /// </summary>
        public override void SetDocumentStatusByLotEventStatus(LotStatus statusLot, LogDocumentPendingStatusEnum documentStatus, int jobId, int numLotToChanges)
        {
            string query = string.Format(@"UPDATE TBLOGDOCUMENT SET DOCUMENTSTATUS = {0}DOCUMENTSTATUS WHERE LOGDOCID IN (SELECT P.LOGDOCID FROM TBPROCESSLOTS PL
                INNER JOIN TBPROCESS P ON PL.PROCESSID = P.PROCESSID
                WHERE PL.LOTID IN (SELECT LOTID FROM (SELECT LOTID FROM TBLOTS WHERE LOTSTATUS = {0}STATUSLOT AND JOBID = {0}JOBID ORDER BY LOTID LIMIT {0}NUMROWS) T))",
                dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("DOCUMENTSTATUS", documentStatus.GetHashCode());
            parameters.Add("STATUSLOT", statusLot.GetHashCode());
            parameters.Add("JOBID", jobId);
            parameters.Add("NUMROWS", numLotToChanges);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, parameters, false);
        }

        /// <summary>
        /// Sets cStat and registration time (this machine's clock) of the events in the job's first numLotToChanges
        /// event lots of the status.
        /// </summary>
        public override void SetEventCstatByLotEventStatus(LotStatus statusLot, int cstat, int jobId, int numLotToChanges)
        {
            string query = string.Format(@"UPDATE TBEVENT SET CSTAT = {0}CSTAT, DHREGEVENTO = {0}DHREGEVENTO WHERE PROCESSDATAID IN (SELECT P.PROCESSDATAID FROM TBPROCESSLOTS PL
                INNER JOIN TBPROCESS P ON PL.PROCESSID = P.PROCESSID
                WHERE PL.LOTID IN (SELECT LOTID FROM (SELECT LOTID FROM TBLOTS WHERE LOTSTATUS = {0}STATUSLOT AND JOBID = {0}JOBID ORDER BY LOTID LIMIT {0}NUMROWS) T))",
                dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("CSTAT", cstat);
            parameters.Add("DHREGEVENTO", DateTime.Now);
            parameters.Add("STATUSLOT", statusLot.GetHashCode());
            parameters.Add("JOBID", jobId);
            parameters.Add("NUMROWS", numLotToChanges);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, parameters, false);
        }
    }
}

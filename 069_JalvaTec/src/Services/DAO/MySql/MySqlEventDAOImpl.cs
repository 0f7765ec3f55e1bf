using System;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.Processor.Core;
using System.Data;
using System.Collections.Generic;
using JalvaTec.Util;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the Event DAO: the shared SQL of AbstractEventDAOImpl, with the event
    /// ids drawn from the TBEVENT_SEQ sequence and the lot ids given by TBLOTS' AUTO_INCREMENT (the
    /// column the CTe engine's NHibernate map also leaves to the database).
    /// </summary>
    public class MySqlEventDAOImpl : AbstractEventDAOImpl
    {
        public override long GetNewEventID()
        {
            return GetLong(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, "SELECT NEXTVAL(TBEVENT_SEQ)"));
        }

        /// <summary>
        /// Creates one TBLOTS row, its id read back with LAST_INSERT_ID(), then one TBPROCESSLOTS link per
        /// ready processor (the SQL Server form with MariaDB's identity read).
        /// </summary>
        public override void InsertEventLot(EventProcessorsGroup lotGroup)
        {
            string query = string.Format("INSERT INTO TBLOTS (JOBID, CREATEDATE, LOTSTATUS) VALUES ({0}JOBID, {0}CREATEDATE, {0}LOTSTATUS)", dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("JOBID", lotGroup.Job.id);
            parameters.Add("CREATEDATE", DateTime.Now);
            parameters.Add("LOTSTATUS", LotStatus.Created.GetHashCode());
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, parameters, false);
            long lotId = GetLong(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, "SELECT LAST_INSERT_ID()"));

            query = string.Format("INSERT INTO TBPROCESSLOTS (PROCESSID, LOTID) VALUES ({0}PROCESSID, {0}LOTID)", dbProvider.DBParameterPrefix());
            foreach (IProcessor processor in lotGroup.ReadyProcessors)
            {
                parameters.Clear();
                parameters.Add("PROCESSID", processor.ProcessorData.ProcessID);
                parameters.Add("LOTID", lotId);
                DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, parameters, false);
            }

            lotGroup.LotId = lotId;
        }

        /// <summary>
        /// The return XML of the document's newest authorised manifestation event (types 2 to 5, cStat 135/136),
        /// empty when none (the shared query with LIMIT 1 where it uses TOP(1)).
        /// </summary>
        public override string GetLastRetEvent(long logDocId)
        {
            string query = string.Format(@"SELECT RETXML FROM TBPROCESSDATA WHERE PROCESSDATAID = (SELECT PROCESSDATAID FROM TBEVENT
                WHERE LOGDOCID = {0}LOGDOCID AND TPEVENTO IN (2,3,4,5) AND (CSTAT IN (135, 136)) ORDER BY EVENTID DESC LIMIT 1)", dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("LOGDOCID", logDocId);
            DataSet dsEvent = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);

            string retXml = string.Empty;
            foreach (DataRow dr in dsEvent.Tables[0].Rows)
                retXml = Compression.DeCompress(dr["RETXML"].ToString());
            return retXml;
        }

        /// <summary>
        /// Whether the newest status of the process (or none) is one of the kinds the shared form lists (LIMIT 1
        /// where it uses TOP(1)).
        /// </summary>
        public override bool HasPendingOrReceivedEvent(long processId)
        {
            string query = string.Format("SELECT KIND FROM TBLOGDOCUMENTSTATUS WHERE PROCESSID = ({0}PROCESSID) ORDER BY LOGDOCSTATUSID DESC LIMIT 1", dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("PROCESSID", processId);
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, parameters);

            double status = 0;
            foreach (DataRow dr in ds.Tables[0].Rows)
                status = Convert.ToInt64(dr["KIND"]);
            return new List<double>() { 0, 2, 28, 72, 75, 86, 95 }.Contains(status);
        }
    }
}

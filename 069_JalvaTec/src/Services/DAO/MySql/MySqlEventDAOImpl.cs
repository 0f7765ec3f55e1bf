using System;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.Processor.Core;
using System.Data;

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
    }
}

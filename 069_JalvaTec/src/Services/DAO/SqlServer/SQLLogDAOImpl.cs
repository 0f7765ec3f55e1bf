/*
 * Stores and queries lot records in the TBLOT table through the shared connection and transaction
 * inherited from AbstractLogDAOImpl. AddLot flattens the lot's process IDs into one text value,
 * inserts the row and writes the new identity back onto the lot. GetLot builds its WHERE clause
 * only from the lot fields that differ from their "not set" values.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using JalvaTec.Core.DAL;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Services;

namespace JalvaTec.Services.DAO.SqlServer
{
    public class SQLLogDAOImpl : AbstractLogDAOImpl
    {
        public override long AddLot(LotVO objLot)
        {
            // Builds a parenthesised, comma-separated list, e.g. IDs 5 and 7 give "(5,7,)", and
            // the Replace turns that into "(5,7)"; an empty list gives "()".
            string processIDList = "(";
            objLot.ListProcessID.ForEach(delegate(long ID)
                {
                    processIDList += ID.ToString() + ',';
                });
            processIDList += ')';
            processIDList = processIDList.Replace(",)", ")");

            // The trailing SELECT of SCOPE_IDENTITY runs in the same batch, so the scalar result
            // is the identity of the row just inserted; {0} is filled with the provider's
            // parameter prefix below.
            string cmdText = "INSERT INTO TBLOT (JOBID, RECEPTION, LOTSTATUS, CONNECTIONID, PROCESSIDLIST, LOTDATE) VALUES ({0}JOBID, {0}RECEPTION, {0}LOTSTATUS, {0}CONNECTIONID, {0}PROCESSIDLIST, {0}LOTDATE) SELECT CONVERT(bigint,SCOPE_IDENTITY())";
            cmdText = String.Format(cmdText, base.dbProvider.DBParameterPrefix());

            DataBaseParameters dbParameters = new DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            dbParameters.Add("JOBID", objLot.JobID);
            dbParameters.Add("RECEPTION", objLot.Reception);
            // The status enum is stored through its GetHashCode value, the same form GetLot uses
            // to filter on it.
            dbParameters.Add("LOTSTATUS", objLot.Status.GetHashCode());
            dbParameters.Add("CONNECTIONID", objLot.Connectionid);
            dbParameters.Add("PROCESSIDLIST", processIDList);
            dbParameters.Add("LOTDATE", DateTime.Now);

            // The new LOTID is written back onto the caller's lot as well as returned.
            objLot.Lotid = GetLong(DataBaseHelper.ExecuteScalar(base.dbConnection, base.dbTransaction, CommandType.Text, cmdText, dbParameters));
            return objLot.Lotid;
        }

        public override DataTable GetLot(LotVO objLot)
        {
            string sql = "SELECT LOTID, RECEPTION, CONNECTIONID, LOTSTATUS, JOBID, PROCESSIDLIST, LOTDATE FROM TBLOT WITH (NOLOCK) ";
            string dbParameterPrefix = dbProvider.DBParameterPrefix();
            DataBaseParameters dbParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            string Where = String.Empty;

            // Each filter is added only when its field differs from its "not set" value:
            // InitField.iNumberOpt for the ids, LotStatus.All for the status, 0 for the job.
            if (objLot.Lotid != JalvaTec.eForms.VO.Util.InitField.iNumberOpt)
            {
                IDataParameter param = dbProvider.CreateParameter("LOTID", objLot.Lotid, ParameterDirection.Input, DbType.Int64);
                dbParameters.Add(param);
                Where += "AND LOTID = " + dbParameterPrefix + "LOTID ";
            }

            if (objLot.Status != LotStatus.All)
            {
                IDataParameter param = dbProvider.CreateParameter("LOTSTATUS", objLot.Status.GetHashCode(), ParameterDirection.Input, DbType.Int32);
                dbParameters.Add(param);
                Where += "AND LOTSTATUS = " + dbParameterPrefix + "LOTSTATUS ";
            }

            if (objLot.Connectionid != JalvaTec.eForms.VO.Util.InitField.iNumberOpt)
            {
                IDataParameter param = dbProvider.CreateParameter("CONNECTIONID", objLot.Connectionid, ParameterDirection.Input, DbType.Int32);
                dbParameters.Add(param);
                Where += "AND CONNECTIONID = " + dbParameterPrefix + "CONNECTIONID ";
            }

            if (objLot.JobID != 0)
            {
                IDataParameter param = dbProvider.CreateParameter("JOBID", objLot.JobID, ParameterDirection.Input, DbType.Int32);
                dbParameters.Add(param);
                Where += "AND JOBID = " + dbParameterPrefix + "JOBID ";
            }

            // Every clause starts with "AND ", so Substring(4) strips the first one; e.g. LOTID
            // and JOBID set gives "WHERE LOTID = <prefix>LOTID AND JOBID = <prefix>JOBID". With no
            // filters, all rows are returned.
            sql += (Where.Length > 0 ? " WHERE " + Where.Substring(4) : "");
            sql += " ORDER BY LOTID ASC";

            // Only the first table of the result set is returned.
            return DataBaseHelper.ExecuteDataSet(base.dbConnection, base.dbTransaction, CommandType.Text, sql, dbParameters).Tables[0];
        }
    }
}

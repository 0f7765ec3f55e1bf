/*
 * Connection data access for SQL Server: it inserts a connection row and returns its generated
 * key, drops an auxiliary table by name, and collects the status kinds of each log document linked
 * to a master id through a child table. Every statement runs on the dbConnection and dbTransaction
 * fields inherited from AbstractConnectionDAOImpl, so each joins whatever transaction the caller
 * opened there.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.DAO.Core;
using System.Collections.Generic;
using System.Data;

namespace JalvaTec.Services.DAO.SqlServer
{
    class SQLConnectionDAOImpl : AbstractConnectionDAOImpl
    {
        public override int AddConnection(ConnectionVO objConnection)
        {
            // The INSERT and SELECT run as one batch, so ExecuteScalar returns SCOPE_IDENTITY, the
            // identity created by this insert; Convert.ToInt32 then throws OverflowException for
            // an identity above int.MaxValue.
            string query = string.Format("INSERT INTO TBCONNECTION (NAME) VALUES ({0}NAME) " +
                "SELECT CONVERT(bigint,SCOPE_IDENTITY())", dbProvider.DBParameterPrefix());
            DataBaseParameters prms = new DataBaseParameters(DatabaseContext.Instance.Provider);
            prms.Add("NAME", objConnection.name);
            int intConnectionID = System.Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, query, prms));

            return intConnectionID;
        }

        public override void RemoveObjectsAuxiliary(string name, string type)
        {
            // The type argument is not used; the name goes straight into the DROP statement, so it
            // must be a table name as SQL Server expects it.
            string query = string.Format("DROP TABLE {0}", name);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query);
        }

        public override Dictionary<long, List<LogDocumentStatusEnum>> GetMasterTableItemStatus(long itemId, WayConnectionVO wayConnection)
        {
            var prms = new DataBaseParameters();
            string dbPrefix = this.dbProvider.DBParameterPrefix();

            Dictionary<long, List<LogDocumentStatusEnum>> outputWayStatus = new Dictionary<long, List<LogDocumentStatusEnum>>();


            prms.Add(dbProvider.CreateParameter("MASTERID", itemId, ParameterDirection.Input, DbType.Int64));

            // DISTINCT keeps each (LOGDOCID, KIND) pair once, and the nolock hint reads without
            // shared locks, so uncommitted status rows can appear; the child table name is spliced
            // in while MASTERID is bound as a parameter.
            var sql = "select distinct LOGDOCID, KIND from TBLOGDOCUMENTSTATUS with (nolock) " +
                "where LOGDOCID in (select LOGDOCID from " + wayConnection.ChildTableName + " where MASTERID = " + dbPrefix + "MASTERID)";

            var data = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, prms);

            foreach (DataRow row in data.Tables[0].Rows)
            {
                long logDocumentId = System.Convert.ToInt64(row["LOGDOCID"]);
                // KIND is read as Int64 and narrowed to int before the enum cast, which accepts
                // values the enum does not define.
                LogDocumentStatusEnum status = (LogDocumentStatusEnum)(int)System.Convert.ToInt64(row["KIND"]);

                // Groups rows per document: rows (5,1), (5,2), (7,1) give {5: [1, 2], 7: [1]}; no
                // rows give an empty dictionary.
                if (outputWayStatus.ContainsKey(logDocumentId))
                {
                    outputWayStatus[logDocumentId].Add(status);
                    continue;
                }
                
                List<LogDocumentStatusEnum> statusList = new List<LogDocumentStatusEnum>();
                statusList.Add(status);
                outputWayStatus.Add(logDocumentId, statusList);
            }

            return outputWayStatus;
        }
    }
}

/*
 * Runs Informix event queries on the base class's dbConnection and dbTransaction. They draw the
 * next IDs from the TBEVENT_SEQ and TBLOTS_SEQ sequences and return the decompressed return XML of
 * a log document's latest matching event. They also test whether a process's newest status kind is
 * in a fixed list, and compare the server version text against a threshold.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.License.Util;
using System;
using System.Collections.Generic;
using System.Data;

namespace JalvaTec.eForms.Services.DAO.Informix
{
    public class IfxEventDAOImpl : AbstractEventDAOImpl
    {
        public override long GetNewEventID()
        {
            // FIRST 1 over SYSSEQUENCES makes the query return a single row, so NEXTVAL is
            // evaluated once per call.
            return GetLong(JalvaTec.Core.DAL.DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, "SELECT FIRST 1 TBEVENT_SEQ.NEXTVAL FROM SYSSEQUENCES"));
        }

        public override long GetNewEventLotID()
        {
            return GetLong(JalvaTec.Core.DAL.DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, "SELECT FIRST 1 TBLOTS_SEQ.NEXTVAL FROM SYSSEQUENCES"));
        }

        public override string GetLastRetEvent(long logDocId)
        {
            // The inner query takes the PROCESSDATAID of the log document's highest EVENTID whose
            // TPEVENTO and CSTAT fall in the listed codes. The outer query then reads RETXML for
            // that one process data row.
            string sql = @"SELECT RETXML FROM TBPROCESSDATA 
                           WHERE PROCESSDATAID = (SELECT * FROM (SELECT FIRST 1 PROCESSDATAID FROM TBEVENT
                           WHERE LOGDOCID = {0}LOGDOCID AND
                                 TPEVENTO IN (2,3,4,5) AND
                                 CSTAT IN (135, 136) ORDER BY EVENTID DESC))";

            sql = String.Format(sql, dbProvider.DBParameterPrefix());
            DataBaseParameters Parameters = new DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            Parameters.Add("LOGDOCID", logDocId);
            DataSet ds = JalvaTec.Core.DAL.DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql.ToString(), Parameters);

            string returnXML = String.Empty;
            // RETXML is decompressed with Compression.DeCompress. An empty result set leaves the
            // method returning String.Empty.
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                returnXML = JalvaTec.License.Util.Compression.DeCompress(row["RETXML"].ToString());
            }
            return returnXML;
        }

        public override bool HasPendingOrReceivedEvent(long processId)
        {
            string sql = "SELECT FIRST 1 KIND FROM TBLOGDOCUMENTSTATUS WHERE PROCESSID = ({0}PROCESSID) ORDER BY LOGDOCSTATUSID DESC";

            sql = String.Format(sql, dbProvider.DBParameterPrefix());
            DataBaseParameters Parameters = new DataBaseParameters(JalvaTec.Core.DAL.DatabaseContext.Instance.Provider);
            Parameters.Add("PROCESSID", processId);
            DataSet ds = JalvaTec.Core.DAL.DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql.ToString(), Parameters);

            double kind = 0;
            // KIND is compared as a double against this list. With no status row, kind stays 0,
            // which is in the list, so the method then returns true.
            List<double> eventsStatus = new List<double> { 0,2,28,72,75,86,95 };

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                kind = Convert.ToInt64(row["KIND"]);
            }

            if (eventsStatus.Contains(kind))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Drops the dots from the version text and compares its major digits plus two minor digits
        /// as a number. For example, an owner of 9.60 gives 960 and returns true, 9.40 gives 940 and
        /// returns false, and 12.10 gives 1210 and returns true.
        /// </summary>
        public override bool AllowDisplayTabUnauthorizedEvents()
        {
            string sql = "SELECT owner FROM systables WHERE TABNAME = ' VERSION'";

            DataSet ds = JalvaTec.Core.DAL.DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                string owner = Convert.ToString(ds.Tables[0].Rows[0]["owner"]);
                string version = owner.Replace(".", string.Empty);
                // The number of characters taken is the digits before the first dot plus two, with
                // a minimum of three, so trailing text is dropped. For example, owner 9.52.FC1
                // becomes 952FC1, and its first three characters give exactly the 952 threshold.
                double number = Convert.ToDouble(version.Substring(0, Math.Max(3, owner.IndexOf('.') + 2)));
                if (number >= 952) return true;
            }
            return false;
        }
    }
}

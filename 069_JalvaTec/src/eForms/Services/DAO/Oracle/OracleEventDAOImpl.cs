/*
 * Provides Oracle event queries: new IDs from the TBEVENT_SEQ and TBLOTS_SEQ sequences, the stored
 * return XML of the newest matching event for a log document, and a check of a process's latest
 * log status. Each statement runs on the inherited dbConnection and dbTransaction.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.DAO.Core;
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using JalvaTec.License.Util;
using JalvaTec.eForms.VO;

namespace JalvaTec.eForms.Services.DAO.Oracle
{
    public class OracleEventDAOImpl : AbstractEventDAOImpl
    {

        /// <summary>
        /// Each call consumes one sequence value, and a value is not handed back if the caller
        /// rolls back, so IDs are unique but can leave gaps.
        /// </summary>
        public override long GetNewEventID()
        {
            var query = "SELECT TBEVENT_SEQ.NEXTVAL FROM DUAL";
            return this.GetLong(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, System.Data.CommandType.Text, query));
        }

        public override long GetNewEventLotID()
        {
            var query = "SELECT TBLOTS_SEQ.NEXTVAL FROM DUAL";
            return this.GetLong(DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, System.Data.CommandType.Text, query));
        }

        /// <summary>
        /// Among TBEVENT rows for the log document with TPEVENTO 2 to 5 and CSTAT 135 or 136,
        /// ROW_NUMBER keeps the one with the highest PROCESSDATAID; that row's RETXML is
        /// decompressed and returned.
        /// </summary>
        public override string GetLastRetEvent(long logDocId)
        {
            var strSQL = @"SELECT RETXML FROM TBPROCESSDATA 
                           WHERE PROCESSDATAID = (SELECT PROCESSDATAID
                            FROM (
                                SELECT PROCESSDATAID, EVENTID, ROW_NUMBER() OVER (PARTITION BY LOGDOCID ORDER BY PROCESSDATAID DESC) AS RN
                                FROM TBEVENT
                                WHERE LOGDOCID = {0}LOGDOCID AND
                                TPEVENTO IN (2,3,4,5) AND
                                CSTAT IN (135, 136)
                            )
                            WHERE RN = 1)";
            strSQL = string.Format(strSQL, dbProvider.DBParameterPrefix());
            DataBaseParameters dataBaseParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            dataBaseParameters.Add("LOGDOCID", logDocId);
            DataSet ds = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, strSQL.ToString(), dataBaseParameters);
            // With no matching event, the result stays an empty string.
            string EVENT_XML = string.Empty;

            // If several rows come back, the last row read wins.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                EVENT_XML = Compression.DeCompress(dr["RETXML"].ToString());
            }
            return EVENT_XML;
        }

        /// <summary>
        /// Reads KIND from the status row with the highest LOGDOCSTATUSID for the process and
        /// returns true only when it is one of the seven statuses listed.
        /// </summary>
        public override bool HasPendingOrReceivedEvent(long processId)
        {
            var strSQL = @"SELECT KIND FROM (SELECT KIND FROM TBLOGDOCUMENTSTATUS WHERE PROCESSID = ({0}PROCESSID) " +
                         @" ORDER BY LOGDOCSTATUSID DESC) WHERE ROWNUM = 1";
            strSQL = string.Format(strSQL, dbProvider.DBParameterPrefix());

            DataBaseParameters dataBaseParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            dataBaseParameters.Add("PROCESSID", processId);

            DataSet ds = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, strSQL.ToString(), dataBaseParameters);
            // Stays 0 when the process has no status rows.
            double kind = 0;
            // The statuses and the KIND that is read are compared as doubles; whole numbers in
            // range convert exactly, so Contains matches the integer codes.
            List<double> verifyKinds = new List<double> { (double)JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.Authorized, (double)JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.Rejected,
                (double)JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.DPECRejected, (double)JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.Rejected999, (double)JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.RejectedEvent,
                (double)JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.RejectedByADe, (double)JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.EPECRejected};

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                kind = Convert.ToInt64(dr["KIND"]);
            }
            if (verifyKinds.Contains(kind))
            {
                return true;
            }

            return false;
        }
    }
}

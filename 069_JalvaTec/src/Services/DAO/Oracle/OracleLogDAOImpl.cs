/*
 * Hands out new lot numbers for the log code from the Oracle sequence TBLOT_SEQ.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Services.DAO.Core;
using System.Data;

namespace JalvaTec.Services.DAO.Oracle
{
   public class OracleLogDAOImpl : AbstractLogDAOImpl
    {
        /// <summary>
        /// Each call uses up one sequence value.
        /// </summary>
        public override long GetNewLotID()
        {
            string sSQL = "SELECT TBLOT_SEQ.NEXTVAL FROM DUAL";

            return GetLong(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, sSQL));
        }
    }
}

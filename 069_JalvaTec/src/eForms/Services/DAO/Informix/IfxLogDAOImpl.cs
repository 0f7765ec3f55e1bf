/*
 * Returns a new lot ID by reading TBLOT_SEQ.NEXTVAL once, with FIRST 1 on SYSSEQUENCES serving as
 * a one-row source, then converting the scalar through GetLong.
 */
using System.Data;
using System.Data.OleDb;
using JalvaTec.Core.DAL;
using JalvaTec.Services.DAO.Core;

namespace JalvaTec.eForms.Services.DAO.Informix
{
    public class IfxLogDAOImpl : AbstractLogDAOImpl
    {
        public override long GetNewLotID()
        {
            return GetLong(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction,
                                                        CommandType.Text, "SELECT FIRST 1 TBLOT_SEQ.NEXTVAL FROM SYSSEQUENCES"));
        }

        
    }
}

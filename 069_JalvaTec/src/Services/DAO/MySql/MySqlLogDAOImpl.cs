using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the Log DAO: the shared SQL of AbstractLogDAOImpl, with the lot ids drawn
    /// from the TBLOT_SEQ sequence where the base class reads a Firebird generator.
    /// </summary>
    public class MySqlLogDAOImpl : AbstractLogDAOImpl
    {
        public override long GetNewLotID()
        {
            return GetLong(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, "SELECT NEXTVAL(TBLOT_SEQ)"));
        }
    }
}

using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.DAO.Core;
using System.Data;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the Event DAO: the shared SQL of AbstractEventDAOImpl, with the event
    /// and lot ids drawn from the TBEVENT_SEQ and TBLOTS_SEQ sequences.
    /// </summary>
    public class MySqlEventDAOImpl : AbstractEventDAOImpl
    {
        public override long GetNewEventID()
        {
            return GetLong(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, "SELECT NEXTVAL(TBEVENT_SEQ)"));
        }

        public override long GetNewEventLotID()
        {
            return GetLong(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, "SELECT NEXTVAL(TBLOTS_SEQ)"));
        }
    }
}

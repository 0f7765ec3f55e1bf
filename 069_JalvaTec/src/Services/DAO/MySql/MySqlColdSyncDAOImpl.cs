using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the ColdSync DAO: the shared SQL of AbstractColdSyncDAOImpl runs as it stands.
    /// </summary>
    public class MySqlColdSyncDAOImpl : AbstractColdSyncDAOImpl
    {
    }
}

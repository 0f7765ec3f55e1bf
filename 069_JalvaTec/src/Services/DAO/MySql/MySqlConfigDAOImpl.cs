using JalvaTec.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the Config DAO: the shared SQL of AbstractConfigDAOImpl runs as it stands.
    /// </summary>
    public class MySqlConfigDAOImpl : AbstractConfigDAOImpl
    {
    }
}

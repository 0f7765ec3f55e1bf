using JalvaTec.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the Connection DAO: the shared SQL of AbstractConnectionDAOImpl runs as it stands.
    /// </summary>
    public class MySqlConnectionDAOImpl : AbstractConnectionDAOImpl
    {
    }
}

using JalvaTec.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the Email DAO: the shared SQL of AbstractEmailDAOImpl runs as it stands.
    /// </summary>
    public class MySqlEmailDAOImpl : AbstractEmailDAOImpl
    {
    }
}

using JalvaTec.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the Log DAO: the shared SQL of AbstractLogDAOImpl runs as it stands.
    /// </summary>
    public class MySqlLogDAOImpl : AbstractLogDAOImpl
    {
    }
}

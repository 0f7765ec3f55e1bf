using JalvaTec.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the WayProcess DAO: the shared SQL of AbstractWayProcessDAOImpl runs as it stands.
    /// </summary>
    public class MySqlWayProcessDAOImpl : AbstractWayProcessDAOImpl
    {
    }
}

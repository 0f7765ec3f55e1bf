using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the Selderix DAO: the shared SQL of AbstractSelderixDAOImpl runs as it stands.
    /// </summary>
    public class MySqlSelderixDAOImpl : AbstractSelderixDAOImpl
    {
    }
}

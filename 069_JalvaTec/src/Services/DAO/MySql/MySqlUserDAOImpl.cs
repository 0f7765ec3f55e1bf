using JalvaTec.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the User DAO: the shared SQL of AbstractUserDAOImpl runs as it stands.
    /// </summary>
    public class MySqlUserDAOImpl : AbstractUserDAOImpl
    {
    }
}

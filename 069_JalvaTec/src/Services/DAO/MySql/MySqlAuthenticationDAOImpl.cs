using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the Authentication DAO: the shared SQL of AbstractAuthenticationDAOImpl runs as it stands.
    /// </summary>
    public class MySqlAuthenticationDAOImpl : AbstractAuthenticationDAOImpl
    {
    }
}

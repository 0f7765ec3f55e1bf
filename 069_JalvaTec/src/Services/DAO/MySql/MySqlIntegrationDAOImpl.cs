using JalvaTec.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the Integration DAO: the shared SQL of AbstractIntegrationDAOImpl runs as it stands.
    /// </summary>
    public class MySqlIntegrationDAOImpl : AbstractIntegrationDAOImpl
    {
    }
}

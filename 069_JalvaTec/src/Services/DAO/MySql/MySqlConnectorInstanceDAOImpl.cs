using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the ConnectorInstance DAO: the shared SQL of AbstractConnectorInstanceDAOImpl runs as it stands.
    /// </summary>
    public class MySqlConnectorInstanceDAOImpl : AbstractConnectorInstanceDAOImpl
    {
    }
}

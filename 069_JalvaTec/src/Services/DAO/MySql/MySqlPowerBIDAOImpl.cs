using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the PowerBI DAO: the shared SQL of AbstractPowerBIDAOImpl runs as it stands.
    /// </summary>
    public class MySqlPowerBIDAOImpl : AbstractPowerBIDAOImpl
    {
    }
}

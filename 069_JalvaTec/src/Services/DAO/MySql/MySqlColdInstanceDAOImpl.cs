using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the ColdInstance DAO: the shared SQL of AbstractColdInstanceDAOImpl runs as it stands.
    /// </summary>
    public class MySqlColdInstanceDAOImpl : AbstractColdInstanceDAOImpl
    {
    }
}

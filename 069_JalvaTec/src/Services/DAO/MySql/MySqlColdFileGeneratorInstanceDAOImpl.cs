using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the ColdFileGeneratorInstance DAO: the shared SQL of AbstractColdFileGeneratorInstanceDAOImpl runs as it stands.
    /// </summary>
    public class MySqlColdFileGeneratorInstanceDAOImpl : AbstractColdFileGeneratorInstanceDAOImpl
    {
    }
}

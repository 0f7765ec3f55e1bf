using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the ProcessorManager DAO: the shared SQL of AbstractProcessorManagerDAOImpl runs as it stands.
    /// </summary>
    public class MySqlProcessorManagerDAOImpl : AbstractProcessorManagerDAOImpl
    {
    }
}

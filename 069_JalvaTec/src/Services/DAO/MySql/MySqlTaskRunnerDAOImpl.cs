using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the TaskRunner DAO: the shared SQL of AbstractTaskRunnerDAOImpl runs as it stands.
    /// </summary>
    public class MySqlTaskRunnerDAOImpl : AbstractTaskRunnerDAOImpl
    {
    }
}

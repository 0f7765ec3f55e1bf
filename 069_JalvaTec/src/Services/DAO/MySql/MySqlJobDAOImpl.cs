using JalvaTec.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the Job DAO: the shared SQL of AbstractJobDAOImpl runs as it stands.
    /// </summary>
    public class MySqlJobDAOImpl : AbstractJobDAOImpl
    {
    }
}

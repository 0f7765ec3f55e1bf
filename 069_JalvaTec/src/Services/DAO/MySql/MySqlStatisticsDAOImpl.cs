using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the Statistics DAO: the shared SQL of AbstractStatisticsDAOImpl runs as it stands.
    /// </summary>
    public class MySqlStatisticsDAOImpl : AbstractStatisticsDAOImpl
    {
    }
}

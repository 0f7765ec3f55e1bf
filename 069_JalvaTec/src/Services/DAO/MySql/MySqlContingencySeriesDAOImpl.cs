using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the ContingencySeries DAO: the shared SQL of AbstractContingencySeriesDAOImpl runs as it stands.
    /// </summary>
    public class MySqlContingencySeriesDAOImpl : AbstractContingencySeriesDAOImpl
    {
    }
}

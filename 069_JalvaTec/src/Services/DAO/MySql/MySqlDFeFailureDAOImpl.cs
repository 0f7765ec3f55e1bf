using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the DFeFailure DAO: the shared SQL of AbstractDFeFailureDAOImpl runs as it stands.
    /// </summary>
    public class MySqlDFeFailureDAOImpl : AbstractDFeFailureDAOImpl
    {
    }
}

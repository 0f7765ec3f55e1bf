using JalvaTec.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the ClearableField DAO: the shared SQL of AbstractClearableFieldDAOImpl runs as it stands.
    /// </summary>
    public class MySqlClearableFieldDAOImpl : AbstractClearableFieldDAOImpl
    {
    }
}

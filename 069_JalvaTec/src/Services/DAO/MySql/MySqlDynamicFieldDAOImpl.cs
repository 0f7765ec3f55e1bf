using JalvaTec.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the DynamicField DAO: the shared SQL of AbstractDynamicFieldDAOImpl runs as it stands.
    /// </summary>
    public class MySqlDynamicFieldDAOImpl : AbstractDynamicFieldDAOImpl
    {
    }
}

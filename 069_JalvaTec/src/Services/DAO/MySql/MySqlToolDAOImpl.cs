using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the Tool DAO: the shared SQL of AbstractToolDAOImpl runs as it stands.
    /// </summary>
    public class MySqlToolDAOImpl : AbstractToolDAOImpl
    {
    }
}

using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the DFeInstance DAO: the shared SQL of AbstractDFeInstanceDAOImpl runs as it stands.
    /// </summary>
    public class MySqlDFeInstanceDAOImpl : AbstractDFeInstanceDAOImpl
    {
    }
}

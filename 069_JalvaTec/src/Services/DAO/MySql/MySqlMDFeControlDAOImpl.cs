using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the MDFeControl DAO: the shared SQL of AbstractMDFeControlDAOImpl runs as it stands.
    /// </summary>
    public class MySqlMDFeControlDAOImpl : AbstractMDFeControlDAOImpl
    {
    }
}

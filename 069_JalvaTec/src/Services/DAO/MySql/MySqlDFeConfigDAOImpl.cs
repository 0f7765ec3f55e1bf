using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the DFeConfig DAO: the shared SQL of AbstractDFeConfigDAOImpl runs as it stands.
    /// </summary>
    public class MySqlDFeConfigDAOImpl : AbstractDFeConfigDAOImpl
    {
    }
}

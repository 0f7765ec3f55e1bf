using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the Pix DAO: the shared SQL of AbstractPixDAOImpl runs as it stands.
    /// </summary>
    public class MySqlPixDAOImpl : AbstractPixDAOImpl
    {
    }
}

using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the Event DAO: the shared SQL of AbstractEventDAOImpl runs as it stands.
    /// </summary>
    public class MySqlEventDAOImpl : AbstractEventDAOImpl
    {
    }
}

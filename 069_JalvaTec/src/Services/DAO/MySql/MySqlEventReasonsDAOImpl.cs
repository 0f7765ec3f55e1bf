using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the EventReasons DAO: the shared SQL of AbstractEventReasonsDAOImpl runs as it stands.
    /// </summary>
    public class MySqlEventReasonsDAOImpl : AbstractEventReasonsDAOImpl
    {
    }
}

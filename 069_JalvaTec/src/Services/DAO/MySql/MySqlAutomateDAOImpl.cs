using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the Automate DAO: the shared SQL of AbstractAutomateDAOImpl runs as it stands.
    /// </summary>
    public class MySqlAutomateDAOImpl : AbstractAutomateDAOImpl
    {
    }
}

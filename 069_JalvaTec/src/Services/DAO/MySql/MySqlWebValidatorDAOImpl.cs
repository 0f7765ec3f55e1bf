using JalvaTec.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the WebValidator DAO: the shared SQL of AbstractWebValidatorDAOImpl runs as it stands.
    /// </summary>
    public class MySqlWebValidatorDAOImpl : AbstractWebValidatorDAOImpl
    {
    }
}

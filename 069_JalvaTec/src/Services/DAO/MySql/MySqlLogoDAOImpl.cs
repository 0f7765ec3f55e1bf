using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the Logo DAO: the shared SQL of AbstractLogoDAO runs as it stands.
    /// </summary>
    public class MySqlLogoDAOImpl : AbstractLogoDAO
    {
    }
}

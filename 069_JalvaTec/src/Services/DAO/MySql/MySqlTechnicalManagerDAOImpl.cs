using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the TechnicalManager DAO: the shared SQL of AbstractTechnicalManagerDAOImpl runs as it stands.
    /// </summary>
    public class MySqlTechnicalManagerDAOImpl : AbstractTechnicalManagerDAOImpl
    {
    }
}

using JalvaTec.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the LogDocument DAO: the shared SQL of AbstractLogDocumentDAOImpl runs as it stands.
    /// </summary>
    public class MySqlLogDocumentDAOImpl : AbstractLogDocumentDAOImpl
    {
    }
}

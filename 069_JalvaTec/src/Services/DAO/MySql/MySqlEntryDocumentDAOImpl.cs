using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the EntryDocument DAO: the shared SQL of AbstractEntryDocumentDAOImpl runs as it stands.
    /// </summary>
    public class MySqlEntryDocumentDAOImpl : AbstractEntryDocumentDAOImpl
    {
    }
}

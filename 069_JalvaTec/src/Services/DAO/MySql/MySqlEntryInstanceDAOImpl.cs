using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the EntryInstance DAO: the shared SQL of AbstractEntryInstanceDAOImpl runs as it stands.
    /// </summary>
    public class MySqlEntryInstanceDAOImpl : AbstractEntryInstanceDAOImpl
    {
    }
}

using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the DestConsult DAO: the shared SQL of AbstractEntryDestConsultDAOImpl runs as it stands.
    /// </summary>
    public class MySqlEntryDestConsultDAOImpl : AbstractEntryDestConsultDAOImpl
    {
    }
}

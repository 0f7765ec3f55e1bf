using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the ExportDatabaseConfig DAO: the shared SQL of AbstractExportDatabaseConfigDAOImpl runs as it stands.
    /// </summary>
    public class MySqlExportDatabaseConfigDAOImpl : AbstractExportDatabaseConfigDAOImpl
    {
    }
}

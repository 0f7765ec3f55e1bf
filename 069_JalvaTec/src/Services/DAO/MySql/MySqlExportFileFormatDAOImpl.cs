using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the ExportFileFormat DAO: the shared SQL of AbstractExportFileFormatDAOImpl runs as it stands.
    /// </summary>
    public class MySqlExportFileFormatDAOImpl : AbstractExportFileFormatDAOImpl
    {
    }
}

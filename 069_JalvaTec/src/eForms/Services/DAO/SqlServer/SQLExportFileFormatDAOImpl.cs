using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.eForms.Services.DAO.SqlServer
{
    /// <summary>
    /// SQL Server variant with no overrides; all behavior comes from
    /// AbstractExportFileFormatDAOImpl.
    /// </summary>
    public class SQLExportFileFormatDAOImpl : AbstractExportFileFormatDAOImpl
    {
     
    }
}

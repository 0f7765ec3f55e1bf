/*
 * Adds nothing; all export file format data access comes from AbstractExportFileFormatDAOImpl.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.eForms.Services.DAO.Oracle
{
    public class OracleExportFileFormatDAOImpl : AbstractExportFileFormatDAOImpl
    {
    }
}

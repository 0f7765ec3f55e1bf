/*
 * Adds no members, so all behavior comes from AbstractExportFileFormatDAOImpl.
 */
using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.eForms.Services.DAO.Informix
{
    public class IfxExportFileFormatDAOImpl : AbstractExportFileFormatDAOImpl
    {
    }
}

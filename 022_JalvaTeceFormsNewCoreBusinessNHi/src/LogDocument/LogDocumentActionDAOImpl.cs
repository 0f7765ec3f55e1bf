/*
 * Data access for LogDocumentActionVO records, taking all its operations from DaoBase and exposing
 * them through ILogDocumentActionDAO.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.LogDocument;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.LogDocument
{
    public class LogDocumentActionDAOImpl : DaoBase<LogDocumentActionVO>, ILogDocumentActionDAO
    {
    }
}

using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.DAO;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.LogDocument
{
    /// <summary>
    /// Log Document ActionDAO, as LogDocumentActionDAOImpl (022) implements it.
    /// </summary>
    public interface ILogDocumentActionDAO : IDaoBase<LogDocumentActionVO>
    {
    }
}

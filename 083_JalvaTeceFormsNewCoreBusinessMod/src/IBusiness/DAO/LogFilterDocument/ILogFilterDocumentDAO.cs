using JalvaTec.eForms.New.Core.Business.Model.VO.Filter;
using JalvaTec.eForms.New.Core.DAO;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.LogFilterDocument
{
    /// <summary>
    /// Log Filter DocumentDAO, as LogFilterDocumentDAOImpl (022) implements it.
    /// </summary>
    public interface ILogFilterDocumentDAO : IDaoBase<LogFilterDocumentVO>
    {
    }
}

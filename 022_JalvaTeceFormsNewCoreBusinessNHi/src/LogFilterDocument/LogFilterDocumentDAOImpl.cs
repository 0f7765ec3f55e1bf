/*
 * Data access for LogFilterDocumentVO records, taking all its operations from DaoBase and exposing
 * them through ILogFilterDocumentDAO.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Filter;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.LogFilterDocument;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.LogFilterDocument
{
    public class LogFilterDocumentDAOImpl : DaoBase<LogFilterDocumentVO>, ILogFilterDocumentDAO
    {
    }
}

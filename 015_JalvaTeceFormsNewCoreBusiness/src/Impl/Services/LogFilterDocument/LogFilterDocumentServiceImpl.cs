/*
 * Stores filter log entries for documents. InsertLogFilterMessage passes the given entry unchanged
 * to the DAO's Create, and the other operations come from the base service built on the same DAO.
 */
namespace JalvaTec.eForms.New.Core.Business.Impl.Services.LogFilterDocument
{
    using JalvaTec.eForms.New.Core.Business.Model.VO.Filter;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.LogFilterDocument;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.LogFilterDocument;
    using JalvaTec.eForms.New.Core.Services;

    public class LogFilterDocumentServiceImpl : ServiceBase<LogFilterDocumentVO>, ILogFilterDocumentService
    {
        private ILogFilterDocumentDAO dao;

        /// <summary>
        /// Initializes a new instance of the LogFilterDocumentServiceImpl class
        /// </summary>
        public LogFilterDocumentServiceImpl(ILogFilterDocumentDAO documentDao)
            : base(documentDao)
        {
            this.dao = documentDao;
        }

        /// <summary>
        /// Nothing is validated or defaulted here, so the entry is saved exactly as the caller
        /// built it.
        /// </summary>
        public void InsertLogFilterMessage(LogFilterDocumentVO logFilterDocument)
        {
            this.dao.Create(logFilterDocument);
        }
    }
}

using JalvaTec.eForms.New.Core.Business.Model.VO.Filter;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.LogFilterDocument
{
    /// <summary>
    /// Log Filter Document Service, as LogFilterDocumentServiceImpl (015) implements it.
    /// </summary>
    public interface ILogFilterDocumentService : IServiceBase<LogFilterDocumentVO>
    {
        void InsertLogFilterMessage(LogFilterDocumentVO logFilterDocument);
    }
}

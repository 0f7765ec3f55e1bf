/*
 * Service over LogDocumentPrintVO entities with one batch lookup. Although the name says
 * ByLogDocIds, its parameter is a list of IReceivePrintProcessDTO items, not ids, and it returns a
 * LogDocumentPrintVO list.
 */
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.LogDocument
{
    /// <summary>
    /// Log Document Print Service, as LogDocumentPrintServiceImpl (015) implements it.
    /// </summary>
    public interface ILogDocumentPrintService : IServiceBase<LogDocumentPrintVO>
    {
        List<LogDocumentPrintVO> GetLogDocumentPrintedsByLogDocIds(List<IReceivePrintProcessDTO> receivePrintProcess);
    }
}

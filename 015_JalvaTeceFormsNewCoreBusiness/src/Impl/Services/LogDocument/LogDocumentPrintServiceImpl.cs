/*
 * Provides the ServiceBase operations for print log records and adds one lookup. That lookup turns
 * a list of receive-print DTOs into their log document ids and asks the DAO for the printed
 * records of those ids.
 */
#region

using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.LogDocument;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.LogDocument;
using JalvaTec.eForms.New.Core.Services;

#endregion

namespace JalvaTec.eForms.New.Core.Business.Impl.Services.LogDocument
{
    public class LogDocumentPrintServiceImpl : ServiceBase<LogDocumentPrintVO>, ILogDocumentPrintService
    {
        private ILogDocumentPrintDAO dao;

        public LogDocumentPrintServiceImpl(ILogDocumentPrintDAO logDocumentPrintDao) : base(logDocumentPrintDao)
        {
            dao = logDocumentPrintDao;
        }

        public List<LogDocumentPrintVO> GetLogDocumentPrintedsByLogDocIds(List<IReceivePrintProcessDTO> receivePrintProcess)
        {
            // Ids keep the input order and duplicates are kept. An empty list gives an empty id
            // list that is still passed to the DAO. A null list makes LINQ's Select throw
            // ArgumentNullException.
            List<long> ids = receivePrintProcess.Select(printProcess => printProcess.LogDocID).ToList();

            return dao.GetLogDocumentPrintedsByLogDocIds(ids);
        }
    }
}

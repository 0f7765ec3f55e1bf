using JalvaTec.Services.Business.LogDocument;

namespace eMonitor.Controllers
{
    public partial class ProcessedDocumentsController
    {
        /// <summary>
        /// A document whose SEFAZ answer is final (authorized, cancelled, denied, nullified, closed): the grid then
        /// shows no help link for its last rejection code.
        /// </summary>
        private static bool IsFinalStatus(LogDocumentStatusEnum status)
        {
            switch (status)
            {
                case LogDocumentStatusEnum.Authorized:
                case LogDocumentStatusEnum.AuthorizedOutOfDate:
                case LogDocumentStatusEnum.Cancelled:
                case LogDocumentStatusEnum.CancelledOutOfDate:
                case LogDocumentStatusEnum.Forbidden:
                case LogDocumentStatusEnum.Nullify:
                case LogDocumentStatusEnum.Closed:
                    return true;
                default:
                    return false;
            }
        }
    }
}

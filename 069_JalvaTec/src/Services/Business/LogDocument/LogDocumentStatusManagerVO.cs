/*
 * Pairs a document id with a LogDocumentStatusEnum kind, as plain auto-properties.
 */
namespace JalvaTec.Services.Business.LogDocument
{
    public class LogDocumentStatusManagerVO
    {
        #region Propriedades

        public long DocumentId { get; set; }
        public LogDocumentStatusEnum Kind { get; set; }

        #endregion
    }
}

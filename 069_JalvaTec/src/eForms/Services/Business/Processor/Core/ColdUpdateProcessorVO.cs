/*
 * Carries the data for a cold-update processing step: besides the shared ProcessorVO fields, it
 * holds the log document status to apply and the key of the referenced document, as plain get/set
 * properties with no checks.
 */
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Processor.Core;

namespace JalvaTec.eForms.Services.Business.Processor.Core
{
    public class ColdUpdateProcessorVO : ProcessorVO
    {
        private LogDocumentStatusEnum _newStatus;
        private string _referencedDocumentKey;
        public LogDocumentStatusEnum NewStatus
        {
            get { return _newStatus; }
            set { _newStatus = value; }
        }
        public string ReferencedDocumentKey
        {
            get { return _referencedDocumentKey; }
            set { _referencedDocumentKey = value; }
        }
    }
}

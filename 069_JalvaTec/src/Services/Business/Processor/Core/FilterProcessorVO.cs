/*
 * Extends ProcessorVO with the original document text and a FromDBInput flag, false by default;
 * both are stored without checks.
 */
namespace JalvaTec.Services.Business.Processor.Core
{
    public class FilterProcessorVO : ProcessorVO
    {
        private string _originalDocument;
        private bool _fromDBInput = false;

        public string OriginalDocument
        {
            get { return _originalDocument; }
            set { _originalDocument = value; }
        }

        public bool FromDBInput
        {
            get { return _fromDBInput; }
            set { _fromDBInput = value; }
        }
    }
}

/*
 * Processor state for filtering: it keeps the document as it was before filtering and notes
 * whether the input came from a database.
 */
namespace JalvaTec.eForms.New.Core.Business.DTO.Processor.Filter
{
    public class FilterProcessorDTO : ProcessorDTO
    {
        /// <summary>
        /// Null until assigned; nothing here copies the working document into it.
        /// </summary>
        private string _originalDocument;
        public string OriginalDocument
        {
            get
            {
                return this._originalDocument;
            }

            set
            {
                this._originalDocument = value;
            }
        }

        /// <summary>
        /// False by default, so input is treated as not coming from a database unless set.
        /// </summary>
        private bool _fromDBInput = false;
        public bool FromDBInput
        {
            get
            {
                return this._fromDBInput;
            }
            set
            {
                this._fromDBInput = value;
            }
        }
    }
}

/*
 * Processor state for a cold update: the status to move the log document to, plus the key and
 * content of a referenced document.
 */
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;

namespace JalvaTec.eForms.New.Core.Business.DTO.Processor.Cold
{
    public class ColdUpdateProcessorDTO : ProcessorDTO, IColdUpdateProcessorDTO
    {
        /// <summary>
        /// Until set, this holds the enum's zero value, not a chosen status.
        /// </summary>
        private LogDocumentStatusEnum _newStatus;

        public LogDocumentStatusEnum NewStatus
        {
            get
            {
                return this._newStatus;
            }

            set
            {
                this._newStatus = value;
            }
        }

        /// <summary>
        /// The referenced key and document are null by default, unlike the base class's string
        /// fields that default to empty.
        /// </summary>
        private string _referencedDocumentKey;
        public string ReferencedDocumentKey
        {
            get
            {
                return this._referencedDocumentKey;
            }

            set
            {
                this._referencedDocumentKey = value;
            }
        }

        private string _referencedDocument;
        public string ReferencedDocument
        {
            get
            {
                return this._referencedDocument;
            }

            set
            {
                this._referencedDocument = value;
            }
        }
    }
}

/*
 * Holds one document's contingency record: its id, a flag, the contingency date and an attached
 * LogDocumentMessageVO, each a plain get/set over a private field with no checks, so Message stays
 * null and ContingencyDate stays DateTime.MinValue until set.
 */
using System;

namespace JalvaTec.Services.Business.LogDocument
{
    public class LogContingencyVO
    {
        private long _documentId;
        private bool _contingency;
        private DateTime _contingencyDate;
        private LogDocumentMessageVO _message;

        public long DocumentId
        {
            get { return _documentId; }
            set { _documentId = value; }
        }

        public bool Contingency
        {
            get { return _contingency; }
            set { _contingency = value; }
        }

        public DateTime ContingencyDate
        {
            get { return _contingencyDate; }
            set { _contingencyDate = value; }
        }

        public LogDocumentMessageVO Message
        {
            get { return _message; }
            set { _message = value; }
        }
    }
}

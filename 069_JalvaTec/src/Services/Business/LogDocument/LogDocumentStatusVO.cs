/*
 * Records one status entry of a logged document and links it to a document and a process, either
 * by object or by raw id.
 */
using System;

namespace JalvaTec.Services.Business.LogDocument
{
    public class LogDocumentStatusVO
    {
        long _documentId;
        long _processId;

        public LogDocumentVO Document { get; set; }
        public long DocumentId
        {
            // When Document is set, each read copies its id over the stored one, so a directly set
            // id is ignored while Document exists; after Document becomes null, the last id read
            // stays. ProcessId follows the same rule with Process.
            get
            {
                if (Document != null)
                    _documentId = Document.DocumentId;
                return _documentId;
            }
            set
            {
                _documentId = value;
            }
        }

        public Process.NewProcessVO Process { get; set; }
        public long ProcessId
        {
            get
            {
                if (Process != null)
                    _processId = Process.ProcessID;
                return _processId;
            }
            set
            {
                _processId = value;
            }
        }

        public LogDocumentStatusEnum Kind { get; set; }
        public DateTime StatusDate { get; set; }

        public int CStat { get; set; }
        public string MsgDescription { get; set; }

        public LogDocumentStatusVO()
            : base()
        {
            CStat = eForms.VO.Util.InitField.iNumberOpt;
        }
    }
}

/*
 * A plain carrier for one log-document record. It holds the ids of the log entry, job, thread and
 * instance, the document's key and number, its contingency flag and a printer key. It has no
 * behaviour of its own.
 */
namespace JalvaTec.eForms.New.Core.Business.DTO
{
    public class LogDocumentProcessDTO
    {
        public long LogDocId { get; set; }

        public int JobId { get; set; }

        public int ThreadId { get; set; }

        public string DocumentKey { get; set; }

        public string DocumentNumber { get; set; }

        public bool Contingency { get; set; }

        public long InstanceId { get; set; }

        public string PrinterKey { get; set; }
    }
}

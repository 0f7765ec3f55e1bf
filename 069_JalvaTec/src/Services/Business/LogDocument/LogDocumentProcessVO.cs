/*
 * Carries one document's processing context (log, job and thread ids, document key and number,
 * contingency flag, printer and print-server details, the job object and user login) as
 * auto-properties, marked [Serializable] so runtime serialization accepts it.
 */
using System;
using JalvaTec.eForms.VO.Job;

namespace JalvaTec.Services.Business.LogDocument
{
    [Serializable()]
    public class LogDocumentProcessVO
    {
        public LogDocumentProcessVO()
        {
            // PrinterId starts at -1 instead of the long default 0; every other property keeps its
            // type's default.
            PrinterId = -1;
        }

        #region Propriedades

        public long LogDocId { get; set; }
        public int JobId { get; set; }
        public int ThreadId { get; set; }
        public string DocumentKey { get; set; }
        public string DocumentNumber { get; set; }
        public bool Contingency { get; set; }
        public long InstanceId { get; set; }
        public string PrinterKey { get; set; }
        public long PrinterId { get; set; }
        public string EPrintServerAddress { get; set; }
        public TorrelioJobVO Job { get; set; }
        public string UserLogin { get; set; }
        public bool IsEntry { get; set; }

        #endregion
    }
}

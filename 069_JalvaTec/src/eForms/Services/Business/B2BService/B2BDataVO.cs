/*
 * Holds, as plain settable properties with no logic, the data for one document or event: a job, an
 * email account, a PDF flag, a file type, several XML strings, the document key, process and log
 * document IDs, event fields, cancel and close flags, and extra event documents.
 */
using System.Collections.Generic;
using JalvaTec.eForms.VO.Events;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.Email;

namespace JalvaTec.eForms.Services.Business.B2BService
{
    public class B2BDataVO
    {
        public TorrelioJobVO Job { get; set; }

        public EmailAccountVO EmailAccount { get; set; }

        public bool SendPDF { get; set; }

        public string FileType { get; set; }

        public string XmlData { get; set; }

        public string XML { get;  set; }

        public string RetXML { get; set; }

        public string ProcXML {get; set; }

        public string AdditionalDataXML { get; set; }

        public string DocumentKey { get; set; }

        public long ProcessId { get; set; }

        public long LogDocId { get; set; }   

        public bool IsEvent { get; set; }

        public string EventType { get; set; }

        public string SeqEvento { get; set; }

        public bool HasCancelledStatus { get; set; }

        public bool HasClosedStatus { get; set; }

        public string ValidEmail { get; set; }

        /// <summary>
        /// No initializer, so this list stays null until a caller assigns it.
        /// </summary>
        public List<EventExtraDocVO> B2bExtraDocs { get; set; }
    }
}

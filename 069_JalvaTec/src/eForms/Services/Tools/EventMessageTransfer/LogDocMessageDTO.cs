/*
 * Holds one log message record as a plain property bag: ids linking it to a log document, a
 * process and process data, plus date, code, status, kind, description and type.
 */
using System;

namespace JalvaTec.eForms.Services.Tools.EventMessageTransfer
{
    public class LogDocMessageDTO
    {
        public long Id { get; set; }
        public long LogDocId { get; set; }
        public long ProcessId { get; set; }
        public long ProcessDataId { get; set; }

        public DateTime MsgDate { get; set; }

        public int MsgCode { get; set; }
        public int MsgStatusId { get; set; }

        public JalvaTec.eFormsMessages.MessageFactoryType Kind { get; set; }

        public string MsgDescription { get; set; }

        public JalvaTec.eFormsMessages.MessageType MsgType { get; set; }
    }
}

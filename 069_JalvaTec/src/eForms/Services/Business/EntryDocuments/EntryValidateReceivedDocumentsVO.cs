/*
 * Queue entry for the received-document validator, holding the IDs to reload its process and
 * connection, its job, and the two timestamps behind the 24-hour recheck and the time limit.
 */
using JalvaTec.eForms.VO.Job;
using System;
using JalvaTec.eForms.VO.Connection.OutputConnection;

namespace JalvaTec.eForms.Services.Business.EntryDocuments
{
    public class EntryValidateReceivedDocumentsVO
    {
        public long LogDocID;
        public string DocumentKey;
        public int OutputConnectionID;
        public long ProcessID;
        public string DocSearchProtocol;
        public DateTime CreatedProcess;
        public DateTime LastVerificationSefaz;
        public TorrelioJobVO job;
    }
}

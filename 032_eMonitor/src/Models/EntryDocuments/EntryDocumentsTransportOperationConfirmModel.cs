/*
 * Holds the four values shown when confirming a transport-operation event for an entry document:
 * key, event date and time, protocol number and sequence number. All four are plain strings, so no
 * format is checked here.
 */
using eMonitor.App_GlobalResources;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace eMonitor.Models.EntryDocuments
{
    public class EntryDocumentsTransportOperationConfirmModel
    {
        [Display(Name = "Chave")]
        public string DocumentKey { get; set; }

        [Display(Name = "Data e hora do evento")]
        public string DateNewEvent { get; set; }

        [Display(Name = "Número do protocolo")]
        public string ProtocolNumber { get; set; }

        [Display(Name = "Número sequencial do evento")]
        public string SequenceNumber { get; set; }
    }
}

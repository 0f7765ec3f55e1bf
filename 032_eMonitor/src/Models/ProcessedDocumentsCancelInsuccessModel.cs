/*
 * Holds the data for canceling an insuccess event: job and document ids, sequences, register date,
 * key, new event date-time as text, NProt and NProtIE. Only the two sequence fields carry Display
 * labels.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace eMonitor.Models
{
    public class ProcessedDocumentsCancelInsuccessModel
    {
        public int JobId { get; set; }
        public long DocumentId { get; set; }

        [Display(Name = "Sequencial")]
        public Int16 Sequence { get; set; }

        public DateTime DateRegister { get; set; }
        public String DocumentKey { get; set; }
        public string DateNewEvent { get; set; }

        [Display(Name = "Sequencial do evento")]
        public Int16 SequenceNewEvent { get; set; }
        public String NProt { get; set; }
        public String NProtIE { get; set; }
    }
}

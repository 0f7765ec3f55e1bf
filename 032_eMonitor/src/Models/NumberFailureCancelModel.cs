/*
 * Holds the form for a cancel event on a number failure: job and document ids, sequence, register
 * date, justification, key, correction, the new event's date-time as text, its sequence, and
 * NProt.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace eMonitor.Models
{
    public class NumberFailureCancelModel
    {
        public int JobId { get; set; }
        public long DocumentId { get; set; }

        /// <summary>
        /// Int16, so the sequence fields hold at most 32767.
        /// </summary>
        [Display(Name = "Sequencial")]
        public Int16 Sequence { get; set; }

        [Display(Name = "Data de registro")]
        public DateTime DateRegister { get; set; }

        [Display(Name = "Justificativa")]
        public string Justify { get; set; }

        [Display(Name = "Chave")]
        public String DocumentKey { get; set; }

        public string Correction { get; set; }

        [Display(Name = "Data e hora do evento")]
        public string DateNewEvent { get; set; }

        [Display(Name = "Sequencial do evento")]
        public Int16 SequenceNewEvent { get; set; }

        [Display(Name = "Número do protocolo")]
        public String NProt { get; set; }
    }
}

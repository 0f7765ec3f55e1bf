/*
 * Holds the form for an interested-actor event: job and document ids, sequence, key, the new
 * event's date-time as text and its sequence, an authorization-type flag and CNPJAtorInteressado.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace eMonitor.Models
{
    public class ProcessedDocumentsInterestedActorModel
    {
        public int JobId { get; set; }
        public long DocumentId { get; set; }

        [Display(Name = "Sequencial")]
        public Int16 Sequence { get; set; }

        [Display(Name = "Chave")]
        public String DocumentKey { get; set; }

        [Display(Name = "Data e hora do evento")]
        public string DateNewEvent { get; set; }

        [Display(Name = "Sequencial do evento")]
        public Int16 SequenceNewEvent { get; set; }

        /// <summary>
        /// Boolean, so the authorization type has only two values and binds as false when absent.
        /// </summary>
        [Display(Name = "Tipo Autorização")]
        public Boolean TipoAutorizacao { get; set; }

        [Display(Name = "CNPJ Ator Interessado")]
        public String CNPJAtorInteressado { get; set; }

    }
}

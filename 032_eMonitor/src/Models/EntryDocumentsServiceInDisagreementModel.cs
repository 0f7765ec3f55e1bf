/*
 * Holds the form for a disagreement event on service documents: document key, event date-time as
 * text, an observation, a single-document flag and CNPJToma.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace eMonitor.Models
{
    public class EntryDocumentsServiceInDisagreementModel
    {
        [Display(Name = "Chave")]
        public String DocumentKey { get; set; }

        [Display(Name = "Data e hora do evento")]
        public string DateNewEvent { get; set; }


        public String Observation { get; set; }

        public Boolean IsOnlyOneDocument { get; set; }
        public String CNPJToma { get; set; }
    }
}

/*
 * Backs a CCe screen in two parts: four captioned properties form a grid row of an existing entry,
 * and the rest feed a popup for a new event. Unlike the ProcessedDocumentsCCeModel shown here, it
 * has no job or document id. Instead it carries UserJobs, a ready-made SelectList of jobs for the
 * popup. Correction has no Display caption.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace eMonitor.Models
{
    public class ProcessedDocumentsCCeCompleteModel
    {
        #region Ocultos

        #endregion

        #region Exibicao em Grid
        [Display(Name = "Sequencial")]
        public short Sequence { get; set; }

        [Display(Name = "Data de registro")]
        public DateTime DateRegister { get; set; }

        [Display(Name = "Justificativa")]
        public string Justify { get; set; }

        [Display(Name = "Chave")]
        public string DocumentKey { get; set; }

        #endregion

        #region Exibicao em PopUp
        public string Correction { get; set; }

        [Display(Name = "Data e hora do evento")]
        public string DateNewEvent { get; set; }

        [Display(Name = "Sequencial do evento")]
        public short SequenceNewEvent { get; set; }

        public SelectList UserJobs { get; set; }

        [Display(Name="E-mails para B2B")]
        public string Email { get; set; }
        #endregion
    }
}

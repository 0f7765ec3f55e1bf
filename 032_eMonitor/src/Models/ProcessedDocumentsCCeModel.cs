/*
 * Backs a CCe screen. JobId and DocumentId are hidden values that identify the document. The four
 * captioned grid properties describe an existing entry. The last four feed a popup for a new
 * event, where Correction is the only one without a caption.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace eMonitor.Models
{
    public class ProcessedDocumentsCCeModel
    {
        #region Ocultos

        public int JobId { get; set; }

        public long DocumentId { get; set; }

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

        /// <summary>
        /// A string rather than a DateTime, so whatever format the form posts is kept unparsed.
        /// </summary>
        [Display(Name = "Data e hora do evento")]
        public string DateNewEvent { get; set; }

        [Display(Name = "Sequencial do evento")]
        public short SequenceNewEvent { get; set; }

        [Display(Name="E-mails para B2B")]
        public string Email { get; set; }
        #endregion
    }
}

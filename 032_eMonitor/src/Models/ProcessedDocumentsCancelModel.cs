/*
 * Backs a cancel screen laid out like the CCe models. Hidden JobId and DocumentId identify the
 * document, four captioned properties form the grid row, and the popup fields describe the new
 * event. Unlike those models, it adds NProt for the protocol number.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace eMonitor.Models
{
    public class ProcessedDocumentsCancelModel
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

        [Display(Name = "Data e hora do evento")]
        public string DateNewEvent { get; set; }

        [Display(Name = "Sequencial do evento")]
        public short SequenceNewEvent { get; set; }

        /// <summary>
        /// Held as a string, so any leading zeros in the protocol number are kept exactly as
        /// entered.
        /// </summary>
        [Display(Name = "Número do protocolo")]
        public string NProt { get; set; }

        [Display(Name="E-mails para B2B")]
        public string Email { get; set; }
        #endregion
    }
}

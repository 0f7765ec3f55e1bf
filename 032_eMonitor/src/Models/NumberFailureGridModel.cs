/*
 * Holds one row of a grid of number failures. Each property except Id has a Display caption that
 * serves as its label. EmissionDate and Cstat are nullable, so a row can exist without an emission
 * date or a status code.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;
using Foolproof;

namespace eMonitor.Models
{
    public class NumberFailureGridModel
    {
        public long Id { get; set; }
        #region Ocultos

        #endregion

        #region Exibicao em Grid
        [Display(Name = "CNPJ")]
        public string CNPJ { get; set; }

        [Display(Name = "Série")]
        public int Serie { get; set; }

        [Display(Name = "Data Verificação")]
        public DateTime VerifyDate { get; set; }

        [Display(Name = "Número")]
        public int DocumentNumber { get; set; }

        [Display(Name = "Chave")]
        public string DocumentKey { get; set; }

        [Display(Name = "Data Emissão")]
        public DateTime? EmissionDate { get; set; }

        [Display(Name = "CSTAT")]
        public int? Cstat { get; set; }

        [Display(Name = "Rejeição")]
        public string RejectionReason { get; set; }

        [Display(Name = "Situação")]
        public string Status { get; set; }

        #endregion
    }
}

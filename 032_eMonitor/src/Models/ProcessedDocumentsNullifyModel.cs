/*
 * Backs a form whose fields all carry the Inut prefix. It holds a hidden job id with its job list,
 * filters for year, CNPJ, series, initial and final number, justification and UF with its list,
 * and a Message. The constructor sets each filter to empty or zero and the year to the current
 * two-digit year. The two SelectLists stay null until LoadJobs and LoadUF are called.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace eMonitor.Models
{
    public class ProcessedDocumentsNullifyModel
    {
        #region Ocultos

        [Display(Name = "Job")]
        public int InutJobId { get; set; }

        public SelectList InutJobList { get; set; }

        #endregion

        #region Filtros

        [Display(Name = "Ano")]
        public short InutYear { get; set; }

        [Display(Name = "CNPJ")]
        public string InutCNPJ { get; set; }

        [Display(Name = "Série")]
        public string InutSeries { get; set; }

        /// <summary>
        /// The number range is kept as text, so this model does no numeric parsing and no check
        /// that the initial number is at most the final one.
        /// </summary>
        [Display(Name = "Número inicial")]
        public string InutInitialNumber { get; set; }

        [Display(Name = "Número Final")]
        public string InutFinalNumber { get; set; }

        [Display(Name = "Justificativa")]
        public string InutJustify { get; set; }

        [Display(Name = "UF")]
        public int InutUF { get; set; }

        public SelectList InutUFList { get; set; }

        #endregion

        #region Message Erro
        public string Message { get; set; }

        #endregion

        public ProcessedDocumentsNullifyModel()
        {
            // The yy format keeps only the last two digits of the local year, so the result lies
            // between 0 and 99. For example, a year ending in 07 gives the text 07 and the short
            // value 7.
            InutYear = Convert.ToInt16(DateTime.Now.ToString("yy"));
            // Message starts as a fixed Portuguese prefix that ends with a space and is not a full
            // sentence on its own.
            Message = "O preenchimento automático dos campos não ocorreu por ";
            InutJobId = 0;
            InutCNPJ = String.Empty;
            InutSeries = String.Empty;
            InutInitialNumber = String.Empty;
            InutFinalNumber = String.Empty;
            InutYear = Convert.ToInt16(DateTime.Now.ToString("yy"));
            InutJustify = String.Empty;
            InutUF = 0;
        }

        public void LoadJobs(SelectList jobs)
        {
            InutJobList = jobs;
        }

        public void LoadUF(SelectList uf)
        {
            InutUFList = uf;
        }
    }
}

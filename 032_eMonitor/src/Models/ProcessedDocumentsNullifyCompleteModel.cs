/*
 * Holds the full inutilização form: job, CNPJ, series, number range, year, justification and UF,
 * plus the job and UF option lists filled through LoadJobs and LoadUF.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace eMonitor.Models
{
    public class ProcessedDocumentsNullifyCompleteModel
    {
        /// <summary>
        /// Sets explicit starting values: zeros, empty strings, and a two-digit year from the
        /// current date, so the text "07" becomes 7 as Int16. The option lists stay null until
        /// LoadJobs and LoadUF run.
        /// </summary>
        public ProcessedDocumentsNullifyCompleteModel()
        {
            // Inutilização
            this.InutJobId = 0;
            this.InutCNPJ = String.Empty;
            this.InutSerie = 0;
            this.InutInitialNumber = 0;
            this.InutFinalNumber = 0;
            this.InutYear = Convert.ToInt16(DateTime.Now.ToString("yy"));
            this.InutJustify = String.Empty;
            this.InutUF = 0;
        }

        // Inutilização
        [Display(Name = "Job")]
        public int InutJobId { get; set; }
        public SelectList InutJobList { get; set; }


        [Display(Name = "CNPJ")]
        public string InutCNPJ { get; set; }

        [Display(Name = "Série")]
        public int InutSerie { get; set; }

        /// <summary>
        /// The range bounds are long, wider than the int series and UF fields.
        /// </summary>
        [Display(Name = "Número inicial")]
        public long InutInitialNumber { get; set; }

        [Display(Name = "Número Final")]
        public long InutFinalNumber { get; set; }

        [Display(Name = "Ano")]
        public Int16 InutYear { get; set; }

        [Display(Name = "Justificativa")]
        public string InutJustify { get; set; }

        [Display(Name = "UF")]
        public int InutUF { get; set; }
        public SelectList InutUFList { get; set; }

        public void LoadJobs(SelectList jobs)
        {
            this.InutJobList = jobs;
        }

        public void LoadUF(SelectList uf)
        {
            this.InutUFList = uf;
        }
    }
}

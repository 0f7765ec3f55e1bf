/*
 * Search form for the process manager page, holding the job and status lists, the search values
 * and the flags, with fixed Portuguese labels instead of resource keys. Only the job list comes in
 * through the constructor, and StatusList and the rest are left to the caller; ProcessManagerModel
 * sets Status to All. ProcessManagerFilterModel carries the same search values without the lists
 * and the AllowSearchERPControl flag.
 */
using Kentor.AuthServices.Owin;
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace eMonitor.Models
{
    public class ProcessManagerFilterFormatPage
    {        
        public ProcessManagerFilterFormatPage(SelectList jobList) 
        {
            JobList = jobList;  
        }

        public SelectList JobList { get; set; }

        public SelectList StatusList { get; set; }

        /// <summary>
        /// Holds the numeric value of a LogDocumentStatusEnum member; ProcessManagerModel
        /// starts it at All.
        /// </summary>
        [Display(Name = "Situação")]
        public int Status { get; set; }

        [Display(Name = "Pesquisar somente por status atual")]
        public bool OnlyCurrentStatus { get; set; }

        [Display(Name = "Job")]
        public long JobId { get; set; }

        [Display(Name = "N° documento")]
        public string DocNumber { get; set; }

        [Display(Name = "Série")]
        public string Serie { get; set; }

        [Display(Name = "Chave do documento")]
        public string DocKey { get; set; }

        [Display(Name = "Lista de Chaves")]
        public string KeyList { get; set; }

        /// <summary>
        /// StartDate and EndDate are not set here, so they stay at DateTime.MinValue until the
        /// caller or binding assigns them.
        /// </summary>
        [Display(Name = "Data inicial")]
        public DateTime StartDate { get; set; }

        [Display(Name = "Data final")]
        public DateTime EndDate { get; set; }

        [Display(Name = "Considerar data de emissão")]
        public bool UseEmissionDate { get; set; }

        [Display(Name = "CNPJ")]
        public string Cnpj { get; set; }

        [Display(Name = "Controle do ERP")]
        public string ERPControl { get; set; }

        public bool AllowSearchERPControl { get; set; }

        public bool SearchButton { get; set; }
    }
}

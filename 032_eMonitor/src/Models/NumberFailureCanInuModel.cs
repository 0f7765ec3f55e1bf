/*
 * Holds the justifications for the two actions labeled cancelamento and inutilização on number
 * failures, plus the selected ids or an all-search flag.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace eMonitor.Models
{
    public class NumberFailureCanInuModel
    {
        //Cancelamento
        [Display(Name = "Justificativa do cancelamento")]
        public string CancelJustify { get; set; }

        //Inutilização
        [Display(Name = "Justificativa da inutilização")]
        public string InutJustify { get; set; }

        public long[] SelectedIds { get; set; }
        public bool IsAllSearch { get; set; }
    }
}

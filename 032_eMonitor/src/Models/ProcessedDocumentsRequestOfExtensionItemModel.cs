/*
 * One product line of an extension request: item number, product name and requested quantity. All
 * three are strings, so nothing here parses them or checks that they are numeric.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace eMonitor.Models
{
    public class ProcessedDocumentsRequestOfExtensionItemModel
    {
        [Display(Name = "Número do produto")]
        public string nItem { get; set; }

        [Display(Name = "Produto")]
        public string itemName { get; set; }

        [Display(Name = "Quantidade de itens para prorrogação")]
        public string itemQtd { get; set; }
    }
}

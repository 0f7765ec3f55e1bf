/*
 * Holds the detail of an extension request: the event description and protocol number. Items lists
 * the item numbers with their quantities, all as strings. Items starts as an empty list, so rows
 * can be added at once and an unfilled model yields no items rather than null.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace eMonitor.Models
{
    public class RequestOfExtensionFirstDetailModel
    {
        #region Dados do Pacote
        [Display(Name = "Descrição do evento")]
        public string DescEvento { get; set; }

        [Display(Name = "Número do protocolo")]
        public string NProt { get; set; }
        #endregion

        public List<RequestOfExtensionFirstListDetailModel> Items { get; set; }

        public RequestOfExtensionFirstDetailModel()
        {
            Items = new List<RequestOfExtensionFirstListDetailModel>();
        }
    }

    public class RequestOfExtensionFirstListDetailModel
    {
        public string NumItem { get; set; }

        public string QtdeItem { get; set; }
    }
}

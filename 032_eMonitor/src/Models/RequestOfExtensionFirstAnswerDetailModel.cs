/*
 * Holds the detail of an answer to an extension request: the event description, the request id and
 * a deadline status. Per-item answers sit in Items, each with an item number, a status and a
 * justification. The constructor starts Items as an empty list, so callers can add rows without a
 * null check.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace eMonitor.Models
{
    public class RequestOfExtensionFirstAnswerDetailModel
    {
        #region Dados do Pacote
        [Display(Name = "Descrição do evento")]
        public string DescEvento { get; set; }

        [Display(Name = "ID do pedido de prorrogação")]
        public string IdPedido { get; set; }

        [Display(Name = "Identificador do cumprimento do prazo")]
        public string StatPrazo { get; set; }
        #endregion

        public List<RequestOfExtensionFirstAnswerListDetailModel> Items { get; set; }

        public RequestOfExtensionFirstAnswerDetailModel()
        {
            Items = new List<RequestOfExtensionFirstAnswerListDetailModel>();
        }
    }

    public class RequestOfExtensionFirstAnswerListDetailModel
    {
        public string NumItem { get; set; }

        public string StatPedido { get; set; }

        public string JustStatus { get; set; }
    }
}

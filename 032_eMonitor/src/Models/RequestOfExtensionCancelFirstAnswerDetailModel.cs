/*
 * Holds the display strings for an answer to a cancellation of an extension request: the event
 * description, the request id, the tax authority's answer and its justification.
 */
using System.ComponentModel.DataAnnotations;

namespace eMonitor.Models
{
    public class RequestOfExtensionCancelFirstAnswerDetailModel
    {
        #region Dados do Pacote
        [Display(Name = "Descrição do evento")]
        public string DescEvento { get; set; }

        [Display(Name = "ID do pedido de cancelamento")]
        public string IdPedido { get; set; }

        [Display(Name = "Resposta do Fisco")]
        public string StatPedido { get; set; }

        [Display(Name = "Justificativa")]
        public string JustStatus { get; set; }
        #endregion
    }
}

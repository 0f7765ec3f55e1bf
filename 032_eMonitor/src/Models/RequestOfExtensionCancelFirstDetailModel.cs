/*
 * Holds the display strings for a cancellation of an extension request: the event description, the
 * id of the request being cancelled and the protocol number.
 */
using System.ComponentModel.DataAnnotations;

namespace eMonitor.Models
{
    public class RequestOfExtensionCancelFirstDetailModel
    {
        #region Dados do Pacote
        [Display(Name = "Descrição do evento")]
        public string DescEvento { get; set; }

        [Display(Name = "ID do pedido de cancelamento")]
        public string IdPedido { get; set; }

        [Display(Name = "Número do protocolo")]
        public string NProt { get; set; }
        #endregion
    }
}

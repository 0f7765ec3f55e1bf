/*
 * Carries the message and federated flag for the error view.
 */
using eMonitor.App_GlobalResources;
using System.Web;

namespace eMonitor.Models
{
    public class ErrorModel
    {
        public string Message { get; set; }
        public bool IsFederated { get; set; }

        /// <summary>
        /// With no message given, this uses a fixed Portuguese apology text.
        /// </summary>
        public ErrorModel()
        {
            Message = "Desculpe! Ocorreu um erro durante a ação solicitada.";
        }

        /// <summary>
        /// Stores the message as given, including null or empty values.
        /// </summary>
        public ErrorModel(string message, bool isFederated)
        {
            Message = message;
            IsFederated = isFederated;
        }

        public ErrorModel(bool isFederated)
        {
            Message = "Desculpe! Ocorreu um erro durante a ação solicitada.";
            IsFederated = isFederated;
        }
    }
}

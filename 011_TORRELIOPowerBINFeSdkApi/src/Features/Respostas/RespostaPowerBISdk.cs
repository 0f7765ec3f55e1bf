/*
 * Outcome flag plus error text, which stays null on success.
 */
namespace TORRELIO.PowerBI.NFe.Sdk.Api.Features.Respostas
{
    public class RespostaPowerBISdk
    {
        public bool Sucesso { get; set; }
        public string Erro { get; set; }
    }
}

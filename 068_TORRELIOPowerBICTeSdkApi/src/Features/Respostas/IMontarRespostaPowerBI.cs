/*
 * Builds RespostaPowerBISdk results: either a plain success or an error that carries the given
 * message.
 */
namespace TORRELIO.PowerBI.CTe.Sdk.Api.Features.Respostas
{
    public interface IMontarRespostaPowerBI
    {
        RespostaPowerBISdk MontarRetornoPowerBI();
        RespostaPowerBISdk MontarRetornoPowerBIErro(string mensagem);
    }
}

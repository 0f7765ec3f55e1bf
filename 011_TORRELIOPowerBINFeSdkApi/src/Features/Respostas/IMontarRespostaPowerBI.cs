/*
 * Contract that builds RespostaPowerBISdk results, either plain or carrying an error message.
 */
namespace TORRELIO.PowerBI.NFe.Sdk.Api.Features.Respostas
{
    public interface IMontarRespostaPowerBI
    {
        RespostaPowerBISdk MontarRetornoPowerBI();
        RespostaPowerBISdk MontarRetornoPowerBIErro(string mensagem);
    }
}

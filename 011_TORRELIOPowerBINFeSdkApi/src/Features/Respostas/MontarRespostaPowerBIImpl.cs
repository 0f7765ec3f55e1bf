/*
 * Builds the two result shapes the senders return: success with Sucesso true and no Erro, or
 * failure with Sucesso false and the given message.
 */
namespace TORRELIO.PowerBI.NFe.Sdk.Api.Features.Respostas
{
    public class MontarRespostaPowerBIImpl : IMontarRespostaPowerBI
    {
        public RespostaPowerBISdk MontarRetornoPowerBI()
        {
            return new RespostaPowerBISdk { Sucesso = true };
        }

        public RespostaPowerBISdk MontarRetornoPowerBIErro(string mensagem)
        {
            return new RespostaPowerBISdk { Sucesso = false, Erro = mensagem };
        }
    }
}

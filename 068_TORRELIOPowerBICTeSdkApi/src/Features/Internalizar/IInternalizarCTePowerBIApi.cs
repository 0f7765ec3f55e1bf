/*
 * Contract for sending CTe data to the PowerBI API. Emission and reception each have a document
 * send and an event send, all returning a RespostaPowerBISdk. ValidarConexaoApiPowerBI reports the
 * state of the API connection as a bool.
 */
using TORRELIO.PowerBI.CTe.Sdk.Api.Features.Envios.CTeEmissao;
using TORRELIO.PowerBI.CTe.Sdk.Api.Features.Envios.CTeRecepcao;
using TORRELIO.PowerBI.CTe.Sdk.Api.Features.Respostas;
using System.Threading.Tasks;

namespace TORRELIO.PowerBI.CTe.Sdk.Api.Features.Internalizar
{
    public interface IInternalizarCTePowerBIApi
    {
        Task<RespostaPowerBISdk> InternalizarCTeEmissaoEnvio(InternalizarCTeEmissaoEnvio internalizarCTeEmissaoEnvio);
        Task<RespostaPowerBISdk> InternalizarCTeEmissaoEvento(InternalizarCTeEmissaoEvento internalizarCTeEmissaoEvento);
        Task<RespostaPowerBISdk> InternalizarCTeRecepcaoEnvio(InternalizarCTeRecepcaoEnvio internalizarCTeRecepcaoEnvio);
        Task<RespostaPowerBISdk> InternalizarCTeRecepcaoEvento(InternalizarCTeRecepcaoEvento internalizarCTeRecepcaoEvento);
        Task<bool> ValidarConexaoApiPowerBI();
    }
}

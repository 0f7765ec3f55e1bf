/*
 * Contract for sending NFe data to the PowerBI API. It has one method per payload type (issuance
 * or reception, document or event), each answering with a RespostaPowerBISdk, plus
 * ValidarConexaoApiPowerBI, which reports connectivity as a bool.
 */
namespace TORRELIO.PowerBI.NFe.Sdk.Api.Features.Internalizar
{
    using System.Threading.Tasks;
    using TORRELIO.PowerBI.NFe.Sdk.Api.Features.Envios.NFeEmissao;
    using TORRELIO.PowerBI.NFe.Sdk.Api.Features.Envios.NFeRecepcao;
    using TORRELIO.PowerBI.NFe.Sdk.Api.Features.Respostas;

    public interface IInternalizarNFePowerBIApi
    {
        Task<RespostaPowerBISdk> InternalizarNFeEmissaoEnvio(InternalizarNFeEmissaoEnvio internalizarNFeEmissaoEnvio);

        Task<RespostaPowerBISdk> InternalizarNFeEmissaoEvento(InternalizarNFeEmissaoEvento internalizarNFeEmissaoEvento);

        Task<RespostaPowerBISdk> InternalizarNFeRecepcaoEnvio(InternalizarNFeRecepcaoEnvio internalizarNFeRecepcaoEnvio);

        Task<RespostaPowerBISdk> InternalizarNFeRecepcaoEvento(InternalizarNFeRecepcaoEvento internalizarNFeRecepcaoEvento);

        Task<bool> ValidarConexaoApiPowerBI();
    }
}

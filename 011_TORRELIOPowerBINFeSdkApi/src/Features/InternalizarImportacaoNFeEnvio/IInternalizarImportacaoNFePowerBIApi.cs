/*
 * Contract for sending one ImportarNFeEnvio and getting back a RespostaPowerBISdk.
 */
namespace TORRELIO.PowerBI.NFe.Sdk.Api.Features.InternalizarImportacaoNFeEnvio
{
    using System.Threading.Tasks;
    using TORRELIO.PowerBI.NFe.Sdk.Api.Features.Envios.ImportarNFe;
    using TORRELIO.PowerBI.NFe.Sdk.Api.Features.Respostas;

    public interface IInternalizarImportacaoNFePowerBIApi
    {
        Task<RespostaPowerBISdk> ImportarNFeEnvio(ImportarNFeEnvio importarNFeEnvio);
    }
}

/*
 * Declares a single asynchronous call that produces HSM credentials as a CredenciasHsmDto, the
 * same type the certificate cache stores.
 */
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using TORRELIO.Certificado.Sdk.Consulta.Exceptions;
using TORRELIO.MicroServico.Base.Extensoes;
using Newtonsoft.Json;
using System.Net.Http;
using System.Threading.Tasks;

namespace TORRELIO.Certificado.Sdk.Consulta.Features.Hsm.ObterCredencias
{
    public interface IObterCredenciaisHsm
    {
        Task<CredenciasHsmDto> ObterCredenciaisHsm();
    }
}

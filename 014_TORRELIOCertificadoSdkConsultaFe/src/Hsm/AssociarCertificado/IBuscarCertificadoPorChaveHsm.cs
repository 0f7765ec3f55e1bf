/*
 * Declares one asynchronous lookup that takes a CertificadoSdk and yields the certificate as a raw
 * byte array, leaving decoding to the caller.
 */
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using TORRELIO.Certificado.Sdk.Consulta.Exceptions;
using TORRELIO.MicroServico.Base.Criptografia;
using TORRELIO.MicroServico.Base.Extensoes;
using Newtonsoft.Json;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace TORRELIO.Certificado.Sdk.Consulta.Features.Hsm.AssociarCertificado
{
    public interface IBuscarCertificadoPorChaveHsm
    {
        Task<byte[]> BuscarCertificado(CertificadoSdk certificado);
    }
}

/*
 * Declares a cache of CertificadoSdk values keyed by cnpjEmpresa, plus a single unkeyed slot for
 * the HSM credentials DTO.
 */
using TORRELIO.Certificado.Sdk.Consulta.Dto;

namespace TORRELIO.Certificado.Sdk.Consulta.Features.Cache
{
    public interface ICacheCertificado
    {
        CertificadoSdk BuscaEmCache(string cnpjEmpresa);

        CredenciasHsmDto BuscaCredenciaisHsmEmCache();

        void AdicionaEmCache(CertificadoSdk certificado, string cnpjEmpresa);

        void AdicionaCredenciaisHsmEmCache(CredenciasHsmDto certificado);
    }
}

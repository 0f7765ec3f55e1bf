/*
 * Declares store-side operations: one lookup by cnpjEmpresa, and two methods that take certificate
 * collections and return the same collection types.
 */
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using System.Security.Cryptography.X509Certificates;
using TORRELIO.Certificado.Sdk.Consulta.Compartilhados;

namespace TORRELIO.Certificado.Sdk.Consulta.Features.Store.BuscarCertificadoStore
{
    public interface IBuscarCertificadoStore
    {
        CertificadoSdk BuscarCertificadoPorCnpj(string cnpjEmpresa);
        CertificadosSdk AdicionarCertificadosStore(CertificadosSdk certificadosApi);
        /// <summary>
        /// Takes the same EnumTempoExpirar filter and incluirExpirados flag as
        /// ConsultarCertificadosExpirando.
        /// </summary>
        CertificadoExpiradoDto AdicionarCertificadosExpiradosStore(CertificadoExpiradoDto certificadosExpirados, EnumTempoExpirar filtroExpirar, bool incluirExpirados);
    }
}

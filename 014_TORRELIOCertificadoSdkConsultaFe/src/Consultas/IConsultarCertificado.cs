/*
 * Declares certificate lookups, each as an async Task method with a blocking Sync twin. They
 * return RespostaCertificadoSdk for a single certificate and RespostaCertificadosSdk for the full
 * list.
 */
using TORRELIO.Certificado.Sdk.Consulta.Compartilhados;
using TORRELIO.Certificado.Sdk.Consulta.Features.Respostas;
using System.Threading.Tasks;

namespace TORRELIO.Certificado.Sdk.Consulta.Features.Consultas
{
    public interface IConsultarCertificado
    {
        Task<RespostaCertificadoSdk> ConsultarCertificadoPorCnpj(string cnpjEmpresa);

        RespostaCertificadoSdk ConsultarCertificadoPorCnpjSync(string cnpjEmpresa);

        /// <summary>
        /// The SemHsm and ComStore variants differ by lookup key: some take the company
        /// cnpjEmpresa, others the certificate's own cnpjCertificado, and
        /// ConsultarCertificadoApiComStore needs both.
        /// </summary>
        Task<RespostaCertificadoSdk> ConsultarCertificadoSemHsmPorCnpj(string cnpjEmpresa);

        RespostaCertificadoSdk ConsultarCertificadoSemHsmPorCnpjSync(string cnpjEmpresa);

        Task<RespostaCertificadoSdk> ConsultarCertificadoSemHsmPorCnpjCertificado(string cnpjCertificado);

        RespostaCertificadoSdk ConsultarCertificadoSemHsmPorCnpjCertificadoSync(string cnpjCertificado);

        Task<RespostaCertificadoSdk> ConsultarCertificadoComStorePorCnpjCertificado(string cnpjCertificado);

        RespostaCertificadoSdk ConsultarCertificadoComStorePorCnpjCertificadoSync(string cnpjCertificado);

        Task<RespostaCertificadoSdk> ConsultarCertificadoApiComStore(string cnpjEmpresa, string cnpjCertificado);

        RespostaCertificadoSdk ConsultarCertificadoApiComStoreSync(string cnpjEmpresa, string cnpjCertificado);

        Task<RespostaCertificadosSdk> ConsultarTodosOsCertificados();

        RespostaCertificadosSdk ConsultarTodosOsCertificadosSync();

        /// <summary>
        /// Returns a plain bool instead of a response object, so the return value carries no error
        /// message.
        /// </summary>
        Task<bool> ValidarConexaoApiCertificado();

        bool ValidarConexaoApiCertificadoSync();

        /// <summary>
        /// Takes an EnumTempoExpirar window and a flag that decides whether already expired
        /// certificates are included, and answers with its own RespostaCertificadosExpirandoSdk
        /// type.
        /// </summary>
        Task<RespostaCertificadosExpirandoSdk> ConsultarCertificadosExpirando(EnumTempoExpirar filtroExpirar, bool incluirExpirados);

        RespostaCertificadosExpirandoSdk ConsultarCertificadosExpirandoSync(EnumTempoExpirar filtroExpirar, bool incluirExpirados);
    }
}

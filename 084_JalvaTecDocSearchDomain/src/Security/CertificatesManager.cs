using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using JalvaTec.Util;
using Microsoft.Extensions.DependencyInjection;
using TORRELIO.Certificado.Sdk.Consulta;
using TORRELIO.Certificado.Sdk.Consulta.Configuracoes;
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using TORRELIO.Certificado.Sdk.Consulta.Features.Consultas;

namespace JalvaTec.Security
{
    /// <summary>
    /// Settings of the certificate API the certificates come from (registry values of the Connector).
    /// </summary>
    public class CertificatesConfigVO
    {
        public CertificatesConfigVO()
        {
        }

        public CertificatesConfigVO(string urlWebApi, int objectExpirationTimeInMinutes)
        {
            UrlWebApi = urlWebApi;
            ObjectExpirationTimeInMinutes = objectExpirationTimeInMinutes;
        }

        public string UrlWebApi { get; set; }

        public string ArquivoConfiguracaoDinamo { get; set; }

        public int ObjectExpirationTimeInMinutes { get; set; }
    }

    /// <summary>
    /// The certificates of the installation, read through the certificate SDK (014): from the
    /// certificate API, or the machine's store where the API does not answer.
    /// </summary>
    public class CertificatesManager
    {
        private static readonly CertificatesManager _instance = new CertificatesManager();
        private IConsultarCertificado _consulta;

        public static CertificatesManager Instance => _instance;

        public CertificatesConfigVO Configuration { get; private set; }

        public void LoadConfiguration(log4net.ILog log, CertificatesConfigVO config)
        {
            log.DebugFormat("Carregando a configuração dos certificados (API {0})", config.UrlWebApi);
            LoadConfiguration(config);
        }

        public void LoadConfiguration(CertificatesConfigVO config)
        {
            var url = config.UrlWebApi.EndsWith("/") ? config.UrlWebApi : config.UrlWebApi + "/";
            var services = new ServiceCollection();
            services.InicializarCertificadoSdkConsulta(new ConfiguracaoSdkConsulta
            {
                UrlApiCertificado = url,
                TempoLimiteRequisicaoEmSegundos = 30,
                ArmazenamentoCacheEmMinutos = config.ObjectExpirationTimeInMinutes
            });
            _consulta = services.BuildServiceProvider().GetRequiredService<IConsultarCertificado>();
            Configuration = config;
        }

        /// <summary>
        /// Builds the SDK client again from the loaded configuration, as a caller does after a certificate call that hung;
        /// before any configuration is loaded there is nothing to restart.
        /// </summary>
        public static void Restart()
        {
            if (_instance.Configuration != null)
                _instance.LoadConfiguration(_instance.Configuration);
        }

        public List<CertificadoSdk> GetAllCertificates()
        {
            if (_consulta == null)
                throw new InvalidOperationException("A configuração dos certificados não foi carregada.");
            var answer = _consulta.ConsultarTodosOsCertificadosSync();
            return answer?.RespostaSdk?.Certificados ?? new List<CertificadoSdk>();
        }

        public List<CertificadoSdk> GetAllCertificates(bool onlyActive)
        {
            var certificates = GetAllCertificates();
            return onlyActive ? certificates.Where(c => c.Ativo).ToList() : certificates;
        }

        /// <summary>
        /// The certificate whose CNPJ, name, friendly name or id is the identifier; null when none.
        /// </summary>
        public X509Certificate2 GetCertificateByIdOrNameOrCnpj(string identifier, bool onlyActive)
        {
            var certificates = GetAllCertificates();
            var found = certificates.GetByJobIdentifier(identifier)
                ?? certificates.FirstOrDefault(c => c.Nome == identifier || c.NomeAmigavel == identifier || c.Id.ToString() == identifier);
            if (found != null && onlyActive && !found.Ativo)
                return null;
            // The API's list carries no certificate itself: the API gives it by its CNPJ.
            if (found != null && found.CertificadoX509 == null)
                return _consulta.ConsultarCertificadoPorCnpjSync(found.Cnpj)?.RespostaSdk?.CertificadoX509;
            return found?.CertificadoX509;
        }

        public bool TestConnection()
        {
            return _consulta != null && _consulta.ValidarConexaoApiCertificadoSync();
        }

        /// <summary>
        /// Tests a configuration before it is loaded (066's general settings): a client is built for it alone and
        /// the API asked; throws when the API does not answer.
        /// </summary>
        public void TestConnection(CertificatesConfigVO config)
        {
            var test = new CertificatesManager();
            test.LoadConfiguration(config);
            if (!test.TestConnection())
                throw new InvalidOperationException("A API de certificados não respondeu em " + config.UrlWebApi);
        }
    }
}

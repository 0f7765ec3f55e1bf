/*
 * Reads the certificate settings from the database and uses them to build a new
 * dependency-injection container on each call. A management container saves a certificate with its
 * password and CNPJ, and a consult container lists certificates. Listing can drop certificates
 * whose expiration date has passed. Lookup by name tries the job-identifier match first, then the
 * plain or friendly name, and builds the X509 object from the same container when the listed entry
 * lacks it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using TORRELIO.Certificado.Sdk.Consulta;
using TORRELIO.Certificado.Sdk.Consulta.Compartilhados;
using TORRELIO.Certificado.Sdk.Consulta.Configuracoes;
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using TORRELIO.Certificado.Sdk.Consulta.Features.Consultas;
using TORRELIO.Certificado.Sdk.Gerenciamento;
using TORRELIO.Certificado.Sdk.Gerenciamento.Configuracoes;
using TORRELIO.Certificado.Sdk.Gerenciamento.Features.Gerenciar;
using TORRELIO.Certificado.Sdk.Gerenciamento.Features.Respostas;
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.Services.DAO;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Util;

namespace JalvaTec.eForms.Services.Business.Certificates
{
    /// <summary>
    /// The installation's certificates, kept by the certificate API: saved through the management
    /// SDK and read through the consult SDK, both pointed at the API of the certificate settings
    /// (ParametersCertificates).
    /// </summary>
    public class CertificatesServiceImpl : ICertificatesService, IBusinessService
    {
        public Task<RespostaGerenciarSdk> SaveCertificate(byte[] certData, string password, string cnpj)
        {
            // Settings are read from the database on every save, so a change to them applies from
            // the next call.
            ConfigCertificatesVO config = GetCertificatesConfig();
            var services = new ServiceCollection();
            services.InicializarCertificadoSdkGerenciamento(new ConfiguracaoSdkGerenciamento
            {
                UrlApiCertificado = WithTrailingSlash(config.UrlWebApi),
                ArmazenamentoCacheEmMinutos = config.ObjectExpirationTimeInMinutes
            });
            // A new provider is built for each save, and nothing from it is kept between calls.
            IGerenciarCertificado manager = services.BuildServiceProvider().GetRequiredService<IGerenciarCertificado>();
            return manager.SalvarCertificado(certData, password, cnpj);
        }

        public IEnumerable<CertificadoSdk> GetCertificates(bool includeExpiredOnes)
        {
            return GetCertificates(CreateConsultProvider(), includeExpiredOnes);
        }

        public X509Certificate2 GetCertificateByNameOrCnpj(string name, bool includeExpiredOne)
        {
            // One provider serves both the listing and the X509 build below.
            ServiceProvider consultProvider = CreateConsultProvider();
            List<CertificadoSdk> certificates = GetCertificates(consultProvider, includeExpiredOne);
            // The job-identifier lookup wins. Only when it finds nothing is the first exact match
            // on Nome or NomeAmigavel used.
            CertificadoSdk found = certificates.GetByJobIdentifier(name)
                ?? certificates.FirstOrDefault(c => c.Nome == name || c.NomeAmigavel == name);
            if (found == null)
                return null;
            // The list carries the encrypted PFX; the X509 is built from it on demand.
            if (found.CertificadoX509 == null)
                consultProvider.GetRequiredService<IGerenciadorCertificado>().ConstruirCertificado(found);
            return found.CertificadoX509;
        }

        private static List<CertificadoSdk> GetCertificates(ServiceProvider consultProvider, bool includeExpiredOnes)
        {
            var answer = consultProvider.GetRequiredService<IConsultarCertificado>().ConsultarTodosOsCertificadosSync();
            // A null answer or a null inner response yields an empty list, so callers get an empty
            // list rather than null.
            List<CertificadoSdk> certificates = answer?.RespostaSdk?.Certificados ?? new List<CertificadoSdk>();
            if (includeExpiredOnes)
                return certificates;
            // The comparison uses local time, and a certificate expiring exactly at DateTime.Now
            // is kept. The filtered result is a new list.
            return certificates.Where(c => c.DataExpiracao >= DateTime.Now).ToList();
        }

        private static ServiceProvider CreateConsultProvider()
        {
            ConfigCertificatesVO config = GetCertificatesConfig();
            var services = new ServiceCollection();
            services.InicializarCertificadoSdkConsulta(new ConfiguracaoSdkConsulta
            {
                UrlApiCertificado = WithTrailingSlash(config.UrlWebApi),
                TempoLimiteRequisicaoEmSegundos = 30,
                ArmazenamentoCacheEmMinutos = config.ObjectExpirationTimeInMinutes
            });
            return services.BuildServiceProvider();
        }

        private static ConfigCertificatesVO GetCertificatesConfig()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            // The connection serves only the DAO read and is disposed before the settings object
            // is returned.
            using (IDbConnection cnn = provider.CreateConnection())
            {
                IConfigDAO dao = (IConfigDAO)provider.GetDAO(DAOConst.ConfigDAO, cnn);
                // When no settings are stored, a new default settings object is returned instead
                // of null.
                return dao.GetConfig<ConfigCertificatesVO>(ParametersType.ParametersCertificates) ?? new ConfigCertificatesVO();
            }
        }

        private static string WithTrailingSlash(string url)
        {
            return url.EndsWith("/") ? url : url + "/";
        }
    }
}

using Microsoft.Extensions.DependencyInjection;
using TORRELIO.CertificadoDigital.Cliente;
using TORRELIO.MicroServico.Base.Criptografia.CriptografiaAES;

namespace TORRELIO.CertificadoDigital.AcessoApi
{
    public static class Inicializacao
    {
        /// <summary>
        /// The client services (030) over the certificate web API at webApiUrl. The store (006)
        /// and IGestorLog must be registered too.
        /// </summary>
        public static IServiceCollection AdicionarAcessoApiCertificadoDigital(this IServiceCollection services, string webApiUrl)
        {
            services.AddSingleton<IHttpClientFactory, HttpClientFactoryImpl>();
            services.AddTransient<IBuscarCertificadoDigitalX509>(c => new BuscarCertificadoDigitalX509Impl(c, webApiUrl));
            services.AddTransient<IBuscarTodosCertificados>(c => new BuscarTodosCertificadosImpl(c, webApiUrl));
            services.AddTransient<IBuscarCadeiasCertificadoras>(c => new BuscarCadeiasCertificadorasImpl(c, webApiUrl));
            services.AddTransient<IBuscarConfiguracaoHsm>(c => new BuscarConfiguracaoHsmImpl(c, webApiUrl));
            services.AddTransient<ISalvarCertificado>(c => new SalvarCertificadoImpl(c, webApiUrl));
            services.AddTransient<ISalvaCertificadoECadeiasCertificadoras>(c => new SalvarCertificadoImpl(c, webApiUrl));
            services.AddTransient<IValidarConexaoApi>(c => new ValidarConexaoApiImpl(c, webApiUrl));
            services.AddTransient<IDesativarCertificado, DesativarCertificadoImpl>();
            services.AddTransient<IGerarAssinatura, GerarAssinaturaImpl>();
            services.AddTransient<IGerarHash, GerarHashImpl>();
            // The certificate API encrypts the PFX and password it sends and takes with this same key (its ChaveCriptografiaAES setting).
            services.AdicionarCriptografiaAES("CHAVE_AES_16_CHR");
            return services;
        }
    }
}

/*
 * Registers the SDK's services in a dependency injection container so callers can resolve
 * IGerenciarCertificado. It adds the base log services, the HttpClient factory, transient
 * implementations, the caller's configuration object and the AES service used to encrypt
 * certificate data.
 */
using Microsoft.Extensions.DependencyInjection;
using TORRELIO.Certificado.Sdk.Gerenciamento.Configuracoes;
using TORRELIO.Certificado.Sdk.Gerenciamento.Features.Gerenciar;
using TORRELIO.Certificado.Sdk.Gerenciamento.Features.Respostas;
using TORRELIO.MicroServico.Base;
using TORRELIO.MicroServico.Base.Criptografia.CriptografiaAES;

namespace TORRELIO.Certificado.Sdk.Gerenciamento
{
    public static class Inicializacao
    {
        public static IServiceCollection InicializarCertificadoSdkGerenciamento(
            this IServiceCollection services,
            ConfiguracaoSdkGerenciamento configuracoes)
        {
            services.AdicionarServicosBaseLog();
            services.AddHttpClient();
            services.AddTransient<IGerenciarCertificado, GerenciarCertificadoImpl>();
            services.AddTransient<IMontarRespostaGerenciar, MontarRespostaGerenciarImpl>();
            // The factory returns the instance passed in. So although it is registered as
            // transient, every resolution shares one object and sees any later change to it.
            services.AddTransient<ConfiguracaoSdkGerenciamento>((c) => configuracoes);
            // The certificate API decrypts the certificate and password with this same key (its ChaveCriptografiaAES setting).
            services.AdicionarCriptografiaAES("CHAVE_AES_16_CHR");

            // Returns the same collection so registrations can be chained.
            return services;
        }
    }
}

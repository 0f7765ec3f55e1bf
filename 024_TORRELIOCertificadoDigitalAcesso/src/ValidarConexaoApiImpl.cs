using Microsoft.Extensions.DependencyInjection;
using TORRELIO.CertificadoDigital.Cliente;
using TORRELIO.MicroServico.Base.Logs;
using System;

namespace TORRELIO.CertificadoDigital.AcessoApi
{
    /// <summary>
    /// Asks the certificate web API whether it is alive; an unreachable API answers false.
    /// </summary>
    internal class ValidarConexaoApiImpl : IValidarConexaoApi
    {
        private readonly IServiceProvider _serviceProvider;
        private readonly string _webApiUrl;
        private INDDLog _log;

        public ValidarConexaoApiImpl(IServiceProvider serviceProvider, string webApiUrl)
        {
            _serviceProvider = serviceProvider;
            _webApiUrl = webApiUrl;
            var gestorLog = _serviceProvider.GetService<IGestorLog>();
            _log = gestorLog.GetLogger<INDDLog>();
        }

        public bool ValidarConexaoApi()
        {
            try
            {
                _log?.Debug($"Validando conexão com a api {_webApiUrl}/api/Public/is-alive");
                return _serviceProvider.GetService<IHttpClientFactory>().Get($"{_webApiUrl}/api/Public/is-alive").Result.IsSuccessStatusCode;
            }
            catch (Exception ex)
            {
                _log?.Debug($"Erro ao comunicar com a WebApi. Ex: {ex.ToString()}");
                return false;
            }
        }
    }
}

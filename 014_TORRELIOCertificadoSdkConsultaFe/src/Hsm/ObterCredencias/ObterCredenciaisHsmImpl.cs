/*
 * Fetches the HSM credentials from an in-memory cache when present, otherwise through a GET to the
 * certificate API using the named HTTP client "clientCertificado". On a success status the JSON
 * body is deserialized, both passwords are decrypted in place, and the result is cached and
 * returned. A non-success status is logged and yields null. Any exception is logged and rethrown
 * as a plain Exception carrying the original message and stack trace.
 */
using Newtonsoft.Json;
using TORRELIO.Certificado.Sdk.Consulta.Configuracoes;
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using TORRELIO.Certificado.Sdk.Consulta.Features.Cache;
using TORRELIO.MicroServico.Base.Criptografia;
using TORRELIO.MicroServico.Base.Logs;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace TORRELIO.Certificado.Sdk.Consulta.Features.Hsm.ObterCredencias
{
    public class ObterCredenciaisHsmImpl : IObterCredenciaisHsm
    {
        private readonly INDDLog _logger;
        private readonly IHttpClientFactory _http;
        private readonly ICacheCertificado _cache;
        private readonly ConfiguracaoSdkConsulta _configuracoes;

        /// <summary>
        /// The logger is resolved once, under the fixed name "SdkAssinaturaCertificado".
        /// </summary>
        public ObterCredenciaisHsmImpl(IGestorLog logger, IHttpClientFactory http, ICacheCertificado cache, ConfiguracaoSdkConsulta configuracoes)
        {
            _logger = logger.GetLogger("SdkAssinaturaCertificado");
            _http = http;
            _cache = cache;
            _configuracoes = configuracoes;
        }

        /// <summary>
        /// Has three outcomes: credentials (cached or fresh), null for an HTTP error status, or an
        /// exception for transport, parsing or decryption failures.
        /// </summary>
        public async Task<CredenciasHsmDto> ObterCredenciaisHsm()
        {
            try
            {
                _logger?.Info("Buscando credencias do Hsm no cofre do windows");

                // A cache hit returns before any request and skips the success log at the end.
                var credenciasEmCache = _cache.BuscaCredenciaisHsmEmCache();
                if (credenciasEmCache != null)
                {
                    return credenciasEmCache;
                }

                // The named client must be registered with a base address, because the path below
                // is relative and is resolved against it.
                var client = _http.CreateClient("clientCertificado");
                var uri = $"api/Certificado/BuscarCredenciaisHsmAsync";
                var httpRequest = new HttpRequestMessage(HttpMethod.Get, uri);
                // The request URI is still relative at this point, so the log shows only the path,
                // not the full address.
                _logger?.Debug($"Realizando chamada na api de certificado com a Url: {httpRequest.RequestUri} para obter as credenciais do HSM");
                var respostaApi = await client.SendAsync(httpRequest).ConfigureAwait(false);

                var credenciasHsm = new CredenciasHsmDto();

                if (respostaApi.IsSuccessStatusCode)
                {
                    var conteudo = await respostaApi.Content.ReadAsStringAsync().ConfigureAwait(false);
                    credenciasHsm = JsonConvert.DeserializeObject<CredenciasHsmDto>(conteudo);
                    // Decryption runs before caching, so what goes into the cache holds the
                    // decrypted passwords.
                    DescriptografarDadosHsm(credenciasHsm);
                    _cache.AdicionaCredenciaisHsmEmCache(credenciasHsm);
                }
                else
                {
                    var conteudo = await respostaApi.Content.ReadAsStringAsync();
                    // An empty error body falls back to the status text, so a 404 with no body
                    // logs "Not Found".
                    if (string.IsNullOrEmpty(conteudo))
                    {
                        conteudo = respostaApi.ReasonPhrase;
                    }

                    _logger?.Error($"Consulta das credenciais do HSM finalizada com erro: {conteudo}");
                    return null;
                }

                _logger?.Info("Credencias do Hsm buscadas com sucesso na api de certificados");
                return credenciasHsm;
            }
            catch (Exception e)
            {
                _logger?.Error($"Ocorreu um erro ao buscar as credencias do Hsm na api de certificados: {e.Message} - {e.StackTrace}");
                // The original exception type is lost, and callers receive a plain Exception whose
                // message includes the stack trace.
                throw new Exception($"Ocorreu um erro ao buscar as credencias do Hsm na api de certificados: {e.Message} - {e.StackTrace}");
            }
        }

        /// <summary>
        /// Mutates the DTO it is given, replacing both password fields with their decrypted values.
        /// </summary>
        private void DescriptografarDadosHsm(CredenciasHsmDto configuracoesHsmApi)
        {
            configuracoesHsmApi.SenhaLeitura = CriptografiaPadrao.Descriptografar(configuracoesHsmApi.SenhaLeitura);
            configuracoesHsmApi.SenhaPersistencia = CriptografiaPadrao.Descriptografar(configuracoesHsmApi.SenhaPersistencia);
        }
    }
}

/*
 * Looks up digital certificates for a CNPJ through a remote certificate API, with a local
 * certificate store and an in-memory cache as fallbacks. Each single-certificate query follows the
 * same path: it checks the cache, calls the API through the named HttpClient "clientCertificado",
 * and deserializes the JSON body into CertificadoSdk. It then builds the X509 certificate,
 * fetching bytes from an HSM when the API data calls for it. Only a certificate that builds
 * successfully is cached. A non-success status, an empty body, a failed build or any exception
 * falls back to the store lookup; an error response is built only when the store also has nothing.
 * The list queries merge API results with store results, and every async query has a blocking Sync
 * twin.
 */
using TORRELIO.Certificado.Sdk.Consulta.Compartilhados;
using TORRELIO.Certificado.Sdk.Consulta.Configuracoes;
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using TORRELIO.Certificado.Sdk.Consulta.Features.Cache;
using TORRELIO.Certificado.Sdk.Consulta.Features.Hsm.AssociarCertificado;
using TORRELIO.Certificado.Sdk.Consulta.Features.Respostas;
using TORRELIO.Certificado.Sdk.Consulta.Features.Store.BuscarCertificadoStore;
using TORRELIO.MicroServico.Base.Criptografia.CriptografiaAES;
using TORRELIO.MicroServico.Base.Logs;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace TORRELIO.Certificado.Sdk.Consulta.Features.Consultas
{
    /// <summary>
    /// Every public async query has a Sync counterpart that runs it on the thread pool and blocks
    /// for the result, so callers without async support get the same behaviour.
    /// </summary>
    public class ConsultarCertificadoImpl : IConsultarCertificado
    {
        /// <summary>
        /// Every call goes through the null-conditional operator, so a null logger from GetLogger
        /// only silences logging and never fails a query.
        /// </summary>
        private readonly INDDLog _logger;
        /// <summary>
        /// Every API call creates the named client "clientCertificado", whose base address and
        /// timeout come from its registration; the relative URLs below depend on that base address.
        /// </summary>
        private readonly IHttpClientFactory _http;
        /// <summary>
        /// Keyed by the CNPJ string the caller passed, or by the certificate's own Cnpj for store
        /// hits; company and certificate CNPJs share the same key space.
        /// </summary>
        private readonly ICacheCertificado _cache;
        private readonly IMontarRespostaCertificado _resposta;
        /// <summary>
        /// Read only to build log text (UrlApiCertificado); requests themselves rely on the
        /// client's base address.
        /// </summary>
        private readonly ConfiguracaoSdkConsulta _configuracoes;
        private readonly IAssociarCertificadoContainer _associarCertificado;
        /// <summary>
        /// Supplies certificate bytes for API records that UtilizaHsm flags; those bytes feed the
        /// two-argument ConstruirCertificado overload.
        /// </summary>
        private readonly IBuscarCertificadoPorChaveHsm _buscarCertificadoHsm;
        /// <summary>
        /// Used both for single-certificate fallbacks by CNPJ and for adding store certificates to
        /// the list and expiring-certificate results.
        /// </summary>
        private readonly IBuscarCertificadoStore _buscarCertificadoStore;
        private readonly ICriptografiaAES _criptografiaAES;
        /// <summary>
        /// UtilizaHsm picks the HSM path, and ConstruirCertificado returns whether the certificate
        /// was built; that bool decides between caching and the store fallback.
        /// </summary>
        private readonly IGerenciadorCertificado _gerenciadorCertificado;

        /// <summary>
        /// Only stores the injected services; the logger is resolved once here under the name
        /// "SdkConsultaCertificado" and reused by every query.
        /// </summary>
        public ConsultarCertificadoImpl(
            IGestorLog logger,
            IHttpClientFactory http,
            ICacheCertificado cache,
            IMontarRespostaCertificado resposta,
            IAssociarCertificadoContainer associarCertificado,
            IBuscarCertificadoPorChaveHsm buscarCertificadoHsm,
            IBuscarCertificadoStore buscarCertificadoStore,
            ICriptografiaAES criptografiaAES,
            IGerenciadorCertificado gerenciadorCertificado,
            ConfiguracaoSdkConsulta configuracoes)
        {
            _http = http;
            _logger = logger.GetLogger("SdkConsultaCertificado");
            _cache = cache;
            _associarCertificado = associarCertificado;
            _configuracoes = configuracoes;
            _resposta = resposta;
            _buscarCertificadoHsm = buscarCertificadoHsm;
            _buscarCertificadoStore = buscarCertificadoStore;
            _gerenciadorCertificado = gerenciadorCertificado;
            _criptografiaAES = criptografiaAES;
        }

        /// <summary>
        /// Full lookup by company CNPJ, including the HSM path. It returns as soon as one source
        /// yields a result: cache, then API plus build, then the store. Failures never escape as
        /// exceptions; they come back as an error response built by _resposta.
        /// </summary>
        public async Task<RespostaCertificadoSdk> ConsultarCertificadoPorCnpj(string cnpjEmpresa)
        {
            try
            {
                _logger?.Info("Iniciando consulta do certificado com o Cnpj " + cnpjEmpresa);

                // Cache hit requires a built X509; a null entry or an entry whose CertificadoX509
                // is still null falls through to the API call.
                var cacheUsuario = _cache.BuscaEmCache(cnpjEmpresa);
                if (cacheUsuario?.CertificadoX509 != null)
                {
                    return _resposta.MontarRetornoCertificado(cacheUsuario);
                }

                var client = _http.CreateClient("clientCertificado");

                // The relative URL is resolved against the client's base address, e.g. cnpjEmpresa
                // "12345678000190" gives
                // api/Certificado/BuscarCertificadoPorCnpjAsync?cnpjEmpresa=12345678000190;
                // without a base address SendAsync throws and the general catch below takes over.
                var url = $@"api/Certificado/BuscarCertificadoPorCnpjAsync?cnpjEmpresa={cnpjEmpresa}";
                var request = new HttpRequestMessage(HttpMethod.Get, url);

                _logger?.Debug($"Realizando chamada na api de certificado com a Url: {_configuracoes.UrlApiCertificado}{request.RequestUri} para o Cnpj {cnpjEmpresa}");

                CertificadoSdk certificadoApi;
                // ResponseHeadersRead returns once headers arrive, so the body is read as a stream
                // below; that read must stay inside this using, before the response is disposed.
                using (var respostaApi = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false))
                {
                    _logger?.Debug("Resposta obtida da API de certificado");

                    // Any non-2xx status skips the body entirely; a non-null store result is
                    // returned as is, which includes an expiry error from ValidarRetornoStore.
                    if (!respostaApi.IsSuccessStatusCode)
                    {
                        _logger?.Debug("Retorno da API sem sucesso, tentando consultar certificado na Store do Windows");
                        var certificadoStore = BuscarCertificadoNaStore(cnpjEmpresa);
                        if (certificadoStore != null) return certificadoStore;
                        return _resposta.MontarRetornoCertificadoErro("Não foi possível obter o certificado da Store do Windows");
                    }

                    _logger?.Debug("Lendo resposta");
                    // Streaming the body straight into JsonTextReader avoids buffering it as one
                    // string; an empty body or a JSON null leaves certificadoApi null, which the
                    // check below handles.
                    using (Stream stream = await respostaApi.Content.ReadAsStreamAsync().ConfigureAwait(false))
                    using (StreamReader sr = new StreamReader(stream))
                    using (JsonTextReader reader = new JsonTextReader(sr))
                    {
                        JsonSerializer serializer = JsonSerializer.CreateDefault();
                        certificadoApi = serializer.Deserialize<CertificadoSdk>(reader);
                    }
                    _logger?.Debug("Resposta obtida com sucesso");
                }

                // A null deserialization result is treated like a failed call: store first, then a
                // specific "invalid response" error.
                if (certificadoApi == null)
                {
                    _logger?.Debug("Resposta da API inválida, tentando consultar certificado na Store do Windows");
                    var certStore = BuscarCertificadoNaStore(cnpjEmpresa);
                    if (certStore != null) return certStore;
                    return _resposta.MontarRetornoCertificadoErro("Resposta da api de certificados está invalida");
                }

                _logger?.Debug("Verificando se existe HSM");

                bool valido;
                // HSM-backed records need their bytes fetched before building; other records are
                // built from the API data alone.
                if (_gerenciadorCertificado.UtilizaHsm(certificadoApi))
                {
                    var bytesCertificado = await _buscarCertificadoHsm.BuscarCertificado(certificadoApi).ConfigureAwait(false);

                    valido = _gerenciadorCertificado.ConstruirCertificado(certificadoApi, bytesCertificado);

                    if (valido)
                    {
                        // Association runs only after a successful build, so a failed HSM build
                        // never gets associated and instead falls to the store below.
                        _associarCertificado.AssociarCertificadoHsm(certificadoApi, cnpjEmpresa);
                    }
                }
                else
                {
                    _logger?.Debug("Construindo certificado");
                    valido = _gerenciadorCertificado.ConstruirCertificado(certificadoApi);
                }

                // Both branches meet here, so a build failure on the HSM path and on the plain
                // path share the same store fallback.
                if (!valido)
                {
                    _logger?.Debug("Certificado retornado da API inválido, tentando consultar certificado na Store do Windows");
                    var certificadoStore = BuscarCertificadoNaStore(cnpjEmpresa);
                    if (certificadoStore != null) return certificadoStore;
                    return _resposta.MontarRetornoCertificadoErro("Não foi possível obter o certificado da Store do Windows");
                }

                // Caching happens only after a successful build, which keeps the cache hit test
                // above (CertificadoX509 != null) meaningful on the next call.
                _cache.AdicionaEmCache(certificadoApi, cnpjEmpresa);

                _logger?.Debug("Consulta do certificado com o Cnpj " + cnpjEmpresa + " finalizada com sucesso");
                return _resposta.MontarRetornoCertificado(certificadoApi);
            }
            catch (TaskCanceledException)
            {
                // HttpClient reports its timeout as TaskCanceledException; this catch must stay
                // before the general Exception catch. The store is tried first, so a store hit
                // returns without logging the timeout.
                var certificadoStore = BuscarCertificadoNaStore(cnpjEmpresa);
                if (certificadoStore != null) return certificadoStore;
                _logger?.Error("Ocorreu um erro na consulta do certificado com o Cnpj " + cnpjEmpresa + ": A operação foi cancelada devido a configuraçao de Timeout");
                return _resposta.MontarRetornoCertificadoErro("Ocorreu um erro na consulta do certificado com o Cnpj " + cnpjEmpresa + ": A operação foi cancelada devido a configuraçao de Timeout");
            }
            catch (Exception ex)
            {
                // Any other failure, including errors thrown by the HSM, build or association
                // services, gets the same store-first handling; only the message text differs from
                // the timeout case.
                var certificadoStore = BuscarCertificadoNaStore(cnpjEmpresa);
                if (certificadoStore != null) return certificadoStore;
                _logger?.Error("Ocorreu um erro na consulta do certificado com o Cnpj " + cnpjEmpresa + ": " + ex.Message + " - " + ex.StackTrace);
                return _resposta.MontarRetornoCertificadoErro("Ocorreu um erro na consulta do certificado com o Cnpj " + cnpjEmpresa + ": " + ex.Message);
            }
        }

        /// <summary>
        /// Task.Run moves the async lookup onto the thread pool before blocking, and
        /// GetAwaiter().GetResult() rethrows the original exception rather than an
        /// AggregateException; in practice the lookup catches its own errors.
        /// </summary>
        public RespostaCertificadoSdk ConsultarCertificadoPorCnpjSync(string cnpjEmpresa)
        {
            return Task.Run(() => ConsultarCertificadoPorCnpj(cnpjEmpresa)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Same flow as ConsultarCertificadoPorCnpj, but UtilizaHsm is never consulted; every
        /// record is built with the single-argument ConstruirCertificado, and no HSM association
        /// takes place.
        /// </summary>
        public async Task<RespostaCertificadoSdk> ConsultarCertificadoSemHsmPorCnpj(string cnpjEmpresa)
        {
            try
            {
                _logger?.Info("Iniciando consulta do certificado com o Cnpj " + cnpjEmpresa);

                var cacheUsuario = _cache.BuscaEmCache(cnpjEmpresa);
                if (cacheUsuario?.CertificadoX509 != null)
                {
                    return _resposta.MontarRetornoCertificado(cacheUsuario);
                }

                var client = _http.CreateClient("clientCertificado");

                var url = $@"api/Certificado/BuscarCertificadoPorCnpjAsync?cnpjEmpresa={cnpjEmpresa}";
                var request = new HttpRequestMessage(HttpMethod.Get, url);

                _logger?.Debug($"Realizando chamada na api de certificado com a Url: {_configuracoes.UrlApiCertificado}{request.RequestUri} para o Cnpj {cnpjEmpresa}");

                CertificadoSdk certificadoApi;
                using (var respostaApi = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false))
                {
                    _logger?.Debug("Resposta obtida da API de certificado");

                    if (!respostaApi.IsSuccessStatusCode)
                    {
                        _logger?.Debug("Retorno da API sem sucesso, tentando consultar certificado na Store do Windows");
                        var certificadoStore = BuscarCertificadoNaStore(cnpjEmpresa);
                        if (certificadoStore != null) return certificadoStore;
                        return _resposta.MontarRetornoCertificadoErro("Não foi possível obter o certificado da Store do Windows");
                    }

                    _logger?.Debug("Lendo resposta");
                    using (Stream stream = await respostaApi.Content.ReadAsStreamAsync().ConfigureAwait(false))
                    using (StreamReader sr = new StreamReader(stream))
                    using (JsonTextReader reader = new JsonTextReader(sr))
                    {
                        JsonSerializer serializer = JsonSerializer.CreateDefault();
                        certificadoApi = serializer.Deserialize<CertificadoSdk>(reader);
                    }
                }

                if (certificadoApi == null)
                {
                    _logger?.Debug("Resposta da API inválida, tentando consultar certificado na Store do Windows");
                    var certStore = BuscarCertificadoNaStore(cnpjEmpresa);
                    if (certStore != null) return certStore;
                    return _resposta.MontarRetornoCertificadoErro("Resposta da api de certificados está invalida");
                }

                _logger?.Debug("Construindo certificado");
                // A record that needs HSM bytes is still built here without them, and its success
                // or failure is taken from ConstruirCertificado alone.
                if (!_gerenciadorCertificado.ConstruirCertificado(certificadoApi))
                {
                    _logger?.Debug("Certificado retornado da API inválido, tentando consultar certificado na Store do Windows");
                    var certificadoStore = BuscarCertificadoNaStore(cnpjEmpresa);
                    if (certificadoStore != null) return certificadoStore;
                    return _resposta.MontarRetornoCertificadoErro("Não foi possível obter o certificado da Store do Windows");
                }

                _cache.AdicionaEmCache(certificadoApi, cnpjEmpresa);

                _logger?.Info("Consulta do certificado com o Cnpj " + cnpjEmpresa + " finalizada com sucesso");
                return _resposta.MontarRetornoCertificado(certificadoApi);
            }
            catch (TaskCanceledException)
            {
                var certificadoStore = BuscarCertificadoNaStore(cnpjEmpresa);
                if (certificadoStore != null) return certificadoStore;
                _logger?.Error("Ocorreu um erro na consulta do certificado com o Cnpj " + cnpjEmpresa + ": A operação foi cancelada devido a configuraçao de Timeout");
                return _resposta.MontarRetornoCertificadoErro("Ocorreu um erro na consulta do certificado com o Cnpj " + cnpjEmpresa + ": A operação foi cancelada devido a configuraçao de Timeout");
            }
            catch (Exception ex)
            {
                var certificadoStore = BuscarCertificadoNaStore(cnpjEmpresa);
                if (certificadoStore != null) return certificadoStore;
                _logger?.Error("Ocorreu um erro na consulta do certificado com o Cnpj " + cnpjEmpresa + ": " + ex.Message + " - " + ex.StackTrace);
                return _resposta.MontarRetornoCertificadoErro("Ocorreu um erro na consulta do certificado com o Cnpj " + cnpjEmpresa + ": " + ex.Message);
            }
        }

        public RespostaCertificadoSdk ConsultarCertificadoSemHsmPorCnpjSync(string cnpjEmpresa)
        {
            return Task.Run(() => ConsultarCertificadoSemHsmPorCnpj(cnpjEmpresa)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Queries the API by the certificate's own CNPJ instead of the company CNPJ, without the
        /// HSM path; the cache and store are keyed by that certificate CNPJ.
        /// </summary>
        public async Task<RespostaCertificadoSdk> ConsultarCertificadoSemHsmPorCnpjCertificado(string cnpjCertificado)
        {
            try
            {
                _logger?.Info("Iniciando consulta do certificado com o Cnpj " + cnpjCertificado);

                // A certificate cached earlier under the same string by a company-CNPJ lookup is
                // returned here too, since both kinds of key share one cache.
                var cacheUsuario = _cache.BuscaEmCache(cnpjCertificado);
                if (cacheUsuario?.CertificadoX509 != null)
                {
                    return _resposta.MontarRetornoCertificado(cacheUsuario);
                }

                var client = _http.CreateClient("clientCertificado");

                // Uses the BuscarCertificadoPorCnpjCertificadoAsync endpoint with the query
                // parameter cnpjCertificado, e.g.
                // api/Certificado/BuscarCertificadoPorCnpjCertificadoAsync?cnpjCertificado=12345678000190.
                var url = $@"api/Certificado/BuscarCertificadoPorCnpjCertificadoAsync?cnpjCertificado={cnpjCertificado}";
                var request = new HttpRequestMessage(HttpMethod.Get, url);

                _logger?.Debug($"Realizando chamada na api de certificado com a Url: {_configuracoes.UrlApiCertificado}{request.RequestUri} para o Cnpj {cnpjCertificado}");

                CertificadoSdk certificadoApi;
                using (var respostaApi = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false))
                {
                    _logger?.Debug("Resposta obtida da API de certificado");

                    if (!respostaApi.IsSuccessStatusCode)
                    {
                        _logger?.Debug("Retorno da API sem sucesso, tentando consultar certificado na Store do Windows");
                        var certificadoStore = BuscarCertificadoNaStore(cnpjCertificado);
                        if (certificadoStore != null) return certificadoStore;
                        return _resposta.MontarRetornoCertificadoErro("Não foi possível obter o certificado da Store do Windows");
                    }

                    using (Stream stream = await respostaApi.Content.ReadAsStreamAsync().ConfigureAwait(false))
                    using (StreamReader sr = new StreamReader(stream))
                    using (JsonTextReader reader = new JsonTextReader(sr))
                    {
                        JsonSerializer serializer = JsonSerializer.CreateDefault();
                        certificadoApi = serializer.Deserialize<CertificadoSdk>(reader);
                    }
                }

                if (certificadoApi == null)
                {
                    _logger?.Debug("Resposta da API inválida, tentando consultar certificado na Store do Windows");
                    var certStore = BuscarCertificadoNaStore(cnpjCertificado);
                    if (certStore != null) return certStore;
                    return _resposta.MontarRetornoCertificadoErro("Resposta da api de certificados está invalida");
                }

                // Built without HSM bytes, matching the other "SemHsm" lookup; a false result goes
                // to the store fallback.
                if (!_gerenciadorCertificado.ConstruirCertificado(certificadoApi))
                {
                    _logger?.Debug("Certificado retornado da API inválido, tentando consultar certificado na Store do Windows");
                    var certificadoStore = BuscarCertificadoNaStore(cnpjCertificado);
                    if (certificadoStore != null) return certificadoStore;
                    return _resposta.MontarRetornoCertificadoErro("Não foi possível obter o certificado da Store do Windows");
                }

                _cache.AdicionaEmCache(certificadoApi, cnpjCertificado);

                _logger?.Debug("Consulta do certificado com o Cnpj " + cnpjCertificado + " finalizada com sucesso");
                return _resposta.MontarRetornoCertificado(certificadoApi);
            }
            catch (TaskCanceledException)
            {
                var certificadoStore = BuscarCertificadoNaStore(cnpjCertificado);
                if (certificadoStore != null) return certificadoStore;
                _logger?.Error("Ocorreu um erro na consulta do certificado com o Cnpj " + cnpjCertificado + ": A operação foi cancelada devido a configuraçao de Timeout");
                return _resposta.MontarRetornoCertificadoErro("Ocorreu um erro na consulta do certificado com o Cnpj " + cnpjCertificado + ": A operação foi cancelada devido a configuraçao de Timeout");
            }
            catch (Exception ex)
            {
                var certificadoStore = BuscarCertificadoNaStore(cnpjCertificado);
                if (certificadoStore != null) return certificadoStore;
                _logger?.Error("Ocorreu um erro na consulta do certificado com o Cnpj " + cnpjCertificado + ": " + ex.Message + " - " + ex.StackTrace);
                return _resposta.MontarRetornoCertificadoErro("Ocorreu um erro na consulta do certificado com o Cnpj " + cnpjCertificado + ": " + ex.Message);
            }
        }

        public RespostaCertificadoSdk ConsultarCertificadoSemHsmPorCnpjCertificadoSync(string cnpjCertificado)
        {
            return Task.Run(() => ConsultarCertificadoSemHsmPorCnpjCertificado(cnpjCertificado)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Lookup by certificate CNPJ that does include the HSM path, and that associates through
        /// AssociarCertificadoHsmComStore rather than AssociarCertificadoHsm.
        /// </summary>
        public async Task<RespostaCertificadoSdk> ConsultarCertificadoComStorePorCnpjCertificado(string cnpjCertificado)
        {
            try
            {
                _logger?.Info("Iniciando consulta do certificado com o Cnpj " + cnpjCertificado);

                var cacheUsuario = _cache.BuscaEmCache(cnpjCertificado);
                if (cacheUsuario?.CertificadoX509 != null)
                {
                    return _resposta.MontarRetornoCertificado(cacheUsuario);
                }

                var client = _http.CreateClient("clientCertificado");

                var url = $@"api/Certificado/BuscarCertificadoPorCnpjCertificadoAsync?cnpjCertificado={cnpjCertificado}";
                var request = new HttpRequestMessage(HttpMethod.Get, url);

                _logger?.Debug($"Realizando chamada na api de certificado com a Url: {_configuracoes.UrlApiCertificado}{request.RequestUri} para o Cnpj {cnpjCertificado}");

                CertificadoSdk certificadoApi;
                using (var respostaApi = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false))
                {
                    _logger?.Debug("Resposta obtida da API de certificado");

                    if (!respostaApi.IsSuccessStatusCode)
                    {
                        _logger?.Debug("Retorno da API sem sucesso, tentando consultar certificado na Store do Windows");
                        var certificadoStore = BuscarCertificadoNaStore(cnpjCertificado);
                        if (certificadoStore != null) return certificadoStore;
                        return _resposta.MontarRetornoCertificadoErro("Não foi possível obter o certificado da Store do Windows");
                    }

                    using (Stream stream = await respostaApi.Content.ReadAsStreamAsync().ConfigureAwait(false))
                    using (StreamReader sr = new StreamReader(stream))
                    using (JsonTextReader reader = new JsonTextReader(sr))
                    {
                        JsonSerializer serializer = JsonSerializer.CreateDefault();
                        certificadoApi = serializer.Deserialize<CertificadoSdk>(reader);
                    }
                }

                if (certificadoApi == null)
                {
                    _logger?.Debug("Resposta da API inválida, tentando consultar certificado na Store do Windows");
                    var certStore = BuscarCertificadoNaStore(cnpjCertificado);
                    if (certStore != null) return certStore;
                    return _resposta.MontarRetornoCertificadoErro("Resposta da api de certificados está invalida");
                }

                bool valido;
                if (_gerenciadorCertificado.UtilizaHsm(certificadoApi))
                {
                    // If the HSM fetch throws, no build or association happens; the general catch
                    // then tries the store.
                    var bytesCertificado = await _buscarCertificadoHsm.BuscarCertificado(certificadoApi).ConfigureAwait(false);

                    valido = _gerenciadorCertificado.ConstruirCertificado(certificadoApi, bytesCertificado);

                    if (valido)
                    {
                        // Runs only on a successful HSM build and with the certificate CNPJ as
                        // key, which distinguishes it from the company-CNPJ association in
                        // ConsultarCertificadoPorCnpj.
                        _associarCertificado.AssociarCertificadoHsmComStore(certificadoApi, cnpjCertificado);
                    }
                }
                else
                {
                    valido = _gerenciadorCertificado.ConstruirCertificado(certificadoApi);
                }

                if (!valido)
                {
                    _logger?.Debug("Certificado retornado da API inválido, tentando consultar certificado na Store do Windows");
                    var certificadoStore = BuscarCertificadoNaStore(cnpjCertificado);
                    if (certificadoStore != null) return certificadoStore;
                    return _resposta.MontarRetornoCertificadoErro("Não foi possível obter o certificado da Store do Windows");
                }

                _cache.AdicionaEmCache(certificadoApi, cnpjCertificado);

                _logger?.Info("Consulta do certificado com o Cnpj " + cnpjCertificado + " finalizada com sucesso");
                return _resposta.MontarRetornoCertificado(certificadoApi);
            }
            catch (TaskCanceledException)
            {
                var certificadoStore = BuscarCertificadoNaStore(cnpjCertificado);
                if (certificadoStore != null) return certificadoStore;
                _logger?.Error("Ocorreu um erro na consulta do certificado com o Cnpj " + cnpjCertificado + ": A operação foi cancelada devido a configuraçao de Timeout");
                return _resposta.MontarRetornoCertificadoErro("Ocorreu um erro na consulta do certificado com o Cnpj " + cnpjCertificado + ": A operação foi cancelada devido a configuraçao de Timeout");
            }
            catch (Exception ex)
            {
                var certificadoStore = BuscarCertificadoNaStore(cnpjCertificado);
                if (certificadoStore != null) return certificadoStore;
                _logger?.Error("Ocorreu um erro na consulta do certificado com o Cnpj " + cnpjCertificado + ": " + ex.Message + " - " + ex.StackTrace);
                return _resposta.MontarRetornoCertificadoErro("Ocorreu um erro na consulta do certificado com o Cnpj " + cnpjCertificado + ": " + ex.Message);
            }
        }

        public RespostaCertificadoSdk ConsultarCertificadoComStorePorCnpjCertificadoSync(string cnpjCertificado)
        {
            return Task.Run(() => ConsultarCertificadoComStorePorCnpjCertificado(cnpjCertificado)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Two-stage lookup: by company CNPJ through the full HSM path, then by certificate CNPJ
        /// through the ComStore variant. Each stage already includes its own cache and store
        /// fallbacks.
        /// </summary>
        public async Task<RespostaCertificadoSdk> ConsultarCertificadoApiComStore(string cnpjEmpresa, string cnpjCertificado)
        {
            _logger?.Info("Iniciando consulta do certificado com o Cnpj da empresa: " + cnpjEmpresa);

            // Each stage blocks the calling thread until it completes; a response with Sucesso
            // false, including an expiry error from the store, moves on to the next stage.
            var respostaReqCnpjEmpresa = Task.Run(() => ConsultarCertificadoPorCnpj(cnpjEmpresa)).GetAwaiter().GetResult();
            if (respostaReqCnpjEmpresa.Sucesso) return respostaReqCnpjEmpresa;

            _logger?.Info("Consulta por Cnpj da empresa falhou, iniciando consulta do certificado com o Cnpj do certificado: " + cnpjCertificado);

            // Reached only when the company-CNPJ lookup did not succeed; its error response is
            // discarded rather than returned.
            var respostaReqCnpjCertificado = Task.Run(() => ConsultarCertificadoComStorePorCnpjCertificado(cnpjCertificado)).GetAwaiter().GetResult();
            if (respostaReqCnpjCertificado.Sucesso) return respostaReqCnpjCertificado;

            // Neither stage's own error text is passed on; the caller only gets this combined
            // message.
            return _resposta.MontarRetornoCertificadoErro("Não foi possível obter o certificado pelo cnpj da empresa e cnpj do certificado, verifique se o certificado está valido.");
        }

        public RespostaCertificadoSdk ConsultarCertificadoApiComStoreSync(string cnpjEmpresa, string cnpjCertificado)
        {
            return Task.Run(() => ConsultarCertificadoApiComStore(cnpjEmpresa, cnpjCertificado)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Returns the API's certificate list merged with store certificates. Both a failed status
        /// and any non-timeout exception fall back to store certificates alone, while a timeout
        /// returns an error.
        /// </summary>
        public async Task<RespostaCertificadosSdk> ConsultarTodosOsCertificados()
        {
            try
            {
                _logger?.Info("Iniciando consulta de todos os certificados");

                var client = _http.CreateClient("clientCertificado");

                var url = $@"api/Certificado/BuscarCertificadosAsync";
                var request = new HttpRequestMessage(HttpMethod.Get, url);

                _logger?.Debug($"Realizando chamada na api de certificado com a Url: {request.RequestUri}");

                CertificadosSdk certificados;
                // Starts as an empty CertificadosSdk so the failure path below always hands a
                // concrete object to the store service.
                CertificadosSdk certificadosRetornar = new CertificadosSdk();
                using (var respostaApi = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false))
                {
                    _logger?.Debug("Resposta obtida da API de certificado");

                    if (!respostaApi.IsSuccessStatusCode)
                    {
                        _logger?.Debug("Retorno da API sem sucesso, tentando consultar certificados na Store do Windows");
                        // On a non-success status the result contains store certificates only;
                        // this is reported as a normal certificates response even when the store
                        // adds none.
                        certificadosRetornar = _buscarCertificadoStore.AdicionarCertificadosStore(new CertificadosSdk());

                        return _resposta.MontarRetornoCertificados(certificadosRetornar);
                    }

                    using (Stream stream = await respostaApi.Content.ReadAsStreamAsync().ConfigureAwait(false))
                    using (StreamReader sr = new StreamReader(stream))
                    using (JsonTextReader reader = new JsonTextReader(sr))
                    {
                        JsonSerializer serializer = JsonSerializer.CreateDefault();
                        certificados = serializer.Deserialize<CertificadosSdk>(reader);
                    }
                }

                _logger?.Info("Procurando certificados na Store do Windows");
                // Store certificates are added to whatever the API returned, including a null
                // deserialization result.
                certificadosRetornar = _buscarCertificadoStore.AdicionarCertificadosStore(certificados);

                // An error comes back only when both sources are empty: the merged list has no
                // entries and the API body deserialized to null. An empty but non-null API list
                // with no store certificates returns an empty success.
                if (certificadosRetornar.Certificados.Count == 0 && certificados == null)
                {
                    return _resposta.MontarRetornoCertificadosErro("Resposta da api de certificados está invalida");
                }

                _logger?.Info("Consulta de todos os certificados finalizada com sucesso");
                return _resposta.MontarRetornoCertificados(certificadosRetornar);
            }
            catch (TaskCanceledException)
            {
                // Unlike the single-certificate queries and the general catch below, a timeout
                // here returns an error without consulting the store.
                _logger?.Error($"Ocorreu um erro na consulta dos certificados: A operação foi cancelada devido a configuraçao de Timeout");
                return _resposta.MontarRetornoCertificadosErro("Ocorreu um erro na consulta dos certificados: A operação foi cancelada devido a configuraçao de Timeout");
            }
            catch (Exception ex)
            {
                _logger?.Error($"Ocorreu um erro na consulta dos certificados na API: {ex.Message} - {ex.StackTrace}");
                _logger?.Debug($"Retorno da API sem sucesso, tentando consultar certificados na Store do Windows");
                // Any other failure, including a deserialization error, yields a store-only list
                // built from an empty CertificadosSdk.
                CertificadosSdk certificadosRetornar = new CertificadosSdk();
                certificadosRetornar = _buscarCertificadoStore.AdicionarCertificadosStore(new CertificadosSdk());

                return _resposta.MontarRetornoCertificados(certificadosRetornar);
            }
        }

        public RespostaCertificadosSdk ConsultarTodosOsCertificadosSync()
        {
            return Task.Run(() => ConsultarTodosOsCertificados()).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Health check against the API's is-alive endpoint; true only for a non-null 2xx response,
        /// and every exception maps to false instead of propagating.
        /// </summary>
        public async Task<bool> ValidarConexaoApiCertificado()
        {
            try
            {
                _logger?.Info("Validando conexão com a api de certificados para a url " + _configuracoes.UrlApiCertificado);

                var client = _http.CreateClient("clientCertificado");

                var url = $@"api/Public/is-alive";
                var request = new HttpRequestMessage(HttpMethod.Get, url);

                // The default completion option buffers the whole response before returning, which
                // is enough for a status-only check.
                var resposta = await client.SendAsync(request).ConfigureAwait(false);

                _logger?.Info("Validação de conexão com a api de certificados para a url " + _configuracoes.UrlApiCertificado + " finalizada com sucesso");

                // A non-2xx status returns false without going through either catch block.
                if (resposta != null && resposta.IsSuccessStatusCode)
                {
                    return true;
                }

                return false;
            }
            catch (TaskCanceledException)
            {
                _logger?.Error($"Ocorreu um erro na validação de conexão com a api de certificados: A operação foi cancelada devido a configuraçao de Timeout");
                return false;
            }
            catch (Exception ex)
            {
                _logger?.Error($"Ocorreu um erro na validação de conexão com a api de certificados: {ex.Message} - {ex.StackTrace}");
                return false;
            }
        }

        public bool ValidarConexaoApiCertificadoSync()
        {
            return Task.Run(() => ValidarConexaoApiCertificado()).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Lists certificates expiring within the filter window, optionally including already
        /// expired ones. It merges API results with store certificates via
        /// AdicionarCertificadosExpiradosStore, and on API failure it falls back to the store
        /// before reporting the API's error text.
        /// </summary>
        public async Task<RespostaCertificadosExpirandoSdk> ConsultarCertificadosExpirando(EnumTempoExpirar filtroExpirar, bool incluirExpirados)
        {
            try
            {
                var expirados = incluirExpirados ? "incluindo certificados expirados" : "";
                // Casting the enum to int puts its numeric value in the log, e.g. a member with
                // value 30 logs "próximos 30 dias".
                _logger?.Info($"Iniciando consulta de certificados a vencer nos próximos {(int)filtroExpirar} dias {expirados}");

                var client = _http.CreateClient("clientCertificado");

                // Interpolating an enum writes its member name, not its number, and a bool writes
                // "True" or "False"; e.g. incluirExpirados true gives incluirExpirados=True in the
                // query string.
                var url = $@"api/Certificado/BuscarCertificadoExpirandoAsync?filtroExpirar={filtroExpirar}&incluirExpirados={incluirExpirados}";
                var request = new HttpRequestMessage(HttpMethod.Get, url);

                _logger?.Debug($"Realizando chamada na api de certificado com a Url: {request.RequestUri}");

                var respostaApi = await client.SendAsync(request).ConfigureAwait(false);

                // Both start as empty DTOs; certificados is overwritten only on a successful
                // status, so the failure branch passes an empty DTO to the store service.
                CertificadoExpiradoDto certificados = new CertificadoExpiradoDto();
                CertificadoExpiradoDto certificadosRetornar = new CertificadoExpiradoDto();
                if (respostaApi.IsSuccessStatusCode)
                {
                    var res = respostaApi.Content.ReadAsStringAsync().ConfigureAwait(false);
                    certificados = JsonConvert.DeserializeObject<CertificadoExpiradoDto>(await res);

                    // A 2xx body that deserializes to null still yields a success when the store
                    // finds expiring certificates; otherwise it returns an "invalid response"
                    // error.
                    if (certificados == null)
                    {
                        _logger?.Info("Procurando certificados expirados na Store do Windows");
                        certificadosRetornar = _buscarCertificadoStore.AdicionarCertificadosExpiradosStore(certificados, filtroExpirar, incluirExpirados);

                        if (certificadosRetornar.CertificadosExpirando.Count != 0)
                        {
                            return _resposta.MontarRetornoCertificadosExpirados(certificadosRetornar);
                        }

                        return _resposta.MontarRetornoCertificadosExpiradosErro("Resposta da api de certificados a expirar está invalida");
                    }

                    // The normal path: API entries plus store entries filtered by the same window
                    // and flag, returned as a success even when the merged list is empty.
                    certificadosRetornar = _buscarCertificadoStore.AdicionarCertificadosExpiradosStore(certificados, filtroExpirar, incluirExpirados);

                    _logger?.Info("Consulta de todos os certificados a expirar finalizada com sucesso");
                    return _resposta.MontarRetornoCertificadosExpirados(certificadosRetornar);
                }
                else
                {
                    // On a failed status the store is checked first; any store entry makes the
                    // call succeed despite the API error.
                    _logger?.Info("Procurando certificados expirados na Store do Windows");
                    certificadosRetornar = _buscarCertificadoStore.AdicionarCertificadosExpiradosStore(certificados, filtroExpirar, incluirExpirados);

                    if (certificadosRetornar.CertificadosExpirando.Count != 0)
                    {
                        return _resposta.MontarRetornoCertificadosExpirados(certificadosRetornar);
                    }

                    // For the error message, the response body is preferred; when it is null or
                    // empty, the HTTP reason phrase is used instead, e.g. "Not Found".
                    var res = respostaApi.Content.ReadAsStringAsync().ConfigureAwait(false);
                    var resul = await res;

                    if (string.IsNullOrEmpty(resul))
                    {
                        resul = respostaApi.ReasonPhrase;
                    }

                    _logger?.Error("Consulta de todos os certificados a expirar finalizada com erro: " + resul);
                    return _resposta.MontarRetornoCertificadosExpiradosErro("Consulta de todos os certificados a expirar finalizada com erro: " + resul);
                }
            }
            catch (TaskCanceledException)
            {
                _logger?.Error($"Ocorreu um erro na consulta dos certificados a expira: A operação foi cancelada devido a configuraçao de Timeout");
                return _resposta.MontarRetornoCertificadosExpiradosErro("Ocorreu um erro na consulta dos certificados a expira: A operação foi cancelada devido a configuraçao de Timeout");
            }
            catch (Exception ex)
            {
                _logger?.Error($"Ocorreu um erro na consulta dos certificados a expirar: {ex.Message} - {ex.StackTrace}");
                return _resposta.MontarRetornoCertificadosExpiradosErro("Ocorreu um erro na consulta dos certificados a expirar: " + ex.Message);
            }
        }

        public RespostaCertificadosExpirandoSdk ConsultarCertificadosExpirandoSync(EnumTempoExpirar filtroExpirar, bool incluirExpirados)
        {
            return Task.Run(() => ConsultarCertificadosExpirando(filtroExpirar, incluirExpirados)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Shared fallback for the single-certificate queries. It returns null when the store
        /// yields no certificate or one without an X509, and otherwise the result of
        /// ValidarRetornoStore. Callers treat any non-null value, success or error, as final.
        /// </summary>
        private RespostaCertificadoSdk BuscarCertificadoNaStore(string cnpj)
        {
            _logger?.Debug("Buscando certificado na Store do Windows para o Cnpj " + cnpj);

            var certificado = _buscarCertificadoStore.BuscarCertificadoPorCnpj(cnpj);

            // A store record without a built X509 counts as not found, which lets the caller
            // return its own error message.
            if (certificado?.CertificadoX509 != null)
            {
                return ValidarRetornoStore(certificado);
            }

            return null;
        }

        /// <summary>
        /// Accepts a store certificate only if it has not expired, and caches it before returning
        /// success.
        /// </summary>
        private RespostaCertificadoSdk ValidarRetornoStore(CertificadoSdk certificado)
        {
            // Expiry is compared with local time and includes the boundary: a certificate whose
            // DataExpiracao equals DateTime.Now is rejected. The rejection is an error response,
            // not null, so callers return it instead of their own message.
            if (certificado.DataExpiracao <= DateTime.Now)
            {
                return _resposta.MontarRetornoCertificadoErro("Não foi possível construir o certificado, verifique se o mesmo está válido ou expirado");
            }

            // Cached under the certificate's own Cnpj rather than the key the caller searched
            // with, so a later cache check with a different key misses this entry.
            _cache.AdicionaEmCache(certificado, certificado.Cnpj);

            return _resposta.MontarRetornoCertificado(certificado);
        }
    }
}

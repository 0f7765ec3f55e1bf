/*
 * Posts NFe emission and reception documents and their events to the PowerBI NFe API, and checks
 * that API's public liveness route. Each of the four senders follows the same path: read the
 * CNPJ/CPF from the access key and build a JSON POST to its own route under UrlApiPowerBINFe. It
 * then attaches a bearer token from the identity service, sends through a named client, and maps
 * the reply or any exception to a RespostaPowerBISdk built by IMontarRespostaPowerBI. The liveness
 * check sends a GET without a token and reduces everything to a boolean.
 */
using Microsoft.Extensions.Caching.Memory;
using Newtonsoft.Json;
using TORRELIO.MicroServico.Base.Logs;
using TORRELIO.PowerBI.NFe.Sdk.Api.Configuracoes;
using TORRELIO.PowerBI.NFe.Sdk.Api.Features.Envios.NFeEmissao;
using TORRELIO.PowerBI.NFe.Sdk.Api.Features.Envios.NFeRecepcao;
using TORRELIO.PowerBI.NFe.Sdk.Api.Features.Identity;
using TORRELIO.PowerBI.NFe.Sdk.Api.Features.Respostas;
using TORRELIO.PowerBI.NFe.Sdk.Api.Dto.RetornoSucesso;
using TORRELIO.Space.Base.Domain.TiposDados;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace TORRELIO.PowerBI.NFe.Sdk.Api.Features.Internalizar
{
    public class InternalizarNFePowerBIApiImpl : IInternalizarNFePowerBIApi
    {
        /// <summary>
        /// Taken from IGestorLog in the constructor; all logging uses ?., so a null logger only
        /// silences output.
        /// </summary>
        private readonly INDDLog _logger;
        private readonly IHttpClientFactory _http;
        private readonly IMemoryCache _cache;
        /// <summary>
        /// Builds every RespostaPowerBISdk the senders return, both success and error.
        /// </summary>
        private readonly IMontarRespostaPowerBI _resposta;
        /// <summary>
        /// Issues the bearer token attached to each POST; the liveness check does not use it.
        /// </summary>
        private readonly IIdentityTokenPowerBI _identity;
        /// <summary>
        /// Supplies UrlApiPowerBINFe, the base address every route here is resolved against.
        /// </summary>
        private readonly ConfiguracaoSdkPowerBINFe _configuracoes;

        //Metodo construtor da Represetação dos serviços do PowerBI
        public InternalizarNFePowerBIApiImpl(IGestorLog logger,
                                       IHttpClientFactory http,
                                       IMemoryCache cache,
                                       IMontarRespostaPowerBI resposta,
                                       IIdentityTokenPowerBI identity,
                                       ConfiguracaoSdkPowerBINFe configuracoes)
        {
            // Only stores the dependencies; the logger is requested under the name SdkPowerBIApi,
            // the same name the import sender uses.
            _http = http;
            _logger = logger.GetLogger("SdkPowerBIApi");
            _cache = cache;
            _configuracoes = configuracoes;
            _resposta = resposta;
            _identity = identity;
        }

        //Metodo com o objetivo de Enviar a internalização de NFe Emissao para a Api PowerBI
        public async Task<RespostaPowerBISdk> InternalizarNFeEmissaoEnvio(InternalizarNFeEmissaoEnvio internalizarNFeEmissaoEnvio)
        {
            try
            {
                // A failed conversion, or a null key that makes the helper throw, ends in the
                // catch below as an error result.
                var chaveAcesso = (ChaveAcesso)internalizarNFeEmissaoEnvio.ChaveDocumento;
                string cnpjCpf = ChaveAcessoPowerBIHelper.ObterCnpjCpf(chaveAcesso);

                Uri raiz = new Uri(_configuracoes.UrlApiPowerBINFe);
                string url = "api/NFeEmissao/Envio";

                // The input object itself is serialized as the JSON body; unlike the import
                // sender, no separate DTO is built.
                var requisicao = new HttpRequestMessage
                {
                    Method = HttpMethod.Post,
                    RequestUri = new Uri(raiz, url),
                    Content = new StringContent(JsonConvert.SerializeObject(internalizarNFeEmissaoEnvio), Encoding.UTF8, "application/json")
                };

                // The token is requested after the request is built but before sending; the
                // CNPJ/CPF may be null when the key carries neither kind.
                string identityToken = await _identity.GerarIdentityTokenPowerBI(cnpjCpf, internalizarNFeEmissaoEnvio.ClientId, internalizarNFeEmissaoEnvio.ClientSecret);

                requisicao.Headers.Authorization = new AuthenticationHeaderValue("Bearer", identityToken);

                _logger?.Debug("Iniciando envio da internalização NFe Emissao para a Api PowerBI");

                // All four senders request the client under this same name.
                HttpClient httpCliente = _http.CreateClient("InternalizarNFeEmissao");

                _logger?.Debug($"Realizando chamada na api powerbi com a Url: {requisicao.RequestUri}");

                // SendAsync returns normally for error statuses; network failures and timeouts
                // throw and land in the catch.
                HttpResponseMessage respostaApi = await httpCliente.SendAsync(requisicao);

                if (respostaApi.IsSuccessStatusCode)
                {
                    // Success only needs the body to deserialize to a non-null RetornoSucessoDto;
                    // its contents are not inspected, and an empty body is reported as an invalid
                    // reply.
                    var retornoSucesso = JsonConvert.DeserializeObject<RetornoSucessoDto>(await respostaApi.Content.ReadAsStringAsync());

                    if (retornoSucesso == null)
                    {
                        return _resposta.MontarRetornoPowerBIErro($"Resposta da api PowerBI está invalida");
                    }

                    _logger?.Debug($"Requisição para internalização NFe Emissao com o CNPJ/CPF {cnpjCpf} finalizada com sucesso");
                    return _resposta.MontarRetornoPowerBI();
                }
                else
                {
                    // For non-2xx statuses the body becomes the error text, with the reason phrase
                    // as fallback when the body is empty.
                    string retornoErro = await respostaApi.Content.ReadAsStringAsync();

                    if (string.IsNullOrEmpty(retornoErro))
                    {
                        retornoErro = respostaApi.ReasonPhrase;
                    }

                    _logger?.Error($"Requisição para internalização NFe Emissao com o CNPJ/CPF {cnpjCpf} finalizada com erro: {retornoErro}");
                    return _resposta.MontarRetornoPowerBIErro($"Requisição para internalização NFe Emissao com o CNPJ/CPF {cnpjCpf} finalizada com erro: {retornoErro}");
                }
            }
            catch (Exception excecao)
            {
                // Exceptions from any step are logged with the stack trace, but only the message
                // goes into the returned error.
                _logger?.Error($"Ocorreu um erro na requisição de internalização NFe Emissao para a Api PowerBI. Erro: {excecao.Message} => {excecao.StackTrace}");
                return _resposta.MontarRetornoPowerBIErro($"Ocorreu um erro na requisição de internalização NFe Emissao para a Api PowerBI. Erro: {excecao.Message}");
            }
        }

        //Metodo com o objetivo de Enviar a internalização do Evento de NFe Emissao para a Api PowerBI
        public async Task<RespostaPowerBISdk> InternalizarNFeEmissaoEvento(InternalizarNFeEmissaoEvento internalizarNFeEmissaoEvento)
        {
            try
            {
                // Same flow as InternalizarNFeEmissaoEnvio, differing only in the route and the
                // log texts; a failing key conversion still lands in the catch.
                var chaveAcesso = (ChaveAcesso)internalizarNFeEmissaoEvento.ChaveDocumento;
                string cnpjCpf = ChaveAcessoPowerBIHelper.ObterCnpjCpf(chaveAcesso);

                Uri raiz = new Uri(_configuracoes.UrlApiPowerBINFe);
                // Resolves to the base plus api/NFeEmissao/Evento when the configured base ends
                // with a slash.
                string url = "api/NFeEmissao/Evento";

                var requisicao = new HttpRequestMessage
                {
                    Method = HttpMethod.Post,
                    RequestUri = new Uri(raiz, url),
                    Content = new StringContent(JsonConvert.SerializeObject(internalizarNFeEmissaoEvento), Encoding.UTF8, "application/json")
                };

                // Each call asks the identity service for a token; nothing in this class keeps one
                // between calls.
                string identityToken = await _identity.GerarIdentityTokenPowerBI(cnpjCpf, internalizarNFeEmissaoEvento.ClientId, internalizarNFeEmissaoEvento.ClientSecret);

                requisicao.Headers.Authorization = new AuthenticationHeaderValue("Bearer", identityToken);

                _logger?.Debug("Iniciando envio da internalização NFe Emissao Evento para a Api PowerBI");

                HttpClient httpCliente = _http.CreateClient("InternalizarNFeEmissao");

                _logger?.Debug($"Realizando chamada na api powerbi com a Url: {requisicao.RequestUri}");

                // Non-2xx replies come back as a response and are handled in the else branch.
                HttpResponseMessage respostaApi = await httpCliente.SendAsync(requisicao);

                if (respostaApi.IsSuccessStatusCode)
                {
                    // A reply that deserializes to null counts as failure even with a 2xx status.
                    var retornoSucesso = JsonConvert.DeserializeObject<RetornoSucessoDto>(await respostaApi.Content.ReadAsStringAsync());

                    if (retornoSucesso == null)
                    {
                        return _resposta.MontarRetornoPowerBIErro($"Resposta da api PowerBI está invalida");
                    }

                    _logger?.Debug($"Requisição para internalização NFe Emissao Evento com o CNPJ/CPF {cnpjCpf} finalizada com sucesso");
                    return _resposta.MontarRetornoPowerBI();
                }
                else
                {
                    // Error text comes from the body, or from the reason phrase when the body is
                    // empty.
                    string retornoErro = await respostaApi.Content.ReadAsStringAsync();

                    if (string.IsNullOrEmpty(retornoErro))
                    {
                        retornoErro = respostaApi.ReasonPhrase;
                    }

                    _logger?.Error($"Requisição para internalização NFe Emissao Evento com o CNPJ/CPF {cnpjCpf} finalizada com erro: {retornoErro}");
                    return _resposta.MontarRetornoPowerBIErro($"Requisição para internalização NFe Emissao Evento com o CNPJ/CPF {cnpjCpf} finalizada com erro: {retornoErro}");
                }
            }
            catch (Exception excecao)
            {
                // Caught exceptions become an error result, so callers receive a result instead of
                // an exception.
                _logger?.Error($"Ocorreu um erro na requisição de internalização NFe Emissao Evento para a Api PowerBI. Erro: {excecao.Message} => {excecao.StackTrace}");
                return _resposta.MontarRetornoPowerBIErro($"Ocorreu um erro na requisição de internalização NFe Emissao Evento para a Api PowerBI. Erro: {excecao.Message}");
            }
        }


        //Metodo com o objetivo de Enviar a internalização de NFe Recepcao para a Api PowerBI
        public async Task<RespostaPowerBISdk> InternalizarNFeRecepcaoEnvio(InternalizarNFeRecepcaoEnvio internalizarNFeRecepcaoEnvio)
        {
            try
            {
                // Reception documents follow the same steps as the emission sender; only the route
                // and the messages change.
                var chaveAcesso = (ChaveAcesso)internalizarNFeRecepcaoEnvio.ChaveDocumento;
                string cnpjCpf = ChaveAcessoPowerBIHelper.ObterCnpjCpf(chaveAcesso);

                Uri raiz = new Uri(_configuracoes.UrlApiPowerBINFe);
                string url = "api/NFeRecepcao/Envio";

                var requisicao = new HttpRequestMessage
                {
                    Method = HttpMethod.Post,
                    RequestUri = new Uri(raiz, url),
                    Content = new StringContent(JsonConvert.SerializeObject(internalizarNFeRecepcaoEnvio), Encoding.UTF8, "application/json")
                };

                // The bearer header is set only after the token arrives; a failure to obtain it
                // skips the send and is handled by the catch.
                string identityToken = await _identity.GerarIdentityTokenPowerBI(cnpjCpf, internalizarNFeRecepcaoEnvio.ClientId, internalizarNFeRecepcaoEnvio.ClientSecret);

                requisicao.Headers.Authorization = new AuthenticationHeaderValue("Bearer", identityToken);

                _logger?.Debug("Iniciando envio da internalização NFe Recepcao para a Api PowerBI");

                // Uses the same named client as the emission senders.
                HttpClient httpCliente = _http.CreateClient("InternalizarNFeEmissao");

                _logger?.Debug($"Realizando chamada na api powerbi com a Url: {requisicao.RequestUri}");

                HttpResponseMessage respostaApi = await httpCliente.SendAsync(requisicao);

                if (respostaApi.IsSuccessStatusCode)
                {
                    // Only a non-null deserialization is required for success; the DTO's fields
                    // are not read.
                    var retornoSucesso = JsonConvert.DeserializeObject<RetornoSucessoDto>(await respostaApi.Content.ReadAsStringAsync());

                    if (retornoSucesso == null)
                    {
                        return _resposta.MontarRetornoPowerBIErro($"Resposta da api PowerBI está invalida");
                    }

                    _logger?.Debug($"Requisição para internalização NFe Recepcao com o CNPJ/CPF {cnpjCpf} finalizada com sucesso");
                    return _resposta.MontarRetornoPowerBI();
                }
                else
                {
                    // Empty error bodies fall back to the HTTP reason phrase.
                    string retornoErro = await respostaApi.Content.ReadAsStringAsync();

                    if (string.IsNullOrEmpty(retornoErro))
                    {
                        retornoErro = respostaApi.ReasonPhrase;
                    }

                    _logger?.Error($"Requisição para internalização NFe Recepcao com o CNPJ/CPF {cnpjCpf} finalizada com erro: {retornoErro}");
                    return _resposta.MontarRetornoPowerBIErro($"Requisição para internalização NFe Recepcao com o CNPJ/CPF {cnpjCpf} finalizada com erro: {retornoErro}");
                }
            }
            catch (Exception excecao)
            {
                // The stack trace goes only to the log; the returned error carries the message
                // alone.
                _logger?.Error($"Ocorreu um erro na requisição de internalização NFe Recepcao para a Api PowerBI. Erro: {excecao.Message} => {excecao.StackTrace}");
                return _resposta.MontarRetornoPowerBIErro($"Ocorreu um erro na requisição de internalização NFe Recepcao para a Api PowerBI. Erro: {excecao.Message}");
            }
        }

        //Metodo com o objetivo de Enviar a internalização do Evento de NFe Recepcao para a Api PowerBI
        public async Task<RespostaPowerBISdk> InternalizarNFeRecepcaoEvento(InternalizarNFeRecepcaoEvento internalizarNFeRecepcaoEvento)
        {
            try
            {
                // Reception events follow the same flow again, with the route
                // api/NFeRecepcao/Evento.
                var chaveAcesso = (ChaveAcesso)internalizarNFeRecepcaoEvento.ChaveDocumento;
                string cnpjCpf = ChaveAcessoPowerBIHelper.ObterCnpjCpf(chaveAcesso);

                Uri raiz = new Uri(_configuracoes.UrlApiPowerBINFe);
                string url = "api/NFeRecepcao/Evento";

                var requisicao = new HttpRequestMessage
                {
                    Method = HttpMethod.Post,
                    RequestUri = new Uri(raiz, url),
                    Content = new StringContent(JsonConvert.SerializeObject(internalizarNFeRecepcaoEvento), Encoding.UTF8, "application/json")
                };

                // Credentials come from the event object; the CNPJ/CPF from its key goes along to
                // the identity service.
                string identityToken = await _identity.GerarIdentityTokenPowerBI(cnpjCpf, internalizarNFeRecepcaoEvento.ClientId, internalizarNFeRecepcaoEvento.ClientSecret);

                requisicao.Headers.Authorization = new AuthenticationHeaderValue("Bearer", identityToken);

                _logger?.Debug("Iniciando envio da internalização NFe Recepcao Evento para a Api PowerBI");

                HttpClient httpCliente = _http.CreateClient("InternalizarNFeEmissao");

                _logger?.Debug($"Realizando chamada na api powerbi com a Url: {requisicao.RequestUri}");

                HttpResponseMessage respostaApi = await httpCliente.SendAsync(requisicao);

                if (respostaApi.IsSuccessStatusCode)
                {
                    // A 2xx reply whose body deserializes to null is still reported as an invalid
                    // response.
                    var retornoSucesso = JsonConvert.DeserializeObject<RetornoSucessoDto>(await respostaApi.Content.ReadAsStringAsync());

                    if (retornoSucesso == null)
                    {
                        return _resposta.MontarRetornoPowerBIErro($"Resposta da api PowerBI está invalida");
                    }

                    _logger?.Debug($"Requisição para internalização NFe Recepcao Evento com o CNPJ/CPF {cnpjCpf} finalizada com sucesso");
                    return _resposta.MontarRetornoPowerBI();
                }
                else
                {
                    // For a non-2xx status, the body text, or the reason phrase when the body is
                    // empty, is logged and returned.
                    string retornoErro = await respostaApi.Content.ReadAsStringAsync();

                    if (string.IsNullOrEmpty(retornoErro))
                    {
                        retornoErro = respostaApi.ReasonPhrase;
                    }

                    _logger?.Error($"Requisição para internalização NFe Recepcao Evento com o CNPJ/CPF {cnpjCpf} finalizada com erro: {retornoErro}");
                    return _resposta.MontarRetornoPowerBIErro($"Requisição para internalização NFe Recepcao Evento com o CNPJ/CPF {cnpjCpf} finalizada com erro: {retornoErro}");
                }
            }
            catch (Exception excecao)
            {
                // Any exception is logged with the stack trace and returned as an error result.
                _logger?.Error($"Ocorreu um erro na requisição de internalização NFe Recepcao para a Api PowerBI. Erro: {excecao.Message} => {excecao.StackTrace}");
                return _resposta.MontarRetornoPowerBIErro($"Ocorreu um erro na requisição de internalização NFe Recepcao para a Api PowerBI. Erro: {excecao.Message}");
            }
        }


        //Metodo com o objetivo de validar a conexão com a Api PowerBI
        public async Task<bool> ValidarConexaoApiPowerBI()
        {
            // Sends a GET with no Authorization header to api/Public/is-alive under
            // UrlApiPowerBINFe, using its own named client.
            try
            {
                _logger?.Debug($"Validando conexão com a api powerbi para a url {_configuracoes.UrlApiPowerBINFe}");

                HttpClient httpCliente = _http.CreateClient("ApiPowerBIIsAlive");

                // A malformed configured URL throws here and is reported as false by the catch.
                Uri raiz = new Uri(_configuracoes.UrlApiPowerBINFe);
                string url = "api/Public/is-alive";

                HttpRequestMessage requisicao = new HttpRequestMessage(HttpMethod.Get, new Uri(raiz, url));

                HttpResponseMessage respostaApi = await httpCliente.SendAsync(requisicao);

                _logger?.Debug($"Validação de conexão com a api powerbi para a url {_configuracoes.UrlApiPowerBINFe} finalizada com sucesso");
                // True only for a 2xx reply; any other status gives false, and the response body
                // is never read.
                if (respostaApi != null && respostaApi.IsSuccessStatusCode)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception excecao)
            {
                // Timeouts, connection failures and URL errors all end here and also give false,
                // so the caller cannot tell an unreachable API from one answering with a non-2xx
                // status.
                _logger?.Error($"Ocorreu um erro na validação de conexão com a api powerbi.Erro: {excecao.Message} => {excecao.StackTrace}");
                return false;
            }
        }
    }
}

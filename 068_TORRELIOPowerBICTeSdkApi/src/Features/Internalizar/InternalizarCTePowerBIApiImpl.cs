/*
 * Sends CTe emission and reception documents and events to the PowerBI CTe API as JSON POSTs and
 * reports the outcome as a RespostaPowerBISdk. Each of the four send methods converts
 * ChaveDocumento to a ChaveAcesso, takes its CNPJ/CPF through ChaveAcessoPowerBIHelper, and gets a
 * bearer token for it from IIdentityTokenPowerBI. It then posts to its own route under
 * UrlApiPowerBICTe and maps the reply through IMontarRespostaPowerBI. None of them lets an
 * exception out; validation, token and network failures all come back with Sucesso false and a
 * message. ValidarConexaoApiPowerBI is a separate GET to the is-alive route that returns a plain
 * bool.
 */
using Microsoft.Extensions.Caching.Memory;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using TORRELIO.MicroServico.Base.Logs;
using TORRELIO.PowerBI.CTe.Sdk.Api.Configuracoes;
using TORRELIO.PowerBI.CTe.Sdk.Api.Dto.RetornoSucesso;
using TORRELIO.PowerBI.CTe.Sdk.Api.Features.Envios.CTeEmissao;
using TORRELIO.PowerBI.CTe.Sdk.Api.Features.Envios.CTeRecepcao;
using TORRELIO.PowerBI.CTe.Sdk.Api.Features.Identity;
using TORRELIO.PowerBI.CTe.Sdk.Api.Features.Respostas;
using TORRELIO.Space.Base.Domain.TiposDados;

namespace TORRELIO.PowerBI.CTe.Sdk.Api.Features.Internalizar
{
    /// <summary>
    /// Classe responsável pelo envio de CTe para a Api PowerBI CTe.
    /// </summary>
    public class InternalizarCTePowerBIApiImpl : IInternalizarCTePowerBIApi
    {
        private readonly INDDLog _logger;
        /// <summary>
        /// Holds the factory rather than a client, so each method creates its named client at call
        /// time.
        /// </summary>
        private readonly IHttpClientFactory _http;
        private readonly IMontarRespostaPowerBI _resposta;
        private readonly IIdentityTokenPowerBI _identity;
        private readonly ConfiguracaoSdkPowerBICTe _configuracoes;

        /// <summary>
        /// Construtor padrão.
        /// </summary>
        /// <param name="logger">Serviço de gerênciamento de logs</param>
        /// <param name="http">Serviço de Client da Api.</param>
        /// <param name="cache">Serviço de gerênciamento de cache.</param>
        /// <param name="resposta">Monta o objeto de resposta</param>
        /// <param name="identity">Obtém o token para o Identity.</param>
        /// <param name="configuracoes">Possui as configurações do PowerBI CTe.</param>
        public InternalizarCTePowerBIApiImpl(IGestorLog logger, IHttpClientFactory http, IMemoryCache cache,
            IMontarRespostaPowerBI resposta, IIdentityTokenPowerBI identity, ConfiguracaoSdkPowerBICTe configuracoes)
        {
            this._http = http;
            this._logger = logger.GetLogger("SdkPowerBIApiCTe");
            // UrlApiPowerBICTe is read on every call and must be an absolute URI. new Uri throws
            // otherwise, which the send methods report as an error response and
            // ValidarConexaoApiPowerBI reports as false.
            this._configuracoes = configuracoes;
            this._resposta = resposta;
            this._identity = identity;
        }

        /// <summary>
        /// Responsável por enviar internalização de CTe Emissao
        /// </summary>
        /// <param name="internalizarCTeEmissaoEnvio">Dados do envio de internalização de CTe Emissao</param>
        /// <returns></returns>
        public async Task<RespostaPowerBISdk> InternalizarCTeEmissaoEnvio(InternalizarCTeEmissaoEnvio internalizarCTeEmissaoEnvio)
        {
            try
            {
                // Any exception from converting the string key to ChaveAcesso is caught below and
                // returned as an error response before any request is made.
                ChaveAcesso chaveDocumento = (ChaveAcesso)internalizarCTeEmissaoEnvio.ChaveDocumento;

                // This can be null when the key holds neither a CNPJ nor a CPF.
                // GerarIdentityTokenPowerBI then throws on the empty value, so the token step is
                // where such a key fails.
                string cnpjCpf = ChaveAcessoPowerBIHelper.ObterCnpjCpf(chaveDocumento);

                // The route is resolved with relative-URI rules, so UrlApiPowerBICTe needs a
                // trailing slash if its own last path segment should stay in front of
                // api/CTeEmissao/Envio.
                var uriBase = new Uri(this._configuracoes.UrlApiPowerBICTe);
                var resourcePath = "api/CTeEmissao/Envio";

                var requisicao = new HttpRequestMessage(new HttpMethod("POST"), new Uri(uriBase, resourcePath));

                // ClientId and ClientSecret carry JsonIgnore, so the serialized body holds only
                // the document fields; the credentials go only to the identity service.
                HttpContent httpContent = new StringContent(JsonConvert.SerializeObject(internalizarCTeEmissaoEnvio), Encoding.UTF8, "application/json");

                // The token is cached per CNPJ/CPF by the identity class, so repeated sends for
                // the same issuer reuse it until it is within five minutes of its reported expiry.
                var tokenResponse = await this._identity.GerarIdentityTokenPowerBI(cnpjCpf, internalizarCTeEmissaoEnvio.ClientId, internalizarCTeEmissaoEnvio.ClientSecret);

                requisicao.Content = httpContent;
                // Authorization is set on this request rather than on the client, so a token for
                // one CNPJ/CPF never rides on another issuer's request.
                requisicao.Headers.Authorization = new AuthenticationHeaderValue("Bearer", tokenResponse);

                this._logger?.Debug("Iniciando envio da internalização CTe Emissao para a Api PowerBI");

                // All four send methods use the same named client "InternalizarCTeEmissao", the
                // reception ones included, so settings registered under that name apply to every
                // send.
                var client = this._http.CreateClient("InternalizarCTeEmissao");

                this._logger?.Debug($"Realizando chamada na api powerbi com a Url: {requisicao.RequestUri}");

                var respostaApi = await client.SendAsync(requisicao);

                // On a non-2xx status, the body text is used as the error detail, falling back to
                // ReasonPhrase when the body is empty.
                if (respostaApi.IsSuccessStatusCode == false)
                {
                    var erroApi = await respostaApi.Content.ReadAsStringAsync();

                    if (string.IsNullOrEmpty(erroApi))
                        erroApi = respostaApi.ReasonPhrase;

                    this._logger?.Error("Requisição para internalização CTe Emissao com o CNPJ/CPF " + cnpjCpf + " finalizada com erro: " + erroApi);

                    // The same text goes to the log and to the caller's Erro, prefixed with the
                    // CNPJ/CPF so a failure can be traced to its issuer.
                    return this._resposta.MontarRetornoPowerBIErro("Requisição para internalização CTe Emissao com o CNPJ/CPF " + cnpjCpf + " finalizada com erro: " + erroApi);
                }

                // The success body is only checked for being non-null: an empty body or JSON null
                // deserializes to null and is reported as an invalid reply. Its contents are not
                // passed on, and a body that isn't valid JSON throws into the catch below.
                var retorno = JsonConvert.DeserializeObject<RetornoSucessoDto>(await respostaApi.Content.ReadAsStringAsync());

                if (retorno == null)
                    return this._resposta.MontarRetornoPowerBIErro("Resposta da api PowerBI CTe está invalida");

                this._logger?.Debug("Requisição para internalização CTe Emissao com o CNPJ/CPF " + cnpjCpf + " finalizada com sucesso");

                return this._resposta.MontarRetornoPowerBI();
            }
            catch (Exception erro)
            {
                // Every exception ends here, so callers always get a RespostaPowerBISdk; the stack
                // trace goes only to the log, not to Erro.
                this._logger?.Error("Ocorreu um erro na requisição de internalização CTe Emissao para a Api PowerBI CTe. Erro: " + erro.Message + " => " + erro.StackTrace);

                return this._resposta.MontarRetornoPowerBIErro("Ocorreu um erro na requisição de internalização CTe Emissao para a Api PowerBI CTe. Erro: " + erro.Message);
            }
        }

        /// <summary>
        /// Responsável por enviar internalização do evento de CTe Emissao
        /// </summary>
        /// <param name="internalizarCTeEmissaoEvento">Dados do envio de internalização do evento de CTe Emissao</param>
        /// <returns></returns>
        public async Task<RespostaPowerBISdk> InternalizarCTeEmissaoEvento(InternalizarCTeEmissaoEvento internalizarCTeEmissaoEvento)
        {
            try
            {
                // Follows the same sequence as InternalizarCTeEmissaoEnvio; only the route and the
                // log texts differ, so a change to one send method usually belongs in all four.
                ChaveAcesso chaveDocumento = (ChaveAcesso)internalizarCTeEmissaoEvento.ChaveDocumento;

                string cnpjCpf = ChaveAcessoPowerBIHelper.ObterCnpjCpf(chaveDocumento);

                var uriBase = new Uri(this._configuracoes.UrlApiPowerBICTe);
                var resourcePath = "api/CTeEmissao/Evento";

                var requisicao = new HttpRequestMessage(new HttpMethod("POST"), new Uri(uriBase, resourcePath));

                HttpContent httpContent = new StringContent(JsonConvert.SerializeObject(internalizarCTeEmissaoEvento), Encoding.UTF8, "application/json");

                // Credentials come from the event object itself and are used only for the token
                // call.
                var tokenResponse = await this._identity.GerarIdentityTokenPowerBI(cnpjCpf, internalizarCTeEmissaoEvento.ClientId, internalizarCTeEmissaoEvento.ClientSecret);

                requisicao.Content = httpContent;
                requisicao.Headers.Authorization = new AuthenticationHeaderValue("Bearer", tokenResponse);

                this._logger?.Debug("Iniciando envio da internalização CTe Emissao Evento para a Api PowerBI CTe");

                var client = this._http.CreateClient("InternalizarCTeEmissao");

                this._logger?.Debug($"Realizando chamada na API PowerBI CTe com a Url: {requisicao.RequestUri}");

                var respostaApi = await client.SendAsync(requisicao);

                if (respostaApi.IsSuccessStatusCode == false)
                {
                    var erroApi = await respostaApi.Content.ReadAsStringAsync();

                    if (string.IsNullOrEmpty(erroApi))
                        erroApi = respostaApi.ReasonPhrase;

                    this._logger?.Error("Requisição para internalização CTe Emissao Evento com o CNPJ/CPF " + cnpjCpf + " finalizada com erro: " + erroApi);

                    return this._resposta.MontarRetornoPowerBIErro("Requisição para internalização CTe Emissao Evento com o CNPJ/CPF " + cnpjCpf + " finalizada com erro: " + erroApi);
                }

                var retorno = JsonConvert.DeserializeObject<RetornoSucessoDto>(await respostaApi.Content.ReadAsStringAsync());

                if (retorno == null)
                    return this._resposta.MontarRetornoPowerBIErro("Resposta da API PowerBI CTe está invalida");

                this._logger?.Debug("Requisição para internalização CTe Emissao Evento com o CNPJ/CPF " + cnpjCpf + " finalizada com sucesso");

                return this._resposta.MontarRetornoPowerBI();
            }
            catch (Exception erro)
            {
                this._logger?.Error("Ocorreu um erro na requisição de internalização CTe Emissao Evento para a Api PowerBI CTe. Erro: " + erro.Message + " => " + erro.StackTrace);

                return this._resposta.MontarRetornoPowerBIErro("Ocorreu um erro na requisição de internalização CTe Emissao Evento para a Api PowerBI CTe. Erro: " + erro.Message);
            }
        }

        /// <summary>
        /// Responsável por enviar internalização de CTe Recepcao.
        /// </summary>
        /// <param name="internalizarCTeRecepcaoEnvio">Dados do envio de internalização de CTe Recepcao</param>
        /// <returns></returns>
        public async Task<RespostaPowerBISdk> InternalizarCTeRecepcaoEnvio(InternalizarCTeRecepcaoEnvio internalizarCTeRecepcaoEnvio)
        {
            try
            {
                ChaveAcesso chaveDocumento = (ChaveAcesso)internalizarCTeRecepcaoEnvio.ChaveDocumento;

                string cnpjCpf = ChaveAcessoPowerBIHelper.ObterCnpjCpf(chaveDocumento);

                var uriBase = new Uri(this._configuracoes.UrlApiPowerBICTe);
                // This is the reception send route; the body also carries CNPJAtores, Origem and
                // DataEntrada from InternalizarCTeRecepcaoEnvio.
                var resourcePath = "api/CTeRecepcao/Envio";

                var requisicao = new HttpRequestMessage(new HttpMethod("POST"), new Uri(uriBase, resourcePath));

                HttpContent httpContent = new StringContent(JsonConvert.SerializeObject(internalizarCTeRecepcaoEnvio), Encoding.UTF8, "application/json");

                var tokenResponse = await this._identity.GerarIdentityTokenPowerBI(cnpjCpf, internalizarCTeRecepcaoEnvio.ClientId, internalizarCTeRecepcaoEnvio.ClientSecret);

                requisicao.Content = httpContent;
                requisicao.Headers.Authorization = new AuthenticationHeaderValue("Bearer", tokenResponse);

                this._logger?.Debug("Iniciando envio da internalização CTe Recepcao para a Api PowerBI CTe");

                var client = this._http.CreateClient("InternalizarCTeEmissao");

                this._logger?.Debug($"Realizando chamada na Api PowerBI CTe com a Url: {requisicao.RequestUri}");

                var respostaApi = await client.SendAsync(requisicao);

                if (respostaApi.IsSuccessStatusCode == false)
                {
                    var erroApi = await respostaApi.Content.ReadAsStringAsync();

                    if (string.IsNullOrEmpty(erroApi))
                        erroApi = respostaApi.ReasonPhrase;

                    this._logger?.Error("Requisição para internalização CTe Recepcao com o CNPJ/CPF " + cnpjCpf + " finalizada com erro: " + erroApi);

                    return this._resposta.MontarRetornoPowerBIErro("Requisição para internalização CTe Recepcao com o CNPJ/CPF " + cnpjCpf + " finalizada com erro: " + erroApi);
                }

                var retorno = JsonConvert.DeserializeObject<RetornoSucessoDto>(await respostaApi.Content.ReadAsStringAsync());

                if (retorno == null)
                    return this._resposta.MontarRetornoPowerBIErro("Resposta da api PowerBI CTe está invalida");

                this._logger?.Debug("Requisição para internalização CTe Recepcao com o CNPJ/CPF " + cnpjCpf + " finalizada com sucesso");

                return this._resposta.MontarRetornoPowerBI();
            }
            catch (Exception erro)
            {
                this._logger?.Error("Ocorreu um erro na requisição de internalização CTe Recepcao para a Api PowerBI CTe. Erro: " + erro.Message + " => " + erro.StackTrace);

                return this._resposta.MontarRetornoPowerBIErro("Ocorreu um erro na requisição de internalização CTe Recepcao para a Api PowerBI CTe. Erro: " + erro.Message);
            }
        }

        /// <summary>
        /// Responsável por enviar internalização do evento de CTe Recepcao.
        /// </summary>
        /// <param name="internalizarCTeRecepcaoEvento">Dados do envio de internalização do evento de CTe Recepcao</param>
        /// <returns></returns>
        public async Task<RespostaPowerBISdk> InternalizarCTeRecepcaoEvento(InternalizarCTeRecepcaoEvento internalizarCTeRecepcaoEvento)
        {
            try
            {
                ChaveAcesso chaveDocumento = (ChaveAcesso)internalizarCTeRecepcaoEvento.ChaveDocumento;

                string cnpjCpf = ChaveAcessoPowerBIHelper.ObterCnpjCpf(chaveDocumento);

                var uriBase = new Uri(this._configuracoes.UrlApiPowerBICTe);
                // This is the reception event route; the body adds TpEvento to the reception
                // fields.
                var resourcePath = "api/CTeRecepcao/Evento";

                var requisicao = new HttpRequestMessage(new HttpMethod("POST"), new Uri(uriBase, resourcePath));

                HttpContent httpContent = new StringContent(JsonConvert.SerializeObject(internalizarCTeRecepcaoEvento), Encoding.UTF8, "application/json");

                var tokenResponse = await this._identity.GerarIdentityTokenPowerBI(cnpjCpf, internalizarCTeRecepcaoEvento.ClientId, internalizarCTeRecepcaoEvento.ClientSecret);

                requisicao.Content = httpContent;
                requisicao.Headers.Authorization = new AuthenticationHeaderValue("Bearer", tokenResponse);

                this._logger?.Debug("Iniciando envio da internalização CTe Recepcao Evento para a Api PowerBI CTe");

                var client = this._http.CreateClient("InternalizarCTeEmissao");

                this._logger?.Debug($"Realizando chamada na API PowerBI CTe com a Url: {requisicao.RequestUri}");

                var respostaApi = await client.SendAsync(requisicao);

                if (respostaApi.IsSuccessStatusCode == false)
                {
                    var erroApi = await respostaApi.Content.ReadAsStringAsync();

                    if (string.IsNullOrEmpty(erroApi))
                        erroApi = respostaApi.ReasonPhrase;

                    this._logger?.Error("Requisição para internalização CTe Recepcao Evento com o CNPJ/CPF " + cnpjCpf + " finalizada com erro: " + erroApi);

                    return this._resposta.MontarRetornoPowerBIErro("Requisição para internalização CTe Recepcao Evento com o CNPJ/CPF " + cnpjCpf + " finalizada com erro: " + erroApi);
                }

                var retorno = JsonConvert.DeserializeObject<RetornoSucessoDto>(await respostaApi.Content.ReadAsStringAsync());

                if (retorno == null)
                    return this._resposta.MontarRetornoPowerBIErro("Resposta da api PowerBI CTe está invalida");

                this._logger?.Debug("Requisição para internalização CTe Recepcao Evento com o CNPJ/CPF " + cnpjCpf + " finalizada com sucesso");

                return this._resposta.MontarRetornoPowerBI();
            }
            catch (Exception erro)
            {
                this._logger?.Error("Ocorreu um erro na requisição de internalização CTe Recepcao para a Api PowerBI CTe. Erro: " + erro.Message + " => " + erro.StackTrace);

                return this._resposta.MontarRetornoPowerBIErro("Ocorreu um erro na requisição de internalização CTe Recepcao para a Api PowerBI CTe. Erro: " + erro.Message);
            }
        }

        /// <summary>
        /// Responsável por verificar a conexão com a Api PowerBI CTe.
        /// </summary>
        /// <returns></returns>
        public async Task<bool> ValidarConexaoApiPowerBI()
        {
            try
            {
                this._logger?.Debug("Validando conexão com a Api PowerBI CTe para a url " + this._configuracoes.UrlApiPowerBICTe);

                // A separate named client, "ApiPowerBICTeIsAlive", is used only for this check,
                // and no token is sent.
                var requisicao = this._http.CreateClient("ApiPowerBICTeIsAlive");

                var uriBase = new Uri(this._configuracoes.UrlApiPowerBICTe);
                var resourcePath = "api/Public/is-alive";

                // The is-alive route is resolved against UrlApiPowerBICTe with the same relative
                // rules as the send routes.
                var requestMessage = new HttpRequestMessage(HttpMethod.Get, new Uri(uriBase, resourcePath));

                var respostaApi = await requisicao.SendAsync(requestMessage);

                // This success log is written as soon as any reply arrives, before its status is
                // checked.
                this._logger?.Debug("Validação de conexão com a Api PowerBI CTe para a url " + this._configuracoes.UrlApiPowerBICTe + " finalizada com sucesso");

                // Returns true only for a 2xx reply. A non-2xx reply and any exception, such as an
                // unreachable host or a bad URL, both give false, so the result does not tell them
                // apart.
                if (respostaApi != null && respostaApi.IsSuccessStatusCode)
                {
                    return true;
                }

                return false;
            }
            catch (Exception erro)
            {
                this._logger?.Error("Ocorreu um erro na validação de conexão com a Api PowerBI CTe.Erro: " + erro.Message + " => " + erro.StackTrace);

                return false;
            }
        }
    }
}

/*
 * Sends certificate management requests to a remote certificate API over HTTP and turns each
 * outcome into a RespostaGerenciarSdk. Both operations follow the same path: create a named
 * HttpClient, join the configured base URL with a fixed relative path, serialize a DTO to JSON and
 * POST it. A success status yields the success response from IMontarRespostaGerenciar. Otherwise
 * the response body, or the reason phrase when the body is empty, becomes the error message.
 * Exceptions are caught and returned as error responses instead of being rethrown, so callers
 * check Sucesso rather than catching. Saving encrypts the certificate bytes and the password with
 * the injected AES service before sending.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using TORRELIO.Certificado.Sdk.Gerenciamento.Configuracoes;
using TORRELIO.Certificado.Sdk.Gerenciamento.Dto;
using TORRELIO.Certificado.Sdk.Gerenciamento.Features.Respostas;
using TORRELIO.MicroServico.Base.Criptografia.CriptografiaAES;
using TORRELIO.MicroServico.Base.Logs;

namespace TORRELIO.Certificado.Sdk.Gerenciamento.Features.Gerenciar
{
    public class GerenciarCertificadoImpl : IGerenciarCertificado
    {
        /// <summary>
        /// Every use goes through ?. so a null logger only skips logging and never throws.
        /// </summary>
        private readonly INDDLog _logger;
        private readonly IHttpClientFactory _http;
        private readonly IMontarRespostaGerenciar _resposta;
        private readonly ICriptografiaAES _criptografiaAES;
        private readonly ConfiguracaoSdkGerenciamento _configuracoes;

        public GerenciarCertificadoImpl(
            IGestorLog logger,
            IHttpClientFactory http,
            IMontarRespostaGerenciar resposta,
            ICriptografiaAES criptografiaAES,
            ConfiguracaoSdkGerenciamento configuracoes
            )
        {
            _http = http;
            _logger = logger.GetLogger("SdkGerenciamentoCertificado");
            _criptografiaAES = criptografiaAES;
            _configuracoes = configuracoes;
            _resposta = resposta;
        }

        public async Task<RespostaGerenciarSdk> SalvarCertificado(
            byte[] certificado,
            string senha,
            string cnpjEmpresa
            )
        {
            try
            {
                _logger?.Info($"Iniciando gravação do certificado com o Cnpj {cnpjEmpresa}");

                // Each operation asks the factory for its own client name, so any per-name
                // configuration registered for that name applies to the request.
                var client = _http.CreateClient("SalvarCertificado");
                // A null or relative UrlApiCertificado throws here, and the catch below turns it
                // into an error response.
                var baseUrl = new Uri(_configuracoes.UrlApiCertificado);
                var path = $"api/Certificado/SalvarCertificadoAsync";
                // A null or empty password is sent as an empty string without encryption. Any
                // other password is encrypted, like the certificate bytes.
                var request = new SalvarCertificadoDto
                {
                    Certificado = _criptografiaAES.EncryptBytes(certificado),
                    Senha = (string.IsNullOrEmpty(senha)) ? string.Empty : _criptografiaAES.EncryptString(senha),
                    CnpjEmpresa = cnpjEmpresa,
                };

                var HttpRequestMessage = new HttpRequestMessage
                {
                    Method = HttpMethod.Post,
                    RequestUri = new Uri(baseUrl, path),
                    Content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json")
                };

                _logger?.Debug($"Realizando chamada na api de certificado com a Url: {HttpRequestMessage.RequestUri} para o Cnpj {cnpjEmpresa}");
                // No cancellation token is passed. A timeout or connection failure throws and ends
                // in the catch block.
                var respostaApi = await client.SendAsync(HttpRequestMessage);
                // Any 2xx status counts as success, and the response body is then ignored.
                if(respostaApi.IsSuccessStatusCode)
                {
                    _logger?.Info($"Gravação do certificado com o Cnpj {cnpjEmpresa} finalizado com sucesso");
                    return _resposta.MontarRetornoCertificado();
                }

                // The API's error body becomes the message. An empty body falls back to the reason
                // phrase, so a 404 with no body gives "Not Found".
                var erro = await respostaApi.Content.ReadAsStringAsync();
                if (string.IsNullOrEmpty(erro))
                {
                    erro = respostaApi.ReasonPhrase;
                }

                _logger?.Error($"Gravação do certificado com o Cnpj {cnpjEmpresa} finalizada com erro: {erro}");
                return _resposta.MontarRetornoCertificadoErro($"Gravação do certificado com o Cnpj {cnpjEmpresa} finalizada com erro: {erro}");
            }
            catch(Exception ex)
            {
                // The log gets the stack trace, but the returned message carries only ex.Message.
                _logger?.Error($"Ocorreu um erro na Gravação do certificado com o Cnpj {cnpjEmpresa}: {ex.Message} - {ex.StackTrace}");
                return _resposta.MontarRetornoCertificadoErro($"Ocorreu um erro na Gravação do certificado com o Cnpj {cnpjEmpresa}: {ex.Message}");
            }
        }

        /// <summary>
        /// Same request and response flow as SalvarCertificado, without encryption. The branch list
        /// is sent as given, so a null list is serialized as null.
        /// </summary>
        public async Task<RespostaGerenciarSdk> VincularCertificadoEmpresa(
            string cnpjMatriz,
            List<string> cnpjsFiliais
            )
        {
            try
            {
                _logger?.Info($"Iniciando vinculo do certificado da empresa matriz com o Cnpj {cnpjMatriz} para a filiais informadas");

                var client = _http.CreateClient("VincularCertificadoEmpresa");
                var baseUrl = new Uri(_configuracoes.UrlApiCertificado);
                var path = $"api/Certificado/VincularCertificadoEmpresaAsync";
                var request = new VincularCertificadoEmpresa
                {
                    CnpjMatriz  = cnpjMatriz,
                    CnpjsFiliais = cnpjsFiliais,
                };

                var HttpRequestMessage = new HttpRequestMessage
                {
                    Method = HttpMethod.Post,
                    RequestUri = new Uri(baseUrl, path),
                    Content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json")
                };

                _logger?.Debug($"Realizando chamada na api de certificado com a Url: {HttpRequestMessage.RequestUri} para o Cnpj {cnpjMatriz}");
                var respostaApi = await client.SendAsync(HttpRequestMessage);

                if (respostaApi.IsSuccessStatusCode)
                {
                    _logger?.Info($"Vinculo do certificado da empresa matriz com o Cnpj {cnpjMatriz} para a filiais informadas finalizada com sucesso");
                    return _resposta.MontarRetornoCertificado();
                }

                var erro = await respostaApi.Content.ReadAsStringAsync();
                if (string.IsNullOrEmpty(erro))
                {
                    erro = respostaApi.ReasonPhrase;
                }

                _logger?.Error($"Vinculo do certificado da empresa matriz com o Cnpj {cnpjMatriz} para a filiais informadas finalizada com erro: {erro}");
                return _resposta.MontarRetornoCertificadoErro($"Vinculo do certificado da empresa matriz com o Cnpj {cnpjMatriz} para a filiais informadas finalizada com erro: {erro}");
            }
            catch (Exception ex)
            {
                _logger?.Error($"Ocorreu um erro no Vinculo do certificado da empresa matriz com o Cnpj {cnpjMatriz} para a filiais informadas: {ex.Message} - {ex.StackTrace}");
                return _resposta.MontarRetornoCertificadoErro($"Ocorreu um erro no Vinculo do certificado da empresa matriz com o Cnpj {cnpjMatriz} para a filiais informadas: {ex.Message}");
            }
        }
    }
}

/*
 * Gets an access token from an identity service using the client-credentials grant and caches it
 * per CNPJ/CPF in ICachePowerBI. GerarIdentityTokenPowerBI checks its three arguments and returns
 * a cached token while the local time is before its stored expiry. Otherwise it decrypts the
 * client secret with Descriptografar, posts a form through GerarToken, and stores the new token
 * with an expiry five minutes short of the lifetime the service reports. Criptografar and
 * Descriptografar use the same fixed key material and both go through Operacao, so a value
 * produced by Criptografar is what Descriptografar expects. A value that can't be decrypted is
 * sent as given.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using TORRELIO.MicroServico.Base.Logs;
using TORRELIO.PowerBI.CTe.Sdk.Api.Configuracoes;
using TORRELIO.PowerBI.CTe.Sdk.Api.Dto.Identity;
using TORRELIO.PowerBI.CTe.Sdk.Api.Features.Cache;
using Newtonsoft.Json;

namespace TORRELIO.PowerBI.CTe.Sdk.Api.Features.Identity
{
    /// <summary>
    /// Classe de obtenção do token do Identity.
    /// </summary>
    public class IdentityTokenPowerBIImpl : IIdentityTokenPowerBI
    {
        private readonly INDDLog _logger;
        private readonly ICachePowerBI _cache;
        /// <summary>
        /// Created once in the constructor from the named client "ApiIdentityToken" and reused for
        /// every token request made by this instance.
        /// </summary>
        private readonly HttpClient _httpClient;
        private readonly ConfiguracaoSdkPowerBICTe _configuracoes;

        /// <summary>
        /// Construtor padrão.
        /// </summary>
        /// <param name="logger">Serviço de gerênciamento de logs</param>
        /// <param name="cache">Serviço de gerênciamento de cache.</param>
        public IdentityTokenPowerBIImpl(IGestorLog logger, ICachePowerBI cache, IHttpClientFactory httpClientFactory, ConfiguracaoSdkPowerBICTe configuracoes)
        {
            // Uses the same log category name that InternalizarCTePowerBIApiImpl requests.
            this._logger = logger.GetLogger("SdkPowerBIApiCTe");
            this._cache = cache;
            this._httpClient = httpClientFactory.CreateClient("ApiIdentityToken");
            this._configuracoes = configuracoes;
        }

        /// <summary>
        /// Método que retorna o token do IdentityToken
        /// </summary>
        /// <param name="cnpjCpf">CNPJ ou CPF.</param>
        /// <param name="clientId">ClientId Identity</param>
        /// <param name="clientSecret">ClientSecret Identity</param>
        /// <returns></returns>
        public async Task<string> GerarIdentityTokenPowerBI(string cnpjCpf, string clientId, string clientSecret)
        {
            try
            {
                //SE O CNPJ/CPF ESTIVER VAZIO
                if (string.IsNullOrWhiteSpace(cnpjCpf))
                {
                    // Validation failures throw rather than return a value; the Internalizar send
                    // methods catch them and turn the message into an error response. A
                    // whitespace-only CNPJ/CPF is rejected here, while clientId and clientSecret
                    // are only checked for null or empty.
                    throw new Exception("O CNPJ/CPF da chave esta vazio. Verifique se a Chave do Documento informada e valida.");
                }

                if (string.IsNullOrEmpty(clientId))
                {
                    throw new Exception("O ClientId deve ser informado.");
                }

                if (string.IsNullOrEmpty(clientSecret))
                {
                    throw new Exception("O ClientSecret deve ser informado.");
                }

                this._logger?.Debug("Verificando se token existe no cache");

                // VERIFICA SE JÁ EXISTE UM TOKEN CRIADO E SE ESTÁ VÁLIDO
                var cache = this._cache.BuscaEmCache(cnpjCpf);

                //SE A CACHE EXISTIR
                if (cache != null)
                {
                    // A cached entry is reused only while DateTime.Now is before TokenExpire. An
                    // expired entry falls through, and the same object is refreshed and stored
                    // again below.
                    this._logger?.Debug("Token do identity foi encontrado para o CNPJ/CPF: " + cnpjCpf);

                    //SE A VALIDAÇÃO DO TOKEN ENCONTRADO AINDA ESTIVER VÁLIDA RETORNA ELE SE NÃO CONTINUA PARA GERAÇÃO DO NOVO TOKEN
                    if (DateTime.Now < cache.TokenExpire)
                        return cache.Token;
                    else
                        this._logger?.Debug("Token do identity esta expirado para o CNPJ/CPF: " + cnpjCpf);
                }
                else
                {
                    // On a miss a new IdentityCache is built from the arguments. Either way, the
                    // token request uses the arguments passed in, not the values held in the
                    // cache.
                    this._logger?.Debug("Configuracoes de identity nao foram encontradas no cache para o CNPJ/CPF: " + cnpjCpf);

                    this._logger?.Debug("Preenchendo clientSecret e ClientIdentifier para geracao de token. CNPJ/CPF: " + cnpjCpf);

                    //SE A CONFIGURAÇÃO NÃO EXISTIR SERÁ CRIADA UMA NOVA
                    cache = new IdentityCache { ClientId = clientId, Secret = clientSecret, Cnpj = cnpjCpf };
                }

                this._logger?.Debug("Iniciando geracao de token identity para o CNPJ/CPF: " + cnpjCpf);

                //PREENCHE OS PARÂMETROS PARA ENVIAR PARA A API DO IDENTITY
                var form = new ParametrosIdentityDto
                {
                    grant_type = "client_credentials",
                    client_id = clientId,
                    scope = "integracao-api",
                    client_secret = Descriptografar(clientSecret),
                };

                // The scope and grant type are fixed, so every token this class fetches has the
                // same scope.
                this._logger?.Debug("Chamando api identity para geracao do token. CNPJ/CPF: " + cnpjCpf);

                //INICIA A CHAMADA PARA GERAR O TOKEN
                var request = await GerarToken(form);

                // Expiry is set 300 seconds before the lifetime the service reports. With Expire
                // 3600, the token is reused for 3300 seconds and renewed on the first call after
                // that. A reported lifetime under 300 seconds gives an expiry already in the past,
                // so every call fetches a new token. If Expire isn't numeric, Convert.ToInt32
                // throws and the exception goes to the caller.
                this._logger?.Debug("Adicionando token do CNPJ/CPF: " + cnpjCpf + " no cache");

                //SALVA O TOKEN NO CACHE
                cache.TokenExpire = DateTime.Now.AddSeconds(Convert.ToInt32(request.Expire) - 300);
                // The credentials are overwritten with the current arguments, and the entry is
                // stored under the same CNPJ/CPF key that BuscaEmCache reads.
                cache.Token = request.AcessToken;
                cache.ClientId = clientId;
                cache.Secret = clientSecret;
                this._cache.AdicionaEmCache(cnpjCpf, cache);

                this._logger?.Debug("Token criado com sucesso");

                //RETORNA O TOKEN
                return request.AcessToken;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Posts four URL-encoded form fields to the token endpoint and deserializes the body into
        /// IdentityApiResponseSuccess. A non-2xx status throws with the response body in the
        /// message, and any exception is logged here before being rethrown to
        /// GerarIdentityTokenPowerBI.
        /// </summary>
        private async Task<IdentityApiResponseSuccess> GerarToken(ParametrosIdentityDto parameters)
        {
            try
            {
                var uriBase = new Uri(this._configuracoes.UrlApiIdentity);
                var resourcePath = "connect/token";

                // The Accept headers on the reused client are cleared before being set, so
                // repeated calls don't add the same value again.
                _httpClient.DefaultRequestHeaders.Accept.Clear();
                _httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/x-www-form-urlencoded"));

                var values = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("client_secret", parameters.client_secret),
                new KeyValuePair<string, string>("grant_type", parameters.grant_type),
                new KeyValuePair<string, string>("client_id", parameters.client_id),
                new KeyValuePair<string, string>("scope", parameters.scope)
            };

                var requestMessage = new HttpRequestMessage();

                // If the configured URL already contains the token path, it is used as is.
                // Otherwise the path is resolved by standard relative-URI rules: a base ending in
                // a slash keeps its last segment (.../auth/ becomes .../auth/connect/token), while
                // one without drops it (.../auth becomes .../connect/token).
                if (!this._configuracoes.UrlApiIdentity.Contains("connect/token"))
                {
                    requestMessage = new HttpRequestMessage(HttpMethod.Post, new Uri(uriBase, resourcePath));
                }
                else
                {
                    requestMessage = new HttpRequestMessage(HttpMethod.Post, uriBase);
                }

                // FormUrlEncodedContent sets the application/x-www-form-urlencoded content type on
                // the body itself.
                requestMessage.Content = new FormUrlEncodedContent(values);

                var result = await _httpClient.SendAsync(requestMessage);

                // The body is read before the status check so that a failure message can include
                // the server's error text.
                var response = await result.Content.ReadAsStringAsync();

                if (!result.IsSuccessStatusCode)
                {
                    throw new Exception("Finalizando request para geração do token via API do identity com falha. Erro " + response);
                }

                var tokenResponse = JsonConvert.DeserializeObject<IdentityApiResponseSuccess>(response);

                this._logger?.Debug("Finalizando request para geração do token via API do identity com sucesso.");

                return tokenResponse;
            }
            catch (Exception)
            {
                this._logger?.Error("Erro ao gerar token ApiIdentity.");
                throw;
            }
        }

        /// <summary>
        /// Reverses Criptografar: Base64-decodes the input, decrypts it with RijndaelManaged in its
        /// default CBC mode with PKCS7 padding, and reads the bytes as ASCII. Any failure, such as
        /// input that isn't Base64 or doesn't decrypt, returns the input unchanged, so a secret
        /// held in plain text is still sent as is.
        /// </summary>
        private static string Descriptografar(string str)
        {
            try
            {
                RijndaelManaged rm = new RijndaelManaged();
                string cKey = "PLACEHOLDER_KEY1";
                string cIV = "PLACEHOLDER_IV01";

                ICryptoTransform ct = rm.CreateDecryptor(
                        Encoding.ASCII.GetBytes(cIV),
                        Encoding.ASCII.GetBytes(cKey));

                byte[] src = Convert.FromBase64String(str);
                byte[] dest = Operacao(ct, src);

                return new ASCIIEncoding().GetString(dest);
            }
            catch (Exception)
            {
                return str;
            }
        }

        /// <summary>
        /// Encrypts with the same key material as Descriptografar and returns Base64. Null or empty
        /// input returns null. Text is read as ASCII, so characters outside that range become '?'
        /// and won't survive a round trip.
        /// </summary>
        public static string Criptografar(string str)
        {
            SymmetricAlgorithm sa = new RijndaelManaged();
            string cKey = "PLACEHOLDER_KEY1";
            string cIV = "PLACEHOLDER_IV01";

            if (string.IsNullOrEmpty(str))
                return null;

            ICryptoTransform ct = sa.CreateEncryptor(Encoding.ASCII.GetBytes(cIV), Encoding.ASCII.GetBytes(cKey));
            byte[] input = new ASCIIEncoding().GetBytes(str);
            return Convert.ToBase64String(Operacao(ct, input));
        }

        /// <summary>
        /// Pushes the input through the transform in write mode and returns everything written to
        /// the memory stream.
        /// </summary>
        private static byte[] Operacao(ICryptoTransform op, byte[] input)
        {
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, op, CryptoStreamMode.Write);
            cs.Write(input, 0, input.Length);
            // Close flushes the final block (adding padding on encryption, removing it on
            // decryption) before ToArray is read; without it the last block would be missing. A
            // padding error on decryption surfaces here and is caught in Descriptografar.
            cs.Close();
            return ms.ToArray();
        }
    }
}

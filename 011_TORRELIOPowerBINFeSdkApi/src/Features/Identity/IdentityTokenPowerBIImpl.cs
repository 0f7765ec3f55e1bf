/*
 * Returns a bearer token for a CNPJ/CPF. It reuses a token held in ICachePowerBI while its
 * TokenExpire is still ahead; otherwise it requests a new one from the identity API with the
 * client-credentials grant. GerarIdentityTokenPowerBI validates its input, checks the cache,
 * decrypts the client secret with Descriptografar, and calls GerarToken to post the form and parse
 * the JSON reply. It then stores the new token with a shortened expiry. Criptografar and
 * Descriptografar use the same fixed key and IV, so output from Criptografar is what
 * Descriptografar expects.
 */
namespace TORRELIO.PowerBI.NFe.Sdk.Api.Features.Identity
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net.Http;
    using System.Security.Cryptography;
    using System.Text;
    using System.Threading.Tasks;
    using TORRELIO.MicroServico.Base.Logs;
    using TORRELIO.PowerBI.NFe.Sdk.Api.Configuracoes;
    using TORRELIO.PowerBI.NFe.Sdk.Api.Dto.Identity;
    using TORRELIO.PowerBI.NFe.Sdk.Api.Features.Cache;
    using Newtonsoft.Json;

    public class IdentityTokenPowerBIImpl : IIdentityTokenPowerBI
    {
        private readonly INDDLog _logger;

        private readonly ICachePowerBI _cache;

        private readonly HttpClient _httpClient;

        private readonly ConfiguracaoSdkPowerBINFe _configuracoes;

        public IdentityTokenPowerBIImpl(IGestorLog logger, ICachePowerBI cache, IHttpClientFactory httpClientFactory, ConfiguracaoSdkPowerBINFe configuracoes)
        {
            _logger = logger.GetLogger("SdkPowerBIApi");
            _cache = cache;
            // Takes the client registered under this name from the factory, so any configuration
            // registered for that name applies to token requests.
            _httpClient = httpClientFactory.CreateClient("ApiIdentityToken");
            _configuracoes = configuracoes;
        }
        public async Task<string> GerarIdentityTokenPowerBI(
            string cnpjCpf,
            string clientId,
            string clientSecret)
        {
            try
            {
                // A blank CNPJ/CPF is rejected before any cache or network access; clientId and
                // clientSecret are checked with IsNullOrEmpty, so whitespace-only values pass.
                if (string.IsNullOrWhiteSpace(cnpjCpf))
                {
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

                _logger?.Debug("Verificando se token existe no cache");

                // A record is found only for a CNPJ/CPF stored earlier whose cache entry has not
                // yet reached its minute-based lifetime.
                var cache = _cache.BuscaEmCache(cnpjCpf);

                if (cache != null)
                {
                    _logger?.Debug("Token do identity foi encontrado para o CNPJ/CPF: " + cnpjCpf);
                    // A hit with an expired token falls through and reuses the same record object,
                    // which is refreshed and stored again below.
                    if (DateTime.Now < cache.TokenExpire)
                    {
                        return cache.Token;
                    }

                    _logger?.Debug("Token do identity esta expirado para o CNPJ/CPF: " + cnpjCpf);
                }
                else
                {
                    _logger?.Debug("Configuracoes de identity nao foram encontradas no cache para o CNPJ/CPF: " + cnpjCpf);
                    _logger?.Debug("Preenchendo clientSecret e ClientIdentifier para geracao de token. CNPJ/CPF: " + cnpjCpf);

                    // On the first request for this CNPJ/CPF a fresh record is built here; the
                    // token is filled in after the call.
                    cache = new IdentityCache()
                    {
                        ClientId = clientId,
                        Secret = clientSecret,
                        Cnpj = cnpjCpf
                    };
                }

                _logger?.Debug("Iniciando geracao de token identity para o CNPJ/CPF: " + cnpjCpf);

                // The secret is decrypted only for the outgoing request, and the cache keeps the
                // value as the caller passed it. If decryption fails, Descriptografar returns its
                // input, so that value is sent unchanged.
                var parametros = new ParametrosIdentityDto()
                {
                    grant_type = "client_credentials",
                    client_id = clientId,
                    scope = "integracao-api",
                    client_secret = Descriptografar(clientSecret)
                };

                _logger?.Debug("Chamando api identity para geracao do token. CNPJ/CPF: " + cnpjCpf);

                var retornoApiIdentity = await this.GerarToken(parametros);

                _logger?.Debug("Adicionando token do CNPJ/CPF: " + cnpjCpf + " no cache");
                // The token is treated as expiring 1800 seconds early. Example: an expires_in of
                // "3600" gives a TokenExpire 1800 seconds from now, while "1800" or less gives a
                // time already past, so the next call requests a new token. A non-numeric
                // expires_in makes Convert.ToInt32 throw before anything is cached, and a null one
                // converts to 0.
                cache.TokenExpire = DateTime.Now.AddSeconds(Convert.ToInt32(retornoApiIdentity.Expire) - 1800);
                cache.Token = retornoApiIdentity.AcessToken;
                // The credentials are overwritten with the current arguments before storing, so a
                // cached record always holds the last caller's clientId and secret.
                cache.ClientId = clientId;
                cache.Secret = clientSecret;
                _cache.AdicionaEmCache(cnpjCpf, cache);
                _logger?.Debug("Token criado com sucesso");

                return retornoApiIdentity.AcessToken;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Posts the form to the token endpoint and deserializes the JSON reply. A non-success
        /// status throws with the response body in the message, and any exception is logged and
        /// rethrown.
        /// </summary>
        private async Task<IdentityApiResponseSuccess> GerarToken(ParametrosIdentityDto parameters)
        {
            try
            {
                var apiUrlToken = new Uri(_configuracoes.UrlApiIdentity);

                var methodPath = "connect/token";

                // DefaultRequestHeaders belong to the client instance used for every call, so the
                // Accept list is cleared first to keep repeated calls from accumulating entries.
                _httpClient.DefaultRequestHeaders.Accept.Clear();
                _httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/x-www-form-urlencoded"));

                List<KeyValuePair<string, string>> requestBody =
                        new List<KeyValuePair<string, string>>()
                        {
                            new KeyValuePair<string, string>("client_secret", parameters.client_secret),
                            new KeyValuePair<string, string>("grant_type", parameters.grant_type),
                            new KeyValuePair<string, string>("client_id", parameters.client_id),
                            new KeyValuePair<string, string>("scope", parameters.scope),
                        };

                HttpRequestMessage msgPost = new HttpRequestMessage();

                // If the configured URL already contains the token path, it is used as is.
                // Otherwise the path is resolved relative to it by standard URI rules, so a base
                // without a trailing slash has its last path segment replaced rather than
                // extended.
                if (!_configuracoes.UrlApiIdentity.Contains("connect/token"))
                {
                    msgPost = new HttpRequestMessage(HttpMethod.Post, new Uri(apiUrlToken, methodPath));
                }
                else
                {
                    msgPost = new HttpRequestMessage(HttpMethod.Post, apiUrlToken);
                }

                // FormUrlEncodedContent sends the pairs as application/x-www-form-urlencoded with
                // escaped values.
                msgPost.Content = new FormUrlEncodedContent(requestBody);

                var result = await _httpClient.SendAsync(msgPost);

                // The body is read before the status check so that a failure message can include
                // the server's error text.
                string resultJson = await result.Content.ReadAsStringAsync();

                if (!result.IsSuccessStatusCode)
                {
                    throw new Exception("Finalizando request para geração do token via API do identity com falha. Erro " + resultJson);
                }

                // The JSON keys access_token and expires_in map onto AcessToken and Expire through
                // the JsonProperty attributes.
                var retornoContrato = JsonConvert.DeserializeObject<IdentityApiResponseSuccess>(resultJson);

                _logger?.Debug("Finalizando request para geração do token via API do identity com sucesso.");

                return retornoContrato;
            }
            catch (Exception)
            {
                _logger?.Error("Erro ao gerar token ApiIdentity.");

                throw;
            }
        }

        /// <summary>
        /// Inverse of Criptografar: it decodes the Base64, decrypts with the RijndaelManaged
        /// defaults (CBC mode with PKCS7 padding) and reads the bytes as ASCII. Invalid Base64, a
        /// wrong key or bad padding all end in the catch, which returns the input unchanged, so a
        /// secret given as plain text still reaches the request.
        /// </summary>
        private static string Descriptografar(string str)
        {
            try
            {
                RijndaelManaged rijndaelManaged = new RijndaelManaged();
                string encryptionPrivateKey = "IV_PLACEHOLDER16";
                string privatekey = "KEY_PLACEHOLDER1";
                ICryptoTransform cryptoTransform = rijndaelManaged.CreateDecryptor(Encoding.ASCII.GetBytes(privatekey), Encoding.ASCII.GetBytes(encryptionPrivateKey));

                byte[] inputByteArray = Convert.FromBase64String(str);
                byte[] results = Operacao(cryptoTransform, inputByteArray);

                return new ASCIIEncoding().GetString(results);
            }
            catch (Exception)
            {
                return str;
            }
        }

        /// <summary>
        /// Encrypts the ASCII bytes of the input and returns them as Base64; null or empty input
        /// returns null. Characters outside ASCII are replaced during encoding and do not
        /// round-trip.
        /// </summary>
        public static string Criptografar(string str)
        {
            SymmetricAlgorithm rijndaelManaged = new RijndaelManaged();
            string encryptionPrivateKey = "IV_PLACEHOLDER16";
            string privatekey = "KEY_PLACEHOLDER1";

            if (string.IsNullOrEmpty(str))
            {
                return null;
            }

            ICryptoTransform cryptoTransform = rijndaelManaged.CreateEncryptor(Encoding.ASCII.GetBytes(privatekey), Encoding.ASCII.GetBytes(encryptionPrivateKey));

            byte[] inputByteArray = new ASCIIEncoding().GetBytes(str);
            byte[] results = Operacao(cryptoTransform, inputByteArray);

            return Convert.ToBase64String(results);
        }

        /// <summary>
        /// Runs the whole input through the transform in one write. Closing the CryptoStream
        /// flushes the final block, padding included, before the MemoryStream contents are read;
        /// MemoryStream.ToArray still works after the stream is closed.
        /// </summary>
        private static byte[] Operacao(ICryptoTransform op, byte[] input)
        {
            var ms = new MemoryStream();
            var cs = new CryptoStream(ms, op, CryptoStreamMode.Write);
            cs.Write(input, 0, input.Length);
            cs.Close();

            return ms.ToArray();
        }
    }
}

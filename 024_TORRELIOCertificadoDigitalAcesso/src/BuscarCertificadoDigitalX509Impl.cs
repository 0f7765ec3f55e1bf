/*
 * Resolves X.509 certificates by CNPJ, name or id, asking a web API first and, for CNPJ and name,
 * falling back to a local certificate store service. Each public method blocks on a private async
 * loader. The loader calls the API through the HTTP client factory and hands any successful
 * response to a shared parser, which decrypts the AES-protected PFX and password and builds a
 * CertificadoCache. Lookup by id has no store fallback; when the API returns a key reference, the
 * certificate goes through an association service instead. Exceptions from the HTTP call are
 * logged and treated as not found, while later errors are rethrown as a new Exception carrying the
 * message.
 */
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using TORRELIO.CertificadoDigital.Cliente;
using TORRELIO.CertificadoDigital.Cliente.VO;
using TORRELIO.CertificadoDigital.Store;
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using TORRELIO.MicroServico.Base.Criptografia.CriptografiaAES;
using TORRELIO.MicroServico.Base.Logs;
using System;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace TORRELIO.CertificadoDigital.AcessoApi
{
    public class BuscarCertificadoDigitalX509Impl : IBuscarCertificadoDigitalX509
    {
        #region CONSTRUTOR
        /// <summary>
        /// Services other than the logger are resolved from this provider inside each lookup, not
        /// in the constructor.
        /// </summary>
        private readonly IServiceProvider _serviceProvider;
        /// <summary>
        /// Base address of the certificate API; every route is appended starting with "/", so the
        /// value is expected without a trailing slash.
        /// </summary>
        private readonly string _webApiUrl;
        private INDDLog _log;

        public BuscarCertificadoDigitalX509Impl(IServiceProvider serviceProvider, string webApiUrl)
        {
            this._serviceProvider = serviceProvider;
            this._webApiUrl = webApiUrl;

            // GetService returns null when IGestorLog is not registered, and the next line would
            // then throw, so a registered log manager is a precondition for building this class.
            IGestorLog _gestorLog = this._serviceProvider.GetService<IGestorLog>();
            this._log = _gestorLog.GetLogger<INDDLog>();

        } // Fim do construtor BuscarCertificadoDigitalX509Impl
        #endregion

        #region BuscarCertificadoPorCnpj
        /// <summary>
        /// Blocks the caller until the async loader finishes; an exception thrown by the loader
        /// surfaces through Task.Result and so reaches the caller wrapped in an AggregateException.
        /// </summary>
        public CertificadoCache BuscarCertificadoPorCnpj(long cnpj)
        {
            return CarregarCertificadoPorCnpj(cnpj).Result;

        } // Fim do método BuscarCertificadoPorCnpj

        private async Task<CertificadoCache> CarregarCertificadoPorCnpj(long cnpj)
        {
            try
            {
                var httpClientFactory = this._serviceProvider.GetService<IHttpClientFactory>();
                var store = this._serviceProvider.GetService<IBuscarCertificadoDigitalX509Store>();


                var httpClient = httpClientFactory.CreateClient();
                // A CNPJ of up to 8 digits is a root (its leading zeros lost in the long) and goes to
                // the API's root route.
                var rota = cnpj.ToString().Length > 8 ? $"BuscarCertificadoPorCnpjAsync?cnpjEmpresa={cnpj}" : $"BuscarCertificadoPorCnpjRaizAsync?cnpjRaizEmpresa={cnpj}";
                this._log?.Debug($"Buscando certificado na WebApi com o CNPJ {cnpj} na api {this._webApiUrl}/api/Certificado/{rota}");

                HttpResponseMessage mensagenDeResposta = null;
                try
                {
                    // For example, cnpj 12345678000190 (14 digits) requests
                    // {_webApiUrl}/api/Certificado/BuscarCertificadoPorCnpjAsync?cnpjEmpresa=12345678000190,
                    // while 12345678 goes to BuscarCertificadoPorCnpjRaizAsync. An exception here
                    // is only logged, leaving the response null so the store fallback below runs.
                    mensagenDeResposta = httpClientFactory.Get(this._webApiUrl+ $"/api/Certificado/{rota}").Result;

                }
                catch (Exception ex)
                {
                    this._log?.Debug($"Erro ao comunicar com a WebApi. Ex: {ex.ToString()}");
                }

                CertificadoCache certificado = null;
                // A non-success status is handled like a failed call: nothing is parsed and
                // certificado stays null.
                if (mensagenDeResposta != null && mensagenDeResposta.IsSuccessStatusCode)
                {
                    this._log?.Debug("Retorno de sucesso da WebApi");
                    certificado = ObtemCertificadoDoRetornoDaWebApi(mensagenDeResposta);
                }

                // A certificate whose NotAfter date is today or earlier sends the lookup to the
                // store. If the store finds nothing, the API certificate is still returned as it
                // came, so the result is null only when both sources miss.
                if (certificado == null || certificado.Certificado.NotAfter.Date <= DateTime.Today)
                {
                    this._log?.Debug("Certificado não encontrado na WebAPi, buscando certificado na store do windows");
                    var certificadoDigital = store.BuscarCertificadoPorCnpj(cnpj);
                    if (certificadoDigital != null)
                    {
                        // A store hit fills only Certificado; Id, ChaveCertificado and ChaveSenha
                        // keep their defaults.
                        certificado = new CertificadoCache()
                        {
                            Certificado = certificadoDigital.Certificado
                        };
                    }
                }

                return certificado;
            }
            catch (Exception e)
            {
                this._log?.Debug("Erro ao tentar obter o certificado por cnpj " + e.Message);
                // The new exception carries only the original message text, and the blocking
                // wrapper hands it to the caller inside an AggregateException.
                throw new Exception("Erro ao tentar obter o certificado por cnpj " + e.Message);
            }
        } // Fim do método CarregarCertificadoPorCnpj
        #endregion

        #region BuscarCertificadoPorNome
        public CertificadoCache BuscarCertificadoPorNome(string nome)
        {
            return CarregarCertificadoPorNome(nome).Result;
        } // Fim do método BuscarCertificadoPorNome

        private async Task<CertificadoCache> CarregarCertificadoPorNome(string nome)
        {
            try
            {
                var httpClientFactory = this._serviceProvider.GetService<IHttpClientFactory>();
                var store = this._serviceProvider.GetService<IBuscarCertificadoDigitalX509Store>();


                var httpClient = httpClientFactory.CreateClient();
                this._log?.Debug("Buscando certificado na WebApi com o nome " + nome + " na api " + this._webApiUrl + "/api/certificados/BuscarCertificadoPorNome?nome=" + nome);

                HttpResponseMessage mensagenDeResposta = null;
                try
                {
                    // The name is encoded before it is joined into the query string, so characters
                    // such as &, # or + reach the service as part of the name.
                    mensagenDeResposta = httpClientFactory.Get(this._webApiUrl + "/api/certificados/BuscarCertificadoPorNome?nome=" + Uri.EscapeDataString(nome)).Result;
                }
                catch (Exception ex)
                {
                    this._log?.Debug($"Erro ao comunicar com a WebApi. Ex: {ex.ToString()}");
                }

                CertificadoCache certificado = null;
                if (mensagenDeResposta != null && mensagenDeResposta.IsSuccessStatusCode)
                {
                    this._log?.Debug("Retorno de sucesso da WebApi");
                    certificado = ObtemCertificadoDoRetornoDaWebApi(mensagenDeResposta);
                }

                // Unlike the CNPJ lookup, only a NotAfter date strictly before today triggers the
                // store search; a certificate ending today is kept from the API.
                if (certificado == null || certificado.Certificado.NotAfter.Date < DateTime.Today)
                {
                    this._log?.Debug("Certificado não encontrado na WebAPi, buscando certificado na store do windows");
                    var certificadoDigital = store.BuscarCertificadoPorNome(nome);
                    if (certificadoDigital != null)
                    {
                        certificado = new CertificadoCache()
                        {
                            Certificado = certificadoDigital.Certificado
                        };
                    }
                }



                return certificado;
            }
            catch (Exception e)
            {
                this._log?.Debug("Erro ao tentar obter o certificado por nome " + e.Message);
                throw new Exception("Erro ao tentar obter o certificado por nome " + e.Message);
            }
        } // Fim do método CarregarCertificadoPorNome
        #endregion

        #region BuscarCertificadoPorId
        public CertificadoCache BuscarCertificadoPorId(Guid id)
        {
            return CarregarCertificadoPorId(id).Result;
        } // Fim do método BuscarCertificadoPorId

        /// <summary>
        /// Lookup by id has no store fallback: a failed call, a non-success status or a "null" body
        /// all return null.
        /// </summary>
        private async Task<CertificadoCache> CarregarCertificadoPorId(Guid id)
        {
            try
            {
                var httpClientFactory = this._serviceProvider.GetService<IHttpClientFactory>();
                var store = this._serviceProvider.GetService<IBuscarCertificadoDigitalX509Store>();


                var httpClient = httpClientFactory.CreateClient();

                this._log?.Debug("Buscando certificado na WebApi com o id " + id + " na api " + this._webApiUrl + "/api/certificados/BuscarCertificadoPorId?id=" + id);

                HttpResponseMessage mensagenDeResposta = null;
                try
                {
                    mensagenDeResposta = httpClientFactory.Get(this._webApiUrl+ $"/api/certificados/BuscarCertificadoPorId?id={id}").Result;
                }
                catch (Exception ex)
                {
                    this._log?.Debug($"Erro ao comunicar com a WebApi. Ex: {ex.ToString()}");
                }
                CertificadoCache certificado = null;

                if (mensagenDeResposta != null && mensagenDeResposta.IsSuccessStatusCode)
                {
                    this._log?.Debug("Retorno de sucesso da WebApi");

                    certificado = ObtemCertificadoDoRetornoDaWebApi(mensagenDeResposta);


                }

                // A non-empty ChaveCertificado means the API sent a key reference. The association
                // service then receives the certificate with that key and its password, and its
                // result replaces the certificate; without a key, the parsed certificate is
                // returned unchanged.
                if (!string.IsNullOrEmpty(certificado?.ChaveCertificado))
                {
                    var associaCertificadoHsmStore = this._serviceProvider.GetService<IAssociarCertificadoDigitalX509Store>();
                    certificado.Certificado = associaCertificadoHsmStore.AssociarCertificado(certificado.Certificado, certificado.ChaveCertificado, certificado.ChaveSenha);
                }

                return certificado;
            }
            catch (Exception e)
            {
                // The stack trace goes to the log here, while the rethrown exception carries only
                // the message.
                this._log?.Debug("Erro ao tentar obter o certificado por id " + e.StackTrace);
                throw new Exception("Erro ao tentar obter o certificado por id " + e.Message);
            }
        } // Fim do método CarregarCertificadoPorId
        #endregion

        #region método auxiliar obter certificado WebApi
        /// <summary>
        /// Shared by the three lookups. It reads the body synchronously and returns null for a
        /// literal "null" body; otherwise it deserializes the body, Base64-decodes and AES-decrypts
        /// the PFX, and builds the certificate with or without a password.
        /// </summary>
        private CertificadoCache ObtemCertificadoDoRetornoDaWebApi(HttpResponseMessage mensagemDeResposta)
        {
            try
            {
                this._log?.Debug("Lendo retorno da WebApi");
                //ler o content do retorno da webapi
                var conteudoDoRetorno = mensagemDeResposta.Content.ReadAsStringAsync().Result;
                //se o retorno da api for null, certificado nao foi encontrado
                if (conteudoDoRetorno.Equals("null"))
                {
                    // Only the exact text "null" is matched; any other body, including an empty
                    // one, goes on to deserialization.
                    return null;
                }

                this._log?.Debug("Transformando retorno da WebApi em objeto");
                //transforma o conteudo que retorna em string da webapi em um objeto json e pegar o certificado
                // The API's answer (the certificate SDK's CertificadoSdk): the PFX and its password
                // encrypted with the API's AES key, the PFX in Base64.
                var credencial = JsonConvert.DeserializeObject<CertificadoSdk>(conteudoDoRetorno);
                var criptografiaAES = this._serviceProvider.GetService<ICriptografiaAES>();
                // The encrypted PFX arrives as Base64 text, so it is decoded to bytes before the
                // AES service decrypts it.
                var certificadoPfx = criptografiaAES.DecryptBytes(Convert.FromBase64String(credencial.CertificadoCriptografado));


                this._log?.Debug("Criando um objeto do tipo X509 para retornar");
                X509Certificate2 certificado = null;
                // A blank password means the PFX is opened without one. Otherwise the decrypted
                // password is written back into credencial.Senha and used to open the PFX.
                if (!string.IsNullOrWhiteSpace(credencial.Senha))
                {
                    this._log?.Debug("Descriptografando a senha");
                    credencial.Senha = criptografiaAES.DecryptString(credencial.Senha);
                    certificado = new X509Certificate2(certificadoPfx, credencial.Senha);
                }
                else
                {
                    certificado = new X509Certificate2(certificadoPfx);
                }

                // Id, ChaveCertificado and ChaveSenha are passed through as received, so the id
                // lookup can decide whether to associate a key.
                return new CertificadoCache() { 
                    Id = credencial.Id,
                    Certificado = certificado, 
                    ChaveCertificado = credencial.ChaveCertificado, 
                    ChaveSenha = credencial.ChaveSenha 
                };


            }
            catch (Exception ex)
            {
                this._log?.Error($"Erro ao tentar obter o certificado do retorno da WebApi {ex.Message} - {ex.StackTrace} - {ex.InnerException}");
                // Any parse or decrypt error becomes a new Exception here; the calling lookup
                // catches it again and rewraps it with its own prefix.
                throw new Exception("Erro ao tentar obter o certificado do retorno da WebApi " + ex.Message);
            }
        } // Fim do método ObtemCertificadoDoRetornoDaWebApi
        #endregion

    } // Fim da classe BuscarCertificadoDigitalX509Impl

} // Fim do namespace TORRELIO.CertificadoDigital.AcessoApi

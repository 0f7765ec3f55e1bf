/*
 * Fetches the HSM connection settings from the web API and maps them to a ConfiguracaoHsmVO
 * holding the address and a user and password. The public method blocks on a private async loader.
 * A failed call, a non-success status or a literal "null" body yields null, and other errors are
 * rethrown wrapped in a new Exception.
 */
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using TORRELIO.CertificadoDigital.Cliente;
using TORRELIO.CertificadoDigital.Cliente.VO;
using TORRELIO.CertificadoDigital.Store;
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using TORRELIO.MicroServico.Base.Logs;
using System;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace TORRELIO.CertificadoDigital.AcessoApi
{
    public class BuscarConfiguracaoHsmImpl : IBuscarConfiguracaoHsm
    {
        #region CONSTRUTOR
        private readonly IServiceProvider _serviceProvider;
        /// <summary>
        /// Base address of the API; the HSM route is appended starting with "/".
        /// </summary>
        private readonly string _webApiUrl;
        private INDDLog _log;

        public BuscarConfiguracaoHsmImpl(IServiceProvider serviceProvider, string webApiUrl)
        {
            this._serviceProvider = serviceProvider;
            this._webApiUrl = webApiUrl;

            // Requires a registered IGestorLog, since GetService returns null otherwise and the
            // next line would throw.
            IGestorLog _gestorLog = this._serviceProvider.GetService<IGestorLog>();
            this._log = _gestorLog.GetLogger<INDDLog>();

        } // Fim do construtor BuscarConfiguracaoHsmImpl
        #endregion

        #region BuscarConfiguracaoHsm
        /// <summary>
        /// Blocks until the async loader completes; failures reach the caller wrapped in an
        /// AggregateException through Task.Result.
        /// </summary>
        public ConfiguracaoHsmVO BuscarConfiguracaoHsm()
        {
            return BuscarConfiguracaoHsmNaWebApi().Result;
        } // Fim do método BuscarConfiguracaoHsm


        private async Task<ConfiguracaoHsmVO> BuscarConfiguracaoHsmNaWebApi()
        {
            try
            {
                var httpClientFactory = this._serviceProvider.GetService<IHttpClientFactory>();
                var httpClient = httpClientFactory.CreateClient();
                this._log?.Debug($"Buscando configuração do Hsm na WebApi");

                HttpResponseMessage mensagenDeResposta = null;
                try
                {
                    // An exception here is only logged; the response stays null and the method
                    // returns null rather than throwing.
                    mensagenDeResposta = httpClientFactory.Get(this._webApiUrl + $"/api/Certificado/BuscarCredenciaisHsmAsync").Result;
                }
                catch (Exception ex)
                {
                    this._log?.Debug($"Erro ao comunicar com a WebApi. Ex: {ex.ToString()}");
                }

                ConfiguracaoHsmVO hsm = null;
                if (mensagenDeResposta != null && mensagenDeResposta.IsSuccessStatusCode)
                {
                    this._log?.Debug("Retorno de sucesso da WebApi");

                    //ler o content do retorno da webapi
                    var conteudoDoRetorno = mensagenDeResposta.Content.ReadAsStringAsync().Result;
                    //se o retorno da api for null, a configuração não foi encontrada
                    if (conteudoDoRetorno.Equals("null"))
                    {
                        // Only the exact body "null" counts as not found; an empty body goes on to
                        // deserialization.
                        return null;
                    }
                    this._log?.Debug("Transformando retorno da WebApi em objeto");

                    //transforma o conteudo que retorna em string da webapi em um objeto json com a configuração do hsm
                    // The API answers the reading and the persistence credentials; signing reads.
                    var credenciais = JsonConvert.DeserializeObject<CredenciasHsmDto>(conteudoDoRetorno);
                    // Endereco, UsuarioLeitura and SenhaLeitura are the only DTO fields copied
                    // into the value object.
                    hsm = new ConfiguracaoHsmVO { Endereco = credenciais.Endereco, Usuario = credenciais.UsuarioLeitura, Senha = credenciais.SenhaLeitura };

                }

                // Null here means the call threw or returned a non-success status.
                return hsm;

            }
            catch (Exception e)
            {
                this._log?.Debug("Erro ao tentar obter as configurações do hsm " + e.Message);
                // Errors from reading or deserializing the body are rethrown as a new Exception
                // that carries only the original message.
                throw new Exception("Erro ao tentar obter as configurações do Hsm. " + e.Message);
            }

        } // Fim do método BuscarConfiguracaoHsmNaWebApi
        #endregion

    } // Fim da classe BuscarConfiguracaoHsmImpl
} // Fim do namespace

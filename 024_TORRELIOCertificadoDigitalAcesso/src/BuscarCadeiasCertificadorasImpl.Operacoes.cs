/*
 * Fetches certificate data from a web API and from a certificate store for the public methods of
 * BuscarCadeiasCertificadorasImpl. One path asks the API for certification chains by CNPJ and name
 * and deserializes the body into a list of byte arrays. The other path loads the API's
 * certificates and the store's certificates, merges them into one query keyed by CNPJ, sends that
 * query to the API to validate expiry dates, then attaches a display name to each result. Network
 * errors on the GET calls are logged and swallowed, so an unreachable API yields null or an empty
 * list rather than an exception. Other failures are logged and rethrown as a new Exception with
 * the method's own message.
 */
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using TORRELIO.CertificadoDigital.AcessoApi.VO;
using TORRELIO.CertificadoDigital.Cliente.VO;
using TORRELIO.CertificadoDigital.Store;
using TORRELIO.CertificadoDigital.Store.VO;
using CertificadoGetStoreQuery = TORRELIO.CertificadoDigital.Store.VO.CertificadoGetStoreQuery;
using TORRELIO.MicroServico.Base.Logs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;

namespace TORRELIO.CertificadoDigital.AcessoApi
{
    internal partial class BuscarCadeiasCertificadorasImpl
    {

        #region PRIVATE       

        /// <summary>
        /// Returns the chain list from the API, or null when the request throws, the status is not
        /// a success, or the body is the literal null. The cnpj is sent as the plain digits of a
        /// long, so leading zeros are not sent, and a null nome is sent as an empty string.
        /// </summary>
        private async Task<List<byte[]>> CadeiasCertificadorasPorCNPJENome(long cnpj, string nome)
        {
            try
            {

                //Inicio acesso WEBAPI
                var httpClient = _serviceProvider.GetService<IHttpClientFactory>();
                var buscarCertificadoDigitalX509Store = _serviceProvider.GetService<IBuscarCertificadoDigitalX509Store>();
                var client = httpClient.CreateClient();

                //Buscando certificado na WebApi
                this._log?.Debug(string.Format("Buscando certificado na WebApi com o CNPJ {0}", cnpj));

                HttpResponseMessage mensagemDeResposta = null;

                // A network failure is logged at debug level only and leaves mensagemDeResposta
                // null, which the check below turns into a null return instead of an error.
                try
                {
                    mensagemDeResposta = await httpClient.Get(_webApiUrl + $"/api/certificados/BuscarCadeiasCertificadoras?cnpj={cnpj}&nome={Uri.EscapeDataString(nome ?? string.Empty)}");
                }
                catch (Exception ex)
                {
                    this._log?.Debug(string.Format("Erro ao comunicar com a WebApi. Ex: {0}", ex.ToString()));
                }

                List<byte[]> cadeiasCertificadoras = null;

                if (mensagemDeResposta != null && mensagemDeResposta.IsSuccessStatusCode)
                {

                    this._log?.Debug("Retorno de sucesso da WebApi");

                    cadeiasCertificadoras = ObtemCertificadoDoRetornoDaWebApi(mensagemDeResposta);

                }

                return cadeiasCertificadoras;


            }
            catch (Exception ex)
            {
                this._log?.Debug("Erro ao tentar obter o certificado por cnpj " + ex.Message);
                // Errors that reach this point reach the caller as a plain Exception carrying the
                // original message text. This includes errors from reading or parsing the body.
                throw new Exception("Erro ao tentar obter o certificado por cnpj " + ex.Message);
            }
        }

        private List<byte[]> ObtemCertificadoDoRetornoDaWebApi(HttpResponseMessage mensagemDeResposta)
        {

            try
            {

                //Lendo retorno da WebApi
                this._log?.Debug("Lendo retorno da WebApi");

                // Blocks on the read with .Result because this method itself is synchronous.
                string conteudoRetornoWebApi = mensagemDeResposta.Content.ReadAsStringAsync().Result;

                // A body that is exactly the four characters null is returned as null without
                // deserializing.
                if (conteudoRetornoWebApi.Equals("null")) //Valida se o retorno da webApi foi NULL
                    return null;

                this._log?.Debug("Transformando retorno da WebApi em objeto");
                // Json.NET reads each byte[] from a base64 string, so the body is expected as a
                // JSON array of base64 strings.
                List<byte[]> cadeiasCertificadoras = JsonConvert.DeserializeObject<List<byte[]>>(conteudoRetornoWebApi);

                this._log?.Debug("Descriptografando a senha");
                
                this._log?.Debug("Criando um objeto do tipo X509 para retornar");               

                return cadeiasCertificadoras;
            }
            catch (Exception ex)
            {
                this._log?.Error("Erro ao tentar obter o certificado do retorno da WebApi " + ex.Message);
                throw new Exception("Erro ao tentar obter o certificado do retorno da WebApi " + ex.Message);
            }

        }

        /// <summary>
        /// Builds the full certificate list. Certificates from the API and the store are merged by
        /// CNPJ, their expiry dates are validated through the API, and names are attached. If the
        /// validation call fails, the merged dates are returned unvalidated.
        /// </summary>
        private async Task<IEnumerable<CertificadoVO>> CarregarTodosCertificados()
        {
            try
            {

                //Inicio acesso WEBAPI WEBAPI
                var _httpClient = _serviceProvider.GetService<IHttpClientFactory>();
                var _buscarTodosCertificadosStore = _serviceProvider.GetService<IBuscarTodosCertificadosStore>();
                HttpClient client = _httpClient.CreateClient();

                this._log?.Debug("Buscando certificados na WebApi");

                HttpResponseMessage mensagemDeResposta = null;

                try
                {
                    mensagemDeResposta = await _httpClient.Get(_webApiUrl + $"/api/Certificado/BuscarCertificadosAsync");
                }
                catch (Exception ex)
                {
                    this._log?.Debug(string.Format("Erro ao comunicar com a WebApi. Ex: {0}", ex.ToString()));
                }

                // Starts as an empty list so that a failed or unsuccessful API call still lets the
                // Any check and the merge run over zero web API certificates.
                IEnumerable<CertificadoVO> certificadosDaWebApi = new List<CertificadoVO>();

                if (mensagemDeResposta != null && mensagemDeResposta.IsSuccessStatusCode)
                {
                    this._log?.Debug("Retorno de sucesso da WebApi");

                    string conteudoRetornoWebApi = mensagemDeResposta.Content.ReadAsStringAsync().Result;

                    certificadosDaWebApi = JsonConvert.DeserializeObject<CertificadosGetResposta>(conteudoRetornoWebApi)?.Certificados;
                }

                if(!certificadosDaWebApi.Any())
                {
                    this._log?.Debug("Nenhum Certificado encontrado na WebAPi");
                }


                this._log?.Debug("Buscando certificados na store do windows");

                //Buscando todos certificados na store
                IEnumerable<CertificadoGetStoreQuery> certificadosDaStore = _buscarTodosCertificadosStore.BuscarTodosCertificados();


                this._log?.Debug("Juntando os certificados encontrados na WebApi e na store do windows");

                //Vamos unir os certificados da webApi e da Store para validar a expiração somente de todos certificados em uma só consulta
                ValidarExpiracoesPutQuery todosOsCertificados = UneOsCertificadosDaWebApiEDaStoreDoWindows(certificadosDaWebApi, certificadosDaStore);

                IEnumerable<CertificadoVO> certificadosValidados = null;

                try
                {
                    this._log?.Debug("Validando expiração dos certificados");
                    //Passar a lista de certificados para validar a expiração na webApi
                    certificadosValidados = await ValidaDataExpiracaoCertificados(_httpClient, todosOsCertificados);
                }
                catch(Exception ex)
                {
                    this._log?.Debug(string.Format("Erro ao comunicar com a WebApi. Ex: {0}", ex.ToString()));
                    // Fallback when the PUT fails: each merged entry becomes a CertificadoVO with
                    // only its CNPJ and its date, taken from the API or from the store
                    // certificate's NotAfter. Results still come back, only without server
                    // validation.
                    certificadosValidados = todosOsCertificados.ValidarExpiracaoQuery.Select(x => new CertificadoVO { Cnpj = x.Cnpj, DataExpiracao = x.DataExpiracao }).ToList();
                }


                this._log?.Debug("Obtendo os nomes dos certificados");

                //Obter os nomes dos certificados
                certificadosValidados = ObtemOsNomesDosCertificados(certificadosDaWebApi.ToList(), certificadosDaStore.ToList(), certificadosValidados.ToList());

                return certificadosValidados;

            }
            catch (Exception ex)
            {
                this._log?.Error("Erro ao tentar obter todos os certificados sem utilizar filtros " + ex.Message);
                // The original message goes only to the error log; the caller sees a fixed
                // message.
                throw new Exception("Erro ao tentar obter todos os certificados sem utilizar filtros. Consulte o log.");
            }

        }

        /// <summary>
        /// Sets Nome on each validated certificate by exact CNPJ match, preferring the web API
        /// record, then the store certificate's FriendlyName, then its subject simple name. For
        /// example, a CNPJ present only in the store with an empty FriendlyName gets the simple
        /// name. A CNPJ found in neither source ends with a null Nome but is still kept. Returns
        /// null only when certificadosValidados is null.
        /// </summary>
        private IEnumerable<CertificadoVO> ObtemOsNomesDosCertificados(List<CertificadoVO> certificadosDaWebApi, List<CertificadoGetStoreQuery> certificadosDaStore, List<CertificadoVO> certificadosValidados)
        {
            try
            {
                if (certificadosValidados is null)
                    return null;

                List<CertificadoVO> listaDosCertificadosFiltrados = new List<CertificadoVO>();

                // The copy is a new list holding the same CertificadoVO objects, so setting Nome
                // below also changes the items in certificadosValidados.
                var certificadosDaWebApiGuardaLista = certificadosValidados.ToList();

                this._log?.Debug("Percorrendo lista de certificados validados para cadeias certificadoras");

                //Percorrer lista dos certificados validados e pegar os nomes em ambas localizacoes
                foreach (var certificadoValidado in certificadosDaWebApiGuardaLista)
                {

                    this._log?.Debug($"Procurando nome do certificado com CNPJ: {certificadoValidado.Cnpj}");

                    //Se a Webapi tiver o certificado que valide a lista, obter o nome dela
                    if (certificadosDaWebApi.Where(certificado => certificado.Cnpj.Equals(certificadoValidado.Cnpj)).Any())
                    {
                        // When several API records share a CNPJ, the first one's name wins, even
                        // if that name is null.
                        certificadoValidado.Nome = certificadosDaWebApi.Where(certificado => certificado.Cnpj.Equals(certificadoValidado.Cnpj)).FirstOrDefault()?.Nome;
                    }
                    else //Se nao obter da Store
                    {
                        // FriendlyName is tried first. A store certificate without one, or no
                        // matching store entry, leaves Nome null or empty and moves on to the next
                        // step.
                        certificadoValidado.Nome = certificadosDaStore.Where(certificado => certificado.Cnpj.Equals(certificadoValidado.Cnpj)).FirstOrDefault()?.Certificado?.FriendlyName;

                        if(string.IsNullOrEmpty(certificadoValidado.Nome))
                        {
                            // Falls back to the subject's simple name; with no matching store
                            // entry, the null-conditional yields null.
                            certificadoValidado.Nome = certificadosDaStore.Where(certificado => certificado.Cnpj.Equals(certificadoValidado.Cnpj)).FirstOrDefault()?.Certificado.GetNameInfo(X509NameType.SimpleName, false);
                        }

                    }

                    // Every validated certificate is added whether or not a name was found, so the
                    // output keeps the count and order of certificadosValidados.
                    listaDosCertificadosFiltrados.Add(certificadoValidado);

                }
                if (listaDosCertificadosFiltrados?.Count > 0)
                {

                    this._log?.Debug("Nomes dos certificados obtidos com sucesso");

                }

                return listaDosCertificadosFiltrados;

            }
            catch (Exception ex)
            {
                this._log?.Error("Erro ao tentar obter os nomes dos certificados da WebApi e da Store: " + ex.Message + ". ST: " + ex.StackTrace);
                throw new Exception("Erro ao tentar obter os nomes dos certificados da WebApi e da Store. Consulte o log.");
            }
        }

        /// <summary>
        /// Sends the merged list as JSON in a PUT to validarDataExpiracao and returns the API's
        /// CertificadoVO list. A non-success status throws with the response body as its message.
        /// That and any other failure is logged and rethrown with a fixed message, which
        /// CarregarTodosCertificados catches to use its fallback.
        /// </summary>
        private async Task<IEnumerable<CertificadoVO>> ValidaDataExpiracaoCertificados(IHttpClientFactory httpClient, ValidarExpiracoesPutQuery todosOsCertificados)
        {
            try
            {
                // The same JSON string is both the request body and the debug log text, so the log
                // records every CNPJ and date sent.
                string todosOsCertificadosParseToString = JsonConvert.SerializeObject(todosOsCertificados);

                StringContent content = new StringContent(todosOsCertificadosParseToString, Encoding.UTF8, "application/json");

                this._log?.Debug("Validando data de expiração na WebApi com o filtro " + todosOsCertificadosParseToString);

                HttpResponseMessage validandoLista = null;
                validandoLista = await httpClient.Put(_webApiUrl + $"/api/certificados/validarDataExpiracao", content);

                IEnumerable<CertificadoVO> todasExpiracoes = new List<CertificadoVO>();

                if (validandoLista != null && validandoLista.IsSuccessStatusCode)
                {
                    this._log?.Debug("Retorno de sucesso da WebApi");
                    todasExpiracoes = JsonConvert.DeserializeObject<IEnumerable<CertificadoVO>>(validandoLista.Content.ReadAsStringAsync().Result);
                }
                else
                    throw new Exception(validandoLista.Content.ReadAsStringAsync().Result);

                return todasExpiracoes;
            }
            catch (Exception ex)
            {
                this._log?.Error("Erro ao tentar Validar as datas de expirações dos certificados na WebApi: " + ex.Message);
                throw new Exception("Erro ao tentar Validar as datas de expirações dos certificados na WebApi. Consulte o log.");
            }
        }

        /// <summary>
        /// Builds one query with each CNPJ once. Web API entries come first and keep their
        /// DataExpiracao. Store entries are then added with their certificate's NotAfter unless an
        /// existing entry already covers them.
        /// </summary>
        private ValidarExpiracoesPutQuery UneOsCertificadosDaWebApiEDaStoreDoWindows(IEnumerable<CertificadoVO> certificadosWebApi, IEnumerable<CertificadoGetStoreQuery> certificadosStore)
        {
            try
            {
                ValidarExpiracoesPutQuery todosOsCertificados = new ValidarExpiracoesPutQuery
                {
                    ValidarExpiracaoQuery = new List<ValidarExpiracaoQuery>()
                };

                foreach (var certificadoWebApi in certificadosWebApi)
                {
                    // Matches CNPJs exactly, so when the API list has a duplicate, the first
                    // entry's date is kept.
                    if (!todosOsCertificados.ValidarExpiracaoQuery.Any(x => x.Cnpj == certificadoWebApi.Cnpj))
                    {
                        todosOsCertificados.ValidarExpiracaoQuery.Add(
                                  new ValidarExpiracaoQuery
                                  {
                                      Cnpj = certificadoWebApi.Cnpj,
                                      DataExpiracao = certificadoWebApi.DataExpiracao
                                  }
                              );
                    }
                }

                foreach (var certificadoStore in certificadosStore)
                {
                    // A store entry is skipped if an existing entry has the same CNPJ or equals
                    // its 8-digit root. For 12345678000195, padding to 14 digits changes nothing
                    // and the first eight digits give 12345678. For 1234567000190, padding gives
                    // 01234567000190 and the root becomes 1234567. So an existing entry holding
                    // just 12345678 stops a full store CNPJ starting with those digits from being
                    // added.
                    if (!todosOsCertificados.ValidarExpiracaoQuery.Any(x => x.Cnpj == certificadoStore.Cnpj || x.Cnpj == long.Parse(certificadoStore.Cnpj.ToString().PadLeft(14, '0').Substring(0, 8))))
                    {
                        todosOsCertificados.ValidarExpiracaoQuery.Add(
                                  new ValidarExpiracaoQuery
                                  {
                                      Cnpj = certificadoStore.Cnpj,
                                      DataExpiracao = certificadoStore.Certificado.NotAfter
                                  }
                              );
                    }
                }

                this._log?.Debug("Certificados da store e da WebAPi foram unidos com sucesso em uma só lista");

                return todosOsCertificados;
            }
            catch (Exception ex)
            {
                this._log?.Error("Erro ao tentar unir os certificados da WebApi e da Store: " + ex.Message);
                throw new Exception("Erro ao tentar unir os certificados da WebApi e da Store. Consulte o log.");
            }
        }

        #endregion

    }
}

/*
 * Builds a certificate list by combining a WebApi's answer with the local Windows certificate
 * store and having the WebApi validate expiration dates. Each public overload blocks on a private
 * async loader that fetches from the WebApi (by CNPJ and name filters, by one CNPJ, or
 * unfiltered), reads the matching store certificates, merges them into one entry per CNPJ, records
 * each CNPJ's name, validates expirations and writes the recorded names back. A failed WebApi
 * fetch is logged and treated as empty, so the store alone can still supply certificates. The
 * constructor's service provider, base URL and logger are the only shared state.
 */
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using TORRELIO.CertificadoDigital.Cliente;
using TORRELIO.CertificadoDigital.Cliente.VO;
using TORRELIO.CertificadoDigital.AcessoApi.VO;
using TORRELIO.CertificadoDigital.Store;
using TORRELIO.MicroServico.Base.Logs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace TORRELIO.CertificadoDigital.AcessoApi
{
    internal class BuscarTodosCertificadosImpl : IBuscarTodosCertificados
    {
        private readonly IServiceProvider _serviceProvider;
        private readonly string _webApiUrl;
        /// <summary>
        /// Set once in the constructor; every use goes through ?. so a null logger only silences
        /// logging.
        /// </summary>
        private INDDLog _log;

        public BuscarTodosCertificadosImpl(IServiceProvider serviceProvider, string webApiUrl)
        {
            _serviceProvider = serviceProvider;
            _webApiUrl = webApiUrl;
            // GetService returns null when IGestorLog is not registered, so construction depends
            // on that registration being present.
            var gestorLog = _serviceProvider.GetService<IGestorLog>();
            _log = gestorLog.GetLogger<INDDLog>();
        }

        public IEnumerable<CertificadoVO> BuscarTodosCertificados(List<long> cnpjs, List<string> nomes)
        {
            // Task.Run starts the async loader on the thread pool and .Result blocks the caller
            // until it finishes; loader exceptions reach the caller wrapped in an
            // AggregateException.
            var certificados = Task.Run(() => CarregarTodosCertificados(cnpjs, nomes)).Result;

            return certificados;
        }

        public IEnumerable<CertificadoVO> BuscarTodosCertificados(long cnpj)
        {
            // Same blocking pattern as the filtered overload, with a single CNPJ.
            var certificados = Task.Run(() => CarregarTodosCertificados(cnpj)).Result;

            return certificados;
        }

        public IEnumerable<CertificadoVO> BuscarTodosCertificados()
        {
            // Unfiltered variant of the same blocking call.
            var certificados = Task.Run(() => CarregarTodosCertificados()).Result;

            return certificados;
        }
        /// <summary>
        /// Filtered load: the CNPJ and name lists go to the WebApi as a JSON CertificadosGetQuery
        /// body and are passed unchanged to the store search, so both sources apply the same
        /// filters.
        /// </summary>
        private async Task<IEnumerable<CertificadoVO>> CarregarTodosCertificados(List<long> cnpjs, List<string> nomes)
        {
            try
            {
                var httpClient = _serviceProvider.GetService<IHttpClientFactory>();
                var _buscarTodosCertificadosStore = _serviceProvider.GetService<IBuscarTodosCertificadosStore>();
                httpClient.CreateClient();

                var json = new StringContent(JsonConvert.SerializeObject(new CertificadosGetQuery() { Cnpjs = cnpjs, Nomes = nomes }), Encoding.UTF8, "application/json");

                _log?.Debug($@"Buscando certificados na WebApi com o filtro {json?.ReadAsStringAsync()?.Result}");

                HttpResponseMessage mensagemDeResposta = null;

                // Any exception from the call is logged at Debug level and swallowed, leaving the
                // response null so the method continues with an empty WebApi list.
                try
                {
                    mensagemDeResposta = await httpClient.Put($"{_webApiUrl}/api/certificados/buscarTodosCertificados", json);
                }
                catch (Exception ex)
                {
                    _log?.Debug($"Erro ao comunicar com a WebApi. Ex: {ex.ToString()}");
                }

                // Starts empty so that a failed call and a non-success status both fall through to
                // the store search with no WebApi certificates.
                IEnumerable<CertificadoVO> dadosDaWebApi = new List<CertificadoVO>();

                if (mensagemDeResposta != null)
                {
                    if (mensagemDeResposta.IsSuccessStatusCode)
                    {
                        _log?.Debug($@"Retorno de sucesso da WebApi");
                        // A success body is read as a JSON array of CertificadoVO.
                        dadosDaWebApi = JsonConvert.DeserializeObject<IEnumerable<CertificadoVO>>(mensagemDeResposta.Content.ReadAsStringAsync().Result);
                    }
                }

                if (!dadosDaWebApi.Any()) _log?.Debug($@"Nenhum Certificado encontrado na WebAPi com os filtros informados");
                _log?.Debug($@"Buscando certificados na store do windows");

                // The store search receives the same filter lists as the WebApi request.
                var certificadosStore = _buscarTodosCertificadosStore.BuscarTodosCertificados(cnpjs, nomes);

                _log?.Debug($@"Juntando os certificados encontrados na WebApi e na store do windows");

                var todosOsCertificados = UneOsCertificadosDaWebApiEDaStoreDoWindows(dadosDaWebApi, certificadosStore);

                // Names are captured from the merged list before validation because the entries
                // coming back from validation, or built by the fallback below, get their Nome
                // overwritten from this map afterwards.
                var certNames = CapturarNomesDeTodosCertificados(todosOsCertificados);

                IEnumerable<CertificadoVO> certificadosValidados;

                try
                {
                    _log?.Debug($@"Validando expiração dos certificados");
                    certificadosValidados = await ValidaDataExpiracaoCertificados(httpClient, todosOsCertificados);

                }
                catch (Exception ex)
                {
                    _log?.Debug($"Erro ao comunicar com a WebApi. Ex: {ex.ToString()}");
                    // If validation throws, entries are rebuilt from the merged list with only
                    // Cnpj and DataExpiracao, so Id, NomeAmigavel and ChaveCertificado stay at
                    // their defaults; Nome is restored just after from certNames.
                    certificadosValidados = todosOsCertificados.ValidarExpiracaoQuery.Select(x => new CertificadoVO
                    {
                        Cnpj = x.Cnpj,
                        DataExpiracao = x.DataExpiracao,
                    }).ToList();
                }

                _log?.Debug($@"Obtendo os nomes dos certificados");
                // Sets each result's Nome to the name captured for its CNPJ, or to the CNPJ digits
                // when none was captured; null results are dropped.
                certificadosValidados = ObtemOsNomesDosCertificados(certNames, certificadosValidados.ToList());

                return certificadosValidados;
            }
            catch (Exception ex)
            {
                // Any failure not handled above, including a store or merge error, is logged and
                // replaced by a generic exception whose message points to the log; the original
                // exception is not attached.
                _log?.Error($@"Erro ao tentar obter todos os certificados utilizando filtros {ex.Message}");
                throw new Exception("Erro ao tentar obter todos os certificados utilizando filtros. Consulte o log.");
            }
        }

        /// <summary>
        /// Single-CNPJ load: the WebApi is queried by GET with the CNPJ in the query string, and
        /// unlike the other loaders no expiration validation call is made, so the merged list's own
        /// dates are returned.
        /// </summary>
        private async Task<IEnumerable<CertificadoVO>> CarregarTodosCertificados(long cnpj)
        {
            try
            {
                var cnpjs = new List<long>();
                cnpjs.Add(cnpj);
                var httpClient = _serviceProvider.GetService<IHttpClientFactory>();
                var _buscarTodosCertificadosStore = _serviceProvider.GetService<IBuscarTodosCertificadosStore>();
                httpClient.CreateClient();

                _log?.Debug($@"Buscando certificado na WebApi com o CNPJ {cnpj} na api {_webApiUrl}/api/Certificado/BuscarCertificadoPorCnpjAsync?cnpjEmpresa={cnpj}");

                HttpResponseMessage mensagemDeResposta = null;

                try
                {
                    mensagemDeResposta = await httpClient.Get($"{_webApiUrl}" + ($@"/api/Certificado/BuscarCertificadoPorCnpjAsync?cnpjEmpresa={cnpj}"));
                }
                catch (Exception ex)
                {
                    _log?.Debug($"Erro ao comunicar com a WebApi. Ex: {ex.ToString()}");
                }

                IEnumerable<CertificadoVO> dadosDaWebApi = new List<CertificadoVO>();

                if (mensagemDeResposta != null)
                {
                    if (mensagemDeResposta.IsSuccessStatusCode)
                    {
                        // The body is read as one CertificadoVO object rather than an array and
                        // wrapped in a one-element array so the merge step receives a sequence.
                        _log?.Debug($@"Retorno de sucesso da WebApi");
                        // The API keeps one active certificate per company and answers it alone.
                        dadosDaWebApi = new[] { JsonConvert.DeserializeObject<CertificadoVO>(mensagemDeResposta.Content.ReadAsStringAsync().Result) };
                    }
                }

                if (!dadosDaWebApi.Any()) _log?.Debug($@"Nenhum Certificado encontrado na WebAPi com os filtros informados");
                _log?.Debug($@"Buscando certificados na store do windows");

                // The store search takes the single CNPJ directly.
                var certificadosStore = _buscarTodosCertificadosStore.BuscarTodosCertificados(cnpj);

                _log?.Debug($@"Juntando os certificados encontrados na WebApi e na store do windows");

                var todosOsCertificados = UneOsCertificadosDaWebApiEDaStoreDoWindows(dadosDaWebApi, certificadosStore);

                var certNames = CapturarNomesDeTodosCertificados(todosOsCertificados);

                IEnumerable<CertificadoVO> certificadosValidados;

                // Results copy Id, Nome, NomeAmigavel, Cnpj and DataExpiracao from the merged
                // entries, leaving ChaveCertificado unset; DataExpiracao is the WebApi's date for
                // its entries and the store certificate's NotAfter otherwise.
                certificadosValidados = todosOsCertificados.ValidarExpiracaoQuery.Select(x =>
                new CertificadoVO
                {
                    Id = x.Id,
                    Nome = x.Nome,
                    NomeAmigavel = x.NomeAmigavel,
                    Cnpj = x.Cnpj,
                    DataExpiracao = x.DataExpiracao
                }).ToList();

                _log?.Debug($@"Obtendo os nomes dos certificados");
                certificadosValidados = ObtemOsNomesDosCertificados(certNames, certificadosValidados.ToList());

                return certificadosValidados;
            }
            catch (Exception ex)
            {
                // Same generic rethrow as the filtered loader.
                _log?.Error($@"Erro ao tentar obter todos os certificados utilizando filtros {ex.Message}");
                throw new Exception("Erro ao tentar obter todos os certificados utilizando filtros. Consulte o log.");
            }
        }

        /// <summary>
        /// Unfiltered load: the WebApi response is a CertificadosGetResposta wrapper whose
        /// Certificados property holds the list, and the store is searched without filters.
        /// </summary>
        private async Task<IEnumerable<CertificadoVO>> CarregarTodosCertificados()
        {

            try
            {
                var httpClient = _serviceProvider.GetService<IHttpClientFactory>();
                var _buscarTodosCertificadosStore = _serviceProvider.GetService<IBuscarTodosCertificadosStore>();
                httpClient.CreateClient();
                _log?.Debug($@"Buscando certificados na WebApi");

                HttpResponseMessage mensagemDeResposta = null;

                try
                {
                    mensagemDeResposta = await httpClient.Get($"{_webApiUrl}/api/Certificado/BuscarCertificadosAsync");
                }
                catch (Exception ex)
                {
                    _log?.Debug($"Erro ao comunicar com a WebApi. Ex: {ex.ToString()}");
                }

                IEnumerable<CertificadoVO> dadosDaWebApi = new List<CertificadoVO>();

                if (mensagemDeResposta != null)
                {
                    if (mensagemDeResposta.IsSuccessStatusCode)
                    {
                        _log?.Debug($@"Retorno de sucesso da WebApi");
                        dadosDaWebApi = JsonConvert.DeserializeObject<CertificadosGetResposta>(mensagemDeResposta.Content.ReadAsStringAsync().Result).Certificados;
                    }
                }

                if (!dadosDaWebApi.Any()) _log?.Debug($@"Nenhum Certificado encontrado na WebAPi");
                _log?.Debug($@"Buscando certificados na store do windows");
                var certificadosStore = _buscarTodosCertificadosStore.BuscarTodosCertificados();

                _log?.Debug($@"Juntando os certificados encontrados na WebApi e na store do windows");

                var todosOsCertificados = UneOsCertificadosDaWebApiEDaStoreDoWindows(dadosDaWebApi, certificadosStore);

                var certNames = CapturarNomesDeTodosCertificados(todosOsCertificados);

                IEnumerable<CertificadoVO> certificadosValidados;

                try
                {
                    _log?.Debug($@"Validando expiração dos certificados");
                    certificadosValidados = await ValidaDataExpiracaoCertificados(httpClient, todosOsCertificados);

                }
                catch (Exception ex)
                {
                    _log?.Debug($"Erro ao comunicar com a WebApi. Ex: {ex.ToString()}");
                    // Same fallback as the filtered loader: only Cnpj and DataExpiracao survive
                    // when validation fails.
                    certificadosValidados = todosOsCertificados.ValidarExpiracaoQuery.Select(x => new CertificadoVO
                    {
                        Cnpj = x.Cnpj,
                        DataExpiracao = x.DataExpiracao,
                    }).ToList();
                }

                _log?.Debug($@"Obtendo os nomes dos certificados");
                certificadosValidados = ObtemOsNomesDosCertificados(certNames, certificadosValidados.ToList());

                return certificadosValidados;
            }
            catch (Exception ex)
            {
                // Unlike the other two loaders, the caught exception itself is rethrown after
                // logging instead of a generic one.
                _log?.Error($@"Erro ao tentar obter todos os certificados sem utilizar filtros {ex.Message}");
                throw ex;
            }
        }

        /// <summary>
        /// Maps each CNPJ to the Nome of its first entry in the merged list; ContainsKey guards
        /// Add, which would throw on a repeated key.
        /// </summary>
        private IDictionary<long, string> CapturarNomesDeTodosCertificados(ValidarExpiracoesPutQuery todosOsCertificados)
        {
            Dictionary<long, string> certNames = new Dictionary<long, string>();

            foreach (var certificado in todosOsCertificados.ValidarExpiracaoQuery)
            {
                if (!certNames.ContainsKey(certificado.Cnpj))
                {
                    certNames.Add(certificado.Cnpj, certificado.Nome);
                }
            }
            return certNames;
        }

        /// <summary>
        /// Mutates the validated entries in place, setting Nome from the map by CNPJ, and returns
        /// them in a new list without null entries; a null input list returns null. Example: an
        /// entry with Cnpj 12345678 absent from the map makes the indexer throw
        /// KeyNotFoundException, which is caught, so its Nome becomes "12345678".
        /// </summary>
        private IEnumerable<CertificadoVO> ObtemOsNomesDosCertificados(IDictionary<long, string> dicCertifcadosNomes, List<CertificadoVO> certificadosValidados)
        {
            try
            {
                if (certificadosValidados == null) return null;

                var listaCertificados = new List<CertificadoVO>();
                var certificadosADevolver = certificadosValidados.ToList();

                _log?.Debug($@"Percorrendo lista de certificados validados");

                foreach (var certificadoValidado in certificadosADevolver)
                {
                    if (certificadoValidado != null)
                    {
                        var cnpjCertificado = certificadoValidado.Cnpj;

                        try
                        {
                            _log?.Debug($@"Procurando nome do certificado com CNPJ: {cnpjCertificado}");
                            if (certificadoValidado == null) _log?.Error($@"Certificado validado está nulo");
                            certificadoValidado.Nome = dicCertifcadosNomes[certificadoValidado.Cnpj];
                        }
                        catch (Exception)
                        {
                            _log?.Error($@"Erro ao capturar nome do certificado, será utilizado o CNPJ como parametro de busca");
                            certificadoValidado.Nome = cnpjCertificado.ToString();
                        }

                        listaCertificados.Add(certificadoValidado);
                    }
                }

                if (listaCertificados?.Count > 0)
                {
                    _log?.Debug($@"Nomes dos certificados obtidos com sucesso");
                }

                return listaCertificados;
            }
            catch (Exception ex)
            {
                _log?.Error($@"Erro ao tentar obter os nomes dos certificados da WebApi e da Store: {ex.Message}. ST: {ex.StackTrace}");
                throw ex;
            }
        }

        /// <summary>
        /// Sends the whole merged ValidarExpiracoesPutQuery as the JSON body of a PUT to
        /// validarDataExpiracao and returns the array in the success body. A non-success status
        /// throws with the response body as message, and every exception here is logged and
        /// replaced by a generic one, which the filtered and unfiltered loaders catch to use their
        /// fallback.
        /// </summary>
        private async Task<IEnumerable<CertificadoVO>> ValidaDataExpiracaoCertificados(IHttpClientFactory httpClient, ValidarExpiracoesPutQuery todosOsCertificados)
        {
            try
            {
                var query = JsonConvert.SerializeObject(todosOsCertificados);

                var json = new StringContent(query, Encoding.UTF8, "application/json");
                _log?.Debug($@"Validando data de expiração na WebAPI com o filtro {query}");

                HttpResponseMessage mensagemDeResposta = null;

                mensagemDeResposta = await httpClient.Put($"{_webApiUrl}/api/certificados/validarDataExpiracao", json);

                IEnumerable<CertificadoVO> dadosDaWebApi = new List<CertificadoVO>();

                if (mensagemDeResposta != null && mensagemDeResposta.IsSuccessStatusCode)
                {
                    _log?.Debug($@"Retorno de sucesso da WebAPI");
                    dadosDaWebApi = JsonConvert.DeserializeObject<IEnumerable<CertificadoVO>>(mensagemDeResposta.Content.ReadAsStringAsync().Result);
                }
                else
                {
                    throw new Exception(mensagemDeResposta.Content.ReadAsStringAsync().Result);
                }

                return dadosDaWebApi;
            }
            catch (Exception ex)
            {
                _log?.Error($@"Erro ao tentar validar as datas de expiração dos certificados na WebAPI: {ex.Message}");
                throw new Exception("Erro ao tentar validar as datas de expiração dos certificados na WebAPI. Consulte o log.");
            }
        }

        /// <summary>
        /// Merges both sources into one entry per CNPJ, with WebApi entries taking precedence over
        /// store entries for the same CNPJ.
        /// </summary>
        private ValidarExpiracoesPutQuery UneOsCertificadosDaWebApiEDaStoreDoWindows(IEnumerable<CertificadoVO> certificadosWebApi, IEnumerable<TORRELIO.CertificadoDigital.Store.VO.CertificadoGetStoreQuery> certificadosStore)
        {
            try
            {
                var todosOsCertificados = new ValidarExpiracoesPutQuery() { ValidarExpiracaoQuery = new List<ValidarExpiracaoQuery>() };

                // Sorting by DataExpiracao descending means that when the WebApi returns several
                // certificates for one CNPJ, the first one kept is the one expiring latest and the
                // rest for that CNPJ are skipped.
                foreach (var certificadoWebApi in certificadosWebApi.OrderByDescending(x => x.DataExpiracao))
                {
                    if (!todosOsCertificados.ValidarExpiracaoQuery.Any(x => x.Cnpj == certificadoWebApi.Cnpj))
                    {
                        todosOsCertificados.ValidarExpiracaoQuery.Add(new ValidarExpiracaoQuery()
                        {
                            Cnpj = certificadoWebApi.Cnpj,
                            DataExpiracao = certificadoWebApi.DataExpiracao,
                            Nome = certificadoWebApi.Nome,
                            NomeAmigavel = certificadoWebApi.NomeAmigavel,
                            ChaveCertificado = certificadoWebApi.ChaveCertificado,
                            Id = certificadoWebApi.Id
                        });
                    }
                }

                foreach (var certificadoStore in certificadosStore)
                {
                    // A store certificate is skipped when an entry already has its exact CNPJ or
                    // the number formed by the first eight digits of its CNPJ padded to fourteen.
                    // Example: store CNPJ 12345678000199 gives 12345678, so a WebApi entry with
                    // Cnpj 12345678 or 12345678000199 blocks it; a 12-digit 123456780001 pads to
                    // 00123456780001 and gives 123456.
                    if (!todosOsCertificados.ValidarExpiracaoQuery.Any(x => (x.Cnpj == certificadoStore.Cnpj || x.Cnpj == long.Parse(certificadoStore.Cnpj.ToString().PadLeft(14, '0').Substring(0, 8)))))
                    {
                        // Store entries carry no Id or ChaveCertificado; the expiry is the X.509
                        // NotAfter, and Nome falls back to the simple subject name when
                        // FriendlyName is empty.
                        todosOsCertificados.ValidarExpiracaoQuery.Add(new ValidarExpiracaoQuery()
                        {
                            Cnpj = certificadoStore.Cnpj,
                            DataExpiracao = certificadoStore.Certificado.NotAfter,
                            Nome = !string.IsNullOrEmpty(certificadoStore.Certificado.FriendlyName)
                            ? certificadoStore.Certificado.FriendlyName
                            : certificadoStore.Certificado.GetNameInfo(System.Security.Cryptography.X509Certificates.X509NameType.SimpleName, false),
                            NomeAmigavel = certificadoStore.Certificado.FriendlyName
                        });
                    }
                }

                _log?.Debug($@"Certificados da store e da WebAPI foram unidos com sucesso em uma só lista");
                return todosOsCertificados;
            }
            catch (Exception ex)
            {
                // Any merge error is logged and replaced by a generic exception whose message
                // points to the log.
                _log?.Error($@"Erro ao tentar unir os certificados da WebAPI e da Store: {ex.Message}");
                throw new Exception("Erro ao tentar unir os certificados da WebAPI e da Store. Consulte o log.");
            }
        }

    }
}

/*
 * Sends one NFe XML document to the import API's api/Importar route and turns the outcome into a
 * RespostaPowerBISdk. The CNPJ/CPF read from the document's access key goes to the identity
 * service to get a bearer token. The document is wrapped in an import DTO and sent through a named
 * client from IHttpClientFactory. Both HTTP outcomes and thrown exceptions end in a success or
 * error result built by IMontarRespostaPowerBI rather than an exception.
 */
using Microsoft.Extensions.Caching.Memory;
using Newtonsoft.Json;
using TORRELIO.MicroServico.Base.Logs;
using TORRELIO.PowerBI.NFe.Sdk.Api.Configuracoes;
using TORRELIO.PowerBI.NFe.Sdk.Api.Features.Envios.ImportarNFe;
using TORRELIO.PowerBI.NFe.Sdk.Api.Features.Identity;
using TORRELIO.PowerBI.NFe.Sdk.Api.Features.InternalizarImportacaoNFeEnvio;
using TORRELIO.PowerBI.NFe.Sdk.Api.Features.Respostas;
using TORRELIO.PowerBI.NFe.Sdk.Api.Dto.ImportarNFe;
using TORRELIO.Space.Base.Domain.TiposDados;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace TORRELIO.PowerBI.NFe.Sdk.Api.Features.Internalizar
{
    public class InternalizarImportacaoNFePowerBIApiImpl : IInternalizarImportacaoNFePowerBIApi
    {
        /// <summary>
        /// Taken from IGestorLog in the constructor; every use goes through ?. so a null logger
        /// only skips logging.
        /// </summary>
        private readonly INDDLog _logger;
        private readonly IHttpClientFactory _http;
        private readonly IMontarRespostaPowerBI _resposta;
        private readonly IIdentityTokenPowerBI _identity;
        private readonly ConfiguracaoSdkPowerBINFe _configuracoes;

        //Metodo construtor da Represetação dos serviços do PowerBI
        public InternalizarImportacaoNFePowerBIApiImpl(IGestorLog logger,
                                                       IHttpClientFactory http,
                                                       IMontarRespostaPowerBI resposta,
                                                       IIdentityTokenPowerBI identity,
                                                       ConfiguracaoSdkPowerBINFe configuracoes)
        {
            _http = http;
            _logger = logger.GetLogger("SdkPowerBIApi");
            _configuracoes = configuracoes;
            _resposta = resposta;
            _identity = identity;
        }

        //Metodo com o objetivo de Enviar a importação de NFe para a Api Importação
        public async Task<RespostaPowerBISdk> ImportarNFeEnvio(ImportarNFeEnvio importarNFeEnvio)
        {
            try
            {
                // If this conversion fails, or yields null so that the helper throws, the
                // exception lands in the catch below and becomes an error result.
                var chaveAcesso = (ChaveAcesso)importarNFeEnvio.ChaveDocumento;
                string cnpjCpf = ChaveAcessoPowerBIHelper.ObterCnpjCpf(chaveAcesso);

                // The token is fetched before the request is built; the CNPJ/CPF may be null when
                // the key carries neither kind, and it goes along with the caller's client
                // credentials.
                string identityToken = await _identity.GerarIdentityTokenPowerBI(cnpjCpf, importarNFeEnvio.ClientId, importarNFeEnvio.ClientSecret);

                Uri raiz = new Uri(_configuracoes.UrlApiImportacao);
                string url = "api/Importar";

                // The single document is wrapped as a one-item Documentos list carrying the raw
                // XML and the file name.
                ImportarNFeEnvioRequisicaoDto importarNFeEnvioDto = new ImportarNFeEnvioRequisicaoDto
                {
                    TipoDeFilial = importarNFeEnvio.TipoDeFilial,
                    CnpjAtores = importarNFeEnvio.CnpjAtores,
                    Documentos = new List<Documento>
                    {
                        new Documento {
                            Xml = importarNFeEnvio.Documento,
                            NomeArquivo = importarNFeEnvio.NomeArquivo
                        }
                    }
                };

                var requisicao = new HttpRequestMessage
                {
                    Method = HttpMethod.Post,
                    RequestUri = new Uri(raiz, url),
                    Content = new StringContent(JsonConvert.SerializeObject(importarNFeEnvioDto), Encoding.UTF8, "application/json")
                };

                requisicao.Headers.Authorization = new AuthenticationHeaderValue("Bearer", identityToken);

                _logger?.Debug("Iniciando envio da internalização NFe para a Api Importação");

                HttpClient httpCliente = _http.CreateClient("ImportarDocumentos");

                _logger?.Debug($"Realizando chamada na Api importação documentos com a Url: {requisicao.RequestUri}");

                HttpResponseMessage respostaApi = await httpCliente.SendAsync(requisicao);

                if (respostaApi.IsSuccessStatusCode)
                {
                    // Success only needs a body that deserializes to a non-null object; an empty
                    // body or a literal null is reported as an invalid reply.
                    var retornoSucesso = JsonConvert.DeserializeObject<RetornoSucessoImportacaoDto>(await respostaApi.Content.ReadAsStringAsync());

                    if (retornoSucesso == null)
                    {
                        return _resposta.MontarRetornoPowerBIErro($"Resposta da api Importação documentos está invalida");
                    }

                    _logger?.Debug($"Requisição para Importação documentos NFe com o CNPJ/CPF {cnpjCpf} finalizada com sucesso");
                    return _resposta.MontarRetornoPowerBI();
                }
                else
                {
                    // For a non-2xx status the body becomes the error text, with the HTTP reason
                    // phrase as fallback when the body is empty.
                    string retornoErro = await respostaApi.Content.ReadAsStringAsync();

                    if (string.IsNullOrEmpty(retornoErro))
                    {
                        retornoErro = respostaApi.ReasonPhrase;
                    }

                    _logger?.Error($"Requisição para Importação documentos NFe com o CNPJ/CPF {cnpjCpf} finalizada com erro: {retornoErro}");
                    return _resposta.MontarRetornoPowerBIErro($"Requisição para internalização Importação documentos NFe com o CNPJ/CPF {cnpjCpf} finalizada com erro: {retornoErro}");
                }
            }
            catch (Exception excecao)
            {
                // Any exception, from the key, token, URL, network or JSON, is logged with its
                // stack trace and returned as an error result, so callers get a result instead of
                // an exception.
                _logger?.Error($"Ocorreu um erro na requisição de internalização NFe Emissao para a Api PowerBI. Erro: {excecao.Message} => {excecao.StackTrace}");
                return _resposta.MontarRetornoPowerBIErro($"Ocorreu um erro na requisição de internalização NFe Emissao para a Api PowerBI. Erro: {excecao.Message}");
            }
        }
    }
}

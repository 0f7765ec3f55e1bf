/*
 * Runs the NFe and CTe SDK registrations end to end against a local HTTP API server that is
 * started for each test and disposed after it. Each test builds a service provider with
 * InicializarPowerBISdk, pointing every configured URL at that server. It then resolves the
 * internalisation API and sends one or two documents. Assertions read the server's token counter
 * and its recorded requests (path, client id, JSON body) to check token reuse, to check that
 * invalid input fails before any request, and to check that the secret stays out of the body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using PowerBIDataApi;
using TORRELIO.PowerBI.CTe.Sdk.Api;
using TORRELIO.PowerBI.NFe.Sdk.Api;
using TORRELIO.PowerBI.CTe.Sdk.Api.Configuracoes;
using TORRELIO.PowerBI.CTe.Sdk.Api.Features.Envios.CTeRecepcao;
using TORRELIO.PowerBI.CTe.Sdk.Api.Features.Internalizar;
using TORRELIO.PowerBI.NFe.Sdk.Api.Configuracoes;
using TORRELIO.PowerBI.NFe.Sdk.Api.Features.Envios.NFeEmissao;
using TORRELIO.PowerBI.NFe.Sdk.Api.Features.Internalizar;
using TORRELIO.Space.Base.Domain.TiposDados;
using Xunit;

namespace TORRELIO.Tests
{
    /// <summary>
    /// S8 (SDK side): the PowerBI NFe (011) and CTe (068) SDKs as 047 registers them, sending to the
    /// PowerBI data API stand-in on 127.0.0.1 with a client-credentials token per CNPJ.
    /// </summary>
    public class PowerBISdkTests : IDisposable
    {
        private const string Url = "http://127.0.0.1:5092/";
        /// <summary>
        /// Built once through ChaveAcesso and shared by every test; the invalid-key test derives
        /// its bad key from it.
        /// </summary>
        private static readonly string Chave = new ChaveAcesso("4226121122233300018155001000000123112345678").ToString();
        /// <summary>
        /// xUnit creates a new instance per test, so each test gets a fresh server whose counters
        /// and received list start empty. They all share one fixed port, which works because tests
        /// in one class run one after another.
        /// </summary>
        private readonly PowerBIDataApiServer _api = new PowerBIDataApiServer(Url);

        public PowerBISdkTests() { _api.Start(); }

        public void Dispose() { _api.Dispose(); }

        /// <summary>
        /// The identity, data and import endpoints all point at the same server, so both token
        /// requests and document sends are counted there.
        /// </summary>
        private static IServiceProvider NFe() => new ServiceCollection()
            .InicializarPowerBISdk(new ConfiguracaoSdkPowerBINFe { UrlApiIdentity = Url, UrlApiPowerBINFe = Url, UrlApiImportacao = Url })
            .BuildServiceProvider();

        [Fact] // S8
        public async Task S8_NFe_emitida_vai_para_a_api_com_token_do_CNPJ_guardado_em_cache()
        {
            var api = NFe().GetRequiredService<IInternalizarNFePowerBIApi>();
            var envio = new InternalizarNFeEmissaoEnvio { ChaveDocumento = Chave, Documento = "<nfeProc/>", DataEmissao = new DateTime(2026, 12, 1), ClientId = "cliente-1", ClientSecret = "segredo" };

            // Two identical sends with the same client credentials must cause only one token
            // request, because the second send reuses the token from the first.
            var primeira = await api.InternalizarNFeEmissaoEnvio(envio);
            var segunda = await api.InternalizarNFeEmissaoEnvio(envio);

            Assert.True(primeira.Sucesso, primeira.Erro);
            Assert.True(segunda.Sucesso, segunda.Erro);
            Assert.Equal(1, _api.TokensEmitidos);
            var recebido = _api.Recebidos.First();
            Assert.Equal("/api/NFeEmissao/Envio", recebido.Caminho);
            Assert.Equal("cliente-1", recebido.ClientId);
            Assert.Equal(Chave, (string)recebido.Corpo["ChaveDocumento"]);
            // The secret is used only to get the token, so the recorded body has no value for it.
            Assert.Null(recebido.Corpo["ClientSecret"]);
        }

        [Fact]
        public async Task Chave_invalida_da_erro_sem_pedir_token()
        {
            var api = NFe().GetRequiredService<IInternalizarNFePowerBIApi>();

            // Keeps the first 43 characters and puts 0 last, altering the final character; the
            // call must fail on the check digit before any token request or send.
            var resposta = await api.InternalizarNFeEmissaoEvento(new InternalizarNFeEmissaoEvento { ChaveDocumento = Chave.Substring(0, 43) + "0", ClientId = "c", ClientSecret = "s" });

            Assert.False(resposta.Sucesso);
            Assert.Contains("dígito verificador", resposta.Erro);
            Assert.Equal(0, _api.TokensEmitidos);
            Assert.Empty(_api.Recebidos);
        }

        [Fact]
        public async Task Sem_ClientSecret_nao_ha_token_nem_envio()
        {
            var api = NFe().GetRequiredService<IInternalizarNFePowerBIApi>();

            // With no ClientSecret, validation rejects the call with an error naming the missing
            // field, and nothing reaches the server.
            var resposta = await api.InternalizarNFeEmissaoEnvio(new InternalizarNFeEmissaoEnvio { ChaveDocumento = Chave, ClientId = "c" });

            Assert.False(resposta.Sucesso);
            Assert.Contains("ClientSecret", resposta.Erro);
            Assert.Empty(_api.Recebidos);
        }

        [Fact] // S8, CTe
        public async Task S8_evento_de_CTe_recebido_vai_para_a_api_CTe()
        {
            // The CTe configuration sets only the identity and CTe URLs.
            var api = new ServiceCollection()
                .InicializarPowerBISdk(new ConfiguracaoSdkPowerBICTe { UrlApiIdentity = Url, UrlApiPowerBICTe = Url })
                .BuildServiceProvider().GetRequiredService<IInternalizarCTePowerBIApi>();

            var resposta = await api.InternalizarCTeRecepcaoEvento(new InternalizarCTeRecepcaoEvento
            {
                ChaveDocumento = Chave, Documento = "<procEventoCTe/>", TpEvento = 110111, Origem = 3,
                CNPJAtores = new List<string> { "11222333000181" }, ClientId = "cliente-cte", ClientSecret = "segredo"
            });

            Assert.True(resposta.Sucesso, resposta.Erro);
            // The connection check runs after the send and must report the server as reachable;
            // Single below proves it records no extra request.
            Assert.True(await api.ValidarConexaoApiPowerBI());
            var recebido = Assert.Single(_api.Recebidos);
            Assert.Equal("/api/CTeRecepcao/Evento", recebido.Caminho);
            // The actor CNPJs are sent as a JSON array, read here by index.
            Assert.Equal("11222333000181", (string)recebido.Corpo["CNPJAtores"][0]);
        }
    }
}

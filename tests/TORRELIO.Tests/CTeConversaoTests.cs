/*
 * Feeds a simplified CTe proc through the conversion service taken from the dependency container
 * and checks the CTe proc it returns. The shared input holds one tomador, two det legs and the
 * authorization protocol. Each test starts from that input, sometimes patched by plain string
 * replacement, and reads the output with LINQ to XML. The checks cover where values land in the
 * output, that groups with no source data stay out, and that input which is not XML fails with
 * code 502.
 */
using System.Linq;
using System.Xml.Linq;
using Microsoft.Extensions.DependencyInjection;
using TORRELIO.Space.Base.CTe.Conversao;
using TORRELIO.Space.Base.CTe.Conversao.Features.TransformacaoCTeSimplificado;
using TORRELIO.Space.Base.CTe.Conversao.Requisicao;
using Xunit;

namespace TORRELIO.Tests
{
    /// <summary>D9: the simplified-CTe proc (cteSimpProc) turned into a CTe 4.00 proc (055).</summary>
    public class CTeConversaoTests
    {
        /// <summary>
        /// Access key used twice in the input: in the infCte Id behind the "CTe" prefix and in
        /// protCTe's chCTe. The first test checks that the output Id still carries it unchanged.
        /// </summary>
        private const string Chave = "42261211222333000181570010000000771123456785";
        /// <summary>
        /// The input uses the cte default namespace and has two legs, Florianopolis to Curitiba and
        /// Curitiba to Sao Paulo. It sets retira to 1 with no xDetRetira, so the tests can see
        /// which values are copied, merged or left out.
        /// </summary>
        private static readonly string CTeSimpProc =
            "<cteSimpProc xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"4.00\"><CTeSimp><infCte versao=\"4.00\" Id=\"CTe" + Chave + "\">" +
            "<ide><cUF>42</cUF><cCT>12345678</cCT><CFOP>5353</CFOP><natOp>Transporte</natOp><mod>57</mod><serie>1</serie><nCT>77</nCT>" +
            "<dhEmi>2026-12-01T10:00:00-03:00</dhEmi><tpImp>1</tpImp><tpEmis>1</tpEmis><cDV>5</cDV><tpAmb>2</tpAmb><tpCTe>5</tpCTe><procEmi>0</procEmi>" +
            "<verProc>1.0</verProc><cMunEnv>4205407</cMunEnv><xMunEnv>Florianopolis</xMunEnv><UFEnv>SC</UFEnv><modal>01</modal><tpServ>0</tpServ>" +
            "<UFIni>SC</UFIni><UFFim>PR</UFFim><retira>1</retira></ide>" +
            "<toma><toma>0</toma><indIEToma>1</indIEToma><CNPJ>11222333000181</CNPJ><IE>123</IE><xNome>Tomador</xNome>" +
            "<enderToma><xLgr>Rua A</xLgr><nro>1</nro><xBairro>Centro</xBairro><cMun>4205407</cMun><xMun>Florianopolis</xMun><UF>SC</UF></enderToma></toma>" +
            "<det><cMunIni>4205407</cMunIni><xMunIni>Florianopolis</xMunIni><cMunFim>4106902</cMunFim><xMunFim>Curitiba</xMunFim><vPrest>100.00</vPrest></det>" +
            "<det><cMunIni>4106902</cMunIni><xMunIni>Curitiba</xMunIni><cMunFim>3550308</cMunFim><xMunFim>Sao Paulo</xMunFim><vPrest>50.00</vPrest></det>" +
            "<infModal versaoModal=\"4.00\"><rodo><RNTRC>12345678</RNTRC></rodo></infModal></infCte></CTeSimp>" +
            "<protCTe versao=\"4.00\"><infProt><tpAmb>2</tpAmb><chCTe>" + Chave + "</chCTe><nProt>342260000000001</nProt><cStat>100</cStat><xMotivo>Autorizado</xMotivo></infProt></protCTe></cteSimpProc>";

        // As a caller obtains it (README, D9): from the services the library adds.
        private static ITranformarLayout Conversor() =>
            new ServiceCollection().AdicionarTransformacaoCTeSimplificado().BuildServiceProvider().GetRequiredService<ITranformarLayout>();

        [Fact] // D9
        public void D9_CTe_simplificado_vira_proc_CTe_4_00()
        {
            var resultado = Conversor().Processar(new RequisicaoTransformacao { IdentificadorConversao = "cte.xml", DocumentoOriginalDescompactado = CTeSimpProc });

            // On failure the Failure message becomes the assertion text, so a broken conversion
            // shows its reason and not a bare false.
            Assert.True(resultado.IsSuccess, resultado.Failure?.Mensagem);
            var proc = XElement.Parse(resultado.Success.DocumentoTransformado);
            Assert.Equal("cteProc", proc.Name.LocalName);
            // These lookups use plain names, so they match only if the converted elements carry no
            // namespace, unlike the input. Namespaced output would make Element return null and
            // the chained calls throw.
            var ide = proc.Element("CTe").Element("infCte").Element("ide");
            Assert.Equal("CTe" + Chave, (string)proc.Element("CTe").Element("infCte").Attribute("Id"));
            // The route collapses to the first leg's origin and the last leg's destination, so
            // Curitiba, the middle stop, appears in neither field.
            Assert.Equal("Florianopolis", (string)ide.Element("xMunIni"));   // first det
            Assert.Equal("Sao Paulo", (string)ide.Element("xMunFim"));       // last det
            // The tomador from the input's toma group is expected under ide/toma4.
            Assert.Equal("11222333000181", (string)ide.Element("toma4").Element("CNPJ"));
            Assert.Equal("12345678", (string)proc.Descendants("infModal").Single().Element("rodo").Element("RNTRC"));
            Assert.Equal("100", (string)proc.Element("protCTe").Element("infProt").Element("cStat"));
            Assert.Empty(proc.Descendants("cobr"));                          // empty groups are pruned
            // The input sets retira to 1 but gives no xDetRetira, and the output must not make one
            // up.
            Assert.Null(ide.Element("xDetRetira"));
        }

        [Fact] // D9
        public void D9_NFe_de_todos_os_det_vao_para_o_infDoc_e_sem_ObsCont_nada_e_inventado()
        {
            // One NF-e key per det, so the test can tell whether keys from every leg reach the
            // output and in what order.
            const string nfe1 = "42261211222333000181550010000000011000000011", nfe2 = "42261211222333000181550010000000021000000021";
            // Each Replace matches one leg's vPrest text, so each infNFe lands inside its own det
            // right after vPrest.
            var documento = CTeSimpProc
                .Replace("<vPrest>100.00</vPrest>", "<vPrest>100.00</vPrest><infNFe><chNFe>" + nfe1 + "</chNFe></infNFe>")
                .Replace("<vPrest>50.00</vPrest>", "<vPrest>50.00</vPrest><infNFe><chNFe>" + nfe2 + "</chNFe></infNFe>");

            var resultado = Conversor().Processar(new RequisicaoTransformacao { IdentificadorConversao = "cte.xml", DocumentoOriginalDescompactado = documento });

            Assert.True(resultado.IsSuccess, resultado.Failure?.Mensagem);
            var proc = XElement.Parse(resultado.Success.DocumentoTransformado);
            // Sequence equality also checks order: the first det's key must come before the
            // second's, and each is now read from an element named chave.
            Assert.Equal(new[] { nfe1, nfe2 }, proc.Descendants("infNFe").Select(n => (string)n.Element("chave")));
            // The input has no observation groups, so none may appear in the output.
            Assert.Empty(proc.Descendants("ObsCont"));
            Assert.Empty(proc.Descendants("ObsFisco"));
        }

        [Fact]
        public void Documento_que_nao_e_XML_volta_como_erro_502()
        {
            // The text is a bare root name with no tags, so parsing fails, and the result must
            // carry code 502 instead of an exception.
            var resultado = Conversor().Processar(new RequisicaoTransformacao { IdentificadorConversao = "cte.xml", DocumentoOriginalDescompactado = "cteSimpProc" });

            Assert.False(resultado.IsSuccess);
            Assert.Equal(502, resultado.Failure.Codigo);
        }
    }
}

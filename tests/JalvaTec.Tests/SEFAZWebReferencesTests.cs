using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using JalvaTec.eForms.SEFAZ.WebReferences.Enum;
using JalvaTec.eForms.SEFAZ.WebReferences.Facade;
using JalvaTec.eForms.SEFAZ.WebReferences.VO;
using SefazStandIn;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>Starts the SEFAZ stand-in on a free 127.0.0.1 port and makes a signing certificate with openssl.</summary>
    public sealed class SefazFixture : IDisposable
    {
        public readonly string BaseUrl;
        public readonly X509Certificate2 Certificate;
        private readonly SefazServer _server;
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "sefaz-" + Guid.NewGuid().ToString("N"));

        public SefazFixture()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseUrl = "http://127.0.0.1:" + port + "/";
            _server = SefazServer.Start(BaseUrl);

            Directory.CreateDirectory(_dir);
            OpenSsl("req -x509 -newkey rsa:2048 -nodes -keyout key.pem -out cert.pem -subj /CN=EMPRESA-TESTE -days 1");
            OpenSsl("pkcs12 -export -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 -out cert.pfx -inkey key.pem -in cert.pem -passout pass:teste");
            Certificate = new X509Certificate2(Path.Combine(_dir, "cert.pfx"), "teste", X509KeyStorageFlags.Exportable);
        }

        private void OpenSsl(string args)
        {
            var p = Process.Start(new ProcessStartInfo("openssl", args) { WorkingDirectory = _dir, UseShellExecute = false, RedirectStandardError = true });
            p.StandardError.ReadToEnd();
            p.WaitForExit();
        }

        public void Dispose()
        {
            _server.Dispose();
            Directory.Delete(_dir, true);
        }
    }

    public class SEFAZWebReferencesTests : IClassFixture<SefazFixture>
    {
        private const string Cnpj = "11222333000181";
        private readonly SefazFixture _sefaz;

        public SEFAZWebReferencesTests(SefazFixture sefaz)
        {
            _sefaz = sefaz;
        }

        [Fact]
        public void NFeAuthorise_SignedBatch_GetsAuthorisationProtocol()
        {
            var key = NewKey("35", "55");
            var ret = CallNFe(WSKindEnum.WSAuthorize, 35, "NFeAutorizacao4.asmx", EnviNFe(key, true));

            Assert.Equal("104", Value(ret, "retEnviNFe/cStat"));
            Assert.Equal("100", Value(ret, "retEnviNFe/protNFe/infProt/cStat"));
            Assert.Equal(key, Value(ret, "retEnviNFe/protNFe/infProt/chNFe"));
            Assert.Equal(15, Value(ret, "retEnviNFe/protNFe/infProt/nProt").Length);
        }

        [Fact]
        public void GetWS_ContingencyOnVirtualService_PicksVirtualNationalReferenceWithTls()
        {
            var url = _sefaz.BaseUrl + "svc-an/NFeAutorizacao4.asmx";
            var parameters = Params(WSKindEnum.WSAuthorize, 35, url, null);
            parameters.IsContingency = true;

            var service = WSFacade.GetWS(parameters);

            Assert.IsType<JalvaTec.eForms.SEFAZ.WebReferences.NFeSVANAutorizacao400.NFeAutorizacao4>(service);
            Assert.True(ServicePointManager.SecurityProtocol.HasFlag(SecurityProtocolType.Tls12));
        }

        [Theory]
        [InlineData(WSKindEnum.WSRetReceipt, 35, "NFeRetAutorizacao4.asmx", typeof(JalvaTec.eForms.SEFAZ.WebReferences.NFeSPRetAutorizacao400.NFeRetAutorizacao4))]
        [InlineData(WSKindEnum.WSRegisterConsult, 13, "CadConsultaCadastro4.asmx", typeof(JalvaTec.eForms.SEFAZ.WebReferences.NFeConsultaCadastro400.CadConsultaCadastro4))]
        public void GetWS_PicksTheReferenceOfTheStateAndService(WSKindEnum kind, int uf, string asmx, Type reference)
        {
            var service = WSFacade.GetWS(Params(kind, uf, _sefaz.BaseUrl + "ws/" + asmx, null));

            Assert.IsType(reference, service);
        }

        [Fact]
        public void NFeServiceStatus_AnswersServiceInOperation()
        {
            var ret = CallNFe(WSKindEnum.WSServiceStatus, 43, "NFeStatusServico4.asmx",
                "<consStatServ xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"4.00\"><tpAmb>2</tpAmb><cUF>43</cUF><xServ>STATUS</xServ></consStatServ>");

            Assert.Equal("107", Value(ret, "retConsStatServ/cStat"));
            Assert.Equal("43", Value(ret, "retConsStatServ/cUF"));
        }

        [Fact]
        public void CTeConsult_AfterReceipt_ReportsAuthorised()
        {
            const string ns = "http://www.portalfiscal.inf.br/cte";
            var key = NewKey("35", "57");
            var cte = Sign("<CTe xmlns=\"" + ns + "\"><infCte Id=\"CTe" + key + "\" versao=\"3.00\"><ide><cUF>35</cUF><tpAmb>2</tpAmb></ide></infCte></CTe>", "infCte");
            var sent = CallCTe(WSKindEnum.WSCTeReceipt, "<enviCTe xmlns=\"" + ns + "\" versao=\"3.00\"><idLote>1</idLote>" + cte + "</enviCTe>");
            var nRec = Value(sent, "retEnviCTe/infRec/nRec");
            var receipt = CallCTe(WSKindEnum.WSCTeRetReceipt, "<consReciCTe xmlns=\"" + ns + "\" versao=\"3.00\"><tpAmb>2</tpAmb><nRec>" + nRec + "</nRec></consReciCTe>");

            var ret = CallCTe(WSKindEnum.WSCTeConsult, "<consSitCTe xmlns=\"" + ns + "\" versao=\"3.00\"><tpAmb>2</tpAmb><xServ>CONSULTAR</xServ><chCTe>" + key + "</chCTe></consSitCTe>");

            Assert.Equal("103", Value(sent, "retEnviCTe/cStat"));
            Assert.Equal("100", Value(receipt, "retConsReciCTe/protCTe/infProt/cStat"));
            Assert.Equal("100", Value(ret, "retConsSitCTe/cStat"));
            Assert.Equal(Value(receipt, "retConsReciCTe/protCTe/infProt/nProt"), Value(ret, "retConsSitCTe/protCTe/infProt/nProt"));
        }

        [Fact]
        public void MDFeCancelEvent_CancelsAuthorisedManifest()
        {
            const string ns = "http://www.portalfiscal.inf.br/mdfe";
            var key = NewKey("35", "58");
            var mdfe = Sign("<MDFe xmlns=\"" + ns + "\"><infMDFe Id=\"MDFe" + key + "\" versao=\"3.00\"><ide><cUF>35</cUF><tpAmb>2</tpAmb></ide></infMDFe></MDFe>", "infMDFe");
            var sent = CallMDFe(WSKindEnum.WSMDFeReceipt, "<enviMDFe xmlns=\"" + ns + "\" versao=\"3.00\"><idLote>1</idLote>" + mdfe + "</enviMDFe>");
            var receipt = CallMDFe(WSKindEnum.WSMDFeRetReceipt, "<consReciMDFe xmlns=\"" + ns + "\" versao=\"3.00\"><tpAmb>2</tpAmb><nRec>" + Value(sent, "retEnviMDFe/infRec/nRec") + "</nRec></consReciMDFe>");
            var nProt = Value(receipt, "retConsReciMDFe/protMDFe/infProt/nProt");
            var evento = Sign("<eventoMDFe xmlns=\"" + ns + "\" versao=\"3.00\"><infEvento Id=\"ID110111" + key + "01\"><cOrgao>35</cOrgao><tpAmb>2</tpAmb><CNPJ>" + Cnpj
                + "</CNPJ><chMDFe>" + key + "</chMDFe><tpEvento>110111</tpEvento><nSeqEvento>1</nSeqEvento><detEvento versaoEvento=\"3.00\"><evCancMDFe><descEvento>Cancelamento</descEvento><nProt>"
                + nProt + "</nProt><xJust>Cancelamento de teste do manifesto</xJust></evCancMDFe></detEvento></infEvento></eventoMDFe>", "infEvento");

            var ret = CallMDFe(WSKindEnum.WSMDFeEventReceipt, evento);
            var situation = CallMDFe(WSKindEnum.WSMDFeConsult, "<consSitMDFe xmlns=\"" + ns + "\" versao=\"3.00\"><tpAmb>2</tpAmb><xServ>CONSULTAR</xServ><chMDFe>" + key + "</chMDFe></consSitMDFe>");

            Assert.Equal("135", Value(ret, "retEventoMDFe/infEvento/cStat"));
            Assert.Equal("101", Value(situation, "retConsSitMDFe/cStat"));
        }

        private string CallNFe(WSKindEnum kind, int uf, string service, string xml)
        {
            return WSFacade.CallWS(Params(kind, uf, _sefaz.BaseUrl + "ws/" + service, xml));
        }

        private string CallCTe(WSKindEnum kind, string xml)
        {
            return WSFacade.CallWSCTe(Params(kind, 35, _sefaz.BaseUrl + "cte/" + kind + ".asmx", xml));
        }

        private string CallMDFe(WSKindEnum kind, string xml)
        {
            return WSFacade.CallWSMDFe(Params(kind, 35, _sefaz.BaseUrl + "mdfe/" + kind + ".asmx", xml));
        }

        private static WSParams Params(WSKindEnum kind, int uf, string url, string xml)
        {
            return new WSParams { WsKind = kind, Uf = uf, AmbientType = 2, Url = url, SendXml = xml, Version = "4.00", ReceiptVersion = "3.00", TimeOut = 30000, UseSOAPHeader = true };
        }

        private string EnviNFe(string key, bool signed)
        {
            var nfe = "<NFe xmlns=\"http://www.portalfiscal.inf.br/nfe\"><infNFe Id=\"NFe" + key + "\" versao=\"4.00\"><ide><cUF>" + key.Substring(0, 2)
                + "</cUF><tpAmb>2</tpAmb></ide><emit><CNPJ>" + Cnpj + "</CNPJ></emit></infNFe></NFe>";
            return "<enviNFe xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"4.00\"><idLote>1</idLote><indSinc>1</indSinc>" + (signed ? Sign(nfe, "infNFe") : nfe) + "</enviNFe>";
        }

        /// <summary>Signs the element named inf (by its Id) with an enveloped RSA-SHA1 signature, as the documents are signed.</summary>
        private string Sign(string xml, string inf)
        {
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(xml);
            var signed = (XmlElement)doc.GetElementsByTagName(inf)[0];
            var signer = new SignedXml(doc) { SigningKey = _sefaz.Certificate.PrivateKey };
            signer.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA1Url;
            var reference = new Reference("#" + signed.GetAttribute("Id")) { DigestMethod = SignedXml.XmlDsigSHA1Url };
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            reference.AddTransform(new XmlDsigC14NTransform());
            signer.AddReference(reference);
            signer.KeyInfo = new KeyInfo();
            signer.KeyInfo.AddClause(new KeyInfoX509Data(_sefaz.Certificate));
            signer.ComputeSignature();
            signed.ParentNode.AppendChild(doc.ImportNode(signer.GetXml(), true));
            return doc.DocumentElement.OuterXml;
        }

        private static int _number;

        /// <summary>A 44-digit access key of the state and model, with its modulo 11 check digit.</summary>
        private static string NewKey(string uf, string model)
        {
            var digits = uf + DateTime.Now.ToString("yyMM") + Cnpj + model + "001" + (++_number + Environment.TickCount % 100000).ToString("D9") + "1" + "12345678";
            int sum = 0, weight = 2;
            for (var i = digits.Length - 1; i >= 0; i--, weight = weight == 9 ? 2 : weight + 1)
                sum += (digits[i] - '0') * weight;
            var dv = 11 - sum % 11;
            return digits + (dv >= 10 ? 0 : dv);
        }

        private static string Value(string xml, string path)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            var node = doc.SelectSingleNode("/" + string.Join("/", Array.ConvertAll(path.Split('/'), p => "*[local-name()='" + p + "']")));
            return node == null ? null : node.InnerText;
        }
    }
}

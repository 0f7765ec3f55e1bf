using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using JalvaTec.DocSearch;
using JalvaTec.DocSearch.Domain.VO;
using JalvaTec.eForms.SEFAZ.WebReferences.CTeConsulta;
using JalvaTec.DocSearch.Util;
using Microsoft.Win32;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// 050/062/084 DocSearch (S10): a CT-e search is queued in MariaDB (database docsearch) by the client, the
    /// DocSearch service started as the README starts it calls the SEFAZ stand-in for it, and the answer is read
    /// back by protocol.
    /// </summary>
    // Writes the Connector key, which the tools tests save and restore: it runs in their collection.
    [Collection("Tools database")]
    public class DocSearchTests : IClassFixture<SefazFixture>
    {
        private readonly SefazFixture _sefaz;

        public DocSearchTests(SefazFixture sefaz)
        {
            _sefaz = sefaz;
        }

        [Fact]
        public void SearchRequest_IsQueuedAndAnsweredByProtocol()
        {
            // The certificate API is not running: the certificate SDK falls back to the machine's store.
            using (var key = Registry.LocalMachine.CreateSubKey(@"Software\JalvaTec\eForms\Connector"))
                key.SetValue("UrlWebApi", "http://127.0.0.1:9/ApiCertificados");
            string dir = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(DocSearchTests).Assembly.Location), "../../../../..", "050_JalvaTecDocSearch/bin/Debug/net48"));
            var start = new ProcessStartInfo("mono", "/usr/lib/mono/4.5/mono-service.exe -l:" + Path.Combine(Path.GetTempPath(), "docsearch-" + Guid.NewGuid().ToString("N") + ".lock")
                                                     + " -d:" + dir + " JalvaTec.DocSearch.exe") { UseShellExecute = false, WorkingDirectory = dir };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            var service = Process.Start(start);
            var manager = new DocSearchManager(Helper.GetCertificateConfig());
            try
            {
                string key = "35" + DateTime.Now.ToString("yyMM") + "11222333000181" + "57001" + new Random().Next(100000000, 999999999) + "1" + "12345678" + "0";
                var proxy = new CteConsulta
                {
                    Url = _sefaz.BaseUrl + "CTeConsulta.asmx",
                    cteCabecMsgValue = new cteCabecMsg { cUF = "35", versaoDados = "3.00" }
                };
                string message = "<consSitCTe xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"3.00\"><tpAmb>2</tpAmb><xServ>CONSULTAR</xServ><chCTe>" + key + "</chCTe></consSitCTe>";

                string protocol = manager.AddRequest(35, "EMPRESA-TESTE", proxy, message);
                Assert.EndsWith(";CteConsulta", protocol);

                string answer = string.Empty;
                for (int i = 0; i < 90 && string.IsNullOrEmpty(answer); i++)
                {
                    Thread.Sleep(1000);
                    answer = manager.GetResponse(protocol);
                }

                Assert.Contains("<cStat>217</cStat>", answer);
                Assert.Contains(key, answer);
                // The answer was read, so the request is gone: the default return tells so.
                Assert.Contains("<cStat>000</cStat>", manager.GetResponse(protocol));
            }
            finally
            {
                service.Kill();
                service.WaitForExit(10000);
            }
        }

        [Fact]
        public void Protocol_ParsesBackToIdAndType()
        {
            var protocol = (DocSearchProtocolVO)"42;CTeConsultaV4";

            Assert.Equal(42L, protocol.ProtocolID);
            Assert.Equal("CTeConsultaV4", protocol.SupportedType);
            Assert.Throws<FormatException>(() => (DocSearchProtocolVO)"CTeConsultaV4");
        }
    }
}

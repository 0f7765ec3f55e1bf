using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using JalvaTec.Core.DAL;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Services.Provider;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using Microsoft.Win32;
using MySql.Data.MySqlClient;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// The eColdWeb site under the xsp4 host, signed in as a Cold user of an NF-e Cold connection whose tables (the
    /// document table of the connection's metadata, its _EVT and _INUT tables) the Cold DAO creates in the cold database
    /// and whose rows are stored as the Cold service stores them (compressed XML, event kind by its EventEnum value).
    /// </summary>
    public class eColdWebSite : IDisposable
    {
        public const string Cold = "Server=127.0.0.1;Port=3306;Database=cold;Uid=backend;Pwd=backend;SslMode=Disabled";
        public const int ConnectionId = 9009;
        public const string Table = "TB_TESTCOLDNFE";
        public const string Metadata = "TESTCOLDNFE";
        public const string Key = "35201212345678000195550010000099991000099990";
        public const string OtherKey = "35201212345678000195550010000099981000099980";
        public readonly string MailFolder = Path.Combine(Path.GetTempPath(), "coldweb-mail-" + Guid.NewGuid().ToString("N"));
        private readonly Process host;
        private readonly int port;
        private readonly CookieContainer cookies = new CookieContainer();

        public eColdWebSite()
        {
            using (var key = Registry.LocalMachine.CreateSubKey(@"Software\JalvaTec\eForms\Connector"))
            {
                key.SetValue("Provider", ((int)DBProviders.MySql).ToString());
                key.SetValue("ConnectionString", ServicesFixture.ConnectionString);
            }
            RegisterProviders.RegisterAllProviders();
            DatabaseContext.RegisterProvider(DBProviders.MySql, new ConnectorMySqlProvider());
            DatabaseContext.Instance = null;

            Execute(Cold, "DROP TABLE IF EXISTS " + Table + "_INUT, " + Table + "_EVT, " + Table + "; INSERT IGNORE INTO Mascaras (Nome, Arquivo, Data) VALUES ('NFE', 'nfe', CURDATE());" +
                          "DELETE FROM tbRequest WHERE coldConnectionId = " + ConnectionId);
            // The NF-e layout of the Cold metadata, named; its document field carries the required attribute the table
            // creation reads of every field.
            string metadata = ColdMetadataConstants.DanfeMetadata.Replace("name=\"\"", "name=\"" + Metadata + "\"")
                                                                  .Replace("documentkind=\"FDF\"", "documentkind=\"FDF\" required=\"false\"");
            Execute(ServicesFixture.ConnectionString,
                "DELETE FROM TBCOLDPERMISSION WHERE COLDCONNECTIONID = 9009; DELETE FROM TBCOLDCONNECTION WHERE ID = 9009; DELETE FROM TBCONNECTION WHERE ID = 9009;" +
                "DELETE FROM TBUSER WHERE NAME = 'test-coldweb';" +
                "INSERT INTO TBUSER (NAME, PASSWORD, KIND, ISADMIN, CHANGEPWD, ISMASTER, CONFIGXML) VALUES ('test-coldweb', @password, 0, 0, 0, 0, @config);" +
                "INSERT INTO TBCONNECTION (ID, NAME) VALUES (9009, 'test-coldweb');" +
                "INSERT INTO TBCOLDCONNECTION (ID, DATABASECONNECTION, WEBSERVICEADDRESS, TABLENAME, COMPILED, METADATAFILE, PROVIDERKIND, STORENULLIFYDOCS) " +
                "VALUES (9009, @cold, 'http://127.0.0.1/ColdWebService.asmx', @table, 1, @metadata, 6, 1);" +
                "INSERT INTO TBCOLDPERMISSION (USERID, COLDCONNECTIONID, FIELDNAME, DENIED) SELECT ID, 9009, 'IDE_ID', 0 FROM TBUSER WHERE NAME = 'test-coldweb';",
                ("@password", JalvaTec.Security.Cryptography.Encrypt(JalvaTec.Security.Cryptography.DefaultKey, "s3cret")),
                ("@config", "<UserConfig><fields><AllowDownloadCold>true</AllowDownloadCold><AllowRequests>true</AllowRequests><AllowMail>true</AllowMail>" +
                            "<AllowCSV>true</AllowCSV></fields></UserConfig>"),
                ("@cold", Cold), ("@table", Table), ("@metadata", metadata));

            // The tables, by the Cold DAO of the connection's engine.
            var coldService = (IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
            coldService.ConnectionData = new ColdConnectionVO { DatabaseConnection = Cold, providerKind = DBProviders.MySql, Tablename = Table };
            coldService.CreateMetadataTable(metadata, Table, true);
            coldService.CreateEventTable(Table);
            coldService.CreateNullifyTable(Table);

            Archive(Key, 9999, 100, "Cliente Um");
            Archive(OtherKey, 9998, 100, "Cliente Dois");
            Execute(Cold, "INSERT INTO " + Table + "_EVT (OID, XML_PROCEVENTO, TPEVENTO, NSEQ, NPROT, DHREGEVENTO) SELECT OID, @xml, 0, 1, 135200000000002, NOW() FROM " + Table + " WHERE IDE_ID = @id;" +
                          "INSERT INTO " + Table + "_INUT (CUF, YEAR, CNPJ, MODEL, SERIE, NNFINI, NNFFIN, XJUST, DHRECEIVE, NPROT, XML_INUT, CNPJ_STR) " +
                          "VALUES (35, 20, 12345678000195, 55, 1, 100, 110, 'Falha no sistema emissor', NOW(), 135200000000003, @inut, '12345678000195')",
                    ("@xml", Compression.Compress(CCe(Key), Encoding.Unicode)), ("@id", "NFe" + Key), ("@inut", Compression.Compress(Inut(), Encoding.Unicode)));

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "BackEnd.sln"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
            var start = new ProcessStartInfo("mono",
                $"\"{Path.Combine(root, "stubs/xsp4/bin/Debug/net48/xsp4.exe")}\" --root \"{Path.Combine(root, "009_JalvaTeceFormseColdWeb")}\" --port {port}")
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            host = Process.Start(start);
            var until = DateTime.Now.AddSeconds(30);
            while (true)
            {
                try { Post("/Account/Login", "UserName=test-coldweb&Password=s3cret&AuthenticationId=0"); break; }
                catch (WebException) when (DateTime.Now < until) { Thread.Sleep(300); }
            }
        }

        /// <summary>An authorized NF-e as the Cold service archives it: the search columns, the compressed NFe and protocol.</summary>
        private static void Archive(string key, int number, int status, string customer)
        {
            Execute(Cold, "INSERT INTO " + Table + " (IDE_SERIE, IDE_NNF, IDE_ID, EMIT_XNOME, IDE_DEMI, EMIT_CNPJ, DEST_CNPJ, DEST_XNOME, STATUSNFE, XML_NFE, XML_AUT, " +
                          "DOC_NFE, IDE_CUF, IDE_MOD, IDE_CNF, IDE_NATOP, EMIT_IE, DEST_IE, DEST_ENDERDEST_UF, TOTAL_ICMSTOT_VBC, TOTAL_ICMSTOT_VBCST, TOTAL_ICMSTOT_VPROD, TOTAL_ICMSTOT_VICMS, " +
                          "TOTAL_ICMSTOT_VST, IDE_TPEMIS, TOTAL_ICMSTOT_VNF, DocSequence, HashCode, MascaraID) VALUES (1, @number, @id, 'Emitente Teste', '2020-12-10', '12345678000195', " +
                          "'98765432000198', @customer, @status, @nfe, @aut, '', '35', '55', 9999, 'Venda', '111111111111', 'ISENTO', 'SP', 0, 0, 10, 0, 0, '1', 10, 1, @hash, 'NFE')",
                ("@number", number), ("@id", "NFe" + key), ("@customer", customer), ("@status", status), ("@hash", key.GetHashCode()),
                ("@nfe", Compression.Compress(NFe(key, number, customer), Encoding.Unicode)),
                ("@aut", Compression.Compress("<protNFe versao=\"4.00\" xmlns=\"http://www.portalfiscal.inf.br/nfe\"><infProt><tpAmb>2</tpAmb><chNFe>" + key +
                                              "</chNFe><dhRecbto>2020-12-10T10:00:00-03:00</dhRecbto><nProt>135200000000001</nProt><cStat>100</cStat>" +
                                              "<xMotivo>Autorizado o uso da NF-e</xMotivo></infProt></protNFe>", Encoding.Unicode)));
        }

        private static string NFe(string key, int number, string customer) =>
            "<NFe xmlns=\"http://www.portalfiscal.inf.br/nfe\"><infNFe versao=\"4.00\" Id=\"NFe" + key + "\"><ide><cUF>35</cUF><cNF>00009999</cNF><natOp>Venda</natOp>" +
            "<mod>55</mod><serie>1</serie><nNF>" + number + "</nNF><dhEmi>2020-12-10T09:00:00-03:00</dhEmi><tpNF>1</tpNF><tpEmis>1</tpEmis><tpAmb>2</tpAmb></ide>" +
            "<emit><CNPJ>12345678000195</CNPJ><xNome>Emitente Teste</xNome></emit><dest><CNPJ>98765432000198</CNPJ><xNome>" + customer + "</xNome></dest>" +
            "<det nItem=\"1\"><prod><cProd>P1</cProd><xProd>Produto</xProd><vProd>10.00</vProd></prod></det><total><ICMSTot><vNF>10.00</vNF></ICMSTot></total></infNFe>" +
            "<Signature xmlns=\"http://www.w3.org/2000/09/xmldsig#\"><SignedInfo><Reference><DigestValue>ZGlnZXN0</DigestValue></Reference></SignedInfo></Signature></NFe>";

        private static string CCe(string key) =>
            "<procEventoNFe versao=\"1.00\" xmlns=\"http://www.portalfiscal.inf.br/nfe\"><evento versao=\"1.00\"><infEvento Id=\"ID110110" + key + "01\"><cOrgao>35</cOrgao>" +
            "<tpAmb>2</tpAmb><CNPJ>12345678000195</CNPJ><chNFe>" + key + "</chNFe><dhEvento>2020-12-11T09:00:00-03:00</dhEvento><tpEvento>110110</tpEvento><nSeqEvento>1</nSeqEvento>" +
            "<verEvento>1.00</verEvento><detEvento versao=\"1.00\"><descEvento>Carta de Correcao</descEvento><xCorrecao>Corrige o endereco de entrega</xCorrecao>" +
            "<xCondUso>A Carta de Correcao e disciplinada pelo paragrafo 1o-A do art. 7o do Convenio S/N</xCondUso></detEvento></infEvento></evento>" +
            "<retEvento versao=\"1.00\"><infEvento><tpAmb>2</tpAmb><cStat>135</cStat><xMotivo>Evento registrado</xMotivo><chNFe>" + key + "</chNFe><tpEvento>110110</tpEvento>" +
            "<nSeqEvento>1</nSeqEvento><dhRegEvento>2020-12-11T09:00:05-03:00</dhRegEvento><nProt>135200000000002</nProt></infEvento></retEvento></procEventoNFe>";

        private static string Inut() =>
            "<procInutNFe versao=\"4.00\" xmlns=\"http://www.portalfiscal.inf.br/nfe\"><inutNFe versao=\"4.00\"><infInut Id=\"ID35201234567800019555001000000100000000110\">" +
            "<tpAmb>2</tpAmb><xServ>INUTILIZAR</xServ><cUF>35</cUF><ano>20</ano><CNPJ>12345678000195</CNPJ><mod>55</mod><serie>1</serie><nNFIni>100</nNFIni><nNFFin>110</nNFFin>" +
            "<xJust>Falha no sistema emissor</xJust></infInut></inutNFe><retInutNFe versao=\"4.00\"><infInut><tpAmb>2</tpAmb><cStat>102</cStat><xMotivo>Inutilizacao de numero homologado</xMotivo>" +
            "<cUF>35</cUF><ano>20</ano><CNPJ>12345678000195</CNPJ><mod>55</mod><serie>1</serie><nNFIni>100</nNFIni><nNFFin>110</nNFFin><dhRecbto>2020-12-11T10:00:00-03:00</dhRecbto>" +
            "<nProt>135200000000003</nProt></infInut></retInutNFe></procInutNFe>";

        public static void Execute(string connectionString, string sql, params (string, object)[] parameters)
        {
            using (var connection = new MySqlConnection(connectionString))
            {
                connection.Open();
                var command = new MySqlCommand(sql, connection);
                foreach (var (name, value) in parameters) command.Parameters.AddWithValue(name, value);
                command.ExecuteNonQuery();
            }
        }

        public static object Scalar(string connectionString, string sql)
        {
            using (var connection = new MySqlConnection(connectionString))
            {
                connection.Open();
                return new MySqlCommand(sql, connection).ExecuteScalar();
            }
        }

        public string Get(string path) => Encoding.UTF8.GetString(Send("GET", path, null));

        public string Post(string path, string form) => Encoding.UTF8.GetString(Send("POST", path, form));

        /// <summary>A request in the signed-in session (as the site's pages send them); an error page fails the test.</summary>
        public byte[] Send(string method, string path, string form)
        {
            var request = (HttpWebRequest)WebRequest.Create($"http://127.0.0.1:{port}{path}");
            request.Method = method;
            request.CookieContainer = cookies;
            request.Timeout = 60000;
            request.Headers["X-Requested-With"] = "XMLHttpRequest";
            if (form != null)
            {
                request.ContentType = "application/x-www-form-urlencoded";
                byte[] body = Encoding.UTF8.GetBytes(form);
                using (var stream = request.GetRequestStream()) stream.Write(body, 0, body.Length);
            }
            try
            {
                using (var response = (HttpWebResponse)request.GetResponse())
                using (var memory = new MemoryStream())
                {
                    response.GetResponseStream().CopyTo(memory);
                    return memory.ToArray();
                }
            }
            catch (WebException e) when (e.Response != null)
            {
                using (var reader = new StreamReader(e.Response.GetResponseStream()))
                    throw new Xunit.Sdk.XunitException(path + ": " + ((HttpWebResponse)e.Response).StatusCode + " " + WebUtility.HtmlDecode(reader.ReadToEnd()));
            }
        }

        /// <summary>W2 as the page runs it: the connection's filters, the search with the given filter values, the first grid page.</summary>
        public string Search(string controller, string filters)
        {
            string form = Post("/" + controller + "/MetadataFilters", "connId=" + ConnectionId + "&metadataName=" + Metadata);
            // Every field of the filter form goes, as the browser sends it: text boxes empty, a combo with its first option.
            var values = new Dictionary<string, string>();
            foreach (System.Text.RegularExpressions.Match field in System.Text.RegularExpressions.Regex.Matches(form,
                         "<(input|select)[^>]*name=\"([^\"]+)\"[^>]*>(\\s*<option value=\"([^\"]*)\")?"))
                if (field.Groups[2].Value != "coldMetadataId") values[field.Groups[2].Value] = field.Groups[4].Value;
            foreach (string filter in filters.Split('&')) values[filter.Split('=')[0]] = filter.Split('=')[1];
            string page = Post("/" + controller + "/Search", "coldMetadataId=" + ConnectionId +
                string.Concat(values.Select(v => "&" + v.Key + "=" + WebUtility.UrlEncode(v.Value))));
            Assert.DoesNotContain("id=\"alerts\"", page);
            return Post("/" + controller + "/AjaxSearch", "page=1&size=20");
        }

        public void Dispose()
        {
            try { host.Kill(); } catch (InvalidOperationException) { }
            host.Dispose();
        }
    }

    /// <summary>
    /// 009 eColdWeb, jobs W2–W9 from the running site over HTTP, signed in as a Cold user (W1).
    /// </summary>
    [Collection("Web sites")]
    public class eColdWebSiteTests : IClassFixture<eColdWebSite>
    {
        private readonly eColdWebSite site;

        public eColdWebSiteTests(eColdWebSite site) { this.site = site; }

        // W2: the search by a metadata filter (the note's number) finds only that note of the connection's table.
        [Fact]
        public void W2_Search_ByAMetadataFilter_FindsOnlyTheMatchingDocument()
        {
            string grid = site.Search("ProcessedDocuments", "IDE_NNF=9999");

            Assert.Contains("\"IDE_ID\":\"NFe" + eColdWebSite.Key + "\"", grid);
            Assert.DoesNotContain(eColdWebSite.OtherKey, grid);
            Assert.Contains("\"total\":1", grid);
        }

        // W3: a found NF-e shown with its protocol, then whole with its events: the correction letter and the layout of
        // its labelled fields (EventsHelper's names, columns and lines).
        [Fact]
        public void W3_Display_ShowsTheNFeAndItsEvents()
        {
            string grid = site.Search("ProcessedDocuments", "IDE_NNF=9999");
            string oid = System.Text.RegularExpressions.Regex.Match(grid, "\"OID\":(\\d+)").Groups[1].Value;

            string page = WebUtility.HtmlDecode(site.Get("/ProcessedDocuments/Display/" + oid));
            string complete = WebUtility.HtmlDecode(site.Get("/ProcessedDocuments/DisplayComplete/0"));

            Assert.DoesNotContain("id=\"alerts\"", page);
            Assert.Contains("<xNome>Cliente Um</xNome>", page);
            Assert.Contains("<cStat>100</cStat>", page);
            Assert.Contains("<xCorrecao>Corrige o endereco de entrega</xCorrecao>", complete);
            Assert.Contains("<xCorrecao2 colNumber=\"100\" lineCount=\"2\">Correção</xCorrecao2>", complete);
        }
    }
}

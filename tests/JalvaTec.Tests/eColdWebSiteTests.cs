/*
 * Runs the eColdWeb site over seeded data and drives it over HTTP the way its pages do. The
 * eColdWebSite fixture is built once for the test class. It writes the Connector registry key,
 * seeds a Cold user, an NF-e Cold connection and that connection's document, event and nullify
 * tables (two archived notes, a correction event and a nullified range), and registers an e-mail
 * account on an in-process SMTP sink. It then sets the PDF work folders and the Ghostscript path,
 * starts xsp4 and signs in. Tests share one cookie session through Get, Post and Send, and every
 * test except the SOAP one starts with a fresh sign-in. Dispose kills the host and stops the sink.
 */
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
        /// <summary>
        /// The cold database. It holds the connection's document tables, the Mascaras layouts and
        /// the tbRequest queue the tests inspect.
        /// </summary>
        public const string Cold = "Server=127.0.0.1;Port=3306;Database=cold;Uid=backend;Pwd=backend;SslMode=Disabled";
        /// <summary>
        /// The setup SQL and the tests' tbRequest queries repeat the literal 9009, so changing this
        /// value means changing them too.
        /// </summary>
        public const int ConnectionId = 9009;
        /// <summary>
        /// Base name of the document table. The event and nullify tables are this name with _EVT
        /// and _INUT appended.
        /// </summary>
        public const string Table = "TB_TESTCOLDNFE";
        /// <summary>
        /// Used in three places: the Mascaras row name, the name written into the metadata's empty
        /// name attribute, and the metadataName sent to the filter pages.
        /// </summary>
        public const string Metadata = "TESTCOLDNFE";
        /// <summary>
        /// The note with number 9999, which searches by that number must find. OtherKey is the note
        /// with number 9998, which such searches must leave out. A search by the shared emitter
        /// CNPJ finds both.
        /// </summary>
        public const string Key = "35201212345678000195550010000099991000099990";
        public const string OtherKey = "35201212345678000195550010000099981000099980";
        public readonly SmtpSink Smtp;
        public readonly int EmailAccountId;
        /// <summary>
        /// The xsp4 process started by the constructor. Dispose kills it.
        /// </summary>
        private readonly Process host;
        private readonly int port;
        /// <summary>
        /// Replaced on each SignIn, so every sign-in starts a new server session. Every request
        /// uses whichever container is current.
        /// </summary>
        private CookieContainer cookies = new CookieContainer();

        public eColdWebSite()
        {
            // The in-process services reach the services database through this key, with the MySQL
            // provider and the connection string the fixture supplies.
            using (var key = Registry.LocalMachine.CreateSubKey(@"Software\JalvaTec\eForms\Connector"))
            {
                key.SetValue("Provider", ((int)DBProviders.MySql).ToString());
                key.SetValue("ConnectionString", ServicesFixture.ConnectionString);
            }
            RegisterProviders.RegisterAllProviders();
            DatabaseContext.RegisterProvider(DBProviders.MySql, new ConnectorMySqlProvider());
            // Reset after the providers are registered, so no context built before these
            // registrations is kept.
            DatabaseContext.Instance = null;

            // Leftovers of earlier runs are removed first so the fixed names and the connection ID
            // can be inserted again. The layout is stored under the metadata name, and this
            // connection's queued requests are cleared so the request tests find only their own
            // rows.
            Execute(Cold, "DROP TABLE IF EXISTS " + Table + "_INUT, " + Table + "_EVT, " + Table + "; DELETE FROM Mascaras WHERE Nome = @mask;" +
                          "INSERT INTO Mascaras (Nome, Arquivo, Data) VALUES (@mask, @layout, CURDATE()); DELETE FROM tbRequest WHERE coldConnectionId = " + ConnectionId,
                    ("@mask", Metadata), ("@layout", Layout()));
            // The NF-e layout of the Cold metadata, named; its document field carries the required attribute the table
            // creation reads of every field.
            string metadata = ColdMetadataConstants.DanfeMetadata.Replace("name=\"\"", "name=\"" + Metadata + "\"")
                                                                  .Replace("documentkind=\"FDF\"", "documentkind=\"FDF\" required=\"false\"");
            // Services-database rows are deleted children first, then re-inserted: the user
            // (password encrypted with the library's default key; config allowing downloads,
            // requests, mail and CSV), the connection and its Cold settings pointing at the cold
            // database and Table, and one permission row for the IDE_ID field.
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
            // Set before the Create calls, which run against the database, engine and table that
            // this object describes.
            coldService.ConnectionData = new ColdConnectionVO { DatabaseConnection = Cold, providerKind = DBProviders.MySql, Tablename = Table };
            // The document table's columns come from the metadata fields. The event and nullify
            // tables are then created for the same base name.
            coldService.CreateMetadataTable(metadata, Table, true);
            coldService.CreateEventTable(Table);
            coldService.CreateNullifyTable(Table);

            // The two notes share the emitter but differ in number and customer, so the tests can
            // tell a narrow search from a broad one.
            Archive(Key, 9999, 100, "Cliente Um");
            Archive(OtherKey, 9998, 100, "Cliente Dois");
            // The event row takes its OID from the first note through IDE_ID, tying the correction
            // letter to that note. The nullify row covers numbers 100 to 110 of series 1. Both
            // XMLs are compressed as UTF-16, like the archived notes.
            Execute(Cold, "INSERT INTO " + Table + "_EVT (OID, XML_PROCEVENTO, TPEVENTO, NSEQ, NPROT, DHREGEVENTO) SELECT OID, @xml, 0, 1, 135200000000002, NOW() FROM " + Table + " WHERE IDE_ID = @id;" +
                          "INSERT INTO " + Table + "_INUT (CUF, YEAR, CNPJ, MODEL, SERIE, NNFINI, NNFFIN, XJUST, DHRECEIVE, NPROT, XML_INUT, CNPJ_STR) " +
                          "VALUES (35, 20, 12345678000195, 55, 1, 100, 110, 'Falha no sistema emissor', NOW(), 135200000000003, @inut, '12345678000195')",
                    ("@xml", Compression.Compress(CCe(Key), Encoding.Unicode)), ("@id", "NFe" + Key), ("@inut", Compression.Compress(Inut(), Encoding.Unicode)));

            // The requests (queued downloads, e-mails, CSV exports, reports) go to the Cold settings' file-generator
            // database, which the setup names: the cold database.

            // The user's e-mail account, on an SMTP server of this test.
            Smtp = new SmtpSink();
            // The sink's port becomes the mail server's port. The account and its permission are
            // linked by email address and user name, so the generated IDs need not be known.
            Execute(ServicesFixture.ConnectionString,
                "DELETE FROM TBEMAILACCOUNT WHERE EMAIL = 'coldweb@test.example'; DELETE FROM TBEMAILSERVER WHERE NAME = 'test-coldweb';" +
                "INSERT INTO TBEMAILSERVER (NAME, ADDRESS, PORT, ENABLESSL, PROTOCOL, AUTHENTICATION) VALUES ('test-coldweb', '127.0.0.1', @port, 0, 0, 0);" +
                "INSERT INTO TBEMAILACCOUNT (EMAIL, DISPLAYNAME, SERVERID) SELECT 'coldweb@test.example', 'Cold Web', ID FROM TBEMAILSERVER WHERE NAME = 'test-coldweb';" +
                "INSERT INTO TBEMAILPERMISSION (EMAILACCOUNTID, USERID, DENIED) SELECT A.ID, U.ID, 0 FROM TBEMAILACCOUNT A, TBUSER U " +
                "WHERE A.EMAIL = 'coldweb@test.example' AND U.NAME = 'test-coldweb'", ("@port", Smtp.Port));
            // Read back because the e-mail form posts the account by ID (ddlEmailAccount in W6).
            EmailAccountId = Convert.ToInt32(Scalar(ServicesFixture.ConnectionString, "SELECT ID FROM TBEMAILACCOUNT WHERE EMAIL = 'coldweb@test.example'"));

            var root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "BackEnd.sln"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
            // The site's work folders for the PDFs it builds, and Ghostscript (the stand-in over Debian gs).
            string work = Path.Combine(Path.GetTempPath(), "coldweb-" + Guid.NewGuid().ToString("N"));
            // A fresh folder per fixture, named with a new GUID, so runs do not share generated
            // files.
            Directory.CreateDirectory(Path.Combine(work, "pdf"));
            Directory.CreateDirectory(Path.Combine(work, "forms"));
            using (var key = Registry.LocalMachine.CreateSubKey(@"Software\JalvaTec\eForms\Cold"))
            {
                key.SetValue("PDFWorkFolder", Path.Combine(work, "pdf"));
                key.SetValue("PDFFormWorkFolder", Path.Combine(work, "forms"));
            }
            using (var key = Registry.LocalMachine.CreateSubKey(@"Software\JalvaTec\eForms\gslib"))
                key.SetValue("gs_path", Path.Combine(root, "stubs", "Ghostscript"));

            // Started only after every row and registry value above is in place.
            host = StartSite("009_JalvaTeceFormseColdWeb", out port);
            // Sign-in is retried every 300 ms while xsp4 boots. Once 30 seconds have passed, the
            // WebException escapes and the fixture fails.
            var until = DateTime.Now.AddSeconds(30);
            while (true)
            {
                try { SignIn(); break; }
                catch (WebException) when (DateTime.Now < until) { Thread.Sleep(300); }
            }
        }

        /// <summary>A part's site (its root folder) under the xsp4 host on a free port.</summary>
        public static Process StartSite(string part, out int port)
        {
            var root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "BackEnd.sln"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
            // Port 0 asks the OS for a free loopback port. The listener is released at once so the
            // host can bind that number.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var start = new ProcessStartInfo("mono",
                $"\"{Path.Combine(root, "stubs/xsp4/bin/Debug/net48/xsp4.exe")}\" --root \"{Path.Combine(root, part)}\" --port {port}")
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            // The caller owns the returned process and must kill and dispose it, as Dispose and C4
            // do.
            return Process.Start(start);
        }

        /// <summary>W1: a new session signed in as the Cold user (the session keeps the metadata each page chose).</summary>
        public void SignIn()
        {
            // Dropping the old container starts a new session.
            cookies = new CookieContainer();
            // A connection failure propagates as a WebException, which the constructor's start
            // loop retries. An HTTP error response is turned into an XunitException by Send
            // instead.
            Post("/Account/Login", "UserName=test-coldweb&Password=s3cret&AuthenticationId=0");
        }

        /// <summary>An authorized NF-e as the Cold service archives it: the search columns, the compressed NFe and protocol.</summary>
        private static void Archive(string key, int number, int status, string customer)
        {
            // The search columns hold the number, customer, status and mask name. DOC_NFE holds an
            // FDF that sets the layout's DEST_XNOME field to the customer, which is how C4 finds
            // 'Cliente Um' in the printed PDF.
            Execute(Cold, "INSERT INTO " + Table + " (IDE_SERIE, IDE_NNF, IDE_ID, EMIT_XNOME, IDE_DEMI, EMIT_CNPJ, DEST_CNPJ, DEST_XNOME, STATUSNFE, XML_NFE, XML_AUT, " +
                          "DOC_NFE, IDE_CUF, IDE_MOD, IDE_CNF, IDE_NATOP, EMIT_IE, DEST_IE, DEST_ENDERDEST_UF, TOTAL_ICMSTOT_VBC, TOTAL_ICMSTOT_VBCST, TOTAL_ICMSTOT_VPROD, TOTAL_ICMSTOT_VICMS, " +
                          "TOTAL_ICMSTOT_VST, IDE_TPEMIS, TOTAL_ICMSTOT_VNF, DocSequence, HashCode, MascaraID) VALUES (1, @number, @id, 'Emitente Teste', '2020-12-10', '12345678000195', " +
                          "'98765432000198', @customer, @status, @nfe, @aut, @danfe, '35', '55', 9999, 'Venda', '111111111111', 'ISENTO', 'SP', 0, 0, 10, 0, 0, '1', 10, 1, @hash, @mask)",
                ("@danfe", Compression.Compress("%FDF-1.2\n1 0 obj\n<< /FDF << /Fields [ << /T(DEST_XNOME) /V(" + customer + ") >> ] >> >>\nendobj\ntrailer\n<< /Root 1 0 R >>\n%%EOF", Encoding.Unicode)),
                ("@mask", Metadata), ("@number", number), ("@id", "NFe" + key), ("@customer", customer), ("@status", status), ("@hash", key.GetHashCode()),
                ("@nfe", Compression.Compress(NFe(key, number, customer), Encoding.Unicode)),
                ("@aut", Compression.Compress("<protNFe versao=\"4.00\" xmlns=\"http://www.portalfiscal.inf.br/nfe\"><infProt><tpAmb>2</tpAmb><chNFe>" + key +
                                              "</chNFe><dhRecbto>2020-12-10T10:00:00-03:00</dhRecbto><nProt>135200000000001</nProt><cStat>100</cStat>" +
                                              "<xMotivo>Autorizado o uso da NF-e</xMotivo></infProt></protNFe>", Encoding.Unicode)));
        }

        /// <summary>The DANFE layout (the Cold mask): one page with the recipient's name as a form field.</summary>
        private static byte[] Layout()
        {
            // The A4 page carries a text field named DEST_XNOME, the field the archived FDF fills.
            using (var memory = new MemoryStream())
            {
                var document = new iTextSharp.text.Document(iTextSharp.text.PageSize.A4);
                var writer = iTextSharp.text.pdf.PdfWriter.GetInstance(document, memory);
                document.Open();
                document.Add(new iTextSharp.text.Paragraph("DANFE"));
                writer.AddAnnotation(new iTextSharp.text.pdf.TextField(writer, new iTextSharp.text.Rectangle(50, 700, 400, 720), "DEST_XNOME").GetTextField());
                // The document is closed before ToArray so the writer has finished the PDF in the
                // stream.
                document.Close();
                return memory.ToArray();
            }
        }

        /// <summary>
        /// The key becomes the infNFe Id and the customer becomes the recipient's xNome, which W3
        /// looks for in the displayed XML.
        /// </summary>
        private static string NFe(string key, int number, string customer) =>
            "<NFe xmlns=\"http://www.portalfiscal.inf.br/nfe\"><infNFe versao=\"4.00\" Id=\"NFe" + key + "\"><ide><cUF>35</cUF><cNF>00009999</cNF><natOp>Venda</natOp>" +
            "<mod>55</mod><serie>1</serie><nNF>" + number + "</nNF><dhEmi>2020-12-10T09:00:00-03:00</dhEmi><tpNF>1</tpNF><tpEmis>1</tpEmis><tpAmb>2</tpAmb></ide>" +
            "<emit><CNPJ>12345678000195</CNPJ><xNome>Emitente Teste</xNome></emit><dest><CNPJ>98765432000198</CNPJ><xNome>" + customer + "</xNome></dest>" +
            "<det nItem=\"1\"><prod><cProd>P1</cProd><xProd>Produto</xProd><vProd>10.00</vProd></prod></det><total><ICMSTot><vNF>10.00</vNF></ICMSTot></total></infNFe>" +
            "<Signature xmlns=\"http://www.w3.org/2000/09/xmldsig#\"><SignedInfo><Reference><DigestValue>ZGlnZXN0</DigestValue></Reference></SignedInfo></Signature></NFe>";

        /// <summary>
        /// The protocol here matches the NPROT written to the event row. The xCorrecao text is what
        /// W3 expects on the complete display.
        /// </summary>
        internal static string CCe(string key) =>
            "<procEventoNFe versao=\"1.00\" xmlns=\"http://www.portalfiscal.inf.br/nfe\"><evento versao=\"1.00\"><infEvento Id=\"ID110110" + key + "01\"><cOrgao>35</cOrgao>" +
            "<tpAmb>2</tpAmb><CNPJ>12345678000195</CNPJ><chNFe>" + key + "</chNFe><dhEvento>2020-12-11T09:00:00-03:00</dhEvento><tpEvento>110110</tpEvento><nSeqEvento>1</nSeqEvento>" +
            "<verEvento>1.00</verEvento><detEvento versao=\"1.00\"><descEvento>Carta de Correcao</descEvento><xCorrecao>Corrige o endereco de entrega</xCorrecao>" +
            "<xCondUso>A Carta de Correcao e disciplinada pelo paragrafo 1o-A do art. 7o do Convenio S/N</xCondUso></detEvento></infEvento></evento>" +
            "<retEvento versao=\"1.00\"><infEvento><tpAmb>2</tpAmb><cStat>135</cStat><xMotivo>Evento registrado</xMotivo><chNFe>" + key + "</chNFe><tpEvento>110110</tpEvento>" +
            "<nSeqEvento>1</nSeqEvento><dhRegEvento>2020-12-11T09:00:05-03:00</dhRegEvento><nProt>135200000000002</nProt></infEvento></retEvento></procEventoNFe>";

        /// <summary>
        /// Covers the same CNPJ, series and range as the _INUT row. Its nProt is what W9 expects on
        /// the display page.
        /// </summary>
        internal static string Inut() =>
            "<procInutNFe versao=\"4.00\" xmlns=\"http://www.portalfiscal.inf.br/nfe\"><inutNFe versao=\"4.00\"><infInut Id=\"ID35201234567800019555001000000100000000110\">" +
            "<tpAmb>2</tpAmb><xServ>INUTILIZAR</xServ><cUF>35</cUF><ano>20</ano><CNPJ>12345678000195</CNPJ><mod>55</mod><serie>1</serie><nNFIni>100</nNFIni><nNFFin>110</nNFFin>" +
            "<xJust>Falha no sistema emissor</xJust></infInut></inutNFe><retInutNFe versao=\"4.00\"><infInut><tpAmb>2</tpAmb><cStat>102</cStat><xMotivo>Inutilizacao de numero homologado</xMotivo>" +
            "<cUF>35</cUF><ano>20</ano><CNPJ>12345678000195</CNPJ><mod>55</mod><serie>1</serie><nNFIni>100</nNFIni><nNFFin>110</nNFFin><dhRecbto>2020-12-11T10:00:00-03:00</dhRecbto>" +
            "<nProt>135200000000003</nProt></infInut></retInutNFe></procInutNFe>";

        /// <summary>
        /// Opens a new connection for each call, runs the possibly multi-statement SQL as one
        /// command, and binds each named parameter by AddWithValue.
        /// </summary>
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

        /// <summary>
        /// Returns the raw first column of the first row, or null when no row comes back. Callers
        /// convert or compare it themselves.
        /// </summary>
        public static object Scalar(string connectionString, string sql)
        {
            using (var connection = new MySqlConnection(connectionString))
            {
                connection.Open();
                return new MySqlCommand(sql, connection).ExecuteScalar();
            }
        }

        /// <summary>
        /// UTF-8 text of the body. Callers that need another encoding, such as the UTF-16 CSV, call
        /// Send directly.
        /// </summary>
        public string Get(string path) => Encoding.UTF8.GetString(Send("GET", path, null));

        public string Post(string path, string form) => Encoding.UTF8.GetString(Send("POST", path, form));

        /// <summary>A request in the signed-in session (as the site's pages send them); an error page fails the test.</summary>
        public byte[] Send(string method, string path, string form)
        {
            var request = (HttpWebRequest)WebRequest.Create($"http://127.0.0.1:{port}{path}");
            request.Method = method;
            request.CookieContainer = cookies;
            request.Timeout = 60000;
            // Sent on every request, marking it as the XMLHttpRequest the pages' scripts would
            // send.
            request.Headers["X-Requested-With"] = "XMLHttpRequest";
            if (form != null)
            {
                request.ContentType = "application/x-www-form-urlencoded";
                byte[] body = Encoding.UTF8.GetBytes(form);
                // The form body is written before GetResponse is called.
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
                // The status name and the decoded page become the failure message. Tests match
                // that text with ThrowsAny, for example 'NotFound' or 'Forbidden'.
                using (var reader = new StreamReader(e.Response.GetResponseStream()))
                    throw new Xunit.Sdk.XunitException(path + ": " + ((HttpWebResponse)e.Response).StatusCode + " " + WebUtility.HtmlDecode(reader.ReadToEnd()));
            }
        }

        /// <summary>W2 as the page runs it: the connection's filters, the search with the given filter values, the first grid page.</summary>
        public string Search(string controller, string filters)
        {
            // A new session for each search, so the metadata chosen by an earlier page is not
            // carried over.
            SignIn();
            // The filter form for the connection's metadata. Its fields are harvested below.
            string form = Post("/" + controller + "/MetadataFilters", "connId=" + ConnectionId + "&metadataName=" + Metadata);
            // Every field of the filter form goes, as the browser sends it: text boxes empty, a combo with its first option.
            var values = new Dictionary<string, string>();
            // Group 2 is each input or select name. Group 4 is the value of the option that
            // follows a select, empty for inputs. For example, '<select name="X"><option
            // value="A">' yields X=A. coldMetadataId is skipped because it is sent first.
            foreach (System.Text.RegularExpressions.Match field in System.Text.RegularExpressions.Regex.Matches(form,
                         "<(input|select)[^>]*name=\"([^\"]+)\"[^>]*>(\\s*<option value=\"([^\"]*)\")?"))
                if (field.Groups[2].Value != "coldMetadataId") values[field.Groups[2].Value] = field.Groups[4].Value;
            // Given filters override the harvested defaults. Each pair is split on '&' and then
            // '=', so a filter value cannot contain either character.
            foreach (string filter in filters.Split('&')) values[filter.Split('=')[0]] = filter.Split('=')[1];
            // Values are URL-encoded and names are sent as they are.
            string page = Post("/" + controller + "/Search", "coldMetadataId=" + ConnectionId +
                string.Concat(values.Select(v => "&" + v.Key + "=" + WebUtility.UrlEncode(v.Value))));
            // An alerts element marks a refused search. Its decoded page becomes the failure
            // message.
            Assert.True(!page.Contains("id=\"alerts\""), WebUtility.HtmlDecode(page));
            // The first grid page, up to 20 rows, as the page's AJAX call asks for it.
            return Post("/" + controller + "/AjaxSearch", "page=1&size=20");
        }

        public void Dispose()
        {
            // Kill throws InvalidOperationException if the host has already exited. That case is
            // ignored so the sink is still stopped.
            try { host.Kill(); } catch (InvalidOperationException) { }
            host.Dispose();
            Smtp.Dispose();
        }
    }

    /// <summary>An SMTP server of the test: takes one message per connection and keeps its text.</summary>
    public class SmtpSink : IDisposable
    {
        /// <summary>
        /// Port 0 lets the OS choose the port. Port reads it from the listener once Start has run.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        public readonly List<string> Messages = new List<string>();
        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public SmtpSink()
        {
            listener.Start();
            // A background thread, so it does not keep the test process alive. Clients are served
            // one at a time in a loop.
            new Thread(() =>
            {
                // Stopping the listener makes the pending accept throw, which ends the thread
                // through the catches below.
                try
                {
                    while (true)
                        using (var client = listener.AcceptTcpClient())
                        using (var stream = client.GetStream())
                        using (var reader = new StreamReader(stream, Encoding.ASCII))
                        using (var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
                        {
                            // Greeting sent as soon as a client connects, before it sends
                            // anything.
                            writer.WriteLine("220 test SMTP");
                            string line;
                            while ((line = reader.ReadLine()) != null)
                            {
                                // Only DATA and QUIT are told apart. Every other command (EHLO,
                                // MAIL, RCPT and the like) gets 250.
                                string verb = line.Split(' ')[0].ToUpperInvariant();
                                if (verb == "DATA")
                                {
                                    // After 354, lines are collected up to the lone '.' that ends
                                    // the message.
                                    writer.WriteLine("354 go on");
                                    var message = new StringBuilder();
                                    while ((line = reader.ReadLine()) != null && line != ".") message.AppendLine(line);
                                    // The list is filled on this thread and read from the tests'
                                    // thread.
                                    lock (Messages) Messages.Add(message.ToString());
                                    writer.WriteLine("250 queued");
                                }
                                else if (verb == "QUIT") { writer.WriteLine("221 bye"); break; }
                                else writer.WriteLine("250 OK");
                            }
                        }
                }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true }.Start();
        }

        public void Dispose() => listener.Stop();
    }

    /// <summary>
    /// 009 eColdWeb, jobs W2–W9 from the running site over HTTP, signed in as a Cold user (W1).
    /// </summary>
    [Collection("Web sites")]
    public class eColdWebSiteTests : IClassFixture<eColdWebSite>
    {
        private readonly eColdWebSite site;

        public eColdWebSiteTests(eColdWebSite site) { this.site = site; }

        // W1: the layout's sign-out link posts its form to the sign-out action; the pages then ask for the sign-in.
        [Fact]
        public void W1_SignOut_FromThePagesLink()
        {
            // A fresh session, so the page below is served signed in.
            site.SignIn();
            // Matches the sign-out form whose link submits its parent form. Group 1 is the form's
            // action.
            var link = System.Text.RegularExpressions.Regex.Match(site.Get("/ProcessedDocuments/Index"),
                "<form action=\"([^\"]+)\" method=\"post\"[^>]*>\\s*<a href=\"#\" onclick=\"this.parentNode.submit\\(\\); return false;\">Sair</a>");

            site.Post(link.Groups[1].Value, "");

            Assert.Equal("/Account/LogoutAndRedirect", link.Groups[1].Value);
            Assert.Contains("name=\"Password\"", site.Get("/ProcessedDocuments/Index"));
            // Signs in again so the shared session is usable afterwards.
            site.SignIn();
        }

        // W1: the user's own password change is posted from the user manager; a link followed from elsewhere (a GET)
        // changes nothing, and a user whose password change is blocked is refused.
        [Fact]
        public void W1_PasswordChange_IsPostedOnly_AndNotWhenBlocked()
        {
            const string PasswordOf = "SELECT PASSWORD FROM TBUSER WHERE NAME = 'test-coldweb'";
            // Kept so the finally block can put the stored password back even if the test fails.
            object before = eColdWebSite.Scalar(ServicesFixture.ConnectionString, PasswordOf);
            try
            {
                site.SignIn();
                // A GET to the change action must fail with NotFound in Send's message and leave
                // the stored password unchanged.
                Assert.Contains("NotFound", Assert.ThrowsAny<Xunit.Sdk.XunitException>(() => site.Get("/Account/UpdatePasswordUser?userPassword=Outra%40Senha97x5")).Message);
                Assert.Equal(before, eColdWebSite.Scalar(ServicesFixture.ConnectionString, PasswordOf));

                // Adds BlockPwdChange to the user's config fields. The finally block removes it
                // again.
                eColdWebSite.Execute(ServicesFixture.ConnectionString, "UPDATE TBUSER SET CONFIGXML = REPLACE(CONFIGXML, '</fields>', '<BlockPwdChange>true</BlockPwdChange></fields>') WHERE NAME = 'test-coldweb'");
                site.SignIn();
                Assert.Contains("bloqueada", site.Post("/Account/UpdatePasswordUser", "userPassword=Outra%40Senha97x5"));
            }
            finally
            {
                // Restores the password and removes the flag, then signs in so the session matches
                // the restored user.
                eColdWebSite.Execute(ServicesFixture.ConnectionString, "UPDATE TBUSER SET PASSWORD = @password, CONFIGXML = REPLACE(CONFIGXML, '<BlockPwdChange>true</BlockPwdChange>', '') WHERE NAME = 'test-coldweb'", ("@password", before));
                site.SignIn();
            }
        }

        // W2: the search by a metadata filter (the note's number) finds only that note of the connection's table.
        [Fact]
        public void W2_Search_ByAMetadataFilter_FindsOnlyTheMatchingDocument()
        {
            string grid = site.Search("ProcessedDocuments", "IDE_NNF=9999");

            Assert.Contains("\"IDE_ID\":\"NFe" + eColdWebSite.Key + "\"", grid);
            Assert.DoesNotContain(eColdWebSite.OtherKey, grid);
            // The grid's total must be 1, so OtherKey's note, whose number is 9998, is not
            // counted.
            Assert.Contains("\"total\":1", grid);
        }

        // W3: a found NF-e shown with its protocol, then whole with its events: the correction letter and the layout of
        // its labelled fields (EventsHelper's names, columns and lines).
        [Fact]
        public void W3_Display_ShowsTheNFeAndItsEvents()
        {
            string grid = site.Search("ProcessedDocuments", "IDE_NNF=9999");
            // The first OID in the grid JSON, used as the display route id.
            string oid = System.Text.RegularExpressions.Regex.Match(grid, "\"OID\":(\\d+)").Groups[1].Value;

            string page = WebUtility.HtmlDecode(site.Get("/ProcessedDocuments/Display/" + oid));
            string complete = WebUtility.HtmlDecode(site.Get("/ProcessedDocuments/DisplayComplete/0"));

            Assert.DoesNotContain("id=\"alerts\"", page);
            Assert.Contains("<xNome>Cliente Um</xNome>", page);
            Assert.Contains("<cStat>100</cStat>", page);
            Assert.Contains("<xCorrecao>Corrige o endereco de entrega</xCorrecao>", complete);
            // The labelled correction field with its column and line layout attributes.
            Assert.Contains("<xCorrecao2 colNumber=\"100\" lineCount=\"2\">Correção</xCorrecao2>", complete);
        }

        // W4: one document downloaded directly as its authorized XML (nfeProc: the NF-e with its protocol); several go to
        // the request queue under the name given.
        [Fact]
        public void W4_Download_OneDocumentDirect_SeveralQueued()
        {
            // Row ids are the OID, an underscore and the status. Archive wrote status 100, so the
            // id becomes, for example, '12_100'.
            string oid = FirstOid(site.Search("ProcessedDocuments", "IDE_NNF=9999"));

            // The answer is the server-side file name, which DoDownload takes back. An answer
            // starting '[Error]' would mean the download was refused.
            string file = site.Post("/ProcessedDocuments/Download", "id=" + oid + "_100&chkProc=true&hfIsAllSearch=false");
            Assert.DoesNotContain("[Error]", file);
            string xml = Encoding.UTF8.GetString(site.Send("POST", "/ProcessedDocuments/DoDownload", "filename=" + WebUtility.UrlEncode(file)));
            Assert.Contains("<nfeProc", xml);
            Assert.Contains("<nProt>135200000000001</nProt>", xml);
            // A server file outside the work folders is neither sent nor deleted.
            string outside = Path.Combine(Path.GetTempPath(), "coldweb-outside-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(outside, "not for download");
            // A path outside the work folders yields an empty body, and the file must still exist
            // afterwards.
            Assert.Empty(site.Send("POST", "/ProcessedDocuments/DoDownload", "filename=" + WebUtility.UrlEncode(outside)));
            Assert.True(File.Exists(outside));

            string grid = site.Search("ProcessedDocuments", "EMIT_CNPJ=12345678000195");
            string ids = string.Join("&", System.Text.RegularExpressions.Regex.Matches(grid, "\"OID\":(\\d+)").Cast<System.Text.RegularExpressions.Match>()
                                                  .Select(m => "id=" + m.Groups[1].Value + "_100"));
            // Several ids with a request name are queued rather than built. The empty answer and a
            // tbRequest row owned by the user confirm it.
            Assert.Equal("", site.Post("/ProcessedDocuments/Download", ids + "&chkProc=true&hfIsAllSearch=false&txtRequestName=w4-lote"));
            Assert.Equal("test-coldweb", eColdWebSite.Scalar(eColdWebSite.Cold, "SELECT username FROM tbRequest WHERE requestname = 'w4-lote' AND coldConnectionId = 9009"));
        }

        // W5: the chosen rows exported as CSV with the grid's columns.
        [Fact]
        public void W5_ExportCSV_OfTheChosenRows()
        {
            string oid = FirstOid(site.Search("ProcessedDocuments", "IDE_NNF=9999"));

            site.Post("/ProcessedDocuments/ExportCSV", "selectedIds=" + oid + "_100");
            // The CSV is decoded as UTF-16 (Encoding.Unicode), unlike the UTF-8 Get and Post
            // helpers.
            string csv = Encoding.Unicode.GetString(site.Send("GET", "/ProcessedDocuments/DoExportCSV", null));

            Assert.Contains("NFe" + eColdWebSite.Key, csv);
            Assert.Contains("Cliente Um", csv);
            Assert.DoesNotContain("Cliente Dois", csv);
        }

        // W6: one document mailed at once through the user's SMTP account (the e-mail form, then its send): the
        // authorized XML and the DANFE (the Cold layout filled with the document's data) attached.
        [Fact]
        public void W6_Email_OneDocument_SentThroughTheUsersAccount()
        {
            string oid = FirstOid(site.Search("ProcessedDocuments", "IDE_NNF=9999"));
            // The count taken before sending, so that only this test's message is examined.
            int before = site.Smtp.Messages.Count;

            string form = site.Get("/ProcessedDocuments/Email?id=" + oid + "_100");
            // The form must offer the DANFE as a document choice with value 1, the value posted as
            // selectedDocumentIds.
            Assert.Contains("name=\"selectedDocumentIds\" value=\"1\" /></td><td>DANFE", form);
            string answer = site.Post("/ProcessedDocuments/EmailSimple", "id=" + oid + "_100&hfCountDocs=1&chkProc=true&selectedDocumentIds=1&ddlEmailAccount=" +
                site.EmailAccountId + "&txtReceiver=cliente@teste.com.br&txtSubject=Sua+nota&txtBody=Segue+a+nota");

            Assert.Equal("E-mail enviado com sucesso!", answer);
            // Exactly one new message must have reached the sink.
            string message = site.Smtp.Messages.Skip(before).Single();
            Assert.Contains("Subject: Sua nota", message);
            Assert.Contains("NFe" + eColdWebSite.Key + "_procNFe.xml", message);
            Assert.Contains(".pdf", message);
        }

        // W7: a download queued from the search is listed, with its state and kind, on the user's request screen.
        [Fact]
        public void W7_RequestList_ShowsAQueuedDownload()
        {
            string grid = site.Search("ProcessedDocuments", "EMIT_CNPJ=12345678000195");
            string ids = string.Join("&", System.Text.RegularExpressions.Regex.Matches(grid, "\"OID\":(\\d+)").Cast<System.Text.RegularExpressions.Match>()
                                                  .Select(m => "id=" + m.Groups[1].Value + "_100"));
            site.Post("/ProcessedDocuments/Download", ids + "&chkProc=true&hfIsAllSearch=false&txtRequestName=w7-lote");

            // The request screen is loaded before its grid is asked for, as the browser does.
            site.Get("/ProcessedDocuments/Requests");
            string list = site.Post("/ProcessedDocuments/AjaxRequests", "page=1&size=20");

            Assert.Contains("\"RequestName\":\"w7-lote\"", list);
            Assert.Contains("\"Status\":\"Em processamento\",", list);
            Assert.Contains("\"Type\":\"Download\"", list);

            // Another user's request is neither opened nor cancelled.
            string id = Convert.ToString(eColdWebSite.Scalar(eColdWebSite.Cold, "SELECT requestId FROM tbRequest WHERE requestname = 'w7-lote' AND coldConnectionId = 9009"));
            // Hands the row to another user so that the open and cancel calls below act on a
            // request the signed-in user does not own.
            eColdWebSite.Execute(eColdWebSite.Cold, "UPDATE tbRequest SET username = 'other-user' WHERE requestId = " + id);
            Assert.Contains("Forbidden", Assert.ThrowsAny<Xunit.Sdk.XunitException>(() => site.Get("/ProcessedDocuments/RequestsAvailable/" + id)).Message);
            Assert.Contains("\"error\"", site.Post("/ProcessedDocuments/CancelRequest", "id=" + id));
            // The refused cancel must leave requestStatus at 0.
            Assert.Equal("0", Convert.ToString(eColdWebSite.Scalar(eColdWebSite.Cold, "SELECT requestStatus FROM tbRequest WHERE requestId = " + id)));
        }

        // W8: a report asked for the search goes to the request queue with its kind and the documents found.
        [Fact]
        public void W8_Report_IsQueuedAsARequest()
        {
            // The report is asked for after a search in the same session, with no document ids
            // posted.
            site.Search("ProcessedDocuments", "IDE_NNF=9999");

            string answer = site.Post("/ProcessedDocuments/GenerateReport", "ReportType=Cover&ReportName=Capa&RequestName=w8-capa");

            Assert.Contains("sucesso", answer);
            // The queued request's name is the report name, ' - ', then the request name.
            Assert.Equal("test-coldweb", eColdWebSite.Scalar(eColdWebSite.Cold, "SELECT username FROM tbRequest WHERE requestname = 'Capa - w8-capa' AND coldConnectionId = 9009"));
        }

        // W9: the nullified number ranges of the connection, searched and one shown with its protocol.
        [Fact]
        public void W9_NullifiedRanges_SearchedAndShown()
        {
            // Series plus CNPJ is an accepted filter, unlike the series alone.
            string grid = site.Search("NullifyDocuments", "SERIE=1&CNPJ_STR=12345678000195");
            Assert.Contains("\"NNFINI\":100", grid);
            // The first range's ID, used as the display route id.
            string id = System.Text.RegularExpressions.Regex.Match(grid, "\"ID\":(\\d+)").Groups[1].Value;

            string page = WebUtility.HtmlDecode(site.Get("/NullifyDocuments/Display/" + id));

            Assert.DoesNotContain("id=\"alerts\"", page);
            Assert.Contains("<nProt>135200000000003</nProt>", page);
            // The display shows the CNPJ formatted, not as the digits stored.
            Assert.Contains("<CNPJ>12.345.678/0001-95</CNPJ>", page);
        }

        // C4 (042 ColdWebService under xsp4, by SOAP): the print PDF of a key archived in a Cold connection, its layout
        // filled with the document's data and compacted by Ghostscript; a key not in the archive gives none.
        [Fact]
        public void C4_PrintPdf_OfAnArchivedKey_BySoap()
        {
            // A second site on its own port, killed in the finally block and disposed by the using
            // block.
            using (var host = eColdWebSite.StartSite("042_JalvaTeceFormsColdWebService", out int port))
            {
                try
                {
                    byte[] pdf = GetPDFFiles(port, eColdWebSite.Key);

                    // The first four bytes must be the PDF header, and the document must have
                    // exactly one page, like the layout.
                    Assert.Equal("%PDF", Encoding.ASCII.GetString(pdf, 0, 4));
                    Assert.Equal(1, new iTextSharp.text.pdf.PdfReader(pdf).NumberOfPages);
                    string file = Path.GetTempFileName();
                    File.WriteAllBytes(file, pdf);
                    // Ghostscript's txtwrite device prints the PDF's text to standard output,
                    // where the customer's name must appear.
                    var text = Process.Start(new ProcessStartInfo("gs", "-q -dNOPAUSE -dBATCH -sDEVICE=txtwrite -o - \"" + file + "\"")
                                             { UseShellExecute = false, RedirectStandardOutput = true }).StandardOutput.ReadToEnd();
                    File.Delete(file);
                    Assert.Contains("Cliente Um", text);
                    // Changing the key's digits gives a key that was never archived, so the answer
                    // must be an empty array.
                    Assert.Empty(GetPDFFiles(port, eColdWebSite.Key.Replace("0000099991", "0000099971")));
                }
                finally { host.Kill(); }
            }
        }

        private static byte[] GetPDFFiles(int port, string key)
        {
            string envelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                              "<GetPDFFiles xmlns=\"http://tempuri.org/\"><coldId>" + eColdWebSite.ConnectionId + "</coldId><keyNFe>" + key + "</keyNFe></GetPDFFiles>" +
                              "</soap:Body></soap:Envelope>";
            // Only failures without a response (host not yet listening) are retried, every 300 ms
            // for up to 30 seconds. An HTTP error propagates at once.
            var until = DateTime.Now.AddSeconds(30);
            while (true)
            {
                var request = (HttpWebRequest)WebRequest.Create($"http://127.0.0.1:{port}/ColdWebService.asmx");
                request.Method = "POST";
                request.ContentType = "text/xml; charset=utf-8";
                request.Headers["SOAPAction"] = "\"http://tempuri.org/GetPDFFiles\"";
                request.Timeout = 60000;
                try
                {
                    byte[] body = Encoding.UTF8.GetBytes(envelope);
                    using (var stream = request.GetRequestStream()) stream.Write(body, 0, body.Length);
                    using (var response = request.GetResponse())
                    {
                        // A null answer leaves the result element out.
                        var result = System.Xml.Linq.XDocument.Load(response.GetResponseStream()).Descendants()
                                                               .SingleOrDefault(e => e.Name.LocalName == "GetPDFFilesResult");
                        // A missing result element decodes from an empty string to an empty array.
                        return Convert.FromBase64String(result?.Value ?? "");
                    }
                }
                catch (WebException e) when (e.Response == null && DateTime.Now < until) { Thread.Sleep(300); }
            }
        }

        // A download with no format chosen is refused before anything is built.
        [Fact]
        public void Download_WithNoFormatChosen_IsRefused()
        {
            string oid = FirstOid(site.Search("ProcessedDocuments", "IDE_NNF=9999"));

            // chkProc is left out, so no format is chosen and the answer must be this error text.
            Assert.Equal("[Error]Nenhum formato de documento foi selecionado.", site.Post("/ProcessedDocuments/Download", "id=" + oid + "_100&hfIsAllSearch=false"));
        }

        // The series alone is no filter for the nullified ranges: the search is refused with the reason.
        [Fact]
        public void NullifiedRanges_BySeriesAlone_AreNotSearched()
        {
            site.SignIn();
            site.Post("/NullifyDocuments/MetadataFilters", "connId=" + eColdWebSite.ConnectionId + "&metadataName=" + eColdWebSite.Metadata);
            // Every filter field is sent, but only SERIE has a value.
            string page = WebUtility.HtmlDecode(site.Post("/NullifyDocuments/Search", "coldMetadataId=" + eColdWebSite.ConnectionId +
                                                                                         "&DHRECEIVE_FROM=&DHRECEIVE_TO=&CNPJ_STR=&SERIE=1&NNFINI="));

            Assert.Contains("O campo Série não pode ser o único filtro da pesquisa", page);
        }

        /// <summary>
        /// The first OID in the grid JSON, or an empty string when the grid has none.
        /// </summary>
        private static string FirstOid(string grid) => System.Text.RegularExpressions.Regex.Match(grid, "\"OID\":(\\d+)").Groups[1].Value;
    }
}

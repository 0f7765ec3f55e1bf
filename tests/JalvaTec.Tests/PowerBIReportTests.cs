/*
 * Runs the PowerBI report code against a MariaDB database and a local HTTP server that plays the
 * PowerBI data API. The class fixture writes appsettings.json and registers the MySQL provider
 * once per class, and it deletes the settings file on Dispose. The test constructor rebuilds the
 * database before each test. The tests seed jobs, documents, statuses and queue rows with
 * parameterized SQL. They then check three things: what the manager sends and deletes, how
 * reprocessing requests are stored and listed, and how a reprocessing run queues only the
 * documents inside the requested period.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using JalvaTec.eForms.PowerBIReport.Context;
using JalvaTec.eForms.PowerBIReport.Core.DAL;
using JalvaTec.eForms.PowerBIReport.Core.DAO.Providers;
using JalvaTec.eForms.PowerBIReport.DAO;
using JalvaTec.eForms.PowerBIReport.Domain.Shared;
using JalvaTec.eForms.PowerBIReport.Helper;
using JalvaTec.eForms.PowerBIReport.Manager;
using JalvaTec.eForms.PowerBIReport.Service;
using MySql.Data.MySqlClient;
using PowerBIDataApi;
using TORRELIO.Space.Base.Domain.TiposDados;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// 047 on MariaDB (database powerbi_test, the eForms schema of setup/schema) through its MySQL
    /// provider, sending to the PowerBI data API stand-in on 127.0.0.1:5093 as appsettings.json says.
    /// </summary>
    public sealed class PowerBIReportDatabase : IDisposable
    {
        /// <summary>
        /// AllowUserVariables=true lets the connector accept @-prefixed names in scripts that are
        /// not command parameters.
        /// </summary>
        public const string ConnectionString = "Server=127.0.0.1;Port=3306;Database=powerbi_test;Uid=backend;Pwd=backend;SslMode=Disabled;AllowUserVariables=true";
        /// <summary>
        /// The settings file sits next to the test binaries, and Dispose deletes it.
        /// </summary>
        private static readonly string Settings = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "appsettings.json");

        public PowerBIReportDatabase()
        {
            File.WriteAllText(Settings, @"{ ""MaximoDocumentosPorConsulta"": 100, ""ParalelismoEnvioAPI"": 2, ""ParalelismoReprocessamento"": 1,
                ""ArmazenamentoCacheEmMinutos"": 50, ""UrlApiIdentity"": ""http://127.0.0.1:5093/"", ""UrlApiPowerBINFe"": ""http://127.0.0.1:5093/"",
                ""UrlApiPowerBICTe"": ""http://127.0.0.1:5093/"", ""UrlApiImportacao"": """", ""ParalelismoEnvioApiImportacao"": 0, ""MaxDocsConsultaImportacao"": 0 }");
            RegisterProviders.RegisterAllProviders();
            // Sets the provider on the DataBaseContext singleton, so every service created later
            // in the process uses this database.
            DataBaseContext.Instance.Provider = new PowerBIMySqlProvider { StringConnection = ConnectionString };
        }

        public void Dispose() { File.Delete(Settings); }

        /// <summary>
        /// Drops and recreates powerbi_test, then runs the three schema scripts in order, since the
        /// updates and PowerBI scripts come after the base tables.
        /// </summary>
        public void Reset()
        {
            Execute("Server=127.0.0.1;Port=3306;Uid=backend;Pwd=backend;SslMode=Disabled", "DROP DATABASE IF EXISTS powerbi_test; CREATE DATABASE powerbi_test CHARACTER SET utf8mb4");
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "setup", "schema"))) dir = dir.Parent;
            foreach (var arquivo in new[] { "eforms_tables.sql", "eforms_updates.sql", "eforms_powerbi.sql" })
                Execute(ConnectionString, File.ReadAllText(Path.Combine(dir.FullName, "setup", "schema", arquivo)));
        }

        public static void Execute(string sql, params object[] valores) { Execute(ConnectionString, sql, valores); }

        public static object Scalar(string sql)
        {
            using (var conn = new MySqlConnection(ConnectionString))
            {
                conn.Open();
                // Returns the first column of the first row, for example a COUNT(*) or a SITUACAO
                // value.
                return new MySqlCommand(sql, conn).ExecuteScalar();
            }
        }

        private static void Execute(string connectionString, string sql, params object[] valores)
        {
            using (var conn = new MySqlConnection(connectionString))
            {
                conn.Open();
                var cmd = new MySqlCommand(sql, conn);
                // The value at index i is bound as @pi, so the SQL can reuse one value, as with
                // @p0 used three times in the TBPROCESS insert.
                for (int i = 0; i < valores.Length; i++) cmd.Parameters.AddWithValue("@p" + i, valores[i]);
                cmd.ExecuteNonQuery();
            }
        }
    }

    public class PowerBIReportTests : IClassFixture<PowerBIReportDatabase>
    {
        private static readonly string ChaveNFe = new ChaveAcesso("4226121122233300018155001000000123112345678").ToString();
        private static readonly string ChaveNFe2 = new ChaveAcesso("4226121122233300018155001000000124112345678").ToString();
        private static readonly string ChaveCTe = new ChaveAcesso("4226121122233300018157001000000077112345678").ToString();
        /// <summary>
        /// Stored as the job's POWERBICONFIG. The reprocessing test expects this ClientSecret to be
        /// copied onto the queued NFe row.
        /// </summary>
        private const string Config = "{\"ClientId\":\"cliente-nfe\",\"ClientSecret\":\"segredo\"}";
        private readonly PowerBIReportDatabase _db;

        /// <summary>
        /// xUnit creates a new instance for every test, so each test starts from an empty, freshly
        /// built schema while sharing one fixture.
        /// </summary>
        public PowerBIReportTests(PowerBIReportDatabase db) { _db = db; _db.Reset(); }

        private static string NFe(string chave) => $"<NFe xmlns=\"http://www.portalfiscal.inf.br/nfe\"><infNFe Id=\"NFe{chave}\" versao=\"4.00\"><ide><tpAmb>2</tpAmb></ide></infNFe></NFe>";
        private static string Prot(string chave) => $"<infProt><tpAmb>2</tpAmb><chNFe>{chave}</chNFe><cStat>100</cStat></infProt>";
        /// <summary>
        /// Produces the compressed text that TBPROCESSDATA stores in DOCUMENTLEGACY and RETXML.
        /// </summary>
        private static string Bzip(string xml) => Compression.Compress(xml, Encoding.UTF8);

        /// <summary>A job with PowerBI settings and one issued document (LOGDOCID) whose last status is the given kind.</summary>
        private static void DocumentoEmitido(long logDocId, string chave, int kind, int cstat)
        {
            // INSERT IGNORE lets a test call this twice, since the second insert of job 7 is
            // skipped instead of failing.
            PowerBIReportDatabase.Execute("INSERT IGNORE INTO TBNDDJOB (ID, JOBNAME, KIND, POWERBICONFIG) VALUES (7, 'NFe Filial', 1, @p0)", Config);
            PowerBIReportDatabase.Execute(@"INSERT INTO TBLOGDOCUMENT (LOGDOCID, JOBID, DOCUMENTNUMBER, DOCUMENTDATE, EMISSIONDATE, ALLOWDELETE, DOCUMENTKEY1, DOCUMENTKEY2, DOCUMENTKEY3,
                HIDDEN, SERIE, CNPJEMIT, DOCUMENTNUMBERCUT, DOCUMENTSTATUS, LASTINTERACTION, ACCESSKEY) VALUES (@p0, 7, 123, '2026-12-01 10:00:00', '2026-12-01 09:59:00', 0, 0, 0, 0, 0, 1, 11222333000181, 123, 0, NOW(), @p1)", logDocId, chave);
            // PROCESSDATAID, PROCESSID and LOGDOCID all equal logDocId, which ties the data,
            // process and status rows to one document.
            PowerBIReportDatabase.Execute("INSERT INTO TBPROCESSDATA (PROCESSDATAID, DOCUMENTLEGACY, RETXML) VALUES (@p0, @p1, @p2)", logDocId, Bzip(NFe(chave)), Bzip(Prot(chave)));
            PowerBIReportDatabase.Execute("INSERT INTO TBPROCESS (PROCESSID, PROCESSDATAID, JOBID, LOGDOCID, PROCESSSTATUS, STARTDATE, KIND) VALUES (@p0, @p0, 7, @p0, 0, '2026-12-01 10:00:00', 1)", logDocId);
            // The status is dated 10:01 on 2026-12-01, inside the period that Pedido requests.
            PowerBIReportDatabase.Execute("INSERT INTO TBLOGDOCUMENTSTATUS (LOGDOCID, PROCESSID, KIND, DATESTATUS, CSTAT) VALUES (@p0, @p0, @p1, '2026-12-01 10:01:00', @p2)", logDocId, kind, cstat);
        }

        /// <summary>
        /// Requests job 7 for the whole of 2026-12-01, from 00:00:00 to 23:59:59.
        /// </summary>
        private static ReprocessPowerBI Pedido() => new ReprocessPowerBI
        {
            JobId = 7, DataCriacao = DateTime.Now, DataInicial = new DateTime(2026, 12, 1), DataFinal = new DateTime(2026, 12, 1, 23, 59, 59), IdSolicitante = 1, Solicitante = "analista"
        };

        [Fact] // S8
        public void S8_servico_envia_NFe_e_CTe_da_base_para_a_api_e_atende_pedido_de_reprocessamento()
        {
            // Two queue rows for the same NFe. The second has no client secret, so it cannot be
            // sent.
            PowerBIReportDatabase.Execute(@"INSERT INTO TBNFEEMISSIONPOWERBI (JOBID, DOCUMENTKEY, DOCUMENTLEGACY, RETXML, EMISSIONDATE, DOCUMENTTYPE, CLIENTID, CLIENTSECRET)
                VALUES (7, @p0, @p1, @p2, '2026-12-01 09:59:00', 0, 'cliente-nfe', 'segredo'), (7, @p0, @p1, @p2, '2026-12-01 09:59:00', 0, 'cliente-nfe', NULL)", ChaveNFe, NFe(ChaveNFe), Prot(ChaveNFe));
            // A CTe row for job 8, with its own client.
            PowerBIReportDatabase.Execute(@"INSERT INTO TBCTEEMISSIONPOWERBI (JOBID, DOCUMENTKEY, DOCUMENTLEGACY, RETXML, EMISSIONDATE, DOCUMENTTYPE, CLIENTID, CLIENTSECRET)
                VALUES (8, @p0, @p1, '<infProt><cStat>100</cStat></infProt>', '2026-12-01 09:59:00', 0, 'cliente-cte', 'segredo')",
                ChaveCTe, $"<CTe xmlns=\"http://www.portalfiscal.inf.br/cte\"><infCte Id=\"CTe{ChaveCTe}\" versao=\"4.00\"><ide><tpCTe>0</tpCTe></ide></infCte></CTe>");
            // Document 100 is issued on 2026-12-01, so the reprocessing request below covers it.
            DocumentoEmitido(100, ChaveNFe2, 0, 100);
            new PowerBIServiceImpl().InsertReprocessPowerBI(Pedido());

            using (var api = new PowerBIDataApiServer("http://127.0.0.1:5093/"))
            {
                api.Start();
                var manager = new PowerBIReportManager();
                manager.Start();
                var limite = DateTime.Now.AddSeconds(60);
                // Waits up to 60 seconds for three API calls and for the request's SITUACAO to
                // reach 2.
                while (DateTime.Now < limite && !(api.Recebidos.Count >= 3 && Convert.ToInt32(PowerBIReportDatabase.Scalar("SELECT SITUACAO FROM TBREPROCESSPOWERBI")) == 2))
                    Thread.Sleep(500);
                manager.Stop();
                Thread.Sleep(11000); // the loops see Stop at their next turn

                var recebidos = api.Recebidos;
                // Paths are sorted before comparing because the send order is not fixed. There are
                // two NFe calls, one from the queue and one from reprocessing, and one CTe call.
                Assert.Equal(new[] { "/api/CTeEmissao/Envio", "/api/NFeEmissao/Envio", "/api/NFeEmissao/Envio" }, recebidos.Select(r => r.Caminho).OrderBy(c => c).ToArray());
                var nfe = recebidos.First(r => (string)r.Corpo["ChaveDocumento"] == ChaveNFe);
                // The document goes out compressed as Base64. Once decompressed, it must contain a
                // protNFe element built from the return XML.
                Assert.Contains("<protNFe versao=\"4.00\">", HelperPowerBI.DescompactarDeBase64String((string)nfe.Corpo["Documento"]));
                // The reprocessed document is sent with the ClientId taken from job 7's PowerBI
                // config.
                Assert.Contains(recebidos, r => (string)r.Corpo["ChaveDocumento"] == ChaveNFe2 && r.ClientId == "cliente-nfe");
                Assert.Equal(2, Convert.ToInt32(PowerBIReportDatabase.Scalar("SELECT SITUACAO FROM TBREPROCESSPOWERBI")));
                // the row the API could not take (no client secret) stays for the next turn; the sent ones are gone
                Assert.Equal(1L, Convert.ToInt64(PowerBIReportDatabase.Scalar("SELECT COUNT(*) FROM TBNFEEMISSIONPOWERBI WHERE CLIENTSECRET IS NULL")));
                // Only the unsent row is left, so the sent NFe row was deleted.
                Assert.Equal(1L, Convert.ToInt64(PowerBIReportDatabase.Scalar("SELECT COUNT(*) FROM TBNFEEMISSIONPOWERBI")));
                Assert.Equal(0L, Convert.ToInt64(PowerBIReportDatabase.Scalar("SELECT COUNT(*) FROM TBCTEEMISSIONPOWERBI")));
            }
        }

        [Fact] // M15
        public void M15_pedido_de_reprocessamento_e_gravado_contado_e_listado_por_job()
        {
            // Job 7 is kind 1 (NFe) and job 9 is kind 4, so a filter by TipoJob separates them.
            PowerBIReportDatabase.Execute("INSERT INTO TBNDDJOB (ID, JOBNAME, KIND, POWERBICONFIG) VALUES (7, 'NFe Filial', 1, @p0), (9, 'CTe Matriz', 4, @p0)", Config);
            var servico = new PowerBIServiceImpl();
            servico.InsertReprocessPowerBI(Pedido());
            // The range is yesterday to tomorrow because the request's DataCriacao is
            // DateTime.Now.
            var filtro = new DataAnalysisFilter { TipoJob = 1, DataInicial = DateTime.Today.AddDays(-1), DataFinal = DateTime.Today.AddDays(1), CurrentPage = 1, PageSize = 10 };

            // Of jobs 7 and 9, only job 7 has a request and matches TipoJob 1.
            Assert.Equal(1, servico.CountAllReprocessPowerBIByJobIdList(new List<long> { 7, 9 }, filtro));
            var pedido = Assert.Single(servico.GetReprocessPowerBIByJobIdList(new List<long> { 7, 9 }, filtro));
            Assert.Equal("NFe Filial", pedido.JobNome);
            Assert.Equal("analista", pedido.Solicitante);
            Assert.Equal(0, pedido.Situacao);
            // Job 9 with TipoJob 4 has no request, so the count is 0.
            Assert.Equal(0, servico.CountAllReprocessPowerBIByJobIdList(new List<long> { 9 }, new DataAnalysisFilter { TipoJob = 4, DataInicial = filtro.DataInicial, DataFinal = filtro.DataFinal }));
        }

        [Fact]
        public void Reprocessamento_de_emissao_refaz_o_retorno_do_rejeitado_e_ignora_documento_fora_do_periodo()
        {
            DocumentoEmitido(100, ChaveNFe, 0, 100);
            DocumentoEmitido(101, ChaveNFe2, 2, 539);
            // Moves document 100 to 30 November, outside the requested day. Only document 101,
            // rejected with cStat 539, stays inside.
            PowerBIReportDatabase.Execute("UPDATE TBLOGDOCUMENT SET DOCUMENTDATE = '2026-11-30 10:00:00' WHERE LOGDOCID = 100");
            var servico = new PowerBIServiceImpl();
            servico.InsertReprocessPowerBI(Pedido());

            // Reads back the request just inserted, which is still pending.
            var pedido = servico.GetPendingReprocessPowerBI();
            servico.ReprocessNFeEmissionPowerBI(pedido);

            // Exactly one row is queued, for document 101. Document 100 was skipped because of its
            // date.
            var nfe = Assert.Single(servico.GetAllNFeEmissionPowerBI(10));
            Assert.Equal(ChaveNFe2, nfe.DocumentKey);
            Assert.Equal("segredo", nfe.ClientSecret);
            // The return XML is rebuilt from the status row, carrying cStat 539 and the document's
            // key.
            Assert.Contains("<cStat>539</cStat>", nfe.RetXml);
            Assert.Contains($"<chNFe>{ChaveNFe2}</chNFe>", nfe.RetXml);
            // The queued row is marked as coming from reprocessing.
            Assert.Equal(1L, Convert.ToInt64(PowerBIReportDatabase.Scalar("SELECT REPROCESS FROM TBNFEEMISSIONPOWERBI")));
        }
    }
}

/*
 * Integration tests for the Cold service host: each test points the Cold work directory at a fresh
 * temporary folder through the registry, registers a Cold instance row (and, for two tests, a Cold
 * connection) in the eForms database, and turns on AlwaysExecute in the Cold settings. It then
 * starts ColdServiceMain through its non-public OnStart and polls the file system or the cold
 * database every 500 ms until the expected outcome appears or the attempt limit runs out. A
 * finally block stops the service and deletes the instance row so the next test can register its
 * own. The private Execute helper runs eForms SQL, optionally binding @work.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using JalvaTec.eForms.Cold.Service;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Services.Util;
using JalvaTec.Core.DAL;
using Microsoft.Win32;
using MySql.Data.MySqlClient;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// 059 Cold service: its host (ColdServiceMain, as mono-service starts it) over 069's ColdManager, on the
    /// Cold instance and settings of the eForms database.
    /// </summary>
    [Collection("eForms")]
    public class ColdServiceTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so this setup runs before every
        /// test.
        /// </summary>
        public ColdServiceTests()
        {
            RegisterProviders.RegisterAllProviders();
            // Clears the shared database context singleton that earlier tests may have left set.
            DatabaseContext.Instance = null;
        }

        // C5: started as a service, the Cold processor takes the Document_*.txt files queued in its instance's
        // work folder into a batch folder and archives them by the connection code in the name; a file whose
        // name carries no connection code is set aside in the unprocessed folder, not archived.
        [Fact]
        public void C5_ColdService_TakesTheQueuedFiles_AndSetsAsideOneWithoutAConnectionCode()
        {
            // The trailing slash lets later code build file paths as work + name.
            string work = Path.Combine(Path.GetTempPath(), "cold-" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(work);
            // The service reads its save directory from this registry value, so it must point at
            // the test folder before OnStart.
            using (var key = Registry.LocalMachine.CreateSubKey(@"Software\JalvaTec\eForms\Cold"))
                key.SetValue("FileSaveDirectory", work);
            // A Version value is written only when none exists, so an existing one is kept.
            using (var key = Registry.LocalMachine.CreateSubKey(@"Software\JalvaTec\eForms\Connector"))
                if (key.GetValue("Version") == null) key.SetValue("Version", "1.0.0");
            // Removes any earlier instance with this service name before inserting a registered
            // one whose WORKPATH is the test folder, so only one instance matches the service.
            Execute("DELETE FROM TBCOLDINSTANCE WHERE SERVICENAME = 'JalvaTeceFormsColdProcessorService';" +
                    "INSERT INTO TBCOLDINSTANCE (NAME, WORKPATH, REGISTERED, SERVICENAME, CONTROLID, CONFIGXML) VALUES ('test-cold', @work, 1, " +
                    "'JalvaTeceFormsColdProcessorService', 0, '<ColdInstanceConfigXml><TimeCommitBlock>1</TimeCommitBlock></ColdInstanceConfigXml>')", work);
            var config = (IConfigService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Config);
            // Falls back to a new settings object when none is stored, so AlwaysExecute can still
            // be set and saved.
            var cold = config.GetConfig<ConfigColdVO>(ParametersType.ParametersCold) ?? new ConfigColdVO();
            cold.AlwaysExecute = true;
            config.UpdateConfig(ParametersType.ParametersCold, cold);
            // The name has "notacode" where a connection code would be, which is the case under
            // test.
            File.WriteAllText(work + "Document_notacode_1_1_1_aut.txt", "no connection code");

            var service = new ColdServiceMain();
            // OnStart and OnStop are non-public instance methods, so they are invoked through
            // reflection; OnStart receives an empty argument array.
            typeof(ColdServiceMain).GetMethod("OnStart", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, new object[] { new string[0] });
            string setAside = null;
            try
            {
                // until the file is set aside and the emptied batch folder is removed
                for (int i = 0; i < 120 && (setAside == null || Directory.GetDirectories(work, "ColdProcess_*").Length > 0); i++)
                {
                    // Polls at most 120 times at 500 ms, about 60 seconds, while the file is not
                    // yet set aside or any ColdProcess_ batch folder remains.
                    Thread.Sleep(500);
                    // Searches every subfolder and keeps only a copy whose path contains
                    // "unprocessed".
                    setAside = Directory.GetFiles(work, "Document_notacode_1_1_1_aut.txt", SearchOption.AllDirectories)
                                        .FirstOrDefault(f => f.Contains("unprocessed"));
                }
            }
            finally
            {
                // Runs even if polling throws, so the service is always stopped and its instance
                // row removed.
                typeof(ColdServiceMain).GetMethod("OnStop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, null);
                Execute("DELETE FROM TBCOLDINSTANCE WHERE NAME = 'test-cold'", null);
            }

            Assert.NotNull(setAside);
            // The queued file must no longer be at the root of the work folder, and no batch
            // folder may remain.
            Assert.False(File.Exists(work + "Document_notacode_1_1_1_aut.txt"));
            Assert.Empty(Directory.GetDirectories(work, "ColdProcess_*"));
        }

        // C5: a forms document queued through 042 for a Cold connection (eForms TBCOLDCONNECTION with its metadata and
        // cold database) is archived by the started service into that connection's table in the cold database.
        [Fact]
        public void C5_ColdService_ArchivesAQueuedDocumentIntoItsConnectionsColdTable()
        {
            const string cold = "Server=127.0.0.1;Port=3306;Database=cold;Uid=backend;Pwd=backend;SslMode=Disabled";
            string work = Path.Combine(Path.GetTempPath(), "cold-" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(work);
            using (var key = Registry.LocalMachine.CreateSubKey(@"Software\JalvaTec\eForms\Cold"))
                key.SetValue("FileSaveDirectory", work);
            // Connection 9059 is registered both as a plain connection and as a Cold connection
            // whose metadata has NUMERO as the identifying search field and DOCUMENTO as an FDF
            // blob; the cold connection string is inlined into the SQL text, while only @work is
            // bound.
            Execute("DELETE FROM TBCOLDINSTANCE WHERE SERVICENAME = 'JalvaTeceFormsColdProcessorService';" +
                    "INSERT INTO TBCOLDINSTANCE (NAME, WORKPATH, REGISTERED, SERVICENAME, CONTROLID, CONFIGXML) VALUES ('test-cold', @work, 1, " +
                    "'JalvaTeceFormsColdProcessorService', 0, '<ColdInstanceConfigXml><TimeCommitBlock>1</TimeCommitBlock></ColdInstanceConfigXml>');" +
                    "DELETE FROM TBCOLDCONNECTION WHERE ID = 9059; DELETE FROM TBCONNECTION WHERE ID = 9059;" +
                    "INSERT INTO TBCONNECTION (ID, NAME) VALUES (9059, 'test-cold-c5');" +
                    "INSERT INTO TBCOLDCONNECTION (ID, DATABASECONNECTION, WEBSERVICEADDRESS, TABLENAME, COMPILED, METADATAFILE, PROVIDERKIND, STORENULLIFYDOCS) VALUES (9059, '" + cold + "', " +
                    "'http://127.0.0.1/ColdWebService.asmx', 'TB_TESTC5', 1, '<metadata name=\"TESTC5\" version=\"1\" specialkind=\"None\" allowmultiplepages=\"false\"><fields>" +
                    "<search name=\"NUMERO\" description=\"Numero\" size=\"20\" fieldkind=\"string\" databasename=\"NUMERO\" inputformat=\"\" databaseformat=\"\" required=\"true\" visible=\"true\" isidentifier=\"true\" allowable=\"false\"/>" +
                    "<document name=\"DOCUMENTO\" description=\"Documento\" fieldkind=\"blob\" size=\"0\" databasename=\"DOCUMENTO\" isidentifier=\"false\" allowable=\"false\" documentkind=\"FDF\"/>" +
                    "</fields></metadata>', 6, 0)", work);
            var config = (IConfigService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Config);
            var coldConfig = config.GetConfig<ConfigColdVO>(ParametersType.ParametersCold) ?? new ConfigColdVO();
            coldConfig.AlwaysExecute = true;
            config.UpdateConfig(ParametersType.ParametersCold, coldConfig);
            using (var connection = new MySqlConnection(cold))
            {
                connection.Open();
                // Recreates the target table with columns matching the metadata's database names
                // plus OID, MASCARAID and HASHCODE, and registers the form name in Mascaras.
                new MySqlCommand("DROP TABLE IF EXISTS TB_TESTC5; CREATE TABLE TB_TESTC5 (OID BIGINT AUTO_INCREMENT PRIMARY KEY, NUMERO VARCHAR(20), DOCUMENTO LONGBLOB, MASCARAID VARCHAR(50), HASHCODE INT);" +
                    "DELETE FROM Mascaras WHERE Nome = 'TESTC5FORM'; INSERT INTO Mascaras (Nome, Arquivo, Data) VALUES ('TESTC5FORM', 'pdf', CURDATE())", connection).ExecuteNonQuery();
            }
            // One register gives NUMERO the value C5-0001, marked as identifying, under the form
            // TESTC5FORM.
            string xmlData = "<XMLDataFile><Groups><Formulary><Form name=\"TESTC5FORM\"/><XMLBody><register><attribute>NUMERO</attribute><value>C5-0001</value>" +
                             "<datatype>TEXT</datatype><identify>true</identify></register></XMLBody></Formulary></Groups></XMLDataFile>";

            // Queues the document for connection 9059; the assertion shows the returned
            // InsertQuery text when the status is not FileCreated.
            var queued = new JalvaTec.eForms.ColdWebService.ColdWebService().InsertDocument("", xmlData, null, null, 9059, 1, 0, 0, false, false);
            Assert.True(queued.Status == JalvaTec.eForms.ColdWebService.OperationStatusEnum.FileCreated, queued.InsertQuery);

            var service = new ColdServiceMain();
            typeof(ColdServiceMain).GetMethod("OnStart", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, new object[] { new string[0] });
            object archived = null;
            try
            {
                // Up to 120 polls at 500 ms, stopping as soon as the row appears.
                for (int i = 0; i < 120 && archived == null; i++)
                {
                    Thread.Sleep(500);
                    using (var connection = new MySqlConnection(cold))
                    {
                        connection.Open();
                        // ExecuteScalar returns null while no row exists, which keeps the loop
                        // going.
                        archived = new MySqlCommand("SELECT MASCARAID FROM TB_TESTC5 WHERE NUMERO = 'C5-0001'", connection).ExecuteScalar();
                    }
                }
            }
            finally
            {
                typeof(ColdServiceMain).GetMethod("OnStop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, null);
                Execute("DELETE FROM TBCOLDINSTANCE WHERE NAME = 'test-cold'", null);
            }

            // MASCARAID holds the form name from the data file.
            Assert.Equal("TESTC5FORM", archived);
            // Every Document_ file, including any set aside, must be gone once archiving finished.
            Assert.Empty(Directory.GetFiles(work, "Document_*", SearchOption.AllDirectories));
        }

        // C5: a cancellation and a CC-e queued through 042 before their NF-e is archived wait as pending; once it is
        // there, the next retry applies each of them once (status 101 with the cancellation XML, one event row) and
        // deletes its file; a nullified range is stored with its own values.
        [Fact]
        public void C5_ColdService_AppliesPendingUpdatesOnce_AndStoresTheNullifiedRange()
        {
            const string cold = "Server=127.0.0.1;Port=3306;Database=cold;Uid=backend;Pwd=backend;SslMode=Disabled";
            const string key = "35201212345678000195550010000050591000050590", table = "TB_TESTC5NFE";
            const string signature = "<Signature xmlns=\"http://www.w3.org/2000/09/xmldsig#\"><SignatureValue>c2ln</SignatureValue></Signature>";
            string work = Path.Combine(Path.GetTempPath(), "cold-" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(work);
            using (var registry = Registry.LocalMachine.CreateSubKey(@"Software\JalvaTec\eForms\Cold"))
                registry.SetValue("FileSaveDirectory", work);
            // Gives the DANFE metadata the name TESTC5NFE and makes its FDF document field
            // optional.
            string metadata = ColdMetadataConstants.DanfeMetadata.Replace("name=\"\"", "name=\"TESTC5NFE\"").Replace("documentkind=\"FDF\"", "documentkind=\"FDF\" required=\"false\"");
            // Drops the nullify, event and main tables from earlier runs before creating them
            // again.
            eColdWebSite.Execute(cold, "DROP TABLE IF EXISTS " + table + "_INUT, " + table + "_EVT, " + table);
            var coldService = (IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
            // ConnectionData must be set before the Create calls below.
            coldService.ConnectionData = new ColdConnectionVO { DatabaseConnection = cold, providerKind = DBProviders.MySql, Tablename = table };
            coldService.CreateMetadataTable(metadata, table, true);
            coldService.CreateEventTable(table);
            coldService.CreateNullifyTable(table);
            // Connection 9060 sets STORENULLIFYDOCS to 1, unlike 9059, and its values are passed
            // as named parameters.
            eColdWebSite.Execute(ServicesFixture.ConnectionString, "DELETE FROM TBCOLDINSTANCE WHERE SERVICENAME = 'JalvaTeceFormsColdProcessorService';" +
                "INSERT INTO TBCOLDINSTANCE (NAME, WORKPATH, REGISTERED, SERVICENAME, CONTROLID, CONFIGXML) VALUES ('test-cold', @work, 1, " +
                "'JalvaTeceFormsColdProcessorService', 0, '<ColdInstanceConfigXml><TimeCommitBlock>1</TimeCommitBlock></ColdInstanceConfigXml>');" +
                "DELETE FROM TBCOLDCONNECTION WHERE ID = 9060; DELETE FROM TBCONNECTION WHERE ID = 9060; INSERT INTO TBCONNECTION (ID, NAME) VALUES (9060, 'test-cold-c5-nfe');" +
                "INSERT INTO TBCOLDCONNECTION (ID, DATABASECONNECTION, WEBSERVICEADDRESS, TABLENAME, COMPILED, METADATAFILE, PROVIDERKIND, STORENULLIFYDOCS) " +
                "VALUES (9060, @cold, 'http://127.0.0.1/ColdWebService.asmx', @table, 1, @metadata, 6, 1)", ("@work", work), ("@cold", cold), ("@table", table), ("@metadata", metadata));

            var web = new JalvaTec.eForms.ColdWebService.ColdWebService();
            // The cancellation for the key is queued before any NF-e row exists, so it has nothing
            // to apply to yet.
            web.CancelNfe("<procCancNFe versao=\"2.00\"><cancNFe versao=\"2.00\"><infCanc Id=\"ID" + key + "\"><chNFe>" + key + "</chNFe><xJust>Erro de digitacao</xJust></infCanc>" +
                          signature + "</cancNFe></procCancNFe>", 9060, 0, 0);
            web.Event(9060, eColdWebSite.CCe(key), 1, key, 0, 1, 0, 0, "");
            // The signature is inserted just before the closing inutNFe tag.
            web.InutNfe(eColdWebSite.Inut().Replace("</inutNFe>", signature + "</inutNFe>"), 9060, 0, 0);

            var service = new ColdServiceMain();
            typeof(ColdServiceMain).GetMethod("OnStart", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, new object[] { new string[0] });
            try
            {
                // Waits up to about 60 seconds until at least two updates sit in the pending list,
                // the cancellation and the CC-e.
                for (int i = 0; i < 120 && ColdManager.updateProcessPending.Count < 2; i++) Thread.Sleep(500);
                // The NF-e archived after the updates went pending.
                eColdWebSite.Execute(cold, "SET SESSION sql_mode = ''; INSERT IGNORE INTO Mascaras (Nome, Arquivo, Data) VALUES ('TESTC5NFE', 'pdf', CURDATE());" +
                    "INSERT INTO " + table + " (IDE_SERIE, IDE_NNF, IDE_ID, STATUSNFE, DocSequence, MascaraID) VALUES (1, 5059, @id, 100, 1, 'TESTC5NFE')", ("@id", "NFe" + key));
                // Waits up to 200 polls, about 100 seconds, while any Document_ file outside an
                // unprocessed folder remains.
                for (int i = 0; i < 200 && Directory.GetFiles(work, "Document_*", SearchOption.AllDirectories).Any(f => !f.Contains("unprocessed")); i++) Thread.Sleep(500);
            }
            finally
            {
                typeof(ColdServiceMain).GetMethod("OnStop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, null);
                // The Cold connection rows and cold tables stay in place; only the instance row is
                // removed here.
                Execute("DELETE FROM TBCOLDINSTANCE WHERE NAME = 'test-cold'", null);
            }

            // No Document_ file may remain, not even one set aside as unprocessed.
            Assert.Empty(Directory.GetFiles(work, "Document_*", SearchOption.AllDirectories));
            // STATUSNFE must be 101 and the LIKE test must yield 1, giving "101|1"; a second
            // application would not change this, but the event count below would.
            Assert.Equal("101|1", eColdWebSite.Scalar(cold, "SELECT CONCAT(STATUSNFE, '|', XML_CANC LIKE '%Erro de digitacao%') FROM " + table));
            // Exactly one event row proves the CC-e was applied once.
            Assert.Equal("1|0|135200000000002", eColdWebSite.Scalar(cold, "SELECT CONCAT(COUNT(*), '|', MAX(TPEVENTO), '|', MAX(NPROT)) FROM " + table + "_EVT"));
            // The single nullify row carries its own CNPJ, first and last number and protocol,
            // concatenated with bars.
            Assert.Equal("12345678000195|100|110|135200000000003", eColdWebSite.Scalar(cold, "SELECT CONCAT(CNPJ_STR, '|', NNFINI, '|', NNFFIN, '|', NPROT) FROM " + table + "_INUT"));
        }

        /// <summary>
        /// Runs one or more SQL statements against the eForms database on a new connection, closed
        /// on return.
        /// </summary>
        private static void Execute(string sql, string work)
        {
            using (var connection = new MySqlConnection(ServicesFixture.ConnectionString))
            {
                connection.Open();
                var command = new MySqlCommand(sql, connection);
                // @work is bound only when given, so SQL passed with null must not reference it.
                if (work != null) command.Parameters.AddWithValue("@work", work);
                command.ExecuteNonQuery();
            }
        }
    }
}

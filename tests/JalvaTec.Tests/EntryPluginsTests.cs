/*
 * Drives the two entry-document plugins end to end. Each test builds integration settings,
 * registers them in the shared entry cache under a job id, loads the plugin through the factory
 * from its assembly path, and calls Send or AuditorNFe with that same job id. The result is then
 * checked from outside, either by polling a temporary folder for the written file or by polling
 * the TBERPENTRY table for the inserted row. Each test uses its own job id and a fresh temp
 * folder, so jobs and files left by other tests or earlier runs are not picked up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using JalvaTec.eForms.EntryDocuments.ERPIntegration;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Cache.EntryDocuments;
using JalvaTec.eForms.VO.EntryExecutor;
using JalvaTec.eForms.VO.EntryInstance;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.Integration;
using MySql.Data.MySqlClient;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// S1: a received NF-e handed by the entry service to the ERP plugin it loads by path (081 EntryDocumentFactory):
    /// 078 writes it as a file, 019 inserts it into the ERP table on MariaDB. The integration comes from the entry job
    /// held by EntryCacheManager's entry instance, as the cache reader fills it.
    /// </summary>
    [Collection("eForms")]
    public class EntryPluginsTests
    {
        /// <summary>
        /// A 44-character access key shared by every document here. The default integration is
        /// expected to put it, without the NFe prefix, wherever {chave} appears in a file-name
        /// pattern.
        /// </summary>
        private const string Key = "35201211222333000181550010000001231000001234";

        /// <summary>
        /// A processed NF-e with its authorization protocol. The write and insert tests look for
        /// its nProt value, and the offline test compares the whole string.
        /// </summary>
        private static readonly string ReceivedNFe =
            "<nfeProc xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"4.00\"><NFe><infNFe Id=\"NFe" + Key + "\" versao=\"4.00\"><ide><nNF>123</nNF></ide></infNFe></NFe>" +
            "<protNFe versao=\"4.00\"><infProt><tpAmb>2</tpAmb><chNFe>" + Key + "</chNFe><nProt>135200000000077</nProt><cStat>100</cStat></infProt></protNFe></nfeProc>";

        /// <summary>
        /// Registers the integration as the single entry NF-e job of a new executor, then loads the
        /// plugin. Registration has to come first, because the plugin is asked to act on that job
        /// id only afterwards. Calls add executors and never remove any, so the cache grows over
        /// the test run.
        /// </summary>
        private static AbstractEntryDocuments LoadPlugin(Type pluginType, int entryJobId, AbstractIntegrationVO integration)
        {
            var cache = EntryCacheManager.Instance;
            // The cache is a process-wide singleton, so its lists are changed only under its lock.
            lock (cache)
            {
                // Created on first use only; later calls append to the existing instance.
                if (cache.EntryInstance == null)
                    cache.EntryInstance = new EntryInstanceVO { EntryExecutors = new List<EntryExecutorVO>() };
                var executor = new EntryExecutorVO { TorrelioJobs = new List<TorrelioJobVO>() };
                executor.TorrelioJobs.Add(new TorrelioEntryNFeJobVO { id = entryJobId, kind = (int)TorrelioJobType.EntryNFe, Integration = integration });
                cache.EntryInstance.EntryExecutors.Add(executor);
            }
            // The factory gets the file path of the assembly that declares the expected type, and
            // IsType then demands that exact class, not a subclass.
            AbstractEntryDocuments plugin = EntryDocumentFactory.GetEletroniEntryAbstract(pluginType.Assembly.Location);
            Assert.IsType(pluginType, plugin);
            return plugin;
        }

        [Fact]
        public void S1_ReceivedNFe_IsWrittenAsAFileByTheDefaultIntegration()
        {
            // Guid format N gives 32 hex digits with no hyphens, making the folder unique per run.
            string folder = Path.Combine(Path.GetTempPath(), "s1-default-" + Guid.NewGuid().ToString("N"));
            var settings = new DefaultIntegrationVO { Id = 7801, FilePath = folder, FileType = "xml", PatternFileNameEnv = "{chave}_entrada" };
            var plugin = LoadPlugin(typeof(JalvaTec.eForms.EntryDocuments.DefaultIntegration.DefaultIntegrationImpl), 7801, settings);

            // The second argument is the job id registered in LoadPlugin.
            plugin.Send(ReceivedNFe, 7801);

            // Looks for the pattern with {chave} replaced by the key; a null result counts as no
            // file having been written.
            string file = ERPIntegrationPluginTests.WaitForFile(folder, Key + "_entrada");
            Assert.NotNull(file);
            Assert.Contains("<nProt>135200000000077</nProt>", File.ReadAllText(file, Encoding.UTF8));
        }

        [Fact]
        public void S1_ReceivedNFe_IsInsertedIntoTheERPTableByTheDatabaseIntegration()
        {
            var settings = new DatabaseIntegrationVO
            {
                Id = 1901,
                DataBaseProvider = JalvaTec.Core.DAL.DBProviders.MySql,
                ConnectionString = ServicesFixture.ConnectionString,
                TableName = "TBERPENTRY",
                TypeFile = "xml",
                FilePath = Path.Combine(Path.GetTempPath(), "s1-database-" + Guid.NewGuid().ToString("N")),
                EncodingType = Encoding.UTF8
            };
            // Empties the ERP table first, because the later query reads only the first row and
            // must not see rows from other tests.
            using (var connection = new MySqlConnection(ServicesFixture.ConnectionString))
            {
                connection.Open();
                new MySqlCommand("DELETE FROM TBERPENTRY", connection).ExecuteNonQuery();
            }
            // Runs before the plugin is loaded and used with the MySql provider chosen in the
            // settings.
            JalvaTec.Services.Util.RegisterProviders.RegisterAllProviders();
            var plugin = LoadPlugin(typeof(JalvaTec.eForms.EntryDocuments.DataBaseIntegration.DatabaseIntegrationImpl), 1901, settings);

            plugin.Send(ReceivedNFe, 1901);

            var row = ERPIntegrationPluginTests.WaitFor(() =>
            {
                using (var connection = new MySqlConnection(ServicesFixture.ConnectionString))
                {
                    connection.Open();
                    // Returns null while the table has no row yet. Otherwise it returns the first
                    // row's data bytes decoded as UTF-8, plus STATUS and KIND as integers.
                    using (var reader = new MySqlCommand("SELECT DOCUMENTDATA, STATUS, KIND FROM TBERPENTRY", connection).ExecuteReader())
                        return reader.Read() ? Tuple.Create(Encoding.UTF8.GetString((byte[])reader[0]), Convert.ToInt32(reader[1]), Convert.ToInt32(reader[2])) : null;
                }
            });
            Assert.NotNull(row);
            Assert.Contains("<nProt>135200000000077</nProt>", row.Item1);
            // A freshly sent document is expected with STATUS 0 and KIND equal to EntryKind.Send.
            Assert.Equal(0, row.Item2);
            Assert.Equal((int)JalvaTec.Services.Business.DatabaseIntegration.EntryKind.Send, row.Item3);
        }

        // An Auditor NF-e return is stored in the ERP table in its text layout, with semicolons in values turned into
        // commas; an escaped ampersand in the message stays an ampersand.
        [Fact]
        public void AuditorNFeReturn_WithAnAmpersandInItsMessage_IsInsertedAsTextByTheDatabaseIntegration()
        {
            // TypeFile txt selects the semicolon-separated text layout checked below instead of
            // XML.
            var settings = new DatabaseIntegrationVO
            {
                Id = 1903,
                DataBaseProvider = JalvaTec.Core.DAL.DBProviders.MySql,
                ConnectionString = ServicesFixture.ConnectionString,
                TableName = "TBERPENTRY",
                TypeFile = "txt",
                FilePath = Path.Combine(Path.GetTempPath(), "s1-auditor-" + Guid.NewGuid().ToString("N")),
                EncodingType = Encoding.UTF8
            };
            using (var connection = new MySqlConnection(ServicesFixture.ConnectionString))
            {
                connection.Open();
                new MySqlCommand("DELETE FROM TBERPENTRY", connection).ExecuteNonQuery();
            }
            JalvaTec.Services.Util.RegisterProviders.RegisterAllProviders();
            var plugin = LoadPlugin(typeof(JalvaTec.eForms.EntryDocuments.DataBaseIntegration.DatabaseIntegrationImpl), 1903, settings);

            // The message holds both an escaped ampersand and a semicolon, which is the field
            // separator of the expected layout.
            plugin.AuditorNFe("<retorno chNFe=\"NFe" + Key + "\"><status>1</status><mensagem>Pecas &amp; servicos; conferidos</mensagem></retorno>", 1903);

            var data = ERPIntegrationPluginTests.WaitFor(() =>
            {
                using (var connection = new MySqlConnection(ServicesFixture.ConnectionString))
                {
                    connection.Open();
                    // ExecuteScalar gives the first column of the first row, or null on an empty
                    // table; the type pattern turns anything but bytes into null.
                    var value = new MySqlCommand("SELECT DOCUMENTDATA FROM TBERPENTRY", connection).ExecuteScalar();
                    return value is byte[] bytes ? Encoding.UTF8.GetString(bytes) : null;
                }
            });
            Assert.NotNull(data);
            // Expected records: code 1000 carries the prefixed key and the number 123, and code
            // 2000 carries the converted message.
            Assert.Contains("1000;NFe" + Key + ";123", data);
            Assert.Contains("2000;Pecas & servicos, conferidos", data);
        }

        [Fact]
        public void AuditorNFeReturn_WithAnAmpersandInItsMessage_IsWrittenAsTextByTheDefaultIntegration()
        {
            string folder = Path.Combine(Path.GetTempPath(), "s1-default-auditor-" + Guid.NewGuid().ToString("N"));
            // Only the auditor file-name pattern is set, since this test calls AuditorNFe alone.
            var settings = new DefaultIntegrationVO { Id = 7802, FilePath = folder, FileType = "txt", PatternFileNameAuditorNFe = "{chave}_audit" };
            var plugin = LoadPlugin(typeof(JalvaTec.eForms.EntryDocuments.DefaultIntegration.DefaultIntegrationImpl), 7802, settings);

            plugin.AuditorNFe("<retorno chNFe=\"NFe" + Key + "\"><status>1</status><mensagem>Pecas &amp; servicos; conferidos</mensagem></retorno>", 7802);

            string file = ERPIntegrationPluginTests.WaitForFile(folder, Key + "_audit");
            Assert.NotNull(file);
            Assert.Contains("2000;Pecas & servicos, conferidos", File.ReadAllText(file, Encoding.UTF8));
        }
    
        [Fact]
        public void ReceivedNFe_WhenTheERPDatabaseIsOffline_IsSavedUnderEnvioForReplay()
        {
            string folder = Path.Combine(Path.GetTempPath(), "s1-offline-" + Guid.NewGuid().ToString("N"));
            // Loopback port 1 with a two-second connect timeout makes the ERP database unreachable
            // quickly, so Send has to take its offline path.
            var settings = new DatabaseIntegrationVO
            {
                Id = 1902,
                DataBaseProvider = JalvaTec.Core.DAL.DBProviders.MySql,
                ConnectionString = "Server=127.0.0.1;Port=1;Database=eforms;Uid=backend;Pwd=backend;SslMode=Disabled;Connection Timeout=2",
                TableName = "TBERPENTRY",
                TypeFile = "xml",
                FilePath = folder,
                EncodingType = Encoding.UTF8
            };
            JalvaTec.Services.Util.RegisterProviders.RegisterAllProviders();
            var plugin = LoadPlugin(typeof(JalvaTec.eForms.EntryDocuments.DataBaseIntegration.DatabaseIntegrationImpl), 1902, settings);

            plugin.Send(ReceivedNFe, 1902);

            // The plugin is expected to keep the unsent document in an Envio subfolder of
            // FilePath, in a file whose name starts with Envio_.
            string envio = Path.Combine(folder, "Envio");
            string file = ERPIntegrationPluginTests.WaitFor(() => Directory.Exists(envio) ? Directory.GetFiles(envio, "Envio_*").FirstOrDefault() : null);
            Assert.NotNull(file);
            // A leading U+FEFF is trimmed so that only the content is compared with the input,
            // character for character.
            Assert.Equal(ReceivedNFe, File.ReadAllText(file, Encoding.UTF8).TrimStart('\uFEFF'));
        }
    }
}

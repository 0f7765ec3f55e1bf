/*
 * Drives the two ERP plugins much as the engine does. ERPIntegrationFactory loads a plugin from
 * its assembly path, and the test then swaps the plugin's private _integrationService for a stub
 * that holds one settings object. Next, CallReturnSend or CallReturnError is invoked by reflection
 * with a return XML and that settings id. The plugin's output may appear only after the call
 * returns, so every check polls through WaitFor. File checks also wait until the file can be
 * opened; database checks first empty TBERPRETURN and then query until rows appear. The database
 * tests call RegisterAllProviders before loading the plugin.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Util.ErpIntegration;
using MySql.Data.MySqlClient;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// E8: an authorised NFe's return handed by the engine to the ERP plugins it loads by path (069 ERPIntegrationFactory):
    /// 044 writes it as files, 025 inserts it into the ERP table on MariaDB.
    /// </summary>
    [Collection("eForms")]
    public class ERPIntegrationPluginTests
    {
        /// <summary>
        /// A 44-digit access key, used in the NFe Id, in the protocol's chNFe, and in the file
        /// names the tests look for.
        /// </summary>
        private const string Key = "35201212345678000199550010000001231000001234";

        /// <summary>
        /// A minimal authorised nfeProc: cStat 100, a protocol number, and a receipt time carrying
        /// the -03:00 offset, which the file test expects to be stripped.
        /// </summary>
        private static readonly string AuthorisedNFe =
            "<nfeProc xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"4.00\"><NFe><infNFe Id=\"NFe" + Key + "\" versao=\"4.00\"><ide><nNF>123</nNF></ide></infNFe></NFe>" +
            "<protNFe versao=\"4.00\"><infProt><tpAmb>2</tpAmb><verAplic>SP_NFE</verAplic><chNFe>" + Key + "</chNFe><dhRecbto>2020-12-01T10:00:00-03:00</dhRecbto>" +
            "<nProt>135200000000001</nProt><digVal>abc=</digVal><cStat>100</cStat><xMotivo>Autorizado o uso da NF-e</xMotivo></infProt></protNFe></nfeProc>";

        /// <summary>The integration settings the engine's integration service hands the plugin for an id (its database service is not in the build yet).</summary>
        private class IntegrationSettings : IIntegrationService
        {
            /// <summary>
            /// The one settings object this stub hands out.
            /// </summary>
            private readonly AbstractIntegrationVO _vo;
            public IntegrationSettings(AbstractIntegrationVO vo) { _vo = vo; }
            /// <summary>
            /// Answers only for the settings' own id; any other id gets null.
            /// </summary>
            public AbstractIntegrationVO GetIntegration(long id) { return id == _vo.Id ? _vo : null; }
            /// <summary>
            /// These members throw NotSupportedException, so a plugin path that needs them makes
            /// the test fail at once.
            /// </summary>
            public long InsertIntegration(AbstractIntegrationVO integration) { throw new NotSupportedException(); }
            public List<AbstractIntegrationVO> GetIntegrations() { throw new NotSupportedException(); }
            public AbstractIntegrationVO GetIntegrationByTorrelioEntryJobId(long entryAccountId) { throw new NotSupportedException(); }
            public List<AbstractIntegrationVO> GetIntegrations(IntegrationType type) { throw new NotSupportedException(); }
            public void CheckIntegration(AbstractIntegrationVO integration) { throw new NotSupportedException(); }
            public void RemoveIntegration(AbstractIntegrationVO integration) { throw new NotSupportedException(); }
            public void UpdateIntegration(AbstractIntegrationVO integration) { throw new NotSupportedException(); }
        }

        /// <summary>
        /// The factory is given the plugin type's assembly location and the name CallReturnSend,
        /// and the object it returns must be of that exact type. If the private field
        /// _integrationService is missing, GetField returns null and SetValue throws.
        /// </summary>
        private static object LoadPlugin(Type pluginType, AbstractIntegrationVO settings)
        {
            object plugin = ERPIntegrationFactory.GetERPInterface(pluginType.Assembly.Location, "CallReturnSend");
            Assert.IsType(pluginType, plugin);
            pluginType.GetField("_integrationService", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(plugin, new IntegrationSettings(settings));
            return plugin;
        }

        /// <summary>
        /// Calls probe up to 100 times with a 100 ms sleep after each miss, about 10 seconds in
        /// all, and returns the first non-null result. After the last miss it returns null, which
        /// the callers' Assert.NotNull reports as a failure.
        /// </summary>
        internal static T WaitFor<T>(Func<T> probe) where T : class
        {
            for (int i = 0; i < 100; i++)
            {
                T found = probe();
                if (found != null) return found;
                Thread.Sleep(100);
            }
            return null;
        }

        /// <summary>
        /// First searches the parent folder for names that start with the folder's own name and
        /// contain namePart. For folder /tmp/e8-x and part K_envi, the pattern is e8-x*K_envi* in
        /// /tmp. Only then does it search the folder and all its subfolders.
        /// </summary>
        internal static string WaitForFile(string folder, string namePart)
        {
            // The plugin joins folder and file name with a backslash (a Windows path): here that may land beside the folder.
            string parent = Path.GetDirectoryName(folder);
            return WaitFor(() => Closed(Directory.GetFiles(parent, Path.GetFileName(folder) + "*" + namePart + "*").FirstOrDefault()
                                 ?? (Directory.Exists(folder) ? Directory.GetFiles(folder, "*" + namePart + "*", SearchOption.AllDirectories).FirstOrDefault() : null)));
        }

        /// <summary>The file once its writer (a thread of the plugin) has closed it; null while it is still open.</summary>
        private static string Closed(string file)
        {
            try
            {
                // A null name passes straight through as null, so WaitFor keeps polling. Opening
                // the file and disposing it at once checks only that it can be read.
                if (file != null) File.OpenRead(file).Dispose();
                return file;
            }
            catch (IOException) { return null; }
        }

        /// <summary>
        /// With the Text setting and the pattern {chave}_erro, the plugin is expected to write a
        /// .txt file. The first line is key|Type, followed by one line per ValidationErrors:
        /// LineNumber|GroupId|GroupName|TagName|ErrorDescription, e.g. 3|B02|ide|cUF|cUF invalido.
        /// </summary>
        [Fact]
        public void SchemaErrorsReturn_WithTheTextSetting_IsWrittenAsKeyAndPipeSeparatedLines()
        {
            string folder = Path.Combine(Path.GetTempPath(), "e8-errors-" + Guid.NewGuid().ToString("N"));
            var settings = new DefaultIntegrationVO
            {
                Id = 4402,
                FilePath = folder,
                FileType = "xml",
                SchemaErrorIntegrationType = SchemaErrorIntegrationType.Text,
                PatternFileNameError = "{chave}_erro"
            };
            object plugin = LoadPlugin(typeof(JalvaTec.NFe.DefaultIntegration.DefaultIntegrationImpl), settings);
            string errors = "<DocumentErrors><DocumentKey>" + Key + "</DocumentKey><Type>Schema</Type><ValidationErrors><LineNumber>3</LineNumber>" +
                            "<GroupId>B02</GroupId><GroupName>ide</GroupName><TagName>cUF</TagName><ErrorDescription>cUF invalido</ErrorDescription></ValidationErrors>" +
                            "<ValidationErrors><LineNumber>7</LineNumber><GroupId>B08</GroupId><GroupName>ide</GroupName><TagName>nNF</TagName><ErrorDescription>nNF invalido</ErrorDescription></ValidationErrors></DocumentErrors>";

            // Passing the parameter types to GetMethod selects the (string, long) overload by its
            // exact signature.
            plugin.GetType().GetMethod("CallReturnError", new[] { typeof(string), typeof(long) }).Invoke(plugin, new object[] { errors, 4402L });

            string file = WaitForFile(folder, Key + "_erro");
            Assert.NotNull(file);
            Assert.EndsWith(".txt", file);
            // A leading U+FEFF is trimmed before comparing, so the check holds whether or not a
            // byte order mark is left in the read text.
            Assert.Equal(Key + "|Schema" + Environment.NewLine + "3|B02|ide|cUF|cUF invalido" + Environment.NewLine + "7|B08|ide|nNF|nNF invalido", File.ReadAllText(file, Encoding.UTF8).TrimStart('\uFEFF'));
        }

        /// <summary>
        /// HaveDigVal and RemoveTimeZone are set, and the file name comes from PatternFileNameEnv,
        /// so the key followed by _envi is searched for.
        /// </summary>
        [Fact]
        public void E8_AuthorisedNFeReturn_IsWrittenAsAFileByTheDefaultIntegration()
        {
            string folder = Path.Combine(Path.GetTempPath(), "e8-default-" + Guid.NewGuid().ToString("N"));
            var settings = new DefaultIntegrationVO
            {
                Id = 4401,
                FilePath = folder,
                FileType = "xml",
                HaveDigVal = true,
                RemoveTimeZone = true,
                PatternFileNameEnv = "{chave}_envi"
            };
            object plugin = LoadPlugin(typeof(JalvaTec.NFe.DefaultIntegration.DefaultIntegrationImpl), settings);

            plugin.GetType().GetMethod("CallReturnSend", new[] { typeof(string), typeof(long) }).Invoke(plugin, new object[] { AuthorisedNFe, 4401L });

            string file = WaitForFile(folder, Key + "_envi");
            Assert.NotNull(file);
            string written = File.ReadAllText(file, Encoding.UTF8);
            Assert.Contains("<nProt>135200000000001</nProt>", written);
            Assert.Contains("<cStat>100</cStat>", written);
            // With the time zone removed, the receipt keeps its clock time.
            Assert.Contains("<dhRecbto>2020-12-01T10:00:00</dhRecbto>", written);
        }

        /// <summary>
        /// The database plugin is expected to insert one TBERPRETURN row: DOCUMENTDATA as UTF-8
        /// bytes holding the protocol, STATUS 0, and KIND equal to OutputKind.Send.
        /// </summary>
        [Fact]
        public void E8_AuthorisedNFeReturn_IsInsertedIntoTheERPTableByTheDatabaseIntegration()
        {
            var settings = new DatabaseIntegrationVO
            {
                Id = 2501,
                DataBaseProvider = JalvaTec.Core.DAL.DBProviders.MySql,
                ConnectionString = ServicesFixture.ConnectionString,
                TableName = "TBERPRETURN",
                TypeFile = "xml",
                FilePath = Path.Combine(Path.GetTempPath(), "e8-database-" + Guid.NewGuid().ToString("N")),
                EncodingType = Encoding.UTF8
            };
            using (var connection = new MySqlConnection(ServicesFixture.ConnectionString))
            {
                connection.Open();
                // The tests share TBERPRETURN, so it is emptied first; the poll below then sees
                // only this test's rows.
                new MySqlCommand("DELETE FROM TBERPRETURN", connection).ExecuteNonQuery();
            }
            // As the engine's start does: the MySQL DAO builds its parameters on a new provider from the factory registered here.
            JalvaTec.Services.Util.RegisterProviders.RegisterAllProviders();
            object plugin = LoadPlugin(typeof(JalvaTec.NFe.DatabaseIntegration.DatabaseIntegrationImpl), settings);

            plugin.GetType().GetMethod("CallReturnSend", new[] { typeof(string), typeof(long) }).Invoke(plugin, new object[] { AuthorisedNFe, 2501L });

            // The probe returns the first row as a tuple, or null while the table is still empty,
            // which keeps WaitFor polling.
            var row = WaitFor(() =>
            {
                using (var connection = new MySqlConnection(ServicesFixture.ConnectionString))
                {
                    connection.Open();
                    using (var reader = new MySqlCommand("SELECT DOCUMENTDATA, STATUS, KIND FROM TBERPRETURN", connection).ExecuteReader())
                        return reader.Read() ? Tuple.Create(Encoding.UTF8.GetString((byte[])reader[0]), Convert.ToInt32(reader[1]), Convert.ToInt32(reader[2])) : null;
                }
            });
            Assert.NotNull(row);
            Assert.Contains("<nProt>135200000000001</nProt>", row.Item1);
            Assert.Equal(0, row.Item2);
            Assert.Equal((int)JalvaTec.Services.Business.DatabaseIntegration.OutputKind.Send, row.Item3);
        }

        // An audit return queued in the integration's AuditorNFe folder while the ERP database was down is inserted as an
        // audit return once the database answers again (the next return's connection check replays the folders).
        [Fact]
        public void QueuedAuditorNFeReturn_IsInsertedAsAnAuditReturnOnceTheDatabaseAnswers()
        {
            var settings = new DatabaseIntegrationVO
            {
                Id = 2503,
                DataBaseProvider = JalvaTec.Core.DAL.DBProviders.MySql,
                ConnectionString = ServicesFixture.ConnectionString,
                TableName = "TBERPRETURN",
                TypeFile = "xml",
                FilePath = Path.Combine(Path.GetTempPath(), "e8-database-auditor-" + Guid.NewGuid().ToString("N")),
                EncodingType = Encoding.UTF8
            };
            // The path is built with a backslash, the way the plugin joins paths. On Linux this
            // makes a sibling directory whose name contains a literal backslash, and the queued
            // key.xml lands inside it.
            Directory.CreateDirectory(settings.FilePath + "\\AuditorNFe");
            File.WriteAllText(Path.Combine(settings.FilePath + "\\AuditorNFe", Key + ".xml"),
                "<retAuditorNFe><status>1</status><retorno chNFe=\"" + Key + "\"><mensagem>Chave de acesso inexistente</mensagem></retorno></retAuditorNFe>", Encoding.UTF8);
            using (var connection = new MySqlConnection(ServicesFixture.ConnectionString))
            {
                connection.Open();
                new MySqlCommand("DELETE FROM TBERPRETURN", connection).ExecuteNonQuery();
            }
            JalvaTec.Services.Util.RegisterProviders.RegisterAllProviders();
            object plugin = LoadPlugin(typeof(JalvaTec.NFe.DatabaseIntegration.DatabaseIntegrationImpl), settings);

            // Only the send is invoked; the expected audit row must come from the queued file
            // being replayed.
            plugin.GetType().GetMethod("CallReturnSend", new[] { typeof(string), typeof(long) }).Invoke(plugin, new object[] { AuthorisedNFe, 2503L });

            var kinds = WaitFor(() =>
            {
                using (var connection = new MySqlConnection(ServicesFixture.ConnectionString))
                {
                    connection.Open();
                    using (var reader = new MySqlCommand("SELECT KIND FROM TBERPRETURN ORDER BY KIND", connection).ExecuteReader())
                    {
                        var read = new List<int>();
                        while (reader.Read()) read.Add(Convert.ToInt32(reader[0]));
                        // Only a list of exactly two rows counts as found; one row keeps the poll
                        // going. ORDER BY KIND lines the rows up against Send then AuditorNFe in
                        // the assertion.
                        return read.Count == 2 ? read : null;
                    }
                }
            });
            Assert.Equal(new[] { (int)JalvaTec.Services.Business.DatabaseIntegration.OutputKind.Send, (int)JalvaTec.Services.Business.DatabaseIntegration.OutputKind.AuditorNFe }, kinds);
        }

        /// <summary>
        /// With the Text setting, DOCUMENTDATA is expected to hold the same key|Type header and
        /// pipe-separated error lines as the file plugin writes, decoded here as UTF-8.
        /// </summary>
        [Fact]
        public void SchemaErrorsReturn_WithTheTextSetting_IsInsertedAsOneLinePerErrorByTheDatabaseIntegration()
        {
            var settings = new DatabaseIntegrationVO
            {
                Id = 2502,
                DataBaseProvider = JalvaTec.Core.DAL.DBProviders.MySql,
                ConnectionString = ServicesFixture.ConnectionString,
                TableName = "TBERPRETURN",
                TypeFile = "xml",
                FilePath = Path.Combine(Path.GetTempPath(), "e8-database-errors-" + Guid.NewGuid().ToString("N")),
                SchemaErrorIntegrationType = SchemaErrorIntegrationType.Text,
                EncodingType = Encoding.UTF8
            };
            using (var connection = new MySqlConnection(ServicesFixture.ConnectionString))
            {
                connection.Open();
                new MySqlCommand("DELETE FROM TBERPRETURN", connection).ExecuteNonQuery();
            }
            JalvaTec.Services.Util.RegisterProviders.RegisterAllProviders();
            object plugin = LoadPlugin(typeof(JalvaTec.NFe.DatabaseIntegration.DatabaseIntegrationImpl), settings);
            string errors = "<DocumentErrors><DocumentKey>" + Key + "</DocumentKey><Type>Schema</Type>" +
                            "<ValidationErrors><LineNumber>3</LineNumber><GroupId>B02</GroupId><GroupName>ide</GroupName><TagName>cUF</TagName><ErrorDescription>cUF invalido</ErrorDescription></ValidationErrors>" +
                            "<ValidationErrors><LineNumber>4</LineNumber><GroupId>B03</GroupId><GroupName>ide</GroupName><TagName>cNF</TagName><ErrorDescription>cNF invalido</ErrorDescription></ValidationErrors></DocumentErrors>";

            plugin.GetType().GetMethod("CallReturnError", new[] { typeof(string), typeof(long) }).Invoke(plugin, new object[] { errors, 2502L });

            string data = WaitFor(() =>
            {
                using (var connection = new MySqlConnection(ServicesFixture.ConnectionString))
                {
                    connection.Open();
                    using (var reader = new MySqlCommand("SELECT DOCUMENTDATA FROM TBERPRETURN", connection).ExecuteReader())
                        return reader.Read() ? Encoding.UTF8.GetString((byte[])reader[0]) : null;
                }
            });
            // Unlike the file test, no byte order mark is trimmed: the stored bytes must decode to
            // exactly this text.
            Assert.Equal(Key + "|Schema" + Environment.NewLine + "3|B02|ide|cUF|cUF invalido" + Environment.NewLine + "4|B03|ide|cNF|cNF invalido", data);
        }
    }
}

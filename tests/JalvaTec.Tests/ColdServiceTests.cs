using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using JalvaTec.eForms.Cold.Service;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Config;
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
        public ColdServiceTests()
        {
            RegisterProviders.RegisterAllProviders();
            DatabaseContext.Instance = null;
        }

        // C5: started as a service, the Cold processor takes the Document_*.txt files queued in its instance's
        // work folder into a batch folder and archives them by the connection code in the name; a file whose
        // name carries no connection code is set aside in the unprocessed folder, not archived.
        [Fact]
        public void C5_ColdService_TakesTheQueuedFiles_AndSetsAsideOneWithoutAConnectionCode()
        {
            string work = Path.Combine(Path.GetTempPath(), "cold-" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(work);
            using (var key = Registry.LocalMachine.CreateSubKey(@"Software\JalvaTec\eForms\Cold"))
                key.SetValue("FileSaveDirectory", work);
            using (var key = Registry.LocalMachine.CreateSubKey(@"Software\JalvaTec\eForms\Connector"))
                if (key.GetValue("Version") == null) key.SetValue("Version", "1.0.0");
            Execute("DELETE FROM TBCOLDINSTANCE WHERE SERVICENAME = 'JalvaTeceFormsColdProcessorService';" +
                    "INSERT INTO TBCOLDINSTANCE (NAME, WORKPATH, REGISTERED, SERVICENAME, CONTROLID, CONFIGXML) VALUES ('test-cold', @work, 1, " +
                    "'JalvaTeceFormsColdProcessorService', 0, '<ColdInstanceConfigXml><TimeCommitBlock>1</TimeCommitBlock></ColdInstanceConfigXml>')", work);
            var config = (IConfigService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Config);
            var cold = new ConfigColdVO { AlwaysExecute = true };
            cold.FileGeneratorDabaseConnection.Provider = DBProviders.MySql;
            config.UpdateConfig(ParametersType.ParametersCold, cold);
            File.WriteAllText(work + "Document_notacode_1_1_1_aut.txt", "no connection code");

            var service = new ColdServiceMain();
            typeof(ColdServiceMain).GetMethod("OnStart", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, new object[] { new string[0] });
            string setAside = null;
            try
            {
                // until the file is set aside and the emptied batch folder is removed
                for (int i = 0; i < 120 && (setAside == null || Directory.GetDirectories(work, "ColdProcess_*").Length > 0); i++)
                {
                    Thread.Sleep(500);
                    setAside = Directory.GetFiles(work, "Document_notacode_1_1_1_aut.txt", SearchOption.AllDirectories)
                                        .FirstOrDefault(f => f.Contains("unprocessed"));
                }
            }
            finally
            {
                typeof(ColdServiceMain).GetMethod("OnStop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, null);
                Execute("DELETE FROM TBCOLDINSTANCE WHERE NAME = 'test-cold'", null);
            }

            Assert.NotNull(setAside);
            Assert.False(File.Exists(work + "Document_notacode_1_1_1_aut.txt"));
            Assert.Empty(Directory.GetDirectories(work, "ColdProcess_*"));
        }

        private static void Execute(string sql, string work)
        {
            using (var connection = new MySqlConnection(ServicesFixture.ConnectionString))
            {
                connection.Open();
                var command = new MySqlCommand(sql, connection);
                if (work != null) command.Parameters.AddWithValue("@work", work);
                command.ExecuteNonQuery();
            }
        }
    }
}

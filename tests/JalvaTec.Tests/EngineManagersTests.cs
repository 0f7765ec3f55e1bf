/*
 * Integration tests that drive the engine's background services against the MySQL database, either
 * in this process through the services that ConnectorServiceFactory hands out or by starting a
 * host executable under mono-service. Most tests follow the same order. They seed rows with
 * Execute and Scalar, change a parameters row or a registry value, start a Host, poll once a
 * second up to a fixed limit, assert, and restore the changed settings in a finally block. The
 * tests share the Connector registry key, job 911 and the parameters rows. The xUnit collection
 * attribute keeps them from running in parallel with the other tests of that collection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Remoting;
using JalvaTec.eForms.Services.Business.DFeService;
using JalvaTec.eForms.Services.Business.DocNumberFailure;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.Services.Business.TaskRunner;
using JalvaTec.eForms.VO.TaskRunner;
using JalvaTec.eForms.VO.DocNumberFailure;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Way;
using JalvaTec.Services.DAO.Core;
using JalvaTec.eForms.VO.Cold;
using JalvaTec.eForms.VO.ColdInstance;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using Microsoft.Win32;
using MySql.Data.MySqlClient;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// The Connector service's remote-control API (E9), its smaller managers (E10) and the smaller engine
    /// services (S2 DFe, S6 messages) on MariaDB, through the services ConnectorServiceFactory hands out and
    /// the hosts (JalvaTec.eForms.ConnectorService, JalvaTec.eForms.EngineServices) under mono-service.
    /// </summary>
    [Collection("eForms")]
    public class EngineManagersTests
    {
        /// <summary>
        /// Job row that the constructor makes sure exists; the in-process tests and the seeded log
        /// documents attach their rows to it.
        /// </summary>
        private const int JobId = 911;

        /// <summary>
        /// xUnit builds a new instance for each test, so this setup runs before every test.
        /// </summary>
        public EngineManagersTests()
        {
            // The Connector key as the eForms fixture writes it (the hosts read it too; other runs may have changed it).
            using (var key = Registry.LocalMachine.CreateSubKey(@"Software\JalvaTec\eForms\Connector"))
            {
                // The provider is stored as the enum's integer value written as a string.
                key.SetValue("Provider", ((int)DBProviders.MySql).ToString());
                key.SetValue("ConnectionString", ServicesFixture.ConnectionString);
                // Version is written only when absent, so an existing value is kept.
                if (key.GetValue("Version") == null) key.SetValue("Version", "1.0.0");
            }
            // Registered after the key is written, and the cached context is cleared next, so this
            // test starts without the context an earlier test left.
            RegisterProviders.RegisterAllProviders();
            DatabaseContext.Instance = null;
            // INSERT IGNORE leaves an existing row 911 untouched, which lets the constructor run
            // before every test without a duplicate-key failure.
            Execute("INSERT IGNORE INTO TBNDDJOB (ID, JOBNAME, KIND, BLOCKPRINTFSDA, PRINTSTATUS, BLOCKPRINTFSDAALERT) VALUES (" + JobId + ", 'managers-test', 99, 0, 0, 0)");
        }

        // E9: eMonitor's abort over .NET Remoting, as the Connector host exposes RemotingImpl on its instance's
        // port: a pending NFe with a send process gets AbortRequested.
        [Fact]
        public void E9_ConnectorHost_AbortsAPendingNFeOverRemoting()
        {
            // Ticks modulo 900000000 plus one gives 1 to 900000000, padded to nine digits, so each
            // run gets a different document number.
            string number = (DateTime.Now.Ticks % 900000000 + 1).ToString("000000000");
            // 25 fixed digits, the nine-digit number and nine more fixed digits make 43 digits;
            // CheckDigit appends the 44th.
            string key = "3526121234567800019555001" + number + "112345678";
            key += CheckDigit(key);
            // The send process and its log document use the same "NFe"+key, and the log document
            // starts in SendPending.
            var send = new NewProcessVO
            {
                ProcessorType = ProcessorEnum.NFeSend, JobID = JobId, Status = NewProcessStatus.NotProcessed, DocumentKey = "NFe" + key, Document = "<NFe/>",
                LogDoc = new LogDocumentVO { DocumentKey = "NFe" + key, DocumentNumber = number, JobId = JobId, DocumentDate = DateTime.Now, PendingStatus = LogDocumentPendingStatusEnum.SendPending }
            };
            // This call runs in the test process, so the rows exist in the database before the
            // host is started.
            var processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);
            // The first argument is a parent process already marked Processed; the send process
            // goes in the child list as NotProcessed.
            processService.AddProcess(new NewProcessVO { ProcessorType = ProcessorEnum.Registry, JobID = JobId, Status = NewProcessStatus.Processed }, new List<NewProcessVO> { send });

            // A TcpClientChannel registers under the default name "tcp", and registering that name
            // twice throws, so the check lets another test in this process register it first.
            if (ChannelServices.GetChannel("tcp") == null)
                ChannelServices.RegisterChannel(new TcpClientChannel(), false);
            // Activator.GetObject only builds a proxy, and nothing connects until the first call,
            // so the proxy can be made before the host is listening.
            var remoting = (IRemoting)Activator.GetObject(typeof(IRemoting), "tcp://127.0.0.1:4198/RemotingImpl");

            // A null service name starts the exe without -n.
            using (var host = Host.Start("069_JalvaTec/Service", "JalvaTec.eForms.ConnectorService.exe", null))
            {
                bool aborted = false;
                Exception last = null;
                // Up to 120 tries one second apart, ending at the first true.
                for (int i = 0; i < 120 && !aborted; i++)
                {
                    Thread.Sleep(1000);
                    // Calls made before the host listens throw; the last exception is kept and
                    // added to the failure message.
                    try { aborted = remoting.Abort(send.LogDocId); }
                    catch (Exception e) { last = e; }
                }

                // On failure the message carries the host's captured output and the last
                // exception.
                Assert.True(aborted, host.Output + last);
                // Exactly one AbortRequested status row for the document; a second row would fail
                // the count.
                Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = " + send.LogDocId + " AND KIND = " + (int)LogDocumentStatusEnum.AbortRequested)));
                // A document the database doesn't hold is refused.
                Assert.False(remoting.Abort(-1));
            }
        }

        // S6: the messages service (JalvaTec.eForms.EngineServices -n:JalvaTec.eForms.MessagesService) loads a message
        // file of the registry's SaveLogDocMessageFolder into TBLOGDOCMESSAGE and deletes it; a malformed one is deleted.
        [Fact]
        public void S6_MessagesService_LoadsAMessageFileIntoTheDocumentsMessages()
        {
            // A fresh folder per run, so files from an earlier run can't be picked up.
            string folder = Path.Combine(Path.GetTempPath(), "managers-s6-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // NEXTVAL reads the next value of the log document sequence, so the id can be used in
            // the insert and later in the query.
            long logDocId = Convert.ToInt64(Scalar("SELECT NEXTVAL(TBLOGDOCUMENT_SEQ)"));
            // The message file refers to this log document, so the row must exist before the host
            // reads the file.
            Execute("INSERT INTO TBLOGDOCUMENT (LOGDOCID, JOBID, DOCUMENTNUMBER, DOCUMENTDATE, EMISSIONDATE, ALLOWDELETE, HIDDEN, SERIE, DOCUMENTSTATUS, LASTINTERACTION) VALUES (" + logDocId + ", " + JobId + ", 1, NOW(), NOW(), 0, 0, 1, 0, NOW())");
            string message = Path.Combine(folder, "message.txt"), malformed = Path.Combine(folder, "malformed.txt");
            // Six semicolon-separated fields; per the assertion below, the last three land as
            // MSGCODE 100, MSGSTATUSID 1 and KIND 2, and the five-digit fraction .12345 comes back
            // as .123.
            File.WriteAllText(message, logDocId + ";0;14/12/2026 21:30:15.12345;100;1;2");
            // Only three fields, so this file is the malformed one that must still be deleted.
            File.WriteAllText(malformed, logDocId + ";0;100");

            // Holds the last host's output for the failure message, since each host is killed when
            // its using block ends.
            string output = null;
            try
            {
                // Mono's registry is one file per key that each process writes whole: a run beside this one may drop the
                // value before the host reads it, so the host is started again (at most three times) with the value set.
                for (int attempt = 0; attempt < 3 && (File.Exists(message) || File.Exists(malformed)); attempt++)
                {
                    // The value is written again before every start, because another run may have
                    // dropped it.
                    using (var connector = Registry.LocalMachine.CreateSubKey(@"Software\JalvaTec\eForms\Connector"))
                        connector.SetValue("SaveLogDocMessageFolder", folder);
                    using (var host = Host.Start("069_JalvaTec/EngineServices", "JalvaTec.eForms.EngineServices.exe", "JalvaTec.eForms.MessagesService"))
                    {
                        // Each host gets up to 20 seconds to remove both files.
                        for (int i = 0; i < 20 && (File.Exists(message) || File.Exists(malformed)); i++)
                            Thread.Sleep(1000);
                        // Read inside the using block, before Dispose kills the process.
                        output = host.Output;
                    }
                }

                Assert.False(File.Exists(message), output);
                Assert.False(File.Exists(malformed));
                // The message row's columns are joined into one string so that a single comparison
                // checks code, status, kind and the stored date.
                Assert.Equal("100|1|2|2026-12-14 21:30:15.123", Scalar("SELECT CONCAT(MSGCODE, '|', MSGSTATUSID, '|', KIND, '|', MSGDATE) FROM TBLOGDOCMESSAGE WHERE LOGDOCID = " + logDocId));
            }
            finally
            {
                // DeleteValue with false doesn't throw when the value is already gone, so the
                // cleanup also works if the setup failed early.
                using (var connector = Registry.LocalMachine.CreateSubKey(@"Software\JalvaTec\eForms\Connector"))
                    connector.DeleteValue("SaveLogDocMessageFolder", false);
            }
        }

        // E10 (Recopi): the requests the Recopi send manager takes per pass are the oldest not-processed ones of its
        // jobs, at most the pass's quantity.
        [Fact]
        public void E10_RecopiRequestsToProcess_AreTheOldestNotProcessedOfTheJobs()
        {
            // Clears the job's earlier rows so that only this run's four rows can match either
            // query.
            Execute("DELETE FROM TBRECOPI WHERE JOBID = " + JobId);
            // The tag goes in INTERNALID and marks the rows of this run.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            // Statuses 0, 1, 0, 0 give three not-processed rows; with a quantity of 2 only two of
            // them may come back.
            foreach (int status in new[] { 0, 1, 0, 0 })
                Execute("INSERT INTO TBRECOPI (JOBID, INTERNALID, REQUESTXML, STATUS, PROCESSDATE, TPOP, CNPJORIG, ORIGUF, CNPJDEST, DESTUF) VALUES (" +
                        JobId + ", '" + tag + "', '<recopi/>', " + status + ", NOW(), '1', 0, 'SP', 0, 'RS')");
            var processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);

            // With ids 10, 11, 12 and 13, for example, row 11 is skipped for its status 1 and the
            // limit of 2 stops after 12, giving 10 and 12.
            var requests = processService.FindRecopiRequestsToProcess(2, new List<int> { JobId });

            var expected = new List<long>();
            // The expected ids come from the database directly, ordered by ID, so "oldest" is
            // checked here as the lowest ids.
            using (var connection = new MySqlConnection(ServicesFixture.ConnectionString))
            {
                connection.Open();
                using (var reader = new MySqlCommand("SELECT ID FROM TBRECOPI WHERE JOBID = " + JobId + " AND STATUS = 0 ORDER BY ID LIMIT 2", connection).ExecuteReader())
                    while (reader.Read()) expected.Add(reader.GetInt64(0));
            }
            // The comparison is in order, so the service must also return them in ascending id
            // order.
            Assert.Equal(expected, requests.Select(x => x.Id).ToList());
            // An empty job list must give an empty result.
            Assert.Empty(processService.FindRecopiRequestsToProcess(2, new List<int>()));
        }

        // E10 (EPEC): a lot whose later document is held by another process is refused, and its earlier documents
        // are left free for the next try.
        [Fact]
        public void E10_EPECDocuments_ARefusedLotLeavesItsOtherDocumentsFree()
        {
            // Tick-based ids that no other run is likely to hold; free is one above held.
            long held = DateTime.Now.Ticks, free = held + 1;
            // Taking held must succeed first, since the assertions below depend on it being held.
            Assert.True(JalvaTec.eForms.ServicesManager.EPECDocumentManager.CanManipulateDocument(held));

            // The lot fails because held is already taken, even though free comes first in the
            // list.
            Assert.False(JalvaTec.eForms.ServicesManager.EPECDocumentManager.CanManipulateAllDocuments(new List<long> { free, held }));
            // Taking free succeeds afterwards, which shows the refused lot didn't leave it held.
            Assert.True(JalvaTec.eForms.ServicesManager.EPECDocumentManager.CanManipulateDocument(free));

            // The calls go to the type itself, so whatever they hold outlasts the test unless
            // released; both ids are released here.
            JalvaTec.eForms.ServicesManager.EPECDocumentManager.LiberateDocuments(new List<long> { held, free });
        }

        // E10 (DocNumberFailure): the number-failure analysis of a CNPJ/series finds each number missing between the
        // authorised ones (not on the database) and each rejected one after the last analysed statistic.
        [Fact]
        public void E10_DocNumberFailures_AreTheMissingAndTheRejectedNumbersOfTheSeries()
        {
            // "9", seven tick digits and "000191" make a 14-character CNPJ that differs per run.
            string cnpj = "9" + (DateTime.Now.Ticks % 10000000).ToString("0000000") + "000191";
            // STATISTICSID is assigned by hand, one above the current maximum and incremented for
            // each row.
            long id = Convert.ToInt64(Scalar("SELECT COALESCE(MAX(STATISTICSID), 0) FROM TBSTATISTICS")) + 1;
            // Pairs of document number and KIND; per the assertion, rows of KIND 1 count as
            // authorised and the row of KIND 5 as rejected.
            foreach (var doc in new[] { new[] { 1, 1 }, new[] { 2, 1 }, new[] { 5, 1 }, new[] { 6, 5 } })
                Execute("INSERT INTO TBSTATISTICS (STATISTICSID, EMISSIONDATE, MODEL, SERIE, DOCNUM, CUF, KIND, EMISSIONTYPE, STATISTICSDATE, DOCTYPE, PROCESSED, ABORTED, TPAMB, " +
                        "CNPJBASE, CNPJORDEM, CNPJDV, CNPJSTR) VALUES (" + (id++) + ", NOW(), 55, 7, " + doc[0] + ", 35, " + doc[1] + ", 1, NOW(), 0, 1, 0, 1, " +
                        cnpj.Substring(0, 8) + ", " + cnpj.Substring(8, 4) + ", " + cnpj.Substring(12) + ", '" + cnpj + "')");
            var service = (IDocNumberFailureService)ConnectorServiceFactory.Instance.GetService(ServiceConst.DocNumberFailureService);

            // LastStatisticsId 0 lets every inserted row count as after the last analysed
            // statistic.
            var failures = service.GetAllDocNumberFailures(new DocNumberFailureConfigVO { CNPJ = cnpj, Serie = 7, LastStatisticsId = 0 });

            // Between authorised 2 and 5 the numbers 3 and 4 are missing, and 6 is the rejected
            // one; the results are sorted as strings so the service's order doesn't matter.
            Assert.Equal(new[] { "3 DocumentNotOnDatabase", "4 DocumentNotOnDatabase", "6 Rejected" },
                failures.Select(x => x.DocumentNumber + " " + x.Status).OrderBy(x => x).ToArray());
        }

        // E10 (DFe settings): the certificate and UF update of two CNPJs for the NFe kind changes their NFe settings
        // only; the CTe setting of the second CNPJ keeps its certificate and UF.
        [Fact]
        public void E10_DFeSettingsCertificateUpdate_ChangesOnlyTheGivenKindOfTheCnpjs()
        {
            // Six tick digits shared by both CNPJs, each 14 characters with its own two-digit
            // prefix.
            string suffix = (DateTime.Now.Ticks % 1000000).ToString("000000");
            string first = "93" + suffix + "000191", second = "92" + suffix + "000191";
            // A DFe instance of this test that the settings point to; finally deletes it by id.
            Execute("INSERT INTO TBDFEINSTANCE (NAME, REGISTERED, SERVICENAME, CONTROLID) VALUES ('managers-e10', 1, 'managers-e10', 1)");
            // MAX(ID) picks the row just inserted even if an earlier run left one with the same
            // name.
            long instance = Convert.ToInt64(Scalar("SELECT MAX(ID) FROM TBDFEINSTANCE WHERE NAME = 'managers-e10'"));
            var settings = (IDFeConfigService)ConnectorServiceFactory.Instance.GetService(ServiceConst.DFeConfigService);
            var nfe = JalvaTec.eForms.VO.DFeService.DFeDocumentKindEnum.NFe;
            var cte = JalvaTec.eForms.VO.DFeService.DFeDocumentKindEnum.CTe;
            // Three settings, all with UF 43 and the old certificate: NFe for both CNPJs and CTe
            // for the second.
            foreach (var setting in new[] { Tuple.Create(first, nfe), Tuple.Create(second, nfe), Tuple.Create(second, cte) })
                settings.AddDFeConfig(new JalvaTec.eForms.VO.DFeService.DFeConfigVO { Cnpj = setting.Item1, Certificate = "managers-e10 old",
                    DocumentKind = setting.Item2, DFeInstanceId = instance, UF = 43 });

            try
            {
                // The update is for the NFe kind only, with a new certificate name and UF 35.
                settings.UpdateCertificateNameAndUfByCnpj(new List<string> { first, second }, "managers-e10 new", nfe, 35);

                // Builds "certificate UF" for one CNPJ and kind, so each assertion checks both
                // fields at once.
                Func<string, JalvaTec.eForms.VO.DFeService.DFeDocumentKindEnum, string> stored = (cnpj, kind) =>
                {
                    var setting = settings.GetDFeConfig(cnpj, kind);
                    return setting.Certificate + " " + setting.UF;
                };
                Assert.Equal("managers-e10 new 35", stored(first, nfe));
                Assert.Equal("managers-e10 new 35", stored(second, nfe));
                // The CTe setting still has the old certificate and UF 43.
                Assert.Equal("managers-e10 old 43", stored(second, cte));
            }
            finally
            {
                // Settings are deleted before their instance.
                Execute("DELETE FROM TBDFECONFIG WHERE DFEINSTANCEID = " + instance + "; DELETE FROM TBDFEINSTANCE WHERE ID = " + instance);
            }
        }

        // S2: the DFe service (JalvaTec.eForms.EngineServices -n:JalvaTec.eForms.DFeService), set to be used and with its
        // default instance, starts its result cleaning: the results older than the kept NSU days go, the newer stay.
        [Fact]
        public void S2_DFeService_CleansTheResultsOlderThanTheKeptDays()
        {
            // saved is what finally restores, or finally deletes the row when there was none.
            var config = (IConfigService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Config);
            var saved = config.GetConfig<ConfigDFeVO>(ParametersType.ParametersDFe);
            // Read a second time, or built new when none exists, as the object that is edited and
            // saved.
            var dfe = config.GetConfig<ConfigDFeVO>(ParametersType.ParametersDFe) ?? new ConfigDFeVO();
            dfe.DFeDabaseConnection.Provider = DBProviders.MySql;
            dfe.UseDFeServiceToConsultDFe = true;
            // With 30 days kept, the 40-day-old row below is out of range and the 1-day-old row is
            // in range.
            dfe.DFeNSUStoreDays = 30;
            config.UpdateConfig(ParametersType.ParametersDFe, dfe);
            // Inserts the instance for that service name only when none exists, so an instance
            // present before the test is used as is.
            Execute("INSERT INTO TBDFEINSTANCE (NAME, REGISTERED, SERVICENAME, CONTROLID) SELECT 'managers-s2', 1, 'JalvaTeceFormsDFeService1', 1 FROM DUAL " +
                    "WHERE NOT EXISTS (SELECT 1 FROM TBDFEINSTANCE WHERE SERVICENAME = 'JalvaTeceFormsDFeService1')");
            // A tick-based CNPJ keeps the count and result queries to this run's rows.
            long cnpj = 97000000000000 + DateTime.Now.Ticks % 1000000;
            // Each row's NSU equals its age in days, so the remaining NSU shows which row
            // survived.
            foreach (int daysAgo in new[] { 40, 1 })
                Execute("INSERT INTO TBDFERESULT (CNPJ, DOCUMENTKEY1, DOCUMENTKEY2, DOCUMENTKEY3, NSU, DOCTYPE, DATERESULT, DOCUMENT) VALUES (" +
                        cnpj + ", 0, 0, 0, " + daysAgo + ", 0, NOW() - INTERVAL " + daysAgo + " DAY, '<resNFe/>')");

            try
            {
                using (var host = Host.Start("069_JalvaTec/EngineServices", "JalvaTec.eForms.EngineServices.exe", "JalvaTec.eForms.DFeService"))
                {
                    // Polls up to 60 seconds while both rows remain.
                    for (int i = 0; i < 60 && Convert.ToInt64(Scalar("SELECT COUNT(*) FROM TBDFERESULT WHERE CNPJ = " + cnpj)) == 2; i++)
                        Thread.Sleep(1000);

                    // Only NSU 1 is left, so GROUP_CONCAT gives "1"; a remaining 40 would make it
                    // "40,1" or similar.
                    Assert.Equal("1", Convert.ToString(Scalar("SELECT GROUP_CONCAT(NSU) FROM TBDFERESULT WHERE CNPJ = " + cnpj)));
                }
            }
            finally
            {
                // Restores the earlier settings, or removes the row that this test created.
                if (saved != null)
                    config.UpdateConfig(ParametersType.ParametersDFe, saved);
                else
                    Execute("DELETE FROM TBPARAMETERS WHERE TYPE = " + (int)ParametersType.ParametersDFe);
                // Removes the instance only if this test inserted it under its name.
                Execute("DELETE FROM TBDFEINSTANCE WHERE NAME = 'managers-s2'");
            }
        }

        // S7: the Way manager (started by the ERP print service's ProcessManager) files a queued document of a Way
        // connection under its group's master row (found or inserted by the group's hash) and in the child table, and marks it done.
        [Fact]
        public void S7_WayManager_FilesAQueuedDocumentUnderItsGroup()
        {
            // Connection and Way settings with id 9907; INSERT IGNORE keeps an existing row on
            // reruns. The XML names the master and child tables and three fields, CLIENTE, SEQ and
            // PAGINA.
            Execute("INSERT IGNORE INTO TBCONNECTION (ID, NAME) VALUES (9907, 'managers-way'); " +
                    "INSERT IGNORE INTO TBWAYCONNECTION (ID, XMLDATA) VALUES (9907, '<way><mastertablename>TBWAYMGRMASTER</mastertablename><childtablename>TBWAYMGRCHILD</childtablename>" +
                    "<compiled>True</compiled><eMonitorPoolerDays>1</eMonitorPoolerDays><fields>" +
                    "<field><order>1</order><name>CLIENTE</name><columnname>CLIENTE</columnname><displayname>Cliente</displayname><kind>0</kind><datatype>2</datatype></field>" +
                    "<field><order>2</order><name>SEQ</name><columnname>SEQ</columnname><displayname>Contador</displayname><kind>4</kind><datatype>0</datatype></field>" +
                    "<field><order>3</order><name>PAGINA</name><columnname>PAGINA</columnname><displayname>Sequencia</displayname><kind>2</kind><datatype>0</datatype></field>" +
                    "</fields></way>')");
            // The Way connection is read back through the output connection service, which gives
            // the table names used next.
            var wayService = (IWayProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.WayProcess);
            var way = ((IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection)).FindWayConnectionByCode(9907);
            // The master and child tables are created only when missing, so reruns reuse them.
            if (!wayService.FindWayTable(way.MasterTableName))
                wayService.CreateMasterWayTable(way);
            if (!wayService.FindWayTable(way.ChildTableName))
                wayService.CreateChildWayTable(way);
            // A unique client value, so the master row found by the final query is this run's
            // group.
            string client = "ACME" + Guid.NewGuid().ToString("N").Substring(0, 8);
            long logDocId = Convert.ToInt64(Scalar("SELECT NEXTVAL(TBLOGDOCUMENT_SEQ)"));
            // The log document and its queued Way document go in one command; status 0 is what the
            // wait loop treats as not yet filed.
            Execute("INSERT INTO TBLOGDOCUMENT (LOGDOCID, JOBID, DOCUMENTNUMBER, DOCUMENTDATE, EMISSIONDATE, ALLOWDELETE, HIDDEN, SERIE, DOCUMENTSTATUS, LASTINTERACTION) VALUES (" +
                    logDocId + ", " + JobId + ", 1, NOW(), NOW(), 0, 0, 1, 0, NOW()); " +
                    "INSERT INTO TBWAYDOCUMENT (LOGDOCID, WAYID, XMLDATA, STATUS) VALUES (" + logDocId + ", 9907, '<doc><CLIENTE>" + client + "</CLIENTE><SEQ>7</SEQ><PAGINA>3</PAGINA></doc>', 0)");

            // Runs in the test process rather than in a host.
            var manager = new WayProcessManager();
            manager.Start();
            try
            {
                // Polls up to 30 seconds while the document still has status 0.
                for (int i = 0; i < 30 && Convert.ToInt32(Scalar("SELECT STATUS FROM TBWAYDOCUMENT WHERE LOGDOCID = " + logDocId)) == 0; i++)
                    Thread.Sleep(1000);
            }
            finally
            {
                // Stopped in finally so that a failing wait doesn't leave the manager running.
                manager.Stop();
            }

            // Status 1 is the done mark this test expects.
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT STATUS FROM TBWAYDOCUMENT WHERE LOGDOCID = " + logDocId)));
            // The child row joined to the master row of this client must carry SEQ 7 and PAGINA 3
            // from the document XML.
            Assert.Equal("7|3", Convert.ToString(Scalar("SELECT CONCAT(C.SEQ, '|', C.PAGINA) FROM TBWAYMGRCHILD C JOIN TBWAYMGRMASTER M ON M.ID = C.MASTERID WHERE M.CLIENTE = '" + client + "' AND C.LOGDOCID = " + logDocId)));
        }

        // S5: the Cold request distributor (JalvaTec.eForms.EngineServices -n:JalvaTec.eForms.ColdRequestDistributorService),
        // reading the Cold file generator database of the Cold settings, hands a CSV package left to an instance that is not
        // registered to a registered instance of its kind ("Outros") and sets it waiting again.
        [Fact]
        public void S5_ColdRequestDistributor_ReassignsALostCsvPackageToARegisteredInstance()
        {
            // Connection to the Cold file generator database, used both in the settings and
            // directly by this test.
            const string ColdConnectionString = "Server=127.0.0.1;Port=3306;Database=cold;Uid=backend;Pwd=backend;SslMode=Disabled";
            var config = (IConfigService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Config);
            // Here saved falls back to a new object, so finally always writes the settings back.
            var saved = config.GetConfig<ConfigColdVO>(ParametersType.ParametersCold) ?? new ConfigColdVO();
            var cold = config.GetConfig<ConfigColdVO>(ParametersType.ParametersCold) ?? new ConfigColdVO();
            // Points the file generator connection at the Cold database.
            cold.FileGeneratorDabaseConnection.Provider = DBProviders.MySql;
            cold.FileGeneratorDabaseConnection.Database = "cold";
            cold.FileGeneratorDabaseConnection.User = "backend";
            cold.FileGeneratorDabaseConnection.ConnectionString = ColdConnectionString;
            config.UpdateConfig(ParametersType.ParametersCold, cold);
            // Directory for generated files, set in the Cold registry key below.
            string generated = Path.Combine(Path.GetTempPath(), "managers-s5");
            Directory.CreateDirectory(generated);
            using (var key = Registry.LocalMachine.CreateSubKey(@"Software\JalvaTec\eForms\Cold"))
                key.SetValue("ColdFileGeneratorDirectory", generated);
            // A registered instance of kind Outros, the kind the package must be handed to.
            Execute("INSERT INTO TBCOLDFILEGENERATORINSTANCE (NAME, KIND, SERVICENAME, CONTROLID, REGISTERED, SERVERNAME, THREADCOUNT) " +
                    "VALUES ('managers-s5', " + (int)ColdFileGeneratorFileType.Outros + ", 'JalvaTeceFormsColdFileGenerator', 95, 1, '127.0.0.1', 1)");
            long requestInstanceId;
            using (var connection = new MySqlConnection(ColdConnectionString))
            {
                connection.Open();
                // A request in status Processing, already distributed.
                new MySqlCommand("INSERT INTO tbRequest (requestname, requestDate, username, requestStatus, requestDistributed) VALUES ('managers-s5', NOW(), 'test', " + (int)RequestStatus.Processing + ", 1)", connection).ExecuteNonQuery();
                // LAST_INSERT_ID refers to the request just inserted on this same connection, so
                // both inserts must share it. The package file name marks it as CSV, and instance
                // -95 is the unassigned value that the wait loop below watches.
                new MySqlCommand("INSERT INTO tbRequestInstance (requestid, instanceid, filename, requestInstanceStatus) VALUES (LAST_INSERT_ID(), -95, 'ID1_CSV_parte1.ZIP', 1)", connection).ExecuteNonQuery();
                // Read on the same connection straight after the second insert, so it is the
                // request instance's id.
                requestInstanceId = Convert.ToInt64(new MySqlCommand("SELECT LAST_INSERT_ID()", connection).ExecuteScalar());
            }

            try
            {
                using (var host = Host.Start("069_JalvaTec/EngineServices", "JalvaTec.eForms.EngineServices.exe", "JalvaTec.eForms.ColdRequestDistributorService"))
                {
                    // Starts at -95 so the loop runs at least once.
                    object instance = -95L;
                    // Stops when the instance id changes; if the row vanished, ColdScalar gives
                    // null, Convert.ToInt64(null) is 0 and the loop also stops.
                    for (int i = 0; i < 60 && Convert.ToInt64(instance) == -95; i++)
                    {
                        Thread.Sleep(1000);
                        instance = ColdScalar(ColdConnectionString, "SELECT instanceid FROM tbRequestInstance WHERE requestinstanceid = " + requestInstanceId);
                    }

                    // Catches the vanished-row case that the loop let through as 0.
                    Assert.NotNull(instance);
                    Assert.True(Convert.ToInt64(instance) != -95, host.Output);
                    // The new instance must be a registered one of kind Outros in the main
                    // database.
                    Assert.Equal((int)ColdFileGeneratorFileType.Outros, Convert.ToInt32(Scalar("SELECT KIND FROM TBCOLDFILEGENERATORINSTANCE WHERE REGISTERED = 1 AND ID = " + instance)));
                    // Status 0 is the waiting state the package must be set back to.
                    Assert.Equal(0, Convert.ToInt32(ColdScalar(ColdConnectionString, "SELECT requestInstanceStatus FROM tbRequestInstance WHERE requestinstanceid = " + requestInstanceId)));
                }
            }
            finally
            {
                // Restores the Cold settings and removes this test's instance.
                config.UpdateConfig(ParametersType.ParametersCold, saved);
                Execute("DELETE FROM TBCOLDFILEGENERATORINSTANCE WHERE NAME = 'managers-s5'");
            }
        }

        // S1: the entry documents service (JalvaTec.eForms.EngineServices -n:JalvaTec.eForms.EntryDocumentsService), with its
        // instance (JalvaTeceFormsEntryDocumentsService), an executor and an entry NFe job saved by the console's job service
        // (a CNPJ list, a folder input) under the entry NFe kind: an authorised procNFe for a CNPJ of the job passes its schema
        // (the setup's install folder) and becomes an entry document; one whose protocol breaks the schema is an invalid entry
        // with that reason.
        [Fact]
        public void S1_EntryDocumentsService_TakesAGoodNFeOfTheJobFolder_AndFilesABadOneAsInvalid()
        {
            // A fresh folder holding the job's input folder and the folder for invalid entries.
            string dir = Path.Combine(Path.GetTempPath(), "managers-s1-" + Guid.NewGuid().ToString("N"));
            string input = Path.Combine(dir, "in"), invalid = Path.Combine(dir, "invalid");
            Directory.CreateDirectory(input);
            Directory.CreateDirectory(invalid);
            var config = (IConfigService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Config);
            // saved is what finally restores; entry is the object that is edited and saved.
            var saved = config.GetConfig<ConfigEntryDocumentsVO>(ParametersType.ParametersEntryDocuments);
            var entry = config.GetConfig<ConfigEntryDocumentsVO>(ParametersType.ParametersEntryDocuments) ?? new ConfigEntryDocumentsVO();
            entry.PathInvalidEntry = invalid;
            config.UpdateConfig(ParametersType.ParametersEntryDocuments, entry);
            // Reloaded after the settings update so that the in-process settings read the new
            // values.
            GeneralSettings.Instance.Load();
            // A folder input connection; inserting it before the job lets the job refer to it.
            var folder = new JalvaTec.Services.Business.InputConnection.FileInputConnectionVO { name = Path.GetFileName(dir), inputFilePath = input, kind = 0 };
            ((JalvaTec.Services.Business.InputConnection.IInputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection)).InsertInputConnection(folder);
            // "98", six tick digits and "000191" give a 14-character destination CNPJ that the job
            // lists.
            string dest = "98" + (DateTime.Now.Ticks % 1000000).ToString("000000") + "000191";
            // job.id, used from here on, is read after InsertTorrelioEntryJob has run.
            var job = new JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryNFeJobVO { jobName = Path.GetFileName(dir), InputConnection = folder, JobKey = "MGRS1" };
            job.XMLConfig.CnpjList.Add(dest);
            job.XMLConfig.ConfirmationERPDirectory = "";
            ((JalvaTec.Services.Business.TorrelioJob.ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob)).InsertTorrelioEntryJob(job);
            // Three statements: the instance if none exists for that service name, an executor
            // under it if none exists with this name, and the job pointed at that executor.
            Execute("INSERT INTO TBENTRYINSTANCE (NAME, REGISTERED, SERVICENAME, CONTROLID) SELECT 'managers-s1', 1, 'JalvaTeceFormsEntryDocumentsService', 1 FROM DUAL " +
                    "WHERE NOT EXISTS (SELECT 1 FROM TBENTRYINSTANCE WHERE SERVICENAME = 'JalvaTeceFormsEntryDocumentsService'); " +
                    "INSERT INTO TBENTRYEXECUTOR (NAME, PRIORITY, ENTRYINSTANCEID) SELECT 'managers-s1', 2, MIN(ID) FROM TBENTRYINSTANCE WHERE SERVICENAME = 'JalvaTeceFormsEntryDocumentsService' " +
                    "AND NOT EXISTS (SELECT 1 FROM TBENTRYEXECUTOR WHERE NAME = 'managers-s1'); " +
                    "UPDATE TBNDDJOB SET ENTRYEXECUTORID = (SELECT MIN(ID) FROM TBENTRYEXECUTOR WHERE NAME = 'managers-s1') WHERE ID = " + job.id);
            string number = (DateTime.Now.Ticks % 900000000 + 1).ToString("000000000");
            // Builds a procNFe whose access key, nNF and dest CNPJ follow the given number and the
            // job's CNPJ; the protocol fragment goes in before chNFe.
            Func<int, string, string> procNFe = (n, protocol) =>
            {
                // Same layout as in the remoting test: 43 digits plus the check digit.
                string key = "4326129700000000019155001" + n.ToString("000000000") + "112345678";
                key += CheckDigit(key);
                return "<nfeProc xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"4.00\"><NFe><infNFe Id=\"NFe" + key + "\" versao=\"4.00\"><ide><cUF>43</cUF><mod>55</mod><serie>1</serie>" +
                    "<nNF>" + n + "</nNF><dhEmi>2026-12-14T10:00:00-03:00</dhEmi><tpEmis>1</tpEmis><tpAmb>2</tpAmb></ide><emit><CNPJ>97000000000191</CNPJ><xNome>EMITENTE</xNome><IE>1234567890</IE></emit>" +
                    "<dest><CNPJ>" + dest + "</CNPJ><xNome>DESTINATARIO</xNome></dest><total><ICMSTot><vNF>100.00</vNF></ICMSTot></total></infNFe></NFe><protNFe versao=\"4.00\"><infProt><tpAmb>2</tpAmb>" +
                    protocol + "<chNFe>" + key + "</chNFe><dhRecbto>2026-12-14T10:00:05-03:00</dhRecbto><nProt>143260000000001</nProt><cStat>100</cStat><xMotivo>Autorizado o uso da NF-e</xMotivo></infProt></protNFe></nfeProc>";
            };
            // Both files go in the job's input folder.
            string good = Path.Combine(input, "nfe.xml"), bad = Path.Combine(input, "nfe-bad.xml");
            // 9-digit number, at most 900000000, so int.Parse and the +1 below stay within int.
            File.WriteAllText(good, procNFe(int.Parse(number), "<verAplic>RS20261214</verAplic>"));
            // no verAplic in the protocol
            File.WriteAllText(bad, procNFe(int.Parse(number) + 1, ""));

            try
            {
                using (var host = Host.Start("069_JalvaTec/EngineServices", "JalvaTec.eForms.EngineServices.exe", "JalvaTec.eForms.EntryDocumentsService"))
                {
                    // Polls up to 60 seconds until both files are gone from the input folder.
                    for (int i = 0; i < 60 && (File.Exists(good) || File.Exists(bad)); i++)
                        Thread.Sleep(1000);

                    Assert.False(File.Exists(good) || File.Exists(bad), host.Output);
                    // The good note becomes an entry document whose log document has the job and
                    // the note's number.
                    Assert.Equal("EMITENTE " + int.Parse(number), Convert.ToString(Scalar("SELECT CONCAT(E.CORPORATENAME, ' ', L.DOCUMENTNUMBER) FROM TBENTRYDOCUMENT E " +
                        "JOIN TBLOGDOCUMENT L ON L.LOGDOCID = E.LOGDOCID WHERE L.JOBID = " + job.id)));
                    // The bad file is recorded by name with the invalid-schema reject code.
                    Assert.Equal("nfe-bad.xml " + (int)JalvaTec.eForms.Services.Util.RejectMessages.InvalidSchema, Convert.ToString(Scalar("SELECT CONCAT(FILENAME, ' ', MSGCODE) FROM TBINVALIDENTRYDOCUMENT WHERE JOBID = " + job.id)));
                    // Exactly one file lands under the invalid folder, the bad one.
                    Assert.Single(Directory.GetFiles(invalid, "*", SearchOption.AllDirectories));
                }
            }
            finally
            {
                // Restores the settings, or deletes the row this test created.
                if (saved != null)
                    config.UpdateConfig(ParametersType.ParametersEntryDocuments, saved);
                else
                    Execute("DELETE FROM TBPARAMETERS WHERE TYPE = " + (int)ParametersType.ParametersEntryDocuments);
                // The job leaves the executor (its folder goes).
                Execute("UPDATE TBNDDJOB SET ENTRYEXECUTORID = NULL WHERE ID = " + job.id);
            }
        }

        // S1 with a procNFe whose protocol has status 101: the service turns that status into 100, and only that one; the
        // note's total of 101 is kept as the entry document's total.
        [Fact]
        public void S1_EntryDocumentsService_KeepsA101OfTheNFe_WhenItTurnsStatus101Into100()
        {
            // Same setup as the first entry test, with its own folder, job key and job.
            string dir = Path.Combine(Path.GetTempPath(), "managers-s1b-" + Guid.NewGuid().ToString("N"));
            string input = Path.Combine(dir, "in"), invalid = Path.Combine(dir, "invalid");
            Directory.CreateDirectory(input);
            Directory.CreateDirectory(invalid);
            var config = (IConfigService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Config);
            var saved = config.GetConfig<ConfigEntryDocumentsVO>(ParametersType.ParametersEntryDocuments);
            var entry = config.GetConfig<ConfigEntryDocumentsVO>(ParametersType.ParametersEntryDocuments) ?? new ConfigEntryDocumentsVO();
            entry.PathInvalidEntry = invalid;
            config.UpdateConfig(ParametersType.ParametersEntryDocuments, entry);
            GeneralSettings.Instance.Load();
            var folder = new JalvaTec.Services.Business.InputConnection.FileInputConnectionVO { name = Path.GetFileName(dir), inputFilePath = input, kind = 0 };
            ((JalvaTec.Services.Business.InputConnection.IInputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.InputConnection)).InsertInputConnection(folder);
            string dest = "98" + (DateTime.Now.Ticks % 1000000).ToString("000000") + "000191";
            var job = new JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryNFeJobVO { jobName = Path.GetFileName(dir), InputConnection = folder, JobKey = "MGRS1B" };
            job.XMLConfig.CnpjList.Add(dest);
            job.XMLConfig.ConfirmationERPDirectory = "";
            ((JalvaTec.Services.Business.TorrelioJob.ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob)).InsertTorrelioEntryJob(job);
            Execute("INSERT INTO TBENTRYINSTANCE (NAME, REGISTERED, SERVICENAME, CONTROLID) SELECT 'managers-s1', 1, 'JalvaTeceFormsEntryDocumentsService', 1 FROM DUAL " +
                    "WHERE NOT EXISTS (SELECT 1 FROM TBENTRYINSTANCE WHERE SERVICENAME = 'JalvaTeceFormsEntryDocumentsService'); " +
                    "INSERT INTO TBENTRYEXECUTOR (NAME, PRIORITY, ENTRYINSTANCEID) SELECT 'managers-s1', 2, MIN(ID) FROM TBENTRYINSTANCE WHERE SERVICENAME = 'JalvaTeceFormsEntryDocumentsService' " +
                    "AND NOT EXISTS (SELECT 1 FROM TBENTRYEXECUTOR WHERE NAME = 'managers-s1'); " +
                    "UPDATE TBNDDJOB SET ENTRYEXECUTORID = (SELECT MIN(ID) FROM TBENTRYEXECUTOR WHERE NAME = 'managers-s1') WHERE ID = " + job.id);
            // An int this time, since it goes straight into nNF and the key.
            int number = (int)(DateTime.Now.Ticks % 900000000 + 1);
            string key = "4326129700000000019155001" + number.ToString("000000000") + "112345678";
            key += CheckDigit(key);
            string nfe = Path.Combine(input, "nfe-101.xml");
            // vNF and cStat are both 101, so the assertion can tell a changed total from a kept
            // one.
            File.WriteAllText(nfe, "<nfeProc xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"4.00\"><NFe><infNFe Id=\"NFe" + key + "\" versao=\"4.00\"><ide><cUF>43</cUF><mod>55</mod><serie>1</serie>" +
                "<nNF>" + number + "</nNF><dhEmi>2026-12-14T10:00:00-03:00</dhEmi><tpEmis>1</tpEmis><tpAmb>2</tpAmb></ide><emit><CNPJ>97000000000191</CNPJ><xNome>EMITENTE</xNome><IE>1234567890</IE></emit>" +
                "<dest><CNPJ>" + dest + "</CNPJ><xNome>DESTINATARIO</xNome></dest><total><ICMSTot><vNF>101</vNF></ICMSTot></total></infNFe></NFe><protNFe versao=\"4.00\"><infProt><tpAmb>2</tpAmb>" +
                "<verAplic>RS20261214</verAplic><chNFe>" + key + "</chNFe><dhRecbto>2026-12-14T10:00:05-03:00</dhRecbto><nProt>143260000000001</nProt><cStat>101</cStat>" +
                "<xMotivo>Cancelamento de NF-e homologado</xMotivo></infProt></protNFe></nfeProc>");

            try
            {
                using (var host = Host.Start("069_JalvaTec/EngineServices", "JalvaTec.eForms.EngineServices.exe", "JalvaTec.eForms.EntryDocumentsService"))
                {
                    // Polls up to 60 seconds until the file leaves the input folder.
                    for (int i = 0; i < 60 && File.Exists(nfe); i++)
                        Thread.Sleep(1000);

                    Assert.False(File.Exists(nfe), host.Output);
                    // TOTALVALUE must still be 101 after cStat 101 is turned into 100.
                    Assert.Equal(101d, Convert.ToDouble(Scalar("SELECT TOTALVALUE FROM TBLOGDOCUMENT WHERE JOBID = " + job.id)));
                }
            }
            finally
            {
                // Same restore as in the first entry test.
                if (saved != null)
                    config.UpdateConfig(ParametersType.ParametersEntryDocuments, saved);
                else
                    Execute("DELETE FROM TBPARAMETERS WHERE TYPE = " + (int)ParametersType.ParametersEntryDocuments);
                Execute("UPDATE TBNDDJOB SET ENTRYEXECUTORID = NULL WHERE ID = " + job.id);
            }
        }

        // S2: the DFe service (JalvaTec.eForms.EngineServices -n:JalvaTec.eForms.DFeService) with two DFe settings of its
        // instance: the one whose certificate is in the personal store is consulted (its consult thread records its first
        // consultation), the one whose certificate is not there is skipped and logged.
        [Fact]
        public void S2_DFeService_SkipsASettingWithoutItsCertificate_AndConsultsTheOther()
        {
            // Shared tick suffix for both CNPJs.
            string suffix = (DateTime.Now.Ticks % 1000000).ToString("000000");
            // Each certificate name ends in a 14-character CNPJ, which Substring(Length - 14)
            // takes back out below.
            string present = "MANAGERS S2:95" + suffix + "000191", missing = "MANAGERS S2 AUSENTE:94" + suffix + "000191";
            string dir = Path.Combine(Path.GetTempPath(), "managers-s2-" + Guid.NewGuid().ToString("N"));
            // Only the present certificate is installed in the personal store.
            TestCertificate.InstallInMy(dir, present);
            var config = (IConfigService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Config);
            var saved = config.GetConfig<ConfigDFeVO>(ParametersType.ParametersDFe);
            var dfe = config.GetConfig<ConfigDFeVO>(ParametersType.ParametersDFe) ?? new ConfigDFeVO();
            dfe.DFeDabaseConnection.Provider = DBProviders.MySql;
            dfe.UseDFeServiceToConsultDFe = true;
            // The lowest NFe connection id with UF 43 and ambient type 2.
            dfe.NFeOutputConnectionID = Convert.ToInt32(Scalar("SELECT MIN(ID) FROM TBNFECONNECTION WHERE UF = 43 AND AMBIENTTYPE = 2"));
            config.UpdateConfig(ParametersType.ParametersDFe, dfe);
            // Inserts the instance only if none exists for that service name, then takes the
            // lowest id for it.
            Execute("INSERT INTO TBDFEINSTANCE (NAME, REGISTERED, SERVICENAME, CONTROLID) SELECT 'managers-s2', 1, 'JalvaTeceFormsDFeService1', 1 FROM DUAL " +
                    "WHERE NOT EXISTS (SELECT 1 FROM TBDFEINSTANCE WHERE SERVICENAME = 'JalvaTeceFormsDFeService1')");
            long instance = Convert.ToInt64(Scalar("SELECT MIN(ID) FROM TBDFEINSTANCE WHERE SERVICENAME = 'JalvaTeceFormsDFeService1'"));
            var settings = (IDFeConfigService)ConnectorServiceFactory.Instance.GetService(ServiceConst.DFeConfigService);
            // One NFe setting for each certificate, both on the same instance and UF.
            foreach (var certificate in new[] { present, missing })
                settings.AddDFeConfig(new JalvaTec.eForms.VO.DFeService.DFeConfigVO { Cnpj = certificate.Substring(certificate.Length - 14), Certificate = certificate,
                    DocumentKind = JalvaTec.eForms.VO.DFeService.DFeDocumentKindEnum.NFe, DFeInstanceId = instance, UF = 43 });

            try
            {
                using (var host = Host.Start("069_JalvaTec/EngineServices", "JalvaTec.eForms.EngineServices.exe", "JalvaTec.eForms.DFeService"))
                {
                    // LASTCONSULTATION is DBNull until the first consultation is recorded.
                    Func<string, object> lastConsultation = certificate => Scalar("SELECT LASTCONSULTATION FROM TBDFECONFIG WHERE CERTIFICATE = '" + certificate + "'");
                    // Waits up to 60 seconds for both events: the present setting consulted and
                    // the missing one named in the output.
                    for (int i = 0; i < 60 && (lastConsultation(present) is DBNull || !host.Output.Contains(missing)); i++)
                        Thread.Sleep(1000);

                    // The present certificate's setting has been consulted.
                    Assert.False(lastConsultation(present) is DBNull, host.Output);
                    // The missing one never was.
                    Assert.True(lastConsultation(missing) is DBNull);
                    // The log line names the missing certificate.
                    Assert.Contains("CERTIFICADO: " + missing + " não encontrado ou expirado", host.Output);
                }
            }
            finally
            {
                // Restores the settings, then removes both DFe settings and this test's instance.
                if (saved != null)
                    config.UpdateConfig(ParametersType.ParametersDFe, saved);
                else
                    Execute("DELETE FROM TBPARAMETERS WHERE TYPE = " + (int)ParametersType.ParametersDFe);
                Execute("DELETE FROM TBDFECONFIG WHERE CERTIFICATE IN ('" + present + "', '" + missing + "'); DELETE FROM TBDFEINSTANCE WHERE NAME = 'managers-s2'");
            }
        }

        // S4: the task runner service (JalvaTec.eForms.EngineServices -n:JalvaTec.eForms.TaskRunnerService) schedules the
        // job cleaning task at its start time and the task deletes a job removed and not synchronized (name and key REMOVIDO).
        [Fact]
        public void S4_TaskRunnerService_CleansARemovedJobAtTheTaskStartTime()
        {
            // Deleted first so that the insert below works on reruns.
            const int RemovedJobId = 9914;
            Execute("DELETE FROM TBNDDJOB WHERE ID = " + RemovedJobId);
            // Input connection 9941 and link component 9942 for the job; the component takes the
            // lowest NFe connection id as output. The job has name and key REMOVIDO.
            Execute("INSERT IGNORE INTO TBCONNECTION (ID, NAME) VALUES (9941, 'managers-s4 input'); " +
                    "INSERT IGNORE INTO TBINPUTCONNECTION (ID, INPUTFILEPATH, KIND, NUMBEROFLINES) VALUES (9941, '/tmp/managers-s4', 0, 0); " +
                    "INSERT IGNORE INTO TBNDDLINKCOMPONENT (ID, KIND, OUTPUTID) SELECT 9942, 0, MIN(ID) FROM TBNFECONNECTION; " +
                    "INSERT INTO TBNDDJOB (ID, JOBNAME, JOBKEY, KIND, INPUTCONNECTIONID, NDDLINKCOMPONENTID, ENCODETYPEID, LOTSIZE, SEQUENTIALCONTROL, USEONLYFORMSOUTPUT, USESYNCWS, " +
                    "BLOCKPRINTFSDA, PRINTSTATUS, BLOCKPRINTFSDAALERT) VALUES (" + RemovedJobId + ", 'REMOVIDO', 'REMOVIDO', " + (int)TorrelioJobType.Forms + ", 9941, 9942, 1, 1, 0, 0, 0, 0, 0, 0)");
            var taskRunner = (ITaskRunnerService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TaskRunnerService);
            // Kept so that finally can put the task back, or a default one when there was none.
            var saved = taskRunner.GetTaskByType<JobCleaningTaskVO>(TaskRunnerTypeEnum.JobCleaning);
            // The whole minute after the next (the task runs at its start time's hour and minute; a start the host reaches
            // after that minute is scheduled for the next day, so the host is given a minute or more to start).
            DateTime start = DateTime.Now.AddSeconds(120 - DateTime.Now.Second);
            // The task is made active with that start time.
            taskRunner.UpdateConfig(TaskRunnerTypeEnum.JobCleaning, new JobCleaningTaskVO { Active = true, StartTime = start }, true);

            try
            {
                using (var host = Host.Start("069_JalvaTec/EngineServices", "JalvaTec.eForms.EngineServices.exe", "JalvaTec.eForms.TaskRunnerService"))
                {
                    // Polls up to 180 seconds, enough for the start minute to come round, while
                    // the job row remains.
                    for (int i = 0; i < 180 && Convert.ToInt64(Scalar("SELECT COUNT(*) FROM TBNDDJOB WHERE ID = " + RemovedJobId)) == 1; i++)
                        Thread.Sleep(1000);

                    Assert.True(Convert.ToInt64(Scalar("SELECT COUNT(*) FROM TBNDDJOB WHERE ID = " + RemovedJobId)) == 0, host.Output);
                    // Its input connection goes with it.
                    Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM TBINPUTCONNECTION WHERE ID = 9941")));
                }
            }
            finally
            {
                // Puts back the saved task, or a new default task if none was saved.
                taskRunner.UpdateConfig(TaskRunnerTypeEnum.JobCleaning, saved ?? new JobCleaningTaskVO(), true);
            }
        }

        // S4 (stop): the task runner service, once it has scheduled its tasks, ends when it is stopped (mono-service's
        // TERM runs its OnStop), so the service can be stopped and started again.
        [Fact]
        public void S4_TaskRunnerService_Stopped_Ends()
        {
            // Started without any seeded data; only its scheduling log line is waited for.
            using (var host = Host.Start("069_JalvaTec/EngineServices", "JalvaTec.eForms.EngineServices.exe", "JalvaTec.eForms.TaskRunnerService"))
            {
                // Polls up to 120 seconds for the line that the host writes when scheduling is
                // done.
                for (int i = 0; i < 120 && !host.Output.Contains("Fluxo de agendamento finalizado"); i++)
                    Thread.Sleep(1000);
                Assert.Contains("Fluxo de agendamento finalizado", host.Output);

                // TERM, then up to 30 seconds for the process to end; Dispose kills it anyway
                // afterwards.
                Assert.True(host.Stop(30000), host.Output);
            }
        }

        /// <summary>
        /// Like Scalar but for any connection string, here the Cold database; a fresh connection
        /// per call. ExecuteScalar gives null when there is no row and DBNull for a NULL value.
        /// </summary>
        private static object ColdScalar(string connectionString, string sql)
        {
            using (var connection = new MySqlConnection(connectionString))
            {
                connection.Open();
                return new MySqlCommand(sql, connection).ExecuteScalar();
            }
        }

        /// <summary>A host exe of the repository under mono-service, with its own lock file; killed on dispose.</summary>
        internal sealed class Host : IDisposable
        {
            /// <summary>
            /// The mono process running mono-service, which hosts the service.
            /// </summary>
            private readonly Process _process;
            /// <summary>
            /// Standard output and error, both appended from the process's event threads, so every
            /// access locks it.
            /// </summary>
            private readonly System.Text.StringBuilder _output = new System.Text.StringBuilder();

            private Host(Process process) { _process = process; }

            /// <summary>
            /// Returns a snapshot under the lock, so callers can poll it while lines are still
            /// arriving.
            /// </summary>
            public string Output { get { lock (_output) return _output.ToString(); } }

            public static Host Start(string project, string exe, string serviceName)
            {
                // From the test assembly's folder, five levels up to the repository root, then the
                // project's bin/Debug/net48 folder, which also becomes the working directory.
                string dir = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(EngineManagersTests).Assembly.Location), "../../../../..", project, "bin/Debug/net48"));
                // Each start gets its own lock file, so two hosts of the same exe don't collide on
                // mono-service's lock.
                string args = "/usr/lib/mono/4.5/mono-service.exe -l:" + Path.Combine(Path.GetTempPath(), "managers-" + Guid.NewGuid().ToString("N") + ".lock") +
                              " -d:" + dir + (serviceName == null ? "" : " -n:" + serviceName) + " " + exe;
                // Redirecting both streams is required for the asynchronous reads below.
                var start = new ProcessStartInfo("mono", args) { UseShellExecute = false, WorkingDirectory = dir, RedirectStandardOutput = true, RedirectStandardError = true };
                // Set only in the child's environment.
                start.EnvironmentVariables["MONO_IOMAP"] = "all";
                var host = new Host(Process.Start(start));
                // Handlers are attached before BeginOutputReadLine so that no early line is lost;
                // the null data at stream end adds only an empty line.
                host._process.OutputDataReceived += (s, e) => { lock (host._output) host._output.AppendLine(e.Data); };
                host._process.ErrorDataReceived += (s, e) => { lock (host._output) host._output.AppendLine(e.Data); };
                host._process.BeginOutputReadLine();
                host._process.BeginErrorReadLine();
                return host;
            }

            /// <summary>Stops the service as the system does (TERM); true when the host has ended within the time.</summary>
            public bool Stop(int milliseconds)
            {
                // Waits for the kill command itself, then for the host within the given time.
                Process.Start("kill", "-TERM " + _process.Id).WaitForExit();
                return _process.WaitForExit(milliseconds);
            }

            /// <summary>
            /// Kill throws InvalidOperationException when the process has already ended, for
            /// example after Stop; that case is ignored.
            /// </summary>
            public void Dispose()
            {
                // Waits up to ten seconds so that the process is gone before the next test starts
                // a host.
                try { _process.Kill(); _process.WaitForExit(10000); } catch (InvalidOperationException) { }
            }
        }

        /// <summary>
        /// Modulo-11 check digit: weights 2 to 9 from the rightmost digit, restarting at 2. For
        /// "12", 2*2 + 1*3 = 7, 7 % 11 = 7, and 11 - 7 gives "4". A remainder of 0 or 1 gives "0";
        /// "6" gives 12 % 11 = 1, so "0".
        /// </summary>
        internal static string CheckDigit(string key)
        {
            int sum = 0, weight = 2;
            for (int i = key.Length - 1; i >= 0; i--)
            {
                // Assumes digits only; each character minus '0' is its digit value.
                sum += (key[i] - '0') * weight;
                weight = weight == 9 ? 2 : weight + 1;
            }
            int rest = sum % 11;
            return (rest < 2 ? 0 : 11 - rest).ToString();
        }

        /// <summary>
        /// A fresh connection on the fixture's connection string per call, returning the first
        /// column of the first row.
        /// </summary>
        private static object Scalar(string sql)
        {
            using (var connection = new MySqlConnection(ServicesFixture.ConnectionString))
            {
                connection.Open();
                return new MySqlCommand(sql, connection).ExecuteScalar();
            }
        }

        /// <summary>
        /// A fresh connection per call; several tests pass statements joined by semicolons as one
        /// command.
        /// </summary>
        private static void Execute(string sql)
        {
            using (var connection = new MySqlConnection(ServicesFixture.ConnectionString))
            {
                connection.Open();
                new MySqlCommand(sql, connection).ExecuteNonQuery();
            }
        }
    }
}

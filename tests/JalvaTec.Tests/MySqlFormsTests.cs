/*
 * Exercises the MariaDB SQL of the engine's data services through the same service objects the
 * jobs get from ConnectorServiceFactory. The constructor points the connector's registry key at
 * the MySql provider and the fixture's connection string. It then registers the providers again,
 * clears DatabaseContext.Instance and makes sure the test job row exists. Each test seeds its rows
 * with raw SQL through the private helpers, using random document numbers, and calls one service
 * method. It checks the returned value or the table contents through Scalar. A few tests use the
 * separate cold database or start the engine services host as a mono-service process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Linq;
using JalvaTec.eForms.Services.Business.EntryDocuments;
using JalvaTec.eForms.Services.Business.IndexTool;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.MDFeControl;
using JalvaTec.eForms.VO.Cold;
using JalvaTec.eForms.VO.MDFeControl;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business;
using JalvaTec.eForms.Services.Business.ColdInstance;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.eForms.Core;
using Microsoft.Win32;
using MySql.Data.MySqlClient;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// The MariaDB forms of 069's MySQL DAOs (ConnectorMySqlProvider), each through the service a job calls it by:
    /// where the shared SQL is T-SQL (TOP, IF, GETDATE, #temp tables) or the base throws, the job takes this path.
    /// </summary>
    [Collection("eForms")]
    public class MySqlFormsTests
    {
        /// <summary>
        /// Fixed ids for the jobs, the executor thread and the entry jobs. They are inserted with
        /// INSERT IGNORE and never deleted, so later runs reuse the rows. Separate ids keep the
        /// entry, executor and reprocess cases apart.
        /// </summary>
        private const int JobId = 913, EntryJobId = 914, ExecutorJobId = 915, ExecutorId = 9131, ReprocessEntryJobId = 916, OtherEntryJobId = 917;
        /// <summary>
        /// Shared across tests. Next(1, 999999999) yields 1 to 999999998, so documents of separate
        /// runs rarely share a number or an access key, which several tests select by.
        /// </summary>
        private static readonly Random Numbers = new Random();

        /// <summary>
        /// xUnit runs this before every test method, so each test starts with the MySql provider in
        /// the registry and a cleared database context.
        /// </summary>
        public MySqlFormsTests()
        {
            using (var key = Registry.LocalMachine.CreateSubKey(@"Software\JalvaTec\eForms\Connector"))
            {
                key.SetValue("Provider", ((int)DBProviders.MySql).ToString());
                key.SetValue("ConnectionString", ServicesFixture.ConnectionString);
            }
            // Registers the providers again and drops any context built earlier, so no older
            // context is used.
            RegisterProviders.RegisterAllProviders();
            DatabaseContext.Instance = null;
            // INSERT IGNORE leaves an existing job row with this id as it is, so repeated runs do
            // not fail on the key.
            Execute("INSERT IGNORE INTO TBNDDJOB (ID, JOBNAME, KIND, BLOCKPRINTFSDA, PRINTSTATUS, BLOCKPRINTFSDAALERT) VALUES (" + JobId + ", 'mysql-forms-test', 1, 0, 0, 0)");
        }

        /// <summary>
        /// Fetches the service from the factory on every access instead of caching it.
        /// </summary>
        private static ILogDocumentService LogDocuments =>
            (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);

        // E2/E9: the print block the ERP set is lifted (NFe send, remote reprint): the document's PrintBlockedByERP
        // statuses go, its other statuses stay.
        [Fact]
        public void E2_RemoveAllLogStatusByLogDocId_RemovesOnlyThatKind()
        {
            // A random number keeps this document apart from those of earlier runs.
            long doc = NewDocument(Numbers.Next(1, 999999999));
            AddStatus(doc, LogDocumentStatusEnum.PrintBlockedByERP, "NOW() - INTERVAL 1 HOUR");
            AddStatus(doc, LogDocumentStatusEnum.Authorized, "NOW() - INTERVAL 1 HOUR");

            LogDocuments.RemoveAllLogStatusByLogDocId(doc, LogDocumentStatusEnum.PrintBlockedByERP);

            // After the removal only the Authorized row is left. The expected "0" is that row's
            // KIND, and a PrintBlockedByERP KIND still present would appear in the list.
            Assert.Equal("0", Convert.ToString(Scalar("SELECT GROUP_CONCAT(KIND) FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = " + doc)));
        }

        // E1: the filter processor takes the extra document of the last document with the same number: the first
        // process data row whose EXTRADOC is longer than one character.
        [Fact]
        public void E1_FindExtraDoc_IsTheFirstExtraDocLongerThanOneCharacter()
        {
            int number = Numbers.Next(1, 999999999);
            long doc = NewDocument(number);
            // "x" is one character long, so it is skipped. The first longer EXTRADOC,
            // "<extra>1</extra>", is expected, not the later "<extra>2</extra>".
            AddProcess(doc, "x");
            AddProcess(doc, "<extra>1</extra>");
            AddProcess(doc, "<extra>2</extra>");

            // The arguments repeat what NewDocument stores: base 12345678, order 1, check digits
            // 95, model "55" and series "1". The second call asks for series "2", which has no
            // document and gives null.
            string extra = LogDocuments.FindExtraDocByDocumentNumberCutAndJobID(new DocNumberFields(12345678, 1, 95, "55", "1", number.ToString()), JobId);

            Assert.Equal("<extra>1</extra>", extra);
            Assert.Null(LogDocuments.FindExtraDocByDocumentNumberCutAndJobID(new DocNumberFields(12345678, 1, 95, "55", "2", number.ToString()), JobId));
        }

        // M2: the processed-documents count of a pasted key list counts the documents of the listed keys only.
        [Fact]
        public void M2_CountWithKeyList_CountsTheListedDocuments()
        {
            int number = Numbers.Next(1, 999999999);
            long doc = NewDocument(number);
            NewDocument(number + 1);
            var filter = Filter();
            // Lines are separated by CRLF. number + 2 has no document and number + 1 exists but is
            // not listed, so only the first document counts: 1.
            filter.KeyList = Key(number) + "\r\n" + Key(number + 2);

            Assert.Equal(1, LogDocuments.CountAllLogDocumentManager(filter));
        }

        // M5: the process manager's action on all the filter finds takes the documents whose current status is the
        // filter's: an authorised document, not one cancelled since.
        [Fact]
        public void M5_FindOnlyLogDocIds_TakesTheDocumentsOfTheCurrentStatus()
        {
            // The cancelled document gets its Cancelled status after its Authorized one, so only
            // the other document still has Authorized as its current status.
            long authorized = NewDocument(Numbers.Next(1, 999999999)), cancelled = NewDocument(Numbers.Next(1, 999999999));
            AddStatus(authorized, LogDocumentStatusEnum.Authorized, "NOW()");
            AddStatus(cancelled, LogDocumentStatusEnum.Authorized, "NOW()");
            AddStatus(cancelled, LogDocumentStatusEnum.Cancelled, "NOW()");
            var filter = Filter();
            filter.Status = (int)LogDocumentStatusEnum.Authorized;
            filter.OnlyCurrentStatus = true;

            long[] ids = LogDocuments.FindOnlyLogDocIds(filter);

            Assert.Contains(authorized, ids);
            Assert.DoesNotContain(cancelled, ids);
        }

        // E5: an event lot sent in contingency notes its status and message once: a repeat of the last one is not stored.
        [Fact]
        public void E5_StatusAndMessageIfNotEqualsLast_AreStoredOnce()
        {
            long doc = NewDocument(Numbers.Next(1, 999999999));
            long process = AddProcess(doc, null);
            // Seeds a status of KIND 0 and a message with MSGCODE 1. The first call below then
            // differs from the last row and is stored.
            Execute("INSERT INTO TBLOGDOCUMENTSTATUS (LOGDOCID, PROCESSID, KIND, DATESTATUS) VALUES (" + doc + ", " + process + ", 0, NOW())");
            Execute("INSERT INTO TBLOGDOCMESSAGE (LOGDOCID, PROCESSID, MSGDATE, MSGCODE, MSGSTATUSID, KIND) VALUES (" + doc + ", " + process + ", NOW(), 1, 0, 0)");

            // The second pass repeats the status and message just stored, so it must add nothing.
            for (int i = 0; i < 2; i++)
            {
                LogDocuments.InsertLogStatusIfNotEqualsLast(doc, process, LogDocumentStatusEnum.ContingencyInProcess);
                LogDocuments.InsertLogMessageIfNotEqualsLast(doc, process, Messages.XMLTransmittedForCentralAmbient, StatusMessages.Informativo);
            }

            // The result is the seeded 0 followed by a single ContingencyInProcess, in insertion
            // order; a stored repeat would give three values.
            Assert.Equal("0," + (int)LogDocumentStatusEnum.ContingencyInProcess,
                Convert.ToString(Scalar("SELECT GROUP_CONCAT(KIND ORDER BY LOGDOCSTATUSID) FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = " + doc)));
            // MSGCODE holds the message's GetHashCode value, so the expected list is the seeded 1
            // followed by that value once.
            Assert.Equal("1," + Messages.XMLTransmittedForCentralAmbient.GetHashCode(),
                Convert.ToString(Scalar("SELECT GROUP_CONCAT(MSGCODE ORDER BY MSGID) FROM TBLOGDOCMESSAGE WHERE LOGDOCID = " + doc)));
        }

        // E5: the first status and message of an event lot sent in contingency are stored when the process has none yet.
        [Fact]
        public void E5_FirstStatusAndMessageIfNotEqualsLast_AreStored()
        {
            // No earlier status or message exists for this process, so both are stored; this
            // covers the case with no last row.
            long doc = NewDocument(Numbers.Next(1, 999999999));
            long process = AddProcess(doc, null);

            LogDocuments.InsertLogStatusIfNotEqualsLast(doc, process, LogDocumentStatusEnum.ContingencyInProcess);
            LogDocuments.InsertLogMessageIfNotEqualsLast(doc, process, Messages.XMLTransmittedForCentralAmbient, StatusMessages.Informativo);

            Assert.Equal((int)LogDocumentStatusEnum.ContingencyInProcess, Convert.ToInt32(Scalar("SELECT KIND FROM TBLOGDOCUMENTSTATUS WHERE LOGDOCID = " + doc)));
            Assert.Equal(Messages.XMLTransmittedForCentralAmbient.GetHashCode(), Convert.ToInt32(Scalar("SELECT MSGCODE FROM TBLOGDOCMESSAGE WHERE LOGDOCID = " + doc)));
        }

        // E8: ERP integration rule 16 sends the return of the document's last authorised manifestation event.
        [Fact]
        public void E8_GetLastRetEvent_IsTheNewestAuthorisedManifestation()
        {
            long doc = NewDocument(Numbers.Next(1, 999999999));
            AddStatus(doc, LogDocumentStatusEnum.Authorized, "NOW()");
            // Events with types 2, 4, 3 and 1 are inserted in that order. The expected return is
            // that of type 4 with cstat 135. It was inserted after the type-2 event with the same
            // cstat. The type-3 event has another cstat, and the type-1 event comes last.
            AddEvent(doc, 2, 135, "<ret>confirm</ret>");
            AddEvent(doc, 4, 135, "<ret>unknown</ret>");
            AddEvent(doc, 3, 573, "<ret>refused</ret>");
            AddEvent(doc, 1, 135, "<ret>cce</ret>");
            var events = (IEventService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EventsService);

            Assert.Equal("<ret>unknown</ret>", events.GetLastRetEvent(doc));
        }

        // M11: the monitor numbers the next manifestation from the document's newest accepted event of that type.
        [Fact]
        public void M11_NseqOfTheLastAcceptedManifestation_IsTheNewestEventsSequence()
        {
            long doc = NewDocument(Numbers.Next(1, 999999999));
            AddEvent(doc, (int)JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeOperationConfirm, 135, "<ret>first</ret>");
            AddEvent(doc, (int)JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeOperationConfirm, 135, "<ret>second</ret>");
            // AddEvent always stores NSEQ 1. The newer event, the one with the highest EVENTID, is
            // given NSEQ 2, and that is the value expected.
            Execute("UPDATE TBEVENT SET NSEQ = 2 WHERE EVENTID = " + Convert.ToInt64(Scalar("SELECT MAX(EVENTID) FROM TBEVENT WHERE LOGDOCID = " + doc)));
            var events = (IEventService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EventsService);

            Assert.Equal(2, events.GetNseqLastEspecificEvent(doc, JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeOperationConfirm));
        }

        // S4: the input cleaner counts the rows of a database input table older than the kept days.
        [Fact]
        public void S4_InputCleaner_CountsTheRowsOlderThanTheKeptDays()
        {
            // Creates the table if needed, empties it, then adds rows 40, 31 and 29 days old plus
            // one from now. With 30 kept days, only the 40- and 31-day rows are older, so the
            // expected count is 2.
            Execute("CREATE TABLE IF NOT EXISTS TBMYSQLFORMSINPUT (ID INT AUTO_INCREMENT PRIMARY KEY, DOCUMENTDATA LONGBLOB, STATUS INT, INSERTDATE DATETIME); DELETE FROM TBMYSQLFORMSINPUT;" +
                    "INSERT INTO TBMYSQLFORMSINPUT (STATUS, INSERTDATE) VALUES (1, NOW() - INTERVAL 40 DAY), (1, NOW() - INTERVAL 31 DAY), (1, NOW() - INTERVAL 29 DAY), (0, NOW())");
            var service = new DataBaseInputServiceImpl
            {
                ConnectionData = new DataBaseInputConnectionVO { DataBaseProvider = DBProviders.MySql, ConnectionString = ServicesFixture.ConnectionString, TableName = "TBMYSQLFORMSINPUT" }
            };

            Assert.Equal(2, service.GetTotalToExclude(30));
        }

        // M7: the entry documents grid with "only current status" lists the received document whose current status is
        // the filter's (authorised), not one cancelled since; a pasted key list counts the listed documents only.
        [Fact]
        public void M7_EntryDocumentsGrid_CurrentStatusAndKeyList()
        {
            // Adds an entry job of kind 10 and a monitor permission for user 1, the user
            // EntryFilter sends, so the grid may show this job's documents.
            Execute("INSERT IGNORE INTO TBNDDJOB (ID, JOBNAME, KIND, BLOCKPRINTFSDA, PRINTSTATUS, BLOCKPRINTFSDAALERT) VALUES (" + EntryJobId + ", 'mysql-forms-entry', 10, 0, 0, 0);" +
                    "INSERT IGNORE INTO TBMONITORPERMISSION (USERID, NDDJOBID, DENIED) VALUES (1, " + EntryJobId + ", 0)");
            int number = Numbers.Next(1, 999999999);
            // Consecutive numbers. The key list below names number and number + 2, so only the
            // first of these two documents is listed.
            long authorized = NewDocument(number, EntryJobId), cancelled = NewDocument(number + 1, EntryJobId);
            AddStatus(authorized, LogDocumentStatusEnum.EntryAuthorized, "NOW()");
            AddStatus(cancelled, LogDocumentStatusEnum.EntryAuthorized, "NOW()");
            AddStatus(cancelled, LogDocumentStatusEnum.EntryCancelled, "NOW()");
            var entries = (IEntryDocumentsService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EntryDocument);

            var filter = EntryFilter();
            filter.Status = (int)LogDocumentStatusEnum.EntryAuthorized;
            filter.OnlyCurrentStatus = true;
            var listed = entries.FindAllEntryDocumentManager(filter).Select(x => x.DocumentId).ToList();
            var keyList = EntryFilter();
            keyList.KeyList = Key(number) + "\r\n" + Key(number + 2);

            Assert.Contains(authorized, listed);
            Assert.DoesNotContain(cancelled, listed);
            // Of the two listed keys only Key(number) has a document, so the count is 1.
            Assert.Equal(1, entries.CountAllEntryDocumentManager(keyList));
        }

        // S6: the messages service drops a message file of a document the database doesn't hold (MariaDB's foreign key
        // refusal, as Oracle's ORA-02291) and loads the other files of its batch.
        [Fact]
        public void S6_MessagesService_DropsTheMessageOfAMissingDocument()
        {
            // A temporary folder is used as the service's message folder, so only this test's
            // files are in it.
            string folder = Path.Combine(Path.GetTempPath(), "mysqlforms-s6-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            long doc = NewDocument(Numbers.Next(1, 999999999));
            string orphan = Path.Combine(folder, "a-orphan.txt"), message = Path.Combine(folder, "b-message.txt");
            // Semicolon-separated fields, the first a LOGDOCID. 999999999999 has no document,
            // while the second file names the real one with code 101. The a-/b- prefixes put the
            // orphan first by name.
            File.WriteAllText(orphan, "999999999999;0;14/12/2026 21:30:15.12345;100;1;2");
            File.WriteAllText(message, doc + ";0;14/12/2026 21:30:15.12345;101;1;2");
            string output = string.Empty;
            try
            {
                // Up to three host runs, each ending early once both files are gone. The registry
                // value is written again before every start, and the finally block removes it.
                for (int attempt = 0; attempt < 3 && (File.Exists(orphan) || File.Exists(message)); attempt++)
                {
                    using (var connector = Registry.LocalMachine.CreateSubKey(@"Software\JalvaTec\eForms\Connector"))
                        connector.SetValue("SaveLogDocMessageFolder", folder);
                    // The host's build output, reached from the test assembly's folder through a
                    // path relative to it.
                    string dir = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(MySqlFormsTests).Assembly.Location), "../../../../../069_JalvaTec/EngineServices/bin/Debug/net48"));
                    // mono runs mono-service.exe directly. -n names the service inside the host
                    // executable, -d sets its directory, and -l puts its lock file in the
                    // temporary folder.
                    var start = new ProcessStartInfo("mono", "/usr/lib/mono/4.5/mono-service.exe -l:" + Path.Combine(folder, "host.lock") + " -d:" + dir +
                        " -n:JalvaTec.eForms.MessagesService JalvaTec.eForms.EngineServices.exe") { UseShellExecute = false, WorkingDirectory = dir, RedirectStandardOutput = true, RedirectStandardError = true };
                    // MONO_IOMAP=all makes Mono match file paths without regard to case or
                    // separators.
                    start.EnvironmentVariables["MONO_IOMAP"] = "all";
                    var log = new System.Text.StringBuilder();
                    using (var host = Process.Start(start))
                    {
                        // Output and error lines arrive on other threads, so appends to the shared
                        // builder are locked.
                        host.OutputDataReceived += (s, e) => { lock (log) log.AppendLine(e.Data); };
                        host.ErrorDataReceived += (s, e) => { lock (log) log.AppendLine(e.Data); };
                        host.BeginOutputReadLine();
                        host.BeginErrorReadLine();
                        // Waits up to 20 s for the host to take both files.
                        for (int i = 0; i < 20 && (File.Exists(orphan) || File.Exists(message)); i++)
                            Thread.Sleep(1000);
                        // Kill throws InvalidOperationException when the process has already
                        // exited; that case is ignored.
                        try { host.Kill(); host.WaitForExit(10000); } catch (InvalidOperationException) { }
                    }
                    // Output from every attempt is kept and becomes the message of the failing
                    // assertions below.
                    lock (log) output += log.ToString();
                }

                Assert.False(File.Exists(orphan), output);
                Assert.False(File.Exists(message), output);
                // Only code 101 may be stored under this document. The orphan's line must be
                // dropped, not kept in the folder or written elsewhere under this document.
                Assert.Equal("101", Convert.ToString(Scalar("SELECT GROUP_CONCAT(MSGCODE) FROM TBLOGDOCMESSAGE WHERE LOGDOCID = " + doc)));
            }
            finally
            {
                using (var connector = Registry.LocalMachine.CreateSubKey(@"Software\JalvaTec\eForms\Connector"))
                    connector.DeleteValue("SaveLogDocMessageFolder", false);
            }
        }

        // E2: after a database error the engine's jobs wait until the fail manager's probe of TBPROCESS and
        // TBLOGDOCMESSAGE (LIMIT on MariaDB where the shared probe uses TOP) finds the database back.
        [Fact]
        public void E2_DataBaseFailManager_FindsMariaDBBack()
        {
            // Reporting a command failure marks the database offline, so DataBaseIsOnline must
            // turn false at once.
            DataBaseFailManager.Instance.AddNewException("mysql-forms-test", new ExecuteCommandException("test", new Exception("test"), new MySqlCommand("SELECT 1")));
            Assert.False(DataBaseFailManager.DataBaseIsOnline);

            // Polls once a second for up to 40 s while the fail manager's probe runs against the
            // live database.
            for (int i = 0; i < 40 && !DataBaseFailManager.DataBaseIsOnline; i++)
                Thread.Sleep(1000);

            Assert.True(DataBaseFailManager.DataBaseIsOnline);
        }

        // E2: the automatic reprocess of rejected NFe takes, for its executor's jobs, the send process of a document
        // whose current status is the rejection, not of one authorised since.
        [Fact]
        public void E2_AutomaticReprocess_TakesTheDocumentsStillRejected()
        {
            // Creates an executor thread and links a job to it through THREADID. The reprocess
            // query is given the executor id, not the job id.
            Execute("INSERT IGNORE INTO TBTHREADJOB (ID, NAME) VALUES (" + ExecutorId + ", 'mysql-forms-executor');" +
                    "INSERT IGNORE INTO TBNDDJOB (ID, JOBNAME, KIND, BLOCKPRINTFSDA, PRINTSTATUS, BLOCKPRINTFSDAALERT, THREADID) VALUES (" + ExecutorJobId + ", 'mysql-forms-reprocess', 1, 0, 0, 0, " + ExecutorId + ")");
            long rejected = NewDocument(Numbers.Next(1, 999999999), ExecutorJobId), authorized = NewDocument(Numbers.Next(1, 999999999), ExecutorJobId);
            long rejectedSend = AddProcess(rejected, null, ExecutorJobId, ProcessorEnum.NFeSend), authorizedSend = AddProcess(authorized, null, ExecutorJobId, ProcessorEnum.NFeSend);
            // Both send processes get a KIND 2 status two hours old with CSTAT 999. The "999"
            // passed to the query below matches that cstat, so only the later status separates the
            // two.
            foreach (long[] send in new[] { new[] { rejected, rejectedSend }, new[] { authorized, authorizedSend } })
                Execute("INSERT INTO TBLOGDOCUMENTSTATUS (LOGDOCID, PROCESSID, KIND, DATESTATUS, CSTAT) VALUES (" + send[0] + ", " + send[1] + ", 2, NOW() - INTERVAL 2 HOUR, 999)");
            // This later Authorized status makes Authorized the current status of the second
            // document, so its send must be left out.
            AddStatus(authorized, LogDocumentStatusEnum.Authorized, "NOW()");
            var processes = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);

            var ids = processes.GetProcessRejectedForAutomaticReprocess(ExecutorId, 1, 3, "999").Select(x => x.ProcessID).ToList();

            Assert.Contains(rejectedSend, ids);
            Assert.DoesNotContain(authorizedSend, ids);
        }

        // S1: the automatic reprocess of an entry instance takes the marked processes of the entry jobs it is given
        // (its executors' jobs), not those of another instance's entry job.
        [Fact]
        public void S1_EntryAutomaticReprocess_TakesOnlyTheGivenJobsProcesses()
        {
            // Inserts the executor only if none has this name, links both entry jobs to the same
            // executor (the lowest id of that name), and adds the two entry jobs. The executor
            // does not tell them apart: only the job list passed below does.
            Execute("INSERT INTO TBENTRYEXECUTOR (NAME, PRIORITY) SELECT 'mysql-forms-entry', 2 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM TBENTRYEXECUTOR WHERE NAME = 'mysql-forms-entry');" +
                    "INSERT IGNORE INTO TBNDDJOB (ID, JOBNAME, KIND, BLOCKPRINTFSDA, PRINTSTATUS, BLOCKPRINTFSDAALERT) VALUES (" + ReprocessEntryJobId + ", 'mysql-forms-reprocess-entry', 10, 0, 0, 0), " +
                    "(" + OtherEntryJobId + ", 'mysql-forms-other-entry', 10, 0, 0, 0);" +
                    "UPDATE TBNDDJOB SET ENTRYEXECUTORID = (SELECT MIN(ID) FROM TBENTRYEXECUTOR WHERE NAME = 'mysql-forms-entry') WHERE ID IN (" + ReprocessEntryJobId + ", " + OtherEntryJobId + ")");
            long mine = AddProcess(NewDocument(Numbers.Next(1, 999999999), ReprocessEntryJobId), null, ReprocessEntryJobId);
            long other = AddProcess(NewDocument(Numbers.Next(1, 999999999), OtherEntryJobId), null, OtherEntryJobId);
            // Gives each process an AutoReprocess status one minute old, copying its LOGDOCID and
            // PROCESSID from TBPROCESS.
            foreach (long process in new[] { mine, other })
                Execute("INSERT INTO TBLOGDOCUMENTSTATUS (LOGDOCID, PROCESSID, KIND, DATESTATUS) SELECT LOGDOCID, PROCESSID, " + (int)LogDocumentStatusEnum.AutoReprocess +
                        ", NOW() - INTERVAL 1 MINUTE FROM TBPROCESS WHERE PROCESSID = " + process);
            var processes = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);

            var ids = processes.GetEntryProcessRejectedForAutomaticReprocess(new List<int> { ReprocessEntryJobId });

            Assert.Contains(mine, ids);
            Assert.DoesNotContain(other, ids);
        }

        // E7: print control asks which Forms connections have receive processes pending; one added without a
        // connection (stored as NULL) is left out, the others are listed.
        [Fact]
        public void E7_PrintControl_PendingFormsConnections_LeaveOutAProcessWithoutConnection()
        {
            // Takes an existing connection id. With no TBCONNECTION row this gives DBNull and
            // Convert.ToInt64 throws.
            long connection = Convert.ToInt64(Scalar("SELECT MIN(ID) FROM TBCONNECTION"));
            long withConnection = AddProcess(NewDocument(Numbers.Next(1, 999999999)), null, JobId, ProcessorEnum.FormsReceive);
            long withoutConnection = AddProcess(NewDocument(Numbers.Next(1, 999999999)), null, JobId, ProcessorEnum.FormsReceive);
            // Both processes become NotProcessed. Only the first gets CONNECTIONID; the second
            // keeps the value AddProcess left it.
            Execute("UPDATE TBPROCESS SET PROCESSSTATUS = " + (int)NewProcessStatus.NotProcessed + ", CONNECTIONID = " + connection + " WHERE PROCESSID = " + withConnection + ";" +
                    "UPDATE TBPROCESS SET PROCESSSTATUS = " + (int)NewProcessStatus.NotProcessed + " WHERE PROCESSID = " + withoutConnection);
            var processes = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);

            try
            {
                // Only the presence of the real connection is asserted. The process without a
                // connection must not make the call fail.
                Assert.Contains(connection, processes.GetPendingProcessForConnectionIdByKind(ProcessorEnum.FormsReceive));
            }
            finally
            {
                // No print control of another test takes them up.
                Execute("UPDATE TBPROCESS SET PROCESSSTATUS = " + (int)NewProcessStatus.Processed + " WHERE PROCESSID IN (" + withConnection + ", " + withoutConnection + ")");
            }
        }

        // M10: the unauthorised events screen lists a refused CCe with its document's current status.
        [Fact]
        public void M10_UnauthorizedEvents_ListsTheRefusedEventWithTheDocumentsStatus()
        {
            int number = Numbers.Next(1, 999999999);
            long doc = NewDocument(number);
            AddStatus(doc, LogDocumentStatusEnum.Authorized, "NOW()");
            AddEvent(doc, 0, 573, "<ret>refused</ret>");
            var events = (IEventService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EventsService);
            // DocKey narrows the list to this run's document and the date window is one hour
            // either side of now. JobIdList grants the test job.
            var filter = new UnauthorizedEventsManagerFilterVO
            {
                JobType = 1, Status = 21, DocKey = Key(number), StartDate = DateTime.Now.AddHours(-1), EndDate = DateTime.Now.AddHours(1), CurrentPage = 1, PageSize = 1000,
                User = new JalvaTec.eForms.Services.Business.User.UserEntityDTO { JobIdList = new List<int> { JobId } }
            };

            // Single throws unless exactly one listed row belongs to this document.
            var listed = events.FindAllEventsManager(filter).Single(x => x.LogDocId == doc);

            Assert.Equal(LogDocumentStatusEnum.Authorized, listed.Kind);
        }

        // E3: the MDFe control of a plate (created at run time as the MDFe job asks) holds an issued MDFe until its send
        // is done and removes it.
        [Fact]
        public void E3_MDFeControl_StructureCreatedAndTheMDFeAddedAndRemoved()
        {
            var control = (IMDFeControlService)ConnectorServiceFactory.Instance.GetService(ServiceConst.MDFeControlService);
            long doc = NewDocument(Numbers.Next(1, 999999999));

            // Must succeed before Add, since the table the assertions read is created through this
            // call.
            Assert.True(control.CreateDatabaseStructure());
            control.Add(new MDFeControlVO { LogDocId = doc, EmissionDate = DateTime.Now, CnpjEmit = "12345678000195", TpEmit = 1, UfOrig = "SP", UfDest = "RJ", PlateNumber = "ABC1D23", TotalRoutes = 1 });
            Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM TBMDFECONTROL WHERE LOGDOCID = " + doc)));
            control.Remove(doc);

            Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM TBMDFECONTROL WHERE LOGDOCID = " + doc)));
        }

        // S5: the cover report a Cold request asks the file generator for reads each document with its newest
        // manifestation and its cancellation date.
        [Fact]
        public void S5_ColdCoverReport_TakesTheNewestManifestationAndTheCancellation()
        {
            // The cold database, separate from the fixture's database.
            const string Cold = "Server=127.0.0.1;Port=3306;Database=cold;Uid=backend;Pwd=backend;SslMode=Disabled";
            // Drops and rebuilds both tables each run. Document 1 has events of types 2, 3 and 1
            // dated the 1st, 2nd and 3rd of December; the expected cancellation date is that of
            // the type-1 event.
            Execute(Cold, "DROP TABLE IF EXISTS TBMYSQLFORMSCOLD_EVT; DROP TABLE IF EXISTS TBMYSQLFORMSCOLD;" +
                          "CREATE TABLE TBMYSQLFORMSCOLD (OID BIGINT PRIMARY KEY, XML_NFE LONGTEXT, XML_AUT LONGTEXT, STATUSNFE INT, DocSequence INT);" +
                          "CREATE TABLE TBMYSQLFORMSCOLD_EVT (EVENTID BIGINT PRIMARY KEY, OID BIGINT, TPEVENTO INT, DHREGEVENTO DATETIME);" +
                          "INSERT INTO TBMYSQLFORMSCOLD VALUES (1, '<NFe/>', '<aut/>', 100, 1);" +
                          "INSERT INTO TBMYSQLFORMSCOLD_EVT VALUES (1, 1, 2, '2026-12-01 10:00:00'), (2, 1, 3, '2026-12-02 10:00:00'), (3, 1, 1, '2026-12-03 10:00:00')");
            var generator = (IColdFileGeneratorInstanceService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ColdFileGeneratorInstance);

            // No query items or permissions. AllowMultiplePages is true and OID is the key column;
            // the query text is built but not run here.
            var report = generator.GetQueryToGenerateReportCSV(false, "Cover", new List<QueryItemVO>(), new List<ColdPermission>(),
                new ColdConnectionVO { tablename = "TBMYSQLFORMSCOLD" }, new ColdMetadataVO { AllowMultiplePages = true }, "OID", default(ManifestationDocumentFilter), false);

            using (var connection = new MySqlConnection(Cold))
            {
                connection.Open();
                // The generated text is run as it stands on the cold database, so it must be
                // complete SQL for the given table.
                using (var reader = new MySqlCommand(report.Query.Text, connection).ExecuteReader())
                {
                    Assert.True(reader.Read());
                    Assert.Equal("Ciência da operação NFe", reader["TPEVENTO"]);
                    Assert.Equal(new DateTime(2026, 12, 3, 10, 0, 0), reader["dhCancelamento"]);
                }
            }
        }

        // S5: a report of single-page metadata asked with no filter and no permission runs over every document.
        [Fact]
        public void S5_ColdReport_WithNoFilter_RunsOverEveryDocument()
        {
            const string Cold = "Server=127.0.0.1;Port=3306;Database=cold;Uid=backend;Pwd=backend;SslMode=Disabled";
            // This table has no DocSequence column and no events table; the metadata is left at
            // its defaults.
            Execute(Cold, "DROP TABLE IF EXISTS TBMYSQLFORMSCOLDALL; CREATE TABLE TBMYSQLFORMSCOLDALL (OID BIGINT PRIMARY KEY, XML_NFE LONGTEXT, XML_AUT LONGTEXT, STATUSNFE INT);" +
                          "INSERT INTO TBMYSQLFORMSCOLDALL VALUES (1, '<NFe/>', '<aut/>', 100), (2, '<NFe/>', '<aut/>', 100)");
            var generator = (IColdFileGeneratorInstanceService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ColdFileGeneratorInstance);

            var report = generator.GetQueryToGenerateReportCSV(false, "DetailedItems", new List<QueryItemVO>(), new List<ColdPermission>(),
                new ColdConnectionVO { tablename = "TBMYSQLFORMSCOLDALL" }, new ColdMetadataVO(), "OID", default(ManifestationDocumentFilter), false);

            using (var connection = new MySqlConnection(Cold))
            {
                connection.Open();
                var rows = new System.Data.DataTable();
                rows.Load(new MySqlCommand(report.Query.Text, connection).ExecuteReader());
                // Both documents come back: with no filter and no permission nothing is left out.
                Assert.Equal(2, rows.Rows.Count);
            }
        }

        // W2: a Cold search for the documents without a manifestation, with no other filter, finds and counts the
        // document that has none.
        [Fact]
        public void W2_ColdSearch_WithoutManifestation_AndNoFilter_FindsTheDocumentWithNone()
        {
            const string Cold = "Server=127.0.0.1;Port=3306;Database=cold;Uid=backend;Pwd=backend;SslMode=Disabled";
            // Document 1 has one event and document 2 has none, so only OID 2 is expected and the
            // count is 1.
            Execute(Cold, "DROP TABLE IF EXISTS TBMYSQLFORMSNOMAN_EVT; DROP TABLE IF EXISTS TBMYSQLFORMSNOMAN;" +
                          "CREATE TABLE TBMYSQLFORMSNOMAN (OID BIGINT PRIMARY KEY, DocSequence INT); CREATE TABLE TBMYSQLFORMSNOMAN_EVT (EVENTID BIGINT PRIMARY KEY, OID BIGINT, TPEVENTO INT);" +
                          "INSERT INTO TBMYSQLFORMSNOMAN VALUES (1, 1), (2, 1); INSERT INTO TBMYSQLFORMSNOMAN_EVT VALUES (1, 1, 2)");
            var cold = (IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
            cold.ConnectionData = new ColdConnectionVO { tablename = "TBMYSQLFORMSNOMAN", databaseConnection = Cold, providerKind = DBProviders.MySql };

            var found = cold.Retrieve(new List<QueryItemVO>(), new List<ColdPermission>(), "TBMYSQLFORMSNOMAN", new ColdMetadataVO(), "OID", "OID", 1, 10, ManifestationDocumentFilter.Without);
            var count = cold.RetrieveCount(new List<QueryItemVO>(), new List<ColdPermission>(), "TBMYSQLFORMSNOMAN", new ColdMetadataVO(), ManifestationDocumentFilter.Without);

            Assert.Equal(new[] { 2L }, found.Tables[0].Rows.Cast<System.Data.DataRow>().Select(row => Convert.ToInt64(row["OID"])));
            Assert.Equal(1, count);
        }

        // E10: the SELDERIX front end's automatic integration takes the rejected integration of a document kept on the
        // front end once the integration's days have passed, not one younger than that.
        [Fact]
        public void E10_FrontEndIntegration_TakesTheRejectedIntegrationsOlderThanTheDays()
        {
            long old = NewDocument(Numbers.Next(1, 999999999)), recent = NewDocument(Numbers.Next(1, 999999999));
            long oldRegistry = AddProcess(old, null), recentRegistry = AddProcess(recent, null);
            long oldIntegration = AddProcess(old, null), recentIntegration = AddProcess(recent, null);
            // Both integration processes get PROCESSSTATUS 4 and KIND 63 and point at their
            // registry process. Only the old one's STARTDATE is moved three days back; the recent
            // one keeps AddProcess's NOW().
            Execute("UPDATE TBPROCESS SET PROCESSSTATUS = 4, KIND = 63, REGISTRYPROCESSID = " + oldRegistry + ", STARTDATE = NOW() - INTERVAL 3 DAY WHERE PROCESSID = " + oldIntegration + ";" +
                    "UPDATE TBPROCESS SET PROCESSSTATUS = 4, KIND = 63, REGISTRYPROCESSID = " + recentRegistry + " WHERE PROCESSID = " + recentIntegration + ";" +
                    "DELETE FROM TBAVONFRONTEND WHERE JOBID = " + JobId + ";" +
                    "INSERT INTO TBAVONFRONTEND (RETURNDATE, CSTAT, STATUS, JOBID, ORIGINALPROCESSID, DOCUMENTNUMBER, SERIE, EMISSIONDATE, DOCUMENTKEY1, DOCUMENTKEY2, DOCUMENTKEY3) VALUES " +
                    "(NOW(), 209, 1, " + JobId + ", " + oldRegistry + ", 1, 1, NOW(), 0, 0, 0), (NOW(), 209, 1, " + JobId + ", " + recentRegistry + ", 2, 1, NOW(), 0, 0, 0)");
            var processes = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);
            var integrations = new List<long>();
            var frontEnd = new List<long>();

            try
            {
                // Fills both lists through ref: the integration processes and, in step with them,
                // the registry processes of the front-end rows.
                processes.GetProcessRejectedForAutomaticIntegration(JobId, false, 1, ref integrations, ref frontEnd);
            }
            finally
            {
                // The corrections screen lists the front end's rows: none of this test's stays.
                Execute("DELETE FROM TBAVONFRONTEND WHERE JOBID = " + JobId);
            }

            // Only the integration started three days ago and its registry process come back.
            Assert.Equal(new[] { oldIntegration }, integrations);
            Assert.Equal(new[] { oldRegistry }, frontEnd);
        }

        // G20: the database maintenance tool schedules the pending indexes of the eForms database (a MariaDB event of
        // its schema with the screen's commands, "/" between them), lists the schedule with its date and cancels it.
        [Fact]
        public void G20_IndexSchedule_MadeListedAndCancelled()
        {
            var indexes = (IIndexCompareService)ConnectorServiceFactory.Instance.GetService(ServiceConst.IndexCompareService);
            var config = ((JalvaTec.Services.Business.Config.IConfigService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Config)).GetConfigDatabaseConnection();
            // One year ahead at 03:20:00, so the schedule lies in the future and its date can be
            // compared for exact equality.
            DateTime at = DateTime.Today.AddYears(1).AddHours(3).AddMinutes(20);

            // The screen's commands are separated by lines holding "/"; the stored command must
            // still contain the DROP after the split.
            indexes.ScheduleJob(config, at, "CREATE INDEX IX_MYSQLFORMS_1 ON TBNDDJOB(JOBNAME)\r\n/\r\nDROP INDEX IX_MYSQLFORMS_1 ON TBNDDJOB\r\n", false);
            var scheduled = indexes.GetSchedules(config, false).Where(x => x.IndexCommand.Contains("IX_MYSQLFORMS_1")).ToList();
            // Cancels before the assertions, so the event is removed even when a check below
            // fails.
            foreach (var schedule in scheduled)
                indexes.CancelSchedule(config, schedule.Name);

            var only = Assert.Single(scheduled);
            Assert.Equal(at, only.ExecuteDate);
            Assert.Contains("DROP INDEX IX_MYSQLFORMS_1", only.IndexCommand);
            // After cancelling, neither form of the schedule list may still show this command.
            Assert.Empty(indexes.GetSchedules(config, true).Where(x => x.IndexCommand.Contains("IX_MYSQLFORMS_1")));
            Assert.Empty(indexes.GetSchedules(config, false).Where(x => x.IndexCommand.Contains("IX_MYSQLFORMS_1")));
        }

        // W7: the request queue by CPF/CNPJ lists the user's requests whose names begin and end with it, the name shown
        // without it.
        [Fact]
        public void W7_RequestsByCpfCnpj_AreTheNamesItEnclosesShownWithoutIt()
        {
            const string Cold = "Server=127.0.0.1;Port=3306;Database=cold;Uid=backend;Pwd=backend;SslMode=Disabled";
            // Three finished requests: one enclosed by the CNPJ, one ending with it only, and one
            // enclosed by another CNPJ. Only the first matches, and it is shown as "Notas".
            Execute(Cold, "DELETE FROM tbRequest WHERE username = 'mysql-forms';" +
                          "INSERT INTO tbRequest (requestname, coldConnectionId, requestDate, username, domain, requestStatus, requestData, requestDistributed) VALUES " +
                          "('12345678000195Notas12345678000195', 1, NOW(), 'mysql-forms', 'test', " + (int)RequestStatus.Finished + ", '<r/>', 1)," +
                          "('Notas12345678000195', 1, NOW(), 'mysql-forms', 'test', " + (int)RequestStatus.Finished + ", '<r/>', 1)," +
                          "('98765432000198Notas98765432000198', 1, NOW(), 'mysql-forms', 'test', " + (int)RequestStatus.Finished + ", '<r/>', 1)");
            var cold = (IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
            cold.ConnectionData = new ColdConnectionVO { databaseConnection = Cold, providerKind = DBProviders.MySql };

            var requests = cold.FindAllDownloadRequestByUser(new JalvaTec.eForms.Services.Business.User.ColdUserEntityDTO { UserName = "mysql-forms", Domain = "test" }, "12345678000195");

            Assert.Equal(new[] { "Notas" }, requests.Select(x => x.RequestName));
        }

        /// <summary>
        /// User 1 with the entry job in its job list, matching the monitor permission that M7
        /// inserts.
        /// </summary>
        private static EntryDocumentFilterVO EntryFilter()
        {
            return new EntryDocumentFilterVO
            {
                JobId = EntryJobId, Status = (int)LogDocumentStatusEnum.All, DocumentReceivedId = -1, OperationType = -1, CurrentPage = 1, PageSize = 1000,
                User = new JalvaTec.eForms.Services.Business.User.UserEntityDTO { Id = 1, GroupIdList = new List<int>(), JobIdList = new List<int> { EntryJobId } }
            };
        }

        /// <summary>
        /// A process-manager filter on the test job with status All, an empty key and the job in
        /// the user's job list.
        /// </summary>
        private static ProcessManagerFilterVO Filter()
        {
            return new ProcessManagerFilterVO
            {
                JobId = JobId, Status = (int)LogDocumentStatusEnum.All, DocKey = string.Empty,
                User = new JalvaTec.eForms.Services.Business.User.UserEntityDTO { JobIdList = new List<int> { JobId } }
            };
        }

        /// <summary>
        /// Pads the number to nine digits. The fixed parts repeat the CNPJ base, order, check
        /// digits, model and series that NewDocument stores, and the result always ends in 0. For
        /// example, 123 gives "3526121234567800019555001" + "000000123" + "112345678" + "0", 44
        /// characters.
        /// </summary>
        private static string Key(int number)
        {
            string key = "3526121234567800019555001" + number.ToString("000000000") + "112345678";
            return key + "0";
        }

        /// <summary>
        /// Takes the id from the MariaDB sequence and stores the document with the job, number,
        /// fixed issuer fields and Key(number) as ACCESSKEY, so tests can find it by key.
        /// </summary>
        private static long NewDocument(int number, int jobId = JobId)
        {
            long id = Convert.ToInt64(Scalar("SELECT NEXTVAL(TBLOGDOCUMENT_SEQ)"));
            Execute("INSERT INTO TBLOGDOCUMENT (LOGDOCID, JOBID, DOCUMENTNUMBER, DOCUMENTDATE, EMISSIONDATE, ALLOWDELETE, HIDDEN, SERIE, DOCUMENTSTATUS, LASTINTERACTION, " +
                    "MODEL, EMISSIONTYPE, CNPJEMITBASE, CNPJEMITORDEM, CNPJEMITDV, ACCESSKEY) VALUES (" + id + ", " + jobId + ", " + number + ", NOW(), NOW(), 0, 0, 1, 0, NOW(), " +
                    "55, 1, 12345678, 1, 95, '" + Key(number) + "')");
            return id;
        }

        private static void AddStatus(long doc, LogDocumentStatusEnum kind, string date)
        {
            // The date is an SQL expression written as it stands, such as "NOW() - INTERVAL 1
            // HOUR", so callers can place statuses in time.
            Execute("INSERT INTO TBLOGDOCUMENTSTATUS (LOGDOCID, KIND, DATESTATUS) VALUES (" + doc + ", " + (int)kind + ", " + date + ")");
        }

        /// <summary>
        /// Creates a process data row whose DOCUMENTLEGACY is a compressed "&lt;NFe/&gt;". EXTRADOC
        /// and RETXML go in as parameters, so XML text needs no quoting.
        /// </summary>
        private static long AddProcessData(string extraDoc, string retXml)
        {
            long data = Convert.ToInt64(Scalar("SELECT NEXTVAL(TBPROCESSDATA_SEQ)"));
            using (var connection = new MySqlConnection(ServicesFixture.ConnectionString))
            {
                connection.Open();
                var command = new MySqlCommand("INSERT INTO TBPROCESSDATA (PROCESSDATAID, DOCUMENTLEGACY, EXTRADOC, RETXML) VALUES (" + data + ", @DOCUMENT, @EXTRADOC, @RETXML)", connection);
                command.Parameters.AddWithValue("@DOCUMENT", HelperXml.Compress("<NFe/>"));
                command.Parameters.AddWithValue("@EXTRADOC", extraDoc);
                command.Parameters.AddWithValue("@RETXML", retXml);
                command.ExecuteNonQuery();
            }
            return data;
        }

        /// <summary>
        /// Adds a process with status 1 and a start time of now for the given job and kind (default
        /// 0), on a new process data row, and returns its id.
        /// </summary>
        private static long AddProcess(long doc, string extraDoc, int jobId = JobId, ProcessorEnum kind = 0)
        {
            long data = AddProcessData(extraDoc, null);
            long process = Convert.ToInt64(Scalar("SELECT NEXTVAL(TBPROCESS_SEQ)"));
            Execute("INSERT INTO TBPROCESS (PROCESSID, PROCESSDATAID, JOBID, LOGDOCID, PROCESSSTATUS, STARTDATE, KIND) VALUES (" +
                    process + ", " + data + ", " + jobId + ", " + doc + ", 1, NOW(), " + (int)kind + ")");
            return process;
        }

        private static void AddEvent(long doc, int type, int cstat, string retXml)
        {
            // The return XML is compressed before it is stored, so readers of RETXML get it
            // through HelperXml's decompression.
            long data = AddProcessData(null, HelperXml.Compress(retXml));
            // NSEQ is always 1 and EVENTID comes from the sequence in the same statement, so
            // events inserted later have higher ids.
            Execute("INSERT INTO TBEVENT (EVENTID, TPEVENTO, NSEQ, EVENTDATE, LOGDOCID, PROCESSDATAID, CSTAT, COLDED) VALUES (NEXTVAL(TBEVENT_SEQ), " +
                    type + ", 1, NOW(), " + doc + ", " + data + ", " + cstat + ", 0)");
        }

        private static object Scalar(string sql)
        {
            // A new connection for every call, closed on return, so no state is kept between
            // calls.
            using (var connection = new MySqlConnection(ServicesFixture.ConnectionString))
            {
                connection.Open();
                return new MySqlCommand(sql, connection).ExecuteScalar();
            }
        }

        private static void Execute(string sql)
        {
            Execute(ServicesFixture.ConnectionString, sql);
        }

        /// <summary>
        /// Runs the whole text as one command, so a caller can pass several statements separated by
        /// semicolons.
        /// </summary>
        private static void Execute(string connectionString, string sql)
        {
            using (var connection = new MySqlConnection(connectionString))
            {
                connection.Open();
                new MySqlCommand(sql, connection).ExecuteNonQuery();
            }
        }
    }
}

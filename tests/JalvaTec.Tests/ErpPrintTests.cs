/*
 * Checks the ERP print path through the ProcessFiles worker. A test points the PrintERPDirectory
 * registry value at a new temp folder, seeds MySQL with a Connector instance, its thread job, job
 * and one log document, writes a request line into the printer's folder, and starts the worker on
 * a background thread. A remoting endpoint, registered once per process on a fixed TCP port, plays
 * the Connector side and records each print request. One test expects the request to arrive there
 * and the request file to be removed. The other points the instance at a port this class opens no
 * channel on, and expects an .err file and the instance marked offline.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using JalvaTec.eForms.ErpPrint.Process;
using JalvaTec.eForms.Remoting;
using JalvaTec.eForms.VO.ConnectorInstance;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using Microsoft.Win32;
using MySql.Data.MySqlClient;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// S9: an ERP print request file in a printer folder of PrintERPDirectory is read by 049's worker, its key is
    /// found among the processed documents (069 log documents on MariaDB) and handed to the Connector instance that
    /// processed it, over .NET Remoting. The Connector end here only records what it is asked to print.
    /// </summary>
    [Collection("eForms")]
    public class ErpPrintTests
    {
        private const string Key = "35201211222333000181550010000001231000001234";
        private const int Port = 48049;

        /// <summary>The Connector service's remoting endpoint, recording the print requests it receives.</summary>
        public class ConnectorEndpoint : MarshalByRefObject, IRemoting
        {
            /// <summary>
            /// Shared by all tests and never cleared. Remoting calls arrive on channel threads, so
            /// every access takes its lock.
            /// </summary>
            public static readonly List<Tuple<LogDocumentProcessVO, string>> Requests = new List<Tuple<LogDocumentProcessVO, string>>();
            /// <summary>
            /// Returning null gives the marshaled object an unlimited remoting lease, so it is not
            /// disconnected between tests.
            /// </summary>
            public override object InitializeLifetimeService() { return null; }
            public void Start() { }
            /// <summary>
            /// The one member these tests expect the worker to call. Every other member throws
            /// NotSupportedException, so any other call fails on the caller's side.
            /// </summary>
            public void CreatePrintProcess(List<object> documentList, string userLogon, string userDomain, bool useFormsLotManager, string fileName, bool controlledPrinting = false)
            {
                // Each document is paired with the userLogon argument, which the first test checks
                // separately from the document's own UserLogin.
                lock (Requests) Requests.AddRange(documentList.Cast<LogDocumentProcessVO>().Select(d => Tuple.Create(d, userLogon)));
            }
            public void CreatePrintProcess(List<object> documentList, int threadID, string userLogon, string userDomain, long printerID, string ePrintServerAddress, ref int countError, ref int countSucceeded) { throw new NotSupportedException(); }
            public bool CreatePrintProcess(long logDocID, int jobID, int threadID, string userLogon, string userDomain, string documentKey, string documentNumber, bool useFormsLotManager, long printerID, string ePrintServerAddress) { throw new NotSupportedException(); }
            public void AddProcessToQueue(NewProcessVO processToReprocessvo, long logDocId) { throw new NotSupportedException(); }
            public void ValidProcess(List<long> logDocIDList, ProcessRemotingType processRemotingType) { throw new NotSupportedException(); }
            public bool EnqueueProcess(long processId) { throw new NotSupportedException(); }
            public bool EnqueueProcess(List<long> processIds, bool isCorrectionDocument = false) { throw new NotSupportedException(); }
            public bool EnqueueColdSendEventProcess(long processId, int eventKind, short nseq, long eventId) { throw new NotSupportedException(); }
            public bool Abort(long logDocID) { throw new NotSupportedException(); }
            public bool Reprocess(long logDocID) { throw new NotSupportedException(); }
            public bool Reprocess(long logDocID, JalvaTec.eForms.VO.Monitor.ReprocessEmissionType emissionType) { throw new NotSupportedException(); }
            public void SetCurrentConnectionStatus(int connectionID, int status, int outputType, bool scheduled) { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Runs once, before the first use of this class. It opens the TCP channel on Port and
        /// publishes one endpoint object at the RemotingImpl URI.
        /// </summary>
        static ErpPrintTests()
        {
            // Named apart from the "tcp" channel other tests register in this process.
            ChannelServices.RegisterChannel(new TcpChannel(new System.Collections.Hashtable { { "name", "erp-print-connector" }, { "port", Port } }, null, null), false);
            RemotingServices.Marshal(new ConnectorEndpoint(), "RemotingImpl");
        }

        /// <summary>
        /// Opens a fresh connection for each call. ProcessedDocument passes several
        /// semicolon-separated statements in one string.
        /// </summary>
        private static void Execute(string sql)
        {
            using (var connection = new MySqlConnection(ServicesFixture.ConnectionString))
            {
                connection.Open();
                new MySqlCommand(sql, connection).ExecuteNonQuery();
            }
        }

        /// <summary>A Connector instance (id and control id), its executor and job, and one document it processed.</summary>
        private static void ProcessedDocument(int id, string key, int number, int port)
        {
            // Deletes, then re-inserts, rows keyed by the same id, so repeated runs start from
            // identical data. The rows chain together: the log document's JOBID points to the job,
            // the job's THREADID to the thread job, and its INSTANCEID to the instance, whose
            // REMOTINGPORT is the port argument. Format slots: {0} id, {1} access key, {2}
            // document number, {3} port.
            Execute(string.Format("DELETE FROM TBLOGDOCUMENT WHERE LOGDOCID = {0}; DELETE FROM TBNDDJOB WHERE ID = {0}; DELETE FROM TBTHREADJOB WHERE ID = {0}; DELETE FROM TBINSTANCE WHERE ID = {0};" +
                    "INSERT INTO TBINSTANCE (ID, NAME, REMOTINGPORT, REGISTERED, SERVICENAME, CONTROLID) VALUES ({0}, 'erp-print', {3}, 1, 'connector-{0}', {0});" +
                    "INSERT INTO TBTHREADJOB (ID, NAME, INSTANCEID) VALUES ({0}, 'erp-print', {0});" +
                    "INSERT INTO TBNDDJOB (ID, JOBNAME, KIND, THREADID) VALUES ({0}, 'erp-print', 1, {0});" +
                    "INSERT INTO TBLOGDOCUMENT (LOGDOCID, JOBID, DOCUMENTNUMBER, DOCUMENTDATE, EMISSIONDATE, ALLOWDELETE, DOCUMENTKEY1, DOCUMENTKEY2, DOCUMENTKEY3, HIDDEN, SERIE," +
                    " CNPJEMIT, DOCUMENTNUMBERCUT, DOCUMENTSTATUS, LASTINTERACTION, ACCESSKEY, EMISSIONTYPE, MODEL, CNPJEMITBASE, CNPJEMITORDEM, CNPJEMITDV)" +
                    " VALUES ({0}, {0}, {2}, NOW(), NOW(), 0, 0, 0, 0, 0, 1, 11222333000181, {2}, 0, NOW(), '{1}', 1, 55, 11222333, 1, 81)", id, key, number, port));
            // Stored under ConnectorAddress followed by the id, for example ConnectorAddress4901,
            // pointing that instance at the loopback address.
            using (var registry = Registry.LocalMachine.CreateSubKey(@"Software\JalvaTec\eForms\Connector"))
                registry.SetValue("ConnectorAddress" + id, "127.0.0.1");
        }

        /// <summary>
        /// Each call makes a new temp path and stores it as PrintERPDirectory, so each test's
        /// requests go to a folder no earlier test used.
        /// </summary>
        private static string PrintDirectory()
        {
            string printDirectory = Path.Combine(Path.GetTempPath(), "s9-print-" + Guid.NewGuid().ToString("N"));
            using (var registry = Registry.LocalMachine.CreateSubKey(@"Software\JalvaTec\eForms\Connector"))
                registry.SetValue("PrintERPDirectory", printDirectory);
            return printDirectory;
        }

        private static void StartWorker(ProcessFiles worker)
        {
            // A background thread, so a worker still running after the test does not keep the
            // process alive. Executor is assigned before Start.
            worker.Executor = new Thread(worker.Execute) { IsBackground = true };
            worker.Executor.Start();
        }

        [Fact]
        public void S9_ErpPrintRequestFile_IsHandedToTheConnectorInstanceThatProcessedTheDocument()
        {
            string printDirectory = PrintDirectory();
            ProcessedDocument(4901, Key, 123, Port);

            // RemotingPort matches the channel opened in the static constructor, and the
            // dictionary key matches the instance id seeded above.
            var instance = new ConnectorInstanceVO { Id = 4901, ControlId = 4901, RemotingPort = Port, Registered = true };
            var worker = new ProcessFiles("P1", new Dictionary<long, ConnectorInstanceVO> { { 4901, instance } });
            string request = Path.Combine(printDirectory, "P1", "pedido.env");
            // The request line holds access key, printer key, address and user login, separated by
            // semicolons. File.WriteAllText creates no folders, so the P1 folder has to exist by
            // this point.
            File.WriteAllText(request, Key + ";P1;127.0.0.1;ana" + Environment.NewLine);
            StartWorker(worker);

            Tuple<LogDocumentProcessVO, string> printed = null;
            // Polls for up to about ten seconds (100 waits of 100 ms), since the worker runs on
            // its own thread.
            for (int i = 0; i < 100 && printed == null; i++)
            {
                Thread.Sleep(100);
                lock (ConnectorEndpoint.Requests) printed = ConnectorEndpoint.Requests.FirstOrDefault();
            }
            Assert.NotNull(printed);
            Assert.Equal(4901, printed.Item1.LogDocId);
            // The stored access key comes back with an NFe prefix.
            Assert.Equal("NFe" + Key, printed.Item1.DocumentKey);
            Assert.Equal("P1", printed.Item1.PrinterKey);
            Assert.Equal("ana", printed.Item1.UserLogin);
            // userLogon carries a fixed text; the request's user arrives in UserLogin instead.
            Assert.Equal("Impressão Comandada", printed.Item2);
            // A handed-over request is removed from the printer folder.
            Assert.False(File.Exists(request));
        }

        [Fact]
        public void ErpPrintRequest_ForAConnectorThatDoesNotAnswer_IsKeptAsAnErrFileForItsInstance()
        {
            // A second 44-character key, assembled from pieces, for document 124.
            string key = "352012" + "11222333000181" + "55" + "001" + "000000124" + "1" + "00000124" + "0";
            string printDirectory = PrintDirectory();
            // This class registers no channel on Port + 1, so the remoting call to this instance
            // fails.
            ProcessedDocument(4902, key, 124, Port + 1);

            var instance = new ConnectorInstanceVO { Id = 4902, ControlId = 4902, RemotingPort = Port + 1, Registered = true };
            var worker = new ProcessFiles("P2", new Dictionary<long, ConnectorInstanceVO> { { 4902, instance } });
            File.WriteAllText(Path.Combine(printDirectory, "P2", "pedido.env"), key + ";P2;127.0.0.1;ana" + Environment.NewLine);
            StartWorker(worker);

            // The expected error file is the request's base name plus an underscore and the
            // instance id, with extension err.
            string err = Path.Combine(printDirectory, "P2", "pedido_4902.err");
            for (int i = 0; i < 100 && !File.Exists(err); i++)
                Thread.Sleep(100);
            // The extra 200 ms gives the worker time to finish with the file and the instance
            // state before they are checked.
            Thread.Sleep(200);
            Assert.True(File.Exists(err));
            // The kept line drops the trailing user field.
            Assert.Equal(key + ";P2;127.0.0.1", File.ReadAllText(err).Trim());
            // The failed call also leaves the instance marked offline in the remoting manager.
            Assert.False(JalvaTec.eForms.ErpPrint.Manager.RemotingManager.Instance.IsOnline(4902));
        }
    }
}

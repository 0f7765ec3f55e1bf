/*
 * Runs the print-control service as its own mono-service process and checks it end to end over
 * .NET Remoting. The test first writes registry values through Swap: a fresh work folder, a
 * version and a free TCP port. It then writes an event file whose single line names a printed
 * document, and hands that file's path to the process in an environment variable. Once the port
 * answers, a Remoting proxy asks for the printed documents of this run's server name and expects
 * exactly one, then none on a second call. It also checks that the printed-folder purge removed
 * only the backdated file. After the process is killed, the saved registry values are written back
 * in a finally block.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using JalvaTec.eForms.EPrint.Core.Services;
using JalvaTec.NFe.Impression.Control.Interface;
using Microsoft.Win32;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// 086 ImpressionControl (T7): the service started by mono-service reports, over .NET Remoting,
    /// a print the spooler confirmed (stubs/TORRELIOReadEventLog reads the spooler's event log), and
    /// purges the old files of ePrint's printed folder.
    /// </summary>
    [Collection("Forms registry")]
    public class ImpressionControlTests
    {
        /// <summary>
        /// Guards the check-then-register of the process-wide "tcp" Remoting channel, so tests
        /// sharing this process cannot both see it missing and register it twice.
        /// </summary>
        private static readonly object ChannelLock = new object();
        /// <summary>
        /// Registry subkeys under HKLM that the service process reads: the Forms key holds the work
        /// folder and version, and the Control key holds the port.
        /// </summary>
        private const string Forms = @"Software\JalvaTec\eForms\Forms", Control = @"Software\JalvaTec\eForms\ImpressionControl";

        /// <summary>Sets (null: removes) a value, closing the key so the service's process reads it, and gives the one it replaced.</summary>
        private static object Swap(string key, string name, object value)
        {
            using (var k = Registry.LocalMachine.CreateSubKey(key))
            {
                // GetValue gives null when the value is absent. A null saved here later makes Swap
                // delete the value rather than write one, so an absent value is restored as
                // absent.
                var old = k.GetValue(name);
                // Passing false to DeleteValue means a value that is already missing raises no
                // exception.
                if (value == null) k.DeleteValue(name, false); else k.SetValue(name, value);
                return old;
            }
        }

        /// <summary>
        /// Scans upward from a fixed start and returns the first port the loopback listener binds.
        /// A port in use throws SocketException and the loop tries the next one. The listener is
        /// stopped again, so the port is free but held by nobody when the service starts.
        /// </summary>
        private static int FreePort()
        {
            // The service reads its port as an Int16, so it stays below 32768.
            for (int port = 24195; ; port++)
            {
                try
                {
                    var listener = new TcpListener(IPAddress.Loopback, port);
                    listener.Start();
                    listener.Stop();
                    return port;
                }
                catch (SocketException) { }
            }
        }

        [Fact]
        public void ConfirmedPrint_IsReportedOverRemoting()
        {
            // A fresh folder per run holds the event file and the mono-service lock file, so runs
            // do not share them.
            var work = Path.Combine(Path.GetTempPath(), "ic-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            // Gives a name such as "SRV" plus eight hex digits of a GUID. It is embedded in the
            // document name and later used as the query filter, so only this run's document can
            // match.
            string server = "SRV" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int port = FreePort();
            // The registry values the service reads, put back as they were afterwards.
            var saved = new[] { Swap(Forms, "PathWorkFolder", work), Swap(Forms, "Version", "test"), Swap(Control, "Port", port.ToString()) };

            // ePrint's printed folder: files older than 7 days go at the service's start, newer ones stay.
            var printedFolder = new ConfigService().GetEPrintConfig(string.Empty).PrintedFolder;
            // The printed folder may not exist yet. Both files get today's write time, then the
            // old one is backdated 10 days, past the 7-day limit, while the recent one stays
            // inside it.
            Directory.CreateDirectory(printedFolder);
            string old = Path.Combine(printedFolder, "printed_old.txt"), recent = Path.Combine(printedFolder, "printed_recent.txt");
            File.WriteAllText(old, "1");
            File.WriteAllText(recent, "1");
            File.SetLastWriteTime(old, DateTime.Now.AddDays(-10));

            string fileKey = "NFe35191234567890123455001000000011000000015";
            // A dotted name carrying 123, the key, the server and the instance. The assertions
            // below expect 123 back as LOGDOCID and fileKey as KEY, and the query selects by
            // server and "Inst1", so the service reads these parts out of the name.
            string document = Guid.NewGuid() + "-Forms_77.123." + fileKey + "." + server + ".Inst1.pcl";
            var events = Path.Combine(work, "print-events.log");
            // One tab-separated line: "1", the local time to the second, and the document name.
            File.WriteAllText(events, "1\t" + DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss") + "\t" + document + "\n");

            var bin = AppDomain.CurrentDomain.BaseDirectory;
            // mono-service options: -l puts the lock file in the work folder and -d makes the
            // test's bin folder the service's directory, where the service executable is loaded
            // from.
            var start = new ProcessStartInfo("mono-service", "--debug -l:" + Path.Combine(work, "ic.lock") + " -d:" + bin + " NFE.Impression.Control.Service.exe")
            {
                UseShellExecute = false,
                WorkingDirectory = bin
            };
            // The service process finds its print-event file through this variable.
            start.EnvironmentVariables["TORRELIO_PRINT_EVENTS"] = events;
            using (var service = Process.Start(start))
            {
                try
                {
                    // Waits up to 60 × 500 ms = 30 s for the port to accept a connection. If it
                    // never does, the loop ends quietly and the first Remoting call below fails
                    // instead.
                    for (int i = 0; i < 60; i++)
                    {
                        try { using (new TcpClient("127.0.0.1", port)) break; }
                        catch (SocketException) { Thread.Sleep(500); }
                    }
                    lock (ChannelLock)
                    {
                        // GetChannel returns null when no channel of that name is registered. A
                        // TcpClientChannel built with no arguments is named "tcp", which is why
                        // this is the name checked.
                        if (ChannelServices.GetChannel("tcp") == null)
                            ChannelServices.RegisterChannel(new TcpClientChannel(), false);
                    }
                    // Activator.GetObject only builds a proxy, so testConnection below is the
                    // first real round trip to the service.
                    var control = (IImpressionControl)Activator.GetObject(typeof(IImpressionControl), "tcp://127.0.0.1:" + port + "/ImpressionControl");

                    Assert.True(control.testConnection());
                    var printed = control.getDocumentsPrinted(server, "Inst1", false);

                    Assert.Equal(1, printed.Rows.Count);
                    Assert.Equal(123L, printed.Rows[0]["LOGDOCID"]);
                    Assert.Equal(fileKey, printed.Rows[0]["KEY"]);
                    // Asking again with the same arguments returns nothing: a confirmed print is
                    // reported only once.
                    Assert.Equal(0, control.getDocumentsPrinted(server, "Inst1", false).Rows.Count);

                    // The purge is not awaited by the test, so it polls for up to 20 × 250 ms = 5
                    // s before checking the old file is gone.
                    for (int i = 0; i < 20 && File.Exists(old); i++) Thread.Sleep(250);
                    Assert.False(File.Exists(old));
                    Assert.True(File.Exists(recent));
                }
                finally
                {
                    // The process is killed before the registry is restored, and both happen even
                    // when an assertion fails.
                    service.Kill();
                    Swap(Forms, "PathWorkFolder", saved[0]);
                    Swap(Forms, "Version", saved[1]);
                    Swap(Control, "Port", saved[2]);
                }
            }
        }
    }
}

using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Remoting;
using Microsoft.Win32;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// The New Connector (CT-e engine) as its host runs it: mono-service over JalvaTec.eForms.New.Connector.Service.exe
    /// (InstanceManager.Start) on the eForms database of the registry's Connector key.
    /// </summary>
    [Collection("eForms")]
    public class NewConnectorHostTests
    {
        public NewConnectorHostTests()
        {
            // The Connector key as the eForms fixture writes it (the host reads it too; other runs may have changed it).
            using (var key = Registry.LocalMachine.CreateSubKey(@"Software\JalvaTec\eForms\Connector"))
            {
                key.SetValue("Provider", ((int)DBProviders.MySql).ToString());
                key.SetValue("ConnectionString", ServicesFixture.ConnectionString);
                if (key.GetValue("Version") == null) key.SetValue("Version", "1.0.0");
            }
        }

        // N1-N3 start: the host builds both Spring contexts, loads its instance and its threads, and answers the
        // monitor's remote control (RemotingImpl) on the instance's port (the seed's default instance: 4199); a document
        // the database doesn't hold is not aborted.
        [Fact]
        public void NewConnectorHost_StartsItsInstanceAndAnswersOverRemoting()
        {
            string dir = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(NewConnectorHostTests).Assembly.Location), "../../../../..", "015_JalvaTeceFormsNewCoreBusiness/Service/bin/Debug/net48"));
            var start = new ProcessStartInfo("mono", "/usr/lib/mono/4.5/mono-service.exe -l:" + Path.Combine(Path.GetTempPath(), "newconnector-" + Guid.NewGuid().ToString("N") + ".lock") +
                                                     " -d:" + dir + " JalvaTec.eForms.New.Connector.Service.exe")
                { UseShellExecute = false, WorkingDirectory = dir, RedirectStandardOutput = true, RedirectStandardError = true };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            var output = new System.Text.StringBuilder();
            var host = Process.Start(start);
            host.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            host.ErrorDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            host.BeginOutputReadLine();
            host.BeginErrorReadLine();
            try
            {
                if (ChannelServices.GetChannel("tcp") == null)
                    ChannelServices.RegisterChannel(new TcpClientChannel(), false);
                var remoting = (IRemoting)Activator.GetObject(typeof(IRemoting), "tcp://127.0.0.1:4199/RemotingImpl");

                bool? aborted = null;
                Exception last = null;
                for (int i = 0; i < 120 && aborted == null; i++)
                {
                    Thread.Sleep(1000);
                    try { aborted = remoting.Abort(-1); }
                    catch (Exception e) { last = e; }
                }

                string log;
                lock (output) log = output.ToString();
                Assert.True(aborted.HasValue, log + last);
                Assert.False(aborted.Value);
                Assert.Contains("Contexto do Spring inicializado com sucesso!", log);
                Assert.Contains("Iniciando processamento dos executores de saída...", log);
                Assert.DoesNotContain("Erro iniciando serviço", log);
            }
            finally
            {
                try { host.Kill(); host.WaitForExit(10000); } catch (InvalidOperationException) { }
            }
        }
    }
}

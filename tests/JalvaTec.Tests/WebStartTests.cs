/*
 * Starts the eColdWeb site in its own mono process under the xsp4 host on a free loopback port and
 * checks that its login page contains a password field. GetSignInPage finds the solution root,
 * launches the host with the site's folder as root, polls the login URL until any HTTP status
 * comes back or twenty seconds pass, and kills the host whether the check passes or fails. The
 * test joins a collection whose definition turns off parallel runs for its members.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>The sites start under the xsp4 host (their Global.asax's Application_Start) and serve the sign-in page.
    /// They run alone, after the parallel tests: the sites read the Connector registry key other tests change for a while.</summary>
    [Collection("Web sites")]
    public class WebStartTests
    {
        [Fact]
        public void W1_eColdWeb_starts_and_serves_the_sign_in_page()
        {
            Assert.Contains("name=\"Password\"", GetSignInPage("009_JalvaTeceFormseColdWeb"));
        }

        private static string GetSignInPage(string site)
        {
            // Walks up from the test binaries' folder to the folder that holds BackEnd.sln; both
            // the host executable and the site root are resolved from there.
            var root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "BackEnd.sln"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
            // Binding to port 0 lets the OS pick a free loopback port. The listener is stopped at
            // once so that xsp4 can bind the same number.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            var start = new ProcessStartInfo("mono",
                $"\"{Path.Combine(root, "stubs/xsp4/bin/Debug/net48/xsp4.exe")}\" --root \"{Path.Combine(root, site)}\" --port {port}")
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var host = Process.Start(start))
            {
                try
                {
                    // A status of 0 means no HTTP answer has arrived yet, and it is the loop
                    // condition. Any status, even an error page, ends the polling.
                    HttpStatusCode status = 0;
                    string body = null;
                    var until = DateTime.Now.AddSeconds(20);
                    while (status == 0 && DateTime.Now < until)
                    {
                        // A failure that carries a response is recorded as that response's status
                        // and body. A failure without one means the host is not listening yet, so
                        // it is retried every 300 ms.
                        try
                        {
                            var request = (HttpWebRequest)WebRequest.Create($"http://127.0.0.1:{port}/Account/Login");
                            request.Timeout = 15000;
                            using (var response = (HttpWebResponse)request.GetResponse())
                            using (var reader = new StreamReader(response.GetResponseStream()))
                            { status = response.StatusCode; body = reader.ReadToEnd(); }
                        }
                        catch (WebException e) when (e.Response != null)
                        {
                            status = ((HttpWebResponse)e.Response).StatusCode;
                            using (var reader = new StreamReader(e.Response.GetResponseStream())) body = reader.ReadToEnd();
                        }
                        catch (WebException) { Thread.Sleep(300); }
                    }
                    // On failure, the message shows the status and the decoded page the server
                    // sent, or nothing if no answer came.
                    Assert.True(status == HttpStatusCode.OK, status + ": " + WebUtility.HtmlDecode(body ?? ""));
                    return body;
                }
                finally { host.Kill(); }
            }
        }
    }

    [CollectionDefinition("Web sites", DisableParallelization = true)]
    public class WebSitesCollection { }
}

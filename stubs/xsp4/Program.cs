// Stand-in for xsp4 (the Mono ASP.NET test server): "xsp4 --root DIR --port N [--address 127.0.0.1]"
// serves the site in DIR (web.config, Global.asax, bin/) on http://ADDRESS:N/ until stopped.
using System;
using System.IO;
using System.Threading;
using System.Web.Hosting;

namespace Xsp4
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string root = Directory.GetCurrentDirectory(), address = "127.0.0.1";
            int port = 8080;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--root") root = args[++i];
                else if (args[i] == "--port") port = int.Parse(args[++i]);
                else if (args[i] == "--address") address = args[++i];
            }
            root = Path.GetFullPath(root);

            // The host type is loaded inside the site's domain, which probes the site's bin folder.
            string bin = Path.Combine(root, "bin");
            Directory.CreateDirectory(bin);
            File.Copy(typeof(Program).Assembly.Location, Path.Combine(bin, "xsp4.exe"), true);

            var host = (WebHost)ApplicationHost.CreateApplicationHost(typeof(WebHost), "/", root);
            string prefix = "http://" + address + ":" + port + "/";
            host.Start(prefix);
            Console.WriteLine("Listening on " + prefix + " (root " + root + ")");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}

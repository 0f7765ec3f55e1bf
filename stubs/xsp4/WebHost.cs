// Stand-in for xsp4's application host: listens with HttpListener inside the site's domain and hands
// each request to the ASP.NET runtime.
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Web;
using System.Xml.Linq;

namespace Xsp4
{
    public class WebHost : MarshalByRefObject
    {
        private HttpListener listener;

        public override object InitializeLifetimeService() { return null; }

        public void Start(string prefix)
        {
            ApplyCodeDomCompilerOptions();
            listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            var thread = new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (HttpListenerException) { break; }
                    ThreadPool.QueueUserWorkItem(_ => Serve(context));
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>Mono's CodeDom ignores the system.codedom section, so the C# compiler's compilerOptions
        /// the site's web.config names there are handed to the compiler settings ASP.NET builds with.</summary>
        private static void ApplyCodeDomCompilerOptions()
        {
            string config = Path.Combine(HttpRuntime.AppDomainAppPath, "Web.config");
            if (!File.Exists(config)) return;
            var compiler = XDocument.Load(config).Descendants("system.codedom").Descendants("compiler")
                .FirstOrDefault(c => ((string)c.Attribute("language") ?? "").Split(';').Contains("c#"));
            string options = compiler == null ? null : (string)compiler.Attribute("compilerOptions");
            if (string.IsNullOrEmpty(options)) return;
            var info = CodeDomProvider.GetCompilerInfo("c#");
            var parameters = (CompilerParameters)typeof(CompilerInfo)
                .GetField("_compilerParams", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(info);
            parameters.CompilerOptions = options;
        }

        private static void Serve(HttpListenerContext context)
        {
            var worker = new ListenerWorkerRequest(context);
            try
            {
                HttpRuntime.ProcessRequest(worker);
                worker.WaitForEnd();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                try { context.Response.StatusCode = 500; context.Response.Close(); } catch { }
            }
        }
    }
}

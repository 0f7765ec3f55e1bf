// Stand-in for xsp4's application host: listens with HttpListener inside the site's domain and hands
// each request to the ASP.NET runtime.
using System;
using System.Net;
using System.Threading;
using System.Web;

namespace Xsp4
{
    public class WebHost : MarshalByRefObject
    {
        private HttpListener listener;

        public override object InitializeLifetimeService() { return null; }

        public void Start(string prefix)
        {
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

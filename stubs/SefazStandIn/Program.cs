// Stand-in for the SEFAZ web services (the tax authority's NF-e, CT-e and MDF-e SOAP services).
using System;
using System.Threading;

namespace SefazStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8089/";
            using (var server = SefazServer.Start(prefix))
            {
                Console.WriteLine("SEFAZ stand-in listening on " + prefix);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}

// Stand-in for the licence server: the SOAP web service "WebServer" with its one operation
// DoOperation(string crossTalkMessage), listening on 127.0.0.1. It issues no licence and no token:
// every request is refused, with the refusal code chosen from the request's process code.
using System;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;

namespace LicenseServer
{
    public class LicenseServerStub
    {
        /// <summary>Process code of an activation request (ProcessCode.ActivateLicense).</summary>
        private const int ActivateLicense = 1000;

        /// <summary>Refusal codes of the protocol (MessageCodeEnum): licence not found, invalid token.</summary>
        private const int LicenseNotFound = 105;
        private const int InvalidToken = 110;

        private readonly HttpListener _listener = new HttpListener();
        private Thread _thread;

        /// <summary>Number of requests answered so far.</summary>
        public int Requests;

        public LicenseServerStub(string prefix)
        {
            _listener.Prefixes.Add(prefix);
        }

        public void Start()
        {
            _listener.Start();
            _thread = new Thread(Listen) { IsBackground = true, Name = "LicenseServerStub" };
            _thread.Start();
        }

        public void Stop()
        {
            _listener.Stop();
            _listener.Close();
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                try
                {
                    string request;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    {
                        request = reader.ReadToEnd();
                    }

                    var body = Encoding.UTF8.GetBytes(Answer(request));
                    context.Response.ContentType = "text/xml; charset=utf-8";
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    Interlocked.Increment(ref Requests);
                }
                catch (Exception ex)
                {
                    context.Response.StatusCode = 500;
                    Console.Error.WriteLine(ex);
                }
                finally
                {
                    context.Response.OutputStream.Close();
                }
            }
        }

        /// <summary>
        /// Reads the CrossTalk message out of the SOAP envelope and builds the refusal for it:
        /// an activation is answered "licence not found", any other process "invalid token".
        /// </summary>
        public static string Answer(string soapRequest)
        {
            var envelope = new XmlDocument();
            envelope.LoadXml(soapRequest);
            var crossTalk = new XmlDocument();
            crossTalk.LoadXml(envelope.GetElementsByTagName("crossTalkMessage", "http://tempuri.org/")[0].InnerText);

            var header = crossTalk.SelectSingleNode("/CrossTalk_Message/CrossTalk_Header");
            int processCode = int.Parse(header.SelectSingleNode("ProcessCode").InnerText);
            string guid = header.SelectSingleNode("GUID")?.InnerText ?? Guid.Empty.ToString();

            int code = processCode == ActivateLicense ? LicenseNotFound : InvalidToken;
            string description = processCode == ActivateLicense
                ? "Não foi possível encontrar a licença."
                : "Token usado na solicitação não é valido.";

            string reply =
                "<CrossTalk_Message><CrossTalk_Header>" +
                "<ProcessCode>" + processCode + "</ProcessCode>" +
                "<MessageType>100</MessageType>" +
                "<ExchangePattern>2</ExchangePattern>" +
                "<GUID>" + SecurityElement.Escape(guid) + "</GUID>" +
                "<ResponseCode>0</ResponseCode>" +
                "<ResponseCodeMessage>" + SecurityElement.Escape(description) + "</ResponseCodeMessage>" +
                "<DateTime>" + XmlConvert.ToString(DateTime.Now, XmlDateTimeSerializationMode.Local) + "</DateTime>" +
                "</CrossTalk_Header><CrossTalk_Body><eformsresponse>" +
                "<message><code>" + code + "</code><description>" + SecurityElement.Escape(description) + "</description><observation /></message>" +
                "<TransferConfigStatus>false</TransferConfigStatus>" +
                "</eformsresponse></CrossTalk_Body></CrossTalk_Message>";

            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                   "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                   "<DoOperationResponse xmlns=\"http://tempuri.org/\"><DoOperationResult>" +
                   SecurityElement.Escape(reply) +
                   "</DoOperationResult></DoOperationResponse></soap:Body></soap:Envelope>";
        }
    }

    public static class Program
    {
        /// <summary>Runs the stand-in until Enter; the one argument is the listening prefix.</summary>
        public static void Main(string[] args)
        {
            var prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:59796/";
            var server = new LicenseServerStub(prefix);
            server.Start();
            Console.WriteLine("Licence server stand-in (refuses every request) on " + prefix);
            if (Console.IsInputRedirected)
            {
                Thread.Sleep(Timeout.Infinite);
            }
            Console.ReadLine();
            server.Stop();
        }
    }
}

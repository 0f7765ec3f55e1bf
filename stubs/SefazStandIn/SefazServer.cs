// Stand-in for the SEFAZ web services: an HTTP listener taking the SOAP 1.1/1.2 envelopes the
// web references send and answering each from the SefazRules computed answer.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;

namespace SefazStandIn
{
    public sealed class SefazServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly SefazRules _rules = new SefazRules();

        private SefazServer() { }

        /// <summary>Starts listening on the prefix (for instance http://127.0.0.1:8089/).</summary>
        public static SefazServer Start(string prefix)
        {
            var server = new SefazServer();
            // Nothing here requires or checks a client certificate, whereas the SEFAZ services
            // require HTTPS with the sender's client certificate.
            server._listener.Prefixes.Add(prefix);
            server._listener.Start();
            new Thread(server.Loop) { IsBackground = true }.Start();
            return server;
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Loop()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            string soapNs = "http://www.w3.org/2003/05/soap-envelope";
            string answer;
            int code = 200;
            try
            {
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                var envelope = new XmlDocument { PreserveWhitespace = true };
                envelope.LoadXml(body);
                soapNs = envelope.DocumentElement.NamespaceURI;
                var wrapper = FirstElement(Child(envelope.DocumentElement, "Body"));
                if (wrapper == null)
                    throw new InvalidOperationException("Corpo SOAP vazio.");

                XmlElement request;
                // Text messages carry the document as XML text, or compressed (…Zip, synchronous
                // reception) in GZip and Base64.
                var text = wrapper.InnerText.Trim();
                request = FirstElement(wrapper) ?? (text.StartsWith("<") ? Parse(text) : text.Length > 0 ? Unzip(text) : null);
                if (request == null)
                    throw new InvalidOperationException("Mensagem sem documento.");

                string result;
                lock (_rules)
                    result = _rules.Answer(request);

                // The answer depends only on the message's root element, whatever the URL or SOAP
                // action, while each real SEFAZ service has its own address per state.
                var resultName = wrapper.LocalName.Replace("Zip", "").Replace("DadosMsg", "ResultMsg");
                answer = "<" + resultName + " xmlns=\"" + wrapper.NamespaceURI + "\">" + result + "</" + resultName + ">";
            }
            catch (Exception ex)
            {
                code = 500;
                var reason = SecurityElement.Escape(ex.Message);
                answer = soapNs.Contains("2003")
                    ? "<soap:Fault><soap:Code><soap:Value>soap:Receiver</soap:Value></soap:Code><soap:Reason><soap:Text xml:lang=\"pt-BR\">" + reason + "</soap:Text></soap:Reason></soap:Fault>"
                    : "<soap:Fault><faultcode>soap:Server</faultcode><faultstring>" + reason + "</faultstring></soap:Fault>";
            }

            var bytes = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + soapNs + "\"><soap:Body>" + answer + "</soap:Body></soap:Envelope>");
            context.Response.StatusCode = code;
            context.Response.ContentType = (soapNs.Contains("2003") ? "application/soap+xml" : "text/xml") + "; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static XmlElement Unzip(string base64)
        {
            using (var gzip = new GZipStream(new MemoryStream(Convert.FromBase64String(base64.Trim())), CompressionMode.Decompress))
            using (var reader = new StreamReader(gzip, Encoding.UTF8))
                return Parse(reader.ReadToEnd());
        }

        private static XmlElement Parse(string xml)
        {
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }

        internal static XmlElement Child(XmlNode parent, string localName)
        {
            if (parent == null)
                return null;
            foreach (XmlNode node in parent.ChildNodes)
                if (node is XmlElement && node.LocalName == localName)
                    return (XmlElement)node;
            return null;
        }

        internal static XmlElement FirstElement(XmlNode parent)
        {
            if (parent == null)
                return null;
            foreach (XmlNode node in parent.ChildNodes)
                if (node is XmlElement)
                    return (XmlElement)node;
            return null;
        }
    }
}

/*
 * Builds SOAP 1.2 request envelopes as strings. Each method takes the url's last path segment, up
 * to its first dot, as a name and appends it to a fixed namespace on the message elements. The
 * payload goes in as escaped text, and the UTF-8 bytes are read back from memory. The methods
 * differ only in element names and in whether a header with cUF and versaoDados is written: always
 * in GenerateSoap, unless the version is "4.00" in GenerateSoapCTe, when useHeader is true in
 * GenerateSoapMDFe, and never in the two synchronous methods.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Linq;

namespace JalvaTec.eForms.Utilities.SOAP
{
    public class SoapXmlGenerator
    {
        public string GenerateSoap(string retXml, int connectionUf, string url, string urlVersion)
        {
            // For example, "x/ws/Recepcao.asmx" gives "Recepcao"; a url ending in '/' gives an
            // empty name, and a null url throws NullReferenceException.
            string element = url.Split('/').LastOrDefault()?.Split('.').FirstOrDefault();

            string resp = string.Empty;
            var ms = new MemoryStream();

            // Disposing the writer closes the memory stream, which is why the result is read back
            // inside this using block.
            using (var writer = new XmlTextWriter(ms, Encoding.UTF8))
            {
                // Writes the XML declaration, so the returned string starts with it and names
                // utf-8 as the encoding.
                writer.WriteStartDocument();

                // The soap prefix is part of the written element name and is declared by the
                // xmlns:soap attribute below.
                writer.WriteStartElement("soap:Envelope");
                writer.WriteAttributeString("xmlns:soap", "http://www.w3.org/2003/05/soap-envelope");
                writer.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                writer.WriteAttributeString("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");

                writer.WriteStartElement("soap:Header");
                writer.WriteStartElement("nfeCabecMsg");
                // This is a default namespace, so cUF and versaoDados inside the header element
                // fall into it too.
                writer.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/nfe/wsdl/" + element);
                // connectionUf is written as its decimal text, e.g. 35 becomes "35".
                writer.WriteElementString("cUF", connectionUf.ToString());
                writer.WriteElementString("versaoDados", urlVersion);
                writer.WriteEndElement();
                writer.WriteEndElement();

                writer.WriteStartElement("soap:Body");
                writer.WriteStartElement("nfeDadosMsg");
                writer.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/nfe/wsdl/" + element);
                // WriteString escapes markup. The payload is therefore sent as text content of
                // nfeDadosMsg, with '<' written as "&lt;", not as child elements.
                writer.WriteString(retXml);
                writer.WriteEndElement();
                writer.WriteEndElement();

                // Closes Envelope; WriteEndDocument would also close any elements left open.
                writer.WriteEndElement();
                writer.WriteEndDocument();

                // Flushing pushes the buffered bytes into the memory stream before it is read.
                writer.Flush();
                writer.Flush();

                // The reader detects and drops the byte order mark the writer emitted. The seek
                // back to the start is needed because writing left the position at the end.
                var sr = new StreamReader(ms, Encoding.UTF8, true);
                ms.Seek(0, SeekOrigin.Begin);
                // resp starts empty, so it ends up holding exactly the text that was read.
                resp += sr.ReadToEnd();
            }
            return resp;
        }

        public string GenerateSoapCTe(string retXml, int connectionUf, string url, string urlVersion)
        {
            // Same element-name rule as GenerateSoap, but the name is appended to the cte
            // namespace.
            string element = url.Split('/').LastOrDefault()?.Split('.').FirstOrDefault();

            string resp = string.Empty;
            var ms = new MemoryStream();

            using (var writer = new XmlTextWriter(ms, Encoding.UTF8))
            {
                writer.WriteStartDocument();

                writer.WriteStartElement("soap:Envelope");
                writer.WriteAttributeString("xmlns:soap", "http://www.w3.org/2003/05/soap-envelope");
                writer.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                writer.WriteAttributeString("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");

                // Only the exact string "4.00" drops the header; any other value, including null,
                // writes it.
                if (urlVersion != "4.00")
                {
                    writer.WriteStartElement("soap:Header");
                    writer.WriteStartElement("cteCabecMsg");
                    writer.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/cte/wsdl/" + element);
                    writer.WriteElementString("cUF", connectionUf.ToString());
                    writer.WriteElementString("versaoDados", urlVersion);
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }

                writer.WriteStartElement("soap:Body");
                writer.WriteStartElement("cteDadosMsg");
                writer.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/cte/wsdl/" + element);
                // Escaped as text, like the payload in GenerateSoap.
                writer.WriteString(retXml);
                writer.WriteEndElement();
                writer.WriteEndElement();

                writer.WriteEndElement();
                writer.WriteEndDocument();

                writer.Flush();
                writer.Flush();

                var sr = new StreamReader(ms, Encoding.UTF8, true);
                ms.Seek(0, SeekOrigin.Begin);
                resp += sr.ReadToEnd();
            }
            return resp;
        }

        /// <summary>
        /// Body only: no header, so no cUF or version is sent, and the payload is escaped text in
        /// cteDadosMsg.
        /// </summary>
        public string GenerateSoapSynchronousCTe(string msgsDadosContent, string url)
        {
            string element = url.Split('/').LastOrDefault()?.Split('.').FirstOrDefault();

            string resp = string.Empty;
            var ms = new MemoryStream();

            using (var writer = new XmlTextWriter(ms, Encoding.UTF8))
            {
                writer.WriteStartDocument();

                writer.WriteStartElement("soap:Envelope");
                writer.WriteAttributeString("xmlns:soap", "http://www.w3.org/2003/05/soap-envelope");
                writer.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                writer.WriteAttributeString("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");

                writer.WriteStartElement("soap:Body");
                writer.WriteStartElement("cteDadosMsg");
                writer.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/cte/wsdl/" + element);
                writer.WriteString(msgsDadosContent);
                writer.WriteEndElement();
                writer.WriteEndElement();

                writer.WriteEndElement();
                writer.WriteEndDocument();

                writer.Flush();
                writer.Flush();

                var sr = new StreamReader(ms, Encoding.UTF8, true);
                ms.Seek(0, SeekOrigin.Begin);
                resp += sr.ReadToEnd();
            }
            return resp;
        }

        /// <summary>
        /// useHeader alone decides whether the header is written; urlVersion appears only inside
        /// the header, so it is ignored when useHeader is false.
        /// </summary>
        public string GenerateSoapMDFe(string retXml, int connectionUf, string url, string urlVersion, bool useHeader)
        {
            string element = url.Split('/').LastOrDefault()?.Split('.').FirstOrDefault();

            string resp = string.Empty;
            var ms = new MemoryStream();

            using (var writer = new XmlTextWriter(ms, Encoding.UTF8))
            {
                writer.WriteStartDocument();

                writer.WriteStartElement("soap:Envelope");
                writer.WriteAttributeString("xmlns:soap", "http://www.w3.org/2003/05/soap-envelope");
                writer.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                writer.WriteAttributeString("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");

                if (useHeader)
                {
                    writer.WriteStartElement("soap:Header");
                    writer.WriteStartElement("mdfeCabecMsg");
                    writer.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/mdfe/wsdl/" + element);
                    writer.WriteElementString("cUF", connectionUf.ToString());
                    writer.WriteElementString("versaoDados", urlVersion);
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }

                writer.WriteStartElement("soap:Body");
                writer.WriteStartElement("mdfeDadosMsg");
                writer.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/mdfe/wsdl/" + element);
                writer.WriteString(retXml);
                writer.WriteEndElement();
                writer.WriteEndElement();

                writer.WriteEndElement();
                writer.WriteEndDocument();

                writer.Flush();
                writer.Flush();

                var sr = new StreamReader(ms, Encoding.UTF8, true);
                ms.Seek(0, SeekOrigin.Begin);
                resp += sr.ReadToEnd();
            }

            return resp;
        }

        /// <summary>
        /// Same as GenerateSoapSynchronousCTe, but with mdfeDadosMsg in the mdfe namespace.
        /// </summary>
        public string GenerateSoapSynchronousMDFe(string dadosMsgContent, string url)
        {
            string element = url.Split('/').LastOrDefault()?.Split('.').FirstOrDefault();

            string resp = string.Empty;
            var ms = new MemoryStream();

            using (var writer = new XmlTextWriter(ms, Encoding.UTF8))
            {
                writer.WriteStartDocument();

                writer.WriteStartElement("soap:Envelope");
                writer.WriteAttributeString("xmlns:soap", "http://www.w3.org/2003/05/soap-envelope");
                writer.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                writer.WriteAttributeString("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");

                writer.WriteStartElement("soap:Body");
                writer.WriteStartElement("mdfeDadosMsg");
                writer.WriteAttributeString("xmlns", "http://www.portalfiscal.inf.br/mdfe/wsdl/" + element);
                writer.WriteString(dadosMsgContent);
                writer.WriteEndElement();
                writer.WriteEndElement();

                writer.WriteEndElement();
                writer.WriteEndDocument();

                writer.Flush();
                writer.Flush();

                var sr = new StreamReader(ms, Encoding.UTF8, true);
                ms.Seek(0, SeekOrigin.Begin);
                resp += sr.ReadToEnd();
            }
            return resp;
        }
    }
}

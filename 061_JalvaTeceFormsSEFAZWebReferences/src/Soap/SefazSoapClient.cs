/*
 * Builds a SOAP 1.2 envelope by hand around an XML document or around escaped compressed text,
 * posts it with the action in the Content-Type, and reads back the answer. Subclasses fix the WSDL
 * namespace and the data message element in the constructor, and their operation methods reach the
 * four-argument Send. A SOAP fault in the answer is raised as a SoapException, even when it
 * arrives with an HTTP error status. Otherwise the first element inside the body's result message
 * is returned.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Text;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;

namespace JalvaTec.eForms.SEFAZ.WebReferences.Soap
{
    /// <summary>
    /// Base of the SEFAZ web references: a SOAP 1.2 document/literal client that sends the request
    /// document inside the service's data message element (nfeDadosMsg, cteDadosMsg, mdfeDadosMsg)
    /// with the optional header, and returns the document the service answers with.
    /// </summary>
    [WebServiceBinding(Namespace = "http://www.portalfiscal.inf.br/")]
    public abstract class SefazSoapClient : SoapHttpClientProtocol
    {
        private const string Soap12 = "http://www.w3.org/2003/05/soap-envelope";

        private readonly string _namespace;
        private readonly string _dataMsg;

        /// <summary>
        /// dataMsg names the body element that wraps the request and defaults to nfeDadosMsg.
        /// </summary>
        protected SefazSoapClient(string wsdlNamespace, string dataMsg = "nfeDadosMsg")
        {
            _namespace = wsdlNamespace;
            _dataMsg = dataMsg;
            SoapVersion = SoapProtocolVersion.Soap12;
        }

        protected XmlNode Send(string operation, XmlNode document, SefazCabecMsg header = null)
        {
            // A null document is sent as an empty data message element, so OuterXml is never read
            // on null.
            return Send(operation, _dataMsg, document == null ? string.Empty : document.OuterXml, header);
        }

        protected XmlNode SendZip(string operation, string compressed, SefazCabecMsg header = null)
        {
            // The element name gains Zip, for example nfeDadosMsgZip. The payload is escaped
            // because it goes in as text content, not as markup.
            return Send(operation, _dataMsg + "Zip", Escape(compressed), header);
        }

        /// <summary>Posts the envelope and returns the answered document (the first element inside the result message).</summary>
        protected XmlNode Send(string operation, string element, string content, SefazCabecMsg header)
        {
            var envelope = new StringBuilder();
            envelope.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            envelope.Append("<soap12:Envelope xmlns:soap12=\"").Append(Soap12).Append("\">");
            if (header != null)
                envelope.Append("<soap12:Header>").Append(header.ToXml(_namespace)).Append("</soap12:Header>");
            envelope.Append("<soap12:Body><").Append(element).Append(" xmlns=\"").Append(_namespace).Append("\">")
                .Append(content).Append("</").Append(element).Append("></soap12:Body></soap12:Envelope>");

            // Url must be set before the call, because new Uri throws on a null or relative
            // address.
            var request = (HttpWebRequest)GetWebRequest(new Uri(Url));
            request.Method = "POST";
            // The action is the namespace, a slash and the operation, passed as a Content-Type
            // parameter as SOAP 1.2 expects.
            request.ContentType = "application/soap+xml; charset=utf-8; action=\"" + _namespace + "/" + operation + "\"";
            var bytes = Encoding.UTF8.GetBytes(envelope.ToString());
            // The length counts UTF-8 bytes, not characters, so non-ASCII text is measured
            // correctly.
            request.ContentLength = bytes.Length;
            using (var stream = request.GetRequestStream())
                stream.Write(bytes, 0, bytes.Length);

            var answer = new XmlDocument();
            try
            {
                using (var response = GetWebResponse(request))
                using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    answer.LoadXml(reader.ReadToEnd());
            }
            catch (WebException ex) when (ex.Response != null)
            {
                // An HTTP error that still carries a body, as a SOAP fault usually does, is read
                // like a normal answer so that the fault check below can report it. A WebException
                // with no response propagates.
                using (var reader = new StreamReader(ex.Response.GetResponseStream(), Encoding.UTF8))
                    answer.LoadXml(reader.ReadToEnd());
            }

            var ns = new XmlNamespaceManager(answer.NameTable);
            // The prefix s is bound to whatever namespace the answer's root uses, so both SOAP 1.2
            // and SOAP 1.1 envelopes match the paths below.
            ns.AddNamespace("s", answer.DocumentElement.NamespaceURI);
            var fault = answer.SelectSingleNode("/s:Envelope/s:Body/s:Fault", ns);
            if (fault != null)
            {
                // Takes the SOAP 1.2 Reason/Text or the unqualified SOAP 1.1 faultstring. If
                // neither is there, the fault's whole text becomes the message.
                var reason = fault.SelectSingleNode("s:Reason/s:Text|faultstring", ns) ?? fault;
                throw new SoapException(reason.InnerText, SoapException.ServerFaultCode);
            }

            // The body's first element is the result message, and the loop returns its first
            // element child. If that message has no element child, the message itself is returned.
            // An empty body returns null.
            var result = answer.SelectSingleNode("/s:Envelope/s:Body/*", ns);
            if (result == null)
                return null;
            foreach (XmlNode child in result.ChildNodes)
                if (child.NodeType == XmlNodeType.Element)
                    return child;
            return result;
        }

        protected static XmlNode[] Wrap(XmlNode node)
        {
            // A null node becomes a one-item array that holds null, not an empty array.
            return node == null ? new XmlNode[] { null } : new[] { node };
        }

        private static string Escape(string text)
        {
            // Replaces <, >, &, quotes and apostrophes with entities, and treats null as empty
            // text.
            return System.Security.SecurityElement.Escape(text ?? string.Empty);
        }
    }

    /// <summary>SOAP header of the SEFAZ services (nfeCabecMsg, cteCabecMsg, mdfeCabecMsg).</summary>
    public abstract class SefazCabecMsg : SoapHeader
    {
        public string cUF { get; set; }

        public string versaoDados { get; set; }

        internal string ToXml(string wsdlNamespace)
        {
            // The header element takes the runtime class name, so a subclass named nfeCabecMsg is
            // written as an nfeCabecMsg element.
            var name = GetType().Name;
            return "<" + name + " xmlns=\"" + wsdlNamespace + "\"><cUF>" + cUF + "</cUF><versaoDados>" + versaoDados
                + "</versaoDados></" + name + ">";
        }
    }

    /// <summary>Body message holding the document nodes (nfeDadosMsg / nfeResultMsg).</summary>
    public abstract class SefazMsg
    {
        public XmlNode[] Any { get; set; }
    }

    /// <summary>Completed-event arguments of the asynchronous calls.</summary>
    public abstract class SefazCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        protected SefazCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public XmlNode Result
        {
            get
            {
                // Throws if the call failed or was cancelled. Only then is the first result item
                // cast and returned.
                RaiseExceptionIfNecessary();
                return (XmlNode)results[0];
            }
        }
    }
}

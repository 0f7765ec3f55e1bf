/*
 * Carries a SOAP web reference through the request table. SerializeHeader turns a proxy into a
 * Header element holding its type name, URL, timeout and SOAP header. ProcessRequest rebuilds an
 * equal proxy from that text, adds a client certificate, loads MessageIn as XML and invokes the
 * proxy's XmlNode-in, XmlNode-out method. Both ends find the SOAP header through
 * SoapHeaderProperty, so the header written is the one read back. Failures reach the base worker,
 * which stores GetDefaultReturn's document instead.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using JalvaTec.DocSearch.Domain.VO;
using JalvaTec.Security;

namespace JalvaTec.DocSearch.Domain.Processors
{
    /// <summary>
    /// Processor for the SEFAZ SOAP web references: the header keeps the proxy's type, URL,
    /// timeout and SOAP header; the request is answered by calling the proxy's operation (its one
    /// method taking and returning an XmlNode) with the message, under the certificate named by
    /// the request's Identify.
    /// </summary>
    public class DocSearchSoapProcessor : DocSearchAbstractProcessor
    {
        public override string SerializeHeader(object header)
        {
            // Throws InvalidCastException when the header object is not a SOAP client proxy.
            var proxy = (SoapHttpClientProtocol)header;
            var root = new XElement("Header",
                new XAttribute("type", proxy.GetType().AssemblyQualifiedName),
                new XAttribute("url", proxy.Url ?? string.Empty),
                new XAttribute("timeout", proxy.Timeout));
            var soapHeader = SoapHeaderProperty(proxy.GetType());
            var value = soapHeader?.GetValue(proxy);
            if (value != null)
            {
                using (var writer = new StringWriter())
                {
                    // The serialized header becomes the only child element of Header, which
                    // ProcessRequest reads back as the first child.
                    new XmlSerializer(soapHeader.PropertyType).Serialize(writer, value);
                    root.Add(XElement.Parse(writer.ToString()));
                }
            }
            return root.ToString(SaveOptions.DisableFormatting);
        }

        public override string GetDefaultReturn(string[] values)
        {
            // Missing values give empty elements, and each value is escaped; the worker's values
            // "", "000" and "Timeout" yield an empty tpAmb, cStat 000 and xMotivo Timeout.
            return string.Format("<retDocSearch><tpAmb>{0}</tpAmb><cStat>{1}</cStat><xMotivo>{2}</xMotivo></retDocSearch>",
                SecurityElement.Escape(values.ElementAtOrDefault(0) ?? string.Empty),
                SecurityElement.Escape(values.ElementAtOrDefault(1) ?? string.Empty),
                SecurityElement.Escape(values.ElementAtOrDefault(2) ?? string.Empty));
        }

        protected override string ProcessRequest(DocSearchRequest request)
        {
            var header = XElement.Parse(request.HeaderIn);
            // Throws when the stored type name cannot be resolved; the timeout cast three lines
            // below throws when its attribute is absent.
            var type = Type.GetType((string)header.Attribute("type"), true);
            var proxy = (SoapHttpClientProtocol)Activator.CreateInstance(type);
            proxy.Url = (string)header.Attribute("url");
            proxy.Timeout = (int)header.Attribute("timeout");

            var soapHeader = SoapHeaderProperty(type);
            var soapHeaderXml = header.Elements().FirstOrDefault();
            if (soapHeader != null && soapHeaderXml != null)
            {
                using (var reader = soapHeaderXml.CreateReader())
                    soapHeader.SetValue(proxy, new XmlSerializer(soapHeader.PropertyType).Deserialize(reader));
            }

            // An empty Identify, or one that matches no certificate, sends the call without a
            // client certificate; inactive certificates are still used.
            if (!string.IsNullOrEmpty(request.Identify))
            {
                var certificate = CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(request.Identify, false);
                if (certificate != null)
                    proxy.ClientCertificates.Add(certificate);
            }

            // DeclaredOnly skips the base class's methods; First throws InvalidOperationException
            // when the proxy declares no such method.
            var operation = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .First(m => m.ReturnType == typeof(XmlNode) && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(XmlNode));
            var message = new XmlDocument();
            message.LoadXml(request.MessageIn);

            Log.DebugFormat("Consultando {0}.{1} em {2} para a requisição {3}", type.Name, operation.Name, proxy.Url, request.ProtocolID);
            try
            {
                var answer = (XmlNode)operation.Invoke(proxy, new object[] { message.DocumentElement });
                return answer.OuterXml;
            }
            catch (TargetInvocationException ex)
            {
                // Unwrapping lets the base worker log the service's own exception and put that
                // exception's message, not the reflection wrapper's, in xMotivo.
                throw ex.InnerException;
            }
        }

        private static PropertyInfo SoapHeaderProperty(Type proxyType)
        {
            return proxyType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(p => typeof(SoapHeader).IsAssignableFrom(p.PropertyType) && p.CanWrite);
        }
    }
}

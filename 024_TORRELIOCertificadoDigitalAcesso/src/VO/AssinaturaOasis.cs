/*
 * Extends SignedXml so that signature references can also resolve elements marked with a
 * WS-Security utility wsu:Id attribute, which the base lookup does not cover.
 */
using System.Xml;
using System.Security.Cryptography.Xml;

namespace TORRELIO.CertificadoDigital.AcessoApi.VO
{
    internal class AssinaturaOasis : SignedXml
    {
        public AssinaturaOasis(XmlDocument xml) : base(xml)
        {

        }
        public override XmlElement GetIdElement(XmlDocument doc, string id)
        {
            // The standard lookup runs first, and the wsu search below runs only when it finds
            // nothing.
            XmlElement retorno = base.GetIdElement(doc, id);
            if (retorno == null)
            {
                var wsuNamespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
                var nsManager = new XmlNamespaceManager(doc.NameTable);
                nsManager.AddNamespace("wsu", wsuNamespace);
                foreach (XmlNode node in doc.SelectNodes("//*[@wsu:Id]", nsManager))
                {
                    var elemento = node as XmlElement;
                    // A null id is compared as an empty string, and the first matching element in
                    // document order wins.
                    if (elemento != null && elemento.GetAttribute("Id", wsuNamespace) == (id ?? string.Empty))
                    {
                        retorno = elemento;
                        break;
                    }
                }
            }
            return retorno;
        }
    }
}

/*
 * XML-serializable shapes for boleto print requests, plus plain holders for boleto e-mail sends
 * and the NFe documents attached to them. The constructors create empty lists, so serializing a
 * fresh object gives empty collections and never null ones.
 */
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.Xml.Serialization;

namespace JalvaTec.eForms.Services.Business.B2BService
{
    [XmlRoot("boletos")]
    public class B2BBoletos
    {
        /// <summary>
        /// Serialized as a &lt;chaves&gt; wrapper holding one &lt;chave&gt; element per key.
        /// </summary>
        [XmlArray("chaves")]
        [XmlArrayItem("chave")]
        public List<string> Keys { get; set; }

        [XmlElement("impressora")]
        public string PrinterName { get; set; }

        /// <summary>
        /// XmlElement on a list writes each item as a repeated &lt;boleto&gt; element directly
        /// under &lt;boletos&gt;, with no wrapper element.
        /// </summary>
        [XmlElement("boleto")]
        public List<B2BBoleto> Formularies { get; set; }

        public B2BBoletos()
        {
            Keys = new List<string>();
            Formularies = new List<B2BBoleto>();
        }
    }

    /// <summary>
    /// Not marked for XML serialization; it carries the boleto data XML together with recipients
    /// and the NFe documents to send.
    /// </summary>
    public class B2BBoletoEmail
    {
        public string XmlDataBoleto { get; set; }

        public List<string> DestEmails { get; set; }

        public List<B2BBoletoNFeSend> DocumentsNFe { get; set; }

        public B2BBoletoEmail()
        {
            DocumentsNFe = new List<B2BBoletoNFeSend>();
            DestEmails = new List<string>();
        }

    }

    public class B2BBoletoNFeSend
    {
        public string XmlData { get; set; }

        public string ProcXml { get; set; }

        public string DocumentKey { get; set; }

        public bool HasCancelledStatus { get; set; }

        public bool HasClosedStatus { get; set; }
    }


    public class B2BBoleto
    {
        [XmlElement("formulario")]
        public string Formulary { get; set; }
    }
}

/*
 * Holds the input document and conversion settings that the NFe, CTe, CTe simple, CTeOS and MDFe
 * parameter classes inherit, and splits incoming XML into a main document and an extra document.
 * SetDocumentAndExtraDoc cuts known sections out of the full XML, assigns them to ExtraDoc wrapped
 * in extradoc, and assigns the rest to Xml. The ExtraDoc setter normalizes that text and calls
 * SeparateXml, which copies each section into its own string field and prunes superseded EVTCCE
 * documents. Public fields are bound by XmlSerializer under the XmlRoot names of the derived
 * classes.
 */
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.Parameters
{
    public abstract class AbstractXmlDataParameters
    {
        /// <summary>
        /// Section strings filled by SeparateXml; each stays empty when its tag is absent.
        /// </summary>
        public string AddDataXml = string.Empty;
        public string BoletoXml = string.Empty;
        public string PixXml = string.Empty;
        public string DocumentsXml = string.Empty;
        public string DynamicItensXml = string.Empty;
        public string XmlData = string.Empty;
        public string FilePath = string.Empty;
        public string LogoBase64Data = string.Empty;
        public FormatFields FormatFields = new FormatFields();
        public string PjlHeader = string.Empty;
        public string PjlFooter = string.Empty;
        public ClearableFields ClearableFields;
        public string JobName;
        public bool Grouped;
        public int ThreadId;
        public bool SequentialPrint;
        public bool IsB2B;
        public bool VerifyNotPrintFormulary;
        public bool PrintOriginaryDoc;
        public bool PrintOriginaryKeyDoc;
        public bool ConstrastCNPJCPFSerieNumberDoc;
        public int AUTOMATENULLIFYNORMAL;
        public int AUTOMATECANINU;
        public int AUTOMATECONTINGDOCGEN;
        public int AUTOMATECONTINGDOCGENRET;
        public int REUSESERIENDOCNORMAL;
        public bool RemoveSpecialChar;
        /// <summary>
        /// Remove os espaços vazios no xml
        /// True remove os espaços vazios no xml
        /// False mantém os espaços vazios no xml
        /// </summary>
        public bool RemoveSpacesEmpty;
        public bool CalcDigitVerifier;
        public bool InsertAutomaticFields;
        public string AutomaticVersion;
        public string DocumentKey;
        public bool ConvertCodesToString;

        /// <summary>
        /// Serialized as a Formulary element whose children are named FormularyVO.
        /// </summary>
        [XmlArray("Formulary")]
        [XmlArrayItem("FormularyVO")]
        public List<FormularyDefault> Formulary = new List<FormularyDefault>();

        /// <summary>
        /// Serialized as AutomaticFields with TORRELIOAutomaticFieldsVO item elements.
        /// </summary>
        [XmlArray("AutomaticFields")]
        [XmlArrayItem("TORRELIOAutomaticFieldsVO")]
        public List<AutomaticField> AutomaticFields = new List<AutomaticField>();

        private string _xml = string.Empty;
        private string _extraDoc = string.Empty;

        public FormularyPrinter Printer { get; set; }

        /// <summary>
        /// Setting Xml stores the result of RemoveNamespaceFromXml rather than the assigned text.
        /// </summary>
        public string Xml
        {
            get
            {
                return _xml;
            }
            set
            {
                _xml = value.RemoveNamespaceFromXml();
            }
        }

        /// <summary>
        /// Write-only. Null or empty is ignored and leaves section fields from any earlier
        /// assignment in place. Every space directly before &gt; or /&gt;, even inside text, is
        /// dropped (so &lt;a &gt; becomes &lt;a&gt;) before SeparateXml parses the text.
        /// </summary>
        public string ExtraDoc
        {
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    _extraDoc = value.Replace(" >", ">").Replace(" />", "/>");
                    if (!string.IsNullOrEmpty(_extraDoc))
                    {
                        SeparateXml();
                    }
                }
            }
        }

        /// <summary>
        /// Malformed _extraDoc makes XDocument.Parse throw XmlException before any section field is
        /// set.
        /// </summary>
        private void SeparateXml()
        {
            var extraDoc = XDocument.Parse(_extraDoc);

            if (_extraDoc.TagIsValid("dadosAdic"))
            {
                AddDataXml = extraDoc.FindElement("dadosAdic").ToString();
            }

            if (_extraDoc.TagIsValid("boleto"))
            {
                BoletoXml = extraDoc.FindElement("boleto").ToString();
            }
            if (_extraDoc.TagIsValid("pix"))
            {
                PixXml = extraDoc.FindElement("pix").ToString();
            }
            if (_extraDoc.TagIsValid("documentos"))
            {
                var documentos = extraDoc.FindElement("documentos")
                                         .FindChildren("documento");

                // Removal waits until both loops finish so documentos is not modified while it is
                // being enumerated.
                var docsToRemove = new List<XNode>();
                foreach (var documento in documentos)
                {
                    // Keeps only the EVTCCE documents with the highest EVENTO_NSEQEVENTO: with
                    // sequences 1, 2 and 3, the first two each find a larger one and are removed,
                    // and equal maxima all stay. Non-EVTCCE documents are left alone.
                    if (GetTagValue(documento.ToString(), "formulario") == "EVTCCE")
                    {
                        // Stripping DOCUMENTO_ lets a DOCUMENTO_EVENTO_NSEQEVENTO tag be read as
                        // EVENTO_NSEQEVENTO; a missing tag yields an empty string, which
                        // Convert.ToInt32 rejects with FormatException.
                        var seqEventDoc1 = Convert.ToInt32(GetTagValue(documento.ToString().Replace("DOCUMENTO_", ""), "EVENTO_NSEQEVENTO"));
                        foreach (var documento2 in documentos)
                        {
                            if (GetTagValue(documento2.ToString(), "formulario") == "EVTCCE")
                            {
                                var seqEventDoc2 = Convert.ToInt32(GetTagValue(documento2.ToString().Replace("DOCUMENTO_", ""), "EVENTO_NSEQEVENTO"));
                                if (seqEventDoc2 > seqEventDoc1)
                                {
                                    docsToRemove.Add(documento);
                                    break;
                                }
                            }
                        }
                    }
                }
                if (docsToRemove.Count > 0)
                {
                    docsToRemove.ForEach(n => n.Remove());
                }
                // Serialized after the removals, so DocumentsXml reflects the pruned tree.
                DocumentsXml = extraDoc.FindElement("documentos").ToString();
            }
            if (_extraDoc.TagIsValid("itensDinamicos"))
            {
                DynamicItensXml = extraDoc.FindElement("itensDinamicos").ToString();
            }
        }

        /// <summary>
        /// fullXml must be well-formed. Each section found is appended to extraDoc in the fixed
        /// order dadosAdic, boleto, pix, documentos, itensDinamicos, impressaoControlada, and is
        /// cut from the document by plain string replacement.
        /// </summary>
        public void SetDocumentAndExtraDoc(string fullXml)
        {
            var extraDoc = string.Empty;
            var document = fullXml;

            var xmlDocument = XDocument.Parse(fullXml);

            if (fullXml.TagIsValid("dadosAdic"))
            {
                var addDataXml = xmlDocument.FindElement("dadosAdic").ToString();
                if (addDataXml.Length > 0)
                {
                    extraDoc += addDataXml;
                    // The cut is textual: it removes the section only where fullXml contains it
                    // exactly as XElement.ToString renders it, and it removes every identical
                    // occurrence.
                    document = document.Replace(addDataXml, "");
                }
            }
            if (fullXml.TagIsValid("boleto"))
            {
                var boletoDataXml = xmlDocument.FindElement("boleto").ToString();
                if (boletoDataXml.Length > 0)
                {
                    extraDoc += boletoDataXml;
                    document = document.Replace(boletoDataXml, "");
                }
            }
            if (fullXml.TagIsValid("pix"))
            {
                var pixDataXml = xmlDocument.FindElement("pix").ToString();
                if (pixDataXml.Length > 0)
                {
                    extraDoc += pixDataXml;
                    document = document.Replace(pixDataXml, "");
                }
            }
            if (fullXml.TagIsValid("documentos"))
            {
                var documentsXml = xmlDocument.FindElement("documentos").ToString();
                if (documentsXml.Length > 0)
                {
                    extraDoc += documentsXml;
                    document = document.Replace(documentsXml, "");
                }
            }
            if (fullXml.TagIsValid("itensDinamicos"))
            {
                var listDynamicItems = xmlDocument.FindElement("itensDinamicos").ToString();
                if (listDynamicItems.Length > 0)
                {
                    extraDoc += listDynamicItems;
                    document = document.Replace(listDynamicItems, "");
                }
            }
            if (fullXml.TagIsValid("impressaoControlada"))
            {
                var controlledPrintingXML = xmlDocument.FindElement("impressaoControlada").ToString();
                if (controlledPrintingXML.Length > 0)
                {
                    extraDoc += controlledPrintingXML;
                    document = document.Replace(controlledPrintingXML, "");
                }
            }

            // Null when no section was found, so the ExtraDoc setter skips parsing; ExtraDoc is
            // set before Xml, which receives the remaining text.
            ExtraDoc = string.IsNullOrEmpty(extraDoc) ? null : "<extradoc>" + extraDoc + "</extradoc>";
            Xml = document;
        }

        /// <summary>
        /// Returns the text between the first &lt;tag&gt; and the first &lt;/tag&gt;, matching only
        /// attribute-free opening tags: for &lt;formulario&gt;EVTCCE&lt;/formulario&gt; it returns
        /// EVTCCE, and it returns empty when either tag is missing.
        /// </summary>
        private string GetTagValue(string xml, string tag)
        {
            var init = xml.IndexOf("<" + tag + ">");
            var end = xml.IndexOf("</" + tag + ">");
            if (init == -1 || end == -1)
            {
                return string.Empty;
            }
            return xml.Substring(init, end - init).Replace("<" + tag + ">", "");
        }

        /// <summary>
        /// Excluded from XML serialization.
        /// </summary>
        [XmlIgnore]
        public XDocument XmlDocument { get; set; }
    }
}

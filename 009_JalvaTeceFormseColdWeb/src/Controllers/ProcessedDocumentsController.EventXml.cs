/*
 * Builds display-ready XML for fiscal documents and their events by loading an XML string, adding
 * elements under a named child of the root (status, description, digest, protocol, annulment and
 * substitute ids, additional data) and returning the rewritten text. The GetEventos overloads
 * fetch the events for a record oid through the cold service and serialize each event object into
 * its own XML. They then apply per-type layout fixes, AdjustEventGeneric first and then the
 * extension-request, MDFe, export-averbation or CTe adjustments, and wrap everything in an
 * evento_data element, with GTV events grouped apart in GTV_data. Many adjustments search and
 * insert by string offsets, so they depend on the exact tag text of the input and on earlier
 * insertions having run in the order shown. The column-index helpers read the currently selected
 * metadata to locate the FDF and XML columns of a result table.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.eColdWeb.Classes;
using JalvaTec.eForms.eColdWeb.Helpers;
using JalvaTec.eForms.Services;
using JalvaTec.eForms.Services.Business;
using JalvaTec.eForms.Services.Business.Cold;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.VO.Cold;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using Oblato.Parser;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Web.Mvc;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Telerik.Web.Mvc;

namespace JalvaTec.eForms.eColdWeb.Controllers
{
    public partial class ProcessedDocumentsController : AbstractController
    {
        /// <summary>
        /// Only direct children of the root are searched, and only the first one named parentTag is
        /// changed. It receives IdStatusDoc and IdDescriptionDoc, plus DigestValue when a digest is
        /// given, in that order. If no child matches, the input comes back re-serialized but
        /// otherwise unchanged.
        /// </summary>
        private string AddStatusAndDigestValueTagsToXML(string xml, string statusValue, string descriptionValue, string digestValue, string parentTag)
        {
            XmlDocument _xmlDocument = new XmlDocument();
            _xmlDocument.LoadXml(xml);
            XmlNode root = _xmlDocument.DocumentElement;

            XmlNodeList childNodes = root.ChildNodes;
            foreach (XmlNode node in childNodes)
            {
                if (node.Name == parentTag)
                {
                    XmlElement elementStatus = _xmlDocument.CreateElement("IdStatusDoc");
                    XmlText textStatus = _xmlDocument.CreateTextNode(statusValue);
                    elementStatus.AppendChild(textStatus);
                    node.AppendChild(elementStatus);

                    // When statusValue equals either 101 or 151, the caller's description is
                    // discarded and replaced with a cancellation text chosen by parentTag. For
                    // example, status 101 with parentTag "infNFe" stores "Cancelamento de NF-e
                    // homologado".
                    if (statusValue.IsEqualsAny("101", "151"))
                        descriptionValue = ChangeCancelDescriptionValue(parentTag);

                    XmlElement elementDescription = _xmlDocument.CreateElement("IdDescriptionDoc");
                    XmlText textDescription = _xmlDocument.CreateTextNode(descriptionValue);
                    elementDescription.AppendChild(textDescription);
                    node.AppendChild(elementDescription);

                    // A null or empty digest adds no DigestValue element at all, rather than an
                    // empty one.
                    if (!string.IsNullOrEmpty(digestValue))
                    {
                        XmlElement elementDigest = _xmlDocument.CreateElement("DigestValue");
                        XmlText textDigest = _xmlDocument.CreateTextNode(digestValue);
                        elementDigest.AppendChild(textDigest);
                        node.AppendChild(elementDigest);
                    }

                    // Stops after the first match, so a parentTag repeated at root level gets the
                    // tags only once.
                    break;
                }
            }

            return _xmlDocument.OuterXml;
        }

        /// <summary>
        /// Matching is exact and case-sensitive. Any tag other than the three listed, including a
        /// differently cased spelling, yields the generic text.
        /// </summary>
        private string ChangeCancelDescriptionValue(string parentTag)
        {
            switch (parentTag)
            {
                case "infNFe":
                    return "Cancelamento de NF-e homologado";
                case "infCte":
                    return "Cancelamento de CT-e homologado";
                case "infMDFe":
                    return "Cancelamento de MDF-e homologado";
                default:
                    return "Cancelamento homologado";
            }
        }

        /// <summary>
        /// Walks the path in tagParents one level per outer iteration, each time searching only the
        /// children of the node matched at the previous level. The new element goes under the node
        /// matching the last name. Example: ("infNFe", "ide") matches infNFe among the root's
        /// children, moves into its children, then appends under ide. An empty tagParents adds
        /// nothing.
        /// </summary>
        private string AddElementToXML(string xml, string elementName, string value, params string[] tagParents) // tagParent são as tags-pais em ordem sequencial
        {
            XmlDocument _xmlDocument = new XmlDocument();
            _xmlDocument.LoadXml(xml);
            XmlNode root = _xmlDocument.DocumentElement;
            XmlNodeList childNodes = root.ChildNodes;
            XmlNodeList childNodesSon = null;
            // Counts the path level being searched. It starts at 1 so that it equals
            // tagParents.Length exactly when the final name is being matched.
            int i = 1;

            foreach (var parent in tagParents)
            {
                // When a level finds no match, childNodesSon keeps its previous value, so the next
                // name is searched in the same list. If the very first level fails, it stays null
                // and the rest of the path is skipped.
                if (childNodes != null)
                {
                    foreach (XmlNode node in childNodes)
                    {
                        if (node.Name == parent)
                        {
                            // Intermediate names only descend into their children; the element is
                            // created only at the final level.
                            if (i < tagParents.Length)
                            {
                                childNodesSon = node.ChildNodes;
                                i += 1;
                                break;
                            }

                            XmlElement elementStatus = _xmlDocument.CreateElement(elementName);
                            XmlText textStatus = _xmlDocument.CreateTextNode(value);
                            elementStatus.AppendChild(textStatus);
                            node.AppendChild(elementStatus);
                            break;
                        }
                    }
                }

                childNodes = childNodesSon;
            }

            return _xmlDocument.OuterXml;
        }

        /// <summary>
        /// For MDFe XML containing infMDFeSupl, the additional data is inserted right after the
        /// first closing &lt;/infMDFeSupl&gt; and the text is returned without a new root. For CTe,
        /// ReceiptOfLoad or TaxInvoice XML containing infCTeSupl, the data is inserted after
        /// &lt;/infCTeSupl&gt;, and AddRootTag is then also called with the same data. Every other
        /// case goes straight to AddRootTag.
        /// </summary>
        private string AppendAdditionalDataToXml(string rootTag, string infTag, string xml, string xmlAdditionalData, SpecialMetadataKind kind)
        {
            if (kind == SpecialMetadataKind.MDFe && xml.IndexOf("infMDFeSupl") > -1)
            {
                // The offset is taken from the closing tag, so the closing tag is expected
                // whenever the name search above succeeds.
                int position = xml.IndexOf("</infMDFeSupl>") + "</infMDFeSupl>".Length;
                xml = xml.Insert(position, xmlAdditionalData);
                return xml;
            }
            if ((kind == SpecialMetadataKind.CTe && xml.IndexOf("infCTeSupl") > -1)
                || (kind == SpecialMetadataKind.ReceiptOfLoad && xml.IndexOf("infCTeSupl") > -1)
                || (kind == SpecialMetadataKind.TaxInvoice && xml.IndexOf("infCTeSupl") > -1))
            {
                int position = xml.IndexOf("</infCTeSupl>") + "</infCTeSupl>".Length;
                xml = xml.Insert(position, xmlAdditionalData);
                return AddRootTag(rootTag, infTag, xml, xmlAdditionalData);
            }
            return AddRootTag(rootTag, infTag, xml, xmlAdditionalData);
        }

        /// <summary>
        /// Takes XmlManipulation's XMLResult for infTag and concatenates it with the additional
        /// data inside a new root. For example, rootTag "nfeProc" gives "&lt;nfeProc&gt;" + result
        /// + data + "&lt;/nfeProc&gt;". rootTag is inserted as raw text, so it must be a valid
        /// element name.
        /// </summary>
        private string AddRootTag(string rootTag, string infTag, string xml, string xmlAdditionalData)
        {
            XmlManipulation xmlManipulationInfo = new XmlManipulation();
            xmlManipulationInfo.ExecuteXMLReader(xml, infTag, infTag, true);
            string xmlResult = string.Format("<{0}>{1}{2}</{0}>", rootTag, xmlManipulationInfo.XMLResult, xmlAdditionalData);
            return xmlResult;
        }

        /// <summary>
        /// Each insertion runs only when its event marker is present and the field is absent, and
        /// each uses the first occurrence of its anchor tag. Order matters: longitude is anchored
        /// on the latitude inserted just before it. infEntrega is anchored on ComprovanteEntrega,
        /// which GetEventos inserts for evCECTe events before calling this method.
        /// </summary>
        private string AdjustEventCTe(string xml)
        {
            // Para podermos ajustar corretamente o XML para o padrão da SEFAZ apenas para visualização, preenchi os campos obrigatórios que não existem no XML com valor vazio.
            // De qualquer forma, essa alteração é apenas para exibição da SEFAZ

            if (!xml.Contains("</vICMSST>") && xml.Contains("</evEPECCTe>"))
            {
                int position = xml.IndexOf("</vICMS>") + "</vICMS>".Length;
                xml = xml.Insert(position, "<vICMSST></vICMSST>");
            }

            if (!xml.Contains("</latitude>") && !xml.Contains("</longitude>") && xml.Contains("</evCECTe>"))
            {
                int position = xml.IndexOf("</xNome>") + "</xNome>".Length;
                xml = xml.Insert(position, "<latitude></latitude>");

                position = xml.IndexOf("</latitude>") + "</latitude>".Length;
                xml = xml.Insert(position, "<longitude></longitude>");
            }

            if (!xml.Contains("</infEntrega>") && xml.Contains("</evCECTe>"))
            {
                int position = xml.IndexOf("</ComprovanteEntrega>") + "</ComprovanteEntrega>".Length;
                xml = xml.Insert(position, "<infEntrega></infEntrega>");
            }

            return xml;
        }

        /// <summary>
        /// The protocol element name depends on kind; TaxInvoice shares protCTe with CTe. For any
        /// other kind tagName stays empty, so any xmlAuth beginning with "&lt;" takes the first
        /// branch.
        /// </summary>
        private string AddProtToXML(string xml, string xmlAuth, SpecialMetadataKind kind)
        {
            XmlDocument _xmlDocument = new XmlDocument();
            _xmlDocument.LoadXml(xml);
            XmlNode root = _xmlDocument.DocumentElement;
            string tagName = string.Empty;
            switch (kind)
            {
                case SpecialMetadataKind.NFe:
                    tagName = "protNFe";
                    break;
                case SpecialMetadataKind.CTe:
                case SpecialMetadataKind.TaxInvoice:
                    tagName = "protCTe";
                    break;
                case SpecialMetadataKind.MDFe:
                    tagName = "protMDFe";
                    break;
            }

            if (xmlAuth.StartsWith("<" + tagName))
            {
                // An xmlAuth that already starts with the protocol element is appended as raw
                // markup to the root's InnerXml. That reparses the root's whole content, so
                // xmlAuth must be well-formed there. Otherwise it becomes the inner content of a
                // new protocol element.
                root.InnerXml += xmlAuth;
                return _xmlDocument.OuterXml;
            }

            XmlElement elementProt = _xmlDocument.CreateElement(tagName);
            elementProt.InnerXml = xmlAuth;
            root.AppendChild(elementProt);
            return _xmlDocument.OuterXml;
        }

        /// <summary>
        /// Loads a namespace-free copy into the controller's _xmlDocument, then stores the full
        /// original text in session under XmlDisplayComplete. If loading throws, the session write
        /// is skipped and only the _alerts message is set, because the exception is swallowed.
        /// </summary>
        private void SetXmlContent(string eXml)
        {
            try
            {
                _xmlDocument.LoadXml(uUtil.RemoveNamespaceFromXml(eXml));
                StoreContext.SetInSession(this, SessionKeys.XmlDisplayComplete, eXml);
            }
            catch
            {
                _alerts = "O formato do documento é inválido! O documento não pode ser exibido.";
            }
        }

        /// <summary>
        /// Unlike AddStatusAndDigestValueTagsToXML there is no break: every root child named
        /// parentTag receives both IdeIdAnnulment and IdeIdSubstitute.
        /// </summary>
        private string AddCTeStatusTagsToXML(string xml, string ideIdAnnulmentValue, string ideIdSubstituteValue, string parentTag)
        {
            XmlDocument _xmlDocument = new XmlDocument();
            _xmlDocument.LoadXml(xml);
            XmlNode root = _xmlDocument.DocumentElement;

            XmlNodeList childNodes = root.ChildNodes;

            foreach (XmlNode node in childNodes)
            {
                if (node.Name == parentTag)
                {
                    XmlElement elementStatus = _xmlDocument.CreateElement("IdeIdAnnulment");
                    XmlText textStatus = _xmlDocument.CreateTextNode(ideIdAnnulmentValue);
                    elementStatus.AppendChild(textStatus);
                    node.AppendChild(elementStatus);

                    XmlElement elementDescription = _xmlDocument.CreateElement("IdeIdSubstitute");
                    XmlText textDescription = _xmlDocument.CreateTextNode(ideIdSubstituteValue);
                    elementDescription.AppendChild(textDescription);
                    node.AppendChild(elementDescription);
                }
            }

            return _xmlDocument.OuterXml;
        }

        /// <summary>
        /// Scans all fields of the selected metadata for document fields of type
        /// EXTERNAL_DOCUMENT_FDF. The result is 0 when none exists, the last one found wins if
        /// several do, and it is -1 if that column is absent from the table.
        /// </summary>
        private int GetFDFColumnIndex(DataTable data)
        {
            ColdMetadataVO metadata = StoreContext.GetMetadataByName(this, StoreContext.GetSelectedMetadataName(this));
            int columnFDFIndex = 0;
            foreach (ColdFieldVO field in metadata.fields)
            {
                if (field is DocumentFieldVO)
                {
                    DocumentFieldVO docField = (DocumentFieldVO)field;
                    if (docField.typedoc == JalvaTec.Services.Business.Cold.DocumentType.EXTERNAL_DOCUMENT_FDF)
                    {
                        columnFDFIndex = data.Columns.IndexOf(docField.databaseName);
                    }
                }
            }

            return columnFDFIndex;
        }

        /// <summary>
        /// ConnectionData must be set on the service first, because the table name passed to
        /// HaveEventsByOid is read from it.
        /// </summary>
        private bool ShowEventos(ColdMetadataVO metadata, long oid)
        {
            IColdService coldService = (IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
            coldService.ConnectionData = StoreContext.GetColdConnection(this, metadata.name);
            return coldService.HaveEventsByOid(oid, coldService.ConnectionData.Tablename);
        }

        /// <summary>
        /// Returns -1 when the metadata kind has no XML field or when the field's column is not in
        /// the table.
        /// </summary>
        private int GetXmlColumnIndex(DataTable data)
        {
            ColdMetadataVO metadata = StoreContext.GetMetadataByName(this, StoreContext.GetSelectedMetadataName(this));

            int columnXmlIndex = -1;
            ColdFieldVO xmlField = GetXmlFieldFromMetadata(metadata);
            if (xmlField != null)
            {
                columnXmlIndex = data.Columns.IndexOf(xmlField.databaseName);
            }

            return columnXmlIndex;
        }

        /// <summary>
        /// Maps the metadata kind to the AdditionalAttributes key that names the XML field. CTe,
        /// TaxInvoice and ReceiptOfLoad all read "ctefield". Any kind not listed returns null
        /// without reading the attributes.
        /// </summary>
        private ColdFieldVO GetXmlFieldFromMetadata(ColdMetadataVO metadata)
        {
            string nameField = "";
            switch (metadata.SpecialKind)
            {
                case SpecialMetadataKind.NFe: nameField = "nfefield"; break;
                case SpecialMetadataKind.MDFe: nameField = "mdfefield"; break;
                case SpecialMetadataKind.CTe:
                case SpecialMetadataKind.TaxInvoice:
                case SpecialMetadataKind.ReceiptOfLoad:
                    nameField = "ctefield"; break;
            }

            if (nameField != "")
            {
                string xmlFieldName = metadata.AdditionalAttributes[nameField];
                ColdFieldVO xmlField = metadata.findFieldByName(xmlFieldName);

                return xmlField;
            }
            return null;
        }

        /// <summary>
        /// These overloads pass -1 as tpEvento, which means every event for the oid is kept, with
        /// no filtering by type.
        /// </summary>
        private string GetEventos(ColdMetadataVO metadata, long oid)
        {
            return GetEventos(metadata, oid, -1, "procEventoNFe");
        }

        private string GetEventosCTe(ColdMetadataVO metadata, long oid)
        {
            return GetEventos(metadata, oid, -1, "procEventoCTe");
        }

        private string GetEventos(ColdMetadataVO metadata, long oid, string procEventTagName)
        {
            return GetEventos(metadata, oid, -1, procEventTagName);
        }

        /// <summary>
        /// Rebuilds the first eventoMDFe section for display. Each infPag is taken out, rebuilt as
        /// a string with empty placeholders for absent children at fixed positions, and reinserted
        /// after the trimmed section is put back at its original offset.
        /// </summary>
        private string AdjustEventMDFe(string xml)
        {
            //Oblato Ajusta, se desmontar o xml como oblato e inverter o valor de dados, tipos e id fica errado por ter duas tags true e false no parseData 
            xml = uUtil.RemoveNamespaceFromXml(xml);
            // These are string offsets of the first eventoMDFe element, from its opening tag to
            // the end of its closing tag.
            int startIndex = xml.IndexOf("<evento" + "MDFe");
            int endindex = xml.IndexOf("</evento" + "MDFe>") + ("</evento" + "MDFe>").Length;
            string textParse = xml.Substring(startIndex, endindex - startIndex);
            var xDoc = XDocument.Parse(textParse);

            // Removes the section text so the edited version can be inserted back at startIndex.
            // Replace removes every identical occurrence of that text.
            xml = xml.Replace(textParse, string.Empty);

            var xInfPags = xDoc.FindElements("infPag");

            string infPagTags = string.Empty;

            foreach (var xInfPag in xInfPags)
            {
                string infPagTag = xInfPag.ToString();
                // With previousField "infPag", a missing xNome is inserted right after the opening
                // <infPag>, making it the first child.
                infPagTag = CheckOptionalFields(infPagTag, "xNome", "infPag");

                var xComps = xInfPag.Elements("Comp");

                string compTags = string.Empty;
                foreach (var xComp in xComps)
                {
                    string compTag = xComp.ToString();
                    // Each Comp is rebuilt on its own, so an absent xComp is added after that
                    // Comp's own vComp.
                    compTag = CheckOptionalFields(compTag, "xComp", "vComp");
                    compTags += compTag;
                }

                // The Comp elements are deleted from the reparsed copy and their rebuilt strings
                // are reinserted just before <vContrato>, keeping them in the same place in the
                // order.
                XDocument xDocInfPag = XDocument.Parse(infPagTag);
                HelperXml.DeleteElement(xDocInfPag, "Comp");
                infPagTag = xDocInfPag.ToString();
                infPagTag = infPagTag.Insert(infPagTag.IndexOf("<vContrato>"), compTags);

                // The second call anchors on vAdiant, so it relies on the first call having made
                // sure vAdiant exists.
                infPagTag = CheckOptionalFields(infPagTag, "vAdiant", "indPag");
                infPagTag = CheckOptionalFields(infPagTag, "indAntecipaAdiant", "vAdiant");

                string infPzTags = string.Empty;
                var xInfPzs = xInfPag.Elements("infPrazo");
                // Existing infPrazo entries get empty nParcela and dVenc where missing and are
                // pulled out for reinsertion. When there are none, a single all-empty infPrazo
                // placeholder is used instead.
                if (xInfPzs.Any())
                {
                    foreach (var xInfPz in xInfPzs)
                    {
                        string infPzTag = xInfPz.ToString();
                        infPzTag = CheckOptionalFields(infPzTag, "nParcela", "infPrazo");
                        infPzTag = CheckOptionalFields(infPzTag, "dVenc", "nParcela");
                        infPzTags += infPzTag;
                    }
                    xDocInfPag = XDocument.Parse(infPagTag);
                    HelperXml.DeleteElement(xDocInfPag, "infPrazo");
                    infPagTag = xDocInfPag.ToString();
                }
                else
                    infPzTags = "<infPrazo><nParcela></nParcela><dVenc></dVenc><vParcela></vParcela></infPrazo>";

                // The infPrazo strings go before tpAntecip when present, otherwise before infBanc.
                // The check is "> 0" because offset 0 is always the infPag opening tag itself.
                int indexInsertinfPzTags = infPagTag.IndexOf("<tpAntecip>") > 0
                    ? infPagTag.IndexOf("<tpAntecip>")
                    : infPagTag.IndexOf("<infBanc>");

                infPagTag = infPagTag.Insert(indexInsertinfPzTags, infPzTags);

                // tpAntecip is added after the last </infPrazo>, which the insertion above
                // guarantees exists.
                infPagTag = CheckOptionalFields(infPagTag, "tpAntecip", "infPrazo");

                // As tags Dentro do infBanc ordenadas seriam: CodBanco, CodAgencia, CNPJIPEF
                // as 3 tags são obrigatórias entretanto só uma por vez
                // Meu código fica da seguinte forma:
                // Verifica se existe CNPJ, caso sim... insero codBanco, codAgencia e PIX
                // Caso contrário verifico se existe PIX, caso sim... insero codBanco, codAgencia e CNPJ
                // Caso não, simplesmente inserio o CNPJ e o PIX pois não existe nenhum dos dois na tag
                if (infPagTag.Contains("</CNPJIPEF>"))
                {
                    // When CNPJIPEF exists, empty codBanco and codAgencia are placed first inside
                    // infBanc and PIX goes after CNPJIPEF. When only PIX exists, the three empty
                    // tags are chained after <infBanc>, each anchored on the one before.
                    int position = infPagTag.IndexOf("<infBanc>") + "<infBanc>".Length;
                    infPagTag = infPagTag.Insert(position, "<codBanco></codBanco>");

                    position = infPagTag.IndexOf("</codBanco>") + "</codBanco>".Length;
                    infPagTag = infPagTag.Insert(position, "<codAgencia></codAgencia>");

                    position = infPagTag.IndexOf("</CNPJIPEF>") + "</CNPJIPEF>".Length;
                    infPagTag = infPagTag.Insert(position, "<PIX></PIX>");
                }
                else if (infPagTag.Contains("</PIX>"))
                {
                    int position = infPagTag.IndexOf("<infBanc>") + "<infBanc>".Length;
                    infPagTag = infPagTag.Insert(position, "<codBanco></codBanco>");

                    position = infPagTag.IndexOf("</codBanco>") + "</codBanco>".Length;
                    infPagTag = infPagTag.Insert(position, "<codAgencia></codAgencia>");

                    position = infPagTag.IndexOf("</codAgencia>") + "</codAgencia>".Length;
                    infPagTag = infPagTag.Insert(position, "<CNPJIPEF></CNPJIPEF>");
                }
                else
                {
                    // This branch anchors on </codAgencia> already being present and adds empty
                    // CNPJIPEF and PIX after it.
                    int position = infPagTag.IndexOf("</codAgencia>") + "</codAgencia>".Length;
                    infPagTag = infPagTag.Insert(position, "<CNPJIPEF></CNPJIPEF>");

                    position = infPagTag.IndexOf("</CNPJIPEF>") + "</CNPJIPEF>".Length;
                    infPagTag = infPagTag.Insert(position, "<PIX></PIX>");
                }

                infPagTags += infPagTag;
            }
            // Every infPag is removed from the parsed section because the rebuilt strings replace
            // them.
            HelperXml.DeleteElement(xDoc, "infPag");

            // xDoc.ToString() uses indented formatting, unlike the DisableFormatting output used
            // elsewhere. The infPag strings then go before the first "</ev" in the whole text.
            xml = xml.Insert(startIndex, xDoc.ToString());
            int insertInfPagIndex = xml.IndexOf("</ev");
            xml = xml.Insert(insertInfPagIndex, infPagTags);

            return xml;
        }

        /// <summary>
        /// Turns the attributes of event-specific subgroup elements inside detEvento into leading
        /// child elements. Example: for tpEvento 112140, a gItemNaoFornecido with attributes a and
        /// b is processed in the reversed order b, a. Each is added with AddFirst, so the children
        /// end up starting a, b, in the original attribute order and before any existing children.
        /// </summary>
        private string AdjustEventGeneric(string xml)
        {
            xml = uUtil.RemoveNamespaceFromXml(xml);

            // Documentação usada Padrões de Tag do Grupo de Valores de Local da Carga (infLocalCarrega) e de Local da Descarga (infLocalDescarrega).pdf
            XDocument xDoc = XDocument.Parse(xml);
            // The subgroup names come from the first tpEvento element in the document. An unlisted
            // type returns an empty array and leaves the XML unchanged, apart from the namespace
            // removal.
            string[] nameSubGroups = GetNameSubGroups(xDoc.Descendants("tpEvento").FirstOrDefault().Value);
            XElement xmlDetEvento = xDoc.Descendants("detEvento").FirstOrDefault();

            if (xmlDetEvento != null && nameSubGroups.Length > 0)
            {
                foreach (string nameSub in nameSubGroups)
                {
                    var xmlgItemNaoFornecidos = xmlDetEvento.Descendants(nameSub);

                    foreach (XElement xmlgItemNaoFornecido in xmlgItemNaoFornecidos)
                    {
                        // ToList takes a snapshot, so removing attributes inside the loop does not
                        // disturb the enumeration.
                        var xmlAttributeList = xmlgItemNaoFornecido.Attributes().Reverse().ToList();
                        foreach (XAttribute attribute in xmlAttributeList)
                        {
                            xmlgItemNaoFornecido.AddFirst(new XElement(attribute.Name.LocalName, attribute.Value));
                            attribute.Remove();
                        }
                    }
                }
            }

            return xDoc.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// * Utilizado para o ajuste das tags dos subgrupos dos eventos (112120, 112130, 112140, 211110, 211124, 211130, 211140, 211150, 110300)
        /// </summary>
        /// <param name="tpEvento">Recebe o valor encontrado na Tag tpEvento, que define o tipo de evento</param>
        /// <returns>Retorna a(s) string contendo a(s) tag(s) que serão(ão) ajustada(s)</returns>
        private string[] GetNameSubGroups(string tpEvento)
        {
            switch (tpEvento)
            {
                case "112120":
                    return new string[] { "gConsumo" };
                case "112130":
                case "211124":
                    return new string[] { "gPerecimento" };
                case "112140":
                    return new string[] { "gItemNaoFornecido" };
                case "211110":
                    return new string[] { "gCredPresOper" };
                case "211130":
                    return new string[] { "gImobilizacao" };
                case "211150":
                    return new string[] { "gCredito" };
                case "211140":
                    return new string[] { "gConsumoComb" };
                case "110300":
                    return new string[] { "pgto", "gPgto" };
                default:
                    return Array.Empty<string>();
            }
        }

        /// <summary>
        /// * Utilizado para verificar se os campos informados existem, caso não existam os mesmos são inseridos na posição correta.
        /// </summary>
        /// <param name="xmlString">Recebe em formato de string o documento que está sendo tratado para ajustes de layout</param>
        /// <param name="optionalField">Recebe o campo do documento em questão que está sendo verificado se existe</param>
        /// <param name="previousField">Recebe o nome do campo anterior ao que esta sendo verificado.</param>
        /// <returns>Retorna o documento ajustado contendo os campos que deveria ter</returns>
        private string CheckOptionalFields(string xmlString, string optionalField, string previousField)
        {
            // Inserts an empty element only when its closing tag is absent. Example:
            // ("<a><indPag>0</indPag></a>", "vAdiant", "indPag") gives
            // "<a><indPag>0</indPag><vAdiant></vAdiant></a>", placed after the last </indPag>.
            // With "infPag" as the previous field, it goes right after the opening tag instead.
            if (!xmlString.Contains("</" + optionalField + ">"))
            {
                int position = previousField == "infPag"
                ? xmlString.IndexOf("<infPag>") + "<infPag>".Length
                : xmlString.LastIndexOf("</" + previousField + ">") + ("</" + previousField + ">").Length;
                xmlString = xmlString.Insert(position, "<" + optionalField + ">" + "</" + optionalField + ">");
            }

            return xmlString;
        }

        /// <summary>
        /// A tpEvento greater than -1 keeps only events of that type. For each non-GTV event, the
        /// serialized ColdNFeEventVO is inserted just before every closing procEventTagName in the
        /// event's adjusted XML, and then the type-specific fixes run.
        /// </summary>
        private string GetEventos(ColdMetadataVO metadata, long oid, int tpEvento, string procEventTagName)
        {
            //constante referente a tag de fecha mais próxima à tag que representa a lista de eventos na NFE
            string strFechaProcEvento = string.Format("</{0}>", procEventTagName);

            StringBuilder eventosWithGTV = new StringBuilder();
            StringBuilder gtvEvents = new StringBuilder();
            
            //busca pelos eventos associados à nota
            IColdService coldService = (IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
            coldService.ConnectionData = StoreContext.GetColdConnection(this, metadata.name);
            IList<ColdNFeEventVO> events = coldService.FindEventsByOid(oid, coldService.ConnectionData.Tablename);
            if (tpEvento > -1)
                events = events.Where(e => e.TpEvento == tpEvento).ToList();

            if (events != null && events.Count > 0)
            {
                // One serializer is reused for all events because the serialized type never
                // changes.
                XmlSerializer serializer = new XmlSerializer(typeof(ColdNFeEventVO));
                foreach (ColdNFeEventVO evento in events)
                {
                    if (evento.TpEvento != 25) //GTV
                    {
                        using (MemoryStream ms = new MemoryStream())
                        using (StreamReader reader = new StreamReader(ms))
                        {
                            // The stream is rewound after writing so the reader returns the whole
                            // serialized text from the start.
                            serializer.Serialize(ms, evento);
                            ms.Seek(0, SeekOrigin.Begin);

                            string eventWithGTV = AdjustEventGeneric(evento.XmlProcEvento).Replace(strFechaProcEvento, reader.ReadToEnd() + strFechaProcEvento);

                            if (evento.TpEvento == 19 || evento.TpEvento == 20 ||
                                evento.TpEvento == 21 || evento.TpEvento == 22)
                                eventWithGTV = ChangeValuesForEventRequestOfExtension(eventWithGTV);

                            if (evento.TpEvento == 40 || evento.TpEvento == 57) //mdfe
                                eventWithGTV = AdjustEventMDFe(eventWithGTV);

                            if (evento.TpEvento == 24) // Averbação de Exportação da NFe
                            {
                                eventWithGTV = AdjustNFeAverbationForExport(eventWithGTV);
                            }

                            if (evento.TpEvento == 28 || evento.TpEvento == 59) //cte
                            {
                                // Only for evCECTe is a ComprovanteEntrega flag ("Sim" or "Não"
                                // from EVTHasImgCom) inserted after </dhHashEntrega>. This runs
                                // before AdjustEventCTe, which anchors infEntrega on it.
                                if (eventWithGTV.Contains("</evCECTe>"))
                                {
                                    int position = eventWithGTV.IndexOf("</dhHashEntrega>") + "</dhHashEntrega>".Length;
                                    var hasImgComprovanteEntrega = coldService.EVTHasImgCom(evento.EventId, coldService.ConnectionData.Tablename) ? "Sim" : "Não";
                                    eventWithGTV = eventWithGTV.Insert(position, "<ComprovanteEntrega>" + hasImgComprovanteEntrega + "</ComprovanteEntrega>");
                                }
                                eventWithGTV = AdjustEventCTe(eventWithGTV);
                            }

                            eventosWithGTV.Append(eventWithGTV);
                        }
                    }
                    else //evento é GTV, guarda numa lista à parte, pois deve vir dentro da tag GTV_data
                    {
                        // GTV events keep their raw XmlProcEvento with no adjustment or serialized
                        // data.
                        gtvEvents.Append(evento.XmlProcEvento);
                    }
                }

                // The GetDetEventNames output is appended once, after all event texts.
                eventosWithGTV.Append(GetDetEventNames(events));
            }

            // Each embedded XML declaration becomes an ordinary empty element. For example, <?xml
            // version="1.0"?> becomes <xml version="1.0"/>, which lets the concatenated documents
            // sit inside evento_data.
            var strEvents = eventosWithGTV.ToString().Replace("<?xml", "<xml");
            strEvents = strEvents.Replace("\"?>", "\"/>");

            string eventsData = "<evento_data>" + strEvents;

            // Adiciona Lote GTV, se tiver
            if (events.Any(x => x.TpEvento == 25))
            {
                // GTV_data is added only when at least one event has type 25. With no events at
                // all, the result is just "<evento_data></evento_data>".
                eventsData += "<GTV_data>" + gtvEvents.ToString() + "</GTV_data>";
            }

            eventsData += "</evento_data>";

            return eventsData;
        }

        /// <summary>
        /// In the first evento section, each itensAverbados that has cEnq values loses its direct
        /// enquad children and gains a codigosEnquadramento element. That element holds the trimmed
        /// values joined by ", ", so " 1 " and "2" become "1, 2".
        /// </summary>
        private static string AdjustNFeAverbationForExport(string xmlEvent)
        {
            //Remove Namespace or else the Descendants method wont be able to find the desired elements
            string xmlStr = uUtil.RemoveNamespaceFromXml(xmlEvent);

            //Extract the evento tag
            int startIndex = xmlStr.IndexOf("<evento");
            int endindex = xmlStr.IndexOf("</evento>") + "</evento>".Length;
            string xmlEventStr = xmlStr.Substring(startIndex, endindex - startIndex);
            var xDoc = XDocument.Parse(xmlEventStr);

            //Get all existing cEnq values inside each itensAverbados tag

            foreach (var itensAverbado in xDoc.Descendants("itensAverbados"))
            {
                // cEnq is collected at any depth, but only direct enquad children are removed.
                var enquadValues = itensAverbado.Descendants("cEnq")
                    .Select(x => x.Value.Trim()).ToList();

                //Remove enquad tags
                if (enquadValues.Any())
                {
                    itensAverbado.Elements("enquad").Remove();
                    itensAverbado.Add(new XElement("codigosEnquadramento", string.Join(", ", enquadValues)));
                }
            }

            // The edited section replaces the original inside the namespace-free string, so the
            // returned XML has no namespaces anywhere.
            xmlEvent = xmlStr.Replace(xmlEventStr, xDoc.ToString(SaveOptions.DisableFormatting));
            return xmlEvent;
        }

        /// <summary>
        /// Only exact element text matches is replaced with a "code - label" form, so values with
        /// surrounding whitespace or attributes pass through unchanged.
        /// </summary>
        private string ChangeValuesForEventRequestOfExtension(string xmlEvent)
        {
            //Inserção na tag RetPedProrrog do primeiro valor em posições que apresentará corretamente ao usuário final por meio das traduções do Arquivo 
            //traducaoRetPedidoProrrogacao_ColdWeb da NT 2020.006 
            xmlEvent = xmlEvent.Replace("<statPrazo>0</statPrazo>", "<statPrazo>0 - Após o prazo</statPrazo>")
                                .Replace("<statPrazo>1</statPrazo>", "<statPrazo>1 - Dentro do prazo</statPrazo>")
                                .Replace("<statPedido>1</statPedido>", "<statPedido>1 - Deferido</statPedido>")
                                .Replace("<statPedido>2</statPedido>", "<statPedido>2 - Indeferido</statPedido>")
                                .Replace("<statCancPedido>1</statCancPedido>", "<statCancPedido>1 - Deferido</statCancPedido>")
                                .Replace("<statCancPedido>2</statCancPedido>", "<statCancPedido>2 - Indeferido</statCancPedido>");

            return xmlEvent;
        }

    }
}

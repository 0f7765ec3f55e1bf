/*
 * Reads the documents a CTe references and turns them into a flat, paged list of records for a
 * layout. Execute works in order: it picks a document kind from the service type and the raw XML,
 * fills one value object per matching element, tags the results, and expands each earlier-document
 * entry so every record holds one reference. GenerateXmlData then writes successive pages of that
 * list on each call. The two calls share allItems, startIndex and the two kind fields, so Execute
 * must run before GenerateXmlData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe103;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.CTe
{
    public class CTeOriginalDocumentManager103 : AbstractXmlDataManager
    {
        /// <summary>
        /// Flattened records built by Execute and read page by page by GenerateXmlData; each
        /// Execute empties and refills it.
        /// </summary>
        private List<CTeFullOriginalDocument103VO> allItems;
        /// <summary>
        /// Index of the first record of the next page; Execute sets it to 0 and each
        /// GenerateXmlData call moves it forward by maxOccurs.
        /// </summary>
        private int startIndex;
        private CTeTpServEnum _tpServ;
        /// <summary>
        /// Set by GetOriginalDocumentType; chooses which XML elements are read and which tag each
        /// record is written under.
        /// </summary>
        private OriginalDocumentTypeEnum _originalDocumentType;
        /// <summary>
        /// Second source of records, read from the rem element after the main pass; None when no
        /// remetente documents are read.
        /// </summary>
        private RemetenteDocumentTypeEnum _remetenteDocumentType;
        private bool _hideRemDocuments;

        public override IDictionary<string, System.Type> ArrayListTypes
        {
            get { return CTe103Mapper.OriginalArrayListTypes; }
        }

        public override IDictionary<string, string> Attributes
        {
            get { return CTe103Mapper.OriginalAttributes; }
        }

        public override IDictionary<string, Hashtable> CodeFields
        {
            get { return CTe103Mapper.OriginalCodeFields; }
        }

        public CTeOriginalDocumentManager103(AbstractConvertXmlToXmlDataEngine engine)
            : base(engine)
        {
        }

        /// <summary>
        /// Order matters: the kind fields are set first, the elements are read next, then tags are
        /// set, and allItems is expanded last.
        /// </summary>
        public void Execute(XDocument xDoc, IDictionary<string, List<AdditionalField>> additional, CTeTpServEnum tpServ, bool hideRemDocuments)
        {
            startIndex = 0;
            _tpServ = tpServ;
            _hideRemDocuments = hideRemDocuments;

            // Must run before the switch below, since it sets _originalDocumentType and
            // _remetenteDocumentType.
            GetOriginalDocumentType(xDoc.ToString());

            var list = new List<CTeFullOriginalDocument103VO>();
            Type type = typeof(CTeOriginalDocument103VO);

            IEnumerable<XElement> docs = null;

            switch (_originalDocumentType)
            {
                case OriginalDocumentTypeEnum.EmiDocAnt:
                case OriginalDocumentTypeEnum.EmiDocAntERemetente:
                    // If the parent element is missing, docs stays null and the loop is skipped.
                    docs = xDoc.FindElement("docAnt")?.FindChildren("emiDocAnt");
                    break;
                case OriginalDocumentTypeEnum.InfNF:
                    docs = xDoc.FindElement("rem")?.FindChildren("infNF");
                    break;
                case OriginalDocumentTypeEnum.InfNFe:
                    docs = xDoc.FindElement("rem")?.FindChildren("infNFe");
                    break;
                case OriginalDocumentTypeEnum.InfOutros:
                    docs = xDoc.FindElement("rem")?.FindChildren("infOutros");
                    break;
            }

            // One counter for both passes, so remetente records take keys after the earlier ones;
            // with two emiDocAnt elements, the first infNF looks up "00002".
            int j = 0;

            if (docs != null)
            {
                foreach (XElement document in docs)
                {
                    CTeFullOriginalDocument103VO fullDocument = new CTeFullOriginalDocument103VO();
                    ProcessType(type, type.Name,
                                fullDocument.OriginalDocument, document);

                    // In EmiDocAnt mode no additional fields are attached to any record.
                    if (_originalDocumentType != OriginalDocumentTypeEnum.EmiDocAnt)
                    {
                        // Keys are five-digit, zero-padded positions, e.g. j = 7 gives "00007".
                        var additionalIndex = j.ToString().PadLeft(5, '0');
                        if (additional.TryGetValue(additionalIndex, out var additionalList))
                        {
                            fullDocument.Additionals.AddRange(additionalList);
                        }
                    }

                    list.Add(fullDocument);
                    j++;
                }
            }

            // Remetente documents are appended after the emiDocAnt records, in document order.
            if (_remetenteDocumentType != RemetenteDocumentTypeEnum.None)
            {
                switch (_remetenteDocumentType)
                {
                    case RemetenteDocumentTypeEnum.InfNF:
                        docs = xDoc.FindElement("rem").FindChildren("infNF");
                        break;
                    case RemetenteDocumentTypeEnum.InfNFe:
                        docs = xDoc.FindElement("rem").FindChildren("infNFe");
                        break;
                    case RemetenteDocumentTypeEnum.InfOutros:
                        docs = xDoc.FindElement("rem").FindChildren("infOutros");
                        break;
                }

                if (docs != null)
                {
                    foreach (XElement document in docs)
                    {
                        CTeFullOriginalDocument103VO fullDocument = new CTeFullOriginalDocument103VO();
                        ProcessType(type, type.Name,
                                    fullDocument.OriginalDocument, document);
                        
                        if (_originalDocumentType != OriginalDocumentTypeEnum.EmiDocAnt)
                        {
                            var additionalIndex = j.ToString().PadLeft(5, '0');
                            if (additional.TryGetValue(additionalIndex, out var additionalList))
                            {
                                fullDocument.Additionals.AddRange(additionalList);
                            }
                        }

                        list.Add(fullDocument);
                        j++;
                    }
                }
            }

            // Every electronic earlier-document entry gets the tpDoc "CTe", across all records in
            // the list.
            if (_originalDocumentType == OriginalDocumentTypeEnum.EmiDocAnt || _originalDocumentType == OriginalDocumentTypeEnum.EmiDocAntERemetente)
            {
                //alterado para dar suporte emissao de 103 para cte
                foreach (var item in list)
                    foreach (var iddocant in item.OriginalDocument.idDocAnt)
                        foreach (var iddocant2 in ((CTeIdDocAnt103VO)(iddocant)).idDocAntEle)
                            (((CTeIdDocAntEle103VO)(iddocant2)).tpDoc) = "CTe";
            }

            // The InfNF branch wins over InfNFe; only one of the two tag passes runs.
            if (_originalDocumentType == OriginalDocumentTypeEnum.InfNF || _remetenteDocumentType == RemetenteDocumentTypeEnum.InfNF)
            {
                // The sender's CNPJ and CPF values are joined into one string and stored in the
                // CNPJ field of any locRet that Execute creates.
                var recCnpj = xDoc.FindElement("rem").FindChild("CNPJ").ValueOrDefault() + xDoc.FindElement("rem").FindChild("CPF").ValueOrDefault();

                foreach (var item in list)
                {
                    if (item.OriginalDocument.infNF != null)
                    {
                        // An existing locRet is kept as read; a new one is created only when it is
                        // absent.
                        if (item.OriginalDocument.infNF.locRet == null)
                        {
                            item.OriginalDocument.infNF.locRet = new CTeEndReEnt103VO();
                            item.OriginalDocument.infNF.locRet.CNPJ = recCnpj;
                        }

                        item.OriginalDocument.infNF.tpDoc = "NF";
                    }
                }
            }
            else if (_originalDocumentType == OriginalDocumentTypeEnum.InfNFe || _remetenteDocumentType == RemetenteDocumentTypeEnum.InfNFe)
            {
                foreach (var item in list)
                {
                    if (item.OriginalDocument.infNFe != null)
                    {
                        item.OriginalDocument.infNFe.tpDoc = "NFe";
                    }
                }
            }

            // Old results are removed here, so calling Execute again replaces everything built
            // before.
            if (allItems != null)
            {
                allItems.Clear();
            }
            else
            {
                allItems = new List<CTeFullOriginalDocument103VO>();
            }
            foreach (var item in list)
            {
                allItems.Add(item);

                // Replicate appends its extra records right after this one and before the next
                // item from list, so each item's split records stay together.
                if (_originalDocumentType == OriginalDocumentTypeEnum.EmiDocAnt || _originalDocumentType == OriginalDocumentTypeEnum.EmiDocAntERemetente)
                {
                    CTeOriginalDocument103VO actualItem = item.OriginalDocument;
                    ReplicateEmiDocAntData(item, actualItem);
                }
            }
        }

        /// <summary>
        /// Splits one record so each result holds a single idDocAnt with at most one idDocAntEle or
        /// idDocAntPap. Example: A with electronic entries e1 and e2, plus B with paper entry p1,
        /// gives three records in this order: the original [A:e1], a clone [A:e2], and a clone
        /// [B:p1].
        /// </summary>
        private void ReplicateEmiDocAntData(CTeFullOriginalDocument103VO fullItem, CTeOriginalDocument103VO actualItem)
        {
            if (actualItem.idDocAnt != null && actualItem.idDocAnt.Count > 0)
            {
                var idDocAnt = new ArrayList(actualItem.idDocAnt);
                // The list is emptied first, so the clones made below start from a record whose
                // idDocAnt list is empty.
                actualItem.idDocAnt.Clear();

                for (int x = 0; x < idDocAnt.Count; x++)
                {
                    var item = (CTeIdDocAnt103VO)idDocAnt[x];
                    // The clone for x = 0 is never added itself; it only serves as the template
                    // for that entry's extra records.
                    var clone = (CTeFullOriginalDocument103VO)fullItem.Clone();

                    if (x > 0)
                    {
                        allItems.Add(clone);
                    }

                    // When an entry has electronic entries, CPF, CNPJ, IE and UF are blanked on
                    // its clone; at x = 0 they are also blanked on the original record.
                    if (item.idDocAntEle.Count > 0)
                    {                        
                        ClearActualItemValues(clone.OriginalDocument);
                        if (x == 0)
                        {
                            ClearActualItemValues(actualItem);
                        }
                    }

                    // Electronic entries are split first; paper entries are split only when there
                    // is at most one electronic entry.
                    if (item.idDocAntEle.Count > 1)
                    {
                        var idDocAntEle = new ArrayList(item.idDocAntEle);
                        item.idDocAntEle.Clear();

                        // Entries from index 1 onward each become a new record: a clone of the
                        // entry with one electronic item added to it. Entry 0 stays on the current
                        // entry.
                        for (int y = 1; y < idDocAntEle.Count; y++)
                        {
                            var itemEle = (CTeIdDocAntEle103VO)idDocAntEle[y];
                            var cloneEle = (CTeFullOriginalDocument103VO)clone.Clone();
                            allItems.Add(cloneEle);
                            cloneEle.OriginalDocument.idDocAnt.Add(((CTeIdDocAnt103VO)idDocAnt[x]).Clone());
                            ((CTeIdDocAnt103VO)cloneEle.OriginalDocument.idDocAnt[0]).idDocAntEle.Add(itemEle);
                        }

                        item.idDocAntEle.Add(idDocAntEle[0]);
                    }
                    else if (item.idDocAntPap.Count > 1)
                    {
                        // Same splitting as above, applied to paper entries.
                        var idDocAntPap = new ArrayList(item.idDocAntPap);
                        item.idDocAntPap.Clear();

                        for (int y = 1; y < idDocAntPap.Count; y++)
                        {
                            var itemPap = (CTeIdDocAntPap103VO)idDocAntPap[y];
                            var clonePap = (CTeFullOriginalDocument103VO)clone.Clone();
                            allItems.Add(clonePap);
                            clonePap.OriginalDocument.idDocAnt.Add(((CTeIdDocAnt103VO)idDocAnt[x]).Clone());
                            ((CTeIdDocAnt103VO)clonePap.OriginalDocument.idDocAnt[0]).idDocAntPap.Add(itemPap);
                        }

                        item.idDocAntPap.Add(idDocAntPap[0]);
                    }

                    // For x > 0 the clone receives this entry, which by now holds at most one
                    // electronic or paper item.
                    if (x > 0)
                    {
                        clone.OriginalDocument.idDocAnt.Add(item);
                    }
                }

                // The original record keeps only the first entry.
                actualItem.idDocAnt.Add(idDocAnt[0]);
            }
        }

        /// <summary>
        /// Blanks the identification fields of the given object only; nothing else is changed.
        /// </summary>
        private void ClearActualItemValues(CTeOriginalDocument103VO actualItem)
        {
            actualItem.CPF = "";
            actualItem.CNPJ = "";
            actualItem.IE = "";
            actualItem.UF = "";
        }

        /// <summary>
        /// With Subcontratacao and hidden remetente documents, only emiDocAnt is read. Otherwise
        /// the remetente kind is the first of infNF, infNFe or infOutros whose plain tag text
        /// appears in the serialized XML.
        /// </summary>
        private void GetOriginalDocumentType(string xml)
        {
            _remetenteDocumentType = RemetenteDocumentTypeEnum.None;

            if (_tpServ == CTeTpServEnum.Subcontratacao && _hideRemDocuments)
            {
                _originalDocumentType = OriginalDocumentTypeEnum.EmiDocAnt;
            }
            else
            {
                _originalDocumentType = OriginalDocumentTypeEnum.EmiDocAntERemetente;

                // The tags are matched as exact text, so a tag that carries attributes or a prefix
                // is not found.
                if (xml.IndexOf("<infNF>") != -1)
                {
                    _remetenteDocumentType = RemetenteDocumentTypeEnum.InfNF;
                }
                else if (xml.IndexOf("<infNFe>") != -1)
                {
                    _remetenteDocumentType = RemetenteDocumentTypeEnum.InfNFe;
                }
                else if (xml.IndexOf("<infOutros>") != -1)
                {
                    _remetenteDocumentType = RemetenteDocumentTypeEnum.InfOutros;
                }
            }
        }

        #region LayoutDependent

        /// <summary>
        /// Writes the next page of up to maxOccurs records and returns whether more remain. With 7
        /// records and maxOccurs 3, the calls cover 0–2 (true), 3–5 (true), and 6 (false, since 7
        /// &gt; 9 fails).
        /// </summary>
        public bool GenerateXmlData(int maxOccurs, StringBuilder sb)
        {
            int upperLimit = (allItems.Count < maxOccurs) ? allItems.Count : maxOccurs;

            // Positions past the end of the list are skipped, and the index passed on starts at 0
            // on each page.
            for (int k = startIndex; k < upperLimit + startIndex; k++)
            {
                if (k < allItems.Count)
                {
                    CTeFullOriginalDocument103VO fullItem = allItems[k];
                    CTeOriginalDocument103VO actualItem = fullItem.OriginalDocument;
                    switch (_originalDocumentType)
                    {
                        case OriginalDocumentTypeEnum.EmiDocAnt:
                            ProcessGenerateType(actualItem.GetType(), string.Empty,
                            "emiDocAnt", actualItem, sb, (k - startIndex), -1);
                            break;
                        case OriginalDocumentTypeEnum.EmiDocAntERemetente:
                            // Records that lost their idDocAnt entries are the remetente
                            // documents; they are written under the remetente tag below.
                            if (actualItem.idDocAnt.Count > 0)
                            {
                                ProcessGenerateType(actualItem.GetType(), string.Empty,
                                "emiDocAnt", actualItem, sb, (k - startIndex), -1);
                            }
                            break;
                        case OriginalDocumentTypeEnum.InfNF:
                            ProcessGenerateType(actualItem.GetType(), string.Empty,
                            "infNF", actualItem, sb, (k - startIndex), -1);
                            break;
                        case OriginalDocumentTypeEnum.InfNFe:
                            ProcessGenerateType(actualItem.GetType(), string.Empty,
                            "infNFe", actualItem, sb, (k - startIndex), -1);
                            break;
                        case OriginalDocumentTypeEnum.InfOutros:
                            ProcessGenerateType(actualItem.GetType(), string.Empty,
                            "infOutros", actualItem, sb, (k - startIndex), -1);
                            break;
                    }

                    if (_originalDocumentType == OriginalDocumentTypeEnum.EmiDocAntERemetente
                        && actualItem.idDocAnt.Count == 0)
                    {
                        switch (_remetenteDocumentType)
                        {
                            case RemetenteDocumentTypeEnum.InfNF:
                                ProcessGenerateType(actualItem.GetType(), string.Empty,
                                "infNF", actualItem, sb, (k - startIndex), -1);
                                break;
                            case RemetenteDocumentTypeEnum.InfNFe:
                                ProcessGenerateType(actualItem.GetType(), string.Empty,
                                "infNFe", actualItem, sb, (k - startIndex), -1);
                                break;
                            case RemetenteDocumentTypeEnum.InfOutros:
                                ProcessGenerateType(actualItem.GetType(), string.Empty,
                                "infOutros", actualItem, sb, (k - startIndex), -1);
                                break;
                        }
                    }

                    foreach (JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.AdditionalField additional in fullItem.Additionals)
                    {
                        // The suffix from the first dot onward is stripped, and the stored name is
                        // overwritten. A name without a dot, as when the same item is generated
                        // again, is left as it is.
                        var dotSeparator = additional.Name.IndexOf(".");
                        if (dotSeparator > -1)
                            additional.Name = additional.Name.Substring(0, dotSeparator);
                        GetRegisterValue(sb, additional.Name, additional.Value, (k - startIndex));
                    }
                }
            }

            // Moves forward by the full page size even when the last page is short.
            startIndex += maxOccurs;

            return (allItems.Count > startIndex);
        }

        #endregion
    }
}

/*
 * Turns the original-document groups of a CTe XML into paged print registers. Execute reads sender
 * documents (infNF, infNFe or infOutros under infCTeNorm/infDoc) and emiDocAnt entries into
 * allItems, and then GenerateXmlData writes one page of them per call into a StringBuilder.
 * GetOriginalDocumentType picks the mode first, and that mode decides both which groups are read
 * and which tag each item is written under. Items with several idDocAnt, idDocAntEle or
 * idDocAntPap entries are split into one item per entry, so each printed line carries a single
 * reference. startIndex is the shared paging cursor: Execute resets it to zero and each
 * GenerateXmlData call advances it, so Execute must run before the first GenerateXmlData call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe200;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.CTe
{
    public class CTeOriginalDocumentManager200 : AbstractXmlDataManager
    {
        public override IDictionary<string, Type> ArrayListTypes => CTe200Mapper.OriginalArrayListTypes;
        public override IDictionary<string, string> Attributes => CTe200Mapper.OriginalAttributes;
        public override IDictionary<string, Hashtable> CodeFields => CTe200Mapper.OriginalCodeFields;

        /// <summary>
        /// Flattened list of items to print, rebuilt by each Execute call. GenerateXmlData reads it
        /// from startIndex onward, and it is null until Execute has run.
        /// </summary>
        private List<CTeFullOriginalDocument200VO> allItems;
        /// <summary>
        /// Index in allItems of the first item of the next page.
        /// </summary>
        private int startIndex;
        private CTeTpServEnum _tpServ;
        private OriginalDocumentTypeEnum _originalDocumentType;
        private RemetenteDocumentTypeEnum _remetenteDocumentType;
        private bool _hideRemDocuments;

        public CTeOriginalDocumentManager200(AbstractConvertXmlToXmlDataEngine engine) : base(engine)
        {
        }

        public void Execute(System.Xml.Linq.XDocument xDoc, IDictionary<string, List<AdditionalField>> additional, 
            CTeTpServEnum tpServ, bool hideRemDocuments)
        {
            this.startIndex = 0;
            this._tpServ = tpServ;
            this._hideRemDocuments = hideRemDocuments;

            // Must run before the reads below, because it sets _originalDocumentType and
            // _remetenteDocumentType from the _tpServ and _hideRemDocuments just stored.
            this.GetOriginalDocumentType(xDoc.ToString());
            var items = new List<CTeFullOriginalDocument200VO>();
            var itemType = typeof(CTeOriginalDocument200VO);
            IEnumerable<System.Xml.Linq.XElement> xChildren = null;
            int keyCount = 0;

            // Sender documents are read first, so they take the lowest positions and
            // additional-field keys.
            if (this._remetenteDocumentType != RemetenteDocumentTypeEnum.None)
            {
                switch (this._remetenteDocumentType)
                {
                    case RemetenteDocumentTypeEnum.InfNF:
                        xChildren = xDoc.FindElement("infCTeNorm")?.FindChild("infDoc")?.FindChildren("infNF");
                        break;
                    case RemetenteDocumentTypeEnum.InfNFe:
                        xChildren = xDoc.FindElement("infCTeNorm")?.FindChild("infDoc")?.FindChildren("infNFe");
                        break;
                    case RemetenteDocumentTypeEnum.InfOutros:
                        xChildren = xDoc.FindElement("infCTeNorm")?.FindChild("infDoc")?.FindChildren("infOutros");
                        break;
                }

                keyCount = this.ProcessGroupNodes(additional, xChildren, itemType, keyCount, items);
            }

            // GetOriginalDocumentType only ever sets one of these two values, so xChildren is
            // replaced with the emiDocAnt entries before the second pass.
            switch (this._originalDocumentType)
            {
                case OriginalDocumentTypeEnum.EmiDocAnt:
                case OriginalDocumentTypeEnum.EmiDocAntERemetente:
                    xChildren = xDoc.FindElement("infCTeNorm")?.FindChild("docAnt")?.FindChildren("emiDocAnt");
                    break;
            }

            // keyCount carries on from the sender pass. For example, two infNFe take keys 00000
            // and 00001, and the first emiDocAnt gets 00002.
            keyCount = this.ProcessGroupNodes(additional, xChildren, itemType, keyCount, items);

            if (allItems != null)
                allItems.Clear();
            else
                allItems = new List<CTeFullOriginalDocument200VO>();

            // The loop walks items, not allItems, so the clones that ReplicateEmiDocAntData
            // appends to allItems are not visited again.
            foreach (var item in items)
            {
                allItems.Add(item);

                if (this._originalDocumentType == OriginalDocumentTypeEnum.EmiDocAnt ||
                    this._originalDocumentType == OriginalDocumentTypeEnum.EmiDocAntERemetente)
                {
                    var actualItem = item.OriginalDocument;
                    this.ReplicateEmiDocAntData(item, actualItem);
                }
            }
        }

        /// <summary>
        /// Maps each XML child onto a new item through ProcessType and returns the next key number,
        /// so consecutive calls share one numbering. A null xChildren adds nothing and returns
        /// keyCount unchanged.
        /// </summary>
        private int ProcessGroupNodes(IDictionary<string, List<AdditionalField>> additional, IEnumerable<System.Xml.Linq.XElement> xChildren, Type itemType, int keyCount, List<CTeFullOriginalDocument200VO> items)
        {
            if (xChildren != null)
            {
                foreach (var xChild in xChildren)
                {
                    var itemVo = new CTeFullOriginalDocument200VO();
                    this.ProcessType(itemType, itemType.Name, itemVo.OriginalDocument, xChild);
                    // In EmiDocAnt mode no additional fields are attached, although the key still
                    // advances.
                    if (this._originalDocumentType != OriginalDocumentTypeEnum.EmiDocAnt)
                    {
                        // Keys are five-digit zero-padded positions, so 7 becomes "00007". When a
                        // key is missing, Additionals is left empty.
                        var key = keyCount.ToString().PadLeft(5, '0');
                        if (additional.TryGetValue(key, out var aFields))
                            itemVo.Additionals.AddRange(aFields);
                    }

                    items.Add(itemVo);
                    ++keyCount;
                }
            }

            return keyCount;
        }

        /// <summary>
        /// Splits one item so that each produced item holds one idDocAnt with at most one
        /// idDocAntEle or idDocAntPap entry. The passed item keeps the first idDocAnt and its first
        /// entry, and the extra entries become clones appended to allItems. Example: idDocAnt A
        /// with elements e1, e2, e3 and idDocAnt B with f1 gives item(A,e1), clone(A,e2),
        /// clone(A,e3), clone(B,f1).
        /// </summary>
        private void ReplicateEmiDocAntData(CTeFullOriginalDocument200VO fullItem, CTeOriginalDocument200VO actualItem)
        {
            //Para casos de multiplos idDocAnt ou multiplos idDocAntEle ou idDocAntPap que, quando a declaração docAnt tem re-
            //ferências a mais de um documento originário, devem ser apresentadas em várias declarações idDocAnt, cada uma  
            //com UMA única ocorrência do grupo idDocAntEle ou idDocAntPap respectivamente. Assim, as repetições contidas  
            //no grupo idDocAnt ou no subgrupo idDocAntEle ou idDocAntPap serão repetidas para todas as declarações geradas,  
            //sendo que na última declaração idDocAnt gerada também conterá a última declaração idDocAntEle ou idDocAntPap
            if (actualItem.idDocAnt != null && actualItem.idDocAnt.Count > 0)
            {
                // The entries are copied aside and the list emptied, so fullItem, the source of
                // every clone below, holds no idDocAnt entries while the clones are made. The
                // chosen entries are then added back one by one.
                var originals = new ArrayList(actualItem.idDocAnt);
                actualItem.idDocAnt.Clear();

                for (int j = 0; j < originals.Count; j++)
                {
                    var original = originals[j] as CTeIdDocAnt200VO;

                    // For j == 0 this clone is never added itself. It only serves as the template
                    // for the extra element or paper items of the first idDocAnt, while actualItem
                    // carries the first one.
                    var itemCloned = fullItem.Clone() as CTeFullOriginalDocument200VO;
                    if (j > 0) this.allItems.Add(itemCloned);

                    // When electronic references exist, CPF, CNPJ, IE and UF are blanked on the
                    // template and, for the first idDocAnt, on the original item too. Paper-only
                    // references keep these values.
                    if (original.idDocAntEle.Count > 0)
                    {
                        this.ClearActualItemValues(itemCloned.OriginalDocument);
                        if (j == 0) this.ClearActualItemValues(actualItem);
                    }

                    // Only one kind is split: when both idDocAntEle and idDocAntPap hold several
                    // entries, only the electronic ones are spread over clones.
                    if (original.idDocAntEle.Count > 1)
                    {
                        var elements = new ArrayList(original.idDocAntEle);
                        original.idDocAntEle.Clear();

                        for (int i = 1; i < elements.Count; ++i)
                        {
                            var element = elements[i] as CTeIdDocAntEle200VO;
                            var elementCloned = itemCloned.Clone() as CTeFullOriginalDocument200VO;

                            this.allItems.Add(elementCloned);
                            // The idDocAnt clone is taken after original.idDocAntEle was emptied,
                            // and the next line reads index 0 as the entry just added here.
                            elementCloned.OriginalDocument.idDocAnt.Add((originals[j] as CTeIdDocAnt200VO).Clone());
                            (elementCloned.OriginalDocument.idDocAnt[0] as CTeIdDocAnt200VO).idDocAntEle.Add(element);
                        }

                        // The first element goes back onto original, which stays with actualItem
                        // when j == 0 and with itemCloned when j > 0.
                        original.idDocAntEle.Add(elements[0]);
                    }
                    else if (original.idDocAntPap.Count > 1)
                    {
                        var papers = new ArrayList(original.idDocAntPap);
                        original.idDocAntPap.Clear();

                        for (int i = 1; i < papers.Count; ++i)
                        {
                            var paper = papers[i] as CTeIdDocAntPap200VO;
                            var paperCloned = itemCloned.Clone() as CTeFullOriginalDocument200VO;

                            this.allItems.Add(paperCloned);
                            paperCloned.OriginalDocument.idDocAnt.Add((originals[j] as CTeIdDocAnt200VO).Clone());
                            (paperCloned.OriginalDocument.idDocAnt[0] as CTeIdDocAnt200VO).idDocAntPap.Add(paper);
                        }

                        original.idDocAntPap.Add(papers[0]);
                    }

                    // This is added only after the splitting above, so the element and paper
                    // clones made from itemCloned don't carry this idDocAnt.
                    if (j > 0) itemCloned.OriginalDocument.idDocAnt.Add(original);
                }

                // actualItem ends with only the first idDocAnt, which has kept only its first
                // element or paper.
                actualItem.idDocAnt.Add(originals[0]);
            }
        }

        private void ClearActualItemValues(CTeOriginalDocument200VO actualItem)
        {
            actualItem.CPF = string.Empty;
            actualItem.CNPJ = string.Empty;
            actualItem.IE = string.Empty;
            actualItem.UF = string.Empty;
        }

        /// <summary>
        /// Subcontracting with hidden sender documents prints emiDocAnt only. Otherwise it prints
        /// emiDocAnt plus the first sender group found, checked in the order infNF, infNFe,
        /// infOutros. The search runs on the raw XML text and needs the bare opening tag;
        /// "&lt;infNF&gt;" does not match "&lt;infNFe&gt;" because of the closing bracket.
        /// </summary>
        private void GetOriginalDocumentType(string xml)
        {
            // Reset on each call so a previous document's sender type cannot remain.
            this._remetenteDocumentType = RemetenteDocumentTypeEnum.None;

            if (this._tpServ == CTeTpServEnum.Subcontratacao && this._hideRemDocuments)
            {
                this._originalDocumentType = OriginalDocumentTypeEnum.EmiDocAnt;
                return;
            }

            this._originalDocumentType = OriginalDocumentTypeEnum.EmiDocAntERemetente;

            if (xml.IndexOf("<infNF>") != -1)
            {
                this._remetenteDocumentType = RemetenteDocumentTypeEnum.InfNF;
                return;
            }

            if (xml.IndexOf("<infNFe>") != -1)
            {
                this._remetenteDocumentType = RemetenteDocumentTypeEnum.InfNFe;
                return;
            }

            if (xml.IndexOf("<infOutros>") != -1)
            {
                this._remetenteDocumentType = RemetenteDocumentTypeEnum.InfOutros;
                return;
            }
        }

        /// <summary>
        /// Writes the next page of at most maxOccurs items, numbering them from 0 within the page,
        /// and returns true while items remain for a further page. Example: with 7 items and
        /// maxOccurs 5, items 0 to 4 are written, startIndex moves to 5 and true is returned. The
        /// next call writes items 5 and 6 at positions 0 and 1 and returns false.
        /// </summary>
        public bool GenerateXmlData(int maxOccurs, System.Text.StringBuilder sb, int maxItemsInFirstPageDuplex)
        {
            var maxCount = allItems.Count < maxOccurs ? allItems.Count : maxOccurs;
            var count = 0;

            for (int i = startIndex; i < maxCount + startIndex; ++i)
            {
                if (i < allItems.Count)
                {
                    count++;
                    var fullItem = allItems[i];

                    var item = fullItem.OriginalDocument;
                    switch (this._originalDocumentType)
                    {
                        case OriginalDocumentTypeEnum.EmiDocAnt:
                            // EmiDocAnt mode writes every item under the emiDocAnt tag.
                            this.ProcessGenerateType(item.GetType(), string.Empty, "emiDocAnt", item, sb, i - this.startIndex);
                            break;
                        case OriginalDocumentTypeEnum.EmiDocAntERemetente:
                            if (item.idDocAnt.Count > 0)
                            {
                                this.ProcessGenerateType(item.GetType(), string.Empty, "emiDocAnt", item, sb, i - this.startIndex);
                            }
                            break;
                    }

                    // In the mixed mode, an item without idDocAnt is written under the tag of the
                    // sender group found in the XML.
                    if (this._originalDocumentType == OriginalDocumentTypeEnum.EmiDocAntERemetente && item.idDocAnt.Count == 0)
                    {
                        switch (this._remetenteDocumentType)
                        {
                            case RemetenteDocumentTypeEnum.InfNF:
                                this.ProcessGenerateType(item.GetType(), string.Empty, "infNF", item, sb, i - this.startIndex);
                                break;
                            case RemetenteDocumentTypeEnum.InfNFe:
                                this.ProcessGenerateType(item.GetType(), string.Empty, "infNFe", item, sb, i - this.startIndex);
                                break;
                            case RemetenteDocumentTypeEnum.InfOutros:
                                this.ProcessGenerateType(item.GetType(), string.Empty, "infOutros", item, sb, i - this.startIndex);
                                break;
                        }
                    }

                    // Additional fields are registered at the same page position as their item.
                    foreach (JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.AdditionalField field in fullItem.Additionals)
                    {
                        // Only the part of the name before the first dot is kept, so "obs.1"
                        // registers as "obs". The name is changed on the stored field itself.
                        var pos = field.Name.IndexOf(".");
                        if (pos > -1)
                            field.Name = field.Name.Substring(0, pos);
                        this.GetRegisterValue(sb, field.Name, field.Value, (i - this.startIndex));
                    }
                }
            }

            // The cursor advances by maxOccurs, not by count, so it can pass the end of allItems
            // on the last page.
            this.startIndex += maxOccurs;

            // When this page produced more lines than fit on a duplex first page, a continuation
            // notice is registered once, with -1 in place of a position. A value of 0 disables it.
            if (maxItemsInFirstPageDuplex > 0 && count > maxItemsInFirstPageDuplex)
            {
                this.GetRegisterValue(sb, "MSG_CONTINUA_DOCORIG", "CONTINUA NO VERSO", -1);
            }

            return allItems.Count > startIndex;
        }
    }
}

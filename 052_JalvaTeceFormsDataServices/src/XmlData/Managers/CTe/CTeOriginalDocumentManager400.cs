/*
 * Reads a CTe's original documents into one list and writes them out a page at a time. These are
 * the sender document group (infNF, infNFe, infOutros or infDCe under infCTeNorm/infDoc) and the
 * prior-document issuers (emiDocAnt under infCTeNorm/docAnt). Execute first picks a mode from the
 * service type, the hide flag and the raw XML text, then collects the sender items followed by the
 * emiDocAnt items, attaching extra fields by running position. Each row is then split so that it
 * carries at most one prior-document group with a single electronic or paper entry.
 * GenerateXmlData must run after Execute, and it picks each row's tag from the mode chosen there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe400;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.CTe
{
    public class CTeOriginalDocumentManager400 : AbstractXmlDataManager
    {
        private List<CTeFullOriginalDocument400VO> allItems;
        private int startIndex;
        /// <summary>
        /// The service type, the hide flag and the two modes below are set on each Execute call and
        /// read again by GenerateXmlData.
        /// </summary>
        private CTeTpServEnum _tpServ;
        private OriginalDocumentTypeEnum _originalDocumentType;
        /// <summary>
        /// This is None when no sender group is to be read, or when none of the four tags was
        /// found.
        /// </summary>
        private RemetenteDocumentTypeEnum _remetenteDocumentType;
        private Boolean _hideRemDocuments;

        public CTeOriginalDocumentManager400(AbstractConvertXmlToXmlDataEngine engine) : base(engine)
        {
        }

        public override IDictionary<string, Type> ArrayListTypes
        {
            get { return CTe400Mapper.OriginalArrayListTypes; }
        }

        public override IDictionary<string, string> Attributes
        {
            get { return CTe400Mapper.OriginalAttributes; }
        }

        public override IDictionary<string, Hashtable> CodeFields
        {
            get { return CTe400Mapper.OriginalCodeFields; }
        }

        public void Execute(XDocument xDoc, IDictionary<string, List<AdditionalField>> additional, CTeTpServEnum tpServ, Boolean hideRemDocuments)
        {
            startIndex = 0;
            _tpServ = tpServ;
            _hideRemDocuments = hideRemDocuments;

            GetOriginalDocumentType(xDoc.ToString());

            var values = new List<CTeFullOriginalDocument400VO>();
            var itemType = typeof(CTeOriginalDocument400VO);

            IEnumerable<XElement> xItems = null;
            // This is the running position of each item across both groups and picks its
            // extra-field key, counting on from the sender items into the emiDocAnt items.
            // Example: 2 infNFe items and 1 emiDocAnt item use keys 00000, 00001 and 00002.
            Int32 keyCount = 0;

            // Only one sender group is read, namely the first of the four tags that
            // GetOriginalDocumentType found.
            if (_remetenteDocumentType != RemetenteDocumentTypeEnum.None)
            {
                switch (_remetenteDocumentType)
                {
                    case RemetenteDocumentTypeEnum.InfNF:
                        xItems = xDoc.FindElement("infCTeNorm")?.FindChild("infDoc")?.FindChildren("infNF");
                        break;
                    case RemetenteDocumentTypeEnum.InfNFe:
                        xItems = xDoc.FindElement("infCTeNorm")?.FindChild("infDoc")?.FindChildren("infNFe");
                        break;
                    case RemetenteDocumentTypeEnum.InfOutros:
                        xItems = xDoc.FindElement("infCTeNorm")?.FindChild("infDoc")?.FindChildren("infOutros");
                        break;
                    case RemetenteDocumentTypeEnum.InfDocAnt:
                        xItems = xDoc.FindElement("infCTeNorm")?.FindChild("infDoc")?.FindChildren("infDCe");
                        break;
                    default:
                        xItems = null;
                        break;
                }

                // Sender items go into values before the emiDocAnt items, which fixes their order
                // on the page.
                keyCount = ProcessGroupNodes(additional, xItems, itemType, keyCount, values);
            }

            // Both modes that can be set read emiDocAnt, so xItems is always replaced here and the
            // sender children are not processed a second time.
            switch (_originalDocumentType)
            {
                case OriginalDocumentTypeEnum.EmiDocAnt:
                case OriginalDocumentTypeEnum.EmiDocAntERemetente:
                    xItems = xDoc.FindElement("infCTeNorm")?.FindChild("docAnt")?.FindChildren("emiDocAnt");
                    break;
            }

            keyCount = ProcessGroupNodes(additional, xItems, itemType, keyCount, values);

            if (allItems != null)
            {
                allItems.Clear();
            }
            else
            {
                allItems = new List<CTeFullOriginalDocument400VO>();
            }

            // Each item is added before its copies, so the rows that ReplicateEmiDocAntData
            // appends sit right after their source row and before the next value.
            foreach (var value in values)
            {
                allItems.Add(value);

                // This is true in both modes that GetOriginalDocumentType sets; items with a null
                // or empty idDocAnt list come through the call unchanged.
                if (this._originalDocumentType == OriginalDocumentTypeEnum.EmiDocAnt || this._originalDocumentType == OriginalDocumentTypeEnum.EmiDocAntERemetente)
                {
                    var actualItem = value.OriginalDocument;

                    ReplicateEmiDocAntData(value, actualItem);
                }
            }
        }

        private Int32 ProcessGroupNodes(IDictionary<string, List<AdditionalField>> additional, IEnumerable<XElement> xChildren, Type itemType, Int32 keyCount,
            List<CTeFullOriginalDocument400VO> items)
        {
            // A null group, such as a missing infDoc or docAnt, adds nothing and returns keyCount
            // unchanged, so the next group keeps numbering from the same place.
            if (xChildren != null)
            {
                foreach (var xItem in xChildren)
                {
                    var item = new CTeFullOriginalDocument400VO();
                    ProcessType(itemType, itemType.Name, item.OriginalDocument, xItem);

                    // In EmiDocAnt mode no extra fields are attached, though keyCount still
                    // advances.
                    if (this._originalDocumentType != OriginalDocumentTypeEnum.EmiDocAnt)
                    {
                        // The key is the position padded to five digits, so position 12 looks up
                        // "00012"; a position with no entry gets no extra fields.
                        string key = keyCount.ToString().PadLeft(5, '0');
                        List<AdditionalField> itemAdditionals;

                        if (additional.TryGetValue(key, out itemAdditionals))
                        {
                            item.Additionals.AddRange(itemAdditionals);
                        }
                    }

                    items.Add(item);
                    keyCount++;
                }
            }

            return keyCount;
        }

        private void ReplicateEmiDocAntData(CTeFullOriginalDocument400VO fullItem, CTeOriginalDocument400VO actualItem)
        {
            // Splits a row holding several idDocAnt groups, or a group holding several idDocAntEle
            // or idDocAntPap entries, into rows with one group and one entry each.
            if (actualItem.idDocAnt != null && actualItem.idDocAnt.Count > 0)
            {
                // The groups are copied out and the row's list is emptied, so every clone below is
                // taken while the source row holds no group.
                var firstItems = new ArrayList(actualItem.idDocAnt);
                actualItem.idDocAnt.Clear();

                // Example: a row with group A (electronic a1, a2) and group B (paper b1) ends as
                // three rows in allItems: the original with A[a1], then a copy with A[a2], then a
                // copy with B[b1].
                for (var i = 0; i < firstItems.Count; i++)
                {
                    var idDocAnt = (CTeIdDocAnt400VO)firstItems[i];
                    var fullItemClone = (CTeFullOriginalDocument400VO)fullItem.Clone();

                    // The first group stays on the original row, which Execute has already added;
                    // each later group gets a new row.
                    if (i > 0)
                    {
                        allItems.Add(fullItemClone);
                    }

                    // For a group with electronic entries, the clone has CPF, CNPJ, IE and UF
                    // blanked; the original row is blanked too when this is the first group.
                    if (idDocAnt.idDocAntEle.Count > 0)
                    {
                        this.ClearActualItemValues(fullItemClone.OriginalDocument);
                        if (i == 0)
                        {
                            this.ClearActualItemValues(actualItem);
                        }
                    }

                    if (idDocAnt.idDocAntEle.Count > 1)
                    {
                        // Each entry after the first gets its own copy of the clone, holding a
                        // copy of this group with just that entry. The group's list is emptied
                        // before those group copies are made.
                        var secondItems = new ArrayList(idDocAnt.idDocAntEle);
                        idDocAnt.idDocAntEle.Clear();

                        for (var j = 1; j < secondItems.Count; j++)
                        {
                            var idDocAntEle = (CTeIdDocAntEle400VO)secondItems[j];
                            var fullItemCloneChild = (CTeFullOriginalDocument400VO)fullItemClone.Clone();

                            this.allItems.Add(fullItemCloneChild);
                            fullItemCloneChild.OriginalDocument.idDocAnt.Add(((CTeIdDocAnt400VO)firstItems[i]).Clone());
                            ((CTeIdDocAnt400VO)fullItemCloneChild.OriginalDocument.idDocAnt[0])
                                .idDocAntEle.Add(idDocAntEle);
                        }

                        idDocAnt.idDocAntEle.Add(secondItems[0]);
                    }
                    else if (idDocAnt.idDocAntPap.Count > 1)
                    {
                        var secondItems = new ArrayList(idDocAnt.idDocAntPap);
                        idDocAnt.idDocAntPap.Clear();

                        for (var j = 1; j < secondItems.Count; j++)
                        {
                            var idDocAntPap = (CTeIdDocAntPap400VO)secondItems[j];
                            var fullItemCloneChild = (CTeFullOriginalDocument400VO)fullItemClone.Clone();

                            this.allItems.Add(fullItemCloneChild);
                            fullItemCloneChild.OriginalDocument.idDocAnt.Add(((CTeIdDocAnt400VO)firstItems[i]).Clone());
                            ((CTeIdDocAnt400VO)fullItemCloneChild.OriginalDocument.idDocAnt[0])
                                .idDocAntPap.Add(idDocAntPap);
                        }

                        idDocAnt.idDocAntPap.Add(secondItems[0]);
                    }

                    // The group is attached to its row after the splitting, so the child rows
                    // cloned above were taken before it was added.
                    if (i > 0)
                    {
                        fullItemClone.OriginalDocument.idDocAnt.Add(idDocAnt);
                    }
                }

                // The original row takes back the first group, now trimmed to its first entry.
                actualItem.idDocAnt.Add(firstItems[0]);
            }
        }

        private void ClearActualItemValues(CTeOriginalDocument400VO actualItem)
        {
            actualItem.CPF = String.Empty;
            actualItem.CNPJ = String.Empty;
            actualItem.IE = String.Empty;
            actualItem.UF = String.Empty;
        }

        private void GetOriginalDocumentType(String xml)
        {
            this._remetenteDocumentType = RemetenteDocumentTypeEnum.None;

            // With the Subcontratacao service type and the hide flag set, only emiDocAnt is
            // written and no sender group is read.
            if (this._tpServ == CTeTpServEnum.Subcontratacao && _hideRemDocuments)
            {
                this._originalDocumentType = OriginalDocumentTypeEnum.EmiDocAnt;
            }
            else
            {
                this._originalDocumentType = OriginalDocumentTypeEnum.EmiDocAntERemetente;

                // The test runs on the raw XML text, so only a tag written exactly as "<infNF>",
                // with no attributes or prefix, counts. "<infNFe>" does not contain "<infNF>"
                // because the character after infNF is 'e', not '>'. The first tag found in this
                // order wins.
                if (xml.IndexOf("<infNF>", StringComparison.Ordinal) != -1)
                {
                    this._remetenteDocumentType = RemetenteDocumentTypeEnum.InfNF;
                }
                else if (xml.IndexOf("<infNFe>", StringComparison.Ordinal) != -1)
                {
                    this._remetenteDocumentType = RemetenteDocumentTypeEnum.InfNFe;
                }
                else if (xml.IndexOf("<infOutros>", StringComparison.Ordinal) != -1)
                {
                    this._remetenteDocumentType = RemetenteDocumentTypeEnum.InfOutros;
                }
                else if (xml.IndexOf("<infDCe>", StringComparison.Ordinal) != -1)
                {
                    this._remetenteDocumentType = RemetenteDocumentTypeEnum.InfDocAnt;
                }
            }
        }

        public bool GenerateXmlData(int maxOccurs, StringBuilder sb, int maxItemsInFirstPageDuplex)
        {
            // Example: with 12 rows and maxOccurs 10, the first call writes rows 0 to 9 and
            // returns true; the second writes rows 10 and 11 and returns false.
            var maxCount = allItems.Count < maxOccurs ? allItems.Count : maxOccurs;

            var addedInFirstPage = 0;

            for (var i = startIndex; i < maxCount + startIndex; i++)
            {
                if (i < allItems.Count)
                {
                    addedInFirstPage++;

                    var item = allItems[i];
                    var origItem = item.OriginalDocument;

                    // EmiDocAnt mode writes every row as emiDocAnt; the other mode does so only
                    // for rows that hold a prior-document group.
                    switch (this._originalDocumentType)
                    {
                        case OriginalDocumentTypeEnum.EmiDocAnt:
                            this.ProcessGenerateType(origItem.GetType(), string.Empty, "emiDocAnt", origItem, sb, i - startIndex);
                            break;
                        case OriginalDocumentTypeEnum.EmiDocAntERemetente:
                            if (origItem.idDocAnt.Count > 0)
                            {
                                this.ProcessGenerateType(origItem.GetType(), string.Empty, "emiDocAnt", origItem, sb, i - startIndex);
                            }
                            break;
                    }

                    // Rows with no group are sender documents and are written under the tag of the
                    // group Execute read; with None, nothing but their extra fields is written.
                    if (this._originalDocumentType == OriginalDocumentTypeEnum.EmiDocAntERemetente && origItem.idDocAnt.Count == 0)
                    {
                        switch (_remetenteDocumentType)
                        {
                            case RemetenteDocumentTypeEnum.InfNF:
                                this.ProcessGenerateType(origItem.GetType(), string.Empty, "infNF", origItem, sb, i - startIndex);
                                break;
                            case RemetenteDocumentTypeEnum.InfNFe:
                                this.ProcessGenerateType(origItem.GetType(), string.Empty, "infNFe", origItem, sb, i - startIndex);
                                break;
                            case RemetenteDocumentTypeEnum.InfOutros:
                                this.ProcessGenerateType(origItem.GetType(), string.Empty, "infOutros", origItem, sb, i - startIndex);
                                break;
                            case RemetenteDocumentTypeEnum.InfDocAnt:
                                this.ProcessGenerateType(origItem.GetType(), string.Empty, "infDCe", origItem, sb, i - startIndex);
                                break;
                        }


                    }

                    // Extra fields are written for every row on the page in both modes, at the
                    // same page position as the row.
                    foreach (JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.AdditionalField additional in item.Additionals)
                    {
                        // Names are cut at the first dot; a name without a dot is left as it is.
                        var pointPosition = additional.Name.IndexOf(".");
                        // Changes the stored name, so generating the same page a second time finds
                        // the name already cut.
                        if (pointPosition > -1)
                            additional.Name = additional.Name.Substring(0, pointPosition);

                        GetRegisterValue(sb, additional.Name, additional.Value, i - startIndex);
                    }
                }
            }

            startIndex += maxOccurs;

            // Example: with maxItemsInFirstPageDuplex 4 and 6 rows written on this call,
            // MSG_CONTINUA_DOCORIG is added.
            if (maxItemsInFirstPageDuplex > 0 && addedInFirstPage > maxItemsInFirstPageDuplex)
            {
                GetRegisterValue(sb, "MSG_CONTINUA_DOCORIG", "CONTINUA NO VERSO");
            }

            return allItems.Count > startIndex;
        }
    }
}

/*
 * Builds the list of original documents tied to a CT-e (infNFe entries inside det, or infDocAnt
 * entries), attaches additional fields to each by position, and writes them out page by page as
 * register data. Execute first decides which of the two shapes applies, using the service type,
 * the hide flag and a text search of the XML. It then maps each matching element and pairs it with
 * its additional fields. GenerateXmlData shares the item list, the page cursor and the mode fields
 * with Execute, so Execute must run first; each GenerateXmlData call moves one page forward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeSimp400;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using System.Text;
using System.Xml.Linq;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.CTeSimp
{
    public class CTeSimpOriginalDocumentManager400 : AbstractXmlDataManager
    {
        public override IDictionary<string, Type> ArrayListTypes => CTeSimp400Mapper.OriginalArrayListTypes;

        public override IDictionary<string, string> Attributes => CTeSimp400Mapper.OriginalAttributes;

        public override IDictionary<string, Hashtable> CodeFields => CTeSimp400Mapper.OriginalCodeFields;
        private List<CTeSimpFullOriginalDocument400VO> allItems;
        private int startIndex;

        /// <summary>
        /// Mode settings fixed by Execute through GetOriginalDocumentType and read again while
        /// generating.
        /// </summary>
        private CTeTpServEnum _tpServ;
        private OriginalDocumentTypeEnum _originalDocumentType;
        private RemetenteDocumentTypeEnum _remetenteDocumentType;
        private bool _hideRemDocuments;

        public CTeSimpOriginalDocumentManager400(AbstractConvertXmlToXmlDataEngine engine) : base(engine) { }

        public void Execute(XDocument xDoc, IDictionary<string, List<AdditionalField>> additional, CTeTpServEnum tpServ, bool hideRemDocuments)
        {
            startIndex = 0;
            // Both flags are stored before GetOriginalDocumentType runs, because that method reads
            // them from these fields.
            _tpServ = tpServ;
            _hideRemDocuments = hideRemDocuments;
            GetOriginalDocumentType(xDoc.ToString());
            var _items = new List<CTeSimpFullOriginalDocument400VO>();
            var _itemType = typeof(CTeSimpOriginalDocument400VO);
            var keyCount = 0;

            // With no remetente type (subcontracting with hidden documents, or neither tag
            // present) nothing is collected and the list ends empty.
            if (_remetenteDocumentType != RemetenteDocumentTypeEnum.None)
            {
                var xInfCTeNorm = xDoc.FindElement("infCte");
                var xInfNFe = new List<XElement>();

                if (_remetenteDocumentType == RemetenteDocumentTypeEnum.InfNFe)
                {
                    // Only infNFe elements nested under a det element are taken; an infNFe found
                    // elsewhere in infCte is not collected.
                    foreach (var item in xInfCTeNorm.Descendants("det"))
                    {
                        xInfNFe.AddRange(item.Descendants("infNFe"));
                    }
                }
                else if (_remetenteDocumentType == RemetenteDocumentTypeEnum.InfDocAnt)
                {
                    xInfNFe.AddRange(xInfCTeNorm.Descendants("infDocAnt"));
                }

                var xmlOriginalDoc = xInfNFe;
                keyCount = ProcessGroupNodes(additional, xmlOriginalDoc, _itemType, keyCount, _items);
            }


            if (allItems != null)
            {
                allItems.Clear();
            }
            else
            {
                allItems = new List<CTeSimpFullOriginalDocument400VO>();
            }

            foreach (var i in _items)
            {
                allItems.Add(i);
            }
        }

        private int ProcessGroupNodes(IDictionary<string, List<AdditionalField>> additional, IEnumerable<XElement> xChildren, Type itemType, int keyCount,
            List<CTeSimpFullOriginalDocument400VO> items)
        {
            if (xChildren != null)
            {
                foreach (var xPerigoso in xChildren)
                {
                    var item = new CTeSimpFullOriginalDocument400VO();

                    ProcessType(itemType, itemType.Name, item.OriginalDocument, xPerigoso);

                    if (_originalDocumentType != OriginalDocumentTypeEnum.EmiDocAnt)
                    {
                        // Additional fields are keyed by the element's position, zero-padded to
                        // five digits: the fourth element (keyCount 3) looks up "00003".
                        var key = keyCount.ToString().PadLeft(5, '0');

                        if (additional.TryGetValue(key, out var field))
                        {
                            item.Additionals.AddRange(field);
                        }
                    }

                    items.Add(item);
                    keyCount++;
                }
            }

            // Returns the counter after the last element, so numbering could continue from it.
            return keyCount;
        }

        private void GetOriginalDocumentType(string xml)
        {
            _remetenteDocumentType = RemetenteDocumentTypeEnum.None;
            // Subcontracting with hidden documents selects EmiDocAnt and leaves the remetente type
            // at None.
            if (_tpServ == CTeTpServEnum.Subcontratacao && _hideRemDocuments)
            {
                _originalDocumentType = OriginalDocumentTypeEnum.EmiDocAnt;
                return;
            }


            _originalDocumentType = OriginalDocumentTypeEnum.EmiDocAntERemetente;
            // The tags are searched for as literal text in the serialized document. infNFe is
            // checked first, so a document holding both tags is treated as InfNFe.
            if (xml.IndexOf("<infNFe>") != -1)
            {
                _remetenteDocumentType = RemetenteDocumentTypeEnum.InfNFe;
                return;
            }

            if (xml.IndexOf("<infDocAnt>") != -1)
            {
                _remetenteDocumentType = RemetenteDocumentTypeEnum.InfDocAnt;
            }
        }

        public bool GenerateXmlData(int maxOccurs, StringBuilder sb, int maxItemsInFirstPageDuplex)
        {
            // Pega a quantidade minha de itens
            var takeTotal = allItems.Count < maxOccurs ? allItems.Count : maxOccurs;

            var totalOccurences = 0;
            for (int i = startIndex; i < (takeTotal + startIndex); i++)
            {

                // The loop stops past the end of the list, so the last page may be short: 7 items
                // with maxOccurs 5 give pages of 5 and 2.
                if (i >= allItems.Count)
                    break;

                totalOccurences++;

                var item = allItems[i];
                var orig = item.OriginalDocument;

                // Verificar se é um Original/Remetente e não tem um DocAnt dentro
                if (_originalDocumentType == OriginalDocumentTypeEnum.EmiDocAntERemetente && orig.idDocAnt.Count == 0)
                {
                    switch (_remetenteDocumentType)
                    {
                        case RemetenteDocumentTypeEnum.InfNFe:
                            ProcessGenerateType(orig.GetType(), string.Empty, "infNFe", orig, sb, (i - startIndex));
                            break;
                        case RemetenteDocumentTypeEnum.InfDocAnt:
                            ProcessGenerateType(orig.GetType(), string.Empty, "infDocAnt", orig, sb, (i - startIndex));
                            break;
                    }
                }

                foreach (AdditionalField additional in item.Additionals)
                {
                    var index = additional.Name.IndexOf(".");
                    // The name is cut at its first dot, so "FIELD.1" becomes "FIELD"; the stored
                    // AdditionalField itself is changed.
                    if (index > -1)
                        additional.Name = additional.Name.Substring(0, index);
                    GetRegisterValue(sb, additional.Name, additional.Value, (i - startIndex));
                }
            }

            // Indexador do primeiro item
            startIndex += maxOccurs;

            if (maxItemsInFirstPageDuplex > 0)
            {
                if (totalOccurences > maxItemsInFirstPageDuplex)
                {
                    // One continuation message with index -1 is added when this page exceeded a
                    // positive first-page limit.
                    GetRegisterValue(sb, "MSG_CONTINUA_DOCORIG", "CONTINUA NO VERSO", -1);
                }
            }

            // True while items remain at or beyond the new page start.
            return allItems.Count > startIndex;
        }
    }
}

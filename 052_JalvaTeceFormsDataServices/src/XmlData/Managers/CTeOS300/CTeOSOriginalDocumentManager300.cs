/*
 * Reads every infDocRef element under infCTeNorm into a list of original-document items and later
 * writes them out as numbered registers, one page of up to maxOccurs items per call. Execute fills
 * _allItems and resets _startIndex to zero, so it must run before GenerateXmlData. Each item also
 * gets the additional fields whose key is its zero-padded position. GenerateXmlData moves
 * _startIndex forward by maxOccurs and returns whether items remain, so callers repeat it once per
 * page until it returns false.
 */
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeOS300;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.CTeOS300
{
    public class CTeOSOriginalDocumentManager300 : AbstractXmlDataManager
    {
        /// <summary>
        /// Holds the items from the last Execute. After the first run the same list instance is
        /// cleared and refilled rather than replaced.
        /// </summary>
        private List<CTeOSFullOriginalDocument300VO> _allItems;

        /// <summary>
        /// Position of the first item of the next page. Execute resets it and only GenerateXmlData
        /// advances it.
        /// </summary>
        private int _startIndex;

        private CTeTpServEnum _tpServ;

        private bool _hideRemDocuments;

        public override IDictionary<string, Type> ArrayListTypes
            => CTeOS300Mapper.OriginalArrayListTypes;

        public override IDictionary<string, string> Attributes
            => CTeOS300Mapper.OriginalAttributes;

        public override IDictionary<string, Hashtable> CodeFields
            => CTeOS300Mapper.OriginalCodeFields;

        public CTeOSOriginalDocumentManager300(AbstractConvertXmlToXmlDataEngine engine) : base(engine) { }

        public void Execute(XDocument xDoc, IDictionary<string, List<AdditionalField>> additional, CTeTpServEnum tpServ, bool hideRemDocuments)
        {
            _startIndex = 0;
            _tpServ = tpServ;
            _hideRemDocuments = hideRemDocuments;

            var items = new List<CTeOSFullOriginalDocument300VO>();

            var itemType = typeof(CTeOSItem300VO);

            // When infCTeNorm is absent the children are null, ProcessGroupNodes adds nothing and
            // the list ends up empty.
            var infCTeNorm = xDoc.FindElement("infCTeNorm");
            var xChildren = infCTeNorm?.FindChildren("infDocRef");

            var keyCount = 0;
            keyCount = ProcessGroupNodes(additional, xChildren, itemType, keyCount, items);

            if (_allItems != null)
            {
                _allItems.Clear();
            }
            else
            {
                _allItems = new List<CTeOSFullOriginalDocument300VO>();
            }

            foreach (var item in items)
            {
                _allItems.Add(item);
            }
        }

        private int ProcessGroupNodes(IDictionary<string, List<AdditionalField>> additional, IEnumerable<XElement> xChildren,
            Type itemType, int keyCount, List<CTeOSFullOriginalDocument300VO> items)
        {
            if (xChildren != null)
            {
                foreach (var xChild in xChildren)
                {
                    var item = new CTeOSFullOriginalDocument300VO();

                    ProcessType(itemType, itemType.Name, item.OriginalDocument, xChild);

                    // Additional fields are looked up by the item's zero-based position padded to
                    // five digits, so the eighth infDocRef (keyCount 7) takes the entry keyed
                    // "00007".
                    var xKey = keyCount.ToString().PadLeft(5, '0');

                    if (additional.TryGetValue(xKey, out var itemAdditionals))
                        item.Additionals.AddRange(itemAdditionals);

                    items.Add(item);

                    ++keyCount;
                }
            }
            return keyCount;
        }

        public bool GenerateXmlData(int maxOccurs, StringBuilder sb, int maxItemsInFirstPageDuplex)
        {
            // The page is capped at maxOccurs items. With 12 items, maxOccurs 5 and _startIndex
            // 10, i runs from 10 to 14, only 10 and 11 pass the bounds check, count ends at 2,
            // _startIndex becomes 15 and the method returns false.
            var iceCount = (_allItems.Count < maxOccurs) ? _allItems.Count : maxOccurs;

            var count = 0;
            for (var i = _startIndex; i < (iceCount + _startIndex); i++)
            {
                if (i < _allItems.Count)
                {
                    count++;

                    var item = _allItems[i];

                    var d = item.OriginalDocument;

                    // i - _startIndex restarts at zero on each page, so registers are numbered by
                    // their slot on the page and not by their place in the whole list.
                    ProcessGenerateType(d.GetType(), string.Empty, "infDocRef", d, sb, (i - _startIndex));

                    foreach (JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.AdditionalField additional in item.Additionals)
                    {
                        // Cuts each name at the first dot. A name without a dot is left as it
                        // is. Because the name is overwritten in place, calling this again on the
                        // same item finds it already cut.
                        var fieldIndex = additional.Name.IndexOf(".");
                        if (fieldIndex > -1)
                            additional.Name = additional.Name.Substring(0, fieldIndex);
                        GetRegisterValue(sb, additional.Name, additional.Value, (i - _startIndex));
                    }
                }
            }

            _startIndex += maxOccurs;

            // Esta usando "continua no verso"?
            if ((maxItemsInFirstPageDuplex > 0) && (count > maxItemsInFirstPageDuplex))
            {
                // Added once, with index -1, when a positive duplex limit is set and this page
                // holds more items than that limit, for example a limit of 3 and a count of 4.
                GetRegisterValue(sb, "MSG_CONTINUA_DOCORIG", "CONTINUA NO VERSO", -1);
            }

            // True while unwritten items remain past the new start. With no items it returns false
            // on the first call.
            return _allItems.Count > _startIndex;
        }
    }
}

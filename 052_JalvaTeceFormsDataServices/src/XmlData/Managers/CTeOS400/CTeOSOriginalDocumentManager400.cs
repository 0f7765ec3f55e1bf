/*
 * Turns the infDocRef children of the infCTeNorm element into a list of original-document value
 * objects, pairs each with additional fields looked up by its position, and then writes them out
 * page by page as registers. Execute must run first, because it fills _allItems and resets
 * _startIndex. Each GenerateXmlData call emits the next slice of at most maxOccurs items,
 * numbering them from zero within that slice. It then moves the cursor on and reports whether
 * items remain for another page.
 */
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeOS400;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.CTeOS400
{
    public class CTeOSOriginalDocumentManager400 : AbstractXmlDataManager
    {
        #region Attributes

        /// <summary>
        /// Holds the parsed items between Execute and the paging calls. It is null until Execute
        /// first runs; after that the same list is cleared and refilled.
        /// </summary>
        private List<CTeOSFullOriginalDocument400VO> _allItems;
        /// <summary>
        /// Index of the first item the next GenerateXmlData call emits. It grows by maxOccurs on
        /// each call, so after the last page it can pass the item count.
        /// </summary>
        private int _startIndex;
        private CTeTpServEnum _tpServ;
        private bool _hideRemDocuments;

        #endregion

        #region Properties

        public override IDictionary<string, Type> ArrayListTypes => CTeOS400Mapper.OriginalArrayListTypes;

        public override IDictionary<string, string> Attributes => CTeOS400Mapper.OriginalAttributes;

        public override IDictionary<string, Hashtable> CodeFields => CTeOS400Mapper.OriginalCodeFields;
        #endregion

        #region Constructor

        public CTeOSOriginalDocumentManager400(AbstractConvertXmlToXmlDataEngine engine) : base(engine) { }

        #endregion

        # region Public Methods

        public void Execute(System.Xml.Linq.XDocument xDoc, IDictionary<string, List<AdditionalField>> additional, CTeTpServEnum tpServ, bool hideRemDocuments)
        {
            _startIndex = 0;
            _tpServ = tpServ;
            _hideRemDocuments = hideRemDocuments;

            var allItems = new List<CTeOSFullOriginalDocument400VO>();

            var itemType = typeof(CTeOSItem400VO);

            // A missing infCTeNorm element makes xChildren null, which ProcessGroupNodes treats as
            // no items, so the list ends up empty.
            var xChildren = xDoc.FindElement("infCTeNorm")?.FindChildren("infDocRef");
            
            int keyCount = 0;
            keyCount = ProcessGroupNodes(additional, xChildren, itemType, keyCount, allItems);

            if (_allItems != null)
                _allItems.Clear();
            else
                _allItems = new List<CTeOSFullOriginalDocument400VO>();

            foreach (var item in allItems)
                _allItems.Add(item);
        }

        private int ProcessGroupNodes(IDictionary<string, List<AdditionalField>> additional, IEnumerable<System.Xml.Linq.XElement> xChildren, Type itemType, int keyCount, List<CTeOSFullOriginalDocument400VO> items)
        {
            if (xChildren != null)
            {
                foreach (var xRegChildren in xChildren)
                {
                    var itemData = new CTeOSFullOriginalDocument400VO();

                    this.ProcessType(itemType, itemType.Name, itemData.OriginalDocument, xRegChildren);

                    // The lookup key is the item's position zero-padded to five digits, so the
                    // first item reads additional fields under "00000" and the twelfth under
                    // "00011".
                    var key = keyCount.ToString().PadLeft(5, '0');
                    if (additional.TryGetValue(key, out var add))
                    {
                        itemData.Additionals.AddRange(add);
                    }

                    items.Add(itemData);
                    keyCount++;
                }
            }

            return keyCount;
        }

        public bool GenerateXmlData(int maxOccurs, StringBuilder sb, int maxItemsInFirstPageDuplex)
        {
            // Example with 7 items and maxOccurs 3: the calls cover indices 0–2, 3–5 and 6. On the
            // third call the loop runs from 6 to 8, but the bounds check lets only index 6
            // through, _startIndex becomes 9 and the method returns false.
            var tempFinal = (this._allItems.Count < maxOccurs) ? this._allItems.Count : maxOccurs;
            var totalAddIndex = 0;
            for (var runIndex = this._startIndex; runIndex < tempFinal + this._startIndex; runIndex++)
            {
                if (runIndex < this._allItems.Count)
                {
                    totalAddIndex++;
                    var item = this._allItems[runIndex];
                    var itemProduto = item.OriginalDocument;

                    // runIndex - _startIndex gives the item's position within this page, so each
                    // page restarts at index 0.
                    ProcessGenerateType(itemProduto.GetType(), string.Empty, "infDocRef", itemProduto, sb, runIndex - this._startIndex, -1);

                    foreach (AdditionalField f in item.Additionals)
                    {
                        // Each additional field name is cut at the first '.', and that changes
                        // f.Name in place. A name without a dot is left as it is.
                        var fieldIndex = f.Name.IndexOf(".");
                        if (fieldIndex > -1)
                            f.Name = f.Name.Substring(0, fieldIndex);
                        GetRegisterValue(sb, f.Name, f.Value, runIndex - this._startIndex);
                    }
                }
            }

            this._startIndex += maxOccurs;

            // ------------------------------------------------------
            // DOCUMENTOS ORIGINÁRIOS
            if (maxItemsInFirstPageDuplex > 0 && totalAddIndex > maxItemsInFirstPageDuplex)
            {
                GetRegisterValue(sb, "MSG_CONTINUA_DOCORIG", "CONTINUA NO VERSO", -1);
            }

            // True tells the caller that items are left and another page should be requested.
            return this._allItems.Count > this._startIndex;
        }

        #endregion
    }
}

/*
 * Collects the dangerous-product entries found under aereo/peri in the XML document and writes
 * them out page by page as register data. Execute fills the item list and rewinds the page cursor.
 * Each later GenerateXmlData call emits the next window of at most maxOccurs items and reports
 * whether more remain. Execute must therefore run first, and GenerateXmlData is called again until
 * it returns false.
 */
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeSimp400;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using System.Text;
using System.Xml.Linq;
using System;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.CTeSimp
{
    public class CTeSimpDangerousProductsItemManager400 : AbstractXmlDataManager
    {
        public override IDictionary<string, Type> ArrayListTypes { get; }

        public override IDictionary<string, string> Attributes => CTeSimp400Mapper.DangerousAttributes;

        public override IDictionary<string, System.Collections.Hashtable> CodeFields { get { return _codeFields; } }
        private IDictionary<string, System.Collections.Hashtable> _codeFields = new Dictionary<string, System.Collections.Hashtable>();

        /// <summary>
        /// Items found by the last Execute; the list is cleared and reused on later runs, and every
        /// page reads from it.
        /// </summary>
        private List<CTeFullDangerousProductItem400VO> allItems;
        /// <summary>
        /// Index of the first item of the next page; Execute resets it and each GenerateXmlData
        /// call advances it by maxOccurs.
        /// </summary>
        private int startIndex;

        public CTeSimpDangerousProductsItemManager400(AbstractConvertXmlToXmlDataEngine engine) : base(engine) { }

        public void Execute(XDocument xDoc)
        {
            startIndex = 0;
            var _items = new List<CTeFullDangerousProductItem400VO>();
            var _itemType = typeof(CTeDangerousProductItem400VO);

            // When aereo is missing, the null-conditional yields null, the pattern fails and the
            // item list stays empty.
            if (xDoc.FindElement("aereo")?.FindChildren("peri") is { } nodes)
            {
                foreach (var xPerigoso in nodes)
                {
                    var item = new CTeFullDangerousProductItem400VO();
                    ProcessType(_itemType, _itemType.Name, item.DangerousProductItem, xPerigoso);
                    _items.Add(item);
                }
            }


            if (allItems != null)
            {
                allItems.Clear();
            }
            else
            {
                allItems = new List<CTeFullDangerousProductItem400VO>();
            }

            allItems.AddRange(_items);
        }

        public bool GenerateXmlData(int maxOccurs, StringBuilder sb, int maxItemsInFirstPageDuplex)
        {
            // Pega a quantidade minha de itens
            var takeTotal = (allItems.Count < maxOccurs ? allItems.Count : maxOccurs);

            var totalOccurences = 0;
            // Example with 7 items and maxOccurs 5: the first call emits indexes 0–4 and returns
            // true (7 > 5); the second walks 5–9, emits only 5 and 6 because of the bound check,
            // and returns false (7 > 10 fails).
            for (int i = startIndex; i < (takeTotal + startIndex); i++)
            {
                if (i < allItems.Count)
                {
                    totalOccurences++;
                    var item = allItems.ElementAt(i).DangerousProductItem;
                    // The index passed is relative to the page, so each page numbers its items
                    // from 0.
                    ProcessGenerateType(item.GetType(), string.Empty, "peri", item, sb, (i - startIndex));
                }
            }


            // Indexador do primeiro item
            startIndex += maxOccurs;

            if (maxItemsInFirstPageDuplex > 0)
            {
                // The continuation message is written only when a positive first-page limit is
                // given and this page emitted more items than that limit; it uses index -1 instead
                // of an item position.
                if (totalOccurences > maxItemsInFirstPageDuplex)
                {
                    GetRegisterValue(sb, "MSG_CONTINUA_PERI", "CONTINUA NO VERSO", -1);
                }
            }

            return allItems.Count > startIndex;
        }
    }
}

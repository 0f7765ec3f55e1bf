/*
 * Turns the dangerous-products entries of a CT-e document into register data, one page at a time.
 * Execute parses every peri element under infCTeNorm into item objects, stores them in allItems
 * and rewinds startIndex. Each later GenerateXmlData call writes the next page of up to maxOccurs
 * items into the caller's StringBuilder, advances startIndex and reports whether items remain.
 * Execute must therefore run before the paging calls, and pages come out in order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe104;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Mappers;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.CTe
{
    public class CTeDangerousProductsItemManager104 : AbstractXmlDataManager
    {
        #region Overriden

        /// <summary>
        /// Read once when the instance is built, unlike Attributes, which reads the mapper on every
        /// access.
        /// </summary>
        public override IDictionary<string, Type> ArrayListTypes { get; } =
            CTe104Mapper.DangerousArrayListTypes;

        public override IDictionary<string, string> Attributes =>
            CTe104Mapper.DangerousAttributes;

        /// <summary>
        /// Starts empty for each instance, and nothing here adds to it.
        /// </summary>
        private IDictionary<string, Hashtable> _codeFields = 
            new Dictionary<string, Hashtable>();

        public override IDictionary<string, Hashtable> CodeFields =>
            _codeFields;

        #endregion

        /// <summary>
        /// Null until the first Execute. Later runs clear and reuse the same list.
        /// </summary>
        private List<CTeFullDangerousProductItem104VO> allItems;
        private int startIndex;

        public CTeDangerousProductsItemManager104(AbstractConvertXmlToXmlDataEngine engine) : base(engine)
        {
        }

        public void Execute(XDocument xDoc)
        {            
            startIndex = 0;
            // Elements are parsed into a local list first, so allItems is replaced only after
            // every element has been read.
            var allLocalItems =
                new List<CTeFullDangerousProductItem104VO>();

            var itemType = typeof(CTeDangerousProductItem104VO);
            var infCTeNorm = xDoc.FindElement("infCTeNorm");
            // Null when infCTeNorm is absent, which leaves allItems empty.
            var items = infCTeNorm?.FindChildren("peri");

            if (items != null)
            {
                foreach (var element in items)
                {
                    var item = new CTeFullDangerousProductItem104VO();

                    ProcessType(
                        itemType,
                        itemType.Name,
                        item.DangerousProductItem,
                        element);

                    allLocalItems.Add(item);
                }
            }

            if (allItems != null)
                allItems.Clear();
            else
                allItems =
                    new List<CTeFullDangerousProductItem104VO>();

            allItems.AddRange(allLocalItems);
        }

        public bool GenerateXmlData(int maxOccurs, StringBuilder sb, int maxItemsInFirstPageDuplex)
        {
            // Page size is the smaller of the item count and maxOccurs, and the i < Count check
            // drops slots past the end. With 7 items and maxOccurs 5, the first call writes items
            // 0–4 and returns true. The second writes items 5–6, sets startIndex to 10 and returns
            // false.
            var length = allItems.Count < maxOccurs ? allItems.Count : maxOccurs;
            var numItems = 0;
            for (var i = startIndex; i < length + startIndex; i++)
            {
                if (i < allItems.Count)
                {
                    numItems++;
                    var item = allItems[i].DangerousProductItem;

                    // The last argument is the position within the page, so it restarts at 0 on
                    // each page.
                    ProcessGenerateType(
                        item.GetType(),
                        string.Empty,
                        "peri",
                        item,
                        sb,
                        i - startIndex);                  
                }
            }

            // Advances by a full page even when fewer items were written.
            startIndex += maxOccurs;

            // Adds a continue-on-back message when this page holds more items than fit on the
            // front of a duplex sheet. A limit of 0 or less turns the message off.
            if (maxItemsInFirstPageDuplex > 0 && numItems > maxItemsInFirstPageDuplex)
            {
                GetRegisterValue(sb, "MSG_CONTINUA_PERI", "CONTINUA NO VERSO");
            }

            return allItems.Count > startIndex;
                 
        }
    }
}

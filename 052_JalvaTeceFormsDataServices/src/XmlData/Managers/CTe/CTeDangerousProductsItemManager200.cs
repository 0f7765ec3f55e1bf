/*
 * Reads every peri element under the first infCTeNorm into a list of dangerous-product items, then
 * emits them page by page as XML registers. Execute must run first: it rebuilds the shared item
 * list and resets the page cursor. Each GenerateXmlData call then emits the next slice, advances
 * the cursor and reports whether any items remain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe200;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Mappers;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.CTe
{
    public class CTeDangerousProductsItemManager200 : AbstractXmlDataManager
    {
        IDictionary<string, System.Collections.Hashtable> _codeFields = new Dictionary<string, Hashtable>();

        /// <summary>
        /// Filled by Execute and null until the first Execute, so GenerateXmlData cannot run before
        /// it.
        /// </summary>
        List<CTeFullDangerousProductItem200VO> allItems;

        /// <summary>
        /// Index of the first item for the next GenerateXmlData page; it grows by maxOccurs on
        /// every call.
        /// </summary>
        int startIndex;

        public override IDictionary<string, Type> ArrayListTypes { get; }

        public override IDictionary<string, string> Attributes => CTe200Mapper.DangerousAttributes;

        public override IDictionary<string, Hashtable> CodeFields => _codeFields;

        public CTeDangerousProductsItemManager200(AbstractConvertXmlToXmlDataEngine engine) : base(engine) { }

        public void Execute(XDocument xDoc)
        {
            startIndex = 0;

            var dangerousItems = new List<CTeFullDangerousProductItem200VO>();

            var dangerousItemType = typeof(CTeDangerousProductItem200VO);

            var infCTeNorm = xDoc.FindElement("infCTeNorm");

            var dangerousItemsXml = infCTeNorm?.FindChildren("peri");

            if (dangerousItemsXml != null)
            {
                foreach (var dangerousItemTag in dangerousItemsXml)
                {
                    var dangerousItem = new CTeFullDangerousProductItem200VO();

                    ProcessType(dangerousItemType, dangerousItemType.Name, dangerousItem.DangerousProductItem, dangerousItemTag);

                    dangerousItems.Add(dangerousItem);
                }
            }

            // The same list instance is kept across runs, and the previous document's items are
            // discarded.
            if (allItems != null)
                allItems.Clear();
            else
                allItems = new List<CTeFullDangerousProductItem200VO>();

            allItems.AddRange(dangerousItems);
        }

        public bool GenerateXmlData(int maxOccurs, StringBuilder sb, int maxItemsInFirstPageDuplex)
        {
            int numberOfItems = allItems.Count < maxOccurs ? allItems.Count : maxOccurs;

            int number = 0;

            // With 7 items and maxOccurs 5, the first call visits 0..4. The second visits 5..9,
            // where the i < Count guard emits only 5 and 6. The index passed down restarts at 0 on
            // each page.
            for (int i = startIndex; i < (numberOfItems + startIndex); i++)
            {
                if (i < allItems.Count)
                {
                    number++;

                    var dangerousItem = allItems[i].DangerousProductItem;

                    ProcessGenerateType(dangerousItem.GetType(), string.Empty, "peri", dangerousItem, sb, i - startIndex);
                }
            }

            startIndex += maxOccurs;

            // The continuation message is added only when a limit is given and this page emitted
            // more items than that limit.
            if (maxItemsInFirstPageDuplex > 0 && number > maxItemsInFirstPageDuplex)
                GetRegisterValue(sb, "MSG_CONTINUA_PERI", "CONTINUA NO VERSO");

            // True while items lie beyond this page: in the example above, 7 > 5 after the first
            // call, but 7 > 10 fails after the second.
            return allItems.Count > startIndex;
        }
    }
}

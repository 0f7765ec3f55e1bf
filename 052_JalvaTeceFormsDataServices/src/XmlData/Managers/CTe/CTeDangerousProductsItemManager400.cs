/*
 * Reads the "peri" children of the "aereo" element into a list and writes them out one page at a
 * time. Execute must run first, because it resets the paging position and builds allItems, which
 * GenerateXmlData reads. Each GenerateXmlData call writes the next slice of up to maxOccurs items,
 * advances startIndex and reports whether any items remain, so a caller repeats it until it
 * returns false.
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

namespace JalvaTec.eForms.DataServices.XmlData.Managers.CTe
{
    public class CTeDangerousProductsItemManager400 : AbstractXmlDataManager
    {
        private List<CTeFullDangerousProductItem400VO> allItems;
        private int startIndex;
        private IDictionary<string, System.Collections.Hashtable> _codeFields = new Dictionary<string, System.Collections.Hashtable>();

        public CTeDangerousProductsItemManager400(AbstractConvertXmlToXmlDataEngine engine) : base(engine)
        {
        }

        /// <summary>
        /// This is a get-only auto-property that the empty constructor never sets, so it returns
        /// null.
        /// </summary>
        public override IDictionary<string, Type> ArrayListTypes { get; }

        public override IDictionary<string, string> Attributes
        {
            get { return CTe400Mapper.DangerousAttributes; }
        }

        public override IDictionary<string, Hashtable> CodeFields
        {
            get { return _codeFields; }
        }

        public void Execute(XDocument xDoc)
        {
            startIndex = 0;

            var values = new List<CTeFullDangerousProductItem400VO>();
            var itemType = typeof(CTeDangerousProductItem400VO);

            // If there is no "aereo" element, the ?. chain yields null and the list ends up empty.
            var infCte = xDoc.FindElement("aereo");
            var xItems = infCte?.FindChildren("peri");
            if (xItems != null)
            {
                foreach (var xItem in xItems)
                {
                    var item = new CTeFullDangerousProductItem400VO();
                    // ProcessType is given the inner DangerousProductItem object, not the wrapper.
                    this.ProcessType(itemType, itemType.Name, item.DangerousProductItem, xItem);

                    values.Add(item);
                }
            }

            // allItems is filled only after parsing ends, so it keeps the previous items until
            // then, and it is cleared and refilled rather than replaced.
            if (allItems != null)
            {
                allItems.Clear();
            }
            else
            {
                allItems = new List<CTeFullDangerousProductItem400VO>();
            }

            allItems.AddRange(values);
        }

        public bool GenerateXmlData(int maxOccurs, StringBuilder sb, int maxItemsInFirstPageDuplex)
        {
            // Example: with 7 items and maxOccurs 5, the first call writes indexes 0 to 4, sets
            // startIndex to 5 and returns true; the second call writes 5 and 6, sets startIndex to
            // 10 and returns false.
            var maxCount = allItems.Count < maxOccurs ? allItems.Count : maxOccurs;

            var addedInFirstPage = 0;

            for (var i = startIndex; i < maxCount + startIndex; i++)
            {
                if (i < allItems.Count)
                {
                    addedInFirstPage++;

                    var item = allItems[i].DangerousProductItem;
                    // The last argument is the position within this page, counting from 0.
                    ProcessGenerateType(item.GetType(), string.Empty, "peri", item, sb, i - startIndex);
                }
            }

            startIndex += maxOccurs;

            // Example: with maxItemsInFirstPageDuplex 3 and 5 items written on this call, the
            // continuation message is added; with 0, it is never added.
            if (maxItemsInFirstPageDuplex > 0 && addedInFirstPage > maxItemsInFirstPageDuplex)
            {
                GetRegisterValue(sb, "MSG_CONTINUA_PERI", "CONTINUA NO VERSO");
            }

            return allItems.Count > startIndex;
        }
    }
}

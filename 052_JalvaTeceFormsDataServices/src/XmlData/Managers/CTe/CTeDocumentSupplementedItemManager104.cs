/*
 * Collects the complementary CT-e entries, the infCteComp elements under infCte, and writes them
 * out page by page as register data. Execute parses each element into an item object, refills
 * allItems and rewinds startIndex. Each following GenerateXmlData call writes the next window of
 * up to maxOccurs items into the caller's StringBuilder and reports whether any remain. Execute
 * must therefore precede the paging calls.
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
    public class CTeDocumentSupplementedItemManager104 : AbstractXmlDataManager
    {
        #region Overriden

        public override IDictionary<string, Type> ArrayListTypes =>
            CTe104Mapper.SupplementedArrayListTypes;

        public override IDictionary<string, string> Attributes =>
            CTe104Mapper.SupplementedAttributes;

        /// <summary>
        /// Starts empty for each instance, and nothing here adds to it.
        /// </summary>
        private IDictionary<string, Hashtable> _codeFields =
            new Dictionary<string, Hashtable>();

        public override IDictionary<string, Hashtable> CodeFields =>
            _codeFields;

        #endregion

        public CTeDocumentSupplementedItemManager104(AbstractConvertXmlToXmlDataEngine engine) : base(engine)
        {
        }

        /// <summary>
        /// Null before the first Execute, so GenerateXmlData depends on Execute having run.
        /// </summary>
        private List<CTeFullDocumentSupplementedItem104VO> allItems;
        private int startIndex;

        public void Execute(XDocument xDoc)
        {
            startIndex = 0;
            // Elements are parsed into a local list, and allItems is cleared and refilled only
            // after every element is read.
            var allLocalItems =
                new List<CTeFullDocumentSupplementedItem104VO>();

            var itemType = typeof(CTeDocumentSupplementedItem104VO);
            var infCTeNorm = xDoc.FindElement("infCte");
            // A missing infCte element leaves the item list empty.
            var items = infCTeNorm?.FindChildren("infCteComp");

            if (items != null)
            {
                foreach (var element in items)
                {
                    var item = new CTeFullDocumentSupplementedItem104VO();

                    ProcessType(
                        itemType,
                        itemType.Name,
                        item.DocumentSupplementedItem,
                        element);

                    allLocalItems.Add(item);
                }
            }

            if (allItems != null)
                allItems.Clear();
            else
                allItems =
                    new List<CTeFullDocumentSupplementedItem104VO>();

            allItems.AddRange(allLocalItems);
        }

        public bool GenerateXmlData(int maxOccurs, StringBuilder sb, int maxItemsInFirstPageDuplex)
        {
            // The window size is min(count, maxOccurs). With 3 items and maxOccurs 2, the first
            // call writes items 0 and 1 and returns true. The second writes item 2, sets
            // startIndex to 4 and returns false.
            var length = allItems.Count < maxOccurs ? allItems.Count : maxOccurs;
            var numItems = 0;
            for (var i = startIndex; i < length + startIndex; i++)
            {
                if (i < allItems.Count)
                {
                    numItems++;
                    var item = allItems[i].DocumentSupplementedItem;

                    // Passes the index relative to the current window, not to the whole list.
                    ProcessGenerateType(
                        item.GetType(),
                        string.Empty,
                        "infCteComp",
                        item,
                        sb,
                        i - startIndex);
                }
            }

            startIndex += maxOccurs;

            // Appends the continue-on-back register when the window holds more items than the
            // duplex front page allows. A limit of 0 or less disables it.
            if (maxItemsInFirstPageDuplex > 0 && numItems > maxItemsInFirstPageDuplex)
            {
                GetRegisterValue(sb, "MSG_CONTINUA_IMPCOMP", "CONTINUA NO VERSO");
            }

            return allItems.Count > startIndex;
        }
    }
}

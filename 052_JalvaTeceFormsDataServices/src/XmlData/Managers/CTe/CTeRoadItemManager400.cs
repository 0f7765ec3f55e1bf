/*
 * Reads the "veicNovos" children of "infCTeNorm" into a list and writes them out a page at a time.
 * Execute resets startIndex and rebuilds allItems, so it must come first. Each GenerateXmlData
 * call writes up to maxOccurs items, moves startIndex on by maxOccurs and returns whether any
 * items remain.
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
    public class CTeRoadItemManager400 : AbstractXmlDataManager
    {
        private List<CTeFullRoadItem400VO> allItems;
        private int startIndex;
        private IDictionary<string, System.Collections.Hashtable> _codeFields = new Dictionary<string, System.Collections.Hashtable>();

        public CTeRoadItemManager400(AbstractConvertXmlToXmlDataEngine engine) : base(engine)
        {
        }

        /// <summary>
        /// This is a get-only auto-property that the empty constructor never sets, so it returns
        /// null.
        /// </summary>
        public override IDictionary<string, Type> ArrayListTypes { get; }

        public override IDictionary<string, string> Attributes
        {
            get { return CTe400Mapper.RoadAttributes; }
        }

        public override IDictionary<string, Hashtable> CodeFields
        {
            get { return _codeFields; }
        }

        public void Execute(XDocument xDoc)
        {
            startIndex = 0;

            var values = new List<CTeFullRoadItem400VO>();
            var itemType = typeof(CTeRoadItem400VO);

            // If infCTeNorm is missing, xItems is null and the list ends up empty.
            var infCte = xDoc.FindElement("infCTeNorm");
            var xItems = infCte?.FindChildren("veicNovos");
            if (xItems != null)
            {
                foreach (var xItem in xItems)
                {
                    var item = new CTeFullRoadItem400VO();
                    // ProcessType is given the inner RoadItem object, not the wrapper.
                    this.ProcessType(itemType, itemType.Name, item.RoadItem, xItem);

                    values.Add(item);
                }
            }

            if (allItems != null)
            {
                allItems.Clear();
            }
            else
            {
                allItems = new List<CTeFullRoadItem400VO>();
            }

            allItems.AddRange(values);
        }

        public bool GenerateXmlData(int maxOccurs, StringBuilder sb, int maxItemsInFirstPageDuplex)
        {
            // Example: with 4 items and maxOccurs 3, the first call writes 0 to 2 and returns
            // true; the second writes 3, sets startIndex to 6 and returns false.
            var maxCount = allItems.Count < maxOccurs ? allItems.Count : maxOccurs;

            var addedInFirstPage = 0;

            for (var i = startIndex; i < maxCount + startIndex; i++)
            {
                if (i < allItems.Count)
                {
                    addedInFirstPage++;

                    var item = allItems[i].RoadItem;
                    // The last argument is the position within this page, counting from 0.
                    ProcessGenerateType(item.GetType(), string.Empty, "veicNovos", item, sb, i - startIndex);
                }
            }

            startIndex += maxOccurs;

            // Example: with maxItemsInFirstPageDuplex 2 and 3 items written on this call,
            // MSG_CONTINUA_VEICNOVOS is added; with 0, it never is.
            if (maxItemsInFirstPageDuplex > 0 && addedInFirstPage > maxItemsInFirstPageDuplex)
            {
                GetRegisterValue(sb, "MSG_CONTINUA_VEICNOVOS", "CONTINUA NO VERSO");
            }

            return allItems.Count > startIndex;
        }
    }
}

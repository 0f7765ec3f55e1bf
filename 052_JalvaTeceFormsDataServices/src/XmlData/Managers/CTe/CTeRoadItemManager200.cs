/*
 * Reads the veicNovos entries under infCTeNorm from a CTe XML and writes them as paged print
 * registers under the veicNovos tag. Execute rebuilds allItems and resets startIndex. Each
 * GenerateXmlData call writes the next page of at most maxOccurs items and advances startIndex, so
 * Execute must come first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe200;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.CTe
{
    public class CTeRoadItemManager200 : AbstractXmlDataManager
    {
        public override IDictionary<string, Type> ArrayListTypes { get; }
        public override IDictionary<string, string> Attributes => CTe200Mapper.RoadAttributes;
        public override IDictionary<string, Hashtable> CodeFields => _codeFields;

        private IDictionary<string, Hashtable> _codeFields = new Dictionary<string, Hashtable>();

        private List<CTeFullRoadItem200VO> allItems;
        private int startIndex;

        public CTeRoadItemManager200(AbstractConvertXmlToXmlDataEngine engine) : base(engine)
        {
        }

        public void Execute(System.Xml.Linq.XDocument xDoc)
        {
            this.startIndex = 0;
            var items = new List<CTeFullRoadItem200VO>();
            var itemType = typeof(CTeRoadItem200VO);

            // A document without infCTeNorm or veicNovos leaves allItems empty, so GenerateXmlData
            // writes nothing and returns false.
            var xChildren = xDoc.FindElement("infCTeNorm")?.FindChildren("veicNovos");
            if (xChildren != null)
            {
                foreach (var xChild in xChildren)
                {
                    var itemVo = new CTeFullRoadItem200VO();
                    this.ProcessType(itemType, itemType.Name, itemVo.RoadItem, xChild);
                    items.Add(itemVo);
                }
            }

            // The list object is reused across documents, and Clear drops the previous document's
            // vehicles.
            if (allItems != null)
                allItems.Clear();
            else
                allItems = new List<CTeFullRoadItem200VO>();

            allItems.AddRange(items);

        }

        public bool GenerateXmlData(int maxOccurs, System.Text.StringBuilder sb, int maxItemsInFirstPageDuplex)
        {
            var maxCount = allItems.Count < maxOccurs ? allItems.Count : maxOccurs;
            var count = 0;

            for (int i = startIndex; i < maxCount + startIndex; ++i)
            {
                if (i < allItems.Count)
                {
                    count++;
                    var item = allItems[i].RoadItem;
                    // The last argument is the position within the current page, so each page
                    // numbers its vehicles from 0.
                    this.ProcessGenerateType(item.GetType(), string.Empty, "veicNovos", item, sb, i - this.startIndex);
                }
            }

            // The cursor moves by maxOccurs even on a short last page, which makes the final
            // return false once every vehicle has been written.
            this.startIndex += maxOccurs;

            // The continuation notice is registered once, at position -1, when this page holds
            // more vehicles than fit on a duplex first page. A value of 0 disables it.
            if (maxItemsInFirstPageDuplex > 0 && count > maxItemsInFirstPageDuplex)
            {
                this.GetRegisterValue(sb, "MSG_CONTINUA_VEICNOVOS", "CONTINUA NO VERSO", -1);
            }

            return allItems.Count > startIndex;
        }
    }
}

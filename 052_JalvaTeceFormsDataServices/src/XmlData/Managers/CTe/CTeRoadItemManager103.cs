/*
 * Reads each veicNovos child of the infCTeNorm element into a CTeFullRoadItem103VO row and writes
 * the rows out in pages. Execute must run first: it parses through the base class's ProcessType,
 * replaces the stored rows and resets startIndex. Each GenerateXmlData call then writes up to
 * maxOccurs rows under veicNovos and advances startIndex, returning true while rows remain.
 */
using JalvaTec.eForms.DataServices.Base.Enumerators;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe103;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using JalvaTec.eForms.DataServices.XmlData.Managers;
using JalvaTec.eForms.DataServices.XmlData.Managers.CTe;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.CTe
{
    public class CTeRoadItemManager103 : AbstractXmlDataManager
    {
        public override IDictionary<string, Type> ArrayListTypes { get; }

        public override IDictionary<string, string> Attributes => CTe103Mapper.RoadAttributes;

        public override IDictionary<string, Hashtable> CodeFields => _codeFields;

        IDictionary<string, Hashtable> _codeFields = new Dictionary<string, Hashtable>();

        public CTeRoadItemManager103(AbstractConvertXmlToXmlDataEngine engine) : base(engine)
        {

        }

        List<CTeFullRoadItem103VO> allItems;

        /// <summary>
        /// A missing infCTeNorm or no veicNovos children leave allItems empty; rows are neither
        /// replicated nor blanked here.
        /// </summary>
        public void Execute(XDocument xDoc)
        {
            startIndex = 0;

            List<CTeFullRoadItem103VO> Items = new List<CTeFullRoadItem103VO>();

            Type type = typeof(CTeRoadItem103VO);

            var infCTeNormElement = xDoc.FindElement("infCTeNorm");

            var roadElements = infCTeNormElement?.FindChildren("veicNovos");

            if (roadElements != null)
            {
                foreach (var roadElement in roadElements)
                {
                    CTeFullRoadItem103VO fullItem = new CTeFullRoadItem103VO();

                    ProcessType(type, type.Name, fullItem.RoadItem, roadElement);

                    Items.Add(fullItem);
                }
            }

            if (allItems != null)
            {
                allItems.Clear();
            }
            else
            {
                allItems = new List<CTeFullRoadItem103VO>();
            }

            // Reuses the existing list, so earlier results are dropped; allItems is null until
            // this first runs.
            allItems.AddRange(Items);
        }

        int startIndex;

        /// <summary>
        /// Example: 3 rows with maxOccurs 2 write rows 0-1 and return true, then write row 2 and
        /// return false, since startIndex becomes 4.
        /// </summary>
        public bool GenerateXmlData(int maxOccurs, StringBuilder sb)
        {
            int endLoopIndex = allItems.Count < maxOccurs ? allItems.Count : maxOccurs;
            for (int i = startIndex; i < endLoopIndex + startIndex; i++)
            {
                if (i < allItems.Count)
                {
                     var item = allItems[i].RoadItem;

                    // The index is relative to the current page and restarts at 0 each call.
                    ProcessGenerateType(item.GetType(), string.Empty, "veicNovos", item, sb, (i - startIndex), -1);

                }
            }

            startIndex = startIndex + maxOccurs;

            return allItems.Count > startIndex;
        }
    }
}

/*
 * Reads the "infCTeMultimodal" children of "infServVinc" into a list and writes them out as XML
 * data, either a page at a time or all at once. Execute resets startIndex and rebuilds allItems,
 * and GenerateXmlData must follow it. With a positive maxOccurs, each call writes the next slice
 * and returns whether items remain; with zero or less, one call writes every item.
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
    public class CTeMultimodalItemManager400 : AbstractXmlDataManager
    {
        private List<CTeInfCTeMultimodal400VO> allItems;
        private int startIndex;
        private IDictionary<string, System.Collections.Hashtable> _codeFields = new Dictionary<string, System.Collections.Hashtable>();

        public CTeMultimodalItemManager400(AbstractConvertXmlToXmlDataEngine engine) : base(engine)
        {
        }

        public override IDictionary<string, Type> ArrayListTypes { get { return CTe400Mapper.MultiArrayListTypes; } }

        public override IDictionary<string, string> Attributes
        {
            get { return CTe400Mapper.MultiAttributes; }
        }

        public override IDictionary<string, Hashtable> CodeFields
        {
            get { return _codeFields; }
        }

        public void Execute(XDocument xDoc)
        {
            startIndex = 0;

            var values = new List<CTeInfCTeMultimodal400VO>();
            var itemType = typeof(CTeInfCTeMultimodal400VO);

            var infCte = xDoc.FindElement("infServVinc");
            var xItems = infCte?.FindChildren("infCTeMultimodal");
            if (xItems != null)
            {
                foreach (var xItem in xItems)
                {
                    var item = new CTeInfCTeMultimodal400VO();
                    // ProcessType fills the whole CTeInfCTeMultimodal400VO directly, with no
                    // wrapper object around it.
                    this.ProcessType(itemType, itemType.Name, item, xItem);

                    values.Add(item);
                }
            }

            if (allItems != null)
            {
                allItems.Clear();
            }
            else
            {
                allItems = new List<CTeInfCTeMultimodal400VO>();
            }

            allItems.AddRange(values);
        }

        public bool GenerateXmlData(int maxOccurs, StringBuilder sb, int maxItemsInFirstPageDuplex, CTeInfCTe400VO infCTe)
        {
            if (maxOccurs > 0)
            {
                // Example: with 3 items and maxOccurs 2, the first call writes 0 and 1, sets
                // startIndex to 2 and returns true; the second call writes 2, sets startIndex to 4
                // and returns false.
                var maxCount = allItems.Count < maxOccurs ? allItems.Count : maxOccurs;

                var addedInFirstPage = 0;

                for (var i = startIndex; i < maxCount + startIndex; i++)
                {
                    if (i < allItems.Count)
                    {
                        addedInFirstPage++;

                        var item = allItems[i];
                        ProcessGenerateType(item.GetType(), string.Empty, "infCTeMultimodal", item, sb, i - startIndex);
                    }
                }

                // startIndex advances by maxOccurs rather than by the number written, so after the
                // last page it can pass the item count, which still makes the return value false.
                startIndex += maxOccurs;

                if (maxItemsInFirstPageDuplex > 0 && addedInFirstPage > maxItemsInFirstPageDuplex)
                {
                    GetRegisterValue(sb, "MSG_CONTINUA_DETCONT", "CONTINUA NO VERSO");
                }

                return allItems.Count > startIndex;
            }
            // This is reached only when maxOccurs is 0 or less. Every item is written with indexes
            // 0 to count-1, startIndex is left unchanged, no continuation message is added, and
            // false is returned so the caller stops.
            var cont = 0;
            foreach (var item in allItems)
            {
                ProcessGenerateType(item.GetType(), string.Empty, "infCTeMultimodal", item, sb, cont);
                cont++;
            }
            return false;
        }
    }
}

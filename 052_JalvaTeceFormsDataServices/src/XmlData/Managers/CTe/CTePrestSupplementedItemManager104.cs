/*
 * Reads each compComp element under infCteComp into a value object and writes them out in pages.
 * Execute must run first to fill allItems and reset startIndex. GenerateXmlData then writes the
 * next block of at most maxOccurs entries per call under the compComp tag, advancing startIndex
 * and returning true while entries remain.
 */
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe104;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.CTe
{
    public class CTePrestSupplementedItemManager104 : AbstractXmlDataManager
    {
        private List<CTeFullPrestSupplementedItem104VO> allItems;
        private int startIndex;

        public override IDictionary<string, string> Attributes => CTe104Mapper.PrestSupplementedAttributes;

        public override IDictionary<string, Type> ArrayListTypes { get; } = null;

        /// <summary>
        /// No code fields are ever added to this dictionary.
        /// </summary>
        private IDictionary<string, Hashtable> _codeFields = new Dictionary<string, Hashtable>();

        public override IDictionary<string, Hashtable> CodeFields => _codeFields;

        public CTePrestSupplementedItemManager104(AbstractConvertXmlToXmlDataEngine engine)
            : base(engine)
        { }

        public void Execute(XDocument xDoc)
        {
            startIndex = 0;

            var itensList = new List<CTeFullPrestSupplementedItem104VO>();
            var itensListType = typeof(CTePrestSupplementedItem104VO);
            // A missing infCteComp leaves items null, so allItems ends up empty and
            // GenerateXmlData writes nothing and returns false.
            var items = xDoc.FindElement("infCteComp")?.FindChildren("compComp");

            if (items != null)
            {
                foreach (var item in items)
                {
                    var element = new CTeFullPrestSupplementedItem104VO();

                    ProcessType(itensListType, itensListType.Name, element.PrestSupplementedItem, item);

                    itensList.Add(element);
                }
            }

            if (allItems != null)
                allItems.Clear();
            else
                allItems = new List<CTeFullPrestSupplementedItem104VO>();

            allItems.AddRange(itensList);
        }

        public bool GenerateXmlData(int maxOccurs, StringBuilder sb, int maxItemsInFirstPageDuplex)
        {
            var maxElements = allItems.Count < maxOccurs ? allItems.Count : maxOccurs;

            var itemsInFirstPage = 0;

            // Example: 7 entries and maxOccurs 3 give pages 0-2, 3-5 and 6, each entry written
            // with its index within the page.
            for (var index = startIndex; index < maxElements + startIndex; index++)
            {
                if (index < allItems.Count)
                {
                    itemsInFirstPage++;

                    var item = allItems[index].PrestSupplementedItem;

                    ProcessGenerateType(item.GetType(), string.Empty, "compComp", item, sb, index - startIndex);
                }
            }

            startIndex += maxOccurs;

            //Caso tenha verso e mais itens
            if (maxItemsInFirstPageDuplex > 0 && itemsInFirstPage > maxItemsInFirstPageDuplex)
            {
                // Added with index -1 when more entries were written than the front of a duplex
                // sheet holds; a limit of 0 disables it.
                GetRegisterValue(sb, "MSG_CONTINUA_VPRESCOMP", "CONTINUA NO VERSO", -1);
            }

            return allItems.Count > startIndex;
        }
    }
}

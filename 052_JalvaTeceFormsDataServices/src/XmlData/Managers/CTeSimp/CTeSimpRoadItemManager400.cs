/*
 * Pages road-modal items into register data with the same cursor scheme as the other item
 * managers. Execute only resets the cursor and empties the item list. GenerateXmlData counts the
 * items in the current window without writing them, so only the continuation message can reach the
 * builder.
 */
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeSimp400;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using System;
using System.Xml.Linq;
using System.Text;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.CTeSimp
{
    public class CTeSimpRoadItemManager400 : AbstractXmlDataManager
    {
        public override IDictionary<string, Type> ArrayListTypes { get; }

        public override IDictionary<string, string> Attributes => CTeSimp400Mapper.RoadAttributes;

        public override IDictionary<string, System.Collections.Hashtable> CodeFields { get { return _codeFields; } }
        private IDictionary<string, System.Collections.Hashtable> _codeFields = new Dictionary<string, System.Collections.Hashtable>();

        /// <summary>
        /// List and cursor shared by Execute and GenerateXmlData; GenerateXmlData reads
        /// allItems.Count, so Execute must run first.
        /// </summary>
        private List<CTeFullRoadItem400VO> allItems;
        private int startIndex;

        public CTeSimpRoadItemManager400(AbstractConvertXmlToXmlDataEngine engine) : base(engine) { }

        public void Execute(XDocument xDoc)
        {
            startIndex = 0;
            var _items = new List<CTeFullRoadItem400VO>();

            if (allItems != null)
            {
                allItems.Clear();
            }
            else
            {
                allItems = new List<CTeFullRoadItem400VO>();
            }

            allItems.AddRange(_items);
        }

        public bool GenerateXmlData(int maxOccurs, StringBuilder sb, int maxItemsInFirstPageDuplex)
        {
            // Pega a quantidade minha de itens
            var takeTotal = (allItems.Count < maxOccurs ? allItems.Count : maxOccurs);

            var totalOccurences = 0;
            // Counts the positions in the window from startIndex to startIndex + min(Count,
            // maxOccurs) that fall inside the list.
            for (int i = startIndex; i < (takeTotal + startIndex); i++)
            {
                if (i < allItems.Count)
                {
                    totalOccurences++;
                }
            }

            // Indexador do primeiro item
            startIndex += maxOccurs;

            if (maxItemsInFirstPageDuplex > 0)
            {
                // A continuation message with index -1 is written only when a positive first-page
                // limit is exceeded.
                if (totalOccurences > maxItemsInFirstPageDuplex)
                {
                    GetRegisterValue(sb, "MSG_CONTINUA_VEICNOVOS", "CONTINUA NO VERSO", -1);
                }
            }

            // Returns whether items remain past the advanced cursor; with an empty list this is
            // false.
            return allItems.Count > startIndex;
        }
    }
}

/*
 * Collects the container entries found under aquav/detCont, splits each entry that lists several
 * notes into one item per note, and writes the items out page by page as register data. Execute
 * maps each detCont element, adds it to the shared list, then lets ReplicateDetContData append
 * clones for its extra infNF and infNFe entries. GenerateXmlData walks a window of that list from
 * the page cursor, writing each item with a derived document type and a joined seal list, then
 * advances the cursor. Execute must run before GenerateXmlData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeSimp400;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Mappers;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.CTeSimp
{
    public class CTeSimpWayWaterItemManager400 : AbstractXmlDataManager
    {
        public override IDictionary<string, Type> ArrayListTypes => CTeSimp400Mapper.WayWaterlArrayListTypes;

        public override IDictionary<string, string> Attributes => CTeSimp400Mapper.WayWaterAttributes;

        public override IDictionary<string, System.Collections.Hashtable> CodeFields { get { return _codeFields; } }
        private IDictionary<string, System.Collections.Hashtable> _codeFields = new Dictionary<string, System.Collections.Hashtable>();

        /// <summary>
        /// Mapped items, each followed by its clones; rebuilt by Execute, then read page by page.
        /// </summary>
        private List<CTeFullWayWaterItem400VO> allItems;
        private int startIndex;

        public CTeSimpWayWaterItemManager400(AbstractConvertXmlToXmlDataEngine engine) : base(engine) { }

        public void Execute(XDocument xDoc)
        {
            startIndex = 0;
            var _items = new List<CTeFullWayWaterItem400VO>();
            var _itemType = typeof(CTeWayWaterItem400VO);
            if (xDoc.FindElement("aquav")?.FindChildren("detCont") is { } nodes)
            {
                foreach (var xPerigoso in nodes)
                {
                    var item = new CTeFullWayWaterItem400VO();
                    ProcessType(_itemType, _itemType.Name, item.WayWaterItem, xPerigoso);
                    _items.Add(item);
                }
            }


            // Processar os novos
            if (allItems != null)
            {
                allItems.Clear();
            }
            else
            {
                allItems = new List<CTeFullWayWaterItem400VO>();
            }

            // Iterating the local list lets ReplicateDetContData append to allItems inside the
            // loop, so each item is directly followed by its own clones.
            foreach (var item in _items)
            {
                allItems.Add(item);

                var wayWaterItem = item.WayWaterItem;
                ReplicateDetContData(item, wayWaterItem);
            }
        }

        public bool GenerateXmlData(int maxOccurs, StringBuilder sb, int maxItemsInFirstPageDuplex, CTeSimpInfCTe400VO infCTe)
        {
            // Pega a quantidade minha de itens
            var takeTotal = (allItems.Count < maxOccurs ? allItems.Count : maxOccurs);

            var totalOccurences = 0;
            for (int i = startIndex; i < (takeTotal + startIndex); i++)
            {
                if (i < allItems.Count)
                {
                    totalOccurences++;
                    var item = allItems.ElementAt(i).WayWaterItem;

                    ProcessGenerateType(item.GetType(), string.Empty, "aquav", item, sb, (i - startIndex));

                    if (item.detCont.infDoc != null)
                    {
                        // The document type is "NF" when any infNF entry is present, otherwise
                        // "NFe".
                        var tpDoc = item.detCont.infDoc.infNF.Count > 0 ? "NF" : "NFe";
                        GetRegisterValue(sb, "INFCTENORM_INFMODAL_AQUAV_DETCONT_INFDOC_TPDOC", tpDoc, (i - startIndex));
                    }

                    if (item.detCont.lacre != null)
                    {
                        var lac = "";
                        // Seal numbers are joined with "/" and the trailing slash removed: seals
                        // 10 and 20 give "10/20". An empty seal list writes nothing.
                        foreach (var y in item.detCont.lacre)
                        {
                            lac += (((CTeLacre400VO)y).nLacre + "/");
                        }

                        if (lac.Length > 0)
                        {
                            lac = lac.Remove(lac.Length - 1);
                            // The value is escaped with SecurityElement.Escape because it is
                            // written into the XML text directly instead of through
                            // GetRegisterValue.
                            sb.AppendFormat("<register><attribute>INFCTENORM_INFMODAL_AQUAV_DETCONT_LACRE_NLACRE.{0}</attribute><value>{1}</value></register>", i - startIndex, System.Security.SecurityElement.Escape(lac));
                        }
                    }
                }
            }

            // Indexador do primeiro item
            startIndex += maxOccurs;

            if (maxItemsInFirstPageDuplex > 0)
            {
                if (totalOccurences > maxItemsInFirstPageDuplex)
                {
                    GetRegisterValue(sb, "MSG_CONTINUA_DETCONT", "CONTINUA NO VERSO", -1);
                }
            }

            return allItems.Count > startIndex;
        }

        private void ReplicateDetContData(CTeFullWayWaterItem400VO fullItem, CTeWayWaterItem400VO actualItem)
        {
            // Nothing is split when detCont or infDoc is missing.
            if (actualItem.detCont != null && actualItem.detCont.infDoc != null)
            {
                // CTeInfDocInfNF400VO
                if (actualItem.detCont.infDoc.infNF.Count > 1)
                {
                    var list = new ArrayList(actualItem.detCont.infDoc.infNF);
                    // The list is emptied before the clones are made, and the first entry is added
                    // back only after the loop; each clone drops its infNFe entries and receives
                    // one infNF entry.
                    actualItem.detCont.infDoc.infNF.Clear();
                    for (int i = 1; i < list.Count; i++)
                    {
                        var inf = (CTeInfDocInfNF400VO)list[i];
                        var clone = (CTeFullWayWaterItem400VO)fullItem.Clone();
                        allItems.Add(clone);

                        clone.WayWaterItem.detCont.infDoc.infNFe.Clear();
                        clone.WayWaterItem.detCont.infDoc.infNF.Add(inf);
                    }

                    actualItem.detCont.infDoc.infNF.Add(list[0]);
                }

                // CTeInfDocInfNFe400VO
                if (actualItem.detCont.infDoc.infNFe.Count > 1)
                {
                    var list = new ArrayList(actualItem.detCont.infDoc.infNFe);
                    // Same split for infNFe; clones made here drop their infNF entries and receive
                    // one infNFe entry each.
                    actualItem.detCont.infDoc.infNFe.Clear();
                    for (int i = 1; i < list.Count; i++)
                    {
                        var inf = (CTeInfDocInfNFe400VO)list[i];
                        var clone = (CTeFullWayWaterItem400VO)fullItem.Clone();
                        allItems.Add(clone);

                        clone.WayWaterItem.detCont.infDoc.infNF.Clear();
                        clone.WayWaterItem.detCont.infDoc.infNFe.Add(inf);
                    }

                    actualItem.detCont.infDoc.infNFe.Add(list[0]);
                }
            }
        }
    }
}

/*
 * Reads every detCont element under the aquav element of a CTe XML document and turns it into an
 * item of water-transport container data, then spreads its output over pages. Execute fills the
 * shared allItems list and resets the paging cursor. It must run before GenerateXmlData, which
 * reads allItems. Each GenerateXmlData call writes the next page of items as register entries and
 * moves startIndex forward. It reports whether items remain for another page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe300;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Mappers;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.CTe
{
    public class CTeWayWaterItemManager300 : AbstractXmlDataManager
    {
        /// <summary>
        /// Stays empty; no code here adds to it.
        /// </summary>
        private IDictionary<string, Hashtable> _codeFields = new Dictionary<string, Hashtable>();
        /// <summary>
        /// Parsed items, plus one extra copy for each additional note document, in page order. The
        /// list is reused across Execute calls.
        /// </summary>
        private List<CTeFullWayWaterItem300VO> allItems;
        /// <summary>
        /// Paging cursor: index in allItems of the first item of the next page.
        /// </summary>
        private int startIndex;

        public override IDictionary<string, Type> ArrayListTypes => CTe300Mapper.WayWaterlArrayListTypes;
        public override IDictionary<string, string> Attributes => CTe300Mapper.WayWaterAttributes;
        public override IDictionary<string, Hashtable> CodeFields => _codeFields;

        public CTeWayWaterItemManager300(AbstractConvertXmlToXmlDataEngine engine) : base(engine)
        {
        }

        public void Execute(XDocument xDoc)
        {
            startIndex = 0;
            var itens = new List<CTeFullWayWaterItem300VO>();
            var itemType = typeof(CTeWayWaterItem300VO);
            // When there is no aquav element, or it has no detCont children, no items are created
            // and allItems ends up empty.
            var contElement = xDoc.FindElement("aquav")?.FindChildren("detCont");
            if (contElement != null)
            {
                foreach (var element in contElement)
                {
                    var fullItem = new CTeFullWayWaterItem300VO();
                    ProcessType(itemType, itemType.Name, fullItem.WayWaterItem, element);
                    itens.Add(fullItem);
                }
            }

            if (allItems != null)
                allItems.Clear();
            else
                allItems = new List<CTeFullWayWaterItem300VO>();

            // Each original item is added before its replicas. Its replicas follow it directly, so
            // they stay grouped in page order.
            foreach (var item in itens)
            {
                allItems.Add(item);
                var fullItem = item.WayWaterItem;
                ReplicateDetContData(item, fullItem);
            }
        }

        public bool GenerateXmlData(int maxOccurs, StringBuilder sb, int maxItemsInFirstPageDuplex, CTeInfCTe300VO infCTe)
        {
            // Example: 5 items and maxOccurs 3. The first call visits indexes 0 to 2 and returns
            // true (5 > 3). The second visits 3 to 5, skips 5, writes 2 items and returns false.
            var countItems = allItems.Count < maxOccurs ? allItems.Count : maxOccurs;
            var numItems = 0;
            for (var i = startIndex; i < countItems + startIndex; i++)
                if (i < allItems.Count)
                {
                    numItems++;
                    var item = allItems[i].WayWaterItem;

                    // i - startIndex restarts the register index at 0 on each page.
                    ProcessGenerateType(item.GetType(), string.Empty, "aquav", item, sb, i - startIndex, -1);
                    if (item.detCont.infDoc != null)
                    {
                        // The document type is NF when any plain note is present, and NFe
                        // otherwise.
                        var infDoc = item.detCont.infDoc.infNF.Count > 0 ? "NF" : "NFe";
                        GetRegisterValue(sb, "INFCTENORM_INFMODAL_AQUAV_DETCONT_INFDOC_TPDOC", infDoc, i - startIndex);
                        if (infCTe.rem != null)
                        {
                            // Uses the sender's CPF when set, and falls back to the CNPJ.
                            string cpfCnpjRem = !string.IsNullOrEmpty(infCTe.rem.CPF) ? infCTe.rem.CPF : infCTe.rem.CNPJ;
                            GetRegisterValue(sb, "INFCTENORM_INFMODAL_AQUAV_DETCONT_INFDOC_CPFCNPJ", cpfCnpjRem, i - startIndex);
                        }
                    }
                    if (item.detCont.lacre != null)
                    {
                        var lacreStr = "";
                        foreach (var lacre in item.detCont.lacre)
                            lacreStr += ((CTeLacre300VO)lacre).nLacre + "/";

                        if (lacreStr.Length > 0)
                        {
                            lacreStr = lacreStr.Remove(lacreStr.Length - 1);
                            // Written by hand, not through GetRegisterValue, so the value is
                            // escaped here for XML.
                            sb.AppendFormat("<register><attribute>INFCTENORM_INFMODAL_AQUAV_DETCONT_LACRE_NLACRE.{0}</attribute><value>{1}</value></register>", i - startIndex, System.Security.SecurityElement.Escape(lacreStr));
                        }
                    }
                }

            // Advances by the full page size even when fewer items were left, so the return value
            // below is false after the last page.
            startIndex += maxOccurs;

            // A page with more items than fit on the first side of a duplex print gets a
            // continuation message.
            if (maxItemsInFirstPageDuplex > 0 && numItems > maxItemsInFirstPageDuplex)
                GetRegisterValue(sb, "MSG_CONTINUA_DETCONT", "CONTINUA NO VERSO", -1);

            return allItems.Count > startIndex;
        }

        /// <summary>
        /// Splits a container that lists several notes into one item per note. The original keeps
        /// only the first note of each list, and each extra note goes into a clone appended to
        /// allItems.
        /// </summary>
        private void ReplicateDetContData(CTeFullWayWaterItem300VO fullItem, CTeWayWaterItem300VO actualItem)
        {
            if (actualItem.detCont != null && actualItem.detCont.infDoc != null)
            {
                if (actualItem.detCont.infDoc.infNF.Count > 1)
                {
                    var itens = new ArrayList((ICollection)actualItem.detCont.infDoc.infNF);
                    actualItem.detCont.infDoc.infNF.Clear();

                    for (var i = 1; i < itens.Count; i++)
                    {
                        var infNF = (CTeInfDocInfNF300VO)itens[i];
                        // Cloned while the original's infNF list is empty. Each clone then has its
                        // infNFe cleared and receives exactly one infNF.
                        var newItem = (CTeFullWayWaterItem300VO)fullItem.Clone();

                        allItems.Add(newItem);
                        newItem.WayWaterItem.detCont.infDoc.infNFe.Clear();
                        newItem.WayWaterItem.detCont.infDoc.infNF.Add(infNF);
                    }

                    // The first note goes back into the original only after all clones are taken.
                    actualItem.detCont.infDoc.infNF.Add(itens[0]);
                }

                if (actualItem.detCont.infDoc.infNFe.Count > 1)
                {
                    var itens = new ArrayList((ICollection)actualItem.detCont.infDoc.infNFe);
                    actualItem.detCont.infDoc.infNFe.Clear();

                    for (var i = 1; i < itens.Count; i++)
                    {
                        var infNFe = (CTeInfDocInfNFe300VO)itens[i];
                        // Taken when the original holds at most its first infNF. The clone's infNF
                        // is cleared, so it carries only this one infNFe.
                        var newItem = (CTeFullWayWaterItem300VO)fullItem.Clone();

                        allItems.Add(newItem);
                        newItem.WayWaterItem.detCont.infDoc.infNF.Clear();
                        newItem.WayWaterItem.detCont.infDoc.infNFe.Add(infNFe);
                    }

                    actualItem.detCont.infDoc.infNFe.Add(itens[0]);
                }
            }
        }
    }
}

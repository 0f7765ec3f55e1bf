/*
 * Turns each container ("detCont") under the water-transport ("aquav") node of a CTe 4.00 document
 * into an item, then writes those items out page by page as register/attribute/value XML
 * fragments. Execute parses the document and fills allItems, splitting a container that cites
 * several invoices into one item per invoice. GenerateXmlData must run only after Execute, because
 * allItems is created there. Each call to GenerateXmlData emits the next page of items and moves
 * the shared startIndex forward, so repeated calls walk through the list in order.
 */
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe400;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.CTe
{
    public class CTeWayWaterItemManager400 : AbstractXmlDataManager
    {
        #region Variables

        /// <summary>
        /// Flattened list that GenerateXmlData pages through. Each original item is followed
        /// directly by its invoice clones, so the order is item1, its clones, item2, and so on.
        /// </summary>
        private List<CTeFullWayWaterItem400VO> allItems;

        /// <summary>
        /// Starts empty and nothing in this class adds to it. It is exposed unchanged through
        /// CodeFields.
        /// </summary>
        private IDictionary<string, Hashtable> _codeFields = new Dictionary<string, Hashtable>();

        /// <summary>
        /// Index of the first item of the next page. Execute resets it to zero and each
        /// GenerateXmlData call advances it.
        /// </summary>
        private int startIndex;

        #endregion Variables

        public CTeWayWaterItemManager400(AbstractConvertXmlToXmlDataEngine engine) : base(engine)
        {
        }

        #region Properties

        public override IDictionary<string, Type> ArrayListTypes
        {
            get
            {
                return CTe400Mapper.WayWaterlArrayListTypes;
            }
        }

        public override IDictionary<string, string> Attributes => CTe400Mapper.WayWaterAttributes;

        public override IDictionary<string, Hashtable> CodeFields
        {
            get
            {
                return _codeFields;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Resetting startIndex here means a second Execute restarts paging from the first item.
        /// </summary>
        public void Execute(XDocument xDoc)
        {
            startIndex = 0;

            var waterItensList = new List<CTeFullWayWaterItem400VO>();

            var waterItemType = typeof(CTeWayWaterItem400VO);

            // When the document has no "aquav" element, the null-conditional yields null, nothing
            // is parsed, and allItems ends up empty.
            var detContWaterChildren = xDoc.FindElement("aquav")?.FindChildren("detCont");

            if (detContWaterChildren != null)
            {
                foreach (var item in detContWaterChildren)
                {
                    var fullItem = new CTeFullWayWaterItem400VO();

                    ProcessType(waterItemType, waterItemType.Name, fullItem.WayWaterItem, item);

                    waterItensList.Add(fullItem);
                }
            }

            if (allItems != null)
            {
                allItems.Clear();
            }
            else
            {
                allItems = new List<CTeFullWayWaterItem400VO>();
            }

            // Clones are appended to allItems, not to waterItensList, so iterating this list while
            // splitting does not modify the collection being enumerated.
            foreach (var fullItem in waterItensList)
            {
                allItems.Add(fullItem);

                var actualItem = fullItem.WayWaterItem;

                ReplicateDetContData(fullItem, actualItem);
            }
        }

        public bool GenerateXmlData(int maxOccurs, StringBuilder sb, int maxItemsInFirstPageDuplex, CTeInfCTe400VO infCTe)
        {
            // Takes the smaller of the item count and the page size. The bound check below still
            // skips indexes past the end. Example: 5 items with maxOccurs 3 gives i=0..2 on the
            // first call, and i=3..5 on the second, where 5 is skipped.
            int maxVal = allItems.Count < maxOccurs ? allItems.Count : maxOccurs;
            int itemInOnPage = 0;
            for (int i = startIndex; i < maxVal + startIndex; i++)
            {
                if (i < allItems.Count)
                {
                    itemInOnPage++;
                    var item = allItems[i].WayWaterItem;

                    // Register suffixes use the position on the page (i - startIndex), so every
                    // page numbers its entries from 0.
                    ProcessGenerateType(item.GetType(), string.Empty, "aquav", item, sb, i - startIndex);
                    //Popular campo que diz se o documento que está sendo referenciado é nfe ou nf
                    if (item.detCont.infDoc != null)
                    {
                        // Any NF entry marks the document type as "NF". Otherwise it is "NFe".
                        string tpDoc = item.detCont.infDoc.infNF.Count > 0 ? "NF" : "NFe";
                        GetRegisterValue(sb, "INFCTENORM_INFMODAL_AQUAV_DETCONT_INFDOC_TPDOC", tpDoc, (i - startIndex));
                        if (infCTe.rem != null)
                        {
                            //Popula CNPJ/CPF do dtCont de acordo com o remente do CTe
                            string cpfCnpj = !String.IsNullOrEmpty(infCTe.rem.CPF) ? infCTe.rem.CPF : infCTe.rem.CNPJ;
                            GetRegisterValue(sb, "INFCTENORM_INFMODAL_AQUAV_DETCONT_INFDOC_CPFCNPJ", cpfCnpj, (i - startIndex));
                        }
                    }
                    if (item.detCont.lacre != null)
                    {
                        string lacres = "";
                        foreach (object lacreItem in item.detCont.lacre)
                        {
                            // Joins the seal numbers with "/". Seals "A" and "B" become "A/B/",
                            // and the trailing slash is then removed below.
                            lacres += ((CTeLacre400VO)lacreItem).nLacre + "/";
                        }

                        if (lacres.Length > 0)
                        {
                            lacres = lacres.Remove(lacres.Length - 1);
                            sb.AppendFormat("<register><attribute>INFCTENORM_INFMODAL_AQUAV_DETCONT_LACRE_NLACRE.{0}</attribute><value>{1}</value></register>", (i - startIndex), System.Security.SecurityElement.Escape(lacres));
                        }
                    }
                }
            }
            // Advances by the full page size even when fewer items remained. This is why the
            // return below becomes false once the list is exhausted.
            startIndex += maxOccurs;

            if (maxItemsInFirstPageDuplex > 0 && itemInOnPage > maxItemsInFirstPageDuplex)
            {
                // Index -1 is passed for this single page-level register, which is not tied to an
                // item.
                GetRegisterValue(sb, "MSG_CONTINUA_DETCONT", "CONTINUA NO VERSO", -1);
            }

            // True while items remain beyond this page. Continuing the earlier example, after the
            // first call startIndex is 3 and 5 > 3 returns true; after the second it is 6, so the
            // call returns false.
            return allItems.Count > startIndex;
        }

        /// <summary>
        /// Leaves actualItem holding only its first NF and first NFe, and appends one cloned item
        /// per further NF or NFe. Each clone has the other invoice kind cleared, so it carries
        /// exactly one invoice.
        /// </summary>
        private void ReplicateDetContData(CTeFullWayWaterItem400VO fullItem, CTeWayWaterItem400VO actualItem)
        {
            if (actualItem.detCont != null && actualItem.detCont.infDoc != null)
            {
                if (actualItem.detCont.infDoc.infNF.Count > 1)
                {
                    // Copies the list before clearing it, so the extra NF entries can be handed
                    // out to clones and the first one re-added afterwards.
                    var infNfList = new ArrayList(actualItem.detCont.infDoc.infNF);
                    actualItem.detCont.infDoc.infNF.Clear();

                    for (int i = 1; i < infNfList.Count; i++)
                    {
                        var infNf = (CTeInfDocInfNF400VO)infNfList[i];

                        var cloneFullItem = (CTeFullWayWaterItem400VO)fullItem.Clone();

                        allItems.Add(cloneFullItem);

                        cloneFullItem.WayWaterItem.detCont.infDoc.infNFe.Clear();
                        cloneFullItem.WayWaterItem.detCont.infDoc.infNF.Add(infNf);
                    }

                    actualItem.detCont.infDoc.infNF.Add(infNfList[0]);
                }

                // This runs after the NF split. If a container lists both several NF and several
                // NFe invoices, the NFe clones drop the first NF the item kept.
                if (actualItem.detCont.infDoc.infNFe.Count > 1)
                {
                    var infNFeList = new ArrayList(actualItem.detCont.infDoc.infNFe);
                    actualItem.detCont.infDoc.infNFe.Clear();

                    for (int i = 1; i < infNFeList.Count; i++)
                    {
                        var infNFe = (CTeInfDocInfNFe400VO)infNFeList[i];

                        var cloneFullItem = (CTeFullWayWaterItem400VO)fullItem.Clone();

                        allItems.Add(cloneFullItem);

                        cloneFullItem.WayWaterItem.detCont.infDoc.infNF.Clear();
                        cloneFullItem.WayWaterItem.detCont.infDoc.infNFe.Add(infNFe);
                    }

                    actualItem.detCont.infDoc.infNFe.Add(infNFeList[0]);
                }
            }
        }

        #endregion Methods
    }
}

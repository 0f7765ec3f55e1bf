/*
 * Builds a list of waterway container entries from the "aquav" element's "detCont" children and
 * writes them page by page as register XML into a StringBuilder. Execute fills allItems and resets
 * the page offset, so it must run before GenerateXmlData, which reads allItems without a null
 * check. While filling, ReplicateDetContData splits an entry with several NF or NFe documents into
 * one entry per document. Each GenerateXmlData call writes the next page and advances startIndex,
 * so repeated calls walk through the whole list until it returns false.
 */
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe200;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.CTe
{
    public class CTeWayWaterItemManager200 : AbstractXmlDataManager
    {
        /// <summary>
        /// Each parsed entry followed by its clones from ReplicateDetContData; reused across
        /// Execute calls.
        /// </summary>
        private List<CTeFullWayWaterItem200VO> allItems;
        /// <summary>
        /// Index in allItems of the first entry on the next page.
        /// </summary>
        private Int32 startIndex;
        /// <summary>
        /// Starts empty, and nothing in this class adds to it.
        /// </summary>
        private IDictionary<string, Hashtable> _codeFields = new Dictionary<string, Hashtable>();

        public override IDictionary<string, Type> ArrayListTypes
        {
            get
            {
                return CTe200Mapper.WayWaterlArrayListTypes;
            }
        }

        public override IDictionary<string, string> Attributes
        {
            get
            {
                return CTe200Mapper.WayWaterAttributes;
            }
        }

        public override IDictionary<string, Hashtable> CodeFields
        {
            get
            {
                return this._codeFields;
            }
        }

        public CTeWayWaterItemManager200(AbstractConvertXmlToXmlDataEngine engine) : base(engine)
        {
        }

        public void Execute(XDocument xDoc)
        {
            this.startIndex = 0;
            List<CTeFullWayWaterItem200VO> fullWayWaterItems = new List<CTeFullWayWaterItem200VO>();
            Type oType = typeof(CTeWayWaterItem200VO);
            // With no "aquav" element this is null, so no entries are read, but allItems is still
            // reset below.
            IEnumerable<XElement> infQs = xDoc
                .FindElement("aquav")
                ?.FindChildren("detCont");
            if (infQs != null)
            {
                foreach (XElement infQ in infQs)
                {
                    CTeFullWayWaterItem200VO ctefullWayWaterItem200VO = new CTeFullWayWaterItem200VO();
                    this.ProcessType(oType, oType.Name, ctefullWayWaterItem200VO.WayWaterItem, infQ);
                    fullWayWaterItems.Add(ctefullWayWaterItem200VO);
                }
            }
            if (this.allItems != null)
                this.allItems.Clear();
            else
                this.allItems = new List<CTeFullWayWaterItem200VO>();
            // This walks the local list, so clones appended to allItems are not split again, and
            // each original is directly followed by its own clones.
            foreach (CTeFullWayWaterItem200VO waterItem200Vo in fullWayWaterItems)
            {
                this.allItems.Add(waterItem200Vo);
                CTeWayWaterItem200VO actualItem = waterItem200Vo.WayWaterItem;
                this.ReplicateDetContData(waterItem200Vo, actualItem);
            }
        }

        public bool GenerateXmlData(
          int maxOccurs,
          StringBuilder sb,
          int maxItemsInFirstPageDuplex,
          CTeInfCTe200VO infCTe)
        {
            // Capped by the total count, not by what remains; the bounds check below skips indices
            // past the end.
            int count = this.allItems.Count < maxOccurs ? this.allItems.Count : maxOccurs;
            int totReplicateInLinePage = 0;
            for (int index1 = this.startIndex; index1 < count + this.startIndex; ++index1)
            {
                if (index1 < this.allItems.Count)
                {
                    ++totReplicateInLinePage;
                    CTeWayWaterItem200VO wayWaterItem200Vo = this.allItems[index1].WayWaterItem;
                    // Indices are relative to the page, so numbering restarts at 0 on each call.
                    this.ProcessGenerateType(wayWaterItem200Vo.GetType(), string.Empty, "aquav", (object)wayWaterItem200Vo, sb, index1 - this.startIndex, -1);
                    if (wayWaterItem200Vo.detCont.infDoc != null)
                    {
                        // "NF" is chosen whenever any infNF entry is present, even if the entry
                        // also keeps one infNFe.
                        string extValue2 = wayWaterItem200Vo.detCont.infDoc.infNF.Count > 0 ? "NF" : "NFe";
                        this.GetRegisterValue(sb, "INFCTENORM_INFMODAL_AQUAV_DETCONT_INFDOC_TPDOC", extValue2, index1 - this.startIndex);
                        if (infCTe.rem != null)
                        {
                            // CPF is preferred and CNPJ is the fallback; every entry on the page
                            // gets the same value.
                            string str = !string.IsNullOrEmpty(infCTe.rem.CPF) ? infCTe.rem.CPF : infCTe.rem.CNPJ;
                            this.GetRegisterValue(sb, "INFCTENORM_INFMODAL_AQUAV_DETCONT_INFDOC_CPFCNPJ", str, index1 - this.startIndex);
                        }
                    }
                    if (wayWaterItem200Vo.detCont.lacre != null)
                    {
                        // Seal numbers are joined with "/": seals "1" and "2" become "1/2" once
                        // the trailing slash is removed.
                        string extValue2 = "";
                        foreach (object obj in wayWaterItem200Vo.detCont.lacre)
                            extValue2 = extValue2 + ((CTeLacre200VO)obj).nLacre + "/";
                        if (extValue2.Length > 0)
                        {
                            extValue2 = extValue2.Remove(extValue2.Length - 1);
                            // Written directly with SecurityElement.Escape so XML special
                            // characters in seal numbers stay valid.
                            sb.AppendFormat("<register><attribute>INFCTENORM_INFMODAL_AQUAV_DETCONT_LACRE_NLACRE.{0}</attribute><value>{1}</value></register>", (object)(index1 - this.startIndex), (object)System.Security.SecurityElement.Escape(extValue2));
                        }
                    }
                }
            }
            // Example: 25 entries and maxOccurs 10 gives pages 0-9, 10-19 and 20-24; after the
            // third call startIndex is 30 and the method returns false.
            this.startIndex += maxOccurs;
            // The continuation message is emitted only when this page wrote more entries than fit
            // on the first duplex page.
            if (maxItemsInFirstPageDuplex > 0 && totReplicateInLinePage > maxItemsInFirstPageDuplex)
                this.GetRegisterValue(sb, "MSG_CONTINUA_DETCONT", "CONTINUA NO VERSO", -1);
            // True means another call is needed for the remaining entries.
            return this.allItems.Count > this.startIndex;
        }

        private void ReplicateDetContData(
          CTeFullWayWaterItem200VO fullItem,
          CTeWayWaterItem200VO actualItem)
        {
            // Entries without detCont or infDoc stay single.
            if (actualItem.detCont == null || actualItem.detCont.infDoc == null)
                return;
            // Example: infNF [A,B,C] leaves A on this entry and appends two clones holding B and
            // C, with their infNFe cleared.
            if (actualItem.detCont.infDoc.infNF.Count > 1)
            {
                ArrayList arrayList = new ArrayList((ICollection)actualItem.detCont.infDoc.infNF);
                actualItem.detCont.infDoc.infNF.Clear();
                for (int index = 1; index < arrayList.Count; ++index)
                {
                    CTeInfDocInfNF200VO infNf = (CTeInfDocInfNF200VO)arrayList[index];
                    // The clone is taken while this entry's infNF list is empty, so it holds only
                    // the one NF added next.
                    CTeFullWayWaterItem200VO waterItem200Vo = (CTeFullWayWaterItem200VO)fullItem.Clone();
                    this.allItems.Add(waterItem200Vo);
                    waterItem200Vo.WayWaterItem.detCont.infDoc.infNFe.Clear();
                    waterItem200Vo.WayWaterItem.detCont.infDoc.infNF.Add((object)infNf);
                }
                // The first document goes back onto the original entry.
                actualItem.detCont.infDoc.infNF.Add(arrayList[0]);
            }
            // This step runs after the infNF split. If an entry has both kinds, its NFe clones
            // drop the first NF the entry kept.
            if (actualItem.detCont.infDoc.infNFe.Count <= 1)
                return;
            ArrayList arrayList1 = new ArrayList((ICollection)actualItem.detCont.infDoc.infNFe);
            actualItem.detCont.infDoc.infNFe.Clear();
            for (int index = 1; index < arrayList1.Count; ++index)
            {
                CTeInfDocInfNFe200VO infNfe = (CTeInfDocInfNFe200VO)arrayList1[index];
                CTeFullWayWaterItem200VO waterItem200Vo = (CTeFullWayWaterItem200VO)fullItem.Clone();
                this.allItems.Add(waterItem200Vo);
                waterItem200Vo.WayWaterItem.detCont.infDoc.infNF.Clear();
                waterItem200Vo.WayWaterItem.detCont.infDoc.infNFe.Add((object)infNfe);
            }
            actualItem.detCont.infDoc.infNFe.Add(arrayList1[0]);
        }
    }
}

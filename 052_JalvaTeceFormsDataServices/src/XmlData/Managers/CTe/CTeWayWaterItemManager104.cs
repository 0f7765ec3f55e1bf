/*
 * Reads each detCont element under aquav into a waterway item and splits any item whose document
 * info lists several NF or NFe entries into one item per document. It then pages the list into
 * register XML. Besides the fields written by ProcessGenerateType, each item gets derived
 * registers for its document type, the sender's CPF or CNPJ, and its seals joined into one value.
 * Execute must come first, since it rebuilds allItems and resets startIndex, which each
 * GenerateXmlData call advances by maxOccurs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml.Linq;
using log4net;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe104;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Mappers;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.CTe
{
	public class CTeWayWaterItemManager104 : AbstractXmlDataManager
	{
		private List<CTeFullWayWaterItem104VO> allItems;
		private int startIndex;

		public override IDictionary<string, Type> ArrayListTypes => CTe104Mapper.WayWaterlArrayListTypes;
		public override IDictionary<string, string> Attributes => CTe104Mapper.WayWaterAttributes;

		public override IDictionary<string, Hashtable> CodeFields => _codeFields;
		private IDictionary<string, Hashtable> _codeFields = new Dictionary<string, Hashtable>();

		public CTeWayWaterItemManager104(AbstractConvertXmlToXmlDataEngine engine) : base(engine)
		{

		}

		public void Execute(XDocument xDoc)
		{
			startIndex = 0;
			List<CTeFullWayWaterItem104VO> items = new List<CTeFullWayWaterItem104VO>();
			var type = typeof(CTeWayWaterItem104VO);
			XElement element = xDoc.FindElement("aquav");
			IEnumerable<XElement> detContElements = element?.FindChildren("detCont");
			if (detContElements != null)
			{
				foreach (XElement currentElement in detContElements)
				{
					var currentItem = new CTeFullWayWaterItem104VO();
					this.ProcessType(type, type.Name, currentItem.WayWaterItem, currentElement);
					items.Add(currentItem);
				}
			}

			if (allItems != null)
				allItems.Clear();
			else
				allItems = new List<CTeFullWayWaterItem104VO>();

			foreach (var item in items)
			{
				// The original goes in before its copies, so copies made by ReplicateDetContData
				// follow it in allItems.
				allItems.Add(item);
				CTeWayWaterItem104VO actualItem = item.WayWaterItem;
				ReplicateDetContData(item, actualItem);
			}
		}

		public bool GenerateXmlData(int maxOccurs, StringBuilder sb, int maxItemsInFirstPageDuplex, CTeInfCTe104VO infCTe)
		{
			// Same paging as the other item managers: at most maxOccurs items from startIndex,
			// with the return value telling whether items remain.
			var max = allItems.Count < maxOccurs ? allItems.Count : maxOccurs;
			int n = 0;
			for (int i = startIndex; i < max + startIndex; i++)
			{
				if (i < allItems.Count)
				{
					n++;
					CTeWayWaterItem104VO item = allItems[i].WayWaterItem;
					ProcessGenerateType(item.GetType(), "", "aquav", item, sb, i - startIndex);

					if (item.detCont.infDoc != null)
					{
						// Any NF entry makes the type NF; a copy split off for an NFe has its NF
						// list cleared and so reports NFe.
						var tpDoc = item.detCont.infDoc.infNF.Count > 0 ? "NF" : "NFe";
						GetRegisterValue(sb,
							"INFCTENORM_INFMODAL_AQUAV_DETCONT_INFDOC_TPDOC",
							tpDoc, i - startIndex);

						if (infCTe.rem != null)
						{
							// CPF is used when it is non-empty, otherwise CNPJ.
							var cpfCnpj = !string.IsNullOrEmpty(infCTe.rem.CPF) ? infCTe.rem.CPF : infCTe.rem.CNPJ;
							GetRegisterValue(sb,
								"INFCTENORM_INFMODAL_AQUAV_DETCONT_INFDOC_CPFCNPJ",
								cpfCnpj, i - startIndex);
						}
					}

					if (item.detCont.lacre != null)
					{
						// Seals 10, 20 and 30 give 10/20/30 once the trailing slash is removed; an
						// empty seal list writes nothing.
						var lacresStr = "";
						foreach (CTeLacre104VO lacre in item.detCont.lacre)
						{
							lacresStr += lacre.nLacre + "/";
						}
						if (lacresStr.Length > 0)
						{
							lacresStr = lacresStr.Remove(lacresStr.Length - 1);
							// Written directly with the page-relative index;
							// SecurityElement.Escape replaces XML-special characters in the seal
							// numbers.
							sb.AppendFormat("<register><attribute>INFCTENORM_INFMODAL_AQUAV_DETCONT_LACRE_NLACRE.{0}</attribute><value>{1}</value></register>",
								i - startIndex, SecurityElement.Escape(lacresStr));
						}
					}
				}
			}

			startIndex = startIndex + maxOccurs;


			// The continuation message is written only when a duplex limit is set and this page
			// wrote more items than it allows.
			if (maxItemsInFirstPageDuplex > 0 && n > maxItemsInFirstPageDuplex)
			{
				GetRegisterValue(sb, "MSG_CONTINUA_DETCONT", "CONTINUA NO VERSO");
			}


			return allItems.Count > startIndex;
		}

		/// <summary>
		/// Example: infNF [N1, N2] and infNFe [E1, E2] end as the original holding N1 and E1, then
		/// a copy holding only N2 and a copy holding only E2, added in that order after the
		/// original.
		/// </summary>
		private void ReplicateDetContData(CTeFullWayWaterItem104VO fullItem, CTeWayWaterItem104VO actualItem)
		{
			if (actualItem.detCont != null && actualItem.detCont.infDoc != null)
			{
				if (actualItem.detCont.infDoc.infNF.Count > 1)
				{
					var tmpList = new ArrayList(actualItem.detCont.infDoc.infNF);
					actualItem.detCont.infDoc.infNF.Clear();
					for (int i = 1; i < tmpList.Count; i++)
					{
						var currentItem = (CTeInfDocInfNF104VO)tmpList[i];
						var newFullItem = (CTeFullWayWaterItem104VO)fullItem.Clone();
						allItems.Add(newFullItem);
						// The copy is made after the original's infNF was emptied, but it still
						// holds the NFe entries, so these are removed to leave a single document.
						newFullItem.WayWaterItem.detCont.infDoc.infNFe.Clear();
						newFullItem.WayWaterItem.detCont.infDoc.infNF.Add(currentItem);
					}
					actualItem.detCont.infDoc.infNF.Add(tmpList[0]);
				}

				if (actualItem.detCont.infDoc.infNFe.Count > 1)
				{
					var tmpList = new ArrayList(actualItem.detCont.infDoc.infNFe);
					actualItem.detCont.infDoc.infNFe.Clear();
					for (int i = 1; i < tmpList.Count; i++)
					{
						var currentItem = (CTeInfDocInfNFe104VO)tmpList[i];
						// Clones made here come after the NF pass, so the original already holds
						// its first NF again; it is removed from each clone.
						var newFullItem = (CTeFullWayWaterItem104VO)fullItem.Clone();
						allItems.Add(newFullItem);
						newFullItem.WayWaterItem.detCont.infDoc.infNF.Clear();
						newFullItem.WayWaterItem.detCont.infDoc.infNFe.Add(currentItem);
					}
					actualItem.detCont.infDoc.infNFe.Add(tmpList[0]);
				}
			}
		}
	}
}

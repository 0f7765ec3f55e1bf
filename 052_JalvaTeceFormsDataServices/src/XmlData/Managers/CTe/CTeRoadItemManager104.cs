/*
 * Reads each veicNovos element under infCTeNorm into a road item and pages those items into
 * register XML. Execute fills allItems and resets startIndex. Each GenerateXmlData call then
 * writes up to maxOccurs items starting at startIndex and reports whether any remain. Items are
 * copied as read, with no splitting or field clearing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using log4net;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe104;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.CTe
{
	public class CTeRoadItemManager104 : AbstractXmlDataManager
	{
		private List<CTeFullRoadItem104VO> allItems;
		private int startIndex;

		public override IDictionary<string, Type> ArrayListTypes { get; }
		public override IDictionary<string, string> Attributes => CTe104Mapper.RoadAttributes;

		public override IDictionary<string, Hashtable> CodeFields => _codeFields;
		private IDictionary<string, Hashtable> _codeFields = new Dictionary<string, Hashtable>();

		public CTeRoadItemManager104(AbstractConvertXmlToXmlDataEngine engine) : base(engine)
		{

		}

		public void Execute(XDocument xDoc)
		{
			startIndex = 0;
			List<CTeFullRoadItem104VO> items = new List<CTeFullRoadItem104VO>();
			var type = typeof(CTeRoadItem104VO);
			XElement transp = xDoc.FindElement("infCTeNorm");
			IEnumerable<XElement> detCargasElements = transp?.FindChildren("veicNovos");
			if (detCargasElements != null)
			{
				foreach (XElement currentElement in detCargasElements)
				{
					var currentItem = new CTeFullRoadItem104VO();
					this.ProcessType(type, type.Name, currentItem.RoadItem, currentElement);
					items.Add(currentItem);
				}
			}

			// Reusing the list object drops the previous document's items.
			if (allItems != null)
				allItems.Clear();
			else
				allItems = new List<CTeFullRoadItem104VO>();

			allItems.AddRange(items);
		}

		public bool GenerateXmlData(int maxOccurs, StringBuilder sb, int maxItemsInFirstPageDuplex)
		{
			// max caps the page at the item count, and the check inside the loop stops a last,
			// shorter page at the end of the list. The method returns true while startIndex is
			// still below the count.
			var max = allItems.Count < maxOccurs ? allItems.Count : maxOccurs;
			int n = 0;
			for (int i = startIndex; i < max + startIndex; i++)
			{
				if (i < allItems.Count)
				{
					n++;
					CTeRoadItem104VO item = allItems[i].RoadItem;
					// i - startIndex numbers registers from zero within each page.
					ProcessGenerateType(item.GetType(), "", "veicNovos", item, sb, i - startIndex);
				}
			}

			startIndex = startIndex + maxOccurs;

			// The continuation message is written only when a duplex limit is set and this page
			// wrote more items than it allows.
			if (maxItemsInFirstPageDuplex > 0 && n > maxItemsInFirstPageDuplex)
			{
				GetRegisterValue(sb, "MSG_CONTINUA_VEICNOVOS", "CONTINUA NO VERSO");
			}


			return allItems.Count > startIndex;
		}
	}
}

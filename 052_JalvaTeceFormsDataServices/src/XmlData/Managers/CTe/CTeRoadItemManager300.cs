/*
 * Collects each 'veicNovos' child of the 'infCTeNorm' element as a road item and writes them out
 * as 'veicNovos' groups in slices. Execute fills allItems and sets startIndex to zero, so it must
 * come first or allItems is still null. Each GenerateXmlData call writes up to maxOccurs items
 * from startIndex, advances startIndex by maxOccurs, and returns true while items remain.
 */
namespace JalvaTec.eForms.DataServices.XmlData.Managers.CTe {
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using System;
	using System.Xml.XPath;
	using System.Xml.Linq;
	using System.Collections;

	using Extensions; 
        
	using XmlData.ValueObjects;
	using XmlData.ValueObjects.Enums;
	using XmlData.ValueObjects.Generic;
	using XmlData.ValueObjects.Generic.Layout;
	using XmlData.ValueObjects.Document.ICMS;
	using XmlData.ValueObjects.Document.Remetente;
	using XmlData.ValueObjects.Document.Tomador;
	using XmlData.ValueObjects.Document.RoadDocument;
	using XmlData.ValueObjects.Document.RoadDocument.InformacaoNormal;

	using XmlData.DocumentObjects.CTe300;
	using XmlData.ValueObjects.Document.Icms.Sub;

	using Engines;
	using Mappers;


	public class CTeRoadItemManager300 : AbstractXmlDataManager {
		public override IDictionary<string, Type> ArrayListTypes { get; }

		public override IDictionary<string, string> Attributes => CTe300Mapper.RoadAttributes;

		public override IDictionary<string, Hashtable> CodeFields => _codeFields;
		private IDictionary<string, Hashtable> _codeFields = new Dictionary<string, Hashtable>();

		public CTeRoadItemManager300(AbstractConvertXmlToXmlDataEngine engine) : base(engine) { }

		private List<CTeFullRoadItem300VO> allItems;
		private int startIndex;

		public void Execute(XDocument xDoc) {
			startIndex = 0;
			var itemsList = new List<CTeFullRoadItem300VO>();
			Type itemType = typeof(CTeRoadItem300VO);
			var xPai = xDoc.FindElement("infCTeNorm");
			var xChildren = xPai?.FindChildren("veicNovos");
			if (xChildren != null) {
				foreach (var xFilho in xChildren) {
					var item = new CTeFullRoadItem300VO();
					ProcessType(itemType, itemType.Name, item.RoadItem, xFilho);
					itemsList.Add(item);
				}
			}
			if (allItems != null) {
				allItems.Clear();
			} else {
				allItems = new List<CTeFullRoadItem300VO>();
			}
			allItems.AddRange(itemsList);
		}

		public bool GenerateXmlData(int maxOccurs, StringBuilder sb, int maxItemsInFirstPageDuplex) {
			// loopTimes caps the slice at the item count, and the i < allItems.Count check drops
			// positions past the end. With 4 items and maxOccurs 3, the second call writes only
			// item 3, as row 0.
			int loopTimes = allItems.Count < maxOccurs ? allItems.Count : maxOccurs;
			int totalItems = 0;
			for (int i = startIndex; i < (loopTimes + startIndex); i++) {
				if (i < allItems.Count) {
					totalItems++;
					var roadItem = allItems[i].RoadItem;
					ProcessGenerateType(roadItem.GetType(), string.Empty, "veicNovos", roadItem, sb, i - startIndex);
				}
			}
			startIndex += maxOccurs;
			// The continuation message is written only when a first-page duplex limit is set and
			// this slice held more items than that limit, for example limit 2 with 3 items
			// written. It is passed -1 instead of a row position.
			if (maxItemsInFirstPageDuplex > 0 && totalItems > maxItemsInFirstPageDuplex) {
				GetRegisterValue(sb, "MSG_CONTINUA_VEICNOVOS", "CONTINUA NO VERSO", -1);
			}
			return allItems.Count > startIndex;
		}
	}
}

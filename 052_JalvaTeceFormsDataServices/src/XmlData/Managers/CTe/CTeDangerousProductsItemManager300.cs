/*
 * Reads the 'peri' children of the 'aereo' element into a list of dangerous-product items, then
 * writes them out as 'peri' groups one slice at a time. Execute must run first. It fills allItems
 * and resets startIndex. Each later GenerateXmlData call writes the next slice of at most
 * maxOccurs items, moves startIndex on, and reports whether items are left. Because both methods
 * share allItems and startIndex, a new Execute restarts paging from the first item.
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
        
	using XmlData.Attributes;
	using XmlData.ValueObjects;
	using XmlData.ValueObjects.Fields;
	using XmlData.ValueObjects.Enums;
	using XmlData.ValueObjects.Generic;
	using XmlData.DocumentObjects.CTe300;
	using XmlData.ValueObjects.Document.Remetente;
	using XmlData.ValueObjects.Document.CTeMultimodal;
	using XmlData.ValueObjects.Document.OriginalDocument;
	using XmlData.ValueObjects.Document.RoadDocument.InformacaoNormal.CTeDangerousProduct;

	using Engines;
	using Mappers;
	using DTACTe300;

	public class CTeDangerousProductsItemManager300 : AbstractXmlDataManager {
		public override IDictionary<string, Type> ArrayListTypes { get; }

		public override IDictionary<string, string> Attributes => CTe300Mapper.DangerousAttributes;

		public override IDictionary<string, Hashtable> CodeFields => _codeFields;
		private IDictionary<string, Hashtable> _codeFields = new Dictionary<string, Hashtable>();

		public CTeDangerousProductsItemManager300(AbstractConvertXmlToXmlDataEngine engine) : base(engine) { }

		private List<CTeFullDangerousProductItem300VO> allItems;
		private int startIndex;

		public void Execute(XDocument xDoc) {
			startIndex = 0;
			var itemsList = new List<CTeFullDangerousProductItem300VO>();
			Type itemType = typeof(CTeDangerousProductItem300VO);
			var xPai = xDoc.FindElement("aereo");
			var xChildren = xPai?.FindChildren("peri");
			if (xChildren != null) {
				foreach (var xFilho in xChildren) {
					var item = new CTeFullDangerousProductItem300VO();
					ProcessType(itemType, itemType.Name, item.DangerousProductItem, xFilho);
					itemsList.Add(item);
				}
			}
			// The local list is filled before allItems is touched, so if parsing a child throws,
			// allItems still holds the previous document's items even though startIndex is already
			// zero.
			if (allItems != null) {
				allItems.Clear();
			} else {
				allItems = new List<CTeFullDangerousProductItem300VO>();
			}
			allItems.AddRange(itemsList);
		}

		public bool GenerateXmlData(int maxOccurs, StringBuilder sb, int maxItemsInFirstPageDuplex) {
			int loopTimes = allItems.Count < maxOccurs ? allItems.Count : maxOccurs;
			int totalItems = 0;
			// With 7 items and maxOccurs 3, successive calls write items 0-2, 3-5 and then only 6,
			// each passed with its row position 0, 1, 2 inside the slice. The third call returns
			// false.
			for (int i = startIndex; i < (loopTimes + startIndex); i++) {
				if (i < allItems.Count) {
					totalItems++;
					var DangerousProductItem = allItems[i].DangerousProductItem;
					ProcessGenerateType(DangerousProductItem.GetType(), string.Empty, "peri", DangerousProductItem, sb, i - startIndex);
				}
			}
			startIndex += maxOccurs;
			if (maxItemsInFirstPageDuplex > 0 && totalItems > maxItemsInFirstPageDuplex) {
				GetRegisterValue(sb, "MSG_CONTINUA_PERI", "CONTINUA NO VERSO", -1);
			}
			return allItems.Count > startIndex;
		}
	}
}

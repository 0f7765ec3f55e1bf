/*
 * Parses each 'infCTeMultimodal' child of the 'infServVinc' element into a
 * CTeInfCTeMultimodal300VO and writes the stored list back out as 'infCTeMultimodal' groups.
 * Execute fills allItems and resets startIndex. GenerateXmlData then works in one of two ways.
 * When maxOccurs is positive, it pages through the list in slices of maxOccurs and keeps its place
 * in startIndex between calls. When maxOccurs is zero or less, it writes every item in one pass.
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
	using XmlData.ValueObjects.Document.CTeMultimodal;

	using Engines;
	using Mappers;

	public class CTeMultimodalItemManager300 : AbstractXmlDataManager {
		public override IDictionary<string, Type> ArrayListTypes => CTe300Mapper.MultiArrayListTypes;

		public override IDictionary<string, string> Attributes => CTe300Mapper.MultiAttributes;

		public override IDictionary<string, Hashtable> CodeFields => _codeFields;
		private IDictionary<string, Hashtable> _codeFields = new Dictionary<string, Hashtable>();

		public CTeMultimodalItemManager300(AbstractConvertXmlToXmlDataEngine engine) : base(engine) { }

		private List<CTeInfCTeMultimodal300VO> allItems;
		private int startIndex;

		public void Execute(XDocument xDoc) {
			startIndex = 0;
			var itemsList = new List<CTeInfCTeMultimodal300VO>();
			Type itemType = typeof(CTeInfCTeMultimodal300VO);
			var xPai = xDoc.FindElement("infServVinc");
			var xChildren = xPai?.FindChildren("infCTeMultimodal");
			if (xChildren != null) {
				foreach (var xFilho in xChildren) {
					var item = new CTeInfCTeMultimodal300VO();
					// Unlike the dangerous-product and road managers, the parsed values go
					// straight into the item itself rather than into a wrapped inner object.
					ProcessType(itemType, itemType.Name, item,  xFilho);
					itemsList.Add(item);
				}
			}
			if (allItems != null) {
				allItems.Clear();
			} else {
				allItems = new List<CTeInfCTeMultimodal300VO>();
			}
			allItems.AddRange(itemsList);
		}

		public bool GenerateXmlData(int maxOccurs, StringBuilder sb, int maxItemsInFirstPageDuplex, CTeInfCTe300VO infCTe) {
			if (maxOccurs > 0) {
				// For 5 items and maxOccurs 2, successive calls write items 0-1, 2-3 and then only
				// 4, and return true, true and false.
				int loopTimes = allItems.Count < maxOccurs ? allItems.Count : maxOccurs;
				int totalItems = 0;
				for (int i = startIndex; i < (loopTimes + startIndex); i++) {
					if (i < allItems.Count) {
						totalItems++;
						var infCTeMultimodal = allItems[i];
						ProcessGenerateType(infCTeMultimodal.GetType(), string.Empty, "infCTeMultimodal", infCTeMultimodal, sb, i - startIndex);
					}
				}
				startIndex += maxOccurs;
				if (maxItemsInFirstPageDuplex > 0 && totalItems > maxItemsInFirstPageDuplex) {
					GetRegisterValue(sb, "MSG_CONTINUA_DETCONT", "CONTINUA NO VERSO", -1);
				}
				return allItems.Count > startIndex;
			} else {
				// This local startIndex hides the field, so the one-pass branch numbers rows from
				// 0 and leaves the paging position untouched. It returns false because nothing is
				// left to write.
				var startIndex = 0;
				foreach (var infCTeMultimodal in allItems) {
					ProcessGenerateType(infCTeMultimodal.GetType(), string.Empty, "infCTeMultimodal", infCTeMultimodal, sb, startIndex);
					startIndex++;
				}
				return false;
			}
		}
	}
}

/*
 * Builds the list of original-document entries of a CT-e and writes them out in slices. Execute
 * uses tpServ, hideRemDocuments and the raw XML text to choose between two modes: only 'emiDocAnt'
 * groups, or those plus the sender documents 'infNF', 'infNFe' or 'infOutros'. It then parses the
 * chosen groups, attaches additional fields by position, and splits emiDocAnt items that carry
 * several entries or ids into extra items. GenerateXmlData reads the mode fields again to pick
 * each item's group name, so Execute must run first.
 */
namespace JalvaTec.eForms.DataServices.XmlData.Managers.CTe {
	using System.Linq;
	using System.Text;
	using System;
	using System.Xml.XPath;
	using System.Collections.Generic;
	using System.Xml.Linq;
	using System.Collections;

	using Extensions; 
   
	using XmlData.ValueObjects;
	using XmlData.ValueObjects.Enums;
	using XmlData.ValueObjects.Generic;
	using XmlData.ValueObjects.Fields;
	using XmlData.ValueObjects.Generic.Layout;
	using XmlData.DocumentObjects.CTe300;
	using XmlData.ValueObjects.Document.Remetente;
	using XmlData.ValueObjects.Document.OriginalDocument;

	using Engines;
	using Mappers;

	public class CTeOriginalDocumentManager300 : AbstractXmlDataManager {
		public override IDictionary<string, Type> ArrayListTypes => CTe300Mapper.OriginalArrayListTypes;

		public override IDictionary<string, string> Attributes => CTe300Mapper.OriginalAttributes;

		public override IDictionary<string, Hashtable> CodeFields => CTe300Mapper.OriginalCodeFields;

		public CTeOriginalDocumentManager300(AbstractConvertXmlToXmlDataEngine engine) : base(engine) { }

		private List<CTeFullOriginalDocument300VO> allItems;
		private int startIndex;
		private CTeTpServEnum _tpServ;
		private OriginalDocumentTypeEnum _originalDocumentType;
		private RemetenteDocumentTypeEnum _remetenteDocumentType;
		private bool _hideRemDocuments;

		public void Execute(XDocument xDoc, IDictionary<string, List<AdditionalField>> additional, CTeTpServEnum tpServ, bool hideRemDocuments) {
			startIndex = 0;
			_tpServ = tpServ;
			_hideRemDocuments = hideRemDocuments;
			// Must run before parsing, because ProcessGroupNodes reads _originalDocumentType to
			// decide whether additional fields are attached.
			GetOriginalDocumentType(xDoc.ToString());
			var itemsList = new List<CTeFullOriginalDocument300VO>();
			Type itemType = typeof(CTeOriginalDocument300VO);
			IEnumerable<XElement> xChildren = null;
			var keyCount = 0;
			if (_remetenteDocumentType != RemetenteDocumentTypeEnum.None) {
				switch (_remetenteDocumentType) {
					case RemetenteDocumentTypeEnum.InfNF:
						xChildren = xDoc.FindElement("infCTeNorm")?.FindChild("infDoc")?.FindChildren("infNF");
						break;
					case RemetenteDocumentTypeEnum.InfNFe:
						xChildren = xDoc.FindElement("infCTeNorm")?.FindChild("infDoc")?.FindChildren("infNFe");
						break;
					case RemetenteDocumentTypeEnum.InfOutros:
						xChildren = xDoc.FindElement("infCTeNorm")?.FindChild("infDoc")?.FindChildren("infOutros");
						break;
					default:
						break;
				}
				keyCount = ProcessGroupNodes(additional, xChildren, itemType, keyCount, itemsList);
			}
			// GetOriginalDocumentType always sets one of these two values, so xChildren is always
			// replaced by the emiDocAnt list here. When there is no docAnt it becomes null and the
			// next call adds nothing.
			if (_originalDocumentType == OriginalDocumentTypeEnum.EmiDocAnt || _originalDocumentType == OriginalDocumentTypeEnum.EmiDocAntERemetente) {
				xChildren = xDoc.FindElement("infCTeNorm")?.FindChild("docAnt")?.FindChildren("emiDocAnt");
			}
			// keyCount carries on from the sender group. With two infNFe items keyed 00000 and
			// 00001, the first emiDocAnt item is looked up as 00002.
			keyCount = ProcessGroupNodes(additional, xChildren, itemType, keyCount, itemsList);
			if (allItems != null) {
				allItems.Clear();
			} else {
				allItems = new List<CTeFullOriginalDocument300VO>();
			}
			foreach (var item in itemsList) {
				allItems.Add(item);
				// Clones made by ReplicateEmiDocAntData are appended straight to allItems, so the
				// extra items of one source item follow it before the next source item is added.
				// Items with a null or empty idDocAnt are left unchanged.
				if (_originalDocumentType == OriginalDocumentTypeEnum.EmiDocAnt || _originalDocumentType == OriginalDocumentTypeEnum.EmiDocAntERemetente) {
					var actualItem = item.OriginalDocument;
					ReplicateEmiDocAntData(item, actualItem);
				}
			}
		}

		/// <summary>
		/// Parses each child into a new item and returns the next free key. Outside EmiDocAnt mode
		/// the key is the running count padded to five digits, so 7 becomes "00007", and any fields
		/// stored under that key are copied onto the item. In EmiDocAnt mode no fields are
		/// attached, though the count still advances. A null child list returns keyCount unchanged.
		/// </summary>
		private int ProcessGroupNodes(IDictionary<string, List<AdditionalField>> additional, IEnumerable<XElement> xChildren, Type itemType, int keyCount, List<CTeFullOriginalDocument300VO> items) {
			if (xChildren != null) {
				foreach (var xFilho in xChildren) {
					var item = new CTeFullOriginalDocument300VO();
					ProcessType(itemType, itemType.Name, item.OriginalDocument, xFilho);
					if (_originalDocumentType != OriginalDocumentTypeEnum.EmiDocAnt) {
						var idStr = keyCount.ToString().PadLeft(5, '0');
						if (additional.TryGetValue(idStr, out var additionals)) {
							item.Additionals.AddRange(additionals);
						}
					}
					items.Add(item);
					keyCount++;
				}
			}
			return keyCount;
		}

		/// <summary>
		/// Spreads an item's idDocAnt entries, and the several idDocAntEle or idDocAntPap ids of
		/// one entry, over extra items appended to allItems. The source item keeps only the first
		/// entry. For example, take entry A with idDocAntEle [e1, e2, e3] and entry B with one
		/// paper id. The result is the source item with A and e1, then clones carrying e2 and e3,
		/// then a clone with B.
		/// </summary>
		private void ReplicateEmiDocAntData(CTeFullOriginalDocument300VO fullItem, CTeOriginalDocument300VO actualItem) {
			if (actualItem.idDocAnt != null && actualItem.idDocAnt.Count > 0) {
				var listCTeIdDocAnt300VO = new ArrayList(actualItem.idDocAnt);
				actualItem.idDocAnt.Clear();
				for (var i = 0; i < listCTeIdDocAnt300VO.Count; i++) {
					var itemIdDocAnt = (CTeIdDocAnt300VO)listCTeIdDocAnt300VO[i];
					// At i = 0 the clone is only a template for the id splits below. The source
					// item itself stands for the first entry, so only later clones are appended.
					var currentItem = (CTeFullOriginalDocument300VO)fullItem.Clone();
					if (i > 0) {
						allItems.Add(currentItem);
					}
					// Entries with electronic ids drop CPF, CNPJ, IE and UF. For the first entry
					// the source item is cleared too, since it is the item that stays in allItems.
					if (itemIdDocAnt.idDocAntEle.Count > 0) {
						ClearActualItemValues(currentItem.OriginalDocument);
						if (i == 0) {
							ClearActualItemValues(actualItem);
						}
					}
					// Electronic ids are split first. Paper ids are split only when the entry has
					// at most one electronic id.
					if (itemIdDocAnt.idDocAntEle.Count > 1) {
						var listCTeIdDocAntEle300VO = new ArrayList(itemIdDocAnt.idDocAntEle);
						itemIdDocAnt.idDocAntEle.Clear();
						for (var j = 1; j < listCTeIdDocAntEle300VO.Count; j++) {
							var itemIdDocAntEle = (CTeIdDocAntEle300VO)listCTeIdDocAntEle300VO[j];
							var currentItem2 = (CTeFullOriginalDocument300VO)currentItem.Clone();
							allItems.Add(currentItem2);
							currentItem2.OriginalDocument.idDocAnt.Add(((CTeIdDocAnt300VO)listCTeIdDocAnt300VO[i]).Clone());
							((CTeIdDocAnt300VO)currentItem2.OriginalDocument.idDocAnt[0]).idDocAntEle.Add(itemIdDocAntEle);
						}
						itemIdDocAnt.idDocAntEle.Add(listCTeIdDocAntEle300VO[0]);
					} else if (itemIdDocAnt.idDocAntPap.Count > 1) {
						var listCTeIdDocAntPap300VO = new ArrayList(itemIdDocAnt.idDocAntPap);
						itemIdDocAnt.idDocAntPap.Clear();
						for (var j = 1; j < listCTeIdDocAntPap300VO.Count; j++) {
							var itemIdDocAntPap = (CTeIdDocAntPap300VO)listCTeIdDocAntPap300VO[j];
							var currentItem3 = (CTeFullOriginalDocument300VO)currentItem.Clone();
							allItems.Add(currentItem3);
							currentItem3.OriginalDocument.idDocAnt.Add(((CTeIdDocAnt300VO)listCTeIdDocAnt300VO[i]).Clone());
							((CTeIdDocAnt300VO)currentItem3.OriginalDocument.idDocAnt[0]).idDocAntPap.Add(itemIdDocAntPap);
						}
						itemIdDocAnt.idDocAntPap.Add(listCTeIdDocAntPap300VO[0]);
					}
					if (i > 0) {
						currentItem.OriginalDocument.idDocAnt.Add(itemIdDocAnt);
					}
				}
				actualItem.idDocAnt.Add(listCTeIdDocAnt300VO[0]);
			}
		}

		private void ClearActualItemValues(CTeOriginalDocument300VO actualItem) {
			actualItem.CPF = string.Empty;
			actualItem.CNPJ = string.Empty;
			actualItem.IE = string.Empty;
			actualItem.UF = string.Empty;
		}

		/// <summary>
		/// Subcontracting with hidden sender documents gives EmiDocAnt and leaves the sender type
		/// None. Every other case uses both groups. The sender type is then the first of
		/// '&lt;infNF&gt;', '&lt;infNFe&gt;' and '&lt;infOutros&gt;' found as literal text in the
		/// XML, checked in that order.
		/// </summary>
		private void GetOriginalDocumentType(string xml) {
			_remetenteDocumentType = RemetenteDocumentTypeEnum.None;
			if (_tpServ == CTeTpServEnum.Subcontratacao && _hideRemDocuments) {
				_originalDocumentType = OriginalDocumentTypeEnum.EmiDocAnt;
			} else {
				_originalDocumentType = OriginalDocumentTypeEnum.EmiDocAntERemetente;
				if (xml.IndexOf("<infNF>") != -1) {
					_remetenteDocumentType = RemetenteDocumentTypeEnum.InfNF;
				} else if (xml.IndexOf("<infNFe>") != -1) {
					_remetenteDocumentType = RemetenteDocumentTypeEnum.InfNFe;
				} else if (xml.IndexOf("<infOutros>") != -1) {
					_remetenteDocumentType = RemetenteDocumentTypeEnum.InfOutros;
				}
			}
		}

		public bool GenerateXmlData(int maxOccurs, StringBuilder sb, int maxItemsInFirstPageDuplex) {
			int loopTimes = allItems.Count < maxOccurs ? allItems.Count : maxOccurs;
			int totalItems = 0;
			for (int i = startIndex; i < (loopTimes + startIndex); i++) {
				if (i < allItems.Count) {
					totalItems++;
					var fullItem = allItems[i];
					var originalDocument = fullItem.OriginalDocument;
					switch (_originalDocumentType) {
						case OriginalDocumentTypeEnum.EmiDocAnt:
							ProcessGenerateType(originalDocument.GetType(), string.Empty, "emiDocAnt", originalDocument, sb, i - startIndex);
							break;
						case OriginalDocumentTypeEnum.EmiDocAntERemetente:
							// se txt original é vazios, não imprime o grupo emiDocAnt
							if (originalDocument.idDocAnt.Count > 0) {
								ProcessGenerateType(originalDocument.GetType(), string.Empty, "emiDocAnt", originalDocument, sb, i - startIndex);
							}
							break;
					}
					// In EmiDocAntERemetente mode each item is written either as emiDocAnt, when
					// it has idDocAnt entries, or as the sender group chosen in Execute, never
					// both. With sender type None such an item writes no group, only its
					// additional fields.
					if (_originalDocumentType == OriginalDocumentTypeEnum.EmiDocAntERemetente && originalDocument.idDocAnt.Count == 0) {
						switch (_remetenteDocumentType) {
							case RemetenteDocumentTypeEnum.InfNF:
								ProcessGenerateType(originalDocument.GetType(), string.Empty, "infNF", originalDocument, sb, i - startIndex);
								break;
							case RemetenteDocumentTypeEnum.InfNFe:
								ProcessGenerateType(originalDocument.GetType(), string.Empty, "infNFe", originalDocument, sb, i - startIndex);
								break;
							case RemetenteDocumentTypeEnum.InfOutros:
								ProcessGenerateType(originalDocument.GetType(), string.Empty, "infOutros", originalDocument, sb, i - startIndex);
								break;
							default:
								break;
						}
					}
					foreach (JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.AdditionalField additional in fullItem.Additionals) {
						// Cuts each additional name at its first "." before writing it. A name
						// without "." is left as it is. Because the name is changed in place,
						// printing the same item again finds it already cut.
						var indexOfApontador = additional.Name.IndexOf(".");
						if (indexOfApontador > -1)
							additional.Name = additional.Name.Substring(0, indexOfApontador);
						GetRegisterValue(sb, additional.Name, additional.Value, i - startIndex);
					}
				}
			}
			startIndex += maxOccurs;
			if (maxItemsInFirstPageDuplex > 0 && totalItems > maxItemsInFirstPageDuplex) {
				GetRegisterValue(sb, "MSG_CONTINUA_DOCORIG", "CONTINUA NO VERSO", -1);
			}
			return allItems.Count > startIndex;
		}
	}
}

/*
 * Reads each detVag element under ferrov into a rail item, splits any item with several contVag
 * entries into one item per entry, and clears the configured fields on the added copies. It then
 * pages the resulting list into register XML. Execute must run before GenerateXmlData: it rebuilds
 * allItems and resets startIndex, and each GenerateXmlData call emits the next page and moves
 * startIndex forward. When notPrintDetVag is true no elements are read, so allItems ends up empty
 * and nothing is written.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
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
	internal class CTeRailRoadItemManager104 : AbstractXmlDataManager
	{
		private ClearableFields _clearableFields;
		private bool _notPrintDetVag;
		private List<CTeFullRailRoadItem104VO> allItems;
		/// <summary>
		/// Index in allItems of the first item of the next page; Execute sets it to zero and each
		/// GenerateXmlData call adds maxOccurs.
		/// </summary>
		private int startIndex;

		public override IDictionary<string, Type> ArrayListTypes => CTe104Mapper.RailRoadArrayListTypes;

		public override IDictionary<string, string> Attributes => CTe104Mapper.RailRodAttributes;

		public override IDictionary<string, Hashtable> CodeFields => _codeFields;
		private IDictionary<string, Hashtable> _codeFields = new Dictionary<string, Hashtable>();

		public CTeRailRoadItemManager104(AbstractConvertXmlToXmlDataEngine engine) : base(engine)
		{

		}

		public void Execute(XDocument xDoc, ClearableFields clearableFields, bool notPrintDetVag)
		{
			_clearableFields = clearableFields;
			_notPrintDetVag = notPrintDetVag;
			startIndex = 0;
			var items = new List<CTeFullRailRoadItem104VO>();
			var type = typeof(CTeRailRoadItem104VO);
			if (notPrintDetVag == false)
			{
				XElement element = xDoc.FindElement("ferrov");
				IEnumerable<XElement> detVagsElements = element?.FindChildren("detVag");
				if (detVagsElements != null)
				{
					foreach (XElement currentElement in detVagsElements)
					{
						var currentItem = new CTeFullRailRoadItem104VO();
						this.ProcessType(type, type.Name, currentItem.RailRoadItem, currentElement);
						items.Add(currentItem);
					}
				}
			}

			// The list object is reused across Execute calls, so items from the previous document
			// are dropped here.
			if (allItems != null)
				allItems.Clear();
			else
				allItems = new List<CTeFullRailRoadItem104VO>();

			foreach (var item in items)
			{
				allItems.Add(item);
				CTeRailRoadItem104VO actualItem = item.RailRoadItem;
				// The original is added before ReplicateDetVagData runs, so its copies follow it
				// in allItems in contVag order.
				ReplicateDetVagData(item, actualItem);
			}
		}

		private void ReplicateDetVagData(CTeFullRailRoadItem104VO fullItem, CTeRailRoadItem104VO actualItem)
		{
			// With contVag entries [A, B, C], the list is emptied, copies of the full item are
			// appended holding B and C, and the original gets A back, so each item carries one
			// container.
			if (actualItem.detVag != null && actualItem.detVag.contVag.Count > 1)
			{
				var tmpList = new ArrayList(actualItem.detVag.contVag);
				actualItem.detVag.contVag.Clear();
				for (int i = 1; i < tmpList.Count; i++)
				{
					var currentItem = (CTeContVag104VO)tmpList[i];
					var newFullItem = (CTeFullRailRoadItem104VO)fullItem.Clone();
					allItems.Add(newFullItem);
					newFullItem.RailRoadItem.detVag.contVag.Add(currentItem);
					// Only the copies are cleared, so fields listed as clearable still show on the
					// original item and are blank on its copies.
					ClearActualItemValues(newFullItem.RailRoadItem);
				}
				actualItem.detVag.contVag.Add(tmpList[0]);
			}
		}

		private void ClearActualItemValues(CTeRailRoadItem104VO actualItem)
		{
			// The only overload used in this class, and it passes true, so detVagDCL is searched
			// like any other nested object.
			ClearActualItemValues(actualItem, true);
		}

		private void ClearActualItemValues(CTeRailRoadItem104VO actualItem, bool clearDetVagDCL)
		{
			if (_clearableFields != null)
			{
				ClearFields(typeof(CTeRailRoadItem104VO), actualItem, _clearableFields.ClearAbleFieldsEIds, "", null, clearDetVagDCL);
			}
		}

		/// <summary>
		/// Walks public fields by reflection. String fields are blanked when their dotted key is
		/// listed, while lists and nested objects are entered only when their name, or the parent
		/// name they start with, is listed. For example, under parent detVag the field detVagDCL is
		/// checked as detVag and entered with grandpa detVag, so its string fields match keys like
		/// detVag.x.
		/// </summary>
		private void ClearFields(Type type, object obj, List<string> clearableFieldsIds, string parentName, string grandpaName, bool clearDetVagDCL)
		{
			foreach (FieldInfo fieldInfo in type.GetFields())
			{
				if (fieldInfo.FieldType == typeof(string))
				{
					// At the top level parentName is empty, so keys there take the form
					// .fieldName.
					var prefix = !string.IsNullOrEmpty(grandpaName) && parentName.StartsWith(grandpaName) ? grandpaName : parentName;
					var key = $"{prefix}.{fieldInfo.Name}";
					if (clearableFieldsIds.Contains(key))
					{
						fieldInfo.SetValue(obj, string.Empty);
					}
				}
				else if (fieldInfo.FieldType == typeof(ArrayList))
				{
					if (clearableFieldsIds.Contains(fieldInfo.Name))
					{
						ArrayList arrayList = (ArrayList)fieldInfo.GetValue(obj);
						if (arrayList.Count > 0)
							foreach (var item in arrayList)
							{
								// List items take the list name as parent and no grandpa, so their
								// string keys are listName.fieldName.
								ClearFields(item.GetType(), item, clearableFieldsIds, fieldInfo.Name, null, clearDetVagDCL);
							}
					}
				}
				else if (fieldInfo.FieldType.IsClass)
				{
					if (fieldInfo.Name != "detVagDCL" || clearDetVagDCL)
					{
						var value = fieldInfo.GetValue(obj);
						if (value != null)
						{
							var prefix = !string.IsNullOrEmpty(parentName) && fieldInfo.Name.StartsWith(parentName) ? parentName : fieldInfo.Name;
							if (clearableFieldsIds.Contains(prefix))
								ClearFields(fieldInfo.FieldType, value, clearableFieldsIds, fieldInfo.Name, parentName, clearDetVagDCL);
						}
					}
				}
			}
		}

		public bool GenerateXmlData(int maxOccurs, StringBuilder sb, int maxItemsInFirstPageDuplex)
		{
			// Paging example: with five items and maxOccurs 3, the first call writes indexes 0 to
			// 2, sets startIndex to 3 and returns true. The second call writes 3 and 4, skips 5
			// through the bound check, sets startIndex to 6 and returns false.
			var max = allItems.Count < maxOccurs ? allItems.Count : maxOccurs;
			int n = 0;
			for (int i = startIndex; i < max + startIndex; i++)
			{
				if (i < allItems.Count)
				{
					n++;
					CTeRailRoadItem104VO item = allItems[i].RailRoadItem;
					// The index passed is the position within this page, so register numbering
					// restarts at zero on every page.
					ProcessGenerateType(item.GetType(), "", "ferrov", item, sb, i - startIndex);
				}
			}

			startIndex = startIndex + maxOccurs;

			// n counts the items actually written, so the continuation message appears only when
			// this page holds more items than the first duplex page allows.
			if (maxItemsInFirstPageDuplex > 0 && n > maxItemsInFirstPageDuplex)
			{
				GetRegisterValue(sb, "MSG_CONTINUA_DETVAG", "CONTINUA NO VERSO");
			}

			return allItems.Count > startIndex;
		}
	}
}

/*
 * Reads the detVag wagon groups under ferrov from a CTe XML and writes them as paged print
 * registers under the ferrov tag. Execute rebuilds allItems and resets the page cursor, and each
 * GenerateXmlData call writes the next page and advances the cursor, so Execute must run first.
 * When notPrintDetVag is set nothing is read, allItems stays empty and no wagon lines are printed.
 * ClearFields blanks string fields by reflection, and _clearableFields names which ones may be
 * cleared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe200;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.CTe
{
    internal class CTeRailRoadItemManager200 : AbstractXmlDataManager
    {
        public override IDictionary<string, Type> ArrayListTypes { get; }
        public override IDictionary<string, string> Attributes => CTe200Mapper.RailRodAttributes;
        public override IDictionary<string, Hashtable> CodeFields => _codeFields;

        /// <summary>
        /// Starts empty and is not filled in this class, so CodeFields returns an empty dictionary.
        /// </summary>
        private IDictionary<string, Hashtable> _codeFields = new Dictionary<string, Hashtable>();
        private ClearableFields _clearableFields;
        private bool _notPrintDetVag;

        /// <summary>
        /// Rebuilt by each Execute call and null before the first one.
        /// </summary>
        private List<CTeFullRailRoadItem200VO> allItems;
        private int startIndex;

        public CTeRailRoadItemManager200(AbstractConvertXmlToXmlDataEngine engine) : base(engine)
        {
        }

        public void Execute(System.Xml.Linq.XDocument xDoc, ClearableFields clearableFields, bool notPrintDetVag)
        {
            this._clearableFields = clearableFields;
            this._notPrintDetVag = notPrintDetVag;
            this.startIndex = 0;
            var items = new List<CTeFullRailRoadItem200VO>();
            var itemType = typeof(CTeRailRoadItem200VO);

            if (!this._notPrintDetVag)
            {
                var xChildren = xDoc.FindElement("ferrov")?.FindChildren("detVag");
                if (xChildren != null)
                {
                    foreach (var xChild in xChildren)
                    {
                        var itemVo = new CTeFullRailRoadItem200VO();
                        this.ProcessType(itemType, itemType.Name, itemVo.RailRoadItem, xChild);
                        items.Add(itemVo);
                    }
                }
            }

            // The list object is reused across documents, and Clear drops the previous document's
            // wagons.
            if (allItems != null)
                allItems.Clear();
            else
                allItems = new List<CTeFullRailRoadItem200VO>();

            allItems.AddRange(items);
        }

        private void ClearActualItemValues(CTeRailRoadItem200VO actualItem)
        {
            ClearActualItemValues(actualItem, true);
        }

        /// <summary>
        /// Does nothing when no clearable fields were passed to Execute. Passing false for
        /// clearDetVagDCL leaves the detVagDCL group untouched.
        /// </summary>
        private void ClearActualItemValues(CTeRailRoadItem200VO actualItem, bool clearDetVagDCL)
        {
            if (_clearableFields != null)
            {
                this.ClearFields(typeof(CTeRailRoadItem200VO), actualItem, this._clearableFields.ClearAbleFieldsEIds, "", null,
                    clearDetVagDCL);
            }
        }

        /// <summary>
        /// Walks the public fields of obj by reflection and sets listed string fields to empty. A
        /// string is looked up as parent.field, where parent is replaced by the grandparent name
        /// when the parent's name begins with it. For example, field X inside group abcDef reached
        /// from abc is looked up as abc.X. At the top level the key is ".X".
        /// </summary>
        private void ClearFields(Type type, object obj, List<string> clearableFieldsIds, string parentName, string grandpaName, bool clearDetVagDCL)
        {
            var fields = type.GetFields();
            foreach (var field in fields)
            {
                if (field.FieldType == typeof(string))
                {
                    var grandpa = !string.IsNullOrEmpty(grandpaName) && parentName.StartsWith(grandpaName)
                            ? grandpaName
                            : parentName;
                    if (clearableFieldsIds.Contains(grandpa + "." + field.Name))
                        field.SetValue(obj, string.Empty);
                }
                else if (field.FieldType == typeof(ArrayList))
                {
                    // An ArrayList is entered only when its own name is listed. Each element is
                    // then cleared with the list name as parent and no grandparent.
                    if (clearableFieldsIds.Contains(field.Name))
                    {
                        var list = (ArrayList)field.GetValue(obj);
                        if (list.Count > 0)
                        {
                            foreach (var item in list)
                            {
                                ClearFields(item.GetType(), item, clearableFieldsIds, field.Name, null, clearDetVagDCL);
                            }
                        }
                    }
                }
                else if (field.FieldType.IsClass)
                {
                    // Class fields are checked after string and ArrayList, so only other object
                    // types reach this branch.
                    if (field.Name == "detVagDCL" && !clearDetVagDCL)
                        continue;

                    var value = field.GetValue(obj);
                    if (value != null)
                    {
                        // A nested group whose name begins with the current parent's name is
                        // checked under the parent's name, so listing the parent also clears such
                        // sub-groups.
                        var levelName = !string.IsNullOrEmpty(parentName) && field.Name.StartsWith(parentName)
                            ? parentName
                            : field.Name;
                        if (clearableFieldsIds.Contains(levelName))
                            ClearFields(field.FieldType, value, clearableFieldsIds, field.Name, parentName, clearDetVagDCL);
                    }
                }
            }
        }

        /// <summary>
        /// Writes at most maxOccurs wagons per call, positioned from 0 within the page. The cursor
        /// moves by maxOccurs, and the method returns true while wagons remain for another page.
        /// </summary>
        public bool GenerateXmlData(int maxOccurs, System.Text.StringBuilder sb, int maxItemsInFirstPageDuplex)
        {
            var maxCount = allItems.Count < maxOccurs ? allItems.Count : maxOccurs;
            var count = 0;

            for (int i = startIndex; i < maxCount + startIndex; ++i)
            {
                if (i < allItems.Count)
                {
                    count++;
                    var item = allItems[i].RailRoadItem;
                    this.ProcessGenerateType(item.GetType(), string.Empty, "ferrov", item, sb, i - this.startIndex);
                }
            }

            this.startIndex += maxOccurs;

            // The continuation notice is registered once, at position -1, when this page holds
            // more wagons than fit on a duplex first page.
            if (maxItemsInFirstPageDuplex > 0 && count > maxItemsInFirstPageDuplex)
            {
                this.GetRegisterValue(sb, "MSG_CONTINUA_DETVAG", "CONTINUA NO VERSO", -1);
            }

            return allItems.Count > startIndex;
        }
    }
}

/*
 * Turns the railway section of the document into flat rows of CTeFullRailRoadItem103VO and writes
 * them out page by page. The rows come from the DCL children of the ferrov element and, unless
 * suppressed, its detVag children. Execute must run first: it parses each child through the base
 * class's ProcessType. It then splits any row holding several detVagDCL, contDCL or contVag
 * entries into extra rows that each keep one entry, and blanks configured fields on those copies
 * by reflection. Each GenerateXmlData call then writes up to maxOccurs rows, continuing from
 * startIndex, which Execute resets.
 */
using JalvaTec.eForms.DataServices.Base.Enumerators;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe103;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using JalvaTec.eForms.DataServices.XmlData.Managers;
using JalvaTec.eForms.DataServices.XmlData.Managers.CTe;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.CTe
{
    class CTeRailRoadItemManager103 : AbstractXmlDataManager
    {
        public override IDictionary<string, Type> ArrayListTypes => CTe103Mapper.RailRoadArrayListTypes;

        public override IDictionary<string, string> Attributes => CTe103Mapper.RailRodAttributes;

        public override IDictionary<string, Hashtable> CodeFields => _codeFields;

        IDictionary<string, Hashtable> _codeFields = new Dictionary<string, Hashtable>();

        public CTeRailRoadItemManager103(AbstractConvertXmlToXmlDataEngine engine) : base(engine)
        {
        }

        ClearableFields _clearableFields;
        bool _notPrintDetVag;

        /// <summary>
        /// Rows from the last Execute, each parsed row followed by its replicas; null until Execute
        /// first runs, so GenerateXmlData cannot run before it.
        /// </summary>
        List<CTeFullRailRoadItem103VO> allItems;

        public void Execute(XDocument xDoc, ClearableFields clearableFields, bool notPrintDetVag)
        {
            _clearableFields = clearableFields;

            _notPrintDetVag = notPrintDetVag;

            // Restarts paging so the first GenerateXmlData after a new parse begins at row 0.
            startIndex = 0;

            List<CTeFullRailRoadItem103VO> Items = new List<CTeFullRailRoadItem103VO>();

            Type type = typeof(CTeRailRoadItem103VO);

            int addedItems = 0;

            // With no ferrov element or no DCL children, no DCL rows are produced.
            var railRoadDCLElement = xDoc.FindElement("ferrov");
            var railRoadDCLElementList = railRoadDCLElement?.FindChildren("DCL");

            if (railRoadDCLElementList != null)
            {
                foreach (var railRoadElement in railRoadDCLElementList)
                {
                    CTeFullRailRoadItem103VO railRoadFullItem = new CTeFullRailRoadItem103VO();

                    ProcessType(type, type.Name, railRoadFullItem.RailRoadItem, railRoadElement);

                    Items.Add(railRoadFullItem);
                    addedItems++;
                }
            }

            if (!_notPrintDetVag)
            {
                var railRoadDetVagElement = xDoc.FindElement("ferrov");
                var railRoadDetVagElementList = railRoadDetVagElement?.FindChildren("detVag");

                if (railRoadDetVagElementList != null)
                {
                    foreach (var railRoadElement in railRoadDetVagElementList)
                    {
                        CTeFullRailRoadItem103VO railRoadFullItem = new CTeFullRailRoadItem103VO();

                        ProcessType(type, type.Name, railRoadFullItem.RailRoadItem, railRoadElement);

                        Items.Add(railRoadFullItem);
                        addedItems++;
                    }
                }
            }

            // The list object is reused, so rows from an earlier Execute are discarded.
            if (allItems != null)
            {
                allItems.Clear();
            }
            else
            {
                allItems = new List<CTeFullRailRoadItem103VO>();
            }
            // Iterates Items rather than allItems because the replicate methods append to allItems
            // during this loop; adding each parsed row first puts its replicas right after it.
            foreach (var item in Items)
            {
                allItems.Add(item);

                var actualItem = item.RailRoadItem;

                ReplicateDetVagDCLData(item, actualItem);

                ReplicateDetVagData(item, actualItem);

            }
        }

        /// <summary>
        /// Splits detVagDCL entries, and contDCL entries within them, into separate rows. Example:
        /// detVagDCL [A, B] where A has contDCL [a1, a2]: the original row keeps A with a1, then a
        /// row whose detVagDCL[0] gets a2 is appended, then a row holding B; appended rows are
        /// blanked through ClearActualItemValues.
        /// </summary>
        private void ReplicateDetVagDCLData(CTeFullRailRoadItem103VO fullItem, CTeRailRoadItem103VO actualItem)
        {
            if (actualItem.DCL != null && actualItem.DCL.detVagDCL.Count > 0)
            {
                // The live list is emptied here, so every clone below is taken from an item with
                // no detVagDCL entries.
                ArrayList cloneList = new ArrayList(actualItem.DCL.detVagDCL);
                actualItem.DCL.detVagDCL.Clear();

                for (int index = 0; index < cloneList.Count; index++)
                {
                    CTeDetVagDCL103VO itemDetVag = (CTeDetVagDCL103VO)cloneList[index];

                    // A clone is made for every entry, but only entries after the first append it
                    // as a row; at index 0 it only serves as the template for that entry's extra
                    // contDCL rows.
                    CTeFullRailRoadItem103VO clonedItem = (CTeFullRailRoadItem103VO)fullItem.Clone();
                    if (index > 0)
                    {
                        allItems.Add(clonedItem);

                        // Passing false leaves fields under detVagDCL as parsed while the rest of
                        // the row is blanked.
                        ClearActualItemValues(clonedItem.RailRoadItem, false);
                    }

                    // With one or no contDCL entries nothing is split.
                    if (itemDetVag.contDCL.Count > 1)
                    {
                        ArrayList cloneDetVagList = new ArrayList(itemDetVag.contDCL);

                        itemDetVag.contDCL.Clear();

                        for (int index1 = 1; index1 < cloneDetVagList.Count; index1++)
                        {
                            CTeContDCL103VO itemCont = (CTeContDCL103VO)cloneDetVagList[index1];

                            CTeFullRailRoadItem103VO newFullItem = (CTeFullRailRoadItem103VO)clonedItem.Clone();
                            allItems.Add(newFullItem);

                            // The new row gets a clone of the current detVagDCL entry, taken after
                            // its contDCL was emptied, and the single extra contDCL is added to
                            // element 0.
                            newFullItem.RailRoadItem.DCL.detVagDCL.Add(((CTeDetVagDCL103VO)cloneList[index]).Clone());
                            //Adiciona cont, sempre no primeiro detVag
                            ((CTeDetVagDCL103VO)newFullItem.RailRoadItem.DCL.detVagDCL[0]).contDCL.Add(itemCont);

                            ClearActualItemValues(newFullItem.RailRoadItem);
                        }

                        // Only the first contDCL goes back, so this entry's own row carries one
                        // container.
                        itemDetVag.contDCL.Add(cloneDetVagList[0]);
                    }

                    //only the first occurrence has to remain after this for, the others are always added to the list at the end
                    if (index > 0)
                    {
                        clonedItem.RailRoadItem.DCL.detVagDCL.Add(itemDetVag);
                    }
                }

                // The original row keeps just the first detVagDCL; the others now sit in appended
                // rows.
                actualItem.DCL.detVagDCL.Add(cloneList[0]);

            }
        }

        /// <summary>
        /// Same split for detVag.contVag, done only with at least two entries. Example: contVag
        /// [c1, c2, c3] leaves c1 on the original row and appends two blanked clones holding c2 and
        /// c3.
        /// </summary>
        private void ReplicateDetVagData(CTeFullRailRoadItem103VO fullItem, CTeRailRoadItem103VO actualItem)
        {
            if (actualItem.detVag != null && actualItem.detVag.contVag.Count > 1)
            {
                ArrayList cloneList = new ArrayList(actualItem.detVag.contVag);
                actualItem.detVag.contVag.Clear();

                for (int index = 1; index < cloneList.Count; index++)
                {
                    CTeContVag103VO itemCont = (CTeContVag103VO)cloneList[index];

                    CTeFullRailRoadItem103VO newFullItem = (CTeFullRailRoadItem103VO)fullItem.Clone();
                    allItems.Add(newFullItem);

                    //Adiciona cont, sempre no primeiro detVag
                    newFullItem.RailRoadItem.detVag.contVag.Add(itemCont);

                    ClearActualItemValues(newFullItem.RailRoadItem);
                }

                actualItem.detVag.contVag.Add(cloneList[0]);
            }
        }

        private void ClearActualItemValues(CTeRailRoadItem103VO actualItem)
        {
            ClearActualItemValues(actualItem, true);
        }

        private void ClearActualItemValues(CTeRailRoadItem103VO actualItem, bool clearDetVagDCL)
        {
            // Without clearable-field settings, replicated rows keep every value of their source.
            if (_clearableFields != null)
            {
                ClearFields(typeof(CTeRailRoadItem103VO), actualItem, _clearableFields.ClearAbleFieldsEIds, "", null, clearDetVagDCL);
            }
        }

        /// <summary>
        /// Recursively walks public fields by reflection and sets matching string fields to
        /// string.Empty. A string field matches on "parent.field"; at the top level the parent is
        /// the empty string, so keys look like ".field". ArrayList and other object fields are
        /// entered only when their name is listed, and null object values are skipped.
        /// </summary>
        private void ClearFields(Type type, object obj, List<string> clearableFieldsIds, string parentName, string grandpaName, bool clearDetVagDCL)
        {
            var fields = type.GetFields();

            foreach (var field in fields)
            {
                if (field.FieldType == typeof(string))
                {
                    //para as tags que se repetem dentro do mesmo nodo pai
                    string localParentName = !string.IsNullOrEmpty(grandpaName) && parentName.StartsWith(grandpaName) ? grandpaName : parentName;
                    // Example: inside field A2 reached from parent A, grandpaName is A and A2
                    // starts with A, so string field f is looked up as A.f, letting repeated
                    // numbered tags share one key.
                    if (clearableFieldsIds.Contains($"{localParentName}.{field.Name}"))
                    {
                        //Limpa o valor do campo
                        field.SetValue(obj, string.Empty);
                    }
                }
                else if (field.FieldType == typeof(ArrayList))
                {
                    // List items are walked with the list's field name as parent and no
                    // grandparent.
                    if (clearableFieldsIds.Contains(field.Name))
                    {
                        ArrayList list = (ArrayList)field.GetValue(obj);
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
                    // detVagDCL is skipped only when clearDetVagDCL is false, as for the extra
                    // detVagDCL rows.
                    if (field.Name != "detVagDCL" || clearDetVagDCL)
                    {
                        var value = field.GetValue(obj);
                        if (value != null)
                        {
                            //para as tags que se repetem dentro do mesmo nodo pai
                            string localParentName = !string.IsNullOrEmpty(parentName) && field.Name.StartsWith(parentName) ? parentName : field.Name;
                            if (clearableFieldsIds.Contains(localParentName))
                            {
                                ClearFields(field.FieldType, value, clearableFieldsIds, field.Name, parentName, clearDetVagDCL);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Index of the first row the next GenerateXmlData call writes.
        /// </summary>
        int startIndex;

        /// <summary>
        /// Writes one page of at most maxOccurs rows and reports whether rows remain. Example: 5
        /// rows and maxOccurs 2 write rows 0-1, 2-3, then 4, returning true, true, false; on the
        /// last call i reaches 5, which the bounds check skips.
        /// </summary>
        public bool GenerateXmlData(int maxOccurs, StringBuilder sb)
        {
            int endLoopIndex = allItems.Count < maxOccurs ? allItems.Count : maxOccurs;
            for (int i = startIndex; i < endLoopIndex + startIndex; i++)
            {
                if (i < allItems.Count)
                {
                    var fullItem = allItems[i];
                    var item = fullItem.RailRoadItem;

                    // The position passed is relative to the page, so each page numbers its rows
                    // from 0.
                    ProcessGenerateType(item.GetType(), string.Empty, "ferrov", item, sb, (i - startIndex), -1);

                    foreach (JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.AdditionalField additionalField in fullItem.Additionals)
                    {
                        // Cuts each additional field's name at its first dot before writing; the
                        // stored object's name is changed in place.
                        int indexOf = additionalField.Name.IndexOf(".");
                        additionalField.Name = additionalField.Name.Substring(0, indexOf);

                        GetRegisterValue(sb, additionalField.Name, additionalField.Value, (i - startIndex));
                    }
                }
            }

            // Advances by the full page size even after a short page, so the return compares
            // against the count.
            startIndex = startIndex + maxOccurs;

            return allItems.Count > startIndex;
        }
    }
}

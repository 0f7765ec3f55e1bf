/*
 * Turns the det elements under infNFe in an XDocument into a list of item rows, and then writes
 * those rows out one page at a time as register values. Execute must run first. It builds one row
 * per det and, when dynamic fields are configured, lets CheckDynamicFields and CheckBreakFields
 * insert extra rows for added or split text. It then expands items that have several medicine
 * batches or weapon entries into one row per entry and stores the result in allItems.
 * GenerateXmlData reads allItems one slice at a time and carries its position between calls
 * through its ref index argument. Each row's first dynamic field is a DET_PROD_LINE marker, and a
 * value starting with two dashes marks the row that closes an item's group; every expanding step
 * moves that marker to the last row it adds.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Collections;
using System.Xml;
using System.Text;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.DataServices.XmlData.Engines.NFe;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200;
using System.Collections.Generic;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.NFe 
{
    public class NFeItemManager200 : NFeAbstractManager200 
    {
        /// <summary>
        /// Settings for the current Execute run. The row-building steps read it, so it must be set
        /// before any of them run.
        /// </summary>
        private NFeXmlDataParameters _convert;
        /// <summary>
        /// Stays null until the first Execute and is reused as the same list object afterwards.
        /// GenerateXmlData reads its rows by position.
        /// </summary>
        public List<NFeFullItem200VO> allItems;
        /// <summary>
        /// Variable values from DynamicItensXml, grouped by the text of their Number element.
        /// </summary>
        private IDictionary<string, List<VariableItem>> _variablesItens;
        /// <summary>
        /// Position of the next row GenerateXmlData will write. Execute resets it to zero and each
        /// page advances it.
        /// </summary>
        private int startIndex;

        /// <summary>
        /// The reflection walks look up ArrayList fields here by field name to get the element type
        /// they instantiate.
        /// </summary>
        public override IDictionary<string, Type> ArrayListTypes
        {
            get { return NFe200Mapper.ItemManagerArrayListTypes; }
        }

        public override IDictionary<string, string> Attributes
        {
            get { return NFe200Mapper.ItemManagerAttributes; }
        }

        public override IDictionary<string, Hashtable> CodeFields
        {
            get { return this._codeFields; }
        }

        private IDictionary<string, Hashtable> _codeFields = new Dictionary<string, Hashtable>();

        public NFeItemManager200(ConversionEngineNFe200 engine) : base(engine)
        {
        }

        /// <summary>
        /// Lazily built cache of the dashed line. An empty value means it has not been built yet.
        /// </summary>
        private string _blankLineValue = string.Empty;
        /// <summary>
        /// These three tables are keyed by upper-cased names. Execute clears them and
        /// GetDynamicFieldsVOs fills them.
        /// </summary>
        private Hashtable hashDynamicField = new Hashtable();
        private Hashtable hashReplicateField = new Hashtable();
        private Hashtable hashBreakField = new Hashtable();

        /// <summary>
        /// Rebuilds the rows for one document from scratch. The hash tables and startIndex are
        /// reset first so that nothing from an earlier run carries over. Rows pass through the
        /// dynamic and break passes only when dynamic fields are configured, and then always
        /// through the summary, batch and weapon expansion loop.
        /// </summary>
        public void Execute(XDocument xDoc, IDictionary<string, List<AdditionalField>> additional, NFeXmlDataParameters convert)
        {
            this._convert = convert;
            startIndex = 0;
            hashBreakField.Clear();
            hashDynamicField.Clear();
            hashReplicateField.Clear();
            List<NFeFullItem200VO> items = new List<NFeFullItem200VO>();
            Type itemType = typeof(NFeDet200VO);
            // Each det element yields one row, in document order, and i counts them from zero.
            var xItems = xDoc.FindElement("infNFe").FindChildren("det");
            var i = 0;
            foreach (var x in xItems)
            {
                var nfFullItem = new NFeFullItem200VO();
                var dynamicField = new NFeDynamicField200VO();
                // Every row gets a DET_PROD_LINE field. A value of dashes from GetBlankLineValue
                // is what later steps test with StartsWith("--") to find the row that closes an
                // item's group.
                dynamicField.name = "DET_PROD_LINE";
                if (convert.CreateAllProductsLine)
                {
                    dynamicField.value = GetBlankLineValue();
                }
                else if (x.ToString().Contains("infAdProd"))
                {
                    dynamicField.value = GetBlankLineValue();
                }
                // The marker is added to prod.dynamicField only after ProcessType has handled the
                // det element. Later code reads the marker as dynamicField[0].
                this.ProcessType(itemType, itemType.Name, nfFullItem.Item, x);

                // Additional fields are keyed by the zero-based position padded to five digits, so
                // the fourth det (i = 3) looks up "00003".
                var iteratorIndex = i.ToString().PadLeft(5, '0');
                List<AdditionalField> add;
                if (additional.TryGetValue(iteratorIndex, out add))
                {
                    nfFullItem.Additionals.AddRange(add);
                }
                nfFullItem.Item.prod.dynamicField.Add(dynamicField);
                items.Add(nfFullItem);
                i++;
            }

            // allItems is emptied here because only the loop below fills it.
            if (allItems != null)
            {
                allItems.Clear();
            }
            else
            {
                allItems = new List<NFeFullItem200VO>();
            }

            // This call must follow the assignment of _convert. It fills _variablesItens, which
            // CheckDynamicFields reads by item position.
            LoadVariablesItens();
            if (_convert.DynamicField != null && _convert.DynamicField.Fields.Count > 0)
            {
                // The order of these calls matters. GetDynamicFieldsVOs fills the three hash
                // tables that both passes read, and CheckBreakFields works on the rows
                // CheckDynamicFields produced. Both passes replace items through ref.
                GetDynamicFieldsVOs();
                CheckDynamicFields(ref items);
                CheckBreakFields(ref items);
            }

            foreach(var nf in items)
            {
                // A summary row is added only when medical data is not ignored, the summary option
                // is on and the item has at least two batches. It goes into allItems ahead of the
                // item's own row.
                if (!_convert.IgnoreMedicalData && nf.Item.prod.med != null && nf.Item.prod.med.Count > 1 && _convert.UseMedicalSummaryLine)
                {
                    // The summary copy drops its dashed marker, because the item's batch rows
                    // follow it, and it loses all batches. When med.vPMC is clearable, it keeps
                    // one placeholder batch that carries only the first batch's vPMC.
                    var summaryItem = (NFeFullItem200VO) nf.Clone();
                    if (((NFeDynamicField200VO)summaryItem.Item.prod.dynamicField[0]).value.StartsWith("--"))
                    {
                        ((NFeDynamicField200VO)summaryItem.Item.prod.dynamicField[0]).value = "";
                    }
                    summaryItem.Item.prod.med.Clear();
                    if (_convert.ClearableFields != null && _convert.ClearableFields.ClearAbleFieldsEIds.Contains("med.vPMC"))
                    {
                        var dummyMed = new NFeMed200VO();
                        dummyMed.vPMC = ((NFeMed200VO)nf.Item.prod.med[0]).vPMC;
                        summaryItem.Item.prod.med.Add(dummyMed);
                    }
                    allItems.Add(summaryItem);
                }
                // The item's row is appended before ReplicateMedicalData and ReplicateWeaponData
                // run, because both treat the last entry of allItems as the row that comes before
                // each copy they add.
                allItems.Add(nf);
                var actualItem = nf.Item;
                if (!_convert.IgnoreMedicalData)
                {
                    ReplicateMedicalData(nf, actualItem);
                }

                ReplicateWeaponData(nf, actualItem);
            }
        }

        /// <summary>
        /// Builds the line once and returns the cached string on later calls. The loop runs for i =
        /// 0 through 420, so the line is 421 dashes.
        /// </summary>
        public string GetBlankLineValue()
        {
            if (_blankLineValue.Length == 0)
            {
                for (int i = 0; i <= 420; i++)
                {
                    _blankLineValue += "-";
                }
            }
            return _blankLineValue;
        }

        /// <summary>
        /// With two or more weapon entries, the item is split into one row per entry. The original
        /// row keeps entry 0, and the copies, appended in order, hold entries 1 onward. With three
        /// entries this gives: original with entry 0, copy with entry 1, copy with entry 2.
        /// ClearActualItemValues runs on every row except the last copy. The dashed marker is
        /// cleared on each row that gets another row after it and on the original, and it is set on
        /// the last copy when the item had it.
        /// </summary>
        private void ReplicateWeaponData(NFeFullItem200VO fullItem, NFeDet200VO actualItem)
        {
            if (actualItem.prod.arma != null && actualItem.prod.arma.Count > 1)
            {
                bool showBlankLineInLastItem = ((NFeDynamicField200VO)fullItem.Item.prod.dynamicField[0]).value.StartsWith("--");
                // The entries are copied out and the item's list is emptied before cloning, so
                // each clone starts from a row with no weapons and receives exactly one.
                var meds = new ArrayList(actualItem.prod.arma);
                actualItem.prod.arma.Clear();
                for (int i = 1; i < meds.Count; i++)
                {
                    var medicalData = (NFeArma200VO)meds[i];
                    var newItemForThisMed = (NFeFullItem200VO)fullItem.Clone();
                    // Before a copy is appended, the row that is currently last loses its dashed
                    // marker, which keeps the marker on the group's final row.
                    if (((NFeDynamicField200VO)allItems[allItems.Count - 1].Item.prod.dynamicField[0]).value.StartsWith("--"))
                    {
                        ((NFeDynamicField200VO)allItems[allItems.Count - 1].Item.prod.dynamicField[0]).value = "";
                    }
                    newItemForThisMed.Item.prod.arma.Add(medicalData);
                    allItems.Add(newItemForThisMed);
                    // Only the copy made for the last entry (i = meds.Count - 1) keeps its values.
                    if (i < meds.Count - 1)
                    {
                        ClearActualItemValues(newItemForThisMed.Item);
                    }
                }

                if (((NFeDynamicField200VO)actualItem.prod.dynamicField[0]).value.StartsWith("--"))
                {
                    ((NFeDynamicField200VO)actualItem.prod.dynamicField[0]).value = "";
                }
                if (showBlankLineInLastItem)
                {
                    ((NFeDynamicField200VO)allItems[allItems.Count - 1].Item.prod.dynamicField[0]).value = GetBlankLineValue();
                }
                // Entry 0 goes back on the original row only after the loop, and that row's values
                // are always cleared.
                actualItem.prod.arma.Add(meds[0]);
                ClearActualItemValues(actualItem);
            }
        }

        /// <summary>
        /// Splits the item the same way as ReplicateWeaponData, one row per batch, and sets each
        /// row's qCom to that batch's qLote. Which row keeps its values depends on the options.
        /// With neither UseMedicalSummaryLine nor IgnoreFirstMedicalLine, the last copy keeps
        /// values and additional fields. With IgnoreFirstMedicalLine alone, the original row keeps
        /// values but no additional fields. With UseMedicalSummaryLine, every batch row is cleared
        /// and the values remain on the summary row that Execute added.
        /// </summary>
        private void ReplicateMedicalData(NFeFullItem200VO fullItem, NFeDet200VO actualItem)
        {
            if (actualItem.prod.med != null && actualItem.prod.med.Count > 1)
            {
                bool showBlankLineInLastItem = ((NFeDynamicField200VO)fullItem.Item.prod.dynamicField[0]).value.StartsWith("--");
                var meds = new ArrayList(actualItem.prod.med);
                actualItem.prod.med.Clear();
                for (int i = 1; i < meds.Count; i++)
                {
                    var medicalData = (NFeMed200VO)meds[i];
                    var newItemForThisMed = (NFeFullItem200VO)fullItem.Clone();
                    if (((NFeDynamicField200VO)allItems[allItems.Count - 1].Item.prod.dynamicField[0]).value.StartsWith("--"))
                    {
                        ((NFeDynamicField200VO)allItems[allItems.Count - 1].Item.prod.dynamicField[0]).value = "";
                    }
                    allItems.Add(newItemForThisMed);
                    newItemForThisMed.Item.prod.qCom = medicalData.qLote;
                    newItemForThisMed.Item.prod.med.Add(medicalData);
                    // A copy has its values and additional fields cleared unless it holds the last
                    // batch and neither option is set.
                    if (_convert.UseMedicalSummaryLine || _convert.IgnoreFirstMedicalLine  || i < meds.Count -1)
                    {
                        newItemForThisMed.Additionals.Clear();
                        ClearActualItemValues(newItemForThisMed.Item);
                    }
                }

                if (((NFeDynamicField200VO)actualItem.prod.dynamicField[0]).value.StartsWith("--"))
                {
                    ((NFeDynamicField200VO)actualItem.prod.dynamicField[0]).value = "";
                }
                if (showBlankLineInLastItem)
                {
                    ((NFeDynamicField200VO)allItems[allItems.Count - 1].Item.prod.dynamicField[0]).value = GetBlankLineValue();
                }
                // The first batch is restored on the original row after the loop, with qCom taken
                // from its qLote. For batches with qLote 10 and 5, the original row shows 10 and
                // the copy shows 5.
                var firstMedicalData = (NFeMed200VO)meds[0];
                actualItem.prod.qCom = firstMedicalData.qLote;
                actualItem.prod.med.Add(meds[0]);
                // The original row's additional fields are cleared under every option, so only a
                // last copy left uncleared in the loop still carries them.
                fullItem.Additionals.Clear();
                // Values stay on this row only when IgnoreFirstMedicalLine is set without
                // UseMedicalSummaryLine.
                if (!_convert.IgnoreFirstMedicalLine || _convert.UseMedicalSummaryLine)
                {
                    ClearActualItemValues(actualItem);
                }
            }
        }

        /// <summary>
        /// When ClearableFields is configured, its ids decide what ClearFields blanks. Otherwise a
        /// fixed set is blanked: vUnCom, vDesc, vProd, pICMS on each ICMS variant that is present,
        /// and pIPI.
        /// </summary>
        private void ClearActualItemValues(NFeDet200VO actualItem)
        {
            if(_convert.ClearableFields != null)
            {
                ClearFields(typeof(NFeDet200VO), actualItem, _convert.ClearableFields.ClearAbleFieldsEIds, String.Empty, null);
            }
            else
            {
                actualItem.prod.vUnCom = string.Empty;
                actualItem.prod.vDesc = string.Empty;
                actualItem.prod.vProd = string.Empty;
                if (actualItem.imposto.ICMS != null)
                {
                    ClearICMSValues(actualItem.imposto.ICMS.ICMS00);
                    ClearICMSValues(actualItem.imposto.ICMS.ICMS10);
                    ClearICMSValues(actualItem.imposto.ICMS.ICMS20);
                    ClearICMSValues(actualItem.imposto.ICMS.ICMS51);
                    ClearICMSValues(actualItem.imposto.ICMS.ICMS70);
                    ClearICMSValues(actualItem.imposto.ICMS.ICMS90);
                    ClearICMSValues(actualItem.imposto.ICMS.ICMSPart);
                    ClearICMSValues(actualItem.imposto.ICMS.ICMSSN900);
                }
                if (actualItem.imposto.IPI != null && actualItem.imposto.IPI.IPITrib != null)
                {
                    actualItem.imposto.IPI.IPITrib.pIPI = string.Empty;
                }
            }
        }

        /// <summary>
        /// Walks the public fields of type by reflection and blanks each string field whose dotted
        /// id is listed. Class and list fields are entered only when their own name is listed. So
        /// "prod" together with "prod.vProd" blanks vProd, while "prod.vProd" alone does nothing.
        /// At the root, parentName is empty, so a bare id such as "infAdProd" matches a root string
        /// field.
        /// </summary>
        private void ClearFields(Type type, object obj, List<string> clearableFieldsIds, string parentName, string grandpaName)
        {
            foreach (FieldInfo fieldInfo in type.GetFields())
            {
                if (fieldInfo.FieldType == typeof(string))
                {
                    // When the parent's name begins with the grandparent's name, the grandparent's
                    // name is used as the prefix. Strings inside ICMS00, which is reached from
                    // ICMS, therefore match "ICMS.pICMS", so one id covers every ICMS variant.
                    string name = (!string.IsNullOrEmpty(grandpaName) && parentName.StartsWith(grandpaName) ? grandpaName : parentName);
                    if (clearableFieldsIds.Contains(name + "." + fieldInfo.Name) || (string.IsNullOrEmpty(name) && clearableFieldsIds.Contains(fieldInfo.Name)))
                    {
                        fieldInfo.SetValue(obj, string.Empty);
                    }
                }
                else if (fieldInfo.FieldType == typeof(ArrayList))
                {
                    // List fields are matched by their bare name, and each element is walked with
                    // the list name as its prefix. So "med" together with "med.vPMC" blanks vPMC
                    // in every batch.
                    if (clearableFieldsIds.Contains(fieldInfo.Name))
                    {
                        var arrayList = (ArrayList)fieldInfo.GetValue(obj);
                        if (arrayList.Count > 0)
                        {
                            foreach (object o in arrayList)
                            {
                                ClearFields(o.GetType(), o, clearableFieldsIds, fieldInfo.Name, null);
                            }
                        }
                    }
                }
                else if (fieldInfo.FieldType.IsClass)
                {
                    object o = fieldInfo.GetValue(obj);
                    if(o != null)
                    {
                        // A class field whose name begins with its parent's name is matched by the
                        // parent's name, so inside ICMS the ICMS00 field is entered when "ICMS" is
                        // listed. Other class fields need their own name listed, for example
                        // "imposto" and then "ICMS" to reach ICMS from the root.
                        string name = (!string.IsNullOrEmpty(parentName) && fieldInfo.Name.StartsWith(parentName) ? parentName : fieldInfo.Name);
                        if(clearableFieldsIds.Contains(name))
                        {
                            ClearFields(fieldInfo.FieldType, o, clearableFieldsIds, fieldInfo.Name, parentName);
                        }
                    }
                    
                }
            }
        }

        /// <summary>
        /// Blanks pICMS on whichever ICMS variant object is passed in. Null and any other type are
        /// left untouched.
        /// </summary>
        private void ClearICMSValues(object icms)
        {
            if(icms == null)
            {
                return;
            }

            if (icms is NFeICMS00200VO)
            {
                ((NFeICMS00200VO)icms).pICMS = String.Empty;
            }
            else if (icms is NFeICMS10200VO)
            {
                ((NFeICMS10200VO)icms).pICMS = string.Empty;
            }
            else if (icms is NFeICMS20200VO)
            {
                ((NFeICMS20200VO)icms).pICMS = string.Empty;
            }
            else if (icms is NFeICMS51200VO)
            {
                ((NFeICMS51200VO)icms).pICMS = string.Empty;
            }
            else if (icms is NFeICMS70200VO)
            {
                ((NFeICMS70200VO)icms).pICMS = string.Empty;
            }
            else if (icms is NFeICMS90200VO)
            {
                ((NFeICMS90200VO)icms).pICMS = string.Empty;
            }
            else if (icms is NFeICMSPart200VO)
            {
                ((NFeICMSPart200VO)icms).pICMS = string.Empty;
            }
            else if (icms is NFeICMSSN900200VO)
            {
                ((NFeICMSSN900200VO)icms).pICMS = string.Empty;
            }
        }

        /// <summary>
        /// Writes one page's slice of allItems into sb. The slice covers rows from startIndex up to
        /// startIndex + min(allItems.Count, maxOccurs) - 1, skipping indexes past the end, and each
        /// row is numbered from zero within the page. The position advances by maxOccurs whatever
        /// was drawn and is handed back through index, and the return value says whether rows
        /// remain. With 25 rows and maxOccurs 10, calls at 0, 10 and 20 draw 10, 10 and 5 rows and
        /// return true, true and false.
        /// </summary>
        public bool GenerateXmlData(int maxOccurs, StringBuilder sb, int maxItemsInFirstPageDuplex, ref int index, bool useNewDuplexConfig, bool versoPage)
        {

            startIndex = index;
            // The count is capped by the total number of rows, not by the number left, so the i <
            // allItems.Count check below is what handles the last, partial page.
            var itensToDraw = allItems.Count < maxOccurs ? allItems.Count : maxOccurs;
            var itensAmount = 0;

            for (int i = startIndex; i < itensToDraw + startIndex; i++)
            {
                if (i < this.allItems.Count)
                {
                    itensAmount++;
                    var fullItem = allItems[i];
                    NFeDet200VO nfeItem = fullItem.Item;
                    // The det object's fields are written first, then its additional fields, then
                    // its dynamic fields, all under the same page-relative number i - startIndex.
                    ProcessGenerateType(nfeItem.GetType(), string.Empty, "det", nfeItem, sb, i - startIndex, -1);
                    foreach (AdditionalField field in fullItem.Additionals)
                    {
                        var indexOfPoint = field.Name.IndexOf(".");
                        // Keeps only the part of the name before the first dot. The change is
                        // written back to the field, so the shortened name stays on the object
                        // and a later pass (the next formulary) finds no dot and leaves it.
                        if (indexOfPoint > -1)
                            field.Name = field.Name.Substring(0, indexOfPoint);
                        GetRegisterValue(sb, field.Name, field.Value, i - startIndex);
                    }

                    foreach(NFeDynamicField200VO dynamicFieldData in fullItem.Item.prod.dynamicField)
                    {
                        GetRegisterValue(sb, dynamicFieldData.name, dynamicFieldData.value, i - startIndex);
                    }
                }
            }

            // The position advances by maxOccurs even on a partial page, so after the last page
            // index points past the end.
            this.startIndex += maxOccurs;
            index = this.startIndex;
            // Marca 'CONTINUA NO VERSO' qdo gerando XML do Anverso da Danfe
            if ((maxItemsInFirstPageDuplex > 0 && itensAmount > maxItemsInFirstPageDuplex) || (useNewDuplexConfig && !versoPage && allItems.Count > startIndex))
            {
                // The message is written with row number -1, which keeps it outside the item rows.
                // It is added when the page drew more rows than a positive
                // maxItemsInFirstPageDuplex allows, or, under the new duplex settings on a front
                // page, when rows remain after this one.
                GetRegisterValue(sb, "MSG_CONTINUA", "CONTINUA NO VERSO", -1);
            }
            return (this.allItems.Count > this.startIndex);
        }

        /// <summary>
        /// Parses DynamicItensXml into lists of VariableItem grouped by Number, keeping document
        /// order within each group. Null or empty XML leaves the dictionary empty. The expected
        /// shape is a root element holding item elements, each with three child elements read in
        /// order as Number, Name and Value. The child element names are not checked.
        /// </summary>
        public void LoadVariablesItens()
        {
            if (this._variablesItens != null)
            {
                this._variablesItens.Clear();
            }
            else
            {
                this._variablesItens = new Dictionary<string, List<VariableItem>>();
            }

            if (!string.IsNullOrEmpty(_convert.DynamicItensXml))
            {
                using (XmlTextReader xtr = new XmlTextReader(new System.IO.StringReader(_convert.DynamicItensXml)))
                {
                    // Setting XmlResolver to null stops the reader from resolving external
                    // resources the text refers to. Dropping whitespace nodes makes the reads
                    // below land on elements.
                    xtr.XmlResolver = null;
                    xtr.WhitespaceHandling = WhitespaceHandling.None;
                    // The first Read moves onto the first node, normally the root element, so the
                    // Read in the loop lands on the first item.
                    xtr.Read();

                    while (xtr.Read())
                    {
                        // ReadStartElement throws on any node that is not an item start tag, such
                        // as the root or a closing tag, and the empty catch skips that node. An
                        // item whose children cannot be read is dropped the same way, before it is
                        // stored.
                        try
                        {
                            xtr.ReadStartElement("item");
                            var variableItem = new VariableItem();
                            variableItem.Number = xtr.ReadElementContentAsString();
                            variableItem.Name = xtr.ReadElementContentAsString();
                            variableItem.Value = xtr.ReadElementContentAsString();
                            // Several items may share a Number. They are appended to that Number's
                            // list in the order they were read.
                            if (!this._variablesItens.ContainsKey(variableItem.Number))
                            {
                                var li = new List<VariableItem>();
                                li.Add(variableItem);
                                this._variablesItens[variableItem.Number] = li;
                            }
                            else
                            {
                                var li = _variablesItens[variableItem.Number];
                                li.Add(variableItem);
                                this._variablesItens[variableItem.Number] = li;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        #region Dynamic Field
        /// <summary>
        /// Sorts the configured fields into the three hash tables by runtime type, keyed in upper
        /// case: dynamic fields by FieldName, and replicate and break fields by FieldPDF. A later
        /// field with the same key replaces the earlier one, and fields of any other type are
        /// ignored.
        /// </summary>
        private void GetDynamicFieldsVOs()
        {
            foreach(var field in _convert.DynamicField.Fields)
            {
                if(field is DynamicField)
                {
                    var dynamicField = (DynamicField) field;
                    this.hashDynamicField[dynamicField.FieldName.ToUpper()] = dynamicField;
                }
                else if (field is ReplicateField)
                {
                    var replicateField = (ReplicateField)field;
                    this.hashReplicateField[replicateField.FieldPDF.ToUpper()] = replicateField;
                }
                else if (field is BreakField)
                {
                    var breakField = (BreakField)field;
                    this.hashBreakField[breakField.FieldPDF.ToUpper()] = breakField;
                }
            }
        }

        /// <summary>
        /// Builds a new row list in which each item's row may be followed by extra rows carrying
        /// dynamic field values from _variablesItens. The values are looked up by the item's
        /// unpadded position, so the fourth item uses "3". dummyFullItem collects values that do
        /// not go on an existing row. It is appended at the end of the item's group after the
        /// previous last row loses its dashed marker.
        /// </summary>
        private void CheckDynamicFields(ref List<NFeFullItem200VO> items)
        {
            List<NFeFullItem200VO> newDetTag = new List<NFeFullItem200VO>();
            for (int i = 0; i < items.Count; i++)
            {
                newDetTag.Add(items[i]);
                int current = newDetTag.Count - 1;
                if (this._variablesItens.ContainsKey(i.ToString()))
                {
                    var variablesItensForThisItem = this._variablesItens[i.ToString()];
                    NFeFullItem200VO dummyFullItem = new NFeFullItem200VO();
                    IDictionary fieldsAlreadyUsed = new Dictionary<string, bool>();
                    foreach (var variableItem in variablesItensForThisItem)
                    {
                        // Variables whose Name, in upper case, has no DynamicField are skipped,
                        // because a missing Hashtable key yields null.
                        DynamicField dynamicField = (DynamicField)this.hashDynamicField[variableItem.Name.ToUpper()];
                        if (dynamicField != null)
                        {
                            var dynamicFieldVO = new NFeDynamicField200VO();
                            dynamicFieldVO.name = dynamicField.FieldPDF;
                            dynamicFieldVO.value = variableItem.Value;
                            if (dynamicField.BeginInLine)
                            {
                                if (dynamicField.MultipleLines)
                                {
                                    bool isFirstLine = true;
                                    // For in-line multi-line fields, the first piece goes on the
                                    // list's current last row. Each later piece is added to
                                    // dummyFullItem, which receives replicated values from the
                                    // item each time.
                                    foreach (var line in SplitText(dynamicFieldVO.value, dynamicField))
                                    {
                                        if (isFirstLine)
                                        {
                                            newDetTag[newDetTag.Count - 1].Item.prod.dynamicField.Add(line);
                                            isFirstLine = false;
                                        }
                                        else
                                        {
                                            dummyFullItem.Item.prod.dynamicField.Add(line);
                                            CheckReplicateField(dummyFullItem.Item.GetType(), items[i], "det", dummyFullItem.Item);
                                        }
                                    }
                                }
                                else
                                {
                                    // Uses index current of the new list, which is the item's own
                                    // row even after extra rows were inserted before it.
                                    newDetTag[current].Item.prod.dynamicField.Add(dynamicFieldVO);
                                }
                            }
                            else
                            {
                                // Fields that are not in line give each split piece a row of its
                                // own, and each such row starts with a separator field. Rows
                                // already created for this item at the same offset are reused, in
                                // which case only the piece is added to them.
                                if (dynamicField.MultipleLines)
                                {
                                    var createNewLine = true;
                                    var displacement = 1;
                                    foreach (var line in SplitText(dynamicFieldVO.value, dynamicField))
                                    {
                                        // The first piece reuses the dummy created for this item
                                        // if it is still there, so anything already collected on
                                        // it shares the first extra row. Every later piece starts
                                        // a fresh row.
                                        if (!createNewLine || dummyFullItem == null)
                                        {
                                            dummyFullItem = new NFeFullItem200VO();
                                        }
                                        NFeDynamicField200VO blankLine = new NFeDynamicField200VO();
                                        blankLine.name = "DET_PROD_LINE";
                                        blankLine.value = this.GetBlankLineValue();
                                        dummyFullItem.Item.prod.dynamicField.Add(blankLine);
                                        dummyFullItem.Item.prod.dynamicField.Add(line);
                                        CheckReplicateField(dummyFullItem.Item.GetType(), items[i], "det", dummyFullItem.Item);

                                        // The row that is currently last gives up its dashed
                                        // marker before a piece is placed after it.
                                        if (((NFeDynamicField200VO)newDetTag[newDetTag.Count - 1].Item.prod.dynamicField[0]).value.StartsWith("--"))
                                        {
                                            ((NFeDynamicField200VO)newDetTag[newDetTag.Count - 1].Item.prod.dynamicField[0]).value = "";
                                        }

                                        // For a value split into three pieces with no extra rows
                                        // yet, the pieces fill rows current + 1, current + 2 and
                                        // current + 3. A second such field for the same item then
                                        // adds its pieces to those same rows and extends the list
                                        // only if it has more pieces. A dummy built for a reused
                                        // row is dropped.
                                        if ((current + displacement) < newDetTag.Count)
                                        {
                                            newDetTag[current + displacement].Item.prod.dynamicField.Add(line);
                                        }
                                        else 
                                        {
                                            newDetTag.Add(dummyFullItem);
                                        }
                                        displacement++;
                                        // Setting the dummy to null means the check after the
                                        // variables loop appends nothing more for this field.
                                        dummyFullItem = null;
                                        createNewLine = false;
                                    }
                                }
                                else
                                {
                                    // The first not-in-line single value with a given name goes on
                                    // the pending dummy if there is one, otherwise on the list's
                                    // last row.
                                    if (!fieldsAlreadyUsed.Contains(dynamicFieldVO.name))
                                    {
                                        fieldsAlreadyUsed.Add(dynamicFieldVO.name, true);
                                        if (dummyFullItem == null)
                                        {
                                            newDetTag[newDetTag.Count - 1].Item.prod.dynamicField.Add(dynamicFieldVO);
                                        }
                                        else
                                        {
                                            dummyFullItem.Item.prod.dynamicField.Add(dynamicFieldVO);
                                        }
                                    }
                                    else
                                    {
                                        // A repeated name starts a new row. The current last row
                                        // is replaced by a clone without its dashed marker, and a
                                        // copy of the dummy is appended. The dummy's newest field
                                        // is then swapped for the new value, so the dummy carries
                                        // on as the next pending row.
                                        var newItem = (NFeFullItem200VO)newDetTag[newDetTag.Count - 1].Clone();
                                        if (((NFeDynamicField200VO)newItem.Item.prod.dynamicField[0]).value.StartsWith("--"))
                                        {
                                            ((NFeDynamicField200VO)newItem.Item.prod.dynamicField[0]).value = "";
                                        }
                                        newDetTag[newDetTag.Count - 1] = newItem;
                                        newDetTag.Add((NFeFullItem200VO)dummyFullItem.Clone());
                                        dummyFullItem.Item.prod.dynamicField.RemoveAt(dummyFullItem.Item.prod.dynamicField.Count - 1);
                                        dummyFullItem.Item.prod.dynamicField.Add(dynamicFieldVO);
                                    }
                                    if (dummyFullItem != null)
                                    {
                                        CheckReplicateField(dummyFullItem.Item.GetType(), items[i], "det", dummyFullItem.Item);
                                    }
                                }
                            }
                        }
                    }

                    // A pending dummy that holds fields is closed off as the group's last row,
                    // with its dashed field appended after its values. The row before it loses its
                    // marker through a clone.
                    if (dummyFullItem != null && dummyFullItem.Item.prod.dynamicField.Count > 0)
                    {
                        var newItem = (NFeFullItem200VO)newDetTag[newDetTag.Count - 1].Clone();
                        if (((NFeDynamicField200VO)newItem.Item.prod.dynamicField[0]).value.StartsWith("--"))
                        {
                            ((NFeDynamicField200VO)newItem.Item.prod.dynamicField[0]).value = "";
                        }
                        newDetTag[newDetTag.Count - 1] = newItem;
                        var emptyLine = new NFeDynamicField200VO();
                        emptyLine.name = "DET_PROD_LINE";
                        emptyLine.value = this.GetBlankLineValue();
                        dummyFullItem.Item.prod.dynamicField.Add(emptyLine);
                        newDetTag.Add(dummyFullItem);
                    }
                }
            }

            // The caller's list is replaced through ref. Items that have no variables pass through
            // as the same objects.
            items = newDetTag;
        }

        /// <summary>
        /// Walks the public fields of the given row and, for each string field whose key is listed
        /// as a replicate field, copies the value with the same key from originalItem. Keys join
        /// the field path with underscores and are compared in upper case, so xProd under prod
        /// under det is checked as DET_PROD_XPROD. Null class fields on the row are given new
        /// instances during the walk.
        /// </summary>
        protected void CheckReplicateField(Type itemType, NFeFullItem200VO originalItem, string parentName, object obj)
        {
            foreach (FieldInfo fieldInfo in itemType.GetFields())
            {
                if (fieldInfo.FieldType == typeof(string))
                {
                    if (this.hashReplicateField.ContainsKey(parentName.ToUpper() + "_" + fieldInfo.Name.ToUpper()))
                    {
                        fieldInfo.SetValue(obj, this.GetReplicatedValue(originalItem.Item.GetType(), "det", originalItem.Item, parentName + "_" + fieldInfo.Name.ToUpper()));
                    }
                }
                else if (fieldInfo.FieldType == typeof(ArrayList))
                {
                    string csTypeName = this.ArrayListTypes[fieldInfo.Name].FullName;
                    object fieldObj = this._assembly.CreateInstance(csTypeName);
                    this.CheckReplicateField(fieldInfo.FieldType, originalItem, parentName + "_" + fieldInfo.Name, fieldObj);
                }
                else if (fieldInfo.FieldType.IsClass)
                {
                    object fieldObj = fieldInfo.GetValue(obj);
                    if (fieldObj == null)
                    {
                        fieldObj = _assembly.CreateInstance(fieldInfo.FieldType.FullName);
                        fieldInfo.SetValue(obj, fieldObj);
                    }
                    this.CheckReplicateField(fieldInfo.FieldType, originalItem, parentName + "_" + fieldInfo.Name, fieldObj);
                }
            }
        }

        /// <summary>
        /// Searches the given object's fields depth-first for the string field whose underscored
        /// path equals tagName, ignoring case, and returns its text. The search stops at the first
        /// class field that yields non-empty text, and the result is empty when nothing matches.
        /// Null class fields on the searched object are filled with new instances along the way, so
        /// the search also changes that object.
        /// </summary>
        private string GetReplicatedValue(Type itemType, string parentName, object obj, string tagName)
        {
            var value = "";
            foreach (FieldInfo fieldInfo in itemType.GetFields())
            {
                if (fieldInfo.FieldType == typeof(string))
                {
                    if ((parentName.ToUpper() + "_" + fieldInfo.Name.ToUpper()) == tagName.ToUpper())
                    {
                        return fieldInfo.GetValue(obj).ToString();
                    }
                }
                else if (fieldInfo.FieldType == typeof(ArrayList))
                {
                    string csTypeName = this.ArrayListTypes[fieldInfo.Name].FullName;
                    object fieldObj = this._assembly.CreateInstance(csTypeName);
                    this.GetReplicatedValue(fieldInfo.FieldType, parentName + "_" + fieldInfo.Name, fieldObj, tagName);
                }
                else if (fieldInfo.FieldType.IsClass)
                {
                    object fieldObj = fieldInfo.GetValue(obj);
                    if (fieldObj == null)
                    {
                        fieldObj = _assembly.CreateInstance(fieldInfo.FieldType.FullName);
                        fieldInfo.SetValue(obj, fieldObj);
                    }
                    value = this.GetReplicatedValue(fieldInfo.FieldType, parentName + "_" + fieldInfo.Name, fieldObj, tagName);
                    if (value.Length > 0)
                    {
                        break;
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// Runs only when break fields exist. Each item's row is followed by any rows
        /// CheckBreakFieldValues adds for text that is too long or contains break characters. When
        /// merging is allowed, those added rows absorb the input items that follow. Each absorbed
        /// item hands its prod and imposto to one added row, and the outer loop then skips that
        /// item.
        /// </summary>
        private void CheckBreakFields(ref List<NFeFullItem200VO> items)
        {
            if (this.hashBreakField.Count > 0)
            {
                List<NFeFullItem200VO> newDetTag = new List<NFeFullItem200VO>();
                var mergeWithProdComplement = AllowMergeWithInfAdProd(items);
                for (int i = 0; i < items.Count; i++)
                {
                    var item = items[i];
                    newDetTag.Add(item);
                    // Both values hold the row count just after the item's row, which is one past
                    // its index. current moves during the merge, while lastContentOfLastItem stays
                    // fixed to show whether rows were added.
                    var lastContentOfLastItem = newDetTag.Count;
                    var current = newDetTag.Count;
                    CheckBreakFieldValues(item.Item.GetType(), "det", item.Item, item, newDetTag);
                    var totalLinhasItem = newDetTag.Count;
                    // Merging happens only if rows were added and the list's last row does not
                    // carry a dashed marker.
                    if (mergeWithProdComplement && current != totalLinhasItem && !((NFeDynamicField200VO)newDetTag[newDetTag.Count - 1].Item.prod.dynamicField[0]).value.StartsWith("--"))
                    {
                        var hasInfAdProd = items.Count > (i + 1);
                        var showBlankLineInEnd = false;
                        // For example, with two added rows and items 4 and 5 following item 3,
                        // item 4's data moves into the first added row and item 5's into the
                        // second. The loop stops early at the end of the input, or right after
                        // absorbing an item whose marker is dashed.
                        while (hasInfAdProd && current < totalLinhasItem)
                        {
                            current++;
                            i++;
                            var newFullItem = items[i];
                            showBlankLineInEnd = ((NFeDynamicField200VO)newFullItem.Item.prod.dynamicField[0]).value.StartsWith("--");
                            // The row's dynamic field list is first assigned to the item's prod,
                            // and that prod is then moved onto the row. As a result the row gets
                            // the item's product and tax data while keeping its own dynamic
                            // fields.
                            newFullItem.Item.prod.dynamicField = newDetTag[current - 1].Item.prod.dynamicField;
                            newDetTag[current - 1].Item.imposto = newFullItem.Item.imposto;
                            newDetTag[current - 1].Item.prod = newFullItem.Item.prod;
                            hasInfAdProd = (items.Count > (i + 1) && !showBlankLineInEnd);
                        }

                        // A dashed marker from the last absorbed item is carried over to the
                        // list's last row.
                        if (showBlankLineInEnd)
                        {
                            ((NFeDynamicField200VO)newDetTag[newDetTag.Count - 1].Item.prod.dynamicField[0]).value = this.GetBlankLineValue();
                        }
                    }
                    // Without CreateAllProductsLine, any item that gained rows gets the dashed
                    // line on its last row, whether or not it had one before.
                    if (!_convert.CreateAllProductsLine && lastContentOfLastItem != newDetTag.Count)
                    {
                        ((NFeDynamicField200VO)newDetTag[newDetTag.Count - 1].Item.prod.dynamicField[0]).value = this.GetBlankLineValue();
                    }
                }
                foreach(var item in newDetTag)
                {
                    // infAdProd is blanked on every row that also has xProd, so only rows without
                    // a product description keep it.
                    if(!String.IsNullOrEmpty(item.Item.infAdProd) && !String.IsNullOrEmpty(item.Item.prod.xProd))
                    {
                        item.Item.infAdProd = "";
                    }
                }

                items = newDetTag;
            }
        }

        /// <summary>
        /// Merging needs prod.xProd and infAdProd to be clearable, a DET_INFADPROD break field, and
        /// a medical mode. It also requires the first item, whose batch row comes after the summary
        /// line when there is one, to have batch data. The items being broken are asked, as allItems
        /// is only filled after this pass.
        /// </summary>
        private bool AllowMergeWithInfAdProd(List<NFeFullItem200VO> items) 
        {
            if (_convert.ClearableFields == null)
            {
                return false;
            }
            if(!_convert.ClearableFields.ClearAbleFieldsEIds.Contains("prod.xProd")  || !_convert.ClearableFields.ClearAbleFieldsEIds.Contains("infAdProd") )
            {
                return false;
            }
            if(items.Count == 0)
            {
                return false;
            }
            if(!_convert.UseMedicalSummaryLine && !_convert.IgnoreFirstMedicalLine)
            {
                return false;
            }
            if(!this.hashBreakField.ContainsKey("DET_INFADPROD"))
            {
                return false;
            }
            if(_convert.UseMedicalSummaryLine)
            {
                // Both option branches apply the same test: whether the first input item has batch
                // data.
                return items[0].Item.prod.med.Count > 0;
            }
            if(_convert.IgnoreFirstMedicalLine)
            {
                return items[0].Item.prod.med.Count > 0;
            }
            return false;
        }

        /// <summary>
        /// Walks the row's public fields with underscored paths, as CheckReplicateField does, and
        /// splits each string field whose path has a break field. A split value keeps its first
        /// piece in place and gets a new row for each further piece. DET_INFADPROD is handled
        /// differently: the field is blanked and every piece, including the first, goes to a new
        /// row. Each new row is appended to the end of newList.
        /// </summary>
        private void CheckBreakFieldValues(Type itemType, string parentName, object obj, NFeFullItem200VO originalItem, List<NFeFullItem200VO> newList)
        {
            foreach (FieldInfo fieldInfo in itemType.GetFields())
            {
                if (fieldInfo.FieldType == typeof(string))
                {
                    var fullFieldName = parentName + "_" + fieldInfo.Name;
                    if (this.hashBreakField.ContainsKey(fullFieldName.ToUpper()))
                    {
                        var breakField = (BreakField)this.hashBreakField[fullFieldName.ToUpper()];
                        // The shared break field's FieldPDF is upper-cased in place, so the pieces
                        // SplitText returns are named in upper case.
                        breakField.FieldPDF = breakField.FieldPDF.ToUpper();
                        string value = fieldInfo.GetValue(obj).ToString();
                        // A value is split when it is longer than CharacterAmount or contains
                        // BreakCharacters. Shorter text without break characters stays in place,
                        // except a non-blank DET_INFADPROD, which the next branch handles.
                        if (value.Length > breakField.CharacterAmount || (value.IndexOf(breakField.BreakCharacters) > -1) )
                        {
                            var isFirstLine = true;
                            foreach (var field in SplitText(value, breakField))
                            {
                                if (isFirstLine)
                                {
                                    if (fullFieldName.ToUpper() == "DET_INFADPROD")
                                    {
                                        fieldInfo.SetValue(obj, "");
                                        var newFullItem = new NFeFullItem200VO();
                                        var dynamicField = new NFeDynamicField200VO();
                                        dynamicField.name = "DET_PROD_LINE";
                                        // Each new row takes over the current last row's
                                        // DET_PROD_LINE value, dashed or not, and that last row is
                                        // replaced by a clone with the value blanked, so only the
                                        // group's final row keeps the marker. The new row then
                                        // gets replicated values from originalItem.
                                        var lastItem = (NFeFullItem200VO)newList[newList.Count - 1].Clone();
                                        dynamicField.value = ((NFeDynamicField200VO)lastItem.Item.prod.dynamicField[0]).value;
                                        ((NFeDynamicField200VO)lastItem.Item.prod.dynamicField[0]).value = "";
                                        newList[newList.Count-1] = lastItem;
                                        newFullItem.Item.prod.dynamicField.Add(dynamicField);
                                        newFullItem.Item.prod.dynamicField.Add(field);
                                        this.CheckReplicateField(newFullItem.Item.GetType(), originalItem, "det", newFullItem.Item);
                                        newList.Add(newFullItem);
                                        isFirstLine = false;
                                    }
                                    else
                                    {
                                        fieldInfo.SetValue(obj, field.value);
                                        isFirstLine = false;
                                    }
                                }
                                else  
                                {
                                    var newFullItem = new NFeFullItem200VO();
                                    var dynamicField = new NFeDynamicField200VO();
                                    dynamicField.name = "DET_PROD_LINE";
                                    var lastItem = (NFeFullItem200VO)newList[newList.Count - 1].Clone();
                                    dynamicField.value = ((NFeDynamicField200VO)lastItem.Item.prod.dynamicField[0]).value;
                                    ((NFeDynamicField200VO)lastItem.Item.prod.dynamicField[0]).value = "";
                                    newList[newList.Count-1] = lastItem;
                                    newFullItem.Item.prod.dynamicField.Add(dynamicField);
                                    newFullItem.Item.prod.dynamicField.Add(field);
                                    this.CheckReplicateField(newFullItem.Item.GetType(), originalItem, "det", newFullItem.Item);
                                    newList.Add(newFullItem);
                                }
                            }
                        }
                        else if(value.Trim().Length > 0 && fullFieldName.ToUpper() == "DET_INFADPROD")
                        {
                            // Short infAdProd text still moves to a row of its own as a single
                            // DET_INFADPROD field, and the item's own row is left without it.
                            fieldInfo.SetValue(obj, "");
                            var newFullItem = new NFeFullItem200VO();
                            var dynamicField = new NFeDynamicField200VO();
                            dynamicField.name = "DET_INFADPROD";
                            dynamicField.value = value;
                            var dynamicField2 = new NFeDynamicField200VO();
                            dynamicField2.name = "DET_PROD_LINE";
                            var lastItem = (NFeFullItem200VO)newList[newList.Count - 1].Clone();
                            dynamicField2.value = ((NFeDynamicField200VO)lastItem.Item.prod.dynamicField[0]).value;
                            ((NFeDynamicField200VO)lastItem.Item.prod.dynamicField[0]).value = "";
                            newList[newList.Count-1] = lastItem;
                            newFullItem.Item.prod.dynamicField.Add(dynamicField2);
                            newFullItem.Item.prod.dynamicField.Add(dynamicField);
                            this.CheckReplicateField(newFullItem.Item.GetType(), originalItem, "det", newFullItem.Item);
                            newList.Add(newFullItem);
                        }
                    }
                }
                else if (fieldInfo.FieldType == typeof(ArrayList))
                {


                    string csTypeName = this.ArrayListTypes[fieldInfo.Name].FullName;
                    object fieldObj = this._assembly.CreateInstance(csTypeName);
                    this.CheckBreakFieldValues(fieldObj.GetType(), parentName + "_" + fieldInfo.Name, fieldObj, originalItem, newList);

                }
                else if (fieldInfo.FieldType.IsClass)
                {
                    // Null class fields on the row are filled in so that the walk reaches every
                    // break field path.
                    object fieldObj = fieldInfo.GetValue(obj);
                    if (fieldObj == null)
                    {
                        fieldObj = _assembly.CreateInstance(fieldInfo.FieldType.FullName);
                        fieldInfo.SetValue(obj, fieldObj);
                    }

                    this.CheckBreakFieldValues(fieldInfo.FieldType, parentName + "_" + fieldInfo.Name, fieldObj, originalItem, newList);
                }
            }
        }
        
        /// <summary>
        /// Cuts a value into pieces named after the field's FieldPDF, using CharacterAmount as the
        /// width and BreakCharacters as forced breaks. Field types other than DynamicField and
        /// BreakField give an empty list. When break characters are configured, text that contains
        /// none of them and is shorter than the width comes back whole and untrimmed. When the
        /// width is below 1 and break characters are present, the value is split on them alone.
        /// </summary>
        private List<NFeDynamicField200VO> SplitText(string fieldValue, FieldBase field)
        {

            string fieldPDF = null;
            int characterAmmount = 0;
            string breakChars = null;
            if (field is DynamicField)
            {
                fieldPDF = ((DynamicField)field).FieldPDF;
                characterAmmount = ((DynamicField)field).CharacterAmount;
                breakChars = ((DynamicField)field).BreakCharacters;
            }
            else if (field is BreakField)
            {
                fieldPDF = ((BreakField)field).FieldPDF;
                characterAmmount = ((BreakField)field).CharacterAmount;
                breakChars = ((BreakField)field).BreakCharacters;
            }

            // Whitespace-only break characters count as none.
            bool hasBreak = !string.IsNullOrWhiteSpace(breakChars);


            NFeDynamicField200VO dynamicField = new NFeDynamicField200VO();
            dynamicField.name = fieldPDF;

            List<NFeDynamicField200VO> valueList = new List<NFeDynamicField200VO>();
            if (characterAmmount > 0 || hasBreak)
            {
                if (fieldValue.Length < characterAmmount && hasBreak && !fieldValue.Contains(breakChars))
                {
                    dynamicField.value = fieldValue;
                    valueList.Add(dynamicField);
                }
                else if (hasBreak && fieldValue.Contains(breakChars) && characterAmmount < 1)
                {
                    // Empty segments are dropped and each piece is trimmed, so "A;B;;C" split on
                    // ";" gives A, B and C.
                    foreach (string breakField in fieldValue.Split(new string[] { breakChars }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        dynamicField = new NFeDynamicField200VO();
                        dynamicField.name = fieldPDF;
                        dynamicField.value = breakField.Trim();
                        valueList.Add(dynamicField);
                    }
                }
                else if (characterAmmount > 0)
                {
                    // Each pass takes one piece off the front. With width 5, break ";" and "ABC
                    // DEF GHI", the first cut "ABC D" ends inside a word, so it is shortened to
                    // "ABC". The remaining text gives "DEF" in the next pass and "GHI" after the
                    // loop.
                    while (fieldValue.Length > characterAmmount || (hasBreak && fieldValue.IndexOf(breakChars) > -1))
                    {
                        string subValue = string.Empty;
                        int breakCharIndex = -1;
                        if (hasBreak)
                        {
                            breakCharIndex = fieldValue.IndexOf(breakChars);
                        }
                        // A break within the width takes priority: the text before it, trimmed and
                        // cut to the width, becomes the piece. For "AB;CDEFGH" with width 4, this
                        // yields "AB", then "CDEF" from the remainder, then "GH".
                        if (hasBreak && breakCharIndex > -1 && breakCharIndex <= characterAmmount)
                        {
                            subValue = fieldValue.Split(new string[] { breakChars }, StringSplitOptions.RemoveEmptyEntries).ToList().FirstOrDefault();
                            // If the first segment is blank, the rest of the text is dropped and
                            // the loop ends.
                            if (string.IsNullOrWhiteSpace(subValue))
                            {
                                fieldValue = string.Empty;
                                continue;
                            }
                            subValue = subValue.Trim();
                            if (subValue.Length > characterAmmount)
                            {
                                subValue = subValue.Substring(0, characterAmmount);
                            }
                        }
                        else 
                        {
                            subValue = fieldValue.Substring(0, characterAmmount);
                        }
                        // Word wrapping: a piece with an inner space that ends mid-word, with
                        // neither its last character nor the next character a space, is cut back
                        // to its last space. The cut is skipped when the break characters follow
                        // the piece directly.
                        if (subValue.Trim().Contains(" "))
                        {
                            var onlyBreakCharLeft = false;
                            if ((fieldValue.Length - subValue.Length) >= breakChars.Length)
                            {
                                onlyBreakCharLeft = (fieldValue.Substring(subValue.Length, breakChars.Length) == breakChars);
                            }
                            if(!subValue.EndsWith(" ") && fieldValue.Substring(subValue.Length, 1) != " ")
                            {
                                if(!hasBreak || !onlyBreakCharLeft)
                                {
                                    subValue = subValue.Substring(0, subValue.LastIndexOf(" "));
                                }
                            }
                        }         
                        // Text after a break inside the piece is not part of this piece.
                        if(hasBreak && subValue.IndexOf(breakChars) > -1)
                        {
                            subValue = subValue.Split(new string[] { breakChars }, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
                        }
                        dynamicField = new NFeDynamicField200VO();
                        dynamicField.name = fieldPDF;
                        dynamicField.value = subValue.Trim();
                        valueList.Add(dynamicField);
                        // The remainder is formed by dropping a leading break, trimming, and then
                        // removing as many characters as the piece has. A remainder that consists
                        // only of the break characters counts as empty.
                        if (fieldValue.StartsWith(breakChars))
                        {
                            fieldValue = fieldValue.Substring(breakChars.Length);
                        }
                        fieldValue = fieldValue.Trim().Remove(0, subValue.Length).Trim();
                        if (fieldValue.Equals(breakChars))
                        {
                            fieldValue = string.Empty;
                        }
                    }

                    // Whatever is left once it fits the width and holds no break becomes the last
                    // piece, trimmed.
                    if (fieldValue.Length > 0)
                    {
                        dynamicField = new NFeDynamicField200VO();
                        dynamicField.name = fieldPDF;
                        dynamicField.value = fieldValue.Trim();
                        valueList.Add(dynamicField);
                    }
                }
            }

            return valueList;

        }
        #endregion
    }
}

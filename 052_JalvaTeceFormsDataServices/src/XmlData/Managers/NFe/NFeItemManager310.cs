/*
 * Turns the det elements of an NFe XML document into a flat list of printable item rows, then
 * writes those rows into a StringBuilder up to maxOccurs rows per call. Execute must run first. It
 * fills each det into an NFeFullItem310VO, attaches additional fields, and applies the configured
 * dynamic and break fields. It then expands items with several medicine batches or weapons into
 * one row each and stores the result in allItems. GenerateXmlData reads allItems from an index
 * that the caller keeps between calls. The last row of an item's group is marked by a
 * DET_PROD_LINE value starting with "--"; whenever rows are inserted, that marker is blanked on
 * the earlier row and set on the new last row.
 */
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe310;
using JalvaTec.eForms.DataServices.XmlData.Engines.NFe;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

using JalvaTec.eForms.DataServices.Extensions;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.NFe
{
    /// <summary>
    /// Holds the rows of one converted document between Execute and the paging calls to
    /// GenerateXmlData; Execute resets the per-document state, so one instance can convert
    /// documents one after another.
    /// </summary>
    public class NFeItemManager310 : NFeAbstractManager310
    {
        #region fields
        /// <summary>
        /// Conversion parameters from the last Execute call. The clearing, splitting and
        /// replication steps and LoadVariablesItens read their flags from it, so Execute must set
        /// it before any of them runs.
        /// </summary>
        private NFeXmlDataParameters _convert = null;
        private IDictionary<string, Hashtable> _codeFields = new Dictionary<string, Hashtable>();
        /// <summary>
        /// Final printable rows in print order, built by Execute and paged through by
        /// GenerateXmlData; an existing list is emptied and refilled rather than replaced.
        /// </summary>
        public List<NFeFullItem310VO> allItems = null;
        /// <summary>
        /// Variable items from DynamicItensXml grouped by their number text. The key is matched
        /// against the zero-based item position as plain text, such as "0" or "12", not against the
        /// five-digit key used for additional fields.
        /// </summary>
        private IDictionary<string, List<VariableItem>> _variablesItens = null;

        /// <summary>
        /// Cache for the separator line; it stays empty until GetBlankLineValue first builds it.
        /// </summary>
        private string _blankLineValue = string.Empty;

        /// <summary>
        /// Configured dynamic, replicate and break fields keyed by upper-cased name: dynamic fields
        /// by FieldName, the other two by FieldPDF, such as DET_INFADPROD. Execute clears all three
        /// before they are refilled.
        /// </summary>
        private Hashtable hashDynamicField = new Hashtable();
        private Hashtable hashReplicateField = new Hashtable();
        private Hashtable hashBreakField = new Hashtable();
        #endregion
        #region constructors
        public NFeItemManager310(ConversionEngineNFe310 engine)
            : base(engine)
        {
        }        
        #endregion
        #region proprieties
        /// <summary>
        /// Maps the names of ArrayList fields to the type of their elements; the reflective walks
        /// below use it to create list elements through _assembly.
        /// </summary>
        public override IDictionary<string, Type> ArrayListTypes
        {
            get
            {
                return NFe310Mapper.ItemManagerArrayListTypes as IDictionary<string, Type>;
            }
        }

        public override IDictionary<string, string> Attributes
        {
            get
            {
                return NFe310Mapper.ItemManagerAttributes as IDictionary<string, string>;
            }
        }

        public override IDictionary<string, Hashtable> CodeFields
        {
            get { return this._codeFields; }
        }

        /// <summary>
        /// Position in allItems of the first row of the next page; GenerateXmlData sets it from the
        /// caller's index and writes it back.
        /// </summary>
        private int startIndex = 0;
        #endregion
        #region methods
        /// <summary>
        /// Builds allItems in four passes. Each det is read into a new row; dynamic fields and then
        /// break fields may insert or merge rows; finally every row is copied to allItems, with
        /// summary, batch and weapon rows added. The dynamic and break passes run only when the
        /// parameters carry at least one dynamic field entry. Additional fields are matched to dets
        /// by position, so additional must be keyed by a five-digit, zero-padded index.
        /// </summary>
        public void Execute(XDocument xDoc,
            IDictionary<string, List<ValueObjects.Fields.AdditionalField>> additional,
            NFeXmlDataParameters convert)
        {
            this._convert = convert;

            // Clears the paging position and the field tables left by a previous document.
            startIndex = 0;
            if (this.hashBreakField.Count > 0)
                this.hashBreakField.Clear();
            if (this.hashDynamicField.Count > 0)
                this.hashDynamicField.Clear();
            if (this.hashReplicateField.Count > 0)
                this.hashReplicateField.Clear();
            List<NFeFullItem310VO> items = new List<NFeFullItem310VO>();

            // Obtém os elementos 'det' que são filhos de 'infNFe'
            Type type = typeof(NFeDet310VO);

            // Only det elements that are children of infNFe are read, in document order; that
            // order fixes both the additional-field keys and the variable-item numbers.
            var xDets = xDoc.FindElement("infNFe").FindChildren("det");
            
            int index = 0;
            foreach (XElement xDet in xDets)
            {
                NFeFullItem310VO fullItem = new NFeFullItem310VO();
                
                //Popular Det
                NFeDynamicField310VO nFeDynamicField = new NFeDynamicField310VO();
                // Every row carries this marker field, which later code reads as dynamicField[0];
                // a value starting with "--" is the separator line printed with that row. When
                // CreateAllProductsLine is off and the det has no infAdProd, no value is set here.
                nFeDynamicField.name = "DET_PROD_LINE";

                // Preenche dynamic field com todos "----------" caso o parametro CreateAllProductsLine seja verdadeiro
                if (convert.CreateAllProductsLine)
                {
                    nFeDynamicField.value = GetBlankLineValue();
                }
                // caso não seja o parametro passado como verdadeiro, será preenchido com o comportamento antigo de mostrar apenas quando gerar a tag infAdProd
                else if (xDet.ToString().Contains("infAdProd"))
                {
                    // The test is a plain text search over the serialized det, so the word counts
                    // wherever it appears, in an element name or in text.
                    nFeDynamicField.value = GetBlankLineValue();
                }                

                // Realiza todo o processamento para atribuição dos valores contidos no Xml
                this.ProcessType(type, type.Name, fullItem.Item, xDet);
                // Additional fields for the first det are looked up under "00000" and those for
                // the twelfth under "00011"; a det with no entry gets none here.
                string key = index.ToString().PadLeft(5, '0');
                if (additional.TryGetValue(key, out var addFields))
                {
                    fullItem.Additionals.AddRange(addFields);                            
                }
                fullItem.Item.prod.dynamicField.Add(nFeDynamicField);
                items.Add(fullItem);
                ++index;
            }
            // The list is emptied in place when it exists, so a caller holding a reference to it
            // sees the new rows.
            if (allItems != null)
            {
                allItems.Clear();
            }
            else 
            {
                allItems = new List<NFeFullItem310VO>();
            }
            // Variable items must be loaded before CheckDynamicFields, which reads them by item
            // position; they are loaded even when no dynamic field is configured.
            LoadVariablesItens();
            // GetDynamicFieldsVOs fills the lookup tables that both passes use. The dynamic pass
            // runs on the original det order, so variable numbers match det positions. The break
            // pass then also sees the rows that the dynamic pass inserted.
            if (_convert.DynamicField != null && _convert.DynamicField.Fields.Count > 0)
            {
                GetDynamicFieldsVOs();
                CheckDynamicFields(ref items);
                CheckBreakFields(ref items);
            }
            // Medicine and weapon expansion happens only here, after the dynamic and break passes,
            // so those passes and AllowMergeWithInfAdProd still see each item with its full med
            // list.
            foreach (NFeFullItem310VO item in items)
            {
                NFeDet310VO detItem = item.Item;

                // With the summary line enabled, an item with two or more batches gets an extra
                // row ahead of its batch rows. That row is a copy with no batches and no
                // separator, taken before the batch rows are cleared. Example: an item with 3
                // batches becomes the summary row followed by three batch rows.
                if (!convert.IgnoreMedicalData && item.Item.prod.med != null && item.Item.prod.med.Count > 1 && _convert.UseMedicalSummaryLine)
                {
                    NFeFullItem310VO fullItem = (NFeFullItem310VO)item.Clone();
                    if (((NFeDynamicField310VO)fullItem.Item.prod.dynamicField[0]).value.StartsWith("--"))
                        ((NFeDynamicField310VO)fullItem.Item.prod.dynamicField[0]).value = "";

                    fullItem.Item.prod.med.Clear();

                    // If med.vPMC is a clearable field id, the summary row gets a med entry
                    // holding only the first batch's vPMC.
                    if(_convert.ClearableFields!=null && _convert.ClearableFields.ClearAbleFieldsEIds.Contains("med.vPMC"))
                    {
                        NFeMed310VO medPMC = new NFeMed310VO();
                        medPMC.vPMC = ((NFeMed310VO)item.Item.prod.med[0]).vPMC;
                        fullItem.Item.prod.med.Add(medPMC);
                    }

                    allItems.Add(fullItem);
                }
                
                // The item goes in after any summary row; the two Replicate methods then append
                // their copies right after it and edit this same object through detItem.
                allItems.Add(item);
                detItem = item.Item;
                // Medicine rows are appended before weapon rows; with IgnoreMedicalData set, all
                // of an item's batches stay on one row.
                if (!convert.IgnoreMedicalData)
                    this.ReplicateMedicalData(item, detItem);
                this.ReplicateWeaponData(item, detItem);
            }
        }

        /// <summary>
        /// Obtém a linha de separação dos itens da NFe caso o valor atual seja nulo ou vazio
        /// </summary>
        /// <returns></returns>
        public string GetBlankLineValue()
        {
            // Se a propriedade ainda não foi carregada, carrega com a indexação de caracteres necessária
            if (_blankLineValue.Length == 0)
            {
                for (int i = 0; i <= 420; i++) // Serão repetidos os caracteres de - para gerar 421 caracteres (entre 0 até 420 gera 421 caracteres)
                {
                    _blankLineValue += "-";
                }
            }

            // The 421-dash line is built once per instance and then reused; everywhere else, a
            // marker counts as this separator when its value starts with "--".
            return _blankLineValue;
        }

        /// <summary>
        /// Replica as informacoes de arma de fogo, caso haja mais de um item
        /// </summary>
        /// <param name="fullItem">Item a ser replicado</param>
        /// <param name="actualItem">Item a ser alterado</param>
        private void ReplicateWeaponData(NFeFullItem310VO fullItem, NFeDet310VO actualItem)
        {
            // Splits an item with two or more weapons into one row per weapon. The item keeps the
            // first weapon and loses its amounts; copies get the others, and only the last copy
            // keeps the values and, if the item had it, the separator. Example: three weapons give
            // the item row with weapon 0 cleared, a copy with weapon 1 cleared, and a copy with
            // weapon 2 holding the values.
            if (actualItem.prod.arma != null && actualItem.prod.arma.Count > 1)
            {
                bool showBlankLine = ((NFeDynamicField310VO)fullItem.Item.prod.dynamicField[0]).value.StartsWith("--");
                // The weapons are copied aside and the item's list is emptied first, so the copies
                // are cloned from an item with no weapons and each receives exactly one.
                ArrayList armas = new ArrayList(actualItem.prod.arma);
                actualItem.prod.arma.Clear();

                for (int i = 1; i < armas.Count; i++)
                {
                    NFeArma310VO item = (NFeArma310VO)armas[i];

                    NFeFullItem310VO fullItemArma = (NFeFullItem310VO)fullItem.Clone();
                    // Each new row is about to become the last of the group, so a separator on the
                    // current last row of allItems is blanked first.
                    if (((NFeDynamicField310VO)allItems[allItems.Count - 1].Item.prod.dynamicField[0]).value.StartsWith("--"))
                        ((NFeDynamicField310VO)allItems[allItems.Count - 1].Item.prod.dynamicField[0]).value = "";

                    fullItemArma.Item.prod.arma.Add(item);
                    allItems.Add(fullItemArma);

                    // All copies but the last lose their amounts, so prices and values print once,
                    // on the group's final row.
                    if (i < armas.Count - 1)
                    {
                        this.ClearActualItemValues(fullItemArma.Item);
                    }
                }
                if (((NFeDynamicField310VO)actualItem.prod.dynamicField[0]).value.StartsWith("--"))
                    ((NFeDynamicField310VO)actualItem.prod.dynamicField[0]).value = "";

                // The separator moves to the new last row only when the item had one before
                // splitting.
                if (showBlankLine)
                    ((NFeDynamicField310VO)allItems[allItems.Count - 1].Item.prod.dynamicField[0]).value = GetBlankLineValue();

                // The item row takes back the first weapon and is cleared last, after every copy
                // has been cloned from it with its values.
                actualItem.prod.arma.Add(armas[0]);
                this.ClearActualItemValues(actualItem);
            }
        }

        /// <summary>
        /// Replica as informacoes de medicamento, caso haja mais de um item
        /// </summary>
        /// <param name="fullItem">Item a ser replicado</param>
        /// <param name="actualItem">Item a ser alterado</param>
        private void ReplicateMedicalData(NFeFullItem310VO fullItem, NFeDet310VO actualItem)
        {
            // Splits an item with two or more medicine batches into one row per batch, setting
            // each row's qCom to that batch's qLote. Copies for later batches are appended after
            // the item, and the separator moves as in ReplicateWeaponData. Example with 2 batches
            // and neither UseMedicalSummaryLine nor IgnoreFirstMedicalLine: the item row gets
            // batch 0 with its amounts and additional fields cleared, and the copy gets batch 1
            // and keeps both.
            if (actualItem.prod.med != null && actualItem.prod.med.Count > 1)
            {
                bool showBlankLine = ((NFeDynamicField310VO)fullItem.Item.prod.dynamicField[0]).value.StartsWith("--");
                ArrayList meds = new ArrayList(actualItem.prod.med);
                actualItem.prod.med.Clear();

                for (int i = 1; i < meds.Count; i++)
                {
                    NFeMed310VO item = (NFeMed310VO)meds[i];

                    NFeFullItem310VO fullItemMed = (NFeFullItem310VO)fullItem.Clone();
                    if (((NFeDynamicField310VO)allItems[allItems.Count - 1].Item.prod.dynamicField[0]).value.StartsWith("--"))
                        ((NFeDynamicField310VO)allItems[allItems.Count - 1].Item.prod.dynamicField[0]).value = "";

                    allItems.Add(fullItemMed);

                    // The quantity printed on a batch row is that batch's lot quantity, not the
                    // item's total quantity.
                    fullItemMed.Item.prod.qCom = item.qLote;
                    fullItemMed.Item.prod.med.Add(item);

                    // With the summary line or IgnoreFirstMedicalLine set, no copy keeps amounts
                    // or additional fields; otherwise only the copy for the last batch keeps them.
                    if (_convert.UseMedicalSummaryLine || _convert.IgnoreFirstMedicalLine || i < meds.Count - 1)
                    {
                        fullItemMed.Additionals.Clear();

                        this.ClearActualItemValues(fullItemMed.Item);
                    }
                }
                if (((NFeDynamicField310VO)actualItem.prod.dynamicField[0]).value.StartsWith("--"))
                    ((NFeDynamicField310VO)actualItem.prod.dynamicField[0]).value = "";

                if (showBlankLine)
                    ((NFeDynamicField310VO)allItems[allItems.Count - 1].Item.prod.dynamicField[0]).value = GetBlankLineValue();


                // The item row gets the first batch and always loses its additional fields. It
                // keeps its amounts only when IgnoreFirstMedicalLine is set without the summary
                // line, which makes the first batch row the one with values.
                NFeMed310VO med = (NFeMed310VO)meds[0];
                actualItem.prod.qCom = med.qLote;
                actualItem.prod.med.Add(meds[0]);
                fullItem.Additionals.Clear();
                if (!_convert.IgnoreFirstMedicalLine || _convert.UseMedicalSummaryLine)
                    this.ClearActualItemValues(actualItem);
            }
        }

        /// <summary>
        /// Blanks the amounts of a repeated row. With ClearableFields configured, exactly the
        /// listed field ids are cleared by reflection. Without it, a fixed set is cleared: vUnCom,
        /// vDesc and vProd, pICMS of each listed ICMS variant, and pIPI.
        /// </summary>
        private void ClearActualItemValues(NFeDet310VO actualItem)
        {
            if (_convert.ClearableFields != null)
            {
                this.ClearFields(typeof(NFeDet310VO), actualItem, _convert.ClearableFields.ClearAbleFieldsEIds);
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
        /// Walks the public fields of type on obj and sets each listed string field to empty. An id
        /// is the name of the nearest enclosing field, a dot and the field name; a string directly
        /// on the det matches by its bare name, as in "infAdProd". A class or list field is entered
        /// only when its own name is listed, so "prod.vProd" also needs "prod", and "med.vPMC"
        /// needs "prod" and "med".
        /// </summary>
        private void ClearFields(Type type, object obj, List<string> clearableFieldsIds, string parentName = "", string grandpaName = null)
        {
            var fields = type.GetFields();
            foreach (var field in fields)
            {
                if (field.FieldType == typeof(string))
                {
                    // Inside a variant whose name begins with its parent's name, the parent's name
                    // is used. Example: det, imposto, ICMS, ICMS00, pICMS is compared as
                    // "ICMS.pICMS", because "ICMS00" starts with "ICMS". Given "imposto" and
                    // "ICMS" as ids, that one id covers every ICMS variant.
                    string parentNameToCompare = !string.IsNullOrEmpty(grandpaName) && parentName.StartsWith(grandpaName)
                        ? grandpaName
                        : parentName;

                    if (clearableFieldsIds.Contains($"{parentNameToCompare}.{field.Name}") || (string.IsNullOrEmpty(parentNameToCompare) && clearableFieldsIds.Contains(field.Name)))
                    {
                        field.SetValue(obj, string.Empty);
                    }
                }
                else if (field.FieldType == typeof(ArrayList))
                {
                    // A list is entered only when its field name is listed; each element is then
                    // walked with the list name as parent, so its strings match as, for example,
                    // "med.vPMC".
                    if (clearableFieldsIds.Contains(field.Name))
                    {
                        var list = (ArrayList)field.GetValue(obj);
                        if (list.Count != 0)
                        {
                            // faz o clear de cada elemento da lista - como med do det
                            foreach (var listObj in list)
                            {
                                var elementType = listObj.GetType();
                                ClearFields(elementType, listObj, clearableFieldsIds, field.Name);
                            }
                        }
                    }
                }
                else
                {
                    if (field.FieldType.IsClass)
                    {
                        var instance = field.GetValue(obj);
                        if (instance != null)
                        {
                            // A class field whose name begins with the current parent's name is
                            // entered under the parent's id, so ICMS00 inside ICMS needs no id of
                            // its own.
                            string parentNameToCompare = !string.IsNullOrEmpty(parentName) && field.Name.StartsWith(parentName)
                                ? parentName
                                : field.Name;

                            if (clearableFieldsIds.Contains(parentNameToCompare))
                            {
                                ClearFields(field.FieldType, instance, clearableFieldsIds, field.Name, parentName);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Blanks pICMS on whichever listed ICMS variant type icms is; null and any other type are
        /// left unchanged.
        /// </summary>
        private void ClearICMSValues(object icms)
        {
            if (icms == null)
            {
                return;
            }
            else if (icms is NFeICMS00310VO)
            {
                ((NFeICMS00310VO)icms).pICMS = string.Empty;
            }
            else if (icms is NFeICMS10310VO)
            {
                ((NFeICMS10310VO)icms).pICMS = string.Empty;
            }
            else if (icms is NFeICMS20310VO)
            {
                ((NFeICMS20310VO)icms).pICMS = string.Empty;
            }
            else if (icms is NFeICMS51310VO)
            {
                ((NFeICMS51310VO)icms).pICMS = string.Empty;
            }
            else if (icms is NFeICMS70310VO)
            {
                ((NFeICMS70310VO)icms).pICMS = string.Empty;
            }
            else if (icms is NFeICMS90310VO)
            {
                ((NFeICMS90310VO)icms).pICMS = string.Empty;
            }
            else if (icms is NFeICMSPart310VO)
            {
                ((NFeICMSPart310VO)icms).pICMS = string.Empty;
            }
            else if (icms is NFeICMSSN900310VO)
            {
                ((NFeICMSSN900310VO)icms).pICMS = string.Empty;
            }
        }

        /// <summary>
        /// Writes one page of rows from allItems into sb, starting at index and numbering rows from
        /// 0 within the page, then moves index past the page. Returns true while rows remain after
        /// this page. Example: with 25 rows, maxOccurs 10 and index 20, rows 20 to 24 are written
        /// as page rows 0 to 4, index becomes 30, and the result is false.
        /// </summary>
        public bool GenerateXmlData(int maxOccurs, StringBuilder sb, int maxItemsInFirstPageDuplex, ref int index,
            bool useNewDuplexConfig, bool versoPage)
        {
            startIndex = index;
            // count is capped by the whole list, not by the rows left, so the loop can run past
            // the end of the list; the check below skips those positions.
            int count = allItems.Count < maxOccurs ? allItems.Count : maxOccurs;

            int lines = 0;
            for (int i = startIndex; i < count + startIndex; i++)
            {
                if (i >= allItems.Count)
                    continue;
                // lines counts only the rows actually written, for the duplex check below.
                lines++;
                NFeFullItem310VO item = allItems[i];

                NFeDet310VO Item = item.Item;
                // The row number passed on is the position within the page, not within allItems.
                this.ProcessGenerateType(Item.GetType(), string.Empty, "det", Item, sb, i - startIndex, -1);
                // Rows with both a product value and a quantity get zero-valued tax tags for any
                // that the det did not write; rows whose vProd was cleared are skipped.
                if (!string.IsNullOrEmpty(Item.prod.vProd) && !string.IsNullOrEmpty(Item.prod.qCom))
                {
                    this.AddMandatoryDetItemTags(i - startIndex, sb);
                }
                foreach (ValueObjects.Fields.AdditionalField fields in item.Additionals)
                {
                    // Only the part of the name before the first dot is printed. Name is changed
                    // in place on the stored object, so a second pass over the same item (the
                    // next formulary) finds no dot and leaves it as it is.
                    int pos = fields.Name.IndexOf(".");
                    if (pos > -1)
                        fields.Name = fields.Name.Substring(0, pos);
                    GetRegisterValue(sb, fields.Name, fields.Value, (i - startIndex));                    
                }
                // The dynamic fields, including the marker and any text pieces, are written last
                // for the row.
                foreach (NFeDynamicField310VO fields in item.Item.prod.dynamicField)
                {
                    GetRegisterValue(sb, fields.name, fields.value, (i - startIndex));
                }
            }
            // index advances by a full maxOccurs even on a short last page, so it can end up
            // beyond allItems.Count.
            startIndex += maxOccurs;
            index = startIndex;

            // verifica quais adições de CONTINUA NO VERSO precisam ser inseridos de acordo com as novas configuraçãos de duplex
            if ((maxItemsInFirstPageDuplex > 0 && lines > maxItemsInFirstPageDuplex || (useNewDuplexConfig && !versoPage && allItems.Count > startIndex)))
            {
                // The message is written with row -1. It is added when the rows written exceed
                // maxItemsInFirstPageDuplex, or, under the new duplex setting on a front page,
                // when rows remain.
                GetRegisterValue(sb, "MSG_CONTINUA", "CONTINUA NO VERSO", -1);
            }            

            return allItems.Count > startIndex;
        }
        /// <summary>
        /// Writes "0,00" for each of four tax tags not yet present for this page row. Presence is
        /// found by searching the text already in sb for the tag name, a dot, the row number and
        /// "&lt;"; a match at position 0 counts as absent. The text is read once, before any of the
        /// four is added.
        /// </summary>
        private void AddMandatoryDetItemTags(int index, StringBuilder sb)
        {
            string val = sb.ToString();
            if (val.IndexOf("DET_IMPOSTO_ICMS_ICMS_VBC." + index + "<") < 1)
            {
                GetRegisterValue(sb, "DET_IMPOSTO_ICMS_ICMS_VBC", "0,00", (index));
            }
            if (val.IndexOf("DET_IMPOSTO_ICMS_ICMS_VICMS." + index + "<") < 1)
            {
                GetRegisterValue(sb, "DET_IMPOSTO_ICMS_ICMS_VICMS", "0,00", (index));
            }
            if (val.IndexOf("DET_IMPOSTO_ICMS_ICMS_PICMS." + index + "<") < 1)
            {
                GetRegisterValue(sb, "DET_IMPOSTO_ICMS_ICMS_PICMS", "0,00", (index));
            }
            if (val.IndexOf("DET_IMPOSTO_IPI_IPITRIB_PIPI." + index + "<") < 1)
            {
                GetRegisterValue(sb, "DET_IMPOSTO_IPI_IPITRIB_PIPI", "0,00", (index));
            }
        }

        /// <summary>
        /// Refills _variablesItens from DynamicItensXml. Each item element is read as three child
        /// elements in order and taken as number, name and value, whatever the child elements are
        /// named. Any entry that fails to read throws and is skipped, so a malformed entry is
        /// dropped without notice.
        /// </summary>
        public void LoadVariablesItens()
        {
            if (_variablesItens != null)
            {
                _variablesItens.Clear();
            }
            else
            {
                _variablesItens = new Dictionary<string, List<VariableItem>>();
            }

            // Carrega a string do XML em TextReader
            if (!string.IsNullOrEmpty(_convert.DynamicItensXml))
            {
                using (XmlTextReader xmlReader = new XmlTextReader(new System.IO.StringReader(_convert.DynamicItensXml)))
                {
                    // With DTDs ignored and no XmlResolver, the reader does not load external DTDs
                    // or entities named in the text.
                    xmlReader.DtdProcessing = DtdProcessing.Ignore;
                    xmlReader.XmlResolver = null;
                    xmlReader.WhitespaceHandling = WhitespaceHandling.None;
                    xmlReader.Read();

                    while (xmlReader.Read())
                    {
                        try
                        {
                            xmlReader.ReadStartElement("item");

                            VariableItem vi = new VariableItem();
                            vi.Number = xmlReader.ReadElementContentAsString();
                            vi.Name = xmlReader.ReadElementContentAsString();
                            vi.Value = xmlReader.ReadElementContentAsString();

                            // Entries that share a number are collected under that number in
                            // document order.
                            if (!_variablesItens.ContainsKey(vi.Number))
                            {
                                List<VariableItem> variablesItens = new List<VariableItem>();
                                variablesItens.Add(vi);
                                _variablesItens[vi.Number] = variablesItens;
                            }
                            else
                            {
                                List<VariableItem> variablesItens = _variablesItens[vi.Number];
                                variablesItens.Add(vi);
                                _variablesItens[vi.Number] = variablesItens;
                            }
                        }
                        catch
                        {
                            // ignora tags invalidas: new line, etc
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Sorts the configured fields into the three tables by kind. A later entry with the same
        /// upper-cased name replaces an earlier one, and fields of any other kind are ignored.
        /// </summary>
        private void GetDynamicFieldsVOs()
        {
            foreach (FieldBase f in _convert.DynamicField.Fields)
            {
                if (f is DynamicField)
                {
                    DynamicField df = (DynamicField)f;
                    this.hashDynamicField[df.FieldName.ToUpper()] = df;
                }
                else if (f is ReplicateField)
                {
                    ReplicateField rf = (ReplicateField)f;
                    this.hashReplicateField[rf.FieldPDF.ToUpper()] = rf;
                }
                else if (f is BreakField)
                {
                    BreakField bf = (BreakField)f;
                    this.hashBreakField[bf.FieldPDF.ToUpper()] = bf;
                }
            }
        }
        /// <summary>
        /// Inserts text from variable items as set by dynamic fields, rebuilding the list into
        /// newItems. Variable items numbered i belong to the item at position i of the incoming
        /// list. A field with BeginInLine adds its text to an existing row; without it, the text
        /// goes on new rows after the item, and each new row gets the replicate fields copied from
        /// the item. Variable items that name no dynamic field are ignored.
        /// </summary>
        private void CheckDynamicFields(ref List<NFeFullItem310VO> items)
        {
            List<NFeFullItem310VO> newItems = new List<NFeFullItem310VO>();
            for (int i = 0; i < items.Count; i++)
            {
                newItems.Add(items[i]);
                // pos stays the index of item i's own row while rows for its text are appended
                // after it.
                int pos = newItems.Count - 1;

                if (this._variablesItens.ContainsKey(i.ToString()))
                {
                    List<VariableItem> vis = _variablesItens[i.ToString()];
                    // newItem collects text for one pending extra row; it is appended after the
                    // loop only if it then holds at least one dynamic field.
                    NFeFullItem310VO newItem = new NFeFullItem310VO();
                    // Names of single-line, not-in-line fields already placed for this item; a
                    // repeated name starts another row.
                    IDictionary usedField = new Dictionary<string, bool>();

                    foreach (VariableItem vi in vis)
                    {
                        DynamicField df = (DynamicField)this.hashDynamicField[vi.Name.ToUpper()];
                        if (df != null)
                        {
                            NFeDynamicField310VO nFeDynamicField = new NFeDynamicField310VO();
                            nFeDynamicField.name = df.FieldPDF;
                            nFeDynamicField.value = vi.Value;

                            if (df.BeginInLine)
                            {
                                // The first piece goes on the current last row, which is either
                                // the item's row or a row added by an earlier variable; further
                                // pieces accumulate on the pending row.
                                if (df.MultipleLines)
                                {
                                    bool first = true;
                                    foreach (NFeDynamicField310VO split in SplitText(nFeDynamicField.value, df))
                                    {
                                        if (first)
                                        {
                                            newItems[newItems.Count - 1].Item.prod.dynamicField.Add(split);
                                            first = false;
                                        }
                                        else
                                        {
                                            newItem.Item.prod.dynamicField.Add(split);
                                            this.CheckReplicateField(newItem.Item.GetType(), items[i], "det", newItem.Item);
                                        }
                                    }
                                }
                                else
                                {
                                    // A single-line in-line value always goes on the item's own
                                    // row.
                                    newItems[pos].Item.prod.dynamicField.Add(nFeDynamicField);
                                }

                            }
                            else
                            {
                                // Each piece becomes a row led by a separator marker, and the
                                // separator of the current last row is blanked, so only the
                                // group's last row keeps it.
                                if (df.MultipleLines)
                                {
                                    bool first = true;
                                    int count = 1;
                                    foreach (NFeDynamicField310VO split in SplitText(nFeDynamicField.value, df))
                                    {
                                        // The pending row is reused for the first piece, and later
                                        // pieces get fresh rows. newItem is null after this loop,
                                        // so a later single-line value attaches to the last row
                                        // instead.
                                        if (first == false || newItem == null)
                                        {
                                            newItem = new NFeFullItem310VO();
                                        }
                                        NFeDynamicField310VO nFeDynamicFieldAux = new NFeDynamicField310VO();
                                        nFeDynamicFieldAux.name = "DET_PROD_LINE";
                                        nFeDynamicFieldAux.value = GetBlankLineValue();
                                        newItem.Item.prod.dynamicField.Add(nFeDynamicFieldAux);
                                        newItem.Item.prod.dynamicField.Add(split);                                        
                                        this.CheckReplicateField(newItem.Item.GetType(), items[i], "det", newItem.Item);

                                        if (((NFeDynamicField310VO)newItems[newItems.Count - 1].Item.prod.dynamicField[0]).value.StartsWith("--"))
                                            ((NFeDynamicField310VO)newItems[newItems.Count - 1].Item.prod.dynamicField[0]).value = "";

                                        // pos + count is the row after the item's own row that
                                        // this piece belongs to. If an earlier multi-line field
                                        // already made that row, the piece is attached there;
                                        // otherwise a new row is appended.
                                        if (pos + count >= newItems.Count)
                                        {
                                            newItems.Add(newItem);
                                        }
                                        else
                                        {
                                            newItems[pos + count].Item.prod.dynamicField.Add(split);
                                        }
                                        count++;
                                        newItem = null;
                                        first = false;
                                    }
                                }
                                else
                                {
                                    // The first value for a name goes on the pending row if there
                                    // is one, otherwise on the current last row.
                                    if (!usedField.Contains(nFeDynamicField.name))
                                    {
                                        usedField.Add(nFeDynamicField.name, true);
                                        if (newItem == null)
                                        {
                                            newItems[newItems.Count - 1].Item.prod.dynamicField.Add(nFeDynamicField);
                                        }
                                        else
                                        {
                                            newItem.Item.prod.dynamicField.Add(nFeDynamicField);
                                        }
                                    }
                                    else
                                    {
                                        // A repeated name pushes a copy of the pending row as a
                                        // new row, blanking the separator of the row before it,
                                        // then reuses the pending row with its last field swapped
                                        // for the new value.
                                        NFeFullItem310VO fullItemAux = (NFeFullItem310VO)newItems[newItems.Count - 1].Clone();
                                        if (((NFeDynamicField310VO)fullItemAux.Item.prod.dynamicField[0]).value.StartsWith("--"))
                                            ((NFeDynamicField310VO)fullItemAux.Item.prod.dynamicField[0]).value = "";

                                        newItems[newItems.Count - 1] = fullItemAux;
                                        newItems.Add((NFeFullItem310VO)newItem.Clone());
                                        newItem.Item.prod.dynamicField.RemoveAt(newItem.Item.prod.dynamicField.Count - 1);
                                        newItem.Item.prod.dynamicField.Add(nFeDynamicField);
                                    }

                                    // The pending row gets the replicate fields copied from the
                                    // item each time its content changes.
                                    if (newItem != null)
                                        this.CheckReplicateField(newItem.Item.GetType(), items[i], "det", newItem.Item);
                                }
                            }
                        }
                    }
                    // A pending row with content becomes the group's last row: the row before it
                    // loses its separator, and the pending row gets a separator marker after its
                    // text.
                    if (newItem != null && newItem.Item.prod.dynamicField.Count > 0)
                    {
                        NFeFullItem310VO fullItemAux = (NFeFullItem310VO)newItems[newItems.Count - 1].Clone();
                        if (((NFeDynamicField310VO)fullItemAux.Item.prod.dynamicField[0]).value.StartsWith("--"))
                            ((NFeDynamicField310VO)fullItemAux.Item.prod.dynamicField[0]).value = "";

                        newItems[newItems.Count - 1] = fullItemAux;
                        NFeDynamicField310VO nFeDynamicFieldAux = new NFeDynamicField310VO();
                        nFeDynamicFieldAux.name = "DET_PROD_LINE";
                        nFeDynamicFieldAux.value = GetBlankLineValue();
                        newItem.Item.prod.dynamicField.Add(nFeDynamicFieldAux);
                        newItems.Add(newItem);
                    }

                }
            }
            // The caller's list is replaced by the rebuilt one.
            items = newItems;
        }
        /// <summary>
        /// Copies into obj the value of every string field listed as a replicate field, reading it
        /// from the same path in originalItem. Paths join parentName and field names with "_" and
        /// are compared upper-cased, as in "DET_PROD_XPROD" for prod.xProd.
        /// </summary>
        protected void CheckReplicateField(Type itemType, NFeFullItem310VO originalItem, string parentName, object obj)
        {
            var fields = itemType.GetFields();
            foreach (var field in fields)
            {

                if (field.FieldType == typeof(string))
                {
                    if (this.hashReplicateField.ContainsKey(parentName.ToUpper() + "_" + field.Name.ToUpper()))
                    {
                        field.SetValue(obj, GetReplicatedValue(originalItem.Item.GetType(), "det", originalItem.Item,
                            parentName + "_" + field.Name.ToUpper()));
                    }

                }
                else
                {
                    // Verifica se é algo que precisa ser inicializado com instancia
                    if (field.FieldType == typeof(ArrayList))
                    {
                        if (this.ArrayListTypes.ContainsKey(field.Name))
                        {
                            string fullName = ArrayListTypes[field.Name].FullName;
                            object child = this._assembly.CreateInstance(fullName);
                            CheckReplicateField(field.FieldType, originalItem, parentName + "_" + field.Name, child);
                        }
                    }
                    else
                    {
                        // .1 caso o field seja class, instanciate e popluate-o (exceto se for string)
                        if (field.FieldType.IsClass)
                        {
                            // Sub-objects missing on the target row are created, so listed fields
                            // inside them can be set.
                            object instance = field.GetValue(obj);
                            if (instance == null)
                            {
                                instance = _assembly.CreateInstance(field.FieldType.FullName);
                                field.SetValue(obj, instance);
                            }
                            CheckReplicateField(field.FieldType, originalItem, parentName + "_" + field.Name, instance);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Finds the string field at tagName by the same path rule and returns its text, or "" when
        /// none matches; the first non-empty result from a class field ends the search.
        /// </summary>
        private string GetReplicatedValue(Type itemType, string parentName, object obj, string tagName)
        {
            string ret = "";
            var fields = itemType.GetFields();
            foreach (var field in fields)
            {
                if (field.FieldType == typeof(string))
                {
                    if (parentName.ToUpper() + "_" + field.Name.ToUpper() == tagName.ToUpper())
                    {
                        // A match at this level returns the field's text at once.
                        return field.GetValue(obj).ToString();
                    }
                }
                else
                {
                    if (field.FieldType == typeof(ArrayList))
                    {
                        if (field.Name != "NVE")
                        {
                            string fullName = ArrayListTypes[field.Name].FullName;
                            object child = this._assembly.CreateInstance(fullName);
                            this.GetReplicatedValue(field.FieldType, parentName + "_" + field.Name, child, tagName);
                        }
                    }
                    else
                    {
                        // .1 caso o field seja class, instanciate e popluate-o (exceto se for string)
                        if (field.FieldType.IsClass)
                        {
                            // Sub-objects missing on the item being read are created too, so a
                            // lookup can add empty objects to the original item.
                            object instance = field.GetValue(obj);
                            if (instance == null)
                            {
                                instance = _assembly.CreateInstance(field.FieldType.FullName);
                                field.SetValue(obj, instance);
                            }
                            ret = GetReplicatedValue(field.FieldType, parentName + "_" + field.Name, instance, tagName);
                            if (ret.Length > 0) break;
                        }
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Splits text fields named by break fields over extra rows, rebuilding the list into
        /// newList. When allowedMerge holds, it fills those extra rows with the following items'
        /// product and tax data instead of leaving them text-only. At the end, rows holding both
        /// xProd and infAdProd text get infAdProd blanked.
        /// </summary>
        private void CheckBreakFields(ref List<NFeFullItem310VO> items)
        {
            if (this.hashBreakField.Count > 0)
            {
                List<NFeFullItem310VO> newList = new List<NFeFullItem310VO>();

                // Verifica se o infAdProd está vazio, pois esse merge acarretaria uma nova página caso tivesse conteúdo
                bool allowedMerge = AllowMergeWithInfAdProd(items);
                
                for (int i = 0; i < items.Count; i++)
                {
                    NFeFullItem310VO currentItem = items[i];
                    newList.Add(currentItem);
                    // Both counters start at the count that includes the item itself, so any
                    // growth from CheckBreakFieldValues is the rows it appended for this item.
                    int lastPos = newList.Count;
                    int lastPosAppended = newList.Count;
                    this.CheckBreakFieldValues(currentItem.Item.GetType(), "det", currentItem.Item, currentItem, newList);
                    int currentPos = newList.Count;

                    // if item didnt have a break value, there is no need to replace item
                    if (allowedMerge && lastPosAppended != currentPos && !((NFeDynamicField310VO)newList[newList.Count - 1].Item.prod.dynamicField[0]).value.StartsWith("--"))
                    {
                        // Each appended row receives the next item's prod and tax data, keeps its
                        // own dynamic fields, and that item is consumed. Example: item 0 appends
                        // two rows, items 1 and 2 fill them, and the outer loop goes on from item
                        // 3. Merging stops early after an item whose marker was a separator; the
                        // separator is then put on the last row of newList.
                        bool haveItem = items.Count > i + 1;
                        bool breakItemToAppend = false;
                        while (haveItem && lastPosAppended < currentPos)
                        {
                            lastPosAppended++;
                            i++;
                            NFeFullItem310VO fullItem = items[i];
                            breakItemToAppend =
                                ((NFeDynamicField310VO)fullItem.Item.prod.dynamicField[0]).value.StartsWith("--");

                            fullItem.Item.prod.dynamicField = newList[lastPosAppended - 1].Item.prod.dynamicField;
                            newList[lastPosAppended - 1].Item.imposto = fullItem.Item.imposto;
                            newList[lastPosAppended - 1].Item.prod = fullItem.Item.prod;

                            haveItem = items.Count > i + 1 && breakItemToAppend == false;
                        }

                        if (breakItemToAppend)
                        {
                            ((NFeDynamicField310VO)newList[newList.Count - 1].Item.prod.dynamicField[0]).value =
                                GetBlankLineValue();
                        }
                    }

                    // Without CreateAllProductsLine, an item that gained rows gets the separator
                    // on its last row.
                    if (!_convert.CreateAllProductsLine && lastPos != newList.Count)
                    {
                        ((NFeDynamicField310VO)newList[newList.Count - 1].Item.prod.dynamicField[0]).value = GetBlankLineValue();
                    }
                }

                // Remove infAdProd caso não tenha sido utilizado
                foreach (NFeFullItem310VO nFeItem in newList)
                {
                    // Rows that still carry both xProd and infAdProd text lose the infAdProd text.
                    if (!string.IsNullOrEmpty(nFeItem.Item.infAdProd) && !string.IsNullOrEmpty(nFeItem.Item.prod.xProd))
                    {
                        nFeItem.Item.infAdProd = "";
                    }
                }

                items = newList;
            }
        }

        /// <summary>
        /// Verifica se o merge dos items da nota podem ser realizados em relação ao infAdProd
        /// </summary>
        /// <returns>Se o merge pode ser realizado ou não</returns>
        private bool AllowMergeWithInfAdProd(List<NFeFullItem310VO> items)
        {
            // Merging is allowed only when all of these hold: the clearable field ids include both
            // "prod.xProd" and "infAdProd", there is at least one item, the summary line or
            // IgnoreFirstMedicalLine is set, DET_INFADPROD is a break field, and the first item
            // has at least one medicine batch.
            if (_convert.ClearableFields == null)
            {
                return false;
            }

            if (!_convert.ClearableFields.ClearAbleFieldsEIds.Contains("prod.xProd") || !_convert.ClearableFields.ClearAbleFieldsEIds.Contains("infAdProd"))
            {
                return false;
            }

            // The items being broken are asked, as allItems is only filled after this pass.
            if (items.Count == 0)
            {
                return false;
            }

            if (!_convert.UseMedicalSummaryLine && !_convert.IgnoreFirstMedicalLine)
            {
                return false;
            }

            if (!hashBreakField.ContainsKey("DET_INFADPROD"))
            {
                return false;
            }

            if (_convert.UseMedicalSummaryLine)
            {
                // The summary row is only put before the batch rows after this pass, so the first
                // batch row is still the first item here.
                return items[0].Item.prod.med.Count > 0;
            }

            if (_convert.IgnoreFirstMedicalLine)
            {
                return items[0].Item.prod.med.Count > 0;
            }

            return false;
        }

        /// <summary>
        /// Walks the item's public fields, building upper-cased paths such as "DET_INFADPROD". Each
        /// string field that has a break field and a value that is too long or contains the break
        /// characters is split with SplitText. Each new row takes over the marker of the row before
        /// it, so the separator stays on the last row, and each gets the replicate fields from
        /// originalItem.
        /// </summary>
        private void CheckBreakFieldValues(Type itemType, string parentName,
            object obj, NFeFullItem310VO originalItem, List<NFeFullItem310VO> newList)
        {
            var fields = itemType.GetFields();

            foreach (var field in fields)
            {

                if (field.FieldType == typeof(string))
                {
                    string fName = parentName + "_" + field.Name;
                    if (this.hashBreakField.ContainsKey(fName.ToUpper()))
                    {
                        BreakField bf = (BreakField)this.hashBreakField[fName.ToUpper()];
                        // FieldPDF is upper-cased in place, which changes the shared break field
                        // entry and so the name SplitText gives each piece.
                        bf.FieldPDF = bf.FieldPDF.ToUpper();

                        string val = field.GetValue(obj).ToString();

                        // check if break condition was rached or value has to replace item
                        if (val.Length > bf.CharacterAmount || val.IndexOf(bf.BreakCharacters) > -1)
                        {
                            bool first = true;
                            foreach (NFeDynamicField310VO piece in SplitText(val, bf))
                            {
                                if (first)
                                {
                                    // infAdProd text never stays on the det row: even its first
                                    // piece moves to a new row, and the field is emptied. Any
                                    // other field keeps its first piece in place.
                                    if (fName.ToUpper() == "DET_INFADPROD")
                                    {
                                        field.SetValue(obj, string.Empty);

                                        // create new and move value to it
                                        NFeFullItem310VO nFeFullItem = new NFeFullItem310VO();

                                        // created the blank line
                                        NFeDynamicField310VO nFeDynamicField = new NFeDynamicField310VO();
                                        nFeDynamicField.name = "DET_PROD_LINE";

                                        // Remove the previous adding of the blank line if this tag is empty
                                        NFeFullItem310VO previousItem = (NFeFullItem310VO)newList[newList.Count - 1].Clone();
                                        // The new row takes the previous row's marker value,
                                        // separator or not; the previous row is replaced by a
                                        // clone with an empty marker.
                                        nFeDynamicField.value = ((NFeDynamicField310VO)previousItem.Item.prod.dynamicField[0]).value;
                                        ((NFeDynamicField310VO)previousItem.Item.prod.dynamicField[0]).value = "";
                                        newList[newList.Count - 1] = previousItem;

                                        nFeFullItem.Item.prod.dynamicField.Add(nFeDynamicField);
                                        nFeFullItem.Item.prod.dynamicField.Add(piece);
                                        this.CheckReplicateField(nFeFullItem.Item.GetType(), originalItem, "det", nFeFullItem.Item);
                                        newList.Add(nFeFullItem);
                                        first = false;
                                    }
                                    // new generic values
                                    else
                                    {
                                        field.SetValue(obj, piece.value);
                                        first = false;
                                    }
                                }
                                else
                                {
                                    // create new and append piece
                                    NFeFullItem310VO nFeFullItem = new NFeFullItem310VO();

                                    // Every later piece gets its own row in the same way, appended
                                    // in order.
                                    NFeDynamicField310VO nFeDynamicField = new NFeDynamicField310VO();
                                    nFeDynamicField.name = "DET_PROD_LINE";

                                    // Remove the previous adding of the blank line if this tag is empty
                                    NFeFullItem310VO previousItem = (NFeFullItem310VO)newList[newList.Count - 1].Clone();
                                    nFeDynamicField.value = ((NFeDynamicField310VO)previousItem.Item.prod.dynamicField[0]).value;
                                    ((NFeDynamicField310VO)previousItem.Item.prod.dynamicField[0]).value = "";
                                    newList[newList.Count - 1] = previousItem;

                                    nFeFullItem.Item.prod.dynamicField.Add(nFeDynamicField);
                                    nFeFullItem.Item.prod.dynamicField.Add(piece);
                                    this.CheckReplicateField(nFeFullItem.Item.GetType(), originalItem, "det", nFeFullItem.Item);
                                    newList.Add(nFeFullItem);
                                }
                            }
                        }
                        // InfAdProd must include a pulled line on it value, allowing top position alignment
                        else if (val.Trim().Length > 0 && fName.ToUpper() == "DET_INFADPROD")
                        {
                            // infAdProd text that needs no split still moves, whole and under the
                            // name DET_INFADPROD, to a row of its own below the item.
                            field.SetValue(obj, string.Empty);

                            // create new and move value to it
                            NFeFullItem310VO nFeFullItem = new NFeFullItem310VO();

                            NFeDynamicField310VO infAdProdField = new NFeDynamicField310VO();
                            infAdProdField.name = "DET_INFADPROD";
                            infAdProdField.value = val;

                            NFeDynamicField310VO blankLine = new NFeDynamicField310VO();
                            blankLine.name = "DET_PROD_LINE";

                            // Remove the previous adding of the blank line if this tag is empty
                            NFeFullItem310VO previousItem = (NFeFullItem310VO)newList[newList.Count - 1].Clone();
                            blankLine.value = ((NFeDynamicField310VO)previousItem.Item.prod.dynamicField[0]).value;
                            ((NFeDynamicField310VO)previousItem.Item.prod.dynamicField[0]).value = "";
                            newList[newList.Count - 1] = previousItem;

                            nFeFullItem.Item.prod.dynamicField.Add(blankLine);
                            nFeFullItem.Item.prod.dynamicField.Add(infAdProdField);
                            this.CheckReplicateField(nFeFullItem.Item.GetType(), originalItem, "det", nFeFullItem.Item);
                            newList.Add(nFeFullItem);
                        }
                    }
                }
                else
                {
                    // Verifica se é algo que precisa ser inicializado com instancia
                    if (field.FieldType == typeof(ArrayList))
                    {
                        if (field.Name != "NVE")
                        {
                            string fullName = ArrayListTypes[field.Name].FullName;
                            object child = this._assembly.CreateInstance(fullName);
                            CheckBreakFieldValues(child.GetType(), parentName + "_" + field.Name, child, originalItem, newList);
                        }
                    }
                    else
                    {
                        // .1 caso o field seja class, instanciate e popluate-o (exceto se for string)
                        if (field.FieldType.IsClass)
                        {
                            // Sub-objects missing on the item are created so the walk can
                            // continue; this leaves empty objects on rows whose XML had none.
                            object instance = field.GetValue(obj);
                            if (instance == null)
                            {
                                instance = _assembly.CreateInstance(field.FieldType.FullName);
                                field.SetValue(obj, instance);
                            }
                            CheckBreakFieldValues(field.FieldType, parentName + "_" + field.Name,
                                instance, originalItem, newList);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Cuts fieldValue into pieces named after the field's FieldPDF, using CharacterAmount as
        /// the longest piece and BreakCharacters as forced breaks. Only DynamicField and BreakField
        /// are read; for any other kind both settings stay unset and the result is empty.
        /// </summary>
        private List<NFeDynamicField310VO> SplitText(string fieldValue, FieldBase field)
        {
            string pdfName = null;
            int characterAmount = 0;
            string breakCharacters = null;
            if (field is DynamicField)
            {
                pdfName = ((DynamicField)field).FieldPDF;
                characterAmount = ((DynamicField)field).CharacterAmount;
                breakCharacters = ((DynamicField)field).BreakCharacters;
            }
            else if(field is BreakField)
            {
                pdfName = ((BreakField)field).FieldPDF;
                characterAmount = ((BreakField)field).CharacterAmount;
                breakCharacters = ((BreakField)field).BreakCharacters;
            }
            
            // Break characters that are empty or only whitespace count as not set.
            bool useBreakChar = !string.IsNullOrWhiteSpace(breakCharacters);
            

            NFeDynamicField310VO fieldAux = new NFeDynamicField310VO();
            fieldAux.name = pdfName;

            List<NFeDynamicField310VO> fields = new List<NFeDynamicField310VO>();
            // With neither a length nor break characters, the list comes back empty, without even
            // the unsplit text.
            if (characterAmount > 0 | useBreakChar)
            {
                // Short text without the break characters is returned as one piece, untouched and
                // untrimmed; this path is taken only when break characters are set.
                if (fieldValue.Length < characterAmount && useBreakChar != false && !fieldValue.Contains(breakCharacters))
                {
                    fieldAux.value = fieldValue;
                    fields.Add(fieldAux);
                }
                else if (useBreakChar && fieldValue.Contains(breakCharacters) && characterAmount < 1)
                {
                    // With break characters and no length limit, the text is split only at the
                    // break characters; empty parts are dropped and the rest are trimmed. Example:
                    // "A;B;;C" with ";" gives A, B and C.
                    string[] arrFielbValue = fieldValue.Split(new string[] {breakCharacters}, StringSplitOptions.RemoveEmptyEntries);

                    foreach (string m in arrFielbValue)
                    {
                        fieldAux = new NFeDynamicField310VO();
                        fieldAux.name = pdfName;
                        fieldAux.value = m.Trim();
                        fields.Add(fieldAux);
                    }
                }
                else if (characterAmount > 0)
                {
                    // Each pass cuts one piece off the front until the rest fits and holds no
                    // break characters; the rest then becomes the last piece. Example with limit
                    // 10 and break ";": "alpha beta gamma" gives "alpha beta" and "gamma", while
                    // "alpha betagamma" gives "alpha" and "betagamma".
                    while (fieldValue.Length > characterAmount || (useBreakChar && fieldValue.IndexOf(breakCharacters) > -1))
                    {
                        string val = string.Empty;
                        int indexOfBreakCharacters = -1;
                        if (useBreakChar)
                        {
                            indexOfBreakCharacters = fieldValue.IndexOf(breakCharacters);
                        }

                        // If the break characters fall within the limit, the piece is the text
                        // before them, cut to the limit if needed. Example: "ab;cd" gives "ab",
                        // then "cd".
                        if (useBreakChar && indexOfBreakCharacters > -1 && indexOfBreakCharacters <= characterAmount)
                        {
                            val = (fieldValue.Split(new string[] {breakCharacters}, StringSplitOptions.RemoveEmptyEntries).ToList()
                                .FirstOrDefault());
                            if (string.IsNullOrWhiteSpace(val))
                            {
                                fieldValue = string.Empty;
                                continue;
                            }
                            val = val.Trim();

                            if (val.Length > characterAmount)
                            {
                                val = val.Substring(0, characterAmount);
                            }
                        }
                        else
                        {
                            // Otherwise the piece is the first CharacterAmount characters.
                            val = fieldValue.Substring(0, characterAmount);
                        }



                        // it breaks value by spaces only if value has a space between words
                        if (val.Trim().Contains(" "))
                        {
                            bool inflin = false;
                            // verify if the break caracteres not are on new line and that are next character
                            if (fieldValue.Length - val.Length >= breakCharacters.Length)
                            {
                                // inflin records whether the break characters come right after the
                                // piece; in that case a cut in mid-word is kept.
                                inflin = fieldValue.Substring(val.Length, breakCharacters.Length) == breakCharacters;
                            }

                            // A piece that ends mid-word, with no trailing space and no space
                            // after it, is shortened to its last space, so the cut word moves to
                            // the next piece.
                            if (!val.EndsWith(" ") && fieldValue.Substring(val.Length, 1) != " ")
                            {
                                if (!useBreakChar || !inflin)
                                {
                                    // not good there is other information after this space, lets break by last space
                                    val = val.Substring(0, val.LastIndexOf(" "));
                                }
                            }
                        }

                        // A piece that still holds break characters keeps only the part before
                        // them.
                        if (useBreakChar && val.IndexOf(breakCharacters) > -1)
                        {
                            val = val.Split(new string[] {breakCharacters}, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
                        }
                        fieldAux = new NFeDynamicField310VO();
                        fieldAux.name = pdfName;
                        fieldAux.value = val.Trim();

                        fields.Add(fieldAux);

                        // Leading break characters are dropped, then the piece is removed from the
                        // front of the trimmed rest. A rest made up only of the break characters
                        // is emptied, which ends the loop.
                        if (fieldValue.StartsWith(breakCharacters))
                        {
                            fieldValue = fieldValue.Substring(breakCharacters.Length);
                        }
                        fieldValue = fieldValue.Trim().Remove(0, val.Length).Trim();
                        if (fieldValue.Equals(breakCharacters))
                        {
                            fieldValue = string.Empty;
                        }
                    }

                    // Whatever remains after the loop, within the limit and free of break
                    // characters, becomes the last piece, trimmed.
                    if (fieldValue.Length > 0)
                    {
                        fieldAux = new NFeDynamicField310VO();
                        fieldAux.name = pdfName;
                        fieldAux.value = fieldValue.Trim();
                        fields.Add(fieldAux);
                    }
                }
            }
            return fields;
        }
        #endregion
    }
}

/*
 * Turns each det element of an invoice XML into item rows for a paged form and writes those rows
 * page by page as register values. Execute must run first. It parses every det through the base
 * class parser and decorates each item with a DET_PROD_LINE separator, additional fields, lot
 * text, tax summary fields and folded NCM and cClassTrib text. It then optionally sorts the items,
 * inserts dynamic-field and break rows, wraps the tax summaries, and copies the result into
 * allItems, spreading lot, tracking and weapon lists into one row each. GenerateXmlData then
 * writes one page of allItems per call into a StringBuilder, carrying the next start row through
 * its ref index. The configured dynamic, replicate and break fields and the parsed variable items
 * are instance state that Execute rebuilds on every run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Text;
using log4net;

using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400;
using JalvaTec.eForms.DataServices.XmlData.Engines.NFe;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;

namespace JalvaTec.eForms.DataServices.XmlData.Managers.NFe
{
    /// <summary>
    /// Relies on ProcessType, ProcessGenerateType, GetRegisterValue and _assembly, which are not
    /// declared here and so come from its base class; the mapping properties below hand the base
    /// the item-level tables of NFe400Mapper.
    /// </summary>
    public class NFeItemManager400 : NFeAbstractManager400
    {
        /// <summary>
        /// Maps the names of ArrayList fields to their element types; the reflective walks below
        /// use it to create an element of the right type for a list field.
        /// </summary>
        public override IDictionary<string, Type> ArrayListTypes
        {
            get { return NFe400Mapper.ItemManagerArrayListTypes; }
        }

        public override IDictionary<string, string> Attributes
        {
            get { return NFe400Mapper.ItemManagerAttributes; }
        }

        /// <summary>
        /// Returns an instance dictionary that this class only ever creates empty.
        /// </summary>
        public override IDictionary<string, Hashtable> CodeFields
        {
            get { return _codeFields; }
        }

        /// <summary>
        /// Options of the current run, stored by Execute and read by every later pass it triggers,
        /// so those helpers cannot be used before Execute has run.
        /// </summary>
        private Parameters.NFeXmlDataParameters _convert;
        /// <summary>
        /// Final printable rows, filled by Execute and paged through by GenerateXmlData; it stays
        /// null until the first Execute, and later runs clear and refill the same list.
        /// </summary>
        public List<NFeFullItem400VO> allItems;
        private IDictionary<string, Hashtable> _codeFields = new Dictionary<string, Hashtable>();
        /// <summary>
        /// Dynamic values parsed from DynamicItensXml, grouped under the item number string each
        /// one names; rebuilt by LoadVariablesItens.
        /// </summary>
        private IDictionary<string, List<VariableItem>> _variablesItens;
        /// <summary>
        /// First allItems row of the page being written; GenerateXmlData loads it from its ref
        /// index and moves it on by one page.
        /// </summary>
        private int startIndex = 0;

        /// <summary>
        /// Cache of the dash line built by GetBlankLineValue, empty until first use.
        /// </summary>
        private string _blankLineValue = string.Empty;

        /// <summary>
        /// Configured dynamic, replicate and break fields, keyed by the upper-cased names
        /// GetDynamicFieldsVOs stores them under; Execute empties all three first, so a run never
        /// sees the settings of an earlier one.
        /// </summary>
        Hashtable hashDynamicField = new Hashtable();
        Hashtable hashReplicateField = new Hashtable();
        Hashtable hashBreakField = new Hashtable();

        public NFeItemManager400(ConversionEngineNFe400 engine)
            : base(engine)
        { }

        /// <summary>
        /// Builds allItems from the det elements of xDoc. Each det is parsed and decorated in turn.
        /// The whole list is then optionally sorted, widened by dynamic and break rows, and has its
        /// tax summaries wrapped. Finally it is copied into allItems, with lot, tracking and weapon
        /// lists spread over extra rows.
        /// </summary>
        public void Execute(XDocument xDoc, IDictionary<string, List<ValueObjects.Fields.AdditionalField>> additional, Parameters.NFeXmlDataParameters convert)
        {
            _convert = convert;
            // A new run starts paging from the first row again.
            startIndex = 0;

            this.hashBreakField.Clear();
            this.hashDynamicField.Clear();
            this.hashReplicateField.Clear();

            var allItens = new List<NFeFullItem400VO>();
            var itemType = typeof(NFeDet400VO);
            // Only det children of infNFe are read, in document order.
            IEnumerable<XElement> items = xDoc.FindElement("infNFe").FindChildren("det");
            // Zero-based det position, used both for the additional-field key and for the Position
            // kept through sorting.
            int index = 0;
            foreach (var item in items)
            {
                var fullItem = new NFeFullItem400VO();

                var detProdLinedynamicField = new NFeDynamicField400VO();
                detProdLinedynamicField.name = "DET_PROD_LINE";
                // The DET_PROD_LINE separator gets the dash line for every item when
                // CreateAllProductsLine is set; otherwise only a det whose XML text contains
                // infAdProd anywhere gets it, and for the other items the value is left unset.
                if (convert.CreateAllProductsLine)
                {
                    detProdLinedynamicField.value = GetBlankLineValue();
                }
                else
                {
                    if (item.ToString().Contains("infAdProd"))
                    {
                        detProdLinedynamicField.value = GetBlankLineValue();
                    }
                }

                // Fills fullItem.Item from the det element through the base parser, using the
                // NFeDet400VO type name as the path root.
                ProcessType(itemType, itemType.Name, fullItem.Item, item);

                // Additional fields are keyed by the det index padded to five digits, so index 7
                // looks up "00007".
                if (additional.ContainsKey(index.ToString().PadLeft(5, '0')))
                    fullItem.Additionals.AddRange(additional[index.ToString().PadLeft(5, '0')]);

                // Later code reads dynamicField[0] as this separator, so the separator has to be
                // the first entry of the list.
                fullItem.Item.prod.dynamicField.Add(detProdLinedynamicField);

                // The lot text goes into infAdProd before the NCM and cClassTrib entries are
                // appended, so those entries end up last in the text.
                CheckAddRastroToInfAdProd(convert, fullItem);

                AddTaxSummaryFields(fullItem);

                ConcatNcmAndClassTribToInfAdProd(fullItem);

                // Position keeps the det index so that dynamic values can still be matched to the
                // item after the list is sorted.
                fullItem.Position = index;

                allItens.Add(fullItem);
                index++;
            }

            // Clearing instead of replacing keeps any outside reference to allItems pointing at
            // the current rows.
            if (allItems != null)
                allItems.Clear();
            else
                allItems = new List<NFeFullItem400VO>();

            // The variable items must be loaded before the dynamic-field passes, which look them
            // up by item number.
            LoadVariablesItens();

            if (_convert.OrderItemsAlphabetically)
            {
                // OrderBy is stable, so items with equal descriptions keep their det order.
                allItens = allItens.OrderBy(x => x.Item.prod.xProd).ToList();
            }

            // Dynamic, replicate and break configuration comes only from this DynamicField
            // setting, so without it no extra rows are inserted here and no fields are broken.
            if (_convert.DynamicField != null && _convert.DynamicField.Fields.Count > 0)
            {
                GetDynamicFieldsVOs();
                if (_convert.OrderItemsAlphabetically)
                {
                    // After sorting, a list position no longer matches the det index, so the
                    // ordered pass finds variables through Position instead.
                    CheckOrderedDynamicFields(ref allItens);
                }else{
                    CheckDynamicFields(ref allItens);
                }

                // Breaking runs after the dynamic rows exist, so those rows are part of the list
                // it walks.
                CheckBreakFields(ref allItens);
            }

            // Runs with or without configuration; without a break field named after a summary
            // field, its lines are split at newlines only and are not wrapped.
            BreakTaxSummaryFields(ref allItens);

            foreach (var item in allItens)
            {
                // With lot data in use, more than one lot and a summary line wanted, a copy of the
                // item without lots is added first as the summary row, followed by the item
                // itself, which ReplicateRastroData then splits.
                if (!_convert.IgnoreMedicalData &&
                    item.Item.prod.rastro != null && item.Item.prod.rastro.Count > 1 && _convert.UseMedicalSummaryLine)
                {
                    var tmpItem = (NFeFullItem400VO)item.Clone();
                    // Caso seja uma linha em branco apaga	
                    if(((NFeDynamicField400VO)(tmpItem.Item.prod.dynamicField[0])).value.StartsWith("--"))
                    {
						((NFeDynamicField400VO)(tmpItem.Item.prod.dynamicField[0])).value = "";
					}

                    // The summary row shows no lots.
                    tmpItem.Item.prod.rastro.Clear();
                    // When med.vPMC is clearable, the summary row gets a fresh med object carrying
                    // only vPMC, so its other med values are not shown there.
                    if (_convert.ClearableFields != null && _convert.ClearableFields.ClearAbleFieldsEIds.Contains("med.vPMC"))
                    {
                        var tmpMed = new NFeMed400VO();
                        tmpMed.vPMC = item.Item.prod.med.vPMC;
                        tmpItem.Item.prod.med = tmpMed;
                    }
                    allItems.Add(tmpItem);
                }
                // The item is always added, and the Replicate methods below rely on it being the
                // last row of allItems when they start.
                allItems.Add(item);

                var currentItem = item.Item;

                // Lots become bare lot rows when AgroupProductLots is set; otherwise they become
                // full item copies, unless medical data is ignored.
                if (_convert.AgroupProductLots)
                {
                    ReplicateLotData(item, currentItem);
                }
                else
                {
                    if (!_convert.IgnoreMedicalData)
                        ReplicateRastroData(item, currentItem);
                }
                // Weapon lists are spread for every item, after its lot rows.
                ReplicateWeaponData(item, currentItem);
            }
        }

        /// <summary>
        /// Returns a line of 421 dashes, since the loop runs from 0 to 420 inclusive, built once
        /// and then cached. Throughout the class a separator is recognised by its leading "--":
        /// rows that close a group keep the dash line, and the others get an empty string.
        /// </summary>
        public string GetBlankLineValue()
        {
            if (_blankLineValue.Length == 0)
                for (int i = 0; i <= 420; i++)
                {
                    _blankLineValue += "-";
                }
            return _blankLineValue;
        }

        /// <summary>
        /// Spreads a weapon list of two or more entries over several rows: the item keeps the first
        /// weapon, and each further weapon gets a cloned row after it in allItems. Values are
        /// cleared on the item and on every clone but the last, so with three weapons only the row
        /// of the third shows prices. The separator ends up only on the last row of the group, and
        /// only if the item had one.
        /// </summary>
        private void ReplicateWeaponData(NFeFullItem400VO fullItem, NFeDet400VO actualItem)
        {
            if (actualItem.prod.arma != null &&
                actualItem.prod.arma.Count > 1)
            {
                // Remembers whether the item carried a separator before the steps below blank it.
                var detProdLineValue = ((NFeDynamicField400VO)(fullItem.Item.prod.dynamicField[0])).value.StartsWith("--");
                var itemsArr = new ArrayList(actualItem.prod.arma);
                // The list is emptied before cloning, and each clone then has exactly one weapon
                // added to it.
                actualItem.prod.arma.Clear();
                for (int i = 1; i < itemsArr.Count; i++)
                {
                    var arma = (NFeArma400VO)itemsArr[i];

                    // Before each clone is appended, the current last row of allItems loses its
                    // separator, so the separator moves down with the group.
                    var tmpVO = (NFeFullItem400VO)fullItem.Clone();
                    // Caso seja uma linha em branco apaga
                    if (((NFeDynamicField400VO)(allItems[allItems.Count - 1].Item.prod.dynamicField[0])).value.StartsWith("--"))
                    {
                        ((NFeDynamicField400VO)(allItems[allItems.Count - 1].Item.prod.dynamicField[0])).value = "";
                    }

                    tmpVO.Item.prod.arma.Add(arma);
                    allItems.Add(tmpVO);

                    // Every clone but the last is cleared, so the final row carries the values.
                    if (i < itemsArr.Count - 1)
                        ClearActualItemValues(tmpVO.Item);
                }

                // The item row itself never keeps the separator.
                if (((NFeDynamicField400VO)(actualItem.prod.dynamicField[0])).value.StartsWith("--"))
                {
                    ((NFeDynamicField400VO)(actualItem.prod.dynamicField[0])).value = "";
                }

                // Caso a linha do item original seja uma linha em branco, reatribui o valor
                if (detProdLineValue)
                {
                    ((NFeDynamicField400VO)(allItems[allItems.Count - 1].Item.prod.dynamicField[0])).value = GetBlankLineValue();
                }
                // The first weapon goes back on the item, which is then cleared like the other
                // non-final rows.
                actualItem.prod.arma.Add(itemsArr[0]);
                ClearActualItemValues(actualItem);
            }
        }

        /// <summary>
        /// Appends NCM and cClassTrib as labelled entries to infAdProd and blanks them on the item,
        /// so they print only inside that text. For infAdProd "Item text", NCM "12345678" and
        /// cClassTrib "000001" the result is "Item text NCM:12345678 | cClassTrib:000001". An item
        /// with neither value is left untouched.
        /// </summary>
        private void ConcatNcmAndClassTribToInfAdProd(NFeFullItem400VO fullItem)
        {
            var det = fullItem?.Item;
            if (det == null)
                return;

            var ncm = det.prod?.NCM?.Trim() ?? string.Empty;
            var cClassTrib = det.imposto?.IBSCBS?.cClassTrib?.Trim() ?? string.Empty;

            if (ncm.Length == 0 && cClassTrib.Length == 0)
                return;

            var sb = new StringBuilder();

            // Existing text is trimmed and kept first, with one space before the entries.
            if (!string.IsNullOrWhiteSpace(det.infAdProd))
                sb.Append(det.infAdProd.Trim());

            var entries = new List<string>();

            if (ncm.Length > 0)
                entries.Add(FormatTaxEntry("NCM", ncm));

            if (cClassTrib.Length > 0)
                entries.Add(FormatTaxEntry("cClassTrib", cClassTrib));

            if (sb.Length > 0)
                sb.Append(" ");

            sb.Append(string.Join(TaxSeparator, entries));

            det.infAdProd = sb.ToString();

            // The values are blanked only after being copied, and only where the owning objects
            // exist.
            if (det.prod != null)
                det.prod.NCM = string.Empty;

            if (det.imposto?.IBSCBS != null)
                det.imposto.IBSCBS.cClassTrib = string.Empty;
        }

        /// <summary>
        /// Finds the first non-blank string field named fieldName in any ICMS variant object that
        /// is set, walking the public fields of the ICMS holder in the order GetFields returns
        /// them. If only the group holding vBC "100,00" is set, asking for "vBC" returns "100,00";
        /// with no ICMS object or no match the result is empty.
        /// </summary>
        private static string GetIcmsValue(NFeDet400VO det, string fieldName)
        {
            var icms = det.imposto?.ICMS as object;
            if (icms == null)
                return string.Empty;

            foreach (var f in icms.GetType().GetFields())
            {
                var inner = f.GetValue(icms);
                if (inner == null)
                    continue;

                // A variant lacking the field yields null here and is skipped.
                var val = inner.GetType().GetField(fieldName)?.GetValue(inner) as string;
                if (!string.IsNullOrWhiteSpace(val))
                    return val.Trim();
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns ICMS value or "0,00" as default when not present.
        /// </summary>
        private static string GetIcmsValueOrDefault(NFeDet400VO det, string fieldName)
        {
            var value = GetIcmsValue(det, fieldName);
            return value.Length > 0 ? value : DefaultIcmsValue;
        }

        /// <summary>
        /// Adds "label:value" to sb, starting a new line with a newline character when sb already
        /// holds an entry; a blank value adds nothing, so an absent tax leaves no line.
        /// </summary>
        private static void AppendTaxLine(StringBuilder sb, string label, string value)
        {
            if (string.IsNullOrWhiteSpace(value))
	            return;

            if (sb.Length > 0)
	            sb.Append("\n");

            sb.Append(FormatTaxEntry(label, value));
        }

        /// <summary>
        /// Trims both parts and turns spaces in the label into underscores, so "IBS UF" with "
        /// 1,00" gives "IBS_UF:1,00".
        /// </summary>
        private static string FormatTaxEntry(string label, string value)
        {
            return label.Trim().Replace(' ', '_') + ":" + value.Trim();
        }

        /// <summary>
        /// Drops blank lines, trims spaces and pipes off each end, and joins the rest with " | ",
        /// so "ICMS:0,00" and " | IPI:5,00 |" become "ICMS:0,00 | IPI:5,00".
        /// </summary>
        private static string JoinTaxLines(string fieldName, List<string> lines)
        {
            var cleaned = lines
                .Where(l => !string.IsNullOrWhiteSpace(l))
                .Select(l => l.Trim().Trim('|').Trim())
                .Where(l => l.Length > 0)
                .ToList();

            return string.Join(TaxSeparator, cleaned);
        }
        /// <summary>
        /// Adds three summary fields holding one "label:value" line per tax for bases, rates and
        /// amounts, plus seven fixed label fields. ICMS is looked up with a "0,00" default, so each
        /// summary holds at least its ICMS line; the other taxes appear only when set. With only
        /// ICMS vBC "100,00" and IPI vBC "50,00", DET_BASESCALCULO becomes "ICMS:100,00", a
        /// newline, then "IPI:50,00".
        /// </summary>
        private void AddTaxSummaryFields(NFeFullItem400VO fullItem)
        {
            var det = fullItem?.Item;
            if (det == null)
	            return;

            var ibsCbs = det.imposto?.IBSCBS?.gIBSCBS;
            var ipiBC = det.imposto?.IPI?.IPITrib?.vBC;
            var isBC  = det.imposto?.IS?.vBCIS;

            var ipiTrib = det.imposto?.IPI?.IPITrib;
            var isTrib  = det.imposto?.IS;

            var basesSb = new StringBuilder();
            AppendTaxLine(basesSb, "IBS/CBS", ibsCbs?.vBC);
            AppendTaxLine(basesSb, "ICMS", GetIcmsValueOrDefault(det, "vBC"));
            AppendTaxLine(basesSb, "IS",   isBC);
            AppendTaxLine(basesSb, "IPI",  ipiBC);

            var aliqSb = new StringBuilder();
            AppendTaxLine(aliqSb, "IBS UF",  ibsCbs?.gIBSUF?.pIBSUF);
            AppendTaxLine(aliqSb, "IBS MUN", ibsCbs?.gIBSMun?.pIBSMun);
            AppendTaxLine(aliqSb, "CBS",     ibsCbs?.gCBS?.pCBS);
            AppendTaxLine(aliqSb, "ICMS",    GetIcmsValueOrDefault(det, "pICMS"));
            AppendTaxLine(aliqSb, "IS",      isTrib?.pIS);
            AppendTaxLine(aliqSb, "IPI",     ipiTrib?.pIPI);

            var vlrSb = new StringBuilder();
            AppendTaxLine(vlrSb, "IBS UF",  ibsCbs?.gIBSUF?.vIBSUF);
            AppendTaxLine(vlrSb, "IBS MUN", ibsCbs?.gIBSMun?.vIBSMun);
            AppendTaxLine(vlrSb, "CBS",     ibsCbs?.gCBS?.vCBS);
            AppendTaxLine(vlrSb, "ICMS",    GetIcmsValueOrDefault(det, "vICMS"));
            AppendTaxLine(vlrSb, "IS",      isTrib?.vIS);
            AppendTaxLine(vlrSb, "IPI",     ipiTrib?.vIPI);

            // BreakTaxSummaryFields later takes these three summary fields off the item again and
            // turns them into line lists on the full item.
            det.prod.dynamicField.Add(new NFeDynamicField400VO { name = "DET_BASESCALCULO", value = basesSb.ToString().Trim() });
            det.prod.dynamicField.Add(new NFeDynamicField400VO { name = "DET_ALIQUOTAS", value = aliqSb.ToString().Trim() });
            det.prod.dynamicField.Add(new NFeDynamicField400VO { name = "DET_VLRTRIBUTOS", value = vlrSb.ToString().Trim() });

            // Fixed labels, the same for every item.
            det.prod.dynamicField.Add(new NFeDynamicField400VO { name = "DET_IBSCBS", value = "IBS/CBS" });
            det.prod.dynamicField.Add(new NFeDynamicField400VO { name = "DET_ICMS", value = "ICMS" });
            det.prod.dynamicField.Add(new NFeDynamicField400VO { name = "DET_IS", value = "IS" });
            det.prod.dynamicField.Add(new NFeDynamicField400VO { name = "DET_IPI", value = "IPI" });
            det.prod.dynamicField.Add(new NFeDynamicField400VO { name = "DET_IBSUF", value = "IBS UF" });
            det.prod.dynamicField.Add(new NFeDynamicField400VO { name = "DET_IBSMUN", value = "IBS MUN" });
            det.prod.dynamicField.Add(new NFeDynamicField400VO { name = "DET_CBS", value = "CBS" });
        }

        /// <summary>
        /// True for text that, after trimming, starts with "NCM " or "cClassTrib: "; WrapByWord
        /// leaves such lines whole.
        /// </summary>
        private static bool IsProtectedLine(string text)
        {
            var t = (text ?? string.Empty).Trim();
            return t.StartsWith("NCM ", StringComparison.Ordinal) ||
                   t.StartsWith("cClassTrib: ", StringComparison.Ordinal);
        }

        /// <summary>
        /// Splits text into lines of at most maxLength characters at spaces, collapsing runs of
        /// spaces. A zero or negative limit, a short text or a protected line comes back as one
        /// trimmed line, and a single word longer than the limit stays whole on its own line. With
        /// limit 12, "ICMS:10,00 IPI:5,00" gives "ICMS:10,00" and "IPI:5,00".
        /// </summary>
        private static List<string> WrapByWord(string text, int maxLength)
        {
            var result = new List<string>();
            text = (text ?? string.Empty).Trim();

            if (maxLength <= 0 || text.Length <= maxLength || IsProtectedLine(text))
            {
                result.Add(text);
                return result;
            }

            var words = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var sb = new StringBuilder();
            foreach (var w in words)
            {
                // The next word plus its separating space would pass the limit, so the current
                // line is closed first.
                if (sb.Length > 0 && sb.Length + 1 + w.Length > maxLength)
                {
                    result.Add(sb.ToString());
                    sb.Clear();
                }

                if (sb.Length > 0)
                    sb.Append(' ');
                sb.Append(w);
            }

            if (sb.Length > 0)
                result.Add(sb.ToString());

            return result;
        }

        /// <summary>
        /// Splits a summary value at newlines and wraps each part to the CharacterAmount of a break
        /// field configured under the same upper-case name; with no such field the limit is 0 and
        /// the parts are not wrapped. Empty parts from doubled newlines are dropped.
        /// </summary>
        private List<string> GetTaxSummaryLines(string fieldName, string value)
        {
            int breakLen = 0;

            if (this.hashBreakField[fieldName] is BreakField br)
                breakLen = br.CharacterAmount;

            var lines = new List<string>();
            var raw = (value ?? string.Empty).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var r in raw)
            {
                lines.AddRange(WrapByWord(r, breakLen));
            }

            return lines;
        }

        /// <summary>
        /// Moves the three tax summary fields of each item off its dynamic fields and into its
        /// BasesCalculoLines, AliquotasLines and VlrTributosLines lists, which GenerateXmlData
        /// writes separately. The list is rebuilt in order and handed back through ref.
        /// </summary>
        private void BreakTaxSummaryFields(ref List<NFeFullItem400VO> items)
        {
            var newList = new List<NFeFullItem400VO>();

            foreach (var item in items)
            {
                newList.Add(item);

                var arrayLines = new List<string>();
                if (!string.IsNullOrWhiteSpace(item.Item.infAdProd))
                    arrayLines.Add(item.Item.infAdProd.Trim());

                // Walks backwards so that RemoveAt does not shift fields still to be visited.
                for (int i = item.Item.prod.dynamicField.Count - 1; i >= 0; i--)
                {
                    var field = (NFeDynamicField400VO)item.Item.prod.dynamicField[i];
                    if (Array.IndexOf(_taxSummaryFields, field.name) == -1)
                        continue;

                    var wrappedLines = GetTaxSummaryLines(field.name, field.value);

                    // Only the three summary names pass the filter above, so the final branch
                    // handles DET_VLRTRIBUTOS.
                    if (field.name == "DET_BASESCALCULO")
                        item.BasesCalculoLines = wrappedLines;
                    else if (field.name == "DET_ALIQUOTAS")
                        item.AliquotasLines = wrappedLines;
                    else
                        item.VlrTributosLines = wrappedLines;

                    item.Item.prod.dynamicField.RemoveAt(i);
                }

                if (arrayLines.Count > 1)
                {
                    item.Item.infAdProd = arrayLines[0];
                    AddInfAdProdExtraLines(item, arrayLines, newList);
                }
            }

            items = newList;
        }

        /// <summary>
        /// Gives each line after the first its own row after the item; that row holds a
        /// DET_PROD_LINE and a DET_INFADPROD field and receives the configured replicated fields.
        /// The item's separator moves to the last of these rows and the item's own is emptied, so
        /// with three lines two new rows follow and only the second carries the old separator
        /// value.
        /// </summary>
        private void AddInfAdProdExtraLines(
            NFeFullItem400VO item,
            List<string> lines,
            List<NFeFullItem400VO> newList)
        {
            var detProdLinedynamicField = (NFeDynamicField400VO)item.Item.prod.dynamicField[0];
            var lastValue = detProdLinedynamicField.value;
            detProdLinedynamicField.value = string.Empty;

            for (int i = 1; i < lines.Count; i++)
            {
                var newLine = new NFeFullItem400VO();
                var lineLine = new NFeDynamicField400VO();
                lineLine.name = "DET_PROD_LINE";
                lineLine.value = (i == lines.Count - 1) ? lastValue : string.Empty;
                newLine.Item.prod.dynamicField.Add(lineLine);

                var infAdProdLine = new NFeDynamicField400VO();
                infAdProdLine.name = "DET_INFADPROD";
                infAdProdLine.value = lines[i];
                newLine.Item.prod.dynamicField.Add(infAdProdLine);

                CheckReplicateField(newLine.Item.GetType(), item, "det", newLine.Item);
                newList.Add(newLine);
            }
        }

        /// <summary>
        /// When AddRastroToInfAdProd is set, appends one text block per lot and then trims the
        /// result. Each block holds the lot number and quantity, the two dates formatted dd/MM/yyyy
        /// and, when present, the aggregation code. Lot "L1" with quantity "10" on infAdProd "ABC"
        /// starts the text "ABC Lote: L1 Quant: 10", followed by the date parts. Convert.ToDateTime
        /// parses the dates with the current culture and throws FormatException on text it cannot
        /// read.
        /// </summary>
        private void CheckAddRastroToInfAdProd(Parameters.NFeXmlDataParameters convert, NFeFullItem400VO fullItem)
        {
            if (convert.AddRastroToInfAdProd)
            {
                StringBuilder sb = null;
                // A blank infAdProd on an item with lots is reset to empty, so the appended blocks
                // do not follow leftover whitespace.
                if (fullItem != null && fullItem.Item?.prod?.rastro?.Count > 0 && string.IsNullOrWhiteSpace(fullItem.Item.infAdProd))
                {
                    fullItem.Item.infAdProd = string.Empty;
                }
                foreach (NFeRastro400VO item in fullItem.Item.prod.rastro)
                {
                    sb = new StringBuilder();
                    sb.Append(" Lote: " + item.nLote);
                    sb.Append(" Quant: " + item.qLote);
                    sb.Append(" Fab: " + Convert.ToDateTime(item.dFab).ToString("dd/MM/yyyy"));
                    sb.Append(" Val: " + Convert.ToDateTime(item.dVal).ToString("dd/MM/yyyy"));
                    if(!string.IsNullOrWhiteSpace(item.cAgreg))
                        sb.Append(" Cod Agregação " + item.cAgreg);
                    fullItem.Item.infAdProd += sb.ToString();
                }
                fullItem.Item.infAdProd = fullItem.Item.infAdProd.Trim();
            }
        }

        /// <summary>
        /// Spreads a lot list of two or more entries: the item keeps the first lot, and each
        /// further lot gets a cloned row after it in allItems, with the separator moving to the
        /// last row as in ReplicateWeaponData. Which rows lose their values depends on the medical
        /// flags, as traced at the steps below.
        /// </summary>
        private void ReplicateRastroData(NFeFullItem400VO fullItem, NFeDet400VO actualItem)
        {
            if (actualItem.prod.rastro != null &&
                actualItem.prod.rastro.Count > 1)
            {
                Boolean detProdLineValue = ((NFeDynamicField400VO)(fullItem.Item.prod.dynamicField[0])).value.StartsWith("--");
                var itemsArr = new ArrayList(actualItem.prod.rastro);
                actualItem.prod.rastro.Clear();
                for (int i = 1; i < itemsArr.Count; i++)
                {
                    NFeRastro400VO rastro = (NFeRastro400VO)itemsArr[i];

                    var tmpVO = (NFeFullItem400VO)fullItem.Clone();

                    // Caso seja uma linha em branco apaga
                    if (((NFeDynamicField400VO)(allItems[allItems.Count - 1].Item.prod.dynamicField[0])).value.StartsWith("--"))
                    {
                        ((NFeDynamicField400VO)(allItems[allItems.Count - 1].Item.prod.dynamicField[0])).value = "";
                    }
                    allItems.Add(tmpVO);
                    tmpVO.Item.prod.rastro.Add(rastro);

                    // Clone rows are cleared when a summary row or IgnoreFirstMedicalLine is in
                    // use, and otherwise every clone but the last is cleared. With neither flag
                    // and three lots, only the clone for the third lot keeps the values and the
                    // additional fields.
                    if (_convert.UseMedicalSummaryLine || _convert.IgnoreFirstMedicalLine || i < itemsArr.Count - 1)
                    {
                        tmpVO.Additionals.Clear();
                        // Efetua a limpeza apenas em caso de resumo Medico, 
                        // em demais casos os dados adicionais do item deverão ser replicados
                        ClearActualItemValues(tmpVO.Item);
                    }
                }

                if (((NFeDynamicField400VO)(actualItem.prod.dynamicField[0])).value.StartsWith("--"))
                {
                    ((NFeDynamicField400VO)(actualItem.prod.dynamicField[0])).value = "";
                }

                // Caso a linha do item original seja uma linha em branco, reatribui o valor
                if (detProdLineValue)
                {
                    ((NFeDynamicField400VO)(allItems[allItems.Count - 1].Item.prod.dynamicField[0])).value = GetBlankLineValue();
                }
                var firstRast = (NFeRastro400VO)itemsArr[0];
                actualItem.prod.rastro.Add(itemsArr[0]);

                // The item row never keeps its additional fields, whichever flags are set.
                fullItem.Additionals.Clear();

                // The item row is cleared unless only IgnoreFirstMedicalLine is set; in that case
                // the first lot row keeps the values and all clones are blank. With
                // UseMedicalSummaryLine every lot row is blank, and the values sit on the summary
                // row made in Execute.
                if (!_convert.IgnoreFirstMedicalLine || _convert.UseMedicalSummaryLine)
                {
                    ClearActualItemValues(actualItem);	
                }
                
            }
        }

        /// <summary>
        /// Groups lots when AgroupProductLots is set: the item keeps its first lot, and each
        /// further lot becomes a bare row holding only an empty DET_PROD_LINE and a copy of that
        /// lot, with no product, tax or replicated values. Three lots give the item plus two lot
        /// rows, and the separator moves to the last row as in ReplicateWeaponData.
        /// </summary>
        private void ReplicateLotData(NFeFullItem400VO fullItem, NFeDet400VO actualItem)
        {
            if (actualItem.prod.rastro != null &&
                actualItem.prod.rastro.Count > 1)
            {
                Boolean detProdLineValue = ((NFeDynamicField400VO)(fullItem.Item.prod.dynamicField[0])).value.StartsWith("--");
                // The lot list is read as an ArrayList; newRastros ends up holding the lots that
                // move to their own rows, and RemoveRange cuts the same number of entries from the
                // item's list after its first entry.
                List<NFeRastro400VO> newRastros = ((ArrayList)actualItem.prod.rastro).Cast<NFeRastro400VO>().ToList();
                newRastros.RemoveAt(0); // Primeiro rastro sempre fica no item original
                ((ArrayList)actualItem.prod.rastro).RemoveRange(1, newRastros.Count);
                
                foreach (var rastro in newRastros)
                {
                    // Caso seja uma linha em branco apaga
                    if (((NFeDynamicField400VO)(allItems[allItems.Count - 1].Item.prod.dynamicField[0])).value.StartsWith("--"))
                    {
                        ((NFeDynamicField400VO)(allItems[allItems.Count - 1].Item.prod.dynamicField[0])).value = "";
                    }
                    // Each lot row is built from scratch rather than cloned, so it shows only the
                    // lot data.
                    var newFullItem = new NFeFullItem400VO();
                    newFullItem.Item = new NFeDet400VO();
                    newFullItem.Item.prod = new NFeProduct400VO();
                    newFullItem.Item.prod.dynamicField.Add(new NFeDynamicField400VO{name = "DET_PROD_LINE",  value = ""});
                    // The lot is copied field by field into a new object.
                    NFeRastro400VO rastroVO = new NFeRastro400VO {
                        nLote = rastro.nLote,
                        qLote = rastro.qLote,
                        dFab = rastro.dFab,
                        dVal = rastro.dVal,
                        cAgreg = rastro.cAgreg
                    };
                    
                    newFullItem.Item.prod.rastro.Add(rastroVO);
                    allItems.Add(newFullItem);
                }
                
                if (((NFeDynamicField400VO)(actualItem.prod.dynamicField[0])).value.StartsWith("--"))
                {
                    ((NFeDynamicField400VO)(actualItem.prod.dynamicField[0])).value = "";
                }
                // Caso a linha do item original seja uma linha em branco, reatribui o valor
                if (detProdLineValue)
                {
                    ((NFeDynamicField400VO)(allItems[allItems.Count - 1].Item.prod.dynamicField[0])).value = GetBlankLineValue();
                }
                
            }
        }

        /// <summary>
        /// Blanks the value fields of a row. With ClearableFields configured, only the paths it
        /// lists are blanked, through ClearFields. Without it a fixed set is blanked: unit price,
        /// discount, product value, pICMS in the listed ICMS groups, and pIPI.
        /// </summary>
        private void ClearActualItemValues(NFeDet400VO actualItem)
        {
            if (_convert.ClearableFields != null)
            {
                ClearFields(typeof(NFeDet400VO), actualItem, _convert.ClearableFields.ClearAbleFieldsEIds, "", null);
            }
            else
            {
                actualItem.prod.vUnCom = String.Empty;
                actualItem.prod.vDesc = String.Empty;
                actualItem.prod.vProd = String.Empty;
                // ICMS and IPI are optional on an item, so each is checked before its groups are
                // touched.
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
                if (actualItem.imposto.IPI != null)
                { 
                    if (actualItem.imposto.IPI.IPITrib != null)
                    {
                        actualItem.imposto.IPI.IPITrib.pIPI = String.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Blanks string fields whose dotted path is in clearableFieldsIds, descending only into
        /// objects and lists whose own names are listed too. Top-level strings match by bare name,
        /// such as "infAdProd", and strings in prod match "prod.xProd" once "prod" is listed.
        /// Inside ICMS a group's name starts with its parent's name, so the path stays "ICMS": with
        /// "ICMS" listed, pICMS in a group such as ICMS00 matches "ICMS.pICMS".
        /// </summary>
        private void ClearFields(Type type, object obj, List<string> clearableFieldsIds, string parentName, string grandpaName)
        {
            var fields = type.GetFields();
            foreach (var field in fields)
            {
                if (field.FieldType == typeof(System.String))
                {
                    // grandpaName replaces parentName when parentName starts with it, which folds
                    // a group like ICMS00 under its holder ICMS.
                    string itemPath = !String.IsNullOrEmpty(grandpaName) && parentName.StartsWith(grandpaName) ? grandpaName : parentName;

                    if (clearableFieldsIds.Contains(itemPath + "." + field.Name) || (String.IsNullOrEmpty(itemPath) && clearableFieldsIds.Contains(field.Name)))
                        field.SetValue(obj, String.Empty);
                }
                else if (field.FieldType == typeof(ArrayList))
                {
                    // A listed list name opens each of its elements, whose strings then match
                    // "<list>.<field>", so a rastro element's lot number matches "rastro.nLote".
                    if (clearableFieldsIds.Contains(field.Name))
                    {
                        var arrayList = (ArrayList)field.GetValue(obj);
                        if (arrayList.Count > 0)
                        {
                            foreach (var it in arrayList)
                            {
                                ClearFields(it.GetType(), it, clearableFieldsIds, field.Name, null);
                            }
                        }
                    }
                }
                else if (field.FieldType.IsClass)
                {
                    var parentObj = field.GetValue(obj);
                    if (parentObj != null)
                    {
                        // A child whose name starts with the parent's name keeps the parent's
                        // path, so a listed "ICMS" also opens ICMS00 and its siblings.
                        var itemPath = !String.IsNullOrEmpty(parentName) && field.Name.StartsWith(parentName) ? parentName : field.Name;
                        if (clearableFieldsIds.Contains(itemPath))
                        {
                            // The current parentName becomes grandpaName one level down, which
                            // drives the folding above.
                            ClearFields(field.FieldType, parentObj, clearableFieldsIds, field.Name, parentName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Blanks pICMS on any of the eight known ICMS group types and ignores anything else,
        /// including null.
        /// </summary>
        private void ClearICMSValues(object icms)
        {
            if (icms != null)
            {
                if (icms is NFeICMS00400VO)
                    ((NFeICMS00400VO) icms).pICMS = String.Empty;
                else if (icms is NFeICMS10400VO)
                    ((NFeICMS10400VO)icms).pICMS = String.Empty;
                else if (icms is NFeICMS20400VO)
                    ((NFeICMS20400VO)icms).pICMS = String.Empty;
                else if (icms is NFeICMS51400VO)
                    ((NFeICMS51400VO)icms).pICMS = String.Empty;
                else if (icms is NFeICMS70400VO)
                    ((NFeICMS70400VO)icms).pICMS = String.Empty;
                else if (icms is NFeICMS90400VO)
                    ((NFeICMS90400VO)icms).pICMS = String.Empty;
                else if (icms is NFeICMSPart400VO)
                    ((NFeICMSPart400VO)icms).pICMS = String.Empty;
                else if (icms is NFeICMSSN900400VO)
                    ((NFeICMSSN900400VO)icms).pICMS = String.Empty;
                else
                    return;
            }
        }

        /// <summary>
        /// Writes one page of rows, starting at allItems[index], into sb and returns whether rows
        /// remain after it. Each row is written with its position on the page (i - startIndex) as
        /// its row number. With 25 rows, maxOccurs 10 and index 20, rows 20 to 24 are written as 0
        /// to 4, index becomes 30 and the result is false.
        /// </summary>
        public Boolean GenerateXmlData(int maxOccurs, StringBuilder sb, int maxItemsInFirstPageDuplex, ref int index, bool useNewDuplexConfig, bool versoPage, ILog log)
        {
            startIndex = index;
            // The page size is capped by the total count, not by the rows left; the i <
            // allItems.Count test below stops the loop at the end.
            int dynamicMaxOccurs = allItems.Count < maxOccurs ? allItems.Count : maxOccurs;
            var counterDetItens = 0;
            //Lista de indices de item que necessitam de tag Obrigatória caso haja itens sem essa tag na pagina lida
            List<int> listMandadoryList = new List<int>();
            for (int i = startIndex; i < dynamicMaxOccurs + startIndex; i++)
            {
                if (i < allItems.Count)
                {
                    counterDetItens++;

                    var fullItem = allItems[i];
                    var item = fullItem.Item;
                    // The item's parsed fields are written first, through the base writer, under
                    // the "det" root.
                    ProcessGenerateType(item.GetType(), string.Empty, "det", item, sb, i - startIndex, -1);
                    //add item no listMandadoryList caso não haja tags obrigatórias
                    if (!String.IsNullOrEmpty(item.prod.vProd) &&
                        !String.IsNullOrEmpty(item.prod.qCom))
                    {
                        // Only rows with both a product value and a quantity get the default tax
                        // tags, which leaves out rows whose vProd was blanked or never set.
                        listMandadoryList.Add(i - startIndex);
                    }

                    foreach (AdditionalField extraField in fullItem.Additionals)
                    {
                        var index2 = extraField.Name.IndexOf(".");
                        // Additional field names are cut at the first "." before writing; a name
                        // without "." is left as it is, as a second pass over the same item (the
                        // next formulary) finds it already cut.
                        if (index2 > -1)
                            extraField.Name = extraField.Name.Substring(0, index2);
                        GetRegisterValue(sb, extraField.Name, extraField.Value, i - startIndex);
                    }
                    // Every dynamic field is written, the DET_PROD_LINE separator included.
                    foreach (NFeDynamicField400VO registerValue in fullItem.Item.prod.dynamicField)
                    {
                        GetRegisterValue(sb, registerValue.name, registerValue.value, i - startIndex);
                    }

                    // Tax lines go out under a name that already holds the page row, such as
                    // "DET_PROD.3.BASESCALCULO.0" for row 3, so -1 is passed as the index, as it
                    // is for the page-level message below.
                    if (fullItem.BasesCalculoLines.Count > 0)
                    {
                        var dfName = string.Format("DET_PROD.{0}.BASESCALCULO.0", i - startIndex);
                        var dfValue = JoinTaxLines("DET_BASESCALCULO", fullItem.BasesCalculoLines);
                        GetRegisterValue(sb, dfName, dfValue, -1);
                    }

                    if (fullItem.AliquotasLines.Count > 0)
                    {
                        var dfName = string.Format("DET_PROD.{0}.ALIQUOTAS.0", i - startIndex);
                        var dfValue = JoinTaxLines("DET_ALIQUOTAS", fullItem.AliquotasLines);
                        GetRegisterValue(sb, dfName, dfValue, -1);
                    }

                    if (fullItem.VlrTributosLines.Count > 0)
                    {
                        var dfName = string.Format("DET_PROD.{0}.VLRTRIBUTOS.0", i - startIndex);
                        var dfValue = JoinTaxLines("DET_VLRTRIBUTOS", fullItem.VlrTributosLines);
                        GetRegisterValue(sb, dfName, dfValue, -1);
                    }
                }
            }

            // Default tax tags are added only after all rows of the page are in sb, so the
            // presence check sees every row.
            if (listMandadoryList.Count > 0)
            {
                AddMandatoryDetItemTags(listMandadoryList, sb, log);
            }

            // The start moves by a full page even when the last page is short, so the returned
            // flag turns false once the end is passed.
            startIndex += maxOccurs;
            index = startIndex;
            // MSG_CONTINUA is written when this page wrote more rows than fit on a duplex front
            // page, or, under the new duplex setting, when this is a front page and rows remain.
            // With maxItemsInFirstPageDuplex 8 and 10 rows written, the first test holds.
            if ((maxItemsInFirstPageDuplex > 0 && counterDetItens > maxItemsInFirstPageDuplex) || (useNewDuplexConfig && !versoPage && allItems.Count > startIndex))
            {
                GetRegisterValue(sb, "MSG_CONTINUA", "CONTINUA NO VERSO", -1);
            }

            return allItems.Count > startIndex;
        }

        /// <summary>
        /// For each listed page row, writes "0,00" for ICMS base, ICMS value, ICMS rate and IPI
        /// rate when sb holds no entry for that row yet. Presence is checked in a snapshot of sb
        /// taken on entry, by looking for the tag name, a dot, the row number and "&lt;". Each name
        /// is checked once per row, so none is added twice.
        /// </summary>
        private void AddMandatoryDetItemTags(List<int> listMandadoryList, StringBuilder sb, ILog log)
        {
            string sbText = sb.ToString();

            foreach (int indexItem in listMandadoryList)
            {
                string valdetImpostoIcmsIcmsVBC = "DET_IMPOSTO_ICMS_ICMS_VBC";
                string valdetImpostoIcmsIcmsVICMS = "DET_IMPOSTO_ICMS_ICMS_VICMS";
                string valdetImpostoIcmsIcmsPICMS = "DET_IMPOSTO_ICMS_ICMS_PICMS";
                string valdetImpostoIpiIpitribPIPI = "DET_IMPOSTO_IPI_IPITRIB_PIPI";

                if (!sbText.Contains("DET_IMPOSTO_ICMS_ICMS_VBC." + indexItem + "<"))
                {
                    GetRegisterValue(sb, valdetImpostoIcmsIcmsVBC, "0,00", indexItem);
                }
                if (!sbText.Contains("DET_IMPOSTO_ICMS_ICMS_VICMS." + indexItem + "<"))
                {
                    GetRegisterValue(sb, valdetImpostoIcmsIcmsVICMS, "0,00", indexItem);
                }
                if (!sbText.Contains("DET_IMPOSTO_ICMS_ICMS_PICMS." + indexItem + "<"))
                {
                    GetRegisterValue(sb, valdetImpostoIcmsIcmsPICMS, "0,00", indexItem);
                }
                if (!sbText.Contains("DET_IMPOSTO_IPI_IPITRIB_PIPI." + indexItem + "<"))
                {
                    GetRegisterValue(sb, valdetImpostoIpiIpitribPIPI, "0,00", indexItem);
                }
            }
        }

        /// <summary>
        /// Parses DynamicItensXml into _variablesItens. One node is read before the loop; after
        /// that, every node whose local name starts with "item" is read as an item element whose
        /// first three child elements give, in order, its number, its field name and its value.
        /// Items sharing a number are kept together in document order. An exception while reading
        /// an entry is caught and ignored, and the loop reads on.
        /// </summary>
        public void LoadVariablesItens()
        {
            if (_variablesItens != null)
                _variablesItens.Clear();
            else
                _variablesItens = new Dictionary<string, List<VariableItem>>();

            if (!String.IsNullOrEmpty(_convert.DynamicItensXml))
            {
                using (XmlTextReader reader = new XmlTextReader(new StringReader(_convert.DynamicItensXml)))
                {
                    // No external resources are resolved while reading.
                    reader.XmlResolver = null;
                    // Whitespace nodes are skipped, so the three child reads land on elements.
                    reader.WhitespaceHandling = WhitespaceHandling.None;
                    reader.Read();
                    while (reader.Read())
                    {
                        try
                        { 
                            if (reader.LocalName.StartsWith("item"))
                            {
                                reader.ReadStartElement("item");
                                VariableItem vItem = new VariableItem();
                                // The child element names are not checked; position alone decides
                                // which value is which.
                                vItem.Number = reader.ReadElementContentAsString();
                                vItem.Name = reader.ReadElementContentAsString();
                                vItem.Value = reader.ReadElementContentAsString();

                                if (!_variablesItens.ContainsKey(vItem.Number))
                                {
                                    List<VariableItem> variablesList = new List<VariableItem>();
                                    variablesList.Add(vItem);
                                    _variablesItens[vItem.Number] = variablesList;
                                }
                                else
                                {
                                    List<VariableItem> variablesList = _variablesItens[vItem.Number];
                                    variablesList.Add(vItem);
                                    _variablesItens[vItem.Number] = variablesList;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Counts the rows from the last Execute; allItems is null before the first one.
        /// </summary>
        public int GetCountItems()
        {
            return allItems.Count;
        }

        /// <summary>
        /// Sorts the configured fields by type into the three lookup tables. Dynamic fields are
        /// keyed by FieldName, which variable items name; replicate and break fields are keyed by
        /// FieldPDF, which the reflective walks compare with paths such as "DET_PROD_XPROD". A
        /// later field with the same upper-cased key replaces an earlier one.
        /// </summary>
        private void GetDynamicFieldsVOs()
        {
            foreach (FieldBase fb in _convert.DynamicField.Fields)
            {
                if (fb is DynamicField)
                {
                    DynamicField df = (DynamicField)fb;
                    this.hashDynamicField[df.FieldName.ToUpper()] = df;
                }
                else if (fb is ReplicateField)
                {
                    ReplicateField rf = (ReplicateField)fb;
                    this.hashReplicateField[rf.FieldPDF.ToUpper()] = rf;
                }
                else if (fb is BreakField)
                {
                    BreakField br = (BreakField)fb;
                    this.hashBreakField[br.FieldPDF.ToUpper()] = br;
                }
            }
        }

        /// <summary>
        /// Inserts the dynamic values of each item into the list in det order, using the list
        /// position as the item number. Depending on the field's BeginInLine and MultipleLines, a
        /// value goes onto the item's row, onto extra rows after it, or onto a pending row that is
        /// added once the item's values are done. Extra rows receive the configured replicated
        /// fields from the item, and the rebuilt list replaces items.
        /// </summary>
        private void CheckDynamicFields(ref List<NFeFullItem400VO> items)
        {
            List<NFeFullItem400VO> newList = new List<NFeFullItem400VO>();

            for (int i = 0; i < items.Count; i++)
            {
                newList.Add(items[i]);
                // Index of the item's own row in newList; the rows added for it follow this index.
                var addLineIndex = newList.Count - 1;

                if (_variablesItens.ContainsKey(i.ToString()))
                {
                    List<VariableItem> variables = _variablesItens[i.ToString()];
                    // Pending row for values that do not go on an existing row; it is added after
                    // the item's last value if it holds any field.
                    NFeFullItem400VO closedFullItem = new NFeFullItem400VO();
                    IDictionary hashDynList = new Dictionary<string, bool>();
                    foreach (VariableItem variableItem in variables)
                    {
                        // A variable naming no configured dynamic field is skipped.
                        DynamicField currentDynamicField = (DynamicField)this.hashDynamicField[variableItem.Name.ToUpper()];
                        if (currentDynamicField != null)
                        {
                            NFeDynamicField400VO dfvo = new NFeDynamicField400VO();
                            dfvo.name = currentDynamicField.FieldPDF;
                            dfvo.value = variableItem.Value;
                            // With BeginInLine and MultipleLines, the first piece goes on the
                            // current last row and all later pieces collect on the pending row.
                            if (currentDynamicField.BeginInLine)
                            {
                                if (currentDynamicField.MultipleLines)
                                {
                                    //Colocar o primeiro valor na primeira linha de texto
                                    Boolean firstLine = true;
                                    foreach (NFeDynamicField400VO dfvoLine in SplitText(dfvo.value, currentDynamicField))
                                    {
                                        if (firstLine)
                                        {
                                            newList[newList.Count - 1].Item.prod.dynamicField.Add(dfvoLine);
                                            firstLine = false;
                                        }
                                        else
                                        {
                                            closedFullItem.Item.prod.dynamicField.Add(dfvoLine);

                                            CheckReplicateField(closedFullItem.Item.GetType(), items[i], "det", closedFullItem.Item);
                                        }
                                    }
                                }
                                else
                                {
                                    // BeginInLine without MultipleLines puts the whole value on
                                    // the item's own row.
                                    newList[addLineIndex].Item.prod.dynamicField.Add(dfvo);
                                }
                            }
                            else
                            {
                                // Each piece gets its own row with a dash separator and replicated
                                // fields, and the previous last row loses its separator, so the
                                // separator stays at the bottom.
                                if (currentDynamicField.MultipleLines)
                                {
                                    Boolean firstLine = true;
                                    var count = 1;
                                    foreach (NFeDynamicField400VO dfvoLine in SplitText(dfvo.value, currentDynamicField))
                                    {
                                        if (!firstLine || closedFullItem == null)
                                            closedFullItem = new NFeFullItem400VO();

                                        var lineLine = new NFeDynamicField400VO();
                                        lineLine.name = "DET_PROD_LINE";
                                        lineLine.value = GetBlankLineValue();
                                        closedFullItem.Item.prod.dynamicField.Add(lineLine);
                                        closedFullItem.Item.prod.dynamicField.Add(dfvoLine);

                                        CheckReplicateField(closedFullItem.Item.GetType(), items[i], "det", closedFullItem.Item);
                                        
                                        if (((NFeDynamicField400VO)(newList[newList.Count - 1].Item.prod.dynamicField[0])).value.StartsWith("--"))
                                        {
                                            ((NFeDynamicField400VO)(newList[newList.Count - 1].Item.prod.dynamicField[0])).value = "";
                                        }

                                        // Pieces first fill rows already made for earlier fields
                                        // of the same item, and a new row is added only past the
                                        // end; only the text of the piece is added to an
                                        // existing row.
                                        if (addLineIndex + count >= newList.Count)
                                        {
                                            newList.Add(closedFullItem);
                                        }
                                        else
                                        {
                                            newList[addLineIndex + count].Item.prod.dynamicField.Add(dfvoLine);
                                        }
                                        count++;
                                        // The pending row is dropped after each piece, so a later
                                        // first-time single-line value goes onto the current last
                                        // row.
                                        closedFullItem = null;
                                        firstLine = false;
                                    }
                                }
                                else
                                {
                                    // Without either flag, the first value for a PDF name goes
                                    // onto the pending row, or onto the last row when no pending
                                    // row exists.
                                    if (!hashDynList.Contains(dfvo.name))
                                    {
                                        hashDynList.Add(dfvo.name, true);
                                        if (closedFullItem == null)
                                        {
                                            newList[newList.Count - 1].Item.prod.dynamicField.Add(dfvo);
                                        }
                                        else
                                        {
                                            closedFullItem.Item.prod.dynamicField.Add(dfvo);
                                        }
                                    }
                                    else
                                    {
                                            // On a repeated PDF name, the last row is swapped for
                                            // a copy without its separator and a copy of the
                                            // pending row is appended; the pending row's last
                                            // field is then replaced by the new value, so each
                                            // repeat starts a new row.
                                            var tmpItem = (NFeFullItem400VO)newList[newList.Count - 1].Clone();
                                            // Caso seja uma linha em branco apaga
                                            if(((NFeDynamicField400VO)(tmpItem.Item.prod.dynamicField[0])).value.StartsWith("--"))
                                            {
                                                ((NFeDynamicField400VO)(tmpItem.Item.prod.dynamicField[0])).value = "";
                                            }

                                            newList[newList.Count - 1] = tmpItem;

                                            newList.Add((NFeFullItem400VO)closedFullItem.Clone());
                                            closedFullItem.Item.prod.dynamicField.RemoveAt(closedFullItem.Item.prod.dynamicField.Count - 1);
                                            closedFullItem.Item.prod.dynamicField.Add(dfvo);
                                    }
                                    if (closedFullItem != null)
                                    {
                                        // Replicated fields are refreshed on the pending row after
                                        // every single-line value.
                                        CheckReplicateField(closedFullItem.Item.GetType(), items[i], "det", closedFullItem.Item);
                                    }
                                }
                            }
                        }
                    }
                    // A pending row that holds fields is added last, after the previous last row
                    // is swapped for a copy without separator; the pending row's own dash
                    // separator is appended after its other fields.
                    if (closedFullItem != null)
                    {
                        if (closedFullItem.Item.prod.dynamicField.Count > 0)
                        {
                            var tmpItem = (NFeFullItem400VO)newList[newList.Count - 1].Clone();
                            // Caso seja uma linha em branco apaga
                            if(((NFeDynamicField400VO)(tmpItem.Item.prod.dynamicField[0])).value.StartsWith("--"))
                            {
                                ((NFeDynamicField400VO)(tmpItem.Item.prod.dynamicField[0])).value = "";
                            }
                            newList[newList.Count - 1] = tmpItem;
                            var aux = new NFeDynamicField400VO();
                            aux.name = "DET_PROD_LINE";
                            aux.value = GetBlankLineValue();
                            closedFullItem.Item.prod.dynamicField.Add(aux);
                            newList.Add(closedFullItem);
                        }
                    }
                }
            }
            items = newList;
        }

        /// <summary>
        /// Does the same as CheckDynamicFields for a sorted list: each item's variables are found
        /// through its Position, so numbers still refer to det order, and each item is handed to
        /// ProcessVariableItems.
        /// </summary>
        private void CheckOrderedDynamicFields(ref List<NFeFullItem400VO> items)
        {
            List<NFeFullItem400VO> newList = new List<NFeFullItem400VO>();

            foreach (var item in items)
            {
                newList.Add(item);

                var index = item.Position.ToString();
                if (_variablesItens.TryGetValue(index, out var variables))
                {
                    ProcessVariableItems(variables, item, newList);
                }
            }

            items = newList;
        }

        /// <summary>
        /// Per-item body of the ordered pass, following the same placement rules as
        /// CheckDynamicFields: pieces and values go onto the item's row, onto following rows, or
        /// onto a pending row that is added at the end.
        /// </summary>
        private void ProcessVariableItems(List<VariableItem> variableItems, NFeFullItem400VO currentItem, List<NFeFullItem400VO> newList)
        {
            NFeFullItem400VO closedFullItem = new NFeFullItem400VO();
            // The item's own row, just added by the caller.
            var index = newList.Count - 1;
            IDictionary hashDynList = new Dictionary<string, bool>();

            foreach (var variableItem in variableItems)
            {
                // The pattern match skips variables that have no configured dynamic field.
                if (hashDynamicField[variableItem.Name.ToUpper()] is DynamicField currentDynamicField)
                {
                    var dfvo = new NFeDynamicField400VO
                    {
                        name = currentDynamicField.FieldPDF,
                        value = variableItem.Value
                    };

                    if (currentDynamicField.BeginInLine)
                    {
                        // The first piece goes onto the last row and the later pieces onto the
                        // pending row.
                        if (currentDynamicField.MultipleLines)
                        {
                            Boolean firstLine = true;
                            foreach (NFeDynamicField400VO dfvoLine in SplitText(dfvo.value, currentDynamicField))
                            {
                                if (firstLine)
                                {
                                    newList[newList.Count - 1].Item.prod.dynamicField.Add(dfvoLine);
                                    firstLine = false;
                                }
                                else
                                {
                                    closedFullItem.Item.prod.dynamicField.Add(dfvoLine);

                                    CheckReplicateField(closedFullItem.Item.GetType(), currentItem, "det", closedFullItem.Item);
                                }
                            }
                        }
                        else
                        {
                            newList[index].Item.prod.dynamicField.Add(dfvo);
                        }
                    }
                    else
                    {
                        // One row per piece with a dash separator; pieces reuse rows already made
                        // for this item before new rows are appended.
                        if (currentDynamicField.MultipleLines)
                        {
                            Boolean firstLine = true;
                            var count = 1;
                            foreach (NFeDynamicField400VO dfvoLine in SplitText(dfvo.value, currentDynamicField))
                            {
                                if (!firstLine || closedFullItem == null)
                                {
                                    closedFullItem = new NFeFullItem400VO();
                                }

                                var lineLine = new NFeDynamicField400VO();
                                lineLine.name = "DET_PROD_LINE";
                                lineLine.value = GetBlankLineValue();
                                closedFullItem.Item.prod.dynamicField.Add(lineLine);

                                closedFullItem.Item.prod.dynamicField.Add(dfvoLine);

                                CheckReplicateField(closedFullItem.Item.GetType(), currentItem, "det", closedFullItem.Item);

                                if (((NFeDynamicField400VO)(newList[newList.Count - 1].Item.prod.dynamicField[0])).value.StartsWith("--"))
                                {
                                    ((NFeDynamicField400VO)(newList[newList.Count - 1].Item.prod.dynamicField[0])).value = "";
                                }

                                if (index + count >= newList.Count)
                                {
                                    newList.Add(closedFullItem);
                                }
                                else
                                {
                                    newList[index + count].Item.prod.dynamicField.Add(dfvoLine);
                                }
                                count++;
                                closedFullItem = null;
                                firstLine = false;
                            }
                        }
                        else
                        {
                            // The first value of a PDF name joins the pending row or the last row;
                            // a repeat pushes a copy of the pending row and replaces that row's
                            // last field.
                            if (!hashDynList.Contains(dfvo.name))
                            {
                                hashDynList.Add(dfvo.name, true);
                                if (closedFullItem == null)
                                {
                                    newList[newList.Count - 1].Item.prod.dynamicField.Add(dfvo);
                                }
                                else
                                {
                                    closedFullItem.Item.prod.dynamicField.Add(dfvo);
                                }
                            }
                            else
                            {
                                    var tmpItem = (NFeFullItem400VO)newList[newList.Count - 1].Clone();
                                    // Caso seja uma linha em branco apaga	
                                    if(((NFeDynamicField400VO)(tmpItem.Item.prod.dynamicField[0])).value.StartsWith("--"))
                                    {
                                        ((NFeDynamicField400VO)(tmpItem.Item.prod.dynamicField[0])).value = "";
                                    }

                                    newList[newList.Count - 1] = tmpItem;

                                    newList.Add((NFeFullItem400VO)closedFullItem.Clone());
                                    closedFullItem.Item.prod.dynamicField.RemoveAt(closedFullItem.Item.prod.dynamicField.Count - 1);
                                    closedFullItem.Item.prod.dynamicField.Add(dfvo);
                            }
                            if (closedFullItem != null)
                            {
                                CheckReplicateField(closedFullItem.Item.GetType(), currentItem, "det", closedFullItem.Item);
                            }
                        }
                    }
                }
            }

            // Flushes the pending row in the same way as CheckDynamicFields does.
            if (closedFullItem != null && closedFullItem.Item.prod.dynamicField.Count > 0)
            {
                var tmpItem = (NFeFullItem400VO)newList[newList.Count - 1].Clone();
                // Caso seja uma linha em branco apaga
                if(((NFeDynamicField400VO)(tmpItem.Item.prod.dynamicField[0])).value.StartsWith("--"))
                {
                    ((NFeDynamicField400VO)(tmpItem.Item.prod.dynamicField[0])).value = "";
                }
                newList[newList.Count - 1] = tmpItem;
                var lineLine = new NFeDynamicField400VO();
                lineLine.name = "DET_PROD_LINE";
                lineLine.value = GetBlankLineValue();
                closedFullItem.Item.prod.dynamicField.Add(lineLine);
                newList.Add(closedFullItem);
            }
        }

        /// <summary>
        /// Fills the string fields of a new row whose path is a configured replicate key, copying
        /// each value from originalItem. Paths are built from parentName and the field names joined
        /// by "_" and upper-cased, so prod.cProd under "det" becomes "DET_PROD_CPROD". Missing
        /// nested objects on the new row are created on the way, so the walk can reach every level.
        /// </summary>
        protected void CheckReplicateField(Type itemType, NFeFullItem400VO originalItem, String parentName, object obj)
        {
            FieldInfo[] itemFields = itemType.GetFields();

            foreach (FieldInfo fi in itemFields)
            {
                if (fi.FieldType == typeof(String))
                {
                    if (this.hashReplicateField.ContainsKey(parentName.ToUpper() + "_" + fi.Name.ToUpper()))
                    {
                        // GetReplicatedValue searches the original from its det root for the same
                        // path.
                        fi.SetValue(obj, GetReplicatedValue(originalItem.Item.GetType(), "det", originalItem.Item, parentName + "_" + fi.Name.ToUpper()));
                    }
                }
                else if (fi.FieldType == typeof(ArrayList))
                {
                    if (ArrayListTypes.ContainsKey(fi.Name))
                    {
                        String ali = ArrayListTypes[fi.Name].FullName;
                        object aObject = _assembly.CreateInstance(ali);
                        CheckReplicateField(fi.FieldType, originalItem, parentName + "_" + fi.Name, aObject);
                    }
                }
                else if (fi.FieldType.IsClass)
                {
                    object classObject = fi.GetValue(obj);
                    if (classObject == null)
                    {
                        // Created through the base _assembly by type name and stored on the row.
                        classObject = _assembly.CreateInstance(fi.FieldType.FullName);
                        fi.SetValue(obj, classObject);
                    }
                    CheckReplicateField(fi.FieldType, originalItem, parentName + "_" + fi.Name, classObject);
                }
            }
        }

        /// <summary>
        /// Searches obj depth first for the string field whose "_"-joined path equals tagName,
        /// ignoring case, and returns its value. A direct match returns even when it is empty; a
        /// nested search stops at the first non-empty result; no match gives "". Missing nested
        /// objects on the searched item are created and stored on it as the walk passes.
        /// </summary>
        private string GetReplicatedValue(Type itemType, String parentName, object obj, String tagName)
        {
            string returnValue = "";
            FieldInfo[] itemFields = itemType.GetFields();

            foreach (FieldInfo fi in itemFields)
            {
                if (fi.FieldType == typeof(String))
                {
                    if (parentName.ToUpper() + "_" + fi.Name.ToUpper() == tagName.ToUpper())
                    {
                        return fi.GetValue(obj).ToString();
                    }
                }
                else if (fi.FieldType == typeof(ArrayList))
                {
                    if (fi.Name != "NVE")
                    {
                        String ali = ArrayListTypes[fi.Name].FullName;
                        object aObject = _assembly.CreateInstance(ali);
                        GetReplicatedValue(fi.FieldType, parentName + "_" + fi.Name, aObject, tagName);
                    }
                }
                else if (fi.FieldType.IsClass)
                {
                    object classObject = fi.GetValue(obj);
                    if (classObject == null)
                    {
                        classObject = _assembly.CreateInstance(fi.FieldType.FullName);
                        fi.SetValue(obj, classObject);
                    }
                    returnValue = GetReplicatedValue(fi.FieldType, parentName + "_" + fi.Name, classObject, tagName);
                    if (returnValue.Length > 0)
                    {
                        break;
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Breaks the long configured fields of each item into continuation rows placed after it,
        /// using CheckBreakFieldValues, and does nothing without break fields. When
        /// AllowMergeWithInfAdProd holds, continuation rows are merged with the items that follow
        /// instead of standing alone. The rebuilt list replaces items.
        /// </summary>
        private void CheckBreakFields(ref List<NFeFullItem400VO> items)
        {
            if (this.hashBreakField.Count > 0)
            {
                List<NFeFullItem400VO> newList = new List<NFeFullItem400VO>();
                // Decided once for the whole list, from the configuration and the first item's
                // lots.
                var allowMergeWithInfAdProd = AllowMergeWithInfAdProd(items);
                for (var i = 0; i < items.Count; i++)
                {
                    NFeFullItem400VO item = items[i];

                    newList.Add(item);
                    // Two counts of rows before breaking: one stays fixed for the separator check
                    // below, and one is stepped through the merge.
                    var totalItemsBefore = newList.Count;
                    var totalItemsBeforeWithBreak = newList.Count;

                    CheckBreakFieldValues(item.Item.GetType(), "det", item.Item, item, newList);

                    var totalItemsAfterWithBreak = newList.Count;

                    // Merging needs new rows and a last row without a separator.
                    if (allowMergeWithInfAdProd &&
                        totalItemsBeforeWithBreak != totalItemsAfterWithBreak &&
                        !((NFeDynamicField400VO)(newList[newList.Count - 1].Item.prod.dynamicField[0])).value.StartsWith("--"))
                    {
                        // hasNextItem keeps the merge from reading past the end of items.
                        var hasNextItem = items.Count > i + 1;
                        var nextLineIsBlank = false;
                        while (hasNextItem && totalItemsBeforeWithBreak < totalItemsAfterWithBreak)
                        {
                            totalItemsBeforeWithBreak++;
                            i++;

                            var nextItem = items[i];

                            nextLineIsBlank = ((NFeDynamicField400VO)(nextItem.Item.prod.dynamicField[0])).value.StartsWith("--");
                            // The next item is not added as a row of its own. It takes the
                            // continuation row's dynamic fields, and the continuation row takes
                            // its prod and imposto, so the continuation text shares a row with
                            // that item's data. With two continuation rows, the next two items
                            // fill them.
                            nextItem.Item.prod.dynamicField = newList[totalItemsBeforeWithBreak - 1].Item.prod.dynamicField;
                            newList[totalItemsBeforeWithBreak - 1].Item.imposto = nextItem.Item.imposto;
                            newList[totalItemsBeforeWithBreak - 1].Item.prod = nextItem.Item.prod;
                            // Merging stops at the last item, when the continuation rows run out,
                            // or after an item that carried a separator.
                            hasNextItem = items.Count > i + 1 && !nextLineIsBlank;
                        }

                        // If merging stopped at a separator item, that separator moves to the last
                        // row.
                        if (nextLineIsBlank)
                        {
                            ((NFeDynamicField400VO)(newList[newList.Count - 1].Item.prod.dynamicField[0])).value = GetBlankLineValue();
                        }

                    }
                    // Without CreateAllProductsLine, an item that gained rows gets the separator
                    // on its last row.
                    if (!_convert.CreateAllProductsLine && totalItemsBefore != newList.Count)
                    {
                        ((NFeDynamicField400VO)(newList[newList.Count - 1].Item.prod.dynamicField[0])).value = GetBlankLineValue();
                    }
                }

                // After breaking, any row with both a product description and infAdProd text has
                // the infAdProd text cleared.
                foreach (var item in newList)
                {                
                    if(!String.IsNullOrEmpty(item.Item.infAdProd) &&
                        !String.IsNullOrEmpty(item.Item.prod.xProd))
                    {
                        item.Item.infAdProd = "";
                    }
                }

                items = newList;
            }
        }

        /// <summary>
        /// Merging continuation rows into following items needs prod.xProd and infAdProd clearable,
        /// medical handling, a break rule on DET_INFADPROD, and lot data on the first item. It is
        /// asked about the items being broken, as allItems is only filled after this pass.
        /// </summary>
        private bool AllowMergeWithInfAdProd(List<NFeFullItem400VO> items)
        {
            if (_convert.ClearableFields == null)
                return false;

            if (!_convert.ClearableFields.ClearAbleFieldsEIds.Contains("prod.xProd") ||
                !_convert.ClearableFields.ClearAbleFieldsEIds.Contains("infAdProd"))
                return false;

            if (items.Count == 0)
                return false;

            if (!_convert.UseMedicalSummaryLine && !_convert.IgnoreFirstMedicalLine)
                return false;

            if (!this.hashBreakField.ContainsKey("DET_INFADPROD"))
                return false;

            if (_convert.UseMedicalSummaryLine)
            {
                // The summary row is only put before the lot rows after this pass, so the first lot
                // row is still the first item here.
                return items[0].Item.prod.rastro.Count > 0;
            }

            // IgnoreFirstMedicalLine is set by this point, as the earlier check shows, so only the
            // first item's lots decide.
            return _convert.IgnoreFirstMedicalLine && items[0].Item.prod.rastro.Count > 0;
        }

        /// <summary>
        /// Walks an item like CheckReplicateField and handles each string field whose path is a
        /// break key. A value over CharacterAmount or containing BreakCharacters is split by
        /// SplitText. For DET_INFADPROD the field is emptied and every piece gets its own row; for
        /// other fields the first piece replaces the value and later pieces get rows. A shorter
        /// non-blank DET_INFADPROD is still moved to a row of its own.
        /// </summary>
        private void CheckBreakFieldValues(Type itemType, String parentName, object obj, NFeFullItem400VO originalItem, List<NFeFullItem400VO> newList)
        {
            FieldInfo[] itemFields = itemType.GetFields();

            foreach (FieldInfo fi in itemFields)
            {
                if (fi.FieldType == typeof(String))
                {
                    String currentField = parentName + "_" + fi.Name;
                    if (this.hashBreakField.ContainsKey(currentField.ToUpper()))
                    {
                        BreakField br = (BreakField)this.hashBreakField[currentField.ToUpper()];
                        // Upper-cases the configured PDF name in place, so the rows SplitText
                        // makes carry it in upper case.
                        br.FieldPDF = br.FieldPDF.ToUpper();
                        string strField = fi.GetValue(obj).ToString();
                        // With an empty BreakCharacters, IndexOf returns 0, so such values also go
                        // to SplitText, which returns a value within the limit as one piece.
                        if (strField.Length > br.CharacterAmount || strField.IndexOf(br.BreakCharacters) > -1)
                        {
                            Boolean firstLine = true;
                            foreach (NFeDynamicField400VO dfvoLine in SplitText(strField, br))
                            {
                                if (firstLine)
                                {
                                    if (currentField.ToUpper() == "DET_INFADPROD")
                                    {
                                        fi.SetValue(obj, "");
                                        NFeFullItem400VO vo = new NFeFullItem400VO();
                                        var lineLine = new NFeDynamicField400VO();
                                        lineLine.name = "DET_PROD_LINE";

                                        // The new row inherits the last row's separator value, and
                                        // the last row is replaced by a copy with its separator
                                        // emptied, so the separator keeps to the bottom; the new
                                        // row then receives replicated fields.
                                        var tmpItem = (NFeFullItem400VO)newList[newList.Count - 1].Clone();
                                        lineLine.value = ((NFeDynamicField400VO)(tmpItem.Item.prod.dynamicField[0])).value;
                                        ((NFeDynamicField400VO)(tmpItem.Item.prod.dynamicField[0])).value = "";

                                        newList[newList.Count - 1] = tmpItem;


                                        vo.Item.prod.dynamicField.Add(lineLine);
                                        vo.Item.prod.dynamicField.Add(dfvoLine);

                                        CheckReplicateField(vo.Item.GetType(), originalItem, "det", vo.Item);
                                        newList.Add(vo);
                                        firstLine = false;
                                    }
                                    else
                                    {
                                        fi.SetValue(obj, dfvoLine.value);
                                        firstLine = false;
                                    }
                                }
                                else
                                {
                                    NFeFullItem400VO vo = new NFeFullItem400VO();
                                    var lineLine = new NFeDynamicField400VO();
                                    lineLine.name = "DET_PROD_LINE";

                                    var tmpItem = (NFeFullItem400VO)newList[newList.Count - 1].Clone();
                                    lineLine.value = ((NFeDynamicField400VO)(tmpItem.Item.prod.dynamicField[0])).value;
                                    ((NFeDynamicField400VO)(tmpItem.Item.prod.dynamicField[0])).value = "";

                                    newList[newList.Count - 1] = tmpItem;

                                    vo.Item.prod.dynamicField.Add(lineLine);
                                    vo.Item.prod.dynamicField.Add(dfvoLine);

                                    CheckReplicateField(vo.Item.GetType(), originalItem, "det", vo.Item);
                                    newList.Add(vo);
                                }
                            }
                        }
                        else
                        {
                            if (strField.Trim().Length > 0 &&
                                currentField.ToUpper() == "DET_INFADPROD")
                            {
                                fi.SetValue(obj, "");
                                NFeFullItem400VO vo = new NFeFullItem400VO();
                                var dfvo = new NFeDynamicField400VO();
                                dfvo.name = "DET_INFADPROD";
                                dfvo.value = strField;
                                var lineLine = new NFeDynamicField400VO();
                                lineLine.name = "DET_PROD_LINE";

                                var tmpItem = (NFeFullItem400VO)newList[newList.Count - 1].Clone();
                                lineLine.value = ((NFeDynamicField400VO)(tmpItem.Item.prod.dynamicField[0])).value;
                                ((NFeDynamicField400VO)(tmpItem.Item.prod.dynamicField[0])).value = "";
                                newList[newList.Count - 1] = tmpItem;

                                vo.Item.prod.dynamicField.Add(lineLine);

                                vo.Item.prod.dynamicField.Add(dfvo);

                                CheckReplicateField(vo.Item.GetType(), originalItem, "det", vo.Item);
                                newList.Add(vo);
                            }
                        }
                    }
                }
                else if (fi.FieldType == typeof(ArrayList))
                {
                    if (fi.Name != "NVE")
                    {
                        String ali = ArrayListTypes[fi.Name].FullName;
                        object aObject = _assembly.CreateInstance(ali);
                        CheckBreakFieldValues(aObject.GetType(), parentName + "_" + fi.Name, aObject, originalItem, newList);
                    }
                }
                else if (fi.FieldType.IsClass)
                {
                    // Missing nested objects on the item are created and stored so the walk can go
                    // on.
                    object classObject = fi.GetValue(obj);
                    if (classObject == null)
                    {
                        classObject = _assembly.CreateInstance(fi.FieldType.FullName);
                        fi.SetValue(obj, classObject);
                    }
                    CheckBreakFieldValues(fi.FieldType, parentName + "_" + fi.Name, classObject, originalItem, newList);
                }
            }
        }

        /// <summary>
        /// Splits a value into pieces named after the field's FieldPDF, using CharacterAmount and
        /// BreakCharacters. A field that is neither a DynamicField nor a BreakField, or one with
        /// neither setting, gives an empty list. With only a break string, the value is cut at each
        /// occurrence and the trimmed parts are kept, so "A;B;;C" with ";" gives A, B and C. With a
        /// length, pieces are cut at the break string when it falls within the length, otherwise at
        /// the length itself.
        /// </summary>
        private List<NFeDynamicField400VO> SplitText(string fieldValue, FieldBase field)
        {
            string name = null;
            int charLength = 0;
            string breakChar = string.Empty;
            if (field is DynamicField)
            {
                name = ((DynamicField)field).FieldPDF;
                charLength = ((DynamicField)field).CharacterAmount;
                breakChar = ((DynamicField)field).BreakCharacters;
            }
            else if (field is BreakField)
            {
                name = ((BreakField)field).FieldPDF;
                charLength = ((BreakField)field).CharacterAmount;
                breakChar = ((BreakField)field).BreakCharacters;
            }

            bool useBreakChar = !string.IsNullOrWhiteSpace(breakChar);

            NFeDynamicField400VO dfvoLine = new NFeDynamicField400VO();
            dfvoLine.name = name;
            List<NFeDynamicField400VO> fieldLines = new List<NFeDynamicField400VO>();
            if (charLength > 0 | (useBreakChar))
            {

                // A value shorter than the limit with no break string in it stays one piece.
                if (fieldValue.Length < charLength && useBreakChar != false && !fieldValue.Contains(breakChar))
                {
                    dfvoLine.value = fieldValue;
                    fieldLines.Add(dfvoLine);

                }
                else if (useBreakChar && fieldValue.Contains(breakChar) && charLength < 1)
                {
                    var splitedArray = fieldValue.Split(new string[] { breakChar }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var part in splitedArray)
                    {
                        dfvoLine = new NFeDynamicField400VO();
                        dfvoLine.name = name;
                        dfvoLine.value = part.Trim();
                        fieldLines.Add(dfvoLine);
                    }
                }
                else if (charLength > 0)
                {
                    // Loops while the rest is too long or still holds the break string. With
                    // length 6 and no break string, "ABC DEF GHI" gives "ABC", "DEF" and "GHI";
                    // with length 10 and ";", "AB;CD;EF" gives "AB", "CD" and "EF".
                    while (fieldValue.Length > charLength || (useBreakChar && fieldValue.IndexOf(breakChar) > -1))
                    {
                        string lineValue = string.Empty;
                        int charIndex = -1;
                        if (useBreakChar)
                        {
                            charIndex = fieldValue.IndexOf(breakChar);
                        }

                        // The break string falls inside the limit, so the piece is the first
                        // non-empty part before it, cut to the limit if needed.
                        if (useBreakChar && charIndex > -1 && charIndex <= charLength)
                        {
                            lineValue = fieldValue.Split(new string[] { breakChar }, StringSplitOptions.RemoveEmptyEntries).ToList<string>().FirstOrDefault();
                            if (String.IsNullOrWhiteSpace(lineValue))
                            {
                                // A blank first part ends the loop, and the rest is dropped.
                                fieldValue = string.Empty;
                                continue;
                            }

                            lineValue = lineValue.Trim();
                            if (lineValue.Length > charLength)
                            {
                                lineValue = lineValue.Substring(0, charLength);
                            }
                        }
                        else
                        {
                            lineValue = fieldValue.Substring(0, charLength);
                        }

                        // A piece with an inner space that ends mid-word is cut back to its last
                        // space, unless a break string follows it directly.
                        if (lineValue.Trim().Contains(" "))
                        {
                            var startsWithBreakChar = false;
                            if (fieldValue.Length - lineValue.Length >= breakChar.Length)
                            {
                                startsWithBreakChar = fieldValue.Substring(lineValue.Length, breakChar.Length) == breakChar;
                            }
                            if (!lineValue.EndsWith(" ") && fieldValue.Substring(lineValue.Length, 1) != " ")
                            {
                                if (!useBreakChar || !startsWithBreakChar)
                                {
                                    lineValue = lineValue.Substring(0, lineValue.LastIndexOf(" "));
                                }
                            }
                        }

                        if (useBreakChar && lineValue.IndexOf(breakChar) > -1)
                        {
                            lineValue = lineValue.Split(new string[] { breakChar }, StringSplitOptions.RemoveEmptyEntries)[0];
                            lineValue = lineValue.Trim();
                        }

                        dfvoLine = new NFeDynamicField400VO();
                        dfvoLine.name = name;
                        dfvoLine.value = lineValue.Trim();
                        fieldLines.Add(dfvoLine);

                        // A leading break string is skipped before the piece is removed from the
                        // front of the rest.
                        if (fieldValue.StartsWith(breakChar))
                        {
                            fieldValue = fieldValue.Substring(breakChar.Length);
                        }

                        // The piece's length is removed from the front of the trimmed rest.
                        fieldValue = fieldValue.Trim().Remove(0, lineValue.Length).Trim();

                        // A rest made only of the break string counts as empty.
                        if (fieldValue.Equals(breakChar))
                        {
                            fieldValue = string.Empty;
                        }
                    }

                    // Whatever is left after the loop becomes the final piece.
                    if (fieldValue.Length > 0)
                    {
                        dfvoLine = new NFeDynamicField400VO();
                        dfvoLine.name = name;
                        dfvoLine.value = fieldValue.Trim();
                        fieldLines.Add(dfvoLine);
                    }
                }
            }

            return fieldLines;
        }

        /// <summary>
        /// Value the ICMS lookups use when a field is absent.
        /// </summary>
        private const string DefaultIcmsValue = "0,00";
        private const string TaxLineBreak = "\r\n";
        /// <summary>
        /// Joins tax entries in infAdProd and in the tax lines written for each row.
        /// </summary>
        private const string TaxSeparator = " | ";

        /// <summary>
        /// Names of the dynamic fields that BreakTaxSummaryFields moves into line lists.
        /// </summary>
        private static readonly string[] _taxSummaryFields = new[]
        {
            "DET_BASESCALCULO",
            "DET_ALIQUOTAS",
            "DET_VLRTRIBUTOS"
        };

    }
}

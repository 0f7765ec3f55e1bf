/*
 * Turns a graph of fiscal document value objects into delimited text using reflection.
 * ProcessField reads an object's public fields in the order reflection returns them. When the
 * object's dotted path has a LineMapping entry, it starts a new output line with the mapped
 * prefix, appends each string field as ';value', and then recurses into nested objects and
 * ArrayList items so child lines follow their parent. Subclasses supply ConvertXmlToTxt and the
 * tables LineMapping, ChoiceLineMapping, FieldException, NewLineException and ABFields. All output
 * goes into one shared StringBuilder, so the order of fields and recursive calls sets the order of
 * lines and columns. Several branches skip fields by moving the loop index, so they depend on that
 * field order.
 */
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe104;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe200;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe300;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeOS400;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeSimp400;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe100;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe300;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe310;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt
{
    /// <summary>
    /// Defines the <see cref="AbstractTransformXmlToTxt" />
    /// </summary>
    public abstract class AbstractTransformXmlToTxt
    {
        #region LineMapping

        /// <summary>
        /// Maps a dotted path to the text that starts an output line. The path can be parent.child,
        /// grandparent.parent.child, a path ending in an A/B/C variant, or a path ending in an
        /// event kind. A path with no entry starts no line.
        /// </summary>
        public abstract IDictionary<string, string> LineMapping { get; }

        #endregion LineMapping

        #region ChoiceLineMapping

        /// <summary>
        /// Dotted paths of fields that are one choice among several, such as CNPJ versus CPF. An
        /// empty choice field writes no column, while other empty strings still write ';'.
        /// </summary>
        public abstract List<string> ChoiceLineMapping { get; }

        #endregion ChoiceLineMapping

        #region FieldsException

        /// <summary>
        /// Checked in two ways. A bare type name (thisName) selects the A/B/C line through
        /// HandlerFieldException. A dotted thisName.field path keeps that field out of the first
        /// pass, so the second pass can write it as its own line or as a trailing column.
        /// </summary>
        public abstract List<string> FieldException { get; }

        #endregion FieldsException

        #region NewLineException

        /// <summary>
        /// Dotted paths, which must also be in FieldException to be reached, whose value the second
        /// pass appends as a trailing ';value' column instead of in field order. The column is
        /// written only when the value is non-empty, except IS.adRemIS, which is written even when
        /// empty.
        /// </summary>
        public abstract List<string> NewLineException { get; }

        #endregion NewLineException

        #region ABFields

        /// <summary>
        /// Maps thisName plus 'A' or 'B' to the index, in the reflected field array, of the field
        /// whose value decides that variant.
        /// </summary>
        public abstract Dictionary<string, int> ABFields { get; }

        #endregion ABFields

        /// <summary>
        /// The ConvertXmlToTxt
        /// </summary>
        /// <param name="xml">The xml<see cref="string"/></param>
        /// <returns>The <see cref="string"/></returns>
        public abstract string ConvertXmlToTxt(string xml);

        /// <summary>
        /// The ProcessField
        /// </summary>
        /// <param name="itemType">The itemType<see cref="Type"/></param>
        /// <param name="thisName">The thisName<see cref="string"/></param>
        /// <param name="parentName">The parentName<see cref="string"/></param>
        /// <param name="grandParentName">The grandParentName<see cref="string"/></param>
        /// <param name="obj">The obj<see cref="object"/></param>
        /// <param name="sb">The sb<see cref="StringBuilder"/></param>
        public void ProcessField(Type itemType, string thisName, string parentName, string grandParentName, object obj, StringBuilder sb)
        {
            string nameToMontFile;
            string form = string.Empty;

            // form is the two-level key parent.this. keyGrandParent adds one more ancestor so that
            // paths sharing a two-level name can be told apart, for example infDoc.infNF under
            // infCTeNorm versus under detCont.
            form = (parentName + "." + thisName);

            string keyGrandParent = $"{grandParentName}.{parentName}.{thisName}";
            // Only public fields are read. The later index jumps, the fields[index + 1] lookups
            // and fields[1] all assume the order reflection returns here.
            var fields = itemType.GetFields();

            // Set when the three-level key has replaced form, so the normal line-start branch
            // below does not run again for this object.
            bool headerHandled = false;

            #region Trata o cabeçalho

            // For these paths and types the two-level key is tried first. Only when it has no
            // entry does the three-level key become form, and a line starts only if that key is
            // mapped. If the two-level key exists, headerHandled stays false and the branch below
            // starts the line.
            if (keyGrandParent.Equals("infCTeNorm.infDoc.infNF") ||
                keyGrandParent.Equals("infCTeNorm.infDoc.infNFe") ||
                keyGrandParent.Equals("detCont.infDoc.infNF") ||
                keyGrandParent.Equals("detCont.infDoc.infNFe") ||
                obj is MDFeLacUnidCarga300VO ||
                obj is MDFeInfUnidCarga300VO ||
                obj is MDFeLacUnidTransp300VO ||
                obj is CTeLacUnidCarga200VO ||
                obj is CTeInfUnidCarga200VO ||
                obj is CTeLacUnidTransp200VO ||
                obj is CTeLacUnidCarga300VO ||
                obj is CTeInfUnidCarga300VO ||
                obj is CTeLacUnidTransp300VO ||
                obj is CTelacUnidCarga400VO ||
                obj is DetEventoNFeItemImmobilizationgImobilizacaogControleEstoque ||
                obj is DetEventoNFeFuelCreditAppropriationgControleEstoque ||
                obj is DetEventoNFeLossOrTheftEventByAcquirergControleEstoque ||
                obj is DetEventoNFeImportALCZFMgConsumogControleEstoque ||
                obj is DetEventoNFeLossOrTheftEventBySuppliergControleEstoque)
            {
                if (LineMapping.ContainsKey(form) == false)
                {
                    form = keyGrandParent;
                    headerHandled = true;

                    if (LineMapping.ContainsKey(form))
                    {
                        sb.AppendLine();
                        sb.Append(LineMapping[form]);
                    }
                }
            }

            #endregion Trata o cabeçalho

            if (headerHandled == false)
            {
                // A type listed in FieldException picks variant A, B or C of its line prefix.
                // Otherwise form starts the line. An event detail with no such key uses form plus
                // '.' plus its Kind.
                if (FieldException.Contains(thisName))
                {
                    HandlerFieldException(thisName, obj, sb, form, fields);
                }
                else if (LineMapping.ContainsKey(form))
                {
                    sb.AppendLine();
                    sb.Append(LineMapping[form]);
                }
                else if (obj is DetEvento)
                {
                    sb.AppendLine();
                    sb.Append(LineMapping[$"{form}.{(obj as DetEvento).Kind}"]);
                }
            }

            // First pass: writes the columns of the current line in field order. Fields listed by
            // dotted path in FieldException are left to the second pass.
            for (int index = 0; index < fields.Length; index++)
            {
                string fieldNameNested = thisName + "." + fields[index].Name;

                if (!FieldException.Contains(fieldNameNested))
                {
                    #region If field is nested class then call recursively "ProcessField"

                    // Only seg.infSeg is recursed into during this pass (except under
                    // MDFeSeg300VO), so its output lands at its position among the parent's
                    // columns. Every other nested class waits for the second pass.
                    if (fields[index].FieldType.IsClass && fieldNameNested.Equals("seg.infSeg") && (obj is MDFeSeg300VO) == false)
                    {
                        var nextObj = fields[index].GetValue(obj);

                        if (nextObj != null)
                        {
                            ProcessField(nextObj.GetType(), fields[index].Name, thisName, parentName, nextObj, sb);
                        }
                    }

                    #endregion If field is nested class then call recursively "ProcessField"

                    else if (fields[index].FieldType == typeof(string))
                    {
                        #region Its field

                        // A null string is written as an empty column.
                        nameToMontFile = fields[index].GetValue(obj) == null ? string.Empty : fields[index].GetValue(obj).ToString();

                        // In ICMS90 and ICMSSN900 groups, a mapped key parent.this.field marks a
                        // field that opens a sub-line. If that field has a value, the sub-line
                        // starts and the value becomes its first column. If it is empty, the whole
                        // optional block is skipped by advancing index.
                        if (thisName.Equals("ICMS90") || thisName.Equals("ICMSSN900"))
                        {
                            string key = $"{parentName}.{thisName}.{fields[index].Name}";

                            if (LineMapping.ContainsKey(key))
                            {
                                if (!string.IsNullOrEmpty(nameToMontFile))
                                {
                                    sb.AppendLine();
                                    sb.Append(LineMapping[key]);
                                }
                                else
                                {
                                    if (itemType.IsEqualsAny(typeof(NFeICMSSN900200VO), typeof(NFeICMSSN900310VO)))
                                    {
                                        // Worked example: on modBC the index grows by 4 and the
                                        // loop adds 1, so the next field read is five positions
                                        // on. On any other mapped field it is six positions on.
                                        index += fields[index].Name.Equals("modBC") ? 4 : 5;
                                    }
                                    else
                                    {
                                        // For other types with 900 in the name, the jump depends
                                        // on which field opens the block. FCP-ST fields (vBCFCPST)
                                        // lengthen the modBCST block from 5 to 8 extra fields.
                                        if (itemType.Name.IndexOf("900", StringComparison.InvariantCultureIgnoreCase) > -1)
                                        {
                                            switch (fields[index].Name)
                                            {
                                                case "modBC":
                                                    index += 4;
                                                    break;

                                                case "modBCST":
                                                    if (fields.Any(x => x.Name.IndexOf("vBCFCPST", StringComparison.InvariantCultureIgnoreCase) > -1))
                                                    {
                                                        index += 8;
                                                    }
                                                    else
                                                    {
                                                        index += 5;
                                                    }
                                                    break;

                                                case "pCredSN":
                                                    index += 1;
                                                    break;
                                            }
                                        }
                                        else
                                        {
                                            // For types without 900, FCP fields extend the modBC
                                            // block from 4 to 14 extra fields, and other mapped
                                            // fields from 5 to 15.
                                            if (fields.Any(x => x.Name.IndexOf("vBCFCP", StringComparison.InvariantCultureIgnoreCase) > -1))
                                            {
                                                index += fields[index].Name.Equals("modBC") ? 14 : 15;
                                            }
                                            else
                                            {
                                                index += fields[index].Name.Equals("modBC") ? 4 : 5;
                                            }
                                        }
                                    }

                                    // Skips the append, so the omitted block leaves no columns at
                                    // all, not even empty ones.
                                    continue;
                                }
                            }

                            // Reached for unmapped fields and for mapped fields that have a value.
                            sb.Append(";" + nameToMontFile);
                        }
                        else if (thisName.Equals("gCred") &&
                                 obj is NFegCred400VO)
                        {
                            // gCred items are already written as joined columns by the parent's
                            // first pass, so their own string fields are skipped when the second
                            // pass recurses into them.
                            continue;
                        }
                        else
                        {
                            // When the path is in ChoiceLineMapping, one column carries CNPJ, or
                            // CPF if CNPJ is empty, or idEstrangeiro if both are empty.
                            if (fields[index].Name.Equals("CNPJ") || fields[index].Name.Equals("CNPJPg"))
                            {
                                // For the listed transport and MDFe types the choice is not
                                // merged. CNPJ falls through and, because it is in
                                // ChoiceLineMapping, is written only when non-empty, leaving CPF
                                // to its own field.
                                if (ChoiceLineMapping.Contains(fieldNameNested))
                                {
                                    //Minuta de transporte
                                    if (obj is CTeProp104VO || //CTe 1.04
                                        obj is CTeProp200VO || //CTe 2.00
                                        obj is MDFeProp100VO || //MDFe 1.00
                                        obj is MDFeInfCIOT300VO || //MDFe 3.00
                                        obj is MDFeProp300VO || //MDFe 3.00
                                        obj is MDFeInfContratante300VO || //MDFe 3.00
                                        obj is MDFeInfPag300VO) //MDFe 3.00
                                    {
                                        //Do nothing
                                    }
                                    else
                                    {
                                        if (string.IsNullOrEmpty(nameToMontFile) && fields[index + 1].Name.Equals("CPF"))
                                        {
                                            nameToMontFile = fields[index + 1].GetValue(obj) == null ? string.Empty : fields[index + 1].GetValue(obj).ToString();
                                        }

                                        if (string.IsNullOrEmpty(nameToMontFile) && fields[index + 1].Name.Equals("CPFPg"))
                                        {
                                            nameToMontFile = fields[index + 1].GetValue(obj) == null ? string.Empty : fields[index + 1].GetValue(obj).ToString();
                                        }

                                        if (fields.Length > (index + 2) && string.IsNullOrEmpty(nameToMontFile) && fields[index + 2].Name.Equals("idEstrangeiro"))
                                        {
                                            nameToMontFile = fields[index + 2].GetValue(obj) == null ? string.Empty : fields[index + 2].GetValue(obj).ToString();
                                        }

                                        sb.Append(";" + nameToMontFile);

                                        // Worked example: with CNPJ at index 3 and an
                                        // idEstrangeiro field anywhere in the type, index becomes
                                        // 5 and the loop moves to 6, past CPF and idEstrangeiro.
                                        // Without idEstrangeiro it becomes 4, skipping only CPF.
                                        index = fields.Any(x => x.Name.Equals("idEstrangeiro")) ? (index + 2) : (index + 1);

                                        continue;
                                    }
                                }
                            }

                            // When CNPJDest is empty, the next field's value is used instead. That
                            // field is skipped only when it is named CPFDest.
                            if (fields[index].Name.Equals("CNPJDest") && ChoiceLineMapping.Contains(fieldNameNested))
                            {
                                if (string.IsNullOrEmpty(nameToMontFile))
                                {
                                    nameToMontFile = fields[index + 1].GetValue(obj) == null ? string.Empty : fields[index + 1].GetValue(obj).ToString();
                                }

                                sb.Append(";" + nameToMontFile);

                                if (fields[index + 1].Name.Equals("CPFDest"))
                                {
                                    index += 1;
                                }
                            }
                            else if (string.IsNullOrEmpty(nameToMontFile))
                            {
                                // Empty choice fields add no column; any other empty field adds an
                                // empty column.
                                if (ChoiceLineMapping.Contains(fieldNameNested) == false)
                                {
                                    sb.Append(";" + nameToMontFile);
                                }
                            }
                            else
                            {
                                sb.Append(";" + nameToMontFile);
                            }
                        }

                        #endregion Its field
                    }

                    else if (fields[index].FieldType == typeof(ArrayList) && (fields[index].Name.Equals("NVE") || fields[index].Name.Equals("CIOT")))
                    {
                        #region NVE is MDFe

                        // NVE and CIOT lists become a single column with the items joined by '##'.
                        ArrayList strList = (ArrayList)fields[index].GetValue(obj);
                        sb.Append(";" + string.Join("##", strList.Cast<string>().ToList<string>()));

                        #endregion NVE is MDFe
                    }

                    #region Eventos

                    else if (fields[index].FieldType == typeof(ArrayList) &&
                        fields[index].Name.IsEqualsAny("gConsumo", "gCredPres", "gImobilizacao", "gConsumoComb", "gCredito", "gPerecimento", "gItemNaoFornecido") &&
                        obj is DetEvento)
                    {
                        #region Controle de estoque - ItemNaoFornecido

                        // The event Kind takes the parent slot in the recursive call, so each
                        // item's key becomes Kind.groupName. Overwriting grandParentName also
                        // changes it for the rest of this call. The second pass skips these lists
                        // so they are not written twice.
                        grandParentName = (obj as DetEvento).Kind;

                        var listFields = (ArrayList)fields[index].GetValue(obj);
                        foreach (var itemListFields in listFields)
                        {
                            ProcessField(itemListFields.GetType(), fields[index].Name, grandParentName, parentName, itemListFields, sb);
                        }

                        #endregion Controle de estoque - ItemNaoFornecido
                    }

                    #endregion Eventos

                    #region Nativo nfe 400

                    else if (fields[index].FieldType == typeof(ArrayList) &&
                             fields[index].Name.Equals("gCred"))
                    {
                        // gCred becomes three columns, each joining one property across all items
                        // with '##'. For example, two items give 'c1##c2;p1##p2;v1##v2'.
                        var gCreds = ((ArrayList)fields[index].GetValue(obj)).Cast<NFegCred400VO>();

                        var cCredPresumidoValues = gCreds.Select(credit => credit.cCredPresumido);
                        var pCredPresumidoValues = gCreds.Select(credit => credit.pCredPresumido);
                        var vCredPresumidoValues = gCreds.Select(credit => credit.vCredPresumido);

                        string cCredPresumido = string.Join("##", cCredPresumidoValues);
                        string pCredPresumido = string.Join("##", pCredPresumidoValues);
                        string vCredPresumido = string.Join("##", vCredPresumidoValues);

                        sb.Append(";" + cCredPresumido + ";" + pCredPresumido + ";" + vCredPresumido);
                    }

                    #endregion Nativo nfe 400
                }
            }

            // Second pass, run after the current line's columns are written. Non-string fields are
            // recursed into so child lines follow. Fields in FieldException (and seg.infSeg) first
            // try the handlers below, and any field that matches none of them is dropped.
            foreach (var field in fields)
            {
                string fieldName = thisName + "." + field.Name;

                if (FieldException.Contains(fieldName) || (fieldName.Equals("seg.infSeg") && (obj is MDFeSeg300VO) == false))
                {
                    // A mapped path writes its own line with the value as the only column, and
                    // only when the value is non-empty.
                    if (LineMapping.ContainsKey(fieldName))
                    {
                        nameToMontFile = field.GetValue(obj) == null ? string.Empty : field.GetValue(obj).ToString();

                        if (!string.IsNullOrEmpty(nameToMontFile))
                        {
                            sb.AppendLine();
                            sb.Append(LineMapping[fieldName] + ";" + nameToMontFile);
                        }
                    }
                    else if (NewLineException.Contains(fieldName))
                    {
                        nameToMontFile = field.GetValue(obj) == null ? string.Empty : field.GetValue(obj).ToString();

                        if (!string.IsNullOrEmpty(nameToMontFile) || fieldName == "IS.adRemIS")
                        {
                            sb.Append(";" + nameToMontFile);
                        }
                    }
                    else if (fieldName.Equals("imp.infAdFisco") &&
                             (obj is CTeOS_400_infCTe_imp_VO) == false)
                    {
                        // fields[1] is taken as vTotTrib. If vTotTrib is blank, a new imp.vTotTrib
                        // line starts with an empty vTotTrib column followed by infAdFisco.
                        // Otherwise infAdFisco is appended to the line the first pass already
                        // wrote.
                        string vTotTrib = fields[1]?.GetValue(obj)?.ToString();
                        string infAdFisco = field.GetValue(obj) == null ? string.Empty : field.GetValue(obj).ToString();

                        if (!string.IsNullOrWhiteSpace(vTotTrib) || !string.IsNullOrWhiteSpace(infAdFisco))
                        {
                            if (string.IsNullOrWhiteSpace(vTotTrib))
                            {
                                sb.AppendLine();
                                sb.Append(LineMapping[$"imp.vTotTrib"] + $";;{infAdFisco}");
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(infAdFisco))
                                {
                                    sb.Append(";" + infAdFisco);
                                }
                            }
                        }
                    }
                    else if (fieldName.Equals("imp.infAdFisco") &&
                        (obj is CTeOS_400_infCTe_imp_VO))
                    {
                        // The CTeOS 4.00 imp type also carries vTotDFe, so it uses a routine that
                        // looks fields up by name.
                        ProcessImpInfAdFiscoCTeOS400(obj, sb, fields, field);
                    }
                    else
                    {
                        continue;
                    }
                }

                // Strings were written in the first pass; here only lists and nested objects
                // produce output.
                if (field.FieldType != typeof(string))
                {
                    // Array list
                    if (field.FieldType == typeof(ArrayList))
                    {
                        var fieldList = (ArrayList)field.GetValue(obj);

                        foreach (var itemList in fieldList)
                        {
                            // Each string item in a list gets its own line under thisName.field,
                            // and only when that path is mapped.
                            if (itemList is string)
                            {
                                if (LineMapping.ContainsKey(thisName + "." + field.Name))
                                {
                                    sb.AppendLine();
                                    sb.Append(LineMapping[thisName + "." + field.Name] + ";" + itemList);
                                }
                            }
                            else //Para as unidades de carga
                            {
                                if (obj is MDFeInfUnidCarga300VO ||
                                    obj is CTeInfUnidCarga300VO ||
                                    obj is CTeInfUnidCarga200VO)
                                {
                                    // For unit-of-cargo children, the grandparent is prepended
                                    // once to the name passed down, so the child's three-level key
                                    // carries one more ancestor.
                                    parentName = parentName.Contains(grandParentName) ? parentName : $"{grandParentName}.{parentName}";
                                }

                                if (!(obj is DetEvento && field.Name.IsEqualsAny("gConsumo", "gCredPres", "gImobilizacao", "gConsumoComb", "gCredito", "gPerecimento", "gItemNaoFornecido")))
                                {
                                    ProcessField(itemList.GetType(), field.Name, thisName, parentName, itemList, sb);
                                }
                            }
                        }
                    }
                    //Outra classe
                    else if (field.FieldType.IsClass)
                    {
                        // Nested objects are recursed into after the parent's columns. A null
                        // value writes nothing.
                        var nextObj = field.GetValue(obj);

                        if (nextObj != null)
                        {
                            ProcessField(nextObj.GetType(), field.Name, thisName, parentName, nextObj, sb);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the CTeOS 4.00 tax totals. Nothing is written when vTotTrib, infAdFisco and
        /// vTotDFe are all blank.
        /// </summary>
        private void ProcessImpInfAdFiscoCTeOS400(object obj, StringBuilder sb, FieldInfo[] fields, FieldInfo field)
        {
            var (vTotTrib, infAdFisco, vTotDFe) = ExtractImpValues(obj, fields, field);

            if (!ShouldProcessImpValues(vTotTrib, infAdFisco, vTotDFe))
            {
                return;
            }

            AppendFormattedValues(sb, vTotTrib, infAdFisco, vTotDFe);
        }

        private (string vTotTrib, string infAdFisco, string vTotDFe) ExtractImpValues(object obj, FieldInfo[] fields, FieldInfo field)
        {
            string vTotTrib = GetFieldValue(fields, "vTotTrib", obj);
            string infAdFisco = field?.GetValue(obj)?.ToString() ?? string.Empty;
            string vTotDFe = GetFieldValue(fields, "vTotDFe", obj);

            return (vTotTrib, infAdFisco, vTotDFe);
        }

        private string GetFieldValue(FieldInfo[] fields, string fieldName, object obj)
        {
            // A missing field or a null value gives an empty string.
            return fields.FirstOrDefault(f => f.Name == fieldName)?.GetValue(obj)?.ToString() ?? string.Empty;
        }

        private bool ShouldProcessImpValues(string vTotTrib, string infAdFisco, string vTotDFe)
        {
            return !string.IsNullOrWhiteSpace(vTotTrib) || !string.IsNullOrWhiteSpace(infAdFisco) || !string.IsNullOrWhiteSpace(vTotDFe);
        }

        private void AppendFormattedValues(StringBuilder sb, string vTotTrib, string infAdFisco, string vTotDFe)
        {
            // A blank vTotTrib starts a new imp.vTotTrib line shaped 'prefix;;infAdFisco;vTotDFe'.
            // With vTotTrib present, its line already exists from the first pass, so only trailing
            // columns are added.
            if (string.IsNullOrWhiteSpace(vTotTrib))
            {
                sb.AppendLine().AppendFormat("{0};;{1};{2}",
                    LineMapping["imp.vTotTrib"],
                    infAdFisco,
                    vTotDFe);

                return;
            }

            AppendComplementIfNeeded(sb, infAdFisco, vTotDFe);
        }

        private void AppendComplementIfNeeded(StringBuilder sb, string fiscoValue, string totDFeValue)
        {
            // When both are blank nothing is appended, and the line keeps only its vTotTrib
            // column.
            if (string.IsNullOrWhiteSpace(fiscoValue) && string.IsNullOrWhiteSpace(totDFeValue))
            {
                return;
            }

            sb.AppendFormat(";{0};{1}", fiscoValue, totDFeValue);
        }

        /// <summary>
        /// Picks the line variant: A if the field at index "&lt;name&gt;A" has a value, otherwise
        /// B, otherwise C. A null field value counts as empty.
        /// </summary>
        private void HandlerFieldException(string thisName, object obj, StringBuilder sb, string key, FieldInfo[] fields)
        {
            // The key passed in is form, so the variant keys are form plus A, B or C. The ABFields
            // indexes must match the reflected field order.
            int index = ABFields[thisName + "A"];
            if (!string.IsNullOrEmpty(fields[index].GetValue(obj)?.ToString()))
            {
                sb.AppendLine();
                sb.Append(LineMapping[key + "A"]);
            }
            else
            {
                index = ABFields[thisName + "B"];
                if (!string.IsNullOrEmpty(fields[index].GetValue(obj)?.ToString()))
                {
                    sb.AppendLine();
                    sb.Append(LineMapping[key + "B"]);
                }
                else
                {
                    sb.AppendLine();
                    sb.Append(LineMapping[key + "C"]);
                }
            }
        }
    }
}

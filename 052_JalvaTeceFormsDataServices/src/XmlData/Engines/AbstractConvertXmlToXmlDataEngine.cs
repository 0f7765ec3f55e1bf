/*
 * Turns parsed document XML into flat XmlData register text, as a shared base for engines; each
 * derived engine implements Execute and supplies the MaskedFields and FormatFields dictionaries.
 * GetMask formats a single value, either through the static MaskManager or through a
 * numeric-decimal mask chosen by key. The file-name, printer-command, escaping and automatic-field
 * helpers each return one string, the last one a serialized DataSet. The three GetInfDoc methods
 * strip namespaces, parse the document and fill the matching names dictionary. They then walk
 * documents, transport units, cargo units and seals depth first, appending one pattern register
 * per value to a shared StringBuilder. Register names come from formatting dictionary templates
 * with the document name and position indexes, so a dictionary must be filled before the Build
 * methods that read it run.
 */
using log4net;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.Masks;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace JalvaTec.eForms.DataServices.XmlData.Engines
{
    /// <summary>
    /// Abstract Class To Convert Xml To XmlData Engines
    /// </summary>
    public abstract class AbstractConvertXmlToXmlDataEngine
    {
        #region Constantes

        /// <summary>
        /// Constant XMLBegin.
        /// </summary>
        protected const string XMLBegin = @"<?xml version=""1.0"" encoding=""utf-8""?>";

        /// <summary>
        /// Constant XMLDataFileBegin.
        /// </summary>
        protected const string XMLDataFileBegin = "<XMLDataFile>";

        /// <summary>
        /// Constant XMLDataFileEnd.
        /// </summary>
        protected const string XMLDataFileEnd = "</XMLDataFile>";

        /// <summary>
        /// Constant XMLBodyBegin.
        /// </summary>
        protected const string XMLBodyBegin = "<XMLBody>";

        /// <summary>
        /// Constant XMLBodyEnd.
        /// </summary>
        protected const string XMLBodyEnd = "</XMLBody>";

        /// <summary>
        /// Hands each page of the finished text, up to its XMLBody end, to verifyPage on its own
        /// and joins the results, so a check that takes the first match of a register name finds
        /// it on every page and copy.
        /// </summary>
        protected static string ForEachPage(string xml, Func<string, string> verifyPage)
        {
            // Split treats the text after the last XMLBody end as one more page, so verifyPage
            // sees it too. For "A</XMLBody>B</XMLBody>" it is called with "A", "B" and "". Join
            // then puts each end tag back between the results, so an identity check returns the
            // input unchanged.
            return string.Join(XMLBodyEnd, xml.Split(new[] { XMLBodyEnd }, StringSplitOptions.None).Select(verifyPage));
        }

        /// <summary>
        /// Constant XMLFormularyEnd.
        /// </summary>
        protected const string XMLFormularyEnd = "</Formulary>";

        /// <summary>
        /// Constant XMLGroupsEnd.
        /// </summary>
        protected const string XMLGroupsEnd = "</Groups>";

        /// <summary>
        /// Constant Pattern.
        /// </summary>
        protected const string pattern = "<register><attribute>{0}</attribute><value>{1}</value></register>";

        #endregion Constantes

        #region Properties

        /// <summary>
        /// Propety to get Masked Fields 
        /// </summary>
        public abstract IDictionary<string, MaskTypeEnum> MaskedFields { get; }

        /// <summary>
        /// Propety to get Format Fields 
        /// </summary>
        public abstract IDictionary<string, FormatField> FormatFields { get; }

        /// <summary>
        /// log Information if custon Mask can generate a exception.
        /// </summary>
        public ILog Log { get; set; }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Standard Abstract Convert Methos
        /// </summary>
        /// <param name="convert">Standard Object to execute</param>
        public abstract void Execute(AbstractXmlDataParameters convert);

        /// <summary>
        /// Gets Field Mask.
        /// </summary>
        /// <param name="tag">Tag</param>
        /// <param name="value">The value to apply mask.</param>
        /// <param name="group">Group</param>
        /// <returns>The xml data with mask.</returns>
        public string GetMask(string tag, string value, string group)
        {
            // The value is returned as given when the key is in neither dictionary, or when a
            // MaskedFields entry resolves to a null mask class.
            var maskedString = value;
            var key = tag;

            // Lookups use the renamed key, so a vTRec tag is masked with whatever is configured
            // for vRec. The later FormatFields check on the raw tag still lets a vTRec entry apply
            // when vRec has none.
            key = ReplaceTagsCTeSimpForCTe(key);

            // vTar and vCarga are looked up with their group as a prefix, so group "X" and tag
            // "vTar" give the key "X.vTar". The same tag can then carry a different mask in each
            // group.
            if (tag == "vTar")
            {
                key = group + '.' + tag;
            }
            else if (tag == "vCarga")
            {
                key = group + '.' + tag;
            }

            // MaskedFields wins over FormatFields when a key is in both. The mask type enum is
            // turned into a mask class by the shared static MaskManager.
            if (MaskedFields.Keys.Contains(key))
            {
                IMask maskClass = _maskManager.GetFormatClass(MaskedFields[key]);
                if (maskClass != null)
                {
                    maskedString = maskClass.Format(value);
                }
            }
            else if (FormatFields.Keys.Contains(key))
            {
                // Before numeric formatting, every character other than digits, dots and commas is
                // removed. So "R$ 1.234,56" reaches the mask as "1.234,56", and a minus sign is
                // removed as well.
                value = Regex.Replace(value, "[^0-9.,]", string.Empty);
                var maskClass = new MaskNumericDecimalFormat(FormatFields[key]);
                maskedString = maskClass.Format(value);
            }
            else if (FormatFields.Keys.Contains(tag))
            {
                // This branch is reached when the renamed or group-prefixed key has no format
                // entry; the raw tag is tried instead. So "vTar" with no "X.vTar" entry still gets
                // a plain "vTar" format.
                value = Regex.Replace(value, "[^0-9.,]", string.Empty);
                var maskClass = new MaskNumericDecimalFormat(FormatFields[tag]);
                maskedString = maskClass.Format(value);
            }

            return maskedString;
        }

        /// <summary>
        /// Método que troca as tags do CTeSimp para CTe.
        /// </summary>
        /// <param name="key">Chave.</param>
        /// <returns>Chave Modificada.</returns>
        private static string ReplaceTagsCTeSimpForCTe(string key)
        {
            // Only vTRec is renamed; every other key comes back unchanged.
            if (key.Equals("vTRec"))
            {
                return "vRec";
            }

            return key;
        }

        /// <summary>
        /// Gets Printer Command.
        /// </summary>
        /// <param name="command">Comand to replace</param>
        /// <param name="commands">Driver Commands</param>
        /// <returns>The Printer Driver Command..</returns>
        public string GetPrinterCommand(string command, List<DriverCommand> commands)
        {
            // A null or empty command gives an empty string, and a null or empty command list
            // returns the command as given. Otherwise the first DriverCommand whose Command
            // matches exactly supplies its Value, and with no match the command is returned
            // unchanged.
            if (!string.IsNullOrEmpty(command))
            {
                if (commands == null || commands.Count == 0)
                {
                    return command;
                }

                DriverCommand driver = commands.Find(x => x.Command == command);
                if (driver != null)
                {
                    return driver.Value;
                }

                return command;
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets Document User
        /// </summary>
        /// <param name="fileName">Gets the file name.</param>
        /// <returns>The User who generated the form.</returns>
        public string GetDocumentUser(string fileName)
        {
            // The user is the text between the first "{@" and the first "@}". For
            // "x{@usr@}{@Rep@}" pos is 1 and Substring(3, 6 - 3) gives "usr". Because pos must be
            // above zero, a marker at index 0 is not counted and such names fall back to
            // FormsUser.
            int pos = fileName.IndexOf("{@");
            if (pos > 0)
            {
                return fileName.Substring(pos + 2, fileName.IndexOf("@}") - (pos + 2));
            }

            return "FormsUser";
        }

        /// <summary>
        /// Gets Document Title
        /// </summary>
        /// <param name="fileName">Gets the file name.</param>
        /// <returns>The Title for form.</returns>
        public string GetDocumentTitle(string fileName)
        {
            string value;

            // The title is the second "{@...@}" pair, and the first marker must again lie after
            // index 0. For "x{@usr@}{@Rep@}" the second search starts at 3 and finds 8, and
            // Substring(10, 13 - 10) returns "Rep". With only one pair the result is "No Name".
            int pos = fileName.IndexOf("{@");
            if (pos > 0)
            {
                pos = fileName.IndexOf("{@", pos + 2);
                value = pos < 0 ? "No Name" : fileName.Substring(pos + 2, fileName.IndexOf("@}", pos) - (pos + 2));
            }
            else
            {
                value = "No Name";
            }

            return value;
        }


        /// <summary>
        /// Escapes Html Characters in Additional Data
        /// </summary>
        /// <param name="advo">advo</param>
        /// <returns>string with additional data.</returns>
        public string UpdateCaractereHtmlFromDataAdditional(string advo)
        {
            // Only angle brackets are replaced, so the text can sit inside a register value;
            // ampersands and quotes are kept as they are. Null or empty input yields an empty
            // string.
            var retorno = string.Empty;
            if (!string.IsNullOrEmpty(advo))
            {
                retorno = advo.Replace("<", "&lt;").Replace(">", "&gt;");
            }

            return retorno;
        }

        /// <summary>
        /// Fill Automatic Fileds to Form
        /// </summary>
        /// <param name="fields">Automatic Fileds</param>
        /// <returns>string with automatic fields.</returns>
        public string FillAutomaticFields(List<AutomaticField> fields)
        {
            // Builds a data set holding one register table whose rows carry attribute, value,
            // identify and datatype. An empty list adds no table, so only the data set element
            // itself is serialized.
            var dataSet = new DataSet("AutomaticFields");

            if (fields.Count > 0)
            {
                DataTable dt = new DataTable("register");
                dt.Columns.Add("attribute", Type.GetType("System.String"));
                dt.Columns.Add("value", Type.GetType("System.String"));
                dt.Columns.Add("identify", Type.GetType("System.String"));
                dt.Columns.Add("datatype", Type.GetType("System.String"));

                for (int x = 0; x < fields.Count; x++)
                {
                    var field = fields[x];
                    // Single quotes in the name are doubled because the name is placed inside a
                    // DataTable.Select filter string. A null name is searched for as an empty
                    // string.
                    DataRow[] rowsSelected = dt.Select("attribute = '" + (field.Name ?? string.Empty).Replace("'", "''") + "'");
                    if (rowsSelected.Length > 0)
                    {
                        // For a repeated name the first value stays unless it was empty. In that
                        // case the later value is written to every row with that attribute. A
                        // repeated name never adds a second row.
                        if (rowsSelected[0]["value"].ToString().Length == 0)
                        {
                            for (int y = 0; y < dt.Rows.Count; y++)
                            {
                                if (dt.Rows[y]["attribute"].ToString() == rowsSelected[0]["attribute"].ToString())
                                {
                                    dt.Rows[y]["value"] = field.Value;
                                }
                            }
                        }
                    }
                    else
                    {
                        // New rows get datatype TEXTO and identify False whatever the field holds;
                        // only name and value come from the field.
                        DataRow newRow = dt.NewRow();
                        newRow["attribute"] = field.Name;
                        newRow["value"] = field.Value;
                        newRow["datatype"] = "TEXTO";
                        newRow["identify"] = "False";
                        dt.Rows.Add(newRow);
                    }
                }

                dataSet.Tables.Add(dt);
            }

            // GetXml writes each row as a register element with one child per column. The result
            // then passes through the ReplaceCharactersInXML extension.
            return dataSet.GetXml().ReplaceCharactersInXML();
        }

        /// <summary>
        /// Gets Inf Doc Xml Data For Xml MDFe
        /// </summary>
        /// <param name="xmlDocument">Xml Document</param>
        /// <returns>Xml Document With Inf Doc.</returns>
        public string GetInfDocXmlDataMDFe(string xmlDocument)
        {
            // Namespaces are stripped before parsing so that plain local names such as
            // infMunDescarga and infCTe match in the FindElement and FindChildren lookups.
            var xdoc = XDocument.Parse(xmlDocument.RemoveNamespaceFromXml());

            var infDocElement = xdoc.FindElement("infMunDescarga");

            // The MDFe Build methods read namesDictionaryMDFe, so it is rebuilt here before any of
            // them run.
            BuildDictionaryNamesMDFe();

            var sb = new StringBuilder();

            if (infDocElement != null)
            {
                // infCTe, infNFe and infMDFeTransp children are gathered in that order into one
                // list. The document index used in register names therefore counts across all
                // three kinds: one infCTe and two infNFe get 0, 1 and 2.
                List<XElement> infDocumentList = new List<XElement>();

                if (infDocElement.FindChildren("infCTe").ToList().Count > 0)
                {
                    infDocumentList.AddRange(infDocElement.FindChildren("infCTe").ToList());
                }
                if (infDocElement.FindChildren("infNFe").ToList().Count > 0)
                {
                    infDocumentList.AddRange(infDocElement.FindChildren("infNFe").ToList());
                }

                if (infDocElement.FindChildren("infMDFeTransp").ToList().Count > 0)
                {
                    infDocumentList.AddRange(infDocElement.FindChildren("infMDFeTransp").ToList());
                }

                if (infDocumentList != null)
                {
                    for (int i = 0; i < infDocumentList.Count(); i++)
                    {
                        // docName is the upper-cased element name, such as INFNFE, and fills the
                        // first placeholder of every register name for this document.
                        string docName = infDocumentList[i].Name.ToString().ToUpper();

                        var infUnidTransp = infDocumentList[i].FindChildren("infUnidTransp").ToList();
                        BuildInfUnidTranspMDFe(sb, infUnidTransp, i, docName);

                        // Cargo units whose parent name contains infUnidTransp are excluded here.
                        // BuildInfUnidTranspMDFe writes those under their transport unit, using
                        // the longer names.
                        var infUnidCarga = infDocumentList[i].FindChildren("infUnidCarga").Where(x => !x.Parent.Name.ToString().Contains("infUnidTransp")).ToList();
                        BuildInfUnidCargaMDFe(sb, infUnidCarga, i, docName);
                    }
                }
            }

            // Without an infMunDescarga element the result is an empty string.
            return sb.ToString();
        }


        /// <summary>
        /// Gets Inf Doc Xml Data For Xml CTe
        /// </summary>
        /// <param name="xmlDocument">Xml Document</param>
        /// <returns>Xml Document With Inf Doc.</returns>
        public string GetInfDocXmlDataCTe(string xmlDocument)
        {
            // As in the MDFe path, namespaces are removed first so that local names match.
            var xdoc = XDocument.Parse(xmlDocument.RemoveNamespaceFromXml());

            var infDocElement = xdoc.FindElement("infDoc");

            BuildDictionaryNamesCTe();

            var sb = new StringBuilder();

            if (infDocElement != null)
            {
                // Only one document kind is written: infNF first, then infNFe if there are no
                // infNF, then infOutros. When infNF items exist, any infNFe or infOutros siblings
                // produce no registers.
                var infDocumentList = infDocElement.FindChildren("infNF").ToList();

                if(infDocumentList == null || infDocumentList.Count == 0)
                {
                    infDocumentList = infDocElement.FindChildren("infNFe").ToList();
                }

                if (infDocumentList == null || infDocumentList.Count == 0)
                {
                    infDocumentList = infDocElement.FindChildren("infOutros").ToList();
                }


                if (infDocumentList != null)
                {
                    for (int i = 0; i < infDocumentList.Count(); i++)
                    {
                        // With docName INFNF, document 0 and transport unit 1, the template
                        // INFCTENORM_INFDOC_{0}_{1}_INFUNIDTRANSP_{2}_TPUNIDTRANSP becomes
                        // INFCTENORM_INFDOC_INFNF_0_INFUNIDTRANSP_1_TPUNIDTRANSP.
                        string docName = infDocumentList[i].Name.ToString().ToUpper();

                        var infUnidTransp = infDocumentList[i].FindChildren("infUnidTransp").ToList();
                        BuildInfUnidTranspCTe(sb, infUnidTransp, i, docName);

                        var infUnidCarga = infDocumentList[i].FindChildren("infUnidCarga").Where(x => !x.Parent.Name.ToString().Contains("infUnidTransp")).ToList();
                        BuildInfUnidCargaCTe(sb, infUnidCarga, i, docName);
                    }
                }
            }

            return sb.ToString();
        }


        /// <summary>
        /// Gets Inf Doc Xml Data For Xml CTeSimp
        /// </summary>
        /// <param name="xmlDocument">Xml Document</param>
        /// <returns>Xml Document With Inf Doc.</returns>
        public string GetInfDocXmlDataCTeSimp(string xmlDocument)
        {
            // Only a root named CTeSimp is processed; any other root leaves the det list null and
            // the result empty.
            var rootElement = XDocument.Parse(xmlDocument.RemoveNamespaceFromXml()).Root;

            IEnumerable<XElement> infDocumentListSimp = null;

            if (rootElement != null && rootElement.Name.LocalName == "CTeSimp")
            {
                // Descendants finds det elements at any depth below the root, in document order.
                infDocumentListSimp = rootElement.Descendants("det");
            }

            // CTeSimp reuses the CTe names, including the det municipality keys that only this
            // path reads.
            BuildDictionaryNamesCTe();

            var sb = new StringBuilder();

            if (infDocumentListSimp != null)
            {
                List<XElement> infDocumentList = null;
                // i numbers infNFe items across all det elements. So two det elements holding two
                // infNFe and one infNFe give document indexes 0, 1 and 2.
                int i = 0;

                // totalDet is needed to recognise the last det while looping over the Descendants
                // sequence.
                var totalDet = infDocumentListSimp.Count();
                int indexDet = 0;
                List<XElement> infMunInicFinal = new List<XElement>(); 
                foreach (var det in infDocumentListSimp)
                {
                    // Start municipality code and name come from the first det, and the end ones
                    // from the last; with a single det, all four come from it. The order cMunIni,
                    // xMunIni, cMunFim, xMunFim matters because BuildInfMunInicFinal reads the
                    // list by position.
                    if (indexDet == 0)
                    {
                        infMunInicFinal.AddRange(det.FindChildren("cMunIni"));
                        infMunInicFinal.AddRange(det.FindChildren("xMunIni"));
                    }
                    if (indexDet == totalDet - 1)
                    {
                        infMunInicFinal.AddRange(det.FindChildren("cMunFim"));
                        infMunInicFinal.AddRange(det.FindChildren("xMunFim"));
                    }

                    // Only infNFe children of each det are walked, so every document name here is
                    // INFNFE and the CTe templates are used.
                    infDocumentList = det.FindChildren("infNFe").ToList();

                    if (infDocumentList != null)
                    {
                        for (int x = 0; x < infDocumentList.Count(); x++)
                        {
                            string docName = infDocumentList[x].Name.ToString().ToUpper();

                            var infUnidTransp = infDocumentList[x].FindChildren("infUnidTransp").ToList();
                            BuildInfUnidTranspCTe(sb, infUnidTransp, i, docName);

                            var infUnidCarga = infDocumentList[x].FindChildren("infUnidCarga").Where(xl => !xl.Parent.Name.ToString().Contains("infUnidTransp")).ToList();
                            BuildInfUnidCargaCTe(sb, infUnidCarga, i, docName);
                            i++;
                        }
                    }

                    indexDet++;
                }

                // This runs whenever the root is CTeSimp. So a document with no det, or with fewer
                // than four municipality elements in total, ends in the ArgumentException from
                // BuildInfMunInicFinal. ObterUfs is evaluated first, as an argument.
                BuildInfMunInicFinal(sb, infMunInicFinal, ObterUfs(rootElement));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Método que obtém a UF Inicial e Final.
        /// </summary>
        /// <param name="rootElement">Elemento Raiz.</param>
        /// <returns>UFs.</returns>
        public static List<KeyValuePair<string, string>> ObterUfs(XElement rootElement)
        {
            // Returns up to two pairs keyed UFIni and UFFim. An element that is absent is left
            // out, not added with an empty value.
            var ufs = new List<KeyValuePair<string, string>>();

            // Buscando por "UFIni" e "UFFim"
            XElement ideElement = rootElement.Descendants("ide").FirstOrDefault();

            // Both values are read as direct children of the first ide element found anywhere
            // under the root.
            string ufIni = ideElement.Element("UFIni")?.Value;
            string ufFim = ideElement.Element("UFFim")?.Value;

            if (ufIni != null)
            {
                ufs.Add(new KeyValuePair<string, string>("UFIni", ufIni));
            }

            if (ufFim != null)
            {
                ufs.Add(new KeyValuePair<string, string>("UFFim", ufFim));
            }

            return ufs;
        }



        /// <summary>
        /// Convert Xml MDFe To xmlData
        /// </summary>
        /// <param name="sb">StringBuilder</param>
        /// <param name="listInfUnidTransp">List Inf Doc CTe NF</param>
        /// <param name="docOrig">Number Of Document</param>
        /// <param name="docName">Document Name</param>
        private void BuildInfUnidTranspMDFe(StringBuilder sb, List<XElement> listInfUnidTransp, int docOrig, string docName)
        {
            // For each transport unit the registers go out in a fixed order: type, id, its seals,
            // its nested cargo units, then its own qtdRat if present.
            for (int i = 0; i < listInfUnidTransp.Count(); i++)
            {
                sb.Append(Environment.NewLine);
                // With docName INFNFE, document 1 and unit 0 this yields
                // INFDOC_INFMUNDESCARGA_INFNFE_INFMDFETRANSP_1_INFUNIDTRANSP_0_TPUNIDTRANSP.
                string registerField = string.Format(namesDictionaryMDFe["infUnidTransp.tpUnidTransp"], docName, docOrig, i);
                string registerValue = listInfUnidTransp[i].FindChild("tpUnidTransp").ValueOrDefault();
                // Each register is preceded by a newline and written as one pattern line. The
                // formatted name is the attribute and the element text is the value, which
                // string.Format inserts as given.
                sb.Append(string.Format(pattern, registerField, registerValue));

                sb.Append(Environment.NewLine);
                string registerField2 = string.Format(namesDictionaryMDFe["infUnidTransp.idUnidTransp"], docName, docOrig, i);
                string registerValue2 = listInfUnidTransp[i].FindChild("idUnidTransp").ValueOrDefault();
                sb.Append(string.Format(pattern, registerField2, registerValue2));


               List<XElement> lacreList = listInfUnidTransp[i].FindChildren("lacUnidTransp").ToList();
                BuildLacUnidTranspMDFe(sb, lacreList, docOrig, docName, i);


                var infUnidCargaList = listInfUnidTransp[i].FindChildren("infUnidCarga").ToList();
                // The unit index i is passed as unidTransp, so nested cargo units and their seals
                // carry the transport unit position in their names.
                BuildInfUnidCargaMDFe(sb, infUnidCargaList, docOrig, docName, i);

                // The test looks at the whole serialized element, so a qtdRat inside a nested
                // cargo unit also makes it true. The Where then keeps only a qtdRat whose parent
                // is not an infUnidCarga and takes the first.
                if (listInfUnidTransp[i].ToString().Contains("qtdRat"))
                {
                    sb.Append(Environment.NewLine);
                    string registerField3 = string.Format(namesDictionaryMDFe["infUnidTransp.qtdRat"], docName, docOrig, i);
                    var qtdRat = listInfUnidTransp[i].FindChildren("qtdRat").Where(x => !x.Parent.Name.ToString().Contains("infUnidCarga")).FirstOrDefault().ValueOrDefault();
                    sb.Append(string.Format(pattern, registerField3, qtdRat));
                }
            }
        }

        /// <summary>
        /// Convert Xml MDFe To xmlData
        /// </summary>
        /// <param name="sb">StringBuilder</param>
        /// <param name="listInfUnidCarga">List Inf Doc CTe NF</param>
        /// <param name="docOrig">Number Of Document</param>
        /// <param name="docName">Document Name</param>
        /// <param name="unidTransp">InfUnidTransp item</param>
        private void BuildInfUnidCargaMDFe(StringBuilder sb, List<XElement> listInfUnidCarga, int docOrig, string docName, int unidTransp = 0)
        {
            for (int i = 0; i < listInfUnidCarga.Count(); i++)
            {
                // The parent decides which template set is used. Under infUnidTransp the names
                // gain the INFUNIDTRANSP_{2} segment and the cargo index moves to {3}. Otherwise
                // the cargo index is {2} and unidTransp is not used.
                bool childInfUnitTransp = listInfUnidCarga[i].Parent.Name.ToString().Contains("infUnidTransp");

                string mapTpUnidCarga = childInfUnitTransp ? namesDictionaryMDFe["infUnidTransp.infUnidCarga.tpUnidCarga"] : namesDictionaryMDFe["infUnidCarga.tpUnidCarga"];
                string mapIdUnitCarga = childInfUnitTransp ? namesDictionaryMDFe["infUnidTransp.infUnidCarga.idUnidCarga"] : namesDictionaryMDFe["infUnidCarga.idUnidCarga"];
                string mapQtdRat = childInfUnitTransp ? namesDictionaryMDFe["infUnidTransp.infUnidCarga.qtdRat"] : namesDictionaryMDFe["infUnidCarga.qtdRat"];
                string registerField, registerField2, registerField3; 
                if (childInfUnitTransp)
                {
                    registerField = string.Format(mapTpUnidCarga, docName, docOrig,unidTransp, i);
                    registerField2 = string.Format(mapIdUnitCarga, docName, docOrig, unidTransp, i);
                    registerField3 = string.Format(mapQtdRat, docName, docOrig, unidTransp, i);
                }
                else
                {
                    registerField = string.Format(mapTpUnidCarga, docName, docOrig, i);
                    registerField2 = string.Format(mapIdUnitCarga, docName, docOrig, i);
                    registerField3 = string.Format(mapQtdRat, docName, docOrig, i);

                }
                List<XElement> lacreUnidCargaList = listInfUnidCarga[i].FindChildren("lacUnidCarga").ToList();

                sb.Append(Environment.NewLine);
                string registerValue = listInfUnidCarga[i].FindChild("tpUnidCarga").ValueOrDefault();
                sb.Append(string.Format(pattern, registerField, registerValue));

                sb.Append(Environment.NewLine);
                string registerValue2 = listInfUnidCarga[i].FindChild("idUnidCarga").ValueOrDefault();
                sb.Append(string.Format(pattern, registerField2, registerValue2));

                // Seals are written between the id and qtdRat registers. The cargo index i and the
                // nesting flag select the seal name template.
                BuildlacUnidCargaMDFe(sb, lacreUnidCargaList, docOrig, docName, i, childInfUnitTransp, unidTransp); 

                // Here qtdRat is read as a direct child of the cargo unit, without the parent
                // filter used for transport units.
                if (listInfUnidCarga[i].ToString().Contains("qtdRat"))
                {
                    sb.Append(Environment.NewLine);
                    string registerValue3 = listInfUnidCarga[i].FindChild("qtdRat").ValueOrDefault();
                    sb.Append(string.Format(pattern, registerField3, registerValue3));
                }
            }
        }

        /// <summary>
        /// Convert Xml MDFe To xmlData
        /// </summary>
        /// <param name="sb">StringBuilder</param>
        /// <param name="lacreList">List</param>
        /// <param name="docOrig">Number Of Document</param>
        /// <param name="docName">Document Name</param>
        private void BuildLacUnidTranspMDFe(StringBuilder sb, List<XElement> lacreList, int docOrig, string docName, int infUnidTransp)
        {
            for (int i = 0; i < lacreList.Count(); i++)
            {
                sb.Append(Environment.NewLine);
                // The seal position is the last placeholder: the third seal of unit 0 ends in
                // INFUNIDTRANSP_0_LACUNIDTRANSP_NLACRE_2. The value is the text of the seal
                // element itself, not of a named child.
                string registerField = string.Format(namesDictionaryMDFe["lacUnidTransp.nLacre"], docName, docOrig, infUnidTransp, i);
                string registerValue = lacreList[i].ValueOrDefault();
                sb.Append(string.Format(pattern, registerField, registerValue));
            }
        }
        /// <summary>
        /// Convert Xml MDFe To xmlData
        /// </summary>
        /// <param name="sb">StringBuilder</param>
        /// <param name="lacreList">List</param>
        /// <param name="docOrig">Number Of Document</param>
        /// <param name="docName">Document Name</param>
        private void BuildlacUnidCargaMDFe(StringBuilder sb, List<XElement> lacreList, int docOrig, string docName, int infUnidCarga, bool infUnidTranspChild, int unidTransp = 0)
        {
            // Nested seals fill five placeholders (document name, document, transport unit, cargo
            // unit, seal); top-level seals fill four.
            string Maplac = infUnidTranspChild ? namesDictionaryMDFe["infUnidTransp.lacUnidCarga.nLacre"] : namesDictionaryMDFe["lacUnidCarga.nLacre"];
            for (int i = 0; i < lacreList.Count(); i++)
            {
                string registerField;
                if (infUnidTranspChild)
                {
                    registerField = string.Format(Maplac, docName, docOrig, unidTransp, infUnidCarga, i);
                }
                else
                {
                    registerField = string.Format(Maplac, docName, docOrig, infUnidCarga, i);
                }
                sb.Append(Environment.NewLine);
                string registerValue = lacreList[i].ValueOrDefault();
                sb.Append(string.Format(pattern, registerField, registerValue));
            }
        }

        /// <summary>
        /// Build Dictionary Names for TAGS MDFE
        /// </summary>
        private void BuildDictionaryNamesMDFe()
        {
            // A new dictionary is created on every call. Each template's placeholders must line up
            // with the argument order used by the MDFe Build methods.
            namesDictionaryMDFe = new Dictionary<string, string>();

            namesDictionaryMDFe["infUnidTransp.tpUnidTransp"] = "INFDOC_INFMUNDESCARGA_{0}_INFMDFETRANSP_{1}_INFUNIDTRANSP_{2}_TPUNIDTRANSP";
            namesDictionaryMDFe["infUnidTransp.idUnidTransp"] = "INFDOC_INFMUNDESCARGA_{0}_INFMDFETRANSP_{1}_INFUNIDTRANSP_{2}_IDUNIDTRANSP";
            namesDictionaryMDFe["lacUnidTransp.nLacre"] = "INFDOC_INFMUNDESCARGA_{0}_INFMDFETRANSP_{1}_INFUNIDTRANSP_{2}_LACUNIDTRANSP_NLACRE_{3}";
            namesDictionaryMDFe["infUnidTransp.qtdRat"] = "INFDOC_INFMUNDESCARGA_{0}_INFMDFETRANSP_{1}_INFUNIDTRANSP_{2}_QTDRAT";

            namesDictionaryMDFe["infUnidTransp.infUnidCarga.tpUnidCarga"] = "INFDOC_INFMUNDESCARGA_{0}_INFMDFETRANSP_{1}_INFUNIDTRANSP_{2}_INFUNIDCARGA_{3}_TPUNIDCARGA";
            namesDictionaryMDFe["infUnidTransp.infUnidCarga.idUnidCarga"] = "INFDOC_INFMUNDESCARGA_{0}_INFMDFETRANSP_{1}_INFUNIDTRANSP_{2}_INFUNIDCARGA_{3}_IDUNIDCARGA";
            namesDictionaryMDFe["infUnidTransp.lacUnidCarga.nLacre"] = "INFDOC_INFMUNDESCARGA_{0}_INFMDFETRANSP_{1}_INFUNIDTRANSP_{2}_INFUNIDCARGA_{3}_LACUNIDCARGA_NLACRE_{4}";
            namesDictionaryMDFe["infUnidTransp.infUnidCarga.qtdRat"] = "INFDOC_INFMUNDESCARGA_{0}_INFMDFETRANSP_{1}_INFUNIDTRANSP_{2}_INFUNIDCARGA_{3}_QTDRAT";


            // Templates for cargo units directly under a document lack the transport-unit segment,
            // so they have one placeholder fewer than the nested ones.
            namesDictionaryMDFe["infUnidCarga.tpUnidCarga"] = "INFDOC_INFMUNDESCARGA_{0}_INFMDFETRANSP_{1}_INFUNIDCARGA_{2}_TPUNIDCARGA";
            namesDictionaryMDFe["infUnidCarga.idUnidCarga"] = "INFDOC_INFMUNDESCARGA_{0}_INFMDFETRANSP_{1}_INFUNIDCARGA_{2}_IDUNIDCARGA";
            namesDictionaryMDFe["lacUnidCarga.nLacre"] = "INFDOC_INFMUNDESCARGA_{0}_INFMDFETRANSP_{1}_INFUNIDCARGA_{2}_LACUNIDCARGA_NLACRE_{3}";
            namesDictionaryMDFe["infUnidCarga.qtdRat"] = "INFDOC_INFMUNDESCARGA_{0}_INFMDFETRANSP_{1}_INFUNIDCARGA_{2}_QTDRAT";

        }


        /// <summary>
        /// Build Dictionary Names for TAGS CTE
        /// </summary>
        private void BuildDictionaryNamesCTe()
        {
            // Rebuilt on each call. The det keys have no placeholders, and the unit templates
            // follow the same placeholder order as the MDFe set under the INFCTENORM_INFDOC
            // prefix.
            namesDictionaryCte = new Dictionary<string, string>();

            namesDictionaryCte["det.cMunIni"] = "IDE_CMUNINI";
            namesDictionaryCte["det.xMunIni"] = "IDE_ORIGEM";
            namesDictionaryCte["det.cMunFim"] = "IDE_CMUNFIM";
            namesDictionaryCte["det.xMunFim"] = "IDE_DESTINO";

            namesDictionaryCte["infUnidTransp.tpUnidTransp"] = "INFCTENORM_INFDOC_{0}_{1}_INFUNIDTRANSP_{2}_TPUNIDTRANSP";
            namesDictionaryCte["infUnidTransp.idUnidTransp"] = "INFCTENORM_INFDOC_{0}_{1}_INFUNIDTRANSP_{2}_IDUNIDTRANSP";
            namesDictionaryCte["lacUnidTransp.nLacre"] = "INFCTENORM_INFDOC_{0}_{1}_INFUNIDTRANSP_{2}_LACUNIDTRANSP_NLACRE_{3}";
            namesDictionaryCte["infUnidTransp.qtdRat"] = "INFCTENORM_INFDOC_{0}_{1}_INFUNIDTRANSP_{2}_QTDRAT";

            namesDictionaryCte["infUnidTransp.infUnidCarga.tpUnidCarga"] = "INFCTENORM_INFDOC_{0}_{1}_INFUNIDTRANSP_{2}_INFUNIDCARGA_{3}_TPUNIDCARGA";
            namesDictionaryCte["infUnidTransp.infUnidCarga.idUnidCarga"] = "INFCTENORM_INFDOC_{0}_{1}_INFUNIDTRANSP_{2}_INFUNIDCARGA_{3}_IDUNIDCARGA";
            namesDictionaryCte["infUnidTransp.lacUnidCarga.nLacre"] = "INFCTENORM_INFDOC_{0}_{1}_INFUNIDTRANSP_{2}_INFUNIDCARGA_{3}_LACUNIDCARGA_NLACRE_{4}";
            namesDictionaryCte["infUnidTransp.infUnidCarga.qtdRat"] = "INFCTENORM_INFDOC_{0}_{1}_INFUNIDTRANSP_{2}_INFUNIDCARGA_{3}_QTDRAT";


            namesDictionaryCte["infUnidCarga.tpUnidCarga"] = "INFCTENORM_INFDOC_{0}_{1}_INFUNIDCARGA_{2}_TPUNIDCARGA";
            namesDictionaryCte["infUnidCarga.idUnidCarga"] = "INFCTENORM_INFDOC_{0}_{1}_INFUNIDCARGA_{2}_IDUNIDCARGA";
            namesDictionaryCte["lacUnidCarga.nLacre"] = "INFCTENORM_INFDOC_{0}_{1}_INFUNIDCARGA_{2}_LACUNIDCARGA_NLACRE_{3}";
            namesDictionaryCte["infUnidCarga.qtdRat"] = "INFCTENORM_INFDOC_{0}_{1}_INFUNIDCARGA_{2}_QTDRAT";
        }

        /// <summary>
        /// Convert Xml CTe To xmlData
        /// </summary>
        /// <param name="sb">StringBuilder</param>
        /// <param name="listInfUnidTransp">List Inf Doc CTe NF</param>
        /// <param name="docOrig">Number Of Document</param>
        /// <param name="docName">Document Name</param>
        private void BuildInfUnidTranspCTe(StringBuilder sb, List<XElement> listInfUnidTransp, int docOrig, string docName)
        {
            // Same order as the MDFe version: type, id, seals, nested cargo units, then qtdRat,
            // all named from namesDictionaryCte.
            for (int i = 0; i < listInfUnidTransp.Count(); i++)
            {
                sb.Append(Environment.NewLine);
                string registerField = string.Format(namesDictionaryCte["infUnidTransp.tpUnidTransp"], docName, docOrig, i);
                string registerValue = listInfUnidTransp[i].FindChild("tpUnidTransp").ValueOrDefault();
                sb.Append(string.Format(pattern, registerField, registerValue));

                sb.Append(Environment.NewLine);
                string registerField2 = string.Format(namesDictionaryCte["infUnidTransp.idUnidTransp"], docName, docOrig, i);
                string registerValue2 = listInfUnidTransp[i].FindChild("idUnidTransp").ValueOrDefault();
                sb.Append(string.Format(pattern, registerField2, registerValue2));


                List<XElement> lacreList = listInfUnidTransp[i].FindChildren("lacUnidTransp").ToList();
                BuildLacUnidTranspCTe(sb, lacreList, docOrig, docName, i);

                List<XElement> infUnidCargaList = listInfUnidTransp[i].FindChildren("infUnidCarga").ToList();
                BuildInfUnidCargaCTe(sb, infUnidCargaList, docOrig, docName, i);

                // This is the same serialized-text check as in the MDFe version. Only a qtdRat not
                // under an infUnidCarga feeds the transport-unit register.
                if (listInfUnidTransp[i].ToString().Contains("qtdRat"))
                {
                    sb.Append(Environment.NewLine);
                    string registerField3 = string.Format(namesDictionaryCte["infUnidTransp.qtdRat"], docName, docOrig, i);
                    var qtdRat = listInfUnidTransp[i].FindChildren("qtdRat").Where(x => !x.Parent.Name.ToString().Contains("infUnidCarga")).FirstOrDefault().ValueOrDefault();
                    sb.Append(string.Format(pattern, registerField3, qtdRat));
                }
            }
        }

        /// <summary>
        /// Constrói as Informações do Municipio de Inicio e Final.
        /// </summary>
        /// <param name="sb">StringBuilder</param>
        /// <param name="listdet">listdet</param>
        /// <param name="ufs">ufs</param>
        private void BuildInfMunInicFinal(StringBuilder sb, List<XElement> listdet, List<KeyValuePair<string, string>> ufs)
        {
            // Requires at least four municipality elements and reads only the first four, by
            // position, in the order set by GetInfDocXmlDataCTeSimp.
            if (listdet == null || listdet.Count < 4)
            {
                throw new ArgumentException("Obrigatorio possuir o municipio do inicio e final da prestação.", nameof(listdet));
            }

            var tagsCTe = new[]
            {
                new { Key = "det.cMunIni", Field = "cMunIni" },
                new { Key = "det.xMunIni", Field = "xMunIni" },
                new { Key = "det.cMunFim", Field = "cMunFim" },
                new { Key = "det.xMunFim", Field = "xMunFim" }
            };

            sb.Append(Environment.NewLine);

            for (int i = 0; i < tagsCTe.Length; i++)
            {
                // The det templates have no placeholders, so Format returns them as stored, for
                // example IDE_CMUNINI.
                string attributeName = string.Format(namesDictionaryCte[tagsCTe[i].Key]);
                string attributeValue = listdet[i].ValueOrDefault();

                // Trace with values 123, Alfa, 456 and Beta and UFs AA and BB. It writes
                // IDE_CMUNINI 123, IDE_ORIGEM "Alfa AA", IDE_XMUNINI "Alfa", IDE_CMUNFIM 456,
                // IDE_DESTINO "Beta BB" and IDE_XMUNFIM "Beta".
                AppendMunicipioInfo(sb, attributeName, attributeValue, ufs);

                // A newline separates the four main registers but is not added after the last one.
                // So IDE_XMUNFIM follows IDE_DESTINO on the same line and then ends with its own
                // line break.
                if (i < tagsCTe.Length - 1)
                {
                    sb.Append(Environment.NewLine);
                }
                AppendAdditionalInfoIfNeeded(sb, attributeName, attributeValue);
            }

        }

        /// <summary>
        /// Método que adiciona informação adicional se necessário.
        /// </summary>
        /// <param name="sb">StringBuilder.</param>
        /// <param name="attributeName">Nome.</param>
        /// <param name="attributeValue">Valor.</param>
        private void AppendAdditionalInfoIfNeeded(StringBuilder sb, string attributeName, string attributeValue)
        {
            // The name registers are repeated under IDE_XMUNINI and IDE_XMUNFIM with the bare
            // value. They lack the UF that AppendMunicipioInfo adds to IDE_ORIGEM and IDE_DESTINO.
            if (attributeName == "IDE_ORIGEM")
            {
                sb.AppendFormat(pattern, "IDE_XMUNINI", attributeValue);
                sb.AppendLine();
                return;
            }

            if (attributeName == "IDE_DESTINO")
            {
                sb.AppendFormat(pattern, "IDE_XMUNFIM", attributeValue);
                sb.AppendLine();
                return;
            }
        }

        /// <summary>
        /// Método que adiciona a Informação do Municipio ao Xml Data.
        /// </summary>
        /// <param name="sb">StringBuilder</param>
        /// <param name="attributeName">Atributo.</param>
        /// <param name="attributeValue">Valor do Atributo.</param>
        /// <param name="ufList">Lista de UFs.</param>
        private static void AppendMunicipioInfo(StringBuilder sb, string attributeName, string attributeValue, List<KeyValuePair<string, string>> ufList)
        {
            // Only the origin and destination names get a UF. A missing UF yields the default
            // pair, whose Value is null, and the value is then written alone.
            string uf = string.Empty;

            if (attributeName == "IDE_ORIGEM")
            {
                uf = ufList.FirstOrDefault(item => item.Key == "UFIni").Value;
            }
            else if (attributeName == "IDE_DESTINO")
            {
                uf = ufList.FirstOrDefault(item => item.Key == "UFFim").Value;
            }

            string attributeValueWithUf = string.IsNullOrEmpty(uf) ? attributeValue : attributeValue + " " + uf;
            sb.AppendFormat(pattern, attributeName, attributeValueWithUf);
        }

        /// <summary>
        /// Convert Xml CTe To xmlData
        /// </summary>
        /// <param name="sb">StringBuilder</param>
        /// <param name="listInfUnidCarga">List Inf Doc CTe NF</param>
        /// <param name="docOrig">Number Of Document</param>
        /// <param name="docName">Document Name</param>
        /// <param name="unidTransp">InfUnidTransp item</param>
        private void BuildInfUnidCargaCTe(StringBuilder sb, List<XElement> listInfUnidCarga, int docOrig, string docName, int unidTransp = 0)
        {
            // Mirrors BuildInfUnidCargaMDFe with the CTe templates. The parent test chooses
            // between nested names that include unidTransp and top-level names.
            for (int i = 0; i < listInfUnidCarga.Count(); i++)
            {
                bool childInfUnitTransp = listInfUnidCarga[i].Parent.Name.ToString().Contains("infUnidTransp");

                string mapTpUnidCarga = childInfUnitTransp ? namesDictionaryCte["infUnidTransp.infUnidCarga.tpUnidCarga"] : namesDictionaryCte["infUnidCarga.tpUnidCarga"];
                string mapIdUnitCarga = childInfUnitTransp ? namesDictionaryCte["infUnidTransp.infUnidCarga.idUnidCarga"] : namesDictionaryCte["infUnidCarga.idUnidCarga"];
                string mapQtdRat = childInfUnitTransp ? namesDictionaryCte["infUnidTransp.infUnidCarga.qtdRat"] : namesDictionaryCte["infUnidCarga.qtdRat"];
                string registerField, registerField2, registerField3;
                if (childInfUnitTransp)
                {
                    registerField = string.Format(mapTpUnidCarga, docName, docOrig, unidTransp, i);
                    registerField2 = string.Format(mapIdUnitCarga, docName, docOrig, unidTransp, i);
                    registerField3 = string.Format(mapQtdRat, docName, docOrig, unidTransp, i);
                }
                else
                {
                    registerField = string.Format(mapTpUnidCarga, docName, docOrig, i);
                    registerField2 = string.Format(mapIdUnitCarga, docName, docOrig, i);
                    registerField3 = string.Format(mapQtdRat, docName, docOrig, i);

                }
                List<XElement> lacreUnidCargaList = listInfUnidCarga[i].FindChildren("lacUnidCarga").ToList();

                // Registers go out as type, id, seals, then qtdRat when the serialized cargo unit
                // contains that text.
                sb.Append(Environment.NewLine);
                string registerValue = listInfUnidCarga[i].FindChild("tpUnidCarga").ValueOrDefault();
                sb.Append(string.Format(pattern, registerField, registerValue));

                sb.Append(Environment.NewLine);
                string registerValue2 = listInfUnidCarga[i].FindChild("idUnidCarga").ValueOrDefault();
                sb.Append(string.Format(pattern, registerField2, registerValue2));

                BuildlacUnidCargaCTe(sb, lacreUnidCargaList, docOrig, docName, i, childInfUnitTransp, unidTransp);

                if (listInfUnidCarga[i].ToString().Contains("qtdRat"))
                {
                    sb.Append(Environment.NewLine);
                    string registerValue3 = listInfUnidCarga[i].FindChild("qtdRat").ValueOrDefault();
                    sb.Append(string.Format(pattern, registerField3, registerValue3));
                }
            }
        }

        /// <summary>
        /// Convert Xml CTe To xmlData
        /// </summary>
        /// <param name="sb">StringBuilder</param>
        /// <param name="lacreList">List</param>
        /// <param name="docOrig">Number Of Document</param>
        /// <param name="docName">Document Name</param>
        private void BuildLacUnidTranspCTe(StringBuilder sb, List<XElement> lacreList, int docOrig, string docName, int infUnidTransp)
        {
            // The seal index i is the last placeholder, after document name, document and
            // transport unit.
            for (int i = 0; i < lacreList.Count(); i++)
            {
                sb.Append(Environment.NewLine);
                string registerField = string.Format(namesDictionaryCte["lacUnidTransp.nLacre"], docName, docOrig, infUnidTransp, i);
                string registerValue = lacreList[i].ValueOrDefault();
                sb.Append(string.Format(pattern, registerField, registerValue));
            }
        }
        /// <summary>
        /// Convert Xml CTe To xmlData
        /// </summary>
        /// <param name="sb">StringBuilder</param>
        /// <param name="lacreList">List</param>
        /// <param name="docOrig">Number Of Document</param>
        /// <param name="docName">Document Name</param>
        private void BuildlacUnidCargaCTe(StringBuilder sb, List<XElement> lacreList, int docOrig, string docName, int infUnidCarga, bool infUnidTranspChild, int unidTransp = 0)
        {
            // Example nested name: INFNFE, document 0, transport unit 1, cargo unit 2 and seal 0
            // give
            // INFCTENORM_INFDOC_INFNFE_0_INFUNIDTRANSP_1_INFUNIDCARGA_2_LACUNIDCARGA_NLACRE_0.
            string Maplac = infUnidTranspChild ? namesDictionaryCte["infUnidTransp.lacUnidCarga.nLacre"] : namesDictionaryCte["lacUnidCarga.nLacre"];
            for (int i = 0; i < lacreList.Count(); i++)
            {
                string registerField;
                if (infUnidTranspChild)
                {
                    registerField = string.Format(Maplac, docName, docOrig, unidTransp, infUnidCarga, i);
                }
                else
                {
                    registerField = string.Format(Maplac, docName, docOrig, infUnidCarga, i);
                }
                sb.Append(Environment.NewLine);
                string registerValue = lacreList[i].ValueOrDefault();
                sb.Append(string.Format(pattern, registerField, registerValue));
            }
        }
        #endregion Public Methods

        #region Protected Methods
        /// <summary>
        /// Names Dictionary MDFe
        /// </summary>
        private Dictionary<string, string> namesDictionaryMDFe = new Dictionary<string, string>();

        /// <summary>
        /// Names Dictionary CTe
        /// </summary>
        private Dictionary<string, string> namesDictionaryCte = new Dictionary<string, string>();

        /// <summary>
        /// Mask Manager
        /// </summary>
        protected static MaskManager _maskManager = new MaskManager();
        #endregion Protected Methods
    }
}

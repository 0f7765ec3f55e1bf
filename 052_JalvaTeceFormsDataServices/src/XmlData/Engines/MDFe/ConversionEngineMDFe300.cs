/*
 * Converts an MDFe XML into a print XML whose formularies each carry a head of form entries and a
 * body of attribute/value registers. Execute resets the per-run fields and runs the global
 * manager, whose parsed ide data decides contingency, modal and page layout. It then parses the
 * additional data and prepares the segment, original-document and dangerous-product managers.
 * Pages are built one after another, and another is added whenever a manager's GenerateXmlData
 * reports true and a second-page form is configured. Additional information is then split across
 * pages, copies are added, the total-page placeholder is filled, and each page gets a CNPJ/CPF
 * pass.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;	
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using log4net;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.Caches;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using JalvaTec.eForms.DataServices.XmlData.Managers.NFe;
using JalvaTec.eForms.DataServices.XmlData.Managers.MDFe;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Documents;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe300;

namespace JalvaTec.eForms.DataServices.XmlData.Engines.MDFe
{
    public class ConversionEngineMDFe300 : AbstractConvertXmlToXmlDataEngine
    {

        /// <summary>
        /// Group key for additional fields whose name has no dot suffix (or has "_INF."); only this
        /// group becomes shared registers in generateAdditionals.
        /// </summary>
        private static string NormalAdditional = "normal";
        /// <summary>
        /// Exact text MapFormsRegister writes for the IDE_TOTALPAGES register on each page, so
        /// MountXmlDataGroupAndFormulary can swap it for the final page count once all pages exist.
        /// </summary>
        private static readonly string TotalPagesEmptyConst = "<value>{IDE_TOTALPAGES}</value>";
        private static readonly string TotalPagesFilledConst = "<value>{0}</value>";


        /// <summary>
        /// Format settings taken from the parameters on each Execute and returned by the
        /// FormatFields override.
        /// </summary>
        private IDictionary<string, FormatField> _formatFields;

        private MDFeXmlDataParameters _convert;

        /// <summary>
        /// Additional fields grouped by key: "normal", or the text after the dot left-padded with
        /// zeros to five characters, e.g. DADOSADIC_obs.2 goes under "00002".
        /// </summary>
        private IDictionary<string, List<AdditionalField>> _additionals;

        /// <summary>
        /// Registers for the "normal" additional group, appended to every page body.
        /// </summary>
        private string _xmlDataAdditional;

        /// <summary>
        /// Automatic-field registers, built once per Execute and appended at the end of every page
        /// body.
        /// </summary>
        private string _xmlDataAutomaticFields;

        private MDFeXmlDataManager300 _globalManager;

        private MDFeInfMDFe300VO _mdfeDataVO;

        private MDFeOriginalDocumentManager300 _originalDocumentManager;

        private MDFeDangerousProductsItemManager300 _dangerousProductsItensManager;

        private MDFeSegItemManager300 _segItensManager;

        /// <summary>
        /// Incremented before each page is written, so it is 1 on the first page; page 1 uses the
        /// first-page form and limits, every later page the second-page ones, and its final value
        /// becomes the total page count.
        /// </summary>
        private int _currentPage;

        /// <summary>
        /// True when ide.tpEmis is "2"; picks contingency formulary, printer, raw data and copy
        /// count.
        /// </summary>
        private bool _contingency;

        private ModalTypeEnum _modalType;

        /// <summary>
        /// Item limits per page come from the modal settings in SetFormularySettings; the segment
        /// limits are only set in the Road case.
        /// </summary>
        private int _maxItemsInFirstPage;

        private int _maxItemsInSecondPage;

        private int _maxItemsSegInFirstPage;

        private int _maxItemsSegInSecondPage;

        /// <summary>
        /// Field masks taken from the mapper and exposed by the MaskedFields override.
        /// </summary>
        private IDictionary<string, MaskTypeEnum> _maskedFields = MDFe300Mapper.MaskedFields;

        /// <summary>
        /// -1 means DADOSADIC_totalImpressoes was absent or not an integer; otherwise it overrides
        /// the configured copy count.
        /// </summary>
        private int _totalAddPrint = -1;

        /// <summary>
        /// -1 means PrintNumber was absent or below 1; when set it overrides both _totalAddPrint
        /// and the configured copy counts.
        /// </summary>
        private int _printNumberFromDadosAdic = -1;

        /// <summary>
        /// Replaces the bracketed part of form names in ValidateFormularyName; null or empty leaves
        /// names as they are.
        /// </summary>
        private string _baseForm = string.Empty;

        /// <summary>
        /// First- and second-page form file names; an empty second-page name stops any page after
        /// the first.
        /// </summary>
        private string _formularyNameFirstPage = string.Empty;

        private string _formularyNameSecondPage = string.Empty;

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="convertCodesToString">
        /// Parâmetro que define a regra de conversão dos códigos dos produtos usados para gerar os códigos de barras
        /// Quando true considera os tamanhos dos códigos como string (completa com 0 a esquerda)
        /// Quando false os códigos envolvidos considera os tamanhos dos códigos como numérico e não preenche com 0 a esquerda
        /// </param>
        /// <param name="log">Stream de logs</param>
        /// <exception cref="Exception"></exception>
        public ConversionEngineMDFe300(bool convertCodesToString, ILog log)
        {
            this.Log = log;
            // Each manager receives this engine, and all four get the same code-conversion rule
            // below.
            this._originalDocumentManager = new MDFeOriginalDocumentManager300(this);
            this._dangerousProductsItensManager = new MDFeDangerousProductsItemManager300(this);
            this._segItensManager = new MDFeSegItemManager300(this);
            this._globalManager = new MDFeXmlDataManager300(this);

            this._originalDocumentManager.ConvertCodesToString = convertCodesToString;
            this._dangerousProductsItensManager.ConvertCodesToString = convertCodesToString;
            this._segItensManager.ConvertCodesToString = convertCodesToString;
            this._globalManager.ConvertCodesToString = convertCodesToString;

        }


        /// <summary>
        /// Função que executa a transformação do xml do MDFe para o xml de impressão.
        /// </summary>
        /// <exception cref="Exception">Exception</exception>
        public override void Execute(AbstractXmlDataParameters convert)
        {
            var sb = new StringBuilder();
            // The parameters object is read through this typed field by every other method, so it
            // must be set before anything else runs.
            this._convert = convert as MDFeXmlDataParameters;

            if (this._convert.FormatFields == null)
            {
                throw new ArgumentException("Formatação de campo não está configurado na aba \"Impressão\"", nameof(FormatFields));
            }
            
            this._formatFields = this._convert.FormatFields.FormatFieldsCollection;
            // Resets page count and copy overrides, because the same engine instance keeps these
            // fields between runs.
            this._currentPage = 0;
            _totalAddPrint = -1;
            _printNumberFromDadosAdic = -1;

            // Runs first because the ide data it yields is needed by LoadGlodalDefinitions and its
            // XmlData is copied into every page.
            this._globalManager.Execute(this._convert, this._convert.IsAmbienteCentral);
            this._mdfeDataVO = this._globalManager.MdfeInfMDFeData;
            // Must precede page building: it sets contingency, modal, form names, item limits,
            // PrintNumber and BaseForm.
            LoadGlodalDefinitions();

            // Parsing must come before generateAdditionals, which reads the "normal" group built
            // here.
            this.LoadAdditionals();
            this.generateAdditionals();

            this._segItensManager.Execute(convert.XmlDocument); 


            // The original-document manager is prepared only in contingency or when printing or
            // contrasting originating documents is requested, and it receives all additional
            // groups.
            if (_contingency || convert.PrintOriginaryDoc || convert.ConstrastCNPJCPFSerieNumberDoc)
            {
                this._originalDocumentManager.Execute(convert.XmlDocument, _additionals, this._convert.HideRemDocuments, convert.PrintOriginaryDoc, convert.ConstrastCNPJCPFSerieNumberDoc);
            }
            this._dangerousProductsItensManager.Execute(convert.XmlDocument);


            this.IntegrateAutomaticFields();
            LoadDocuments();

            // The contingency formulary is used only in contingency and when its Id is positive; a
            // null contingency formulary makes the comparison false and falls back to
            // FormularyMDFe.
            this.MountXmlDataGroupAndFormulary(sb, 
                this._contingency && this._convert.ContingencyFormularyMDFe?.Id > 0
                ? this._convert.ContingencyFormularyMDFe
                : this._convert.FormularyMDFe);           

            string resulXml = sb.ToString();

            // When the source mentions infMunDescarga anywhere after its first character, the
            // infDoc data is inserted before every body end that directly follows a newline, so
            // each such page receives it.
            if (convert.Xml.IndexOf("infMunDescarga", StringComparison.InvariantCultureIgnoreCase) > 0)
            {
                resulXml = resulXml.Replace(Environment.NewLine + XMLBodyEnd, GetInfDocXmlDataMDFe(convert.Xml) + Environment.NewLine + XMLBodyEnd);
            }

            // VerifyCpnjCpf runs on each page and copy of the finished text. Only the first CNPJ
            // register of each kind on a page is checked, and the removals take only the first
            // matching register of that page.
            _convert.XmlData = ForEachPage(resulXml, VerifyCpnjCpf);

            // Cleared so a later run keeps no BaseForm unless its own additional data sets one
            // again.
            _baseForm = null;
        }

        /// <summary>
        /// Verifica e altera CNPJ de xml
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        private string VerifyCpnjCpf(string xml)
        {
            // Party CNPJ attributes; for each one with a non-empty value the matching CPF and
            // CPFCNPJ registers are pruned.
            List<string> list = new List<string>();
            list.Add("REM_CNPJ");
            list.Add("EXPED_CNPJ");
            list.Add("RECEB_CNPJ");
            list.Add("DEST_CNPJ");
            list.Add("AUTXML_CNPJ");

            foreach (string search in list)
            {
                int position = xml.IndexOf(search);

                if (position > 0)
                {
                    // Adding 7, the length of "<value>", points at the first character of the
                    // value that follows the first match.
                    int startPositionValue = xml.IndexOf("<value>", position) + 7;
                    int endPositionValue = xml.IndexOf("</value>", position);
                    if (!string.IsNullOrEmpty(xml.Substring(startPositionValue, endPositionValue - startPositionValue)))
                    {
                        // E.g. REM_CNPJ filled removes the REM_CPF register; adding 11 moves past
                        // "</register>", and the extra 2 removes the Environment.NewLine that
                        // MapFormsRegister writes after each register (two characters on Windows).
                        startPositionValue = xml.IndexOf("<register><attribute>" + search.Replace("CNPJ", "CPF") + "</attribute>");
                        if (startPositionValue != -1)
                        {
                            endPositionValue = xml.IndexOf("</register>", startPositionValue) + 11; //11 = tamaho do "</register>" + 1
                            xml = xml.Remove(startPositionValue, (endPositionValue - startPositionValue) + 2);//+2 adicionado para remover \n
                        }
                        // For CPFCNPJ the first register is kept and only a second occurrence, if
                        // there is one, is removed.
                        startPositionValue = xml.IndexOf("<register><attribute>" + search.Replace("CNPJ", "CPFCNPJ") + "</attribute>");
                        if (startPositionValue != -1)
                        {
                            startPositionValue = xml.IndexOf("<register><attribute>" + search.Replace("CNPJ", "CPFCNPJ") + "</attribute>", startPositionValue + 1);
                            if (startPositionValue != -1)
                            {
                                endPositionValue = xml.IndexOf("</register>", startPositionValue) + 11; //11 = tamaho do "</register>" + 1
                                xml = xml.Remove(startPositionValue, (endPositionValue - startPositionValue) + 2);//+2 adicionado para remover \n
                            }
                        }
                    }
                }
            }

            return xml;
        }

        /// <summary>
        /// Carrega os documentos a frente para os formularios futuros
        /// </summary>
        private void LoadDocuments()
        {
            // Reads DocumentsXml with a forward-only reader: the root is skipped, each depth-1
            // element starts a new NFeDocument, other elements become AdditionalFields filled by
            // their text.
            if (!string.IsNullOrEmpty(this._convert.DocumentsXml))
            {
                StringReader stringReader = new StringReader(this._convert.DocumentsXml);

                AdditionalField currentAdditionalField = null;
                NFeDocument document = null;
                try
                {
                    using (XmlReader reader = XmlReader.Create(stringReader))
                    {

                        while (reader.Read())
                        {
                            if (reader.Depth == 0)
                            {
                                continue;
                            }

                            switch (reader.NodeType)
                            {
                                case XmlNodeType.Element:
                                    if (reader.Depth == 1)
                                    {
                                        document = new NFeDocument();
                                    }
                                    else if (reader.LocalName.Equals("codigobarra"))
                                    {
                                        NFeDocumentoBarCode barCode = new NFeDocumentoBarCode();
                                        // Steps into codigobarra and reads its children, which
                                        // must come in the order campo, codigo, tipo, or
                                        // ReadElementString throws and the catch below logs it.
                                        reader.ReadStartElement();
                                        barCode.Field = reader.ReadElementString("campo");
                                        barCode.BarCode = reader.ReadElementString("codigo");
                                        barCode.Kind = reader.ReadElementString("tipo");
                                        reader.MoveToContent();
                                        document.BarCodes.Add(barCode);
                                        // After MoveToContent the reader sits on the codigobarra
                                        // end tag, so continue lets the next Read skip it and the
                                        // EndElement branch never sees the barcode.
                                        continue;
                                    }
                                    else
                                    {
                                        currentAdditionalField = new AdditionalField();
                                        currentAdditionalField.Name = reader.LocalName;
                                    }
                                    break;
                                case XmlNodeType.Text:
                                    currentAdditionalField.Value = reader.Value.ReplaceCharactersInXML();
                                    currentAdditionalField.Value = currentAdditionalField.Value.ReplaceHtmlCharacters();
                                    break;
                                case XmlNodeType.EndElement:
                                    // A "formulario" element sets the document's form instead of
                                    // being added as an additional field.
                                    if (currentAdditionalField.Name.Equals("formulario"))
                                    {
                                        document.Formulary = currentAdditionalField.Value;
                                    }
                                    else
                                    {
                                        document.Additionals.Add(currentAdditionalField);
                                    }
                                    break;
                            }
                        }

                    }
                }
                catch (Exception error)
                {
                    // Errors are logged with the infMDFe Id and the raw documents text, and are
                    // not rethrown, so the conversion goes on.
                    XElement xMDFe = this._convert.XmlDocument.FindElement("infMDFe", true);
                    string xMDFeId = xMDFe != null ? xMDFe.FindAttribute("Id").ValueOrDefault() : string.Empty;
                    const string messageFormat = "Problema ao ler as informações dos demais formulários no MDFe: {0}.\n" +
                                                 "Dados do formulário:\n" +
                                                 "{1}\n" +
                                                 "Detalhes do problema:\n" +
                                                 "{2}";
                    Log.ErrorFormat(messageFormat, xMDFeId, this._convert.DocumentsXml, error.Message);
                }
            }
        }

        private void MountXmlDataGroupAndFormulary(StringBuilder sb, FormularyMDFe formularyMDFe)
        {
            CultureInfo culture;
            // The pt-BR culture is set on the current thread and stays set after this method
            // returns, so later formatting on that thread uses it too.
            culture = CultureInfo.CreateSpecificCulture("pt-BR");
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-BR");

            List<FormularyXmlDataCache> allFormularies = new List<FormularyXmlDataCache>();
            
            // Builds page 1 and, recursively, every further page the managers need.
            this.MountFormulariesXmlData(formularyMDFe, allFormularies);

            this.SplitInfAdic(allFormularies, formularyMDFe);

            // Copies are added as extra formularies only for sequential, non-B2B printing;
            // otherwise each page head already holds one form entry per copy.
            if (allFormularies.Count > 0 && !_convert.IsB2B)
            {
                if (_convert.SequentialPrint)
                {
                    int totalPrint = 0;

                    // Copy count precedence: PrintNumber, then DADOSADIC_totalImpressoes, then
                    // TotalPrint; ContingencyTotalPrint replaces TotalPrint only when neither
                    // additional value was given.
                    if (_printNumberFromDadosAdic == -1)
                    {
                        totalPrint = _totalAddPrint == -1 ? this._convert.TotalPrint : _totalAddPrint;
                    }
                    else
                    {
                        totalPrint = _printNumberFromDadosAdic;
                    }
                    

                    //se tiver em contingencia troca o total de copias da danfe para o total de copias em contingencia.
                    if (_printNumberFromDadosAdic == -1 && _totalAddPrint == -1 && this._contingency)
                        totalPrint = this._convert.ContingencyTotalPrint;

                    if (totalPrint > 1)
                    {
                        List<FormularyXmlDataCache> _extraFormularies = new List<FormularyXmlDataCache>();

                        int i = 0;
                        foreach (FormularyXmlDataCache formulary in allFormularies)
                        {
                            // Copies are clones with InsertInCold switched to 0, so only the first
                            // set of pages keeps the 1 written by CreateFormularyEntry.
                            _extraFormularies.Add((FormularyXmlDataCache)formulary.Clone());
                            _extraFormularies[i].XmlData = _extraFormularies[i].XmlData.Replace("<InsertInCold>1</InsertInCold>", "<InsertInCold>0</InsertInCold>");
                            i++;
                        }

                        // The clone list is appended totalPrint - 1 times: e.g. 2 pages and 3
                        // copies give 2 + 2 + 2 = 6 entries.
                        for (int c = 1; c < totalPrint; c++)
                        {
                            allFormularies.AddRange(_extraFormularies);
                        }

                    }
                }
            }


            // define a ordem dos formularios de forma sequencial
            for (int i = 0; i < allFormularies.Count; i++)
            {
                allFormularies[i].Order = i;
            }


            sb.Append(XMLBegin);
            sb.Append(XMLDataFileBegin);

            string pjlHeaderData = GetPrinterCommand(this._convert.PjlHeader, this._convert.Printer?.Driver?.Commands);
            string pjlFooterData = GetPrinterCommand(this._convert.PjlFooter, this._convert.Printer?.Driver?.Commands);
            // Grouped output wraps all formularies in one Groups element; otherwise each formulary
            // gets its own Groups element with the same PJL data.
            if (_convert.Grouped)
            {
                sb.Append("<Groups pjlHeaderData='" + pjlHeaderData + "' pjlFooterData='" + pjlFooterData + "'>");
                foreach (FormularyXmlDataCache formulary in allFormularies)
                {
                    sb.Append(formulary.XmlData);
                }
                sb.Append(XMLGroupsEnd);
            }
            else
            {
                foreach (FormularyXmlDataCache formulary in allFormularies)
                {
                    sb.Append("<Groups pjlHeaderData='" + pjlHeaderData + "' pjlFooterData='" + pjlFooterData + "'>");
                    sb.Append(formulary.XmlData);
                    sb.Append(XMLGroupsEnd);
                }
            }

            foreach (FormularyXmlDataCache formulary in allFormularies)
            {
                // Each page builder is emptied once its text has been copied into sb.
                formulary.XmlData.Length = 0;
            }

            sb.Append(XMLDataFileEnd);

            // preenche os totais de páginas
            string totalPagesFilled = string.Format(TotalPagesFilledConst, this._currentPage);
            sb.Replace(TotalPagesEmptyConst, totalPagesFilled);
            allFormularies.Clear();
        }
        /// <summary>
        /// Verifica se a quebra de linha das informações adicionais menor que zero ou null
        /// Verifica se a informação adicional tem o limite de caracteres
        /// 'SIM' Quebra a informação adicional em vários pedaços e insere a informação nos formularios de acordo com o tamanho da informação;
        ///        quando o tamanho da informação e maior que a variável _convert.InfAdicPrintBreaker a informação é cortada 'pelo meio de um palavra'.
        /// 'NÃO' Insere a informação em todos os formularios.
        /// </summary>
        /// <param name="allFormularies">Array de <see cref="FormularyXmlDataCache"/> todos os formularios adicionados na impressão.</param>
        /// <param name="formularyMDFe">Dados do <see cref="FormularyMDFe"/> formulario MDFe atual</param>
        /// <returns></returns>
        private void SplitInfAdic(List<FormularyXmlDataCache> allFormularies, FormularyMDFe formularyMDFe)
        {
            string infAdic = string.Empty;

            // Splitting runs only with a positive breaker and reads INFADIC_INFADIC from the first
            // formulary only.
            if (_convert.InfAdicPrintBreaker > 0)
            {
                XDocument xml = XDocument.Parse(allFormularies[0].XmlData.ToString());
                IEnumerable<XElement> xElements = xml.FindElements("register");


                //captura informações da tag INFADIC_INFADIC para realizar a quebra
                foreach (XElement xItem in xElements)
                {
                    if (xItem.FindChild("attribute").Value == "INFADIC_INFADIC")
                    {
                        infAdic = xItem.FindChild("value").Value.ToString();
                        // The XDocument value has entities decoded, so < and > are escaped again
                        // to match the raw text held in each page builder.
                        infAdic = infAdic.Replace("<", "&lt;").Replace(">", "&gt;");
                        break;
                    }
                }


                //Configuração antiga entra neste if caso a quebra seja menor que as informações adicionais (caso não atenda o primeiro requisito)
                if (infAdic.Length <= _convert.InfAdicPrintBreaker)
                {
                    bool firstForm = true;

                    foreach (FormularyXmlDataCache formulary in allFormularies)
                    {
                        if (firstForm)
                        {
                            firstForm = false;
                            continue;
                        }

                        formulary.XmlData = formulary.XmlData.Replace("<value>" + infAdic + "</value>", "<value></value>");
                    }
                }
                else
                {
                    // Words are packed greedily into chunks with a trailing space: breaker 10 and
                    // "aaaa bbbb cccc" give "aaaa bbbb " and "cccc "; a word longer than the
                    // breaker forms its own chunk.
                    string[] splitInf = infAdic.Split(' ');
                    string inf = "";
                    List<string> newbreakInfAdc = new List<string>();

                    foreach (string sInf in splitInf)
                    {
                        if (inf.Length + sInf.Length <= _convert.InfAdicPrintBreaker)
                        {
                            inf += sInf + " ";
                            continue;
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(inf))
                            {
                                newbreakInfAdc.Add(inf);
                            }

                            inf = sInf + " ";
                        }
                    }

                    if (!string.IsNullOrEmpty(inf))
                    {
                        newbreakInfAdc.Add(inf);
                    }

                    //Adicionar mais formularios de acordo com a quantidade de quebra de informações adicionais (se necessário)
                    for (int t = 0; t <= newbreakInfAdc.Count; t++)
                    {
                        if (t > allFormularies.Count)
                        {
                            this.MountFormulariesXmlData(formularyMDFe, allFormularies);
                        }
                    }

                    for (int j = 0; j < allFormularies.Count; j++)
                    {

                        // Formulary j receives chunk j and any formulary beyond the chunks gets an
                        // empty value; the replacement only matches where the original text
                        // appears unchanged.
                        if (j < newbreakInfAdc.Count)
                        {
                            allFormularies[j].XmlData = allFormularies[j].XmlData.Replace("<value>" + infAdic + "</value>", "<value>" + newbreakInfAdc[j] + "</value>");
                            continue;
                        }
                        else
                        {
                            allFormularies[j].XmlData = allFormularies[j].XmlData.Replace("<value>" + infAdic + "</value>", "<value></value>");
                            continue;
                        }
                    }
                }
            }
        }

        private void MountFormulariesXmlData(FormularyMDFe formularyMDFe, List<FormularyXmlDataCache> allFormularies)
        {
            // The formulary is added to the list before it is filled so list order matches page
            // order.
            FormularyXmlDataCache currentFormulary = new FormularyXmlDataCache();
            currentFormulary.FormularyMDFe = formularyMDFe;
            currentFormulary.XmlData = new StringBuilder();
            allFormularies.Add(currentFormulary);


            // Another page is built only when this page reports remaining items and a second-page
            // form name exists; the recursion ends on the first page reporting none.
            if (this.MountMDFeXmlDataFormulary(ref currentFormulary.XmlData, formularyMDFe) && !string.IsNullOrEmpty(this._formularyNameSecondPage))
                this.MountFormulariesXmlData(formularyMDFe, allFormularies);
        }

        private bool MountMDFeXmlDataFormulary(ref StringBuilder sb, FormularyMDFe formulary)
        {
            // Incremented before the head is written so CreateFormularyEntry and the item limits
            // see this page's number.
            this._currentPage++;
            sb.Append("<Formulary>");
            sb.Append("<XMLHead>");

            int totalPrint = 0;

            // Sequential or B2B printing writes one form entry per page head; copies are handled
            // elsewhere or not at all.
            if (_convert.SequentialPrint || _convert.IsB2B)
            {
                totalPrint = 1;
            }
            else
            {
                if (_printNumberFromDadosAdic == -1)
                {
                    totalPrint = _totalAddPrint == -1 ? this._convert.TotalPrint : _totalAddPrint;
                }
                else
                {
                    totalPrint = _printNumberFromDadosAdic;
                }
               

                //se tiver em contingencia troca o total de copias da danfe para o total de copias em contingencia.
                if (_printNumberFromDadosAdic == -1 && _totalAddPrint == -1 && this._contingency)
                    totalPrint = this._convert.ContingencyTotalPrint;


            }
            // One identical form entry per copy: e.g. TotalPrint 2 writes two Form elements in
            // this head.
            for (int i = 1; i <= totalPrint; i++)
            {
                this.CreateFormularyEntry(formulary, 
                    ref sb, 
                    this.GetDocumentUser(Path.GetFileName(this._convert.FilePath)), 
                    this.GetDocumentTitle(Path.GetFileName(this._convert.FilePath)), 
                    this._contingency, 
                    this._convert.Printer?.Name,
                    this._convert.Printer?.Driver?.Commands);

            };
            sb.Append("</XMLHead>");

            string xmlAux = this._convert.Xml;
            // The whole source XML is parsed again for each page just to read tpAmb; "2" adds the
            // homologation notice register.
            string tpAmb = XDocument.Parse(xmlAux).FindElement("tpAmb")?.ValueOrDefault();
            StringBuilder sbXmlData = new StringBuilder();
            sbXmlData.Append(XMLBodyBegin);

            // Placeholder value that MountXmlDataGroupAndFormulary replaces with the final page
            // count.
            MapFormsRegister("IDE_TOTALPAGES", "{IDE_TOTALPAGES}", sbXmlData);
            MapFormsRegister("IDE_CURRENTPAGE", this._currentPage.ToString(), sbXmlData);
            sbXmlData.Append(this._globalManager.XmlData);
            sbXmlData.Append(this._xmlDataAdditional);
            
            if (tpAmb == "2")
            {
                MapFormsRegister("IDE_HOMOLOG_INFO", "EMITIDO EM AMBIENTE DE HOMOLOGAÇÃO - SEM VALOR FISCAL", sbXmlData);
            }
            if (!string.IsNullOrWhiteSpace(this._convert.LogoBase64Data))
            {
                MapFormsRegister("LOGOTIPO", this._convert.LogoBase64Data, "LOGOTIPO", sbXmlData);
            }

            bool printMoreFormularies = false, printMoreFormulariesAux;

            printMoreFormularies = false;

            // Page 1 uses the first-page limits, every later page the second-page limits.
            int maxItems = this._currentPage == 1 ? this._maxItemsInFirstPage : this._maxItemsInSecondPage;
            printMoreFormulariesAux = false;
            sbXmlData.Append(Environment.NewLine);
            printMoreFormularies = this._originalDocumentManager.GenerateXmlData(maxItems, sbXmlData) ;  

            int maxItemsSeg = this._currentPage == 1 ? this._maxItemsSegInFirstPage : this._maxItemsSegInSecondPage;
            // A segment limit of zero is treated as no limit by using 99999.
            maxItemsSeg = maxItemsSeg == 0 ? 99999 : maxItemsSeg;

            sbXmlData.Append(Environment.NewLine);
            // The OR keeps the segment manager running even when the original documents already
            // need another page; any manager returning true makes this page request one more.
            printMoreFormularies = this._segItensManager.GenerateXmlData(maxItemsSeg, sbXmlData) || printMoreFormularies;

            maxItems = this._currentPage == 1 ? this._maxItemsInFirstPage : this._maxItemsInSecondPage;
            int maxItemsFirstPage = this._currentPage == 1 ? this._maxItemsInFirstPage : this._maxItemsInSecondPage;

           
            printMoreFormulariesAux = false;
            printMoreFormulariesAux = this._dangerousProductsItensManager.GenerateXmlData(maxItems, sbXmlData, maxItemsFirstPage);
            printMoreFormularies = printMoreFormulariesAux || printMoreFormularies ? true : false;


            // Automatic fields close each body, after the item registers.
            sbXmlData.Append(this._xmlDataAutomaticFields);
            sbXmlData.Append(XMLBodyEnd);
            sb.Append(sbXmlData);
            sb.Append(XMLFormularyEnd);                        

            return printMoreFormularies;
        }

        /// <summary>
        /// Cria a entrada das configurações do formulario/grupo no XML
        /// </summary>
        /// <param name="formulary"></param>
        /// <param name="sbXml"></param>
        public void CreateFormularyEntry(FormularyMDFe formulary,
                                          ref StringBuilder sbXml,
                                          string documentUser,
                                          string documentTitle,
                                          bool inContingency,
                                          string convertPrinterName,
                                          List<DriverCommand> commands)
        {
            // A non-blank printer name passed in wins and keeps the passed commands; otherwise the
            // MDFe or contingency printer and its driver commands are used.
            string printerName = inContingency ? this._convert.PrinterContingencyMDFe?.Name : this._convert.PrinterMDFe?.Name;
            if (!string.IsNullOrWhiteSpace(convertPrinterName))
            {
                printerName = convertPrinterName;
            }
            else
            {
                commands = inContingency ? this._convert.PrinterContingencyMDFe?.Driver?.Commands : this._convert.PrinterMDFe?.Driver?.Commands;
            }

            // Raw data and PJL header/footer are translated through the chosen printer's driver
            // commands.
            var rawData = inContingency ? this._convert.RawDataContingency : this._convert.RawData;
            rawData = GetPrinterCommand(rawData, commands);

            var pjlHeaderData = GetPrinterCommand(this._convert.PjlHeaderMDFe, commands);
            var pjlFooterData = GetPrinterCommand(this._convert.PjlFooterMDFe, commands);
            // Page 1 takes the first-page form, any later page the second-page form; folder and
            // extension are stripped before the bracket replacement.
            string formName = this._currentPage == 1 ? this._formularyNameFirstPage : this._formularyNameSecondPage;
            string formFormatted = this.ValidateFormularyName(Path.GetFileNameWithoutExtension(formName));
            sbXml
                .Append("<Form name=\"" + formFormatted + "\">")
                .Append("<PrinterName>" + printerName + "</PrinterName>")
                .Append("<RawData>" + rawData + "</RawData>")
                .Append("<InsertInCold>1</InsertInCold>")
                .Append("<IsDanfe>1</IsDanfe>")
                .Append("<DocumentUser>" + documentUser + "</DocumentUser>")
                .Append("<DocumentTitle>" + documentTitle + "</DocumentTitle>")
                .Append("<pjlHeaderData>" + pjlHeaderData + "</pjlHeaderData>")
                .Append("<pjlFooterData>" + pjlFooterData + "</pjlFooterData>");

            if (!string.IsNullOrEmpty(this._convert.WaterMark))
            {
                sbXml.Append("<WaterMark>" + this._convert.WaterMark + "</WaterMark>");
            }

            sbXml
                .Append(FillAutomaticFields(formulary.Config.AutomaticFields))
                .Append("</Form>");
        }

        private string ValidateFormularyName(string formPath)
        {
            // Only names holding both brackets are changed, and only when a BaseForm was read from
            // the additional data.
            if (!formPath.Contains("[") || !formPath.Contains("]") || string.IsNullOrEmpty(this._baseForm))
            {
                return formPath;
            }

            // The greedy pattern replaces from the first [ to the last ]: "DAMDFE[A4]" with
            // BaseForm "Laser" gives "DAMDFELaser".
            System.Text.RegularExpressions.Regex regexp = new System.Text.RegularExpressions.Regex(@"(\[.*\])");
            return regexp.Replace(formPath, this._baseForm);

        }

        /// <summary>
        /// Integra os campos automáticos ao Xml baseados nas configurações
        /// </summary>
        private void IntegrateAutomaticFields()
        {
            StringBuilder ret = new StringBuilder();

            // One register per configured automatic field, built once per Execute and reused on
            // every page.
            foreach (AutomaticField field in this._convert.AutomaticFields)
            {
                this.MapFormsRegister(field.Name, field.Value, ret);
            }

            this._xmlDataAutomaticFields = ret.ToString().ReplaceCharactersInXML();
        }

        private void generateAdditionals()
        {
            this._xmlDataAdditional = string.Empty;

            // With no additional data nothing is shared, and every page body gets an empty string.
            if (this._additionals == null)
                return;

            List<AdditionalField> list;
            // Numbered groups are left out here; only the "normal" group is written on every page.
            if (this._additionals.TryGetValue(ConversionEngineMDFe300.NormalAdditional, out list))
            {
                StringBuilder sb = new StringBuilder();
                foreach (AdditionalField additional in list)
                {
                    this.MapFormsRegister(additional.Name, additional.Value, sb);
                }

                this._xmlDataAdditional = sb.ToString();
            }
        }

        /// <summary>
        /// Carrega os dados adicionais e cria a estrutura com campos nas páginas e copias corretas.
        /// </summary>
        public void LoadAdditionals()
        {
            // The dictionary is reused between runs, so it is cleared rather than replaced.
            if (this._additionals != null)
                this._additionals.Clear();
            else
                this._additionals = new Dictionary<string, List<AdditionalField>>();

            if (!string.IsNullOrEmpty(this._convert.AddDataXml))
            {
                StringReader stringReader = new StringReader(this._convert.AddDataXml);

                using (XmlReader reader = XmlReader.Create(stringReader))
                {
                    AdditionalField actualAdditional = null;
                    while (reader.Read())
                    {
                        // The root element is skipped; every element below it becomes a field
                        // named DADOSADIC_ plus its local name.
                        if (reader.Depth == 0)
                        {
                            continue;
                        }

                        switch (reader.NodeType)
                        {
                            case XmlNodeType.Element:
                                actualAdditional = new AdditionalField();
                                actualAdditional.Name = "DADOSADIC_" + reader.LocalName;
                                break;
                            case XmlNodeType.Text:
                                actualAdditional.Value = reader.Value.ReplaceCharactersInXML();
                                break;
                            // Self-closing elements produce no EndElement node, so they are never
                            // added.
                            case XmlNodeType.EndElement:
                                string keyGroup = ConversionEngineMDFe300.NormalAdditional;
                                int dotIndex = actualAdditional.Name.IndexOf(".");
                                int infIndex = actualAdditional.Name.IndexOf("_INF.");

                                // A dot without "_INF." moves the field into a numbered group; the
                                // text after the dot is padded to five digits.
                                if (dotIndex != -1 && infIndex == -1)
                                {
                                    keyGroup = actualAdditional.Name.Substring(dotIndex += 1);
                                    keyGroup = keyGroup.PadLeft(5, '0');
                                }
                                else
                                {
                                    if (actualAdditional.Name.Equals("DADOSADIC_totalImpressoes"))
                                    {
                                        if (!(string.IsNullOrEmpty(actualAdditional.Value)))
                                        {
                                            // A non-integer value leaves _totalAddPrint at -1, so
                                            // the configured copy count applies.
                                            if (!int.TryParse(actualAdditional.Value, out _totalAddPrint))
                                                _totalAddPrint = -1;
                                        }
                                    }
                                }

                                List<AdditionalField> currentAdditionalList;
                                if (!this._additionals.TryGetValue(keyGroup, out currentAdditionalList))
                                {
                                    currentAdditionalList = new List<AdditionalField>();
                                    this._additionals[keyGroup] = currentAdditionalList;
                                }

                                //Altera os caracteres codifcados voltando a sua forma original
                                actualAdditional.Value = this.UpdateCaractereHtmlFromDataAdditional(actualAdditional.Value);

                                currentAdditionalList.Add(actualAdditional);
                                break;
                        }
                    }
                }
            }
        }

        private void LoadGlodalDefinitions()
        {
            // Contingency means ide.tpEmis equals "2"; it must be known before
            // SetFormularySettings picks the formulary.
            this._contingency = this._mdfeDataVO.ide.tpEmis.Equals("2");
            this._modalType = this.GetModalType();

            this.SetFormularySettings();

            // PrintNumber and BaseForm are read only when either tag appears in the additional
            // data text; otherwise _baseForm keeps its current value.
            if (this._convert.AddDataXml.Contains("<PrintNumber>") || this._convert.AddDataXml.Contains("<BaseForm>"))
            {
                XDocument xml = XDocument.Parse(this._convert.AddDataXml);

                var printNumberText = xml.FindElement("PrintNumber").ValueOrDefault();
                if (!string.IsNullOrWhiteSpace(printNumberText))
                {
                    // Values below 1 leave the default copy count in effect; non-numeric text
                    // makes Convert.ToInt32 throw a FormatException.
                    this._printNumberFromDadosAdic = Convert.ToInt32(printNumberText) < 1 ? -1 : Convert.ToInt32(printNumberText);
                }

                var baseFormText = xml.FindElement("BaseForm").ValueOrDefault();
                if (!string.IsNullOrWhiteSpace(baseFormText))
                {
                    this._baseForm = baseFormText;
                }
                else
                {
                    // An empty or missing BaseForm clears the field, so form names keep their
                    // bracketed part.
                    this._baseForm = null;
                };
            }
        }

        public ModalTypeEnum GetModalType()
        {
            // Maps ide.modal "1" to "4" to the modal types; any other code gives Unknown, for
            // which SetFormularySettings changes no names or limits.
            switch (this._mdfeDataVO.ide.modal)
            {
                case "1":
                    return ModalTypeEnum.Road;
                case "2":
                    return ModalTypeEnum.PlaneRoad;
                case "3":
                    return ModalTypeEnum.WayWater;
                case "4":
                    return ModalTypeEnum.RailRoad;
                default:
                    return ModalTypeEnum.Unknown;
            }
        }

        private void SetFormularySettings()
        {
            // The contingency formulary is used for layout settings only if it has a positive Id,
            // as in Execute.
            FormularyMDFe formulary = this._contingency && this._convert.ContingencyFormularyMDFe != null && this._convert.ContingencyFormularyMDFe.Id > 0 ? this._convert.ContingencyFormularyMDFe : this._convert.FormularyMDFe;

            // Only the Road case sets the segment limits used for the insurance items.
            switch (this._modalType)
            {
                case ModalTypeEnum.Road:
                    this._formularyNameFirstPage = formulary.RoadModal.FileNameFirstPage;
                    this._formularyNameSecondPage = formulary.RoadModal.FileNameSecondPage;
                    this._maxItemsInSecondPage = formulary.RoadModal.DocOriginNumberItemsSecondPage;                    
                    this._maxItemsInFirstPage = formulary.RoadModal.DocOriginNumberItemsFirstPage;
                    this._maxItemsSegInFirstPage = formulary.RoadModal.DocOriginNumberItemsSegFirstPage;
                    this._maxItemsSegInSecondPage = formulary.RoadModal.DocOriginNumberItemsSegSecondPage; 
                    break;
                case ModalTypeEnum.RailRoad:
                    this._formularyNameFirstPage = formulary.RailRoadModal.FileNameFirstPage;
                    this._formularyNameSecondPage = formulary.RailRoadModal.FileNameSecondPage;
                    this._maxItemsInFirstPage = formulary.RailRoadModal.DocOriginNumberItemsFirstPage;
                    this._maxItemsInSecondPage = formulary.RailRoadModal.DocOriginNumberItemsSecondPage;
                    break;
                case ModalTypeEnum.PlaneRoad:
                    this._formularyNameFirstPage = formulary.WayAirModal.FileNameFirstPage;
                    this._formularyNameSecondPage = formulary.WayAirModal.FileNameSecondPage;
                    this._maxItemsInFirstPage = formulary.WayAirModal.DocOriginNumberItemsFirstPage;
                    this._maxItemsInSecondPage = formulary.WayAirModal.DocOriginNumberItemsSecondPage;
                    break;
                case ModalTypeEnum.WayWater:
                    this._formularyNameFirstPage = formulary.WayWaterModal.FileNameFirstPage;
                    this._formularyNameSecondPage = formulary.WayWaterModal.FileNameSecondPage;
                    this._maxItemsInFirstPage = formulary.WayWaterModal.DocOriginNumberItemsFirstPage;
                    this._maxItemsInSecondPage = formulary.WayWaterModal.DocOriginNumberItemsSecondPage;
                    break;
            }
        }

        /// <summary>
        /// Writes one register as attribute, value and optional datatype, followed by
        /// Environment.NewLine; the value is inserted as given, without escaping.
        /// </summary>
        private void MapFormsRegister(string tag, string value, string dataType, StringBuilder sb)
        {
            sb.Append("<register><attribute>");
            sb.Append(tag);
            sb.Append("</attribute><value>");
            sb.Append(value);
            sb.Append("</value>");
            if (!string.IsNullOrEmpty(dataType))
            {
                sb.Append("<datatype>" + dataType + "</datatype>");
            }
            sb.Append("</register>");
            sb.Append(Environment.NewLine);
        }

        /// <summary>
        /// Shorthand that writes the register without a datatype element.
        /// </summary>
        private void MapFormsRegister(string tag, string value, StringBuilder sb)
        {
            this.MapFormsRegister(tag, value, null, sb);
        }

        public override IDictionary<string, MaskTypeEnum> MaskedFields
        {
            get
            {
                return this._maskedFields;
            }
        }

        public override IDictionary<string, FormatField> FormatFields
        {
            get
            {
                return this._formatFields;
            }
        }
    }
}

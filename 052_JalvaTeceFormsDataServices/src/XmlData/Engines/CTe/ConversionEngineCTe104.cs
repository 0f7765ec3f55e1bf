/*
 * Turns one CTe XML document into the XMLDATA text that drives form printing. Execute parses the
 * CTe through a global manager, reads the CTe type, modal and contingency flag, loads form
 * settings and additional data, runs the item managers that fit the type and modal, and then
 * builds one formulary block per page. Pages keep being built while any item manager's
 * GenerateXmlData returns true and a second-page form is configured; the first page uses the
 * first-page form and limits, every later page the second-page ones. Extra documents from
 * DocumentsXml are appended as their own formularies, the blocks are wrapped in Groups, a
 * placeholder gets the final page count, and the text is handed to ForEachPage with VerifyCpnjCpf.
 * All working state lives in instance fields that Execute resets or overwrites, so one instance
 * handles one conversion at a time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using log4net;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.Caches;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe104;
using JalvaTec.eForms.DataServices.XmlData.Managers.CTe;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Documents;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Documents.CTe;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;

namespace JalvaTec.eForms.DataServices.XmlData.Engines.CTe
{
    /// <summary>
    /// Each item manager is created with a reference to this engine, and each call's results live
    /// in the fields below, so Execute fills them in a fixed order before the page loop reads them;
    /// fields that Execute does not reset, such as the page limits, keep values from an earlier
    /// call until SetFormularySettings overwrites them.
    /// </summary>
    public class ConversionEngineCTe104 : AbstractConvertXmlToXmlDataEngine
    {
        /// <summary>
        /// Format settings taken from the parameters in Execute and exposed through FormatFields.
        /// </summary>
        private IDictionary<string, FormatField> _formatFields;
        /// <summary>
        /// Parameters of the current conversion, cast in Execute; almost every method reads from
        /// it, so none of them may run before Execute sets it.
        /// </summary>
        private CTeXmlDataParameters _convert;
        /// <summary>
        /// Additional data from AddDataXml grouped by section: key "normal" for plain fields, and a
        /// five-character zero-padded key for fields named with a dot suffix, such as "00003" for
        /// DADOSADIC_obs.3.
        /// </summary>
        private IDictionary<string, List<AdditionalField>> _additionals;
        /// <summary>
        /// Registers built from the "normal" section only; appended to every CTe page body and to
        /// every extra document.
        /// </summary>
        private string _xmlDataAdditional;
        /// <summary>
        /// Registers for the parameters' automatic fields, appended at the end of every page body
        /// and of every extra document.
        /// </summary>
        private string _xmlDataAutomaticFields;
        private CTeOriginalDocumentManager104 _originalDocumentManager;
        private CTeRailRoadItemManager104 _railRoadItensManager;
        private CTeRoadItemManager104 _roadItensManager;
        private CTeDangerousProductsItemManager104 _dangerousProductsItensManager;
        private CTeDocumentSupplementedItemManager104 _documentSupplementedItensManager;
        private CTePrestSupplementedItemManager104 _prestSupplementedItensManager;
        private CTeWayWaterItemManager104 _wayWaterItensManager;
        /// <summary>
        /// Parses the CTe itself; its CteData drives the type and modal decisions and its XmlData
        /// is written into every page body.
        /// </summary>
        private CTeXmlDataManager104 _globalManager;
        private CTeInfCTe104VO _cteDataVO;
        /// <summary>
        /// Extra documents read from DocumentsXml; each one becomes a separate formulary after the
        /// CTe pages.
        /// </summary>
        private List<NFeDocument> _otherDocuments;
        /// <summary>
        /// Page counter, reset to 0 in Execute and raised by one per CTe page; 1 selects first-page
        /// forms and limits, any higher value the second-page ones, and its last value becomes the
        /// total page count.
        /// </summary>
        private int _currentPage;
        /// <summary>
        /// True when ide.tpEmis is "5"; selects contingency printers, raw data, print count and,
        /// when configured, the contingency formulary.
        /// </summary>
        private bool _contingency;
        private ModalTypeEnum _ModalTypeEnum;
        /// <summary>
        /// Only refreshed when the modal is Road; otherwise it holds whatever an earlier call left,
        /// and it is only read under Road.
        /// </summary>
        private RoadModalityCTe104Enum _roadModality;
        private CTeTypeEnum _CTeTypeEnum;
        private CTeTpServEnum _tpServ;
        /// <summary>
        /// Section key for additional fields whose names carry no dot suffix.
        /// </summary>
        private static string NormalAdditional = "normal";
        /// <summary>
        /// Exact text MapFormsRegister writes for the IDE_TOTALPAGES placeholder, so the final
        /// Replace can find it; changing either side leaves the placeholder in the output.
        /// </summary>
        private static readonly string TotalPagesEmptyConst = "<value>{IDE_TOTALPAGES}</value>";
        /// <summary>
        /// Format for the replacement, e.g. two pages give "&lt;value&gt;2&lt;/value&gt;".
        /// </summary>
        private static readonly string TotalPagesFilledConst = "<value>{0}</value>";
        private IDictionary<string, MaskTypeEnum> _maskedFields = CTe104Mapper.MaskedFields;
        /// <summary>
        /// Print count from the additional field totalImpressoes; -1 means none was given or it was
        /// not a number.
        /// </summary>
        private int _totalAddPrint = -1;
        /// <summary>
        /// Print count from a PrintNumber element in AddDataXml; -1 means absent, and any other
        /// value takes precedence over every other print count.
        /// </summary>
        private int _printNumberFromDadosAdic = -1;

        //first and second page
        private int _maxItemsInFirstPage;
        /// <summary>
        /// Item limits per page, set by SetFormularySettings from the chosen formulary; each limit
        /// is passed to GenerateXmlData together with its Duplex counterpart.
        /// </summary>
        private int _maxItemsInSecondPage;
        private int _maxNewVehiclesInFirstPage;
        private int _maxNewVehiclesInSecondPage;
        private int _maxDangerousProductsInFirstPage;
        private int _maxDangerousProductsInSecondPage;
        //first and second page duplex
        private int _maxItemsInFirstPageDuplex;
        private int _maxItemsInSecondPageDuplex;
        private int _maxNewVehiclesInFirstPageDuplex;
        private int _maxNewVehiclesInSecondPageDuplex;
        private int _maxDangerousProductsInFirstPageDuplex;
        private int _maxDangerousProductsInSecondPageDuplex;
        /// <summary>
        /// Wagon limits, only set for the RailRoad modal.
        /// </summary>
        private int _maxRailRoadInFirstPage;
        private int _maxRailRoadInSecondPage;
        private int _maxRailRoadInFirstPageDuplex;
        private int _maxRailRoadInSecondPageDuplex;

        /// <summary>
        /// Container limits, only set for the WayWater modal.
        /// </summary>
        private int _maxWayWaterInFirstPage;
        private int _maxWayWaterInSecondPage;
        private int _maxWayWaterInFirstPageDuplex;
        private int _maxWayWaterInSecondPageDuplex;
        /// <summary>
        /// Limits for Complemento CTe, taken from the SupplementedModal settings.
        /// </summary>
        private int _maxDocSupplementedInFirstPage;
        private int _maxDocSupplementedInSecondPage;
        private int _maxPrestSupplementedInFirstPage;
        private int _maxPrestSupplementedInSecondPage;
        private int _maxDocSupplementedInFirstPageDuplex;
        private int _maxDocSupplementedInSecondPageDuplex;
        private int _maxPrestSupplementedInFirstPageDuplex;
        private int _maxPrestSupplementedInSecondPageDuplex;

        /// <summary>
        /// Form file paths for page 1 and for later pages; an empty second-page path stops the page
        /// loop after the first page.
        /// </summary>
        private string _formularyNameFirstPage = string.Empty;
        private string _formularyNameSecondPage = string.Empty;
        /// <summary>
        /// Replacement for a bracketed part of form names, set from a BaseForm element in
        /// AddDataXml and cleared at the end of Execute.
        /// </summary>
        private string _baseForm = String.Empty;

        /// <summary>
        /// Every manager gets this engine and the same ConvertCodesToString flag, so codes are
        /// rendered the same way in every part of a page.
        /// </summary>
        public ConversionEngineCTe104(ILog log, bool convertCodesToStr)
        {
            this.Log = log;
            
            _originalDocumentManager = new CTeOriginalDocumentManager104(this);
            _railRoadItensManager = new CTeRailRoadItemManager104(this);
            _roadItensManager = new CTeRoadItemManager104(this);
            _dangerousProductsItensManager = new CTeDangerousProductsItemManager104(this);
            _documentSupplementedItensManager = new CTeDocumentSupplementedItemManager104(this);
            _prestSupplementedItensManager = new CTePrestSupplementedItemManager104(this);
            _wayWaterItensManager = new CTeWayWaterItemManager104(this);
            _globalManager = new CTeXmlDataManager104(this);

            _originalDocumentManager.ConvertCodesToString = convertCodesToStr;
            _railRoadItensManager.ConvertCodesToString = convertCodesToStr;
            _roadItensManager.ConvertCodesToString = convertCodesToStr;
            _dangerousProductsItensManager.ConvertCodesToString = convertCodesToStr;
            _documentSupplementedItensManager.ConvertCodesToString = convertCodesToStr;
            _prestSupplementedItensManager.ConvertCodesToString = convertCodesToStr;
            _wayWaterItensManager.ConvertCodesToString = convertCodesToStr;
            _globalManager.ConvertCodesToString = convertCodesToStr;
        }
        
        /// <summary>
        /// Order matters: the global manager must parse the CTe before LoadGlodalDefinitions reads
        /// its ide data, definitions and additionals must exist before the item managers run, and
        /// automatic fields and extra documents must be loaded before pages are assembled. The
        /// finished text is stored in the parameters' XmlData.
        /// </summary>
        public override void Execute(AbstractXmlDataParameters convert)
        {
            StringBuilder sb = new StringBuilder();
            this._convert = (CTeXmlDataParameters)convert;
            this._formatFields = this._convert.FormatFields.FormatFieldsCollection;
            // The page counter and the print-count overrides are instance state, so they are reset
            // for every conversion.
            this._currentPage = 0;

            this._totalAddPrint = -1;
            this._printNumberFromDadosAdic = -1;

            // CteData is read only after the global manager has parsed the document.
            _globalManager.Execute(convert.XmlDocument);
            _cteDataVO = _globalManager.CteData;

            LoadGlodalDefinitions();
            LoadAdditionals();
            generateAdditionals();

            // Normal and Substituto CTe get original documents plus the items of their modal;
            // Complemento gets supplemented documents and services; any other type, Anulacao
            // included, runs no item manager, so every page flag stays false and a single page is
            // built.
            switch (_CTeTypeEnum)
            {
                case CTeTypeEnum.Normal:
                case CTeTypeEnum.Substituto:
                    // This manager receives the sectioned additionals and the service type, which
                    // is why LoadAdditionals runs first.
                    _originalDocumentManager.Execute(convert.XmlDocument, _additionals, _tpServ, _convert.HideRemDocuments);

                    // Only RailRoad, Road and WayWater have item managers; PlaneRoad, WaySewer and
                    // Unknown print only the original documents.
                    switch (_ModalTypeEnum)
                    {
                        case ModalTypeEnum.RailRoad:
                            _railRoadItensManager.Execute(convert.XmlDocument, this._convert.ClearableFields, this._convert.NotPrintDetVag);
                            break;
                        case ModalTypeEnum.Road:
                            _roadItensManager.Execute(convert.XmlDocument);
                            _dangerousProductsItensManager.Execute(convert.XmlDocument);
                            break;
                        case ModalTypeEnum.WayWater:
                            _wayWaterItensManager.Execute(convert.XmlDocument);
                            break;
                    }
                    break;
                case CTeTypeEnum.Complemento:
                    _documentSupplementedItensManager.Execute(convert.XmlDocument);
                    _prestSupplementedItensManager.Execute(convert.XmlDocument);
                    break;
            }

            IntegrateAutomaticFields();
            LoadDocuments();

            // The contingency formulary is used only in contingency and when its Id is positive,
            // otherwise the regular one; Formulary is the list searched for the extra documents'
            // forms.
            MountXmlDataGroupAndFormulary(sb, _contingency && this._convert.ContingencyFormularyCTe?.Id > 0 ? this._convert.ContingencyFormularyCTe : this._convert.FormularyCTe, this._convert.Formulary);
            // _baseForm is cleared after use because LoadGlodalDefinitions only assigns it when
            // AddDataXml mentions PrintNumber or BaseForm, so a later call without those tags
            // would otherwise inherit it.
            this._convert.XmlData = ForEachPage(sb.ToString(), VerifyCpnjCpf);
            _baseForm = null;
        }

        /// <summary>
        /// For each of the four parties whose CNPJ register has a non-empty value, removes that
        /// party's first CPF register and the second of its CPFCNPJ registers. E.g. REM_CNPJ with
        /// value 123 cuts the first REM_CPF register, while a lone REM_CPFCNPJ register stays
        /// because only a second occurrence is removed.
        /// </summary>
        private string VerifyCpnjCpf(String xml)
        {
            List<String> parentRegister = new List<string>();
            
            parentRegister.Add("REM_CNPJ");
            parentRegister.Add("EXPED_CNPJ");
            parentRegister.Add("RECEB_CNPJ");
            parentRegister.Add("DEST_CNPJ");

            foreach (var register in parentRegister)
            {
                // A hit at position 0 is not treated as found, so the party is skipped when its
                // name opens the text.
                Int32 index = xml.IndexOf(register);
                if (index > 0)
                {
                    // 7 is the length of "<value>"; both ends are searched from the attribute, so
                    // the first value after it is read, e.g.
                    // "<attribute>REM_CNPJ</attribute><value>123</value>" yields "123".
                    Int32 valueBeginIndex = xml.IndexOf("<value>", index) + 7;
                    Int32 valueEndIndex = xml.IndexOf("</value>", index);
                    
                    if (!String.IsNullOrEmpty(xml.Substring(valueBeginIndex, valueEndIndex - valueBeginIndex)))
                    {
                        // The search runs over the page, so only the first CPF register for this
                        // party on the page is removed.
                        valueBeginIndex = xml.IndexOf("<register><attribute>" + register.Replace("CNPJ", "CPF") + "</attribute>");
                        if (valueBeginIndex != -1)
                        {
                            // 11 is the length of "</register>"; the 2 extra removed characters
                            // cover the line break MapFormsRegister writes after each register
                            // when Environment.NewLine is two characters long.
                            valueEndIndex = xml.IndexOf("</register>", valueBeginIndex) + 11;
                            xml = xml.Remove(valueBeginIndex, valueEndIndex - valueBeginIndex + 2);
                        }

                        // The first CPFCNPJ match only serves as a starting point; the register
                        // removed is the next one after it.
                        valueBeginIndex = xml.IndexOf("<register><attribute>" + register.Replace("CNPJ", "CPFCNPJ") + "</attribute>");
                        if (valueBeginIndex != -1)
                        {
                            valueBeginIndex = xml.IndexOf("<register><attribute>" + register.Replace("CNPJ", "CPFCNPJ") + "</attribute>", valueBeginIndex + 1);
                            if (valueBeginIndex != -1)
                            {
                                valueEndIndex = xml.IndexOf("</register>", valueBeginIndex) + 11;
                                xml = xml.Remove(valueBeginIndex, valueEndIndex - valueBeginIndex + 2);
                            }
                        }
                    }
                }
            }
            return xml;
        }

        /// <summary>
        /// Reads DocumentsXml into _otherDocuments: each element directly under the root starts a
        /// document, a codigobarra element adds a bar code, formulario sets the document's form
        /// key, and any other element becomes an additional field. On any exception the list is
        /// emptied and the error is logged with the infCte Id, so a bad list drops every extra
        /// document but the CTe itself is still produced.
        /// </summary>
        private void LoadDocuments()
        {
            // The list is reused between calls, so it is emptied first.
            if (_otherDocuments != null)
            {
                _otherDocuments.Clear();
            }
            else
            {
                _otherDocuments = new List<NFeDocument>();
            }

            if (!string.IsNullOrEmpty(_convert.DocumentsXml))
            {
                StringReader txtReader = new StringReader(_convert.DocumentsXml);
                AdditionalField additionalField = null;
                NFeDocument otherDocument = null;

                try
                {
                    using (XmlReader xmlReader = XmlReader.Create(txtReader))
                    {
                        while (xmlReader.Read())
                        {
                            // The root is skipped; depth 1 is a document, deeper nodes are its
                            // fields.
                            if (xmlReader.Depth == 0) continue;

                            switch (xmlReader.NodeType)
                            {
                                case XmlNodeType.Element:
                                    if (xmlReader.Depth == 1)
                                    {
                                        otherDocument = new NFeDocument();
                                    }
                                    else if (xmlReader.LocalName.Equals("codigobarra"))
                                    {
                                        NFeDocumentoBarCode barCode = new NFeDocumentoBarCode();
                                        // ReadElementString expects the children in the order
                                        // campo, codigo, tipo; after MoveToContent the reader sits
                                        // on the closing codigobarra tag, and the continue lets
                                        // the next Read step past it, so that tag never reaches
                                        // the EndElement case below.
                                        xmlReader.ReadStartElement();
                                        barCode.Field = xmlReader.ReadElementString("campo");
                                        barCode.BarCode = xmlReader.ReadElementString("codigo");
                                        barCode.Kind = xmlReader.ReadElementString("tipo");
                                        xmlReader.MoveToContent();
                                        otherDocument.BarCodes.Add(barCode);
                                        continue;
                                    }
                                    else
                                    {
                                        additionalField = new AdditionalField();
                                        additionalField.Name = xmlReader.LocalName;
                                    }
                                    break;
                                // Whitespace between elements arrives as Whitespace nodes, not
                                // Text, so it never overwrites a value; a self-closing element
                                // produces no EndElement, so it is never filed.
                                case XmlNodeType.Text:
                                    additionalField.Value = xmlReader.Value.ReplaceCharactersInXML();
                                    break;
                                case XmlNodeType.EndElement:
                                    // A depth-1 end tag closes the document; deeper end tags file
                                    // the current field, with formulario kept as the form key
                                    // instead of an additional.
                                    if (xmlReader.Depth == 1)
                                    {
                                        _otherDocuments.Add(otherDocument);
                                    }
                                    else
                                    {
                                        if (additionalField.Name.Equals("formulario"))
                                        {
                                            otherDocument.Formulary = additionalField.Value;
                                        }
                                        else
                                        {
                                            otherDocument.Additionals.Add(additionalField);
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    _otherDocuments.Clear();
                    // The infCte Id is looked up only to identify the CTe in the log message.
                    var nodeInfCTe = _convert.XmlDocument.FindElement("infCte", true);
                    var cteId = nodeInfCTe != null ? nodeInfCTe.FindAttribute("Id").ValueOrDefault() : string.Empty;
                    var msgErroLeituraDocNoOutros = (
                        "Problema ao ler as informações dos demais formulários no CTe: {0}." +
                        "\nDados do formulário:\n{1}" +
                        "\nDetalhes do problema:\n{2}");
                    Log.ErrorFormat(msgErroLeituraDocNoOutros, cteId, _convert.DocumentsXml, ex.Message);
                }
            }
        }

        /// <summary>
        /// Returns the first formulary that is marked RuntimeChoiced and whose InitialTag equals
        /// the key exactly, or null when none matches.
        /// </summary>
        private FormularyDefault FindFormulary(string formKey, List<FormularyDefault> formularies)
        {
            FormularyDefault formSelected = null;
            foreach (FormularyDefault formulary in formularies)
            {
                if (formulary.RuntimeChoiced && formulary.InitialTag.Equals(formKey))
                {
                    formSelected = formulary;
                    break;
                }
            }
            return formSelected;
        }

        /// <summary>
        /// Builds one formulary block for an extra document and adds it to allFormularies; the
        /// document is skipped with a log entry when no runtime formulary matches its form key, or
        /// when NotPrint checking is on and the matched formulary is marked NotPrint.
        /// </summary>
        private void MountOtherDocuments(NFeDocument document, List<FormularyDefault> formularies, List<FormularyXmlDataCache> allFormularies)
        {
            FormularyDefault formSelected = FindFormulary(document.Formulary, formularies);

            if (formSelected == null)
            {
                var msgFormNotFound = "Não foi possível imprimir o documento adicional para o job {0}, " +
                    "porque a tag inicial do formulário cadastrado no job não coincide com o valor '{1}' " +
                    "passado junto no CTe.";
                Log.ErrorFormat(msgFormNotFound, _convert.JobName, document.Formulary);
                return;
            }
            if (_convert.VerifyNotPrintFormulary && formSelected.NotPrint)
            {
                Log.ErrorFormat("Não será gerado XMLDATA do documento adicional para o job {0}, porque o formulário {1} cadastrado no job está configurado para não ser impresso", _convert.JobName, formSelected.Path);
                return;
            }

            // Extra document blocks leave _currentPage alone, so they are not counted in
            // IDE_TOTALPAGES and their form names do not depend on the page counter.
            var data = new FormularyXmlDataCache();
            data.Formulary = formSelected;
            data.XmlData = new StringBuilder();
            allFormularies.Add(data);

            var xmlData = data.XmlData;
            xmlData.Append("<Formulary>");
            xmlData.Append("<XMLHead>");

            // Title and user come from the input file name, the same way as for the CTe pages.
            var documentTitle = GetDocumentTitle(Path.GetFileName(_convert.FilePath));
            var documentUser = GetDocumentUser(Path.GetFileName(_convert.FilePath));

            // B2B output gets one Form entry; otherwise the formulary's TotalPrint decides, e.g. 2
            // writes two Form entries into the header, followed by a single body.
            var printAmount = _convert.IsB2B ? 1 : formSelected.TotalPrint;

            for (int i = 1; i <= printAmount; i++)
            {
                CreateFormularyEntry(
                    formSelected,
                    ref xmlData,
                    documentUser,
                    documentTitle,
                    _contingency,
                    _convert.Printer?.Name,
                    _convert.Printer?.Driver?.Commands);
            }

            xmlData.Append("</XMLHead>");
            xmlData.Append(XMLBodyBegin);

            // Bar codes become registers named DOCUMENTO_ plus the field, with the code kind as
            // datatype; other fields get the same prefix and no datatype.
            foreach (var item in document.BarCodes)
            {
                MapFormsRegister("DOCUMENTO_" + item.Field, item.BarCode, item.Kind, xmlData);
            }

            foreach (var item in document.Additionals)
            {
                MapFormsRegister("DOCUMENTO_" + item.Name, item.Value, xmlData);
            }

            // The CTe's normal additionals and automatic fields are repeated inside each extra
            // document.
            xmlData.Append(_xmlDataAdditional);
            xmlData.Append(_xmlDataAutomaticFields);
            xmlData.Append(XMLBodyEnd);
            xmlData.Append(XMLFormularyEnd);
        }

        /// <summary>
        /// Assembles the whole XMLDATA text into sb: CTe pages first, repeated when sequential
        /// printing asks for copies, then extra documents, all wrapped in Groups, and finally the
        /// page-total placeholder is replaced. Cached builders, the page list and _otherDocuments
        /// are emptied before returning.
        /// </summary>
        private void MountXmlDataGroupAndFormulary(StringBuilder sb, FormularyCTe formularyCTe, List<FormularyDefault> formularies)
        {
            // pt-BR is set on the current thread and not restored, so formatting stays pt-BR for
            // any later work on this thread.
            Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("pt-BR");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-BR");

            List<FormularyXmlDataCache> allFormularies = new List<FormularyXmlDataCache>();
            
            //CREATE FORMULARIES
            MountFormulariesXmlData(formularyCTe, allFormularies);

            //DOUBLE PAGES FORMULARIES
            if (allFormularies.Count > 0 && !_convert.IsB2B && _convert.SequentialPrint)
            {
                // With sequential printing each page was built with one Form entry, and copies are
                // made by repeating the page list instead. Precedence: PrintNumber, then
                // totalImpressoes, then the parameters' TotalPrint, which
                // ContingencyFSDATotalPrint replaces in contingency; the same rule as in
                // MountCTeXmlDataFormulary.
                int totalPrint = 0;

                if (_printNumberFromDadosAdic == -1)
                {
                    totalPrint = _totalAddPrint == -1 ? _convert.TotalPrint : _totalAddPrint;
                }
                else
                {
                    totalPrint = _printNumberFromDadosAdic;
                }

                if (_printNumberFromDadosAdic == -1 && _totalAddPrint == -1 && _contingency)
                {
                    totalPrint = _convert.ContingencyFSDATotalPrint;
                }

                if (totalPrint > 1)
                {
                    // The list is snapshotted so copies repeat only the CTe pages, e.g. pages
                    // [1,2] with a count of 3 become [1,2,1,2,1,2]; the copies are the same cache
                    // objects, not new builders.
                    List<FormularyXmlDataCache> clone = new List<FormularyXmlDataCache>(allFormularies);
                    for (int i = 1; i < totalPrint; i++)
                    {
                        allFormularies.AddRange(clone);
                    }
                }
            }

            //ADICIONA AS INFORMAÇÕES DOS DEMAIS FORMULÁRIOS
            foreach (NFeDocument item in _otherDocuments)
            {
                // Extra documents are added after the copies, so each appears once however many
                // CTe copies are made.
                MountOtherDocuments(item, formularies, allFormularies);
            }

            for (int i = 0; i < allFormularies.Count; i++)
            {
                allFormularies[i].Order = i;
            }

            sb.Append(XMLBegin);
            sb.Append(XMLDataFileBegin);

            // These Groups-level PJL values come from PjlHeader and PjlFooter, separate from the
            // PjlHeaderCTe and PjlFooterCTe written into each CTe Form entry.
            var pjlHeader = GetPrinterCommand(this._convert.PjlHeader, this._convert.Printer?.Driver?.Commands);
            var pjlFooter = GetPrinterCommand(this._convert.PjlFooter, this._convert.Printer?.Driver?.Commands);

            // Grouped output puts every block in one Groups element; otherwise each block gets its
            // own Groups with the same PJL data.
            if (_convert.Grouped)
            {
                sb.Append($"<Groups pjlHeaderData='{pjlHeader}' pjlFooterData='{pjlFooter}'>");

                foreach (FormularyXmlDataCache item in allFormularies)
                {
                    sb.Append(item.XmlData);
                }

                sb.Append(XMLGroupsEnd);
            }
            else
            {
                foreach (FormularyXmlDataCache item in allFormularies)
                {
                    sb.Append($"<Groups pjlHeaderData='{pjlHeader}' pjlFooterData='{pjlFooter}'>");
                    sb.Append(item.XmlData);
                    sb.Append(XMLGroupsEnd);
                }
            }

            //LIMPA AS REFERÊNCIAS AOS XMLs
            foreach (FormularyXmlDataCache item in allFormularies)
            {
                // Appending copies the text into sb, so the cached builders can be emptied here; a
                // builder shared by repeated entries is simply emptied more than once.
                item.XmlData.Length = 0;
            }

            sb.Append(XMLDataFileEnd);

            // Every page was written with the placeholder, and only now is the page count known,
            // e.g. two CTe pages turn each "{IDE_TOTALPAGES}" value into "2".
            var totalPages = string.Format(TotalPagesFilledConst, this._currentPage);
            sb.Replace(TotalPagesEmptyConst, totalPages);

            allFormularies.Clear();
            _otherDocuments.Clear();
        }

        /// <summary>
        /// Adds one page and recurses for the next while MountCTeXmlDataFormulary returns true and
        /// a second-page form exists; each level adds a fresh cache entry for the same formulary,
        /// and with an empty second-page path only one page is produced whatever the managers
        /// return.
        /// </summary>
        private void MountFormulariesXmlData(FormularyCTe formularyCTe, List<FormularyXmlDataCache> allFormularies)
        {
            FormularyXmlDataCache cacheObjData = new FormularyXmlDataCache();
            cacheObjData.FormularyCTe = formularyCTe;
            cacheObjData.XmlData = new StringBuilder();
            allFormularies.Add(cacheObjData);

            if (MountCTeXmlDataFormulary(ref cacheObjData.XmlData, formularyCTe))
            {
                if (!string.IsNullOrEmpty(_formularyNameSecondPage))
                {
                    MountFormulariesXmlData(formularyCTe, allFormularies);
                }
            }
        }

        /// <summary>
        /// Writes one page: a header with Form entries and a body with page numbers, CTe data,
        /// additionals, logo, the items for this page and the automatic fields. Returns true when
        /// any item manager's GenerateXmlData returned true, which makes MountFormulariesXmlData
        /// build another page.
        /// </summary>
        private bool MountCTeXmlDataFormulary(ref StringBuilder sb, FormularyCTe formulary)
        {
            // Raised before anything else, so page 1 gets the first-page form name in
            // CreateFormularyEntry and the first-page limits below.
            _currentPage++;

            sb.Append("<Formulary>");
            sb.Append("<XMLHead>");

            int totalPrint = 0;

            // Sequential and B2B output get one Form entry per page, since sequential copies are
            // made later by repeating pages; otherwise each copy is a Form entry, e.g. no
            // PrintNumber and totalImpressoes 3 give three entries, and with neither override a
            // contingency CTe uses ContingencyFSDATotalPrint.
            if (_convert.SequentialPrint || _convert.IsB2B)
            {
                totalPrint = 1;
            }
            else
            {
                if (_printNumberFromDadosAdic == -1)
                {
                    totalPrint = _totalAddPrint == -1 ? _convert.TotalPrint : _totalAddPrint;
                }
                else
                {
                    totalPrint = _printNumberFromDadosAdic;
                }

                if (_printNumberFromDadosAdic == -1 && _totalAddPrint == -1 && _contingency)
                {
                    totalPrint = _convert.ContingencyFSDATotalPrint;
                }
            }
            for (int i = 1; i <= totalPrint; i++)
            {
                CreateFormularyEntry(
                    formulary,
                    ref sb,
                    GetDocumentUser(Path.GetFileName(_convert.FilePath)),
                    GetDocumentTitle(Path.GetFileName(_convert.FilePath)),
                    _contingency,
                    this._convert.Printer?.Name,
                    this._convert.Printer?.Driver?.Commands);
            }

            sb.Append("</XMLHead>");

            StringBuilder xmlDataBody = new StringBuilder();
            xmlDataBody.Append(XMLBodyBegin);

            // The total is written as a placeholder and replaced once all pages exist, while the
            // current page number is known now.
            MapFormsRegister("IDE_TOTALPAGES", "{IDE_TOTALPAGES}", xmlDataBody);
            MapFormsRegister("IDE_CURRENTPAGE", _currentPage.ToString(), xmlDataBody);
            // The global CTe data and the normal additionals are the same on every page.
            xmlDataBody.Append(_globalManager.XmlData);
            xmlDataBody.Append(_xmlDataAdditional);

            if (!string.IsNullOrWhiteSpace(this._convert.LogoBase64Data))
            {
                // The logo register carries LOGOTIPO as its datatype, unlike the plain registers.
                MapFormsRegister("LOGOTIPO", this._convert.LogoBase64Data, "LOGOTIPO", xmlDataBody);
            }

            bool contParticular = false, colunaAssinaturaUnidTransp = false, colunaAutorizadoCarregamento = false, group = false, isDuplex = false;
            bool camposRepet = false, camposRepetRodoviario = false, camposRepetFerroviario = false;
            bool camposRepetConteiner = false;

            switch (_CTeTypeEnum)
            {
                case CTeTypeEnum.Normal:
                case CTeTypeEnum.Substituto:
                    // Page 1 takes the first-page limits and every later page the second-page
                    // ones; each limit is passed with its duplex counterpart.
                    int maxItems = this._currentPage == 1 ? this._maxItemsInFirstPage : this._maxItemsInSecondPage;
                    int maxItemsDuplex = this._currentPage == 1 ? this._maxItemsInFirstPageDuplex : this._maxItemsInSecondPageDuplex;
                    contParticular = this._originalDocumentManager.GenerateXmlData(
                        maxItems,
                        xmlDataBody,
                        maxItemsDuplex);

                    // Only the manager for the CTe's modal adds items here, matching the managers
                    // that ran in Execute.
                    if (this._ModalTypeEnum == ModalTypeEnum.RailRoad)
                    {
                        int maxVagaoItems = this._currentPage == 1 ? this._maxRailRoadInFirstPage : this._maxRailRoadInSecondPage;
                        int maxVagaoItemsDuplex = this._currentPage == 1 ? this._maxRailRoadInFirstPageDuplex : this._maxRailRoadInSecondPageDuplex;

                        colunaAssinaturaUnidTransp = this._railRoadItensManager.GenerateXmlData(maxVagaoItems, xmlDataBody, maxVagaoItemsDuplex);
                    }

                    // Road pages carry two lists, new vehicles and dangerous products, each with
                    // its own limits, and either one returning true asks for another page.
                    if (this._ModalTypeEnum == ModalTypeEnum.Road)
                    {
                        int maxNewVehiclesItems = this._currentPage == 1 ? this._maxNewVehiclesInFirstPage : this._maxNewVehiclesInSecondPage;
                        int maxNewVehiclesItemsDuplex = this._currentPage == 1 ? this._maxNewVehiclesInFirstPageDuplex : this._maxNewVehiclesInSecondPageDuplex;

                        colunaAutorizadoCarregamento = this._roadItensManager.GenerateXmlData(
                            maxNewVehiclesItems,
                            xmlDataBody,
                            maxNewVehiclesItemsDuplex);

                        int maxDangerousProductsItems = this._currentPage == 1 ? this._maxDangerousProductsInFirstPage : this._maxDangerousProductsInSecondPage;
                        int maxDangerousProductsItemsDuplex = this._currentPage == 1 ? this._maxDangerousProductsInFirstPageDuplex : this._maxDangerousProductsInSecondPageDuplex;

                        group = this._dangerousProductsItensManager.GenerateXmlData(
                            maxDangerousProductsItems,
                            xmlDataBody,
                            maxDangerousProductsItemsDuplex);
                    }

                    if (this._ModalTypeEnum == ModalTypeEnum.WayWater)
                    {
                        int maxWayWaterItems = this._currentPage == 1 ? this._maxWayWaterInFirstPage : this._maxWayWaterInSecondPage;
                        int maxWayWaterItemsDuplex = this._currentPage == 1 ? this._maxWayWaterInFirstPageDuplex : this._maxWayWaterInSecondPageDuplex;
                        // The WayWater manager also receives the parsed CTe data.
                        camposRepetConteiner = this._wayWaterItensManager.GenerateXmlData(maxWayWaterItems, xmlDataBody, maxWayWaterItemsDuplex, this._cteDataVO);
                    }

                    break;
                case CTeTypeEnum.Complemento:
                    // Complemento pages hold supplemented documents and supplemented services,
                    // each with its own first- and second-page limits.
                    int maxSupplementedDocs = this._currentPage == 1 ? this._maxDocSupplementedInFirstPage : this._maxDocSupplementedInSecondPage;
                    int maxSupplementedDocsDuplex = this._currentPage == 1 ? this._maxDocSupplementedInFirstPageDuplex : this._maxDocSupplementedInSecondPageDuplex;
                    camposRepet = this._documentSupplementedItensManager.GenerateXmlData(maxSupplementedDocs, xmlDataBody, maxSupplementedDocsDuplex);

                    int maxSupplementedPrest = this._currentPage == 1 ? this._maxPrestSupplementedInFirstPage : this._maxPrestSupplementedInSecondPage;
                    int maxSupplementedPrestDuplex = this._currentPage == 1 ? this._maxPrestSupplementedInFirstPageDuplex : this._maxPrestSupplementedInSecondPageDuplex;
                    camposRepetRodoviario = this._prestSupplementedItensManager.GenerateXmlData(maxSupplementedPrest, xmlDataBody, maxSupplementedPrestDuplex);

                    break;
            }

            // Automatic fields close every body, after the items.
            xmlDataBody.Append(this._xmlDataAutomaticFields);

            xmlDataBody.Append(XMLBodyEnd);

            sb.Append(xmlDataBody);
            sb.Append(XMLFormularyEnd);

            return contParticular || colunaAssinaturaUnidTransp || colunaAutorizadoCarregamento || group || camposRepet || camposRepetRodoviario || camposRepetFerroviario || camposRepetConteiner;
        }

        /// <summary>
        /// Appends one Form entry for a CTe page. The printer is the contingency or regular CTe
        /// printer unless convertPrinterName is non-blank; in that case the passed commands are
        /// kept, otherwise they are replaced by the chosen printer's driver commands, and those
        /// commands resolve the raw data and the PJL header and footer. InsertInCold and IsDanfe
        /// are always 1 here.
        /// </summary>
        public void CreateFormularyEntry(FormularyCTe formulary, ref StringBuilder sbXml, string documentUser, string documentTitle, bool inContingency, string convertPrinterName, List<DriverCommand> commands)
        {
            var printerName = inContingency ? _convert.PrinterContingencyCTe?.Name : _convert.PrinterCTe?.Name;

            if (!string.IsNullOrWhiteSpace(convertPrinterName))
            {
                printerName = convertPrinterName;
            }
            else
            {
                commands = inContingency ? _convert.PrinterContingencyCTe?.Driver?.Commands : _convert.PrinterCTe?.Driver?.Commands;
            }

            var rawData = inContingency ? _convert.RawDataContingency : _convert.RawData;
            rawData = GetPrinterCommand(rawData, commands);

            var pjlHeader = GetPrinterCommand(_convert.PjlHeaderCTe, commands);
            var pjlFooter = GetPrinterCommand(_convert.PjlFooterCTe, commands);

            // The form is picked from the page counter, so this must run after _currentPage has
            // been raised for the page.
            var formPath = _currentPage == 1 ? this._formularyNameFirstPage : this._formularyNameSecondPage;

            // Only the file name without extension is written, after any bracketed part is swapped
            // for the base form.
            var formName = ValidateFormularyName(Path.GetFileNameWithoutExtension(formPath));

            sbXml.Append("<Form name=\"" + formName + "\">");
            sbXml.Append("<PrinterName>" + printerName + "</PrinterName>");
            sbXml.Append("<RawData>" + rawData + "</RawData>");
            sbXml.Append("<InsertInCold>1</InsertInCold>");
            sbXml.Append("<IsDanfe>1</IsDanfe>");
            sbXml.Append("<DocumentUser>" + documentUser + "</DocumentUser>");
            sbXml.Append("<DocumentTitle>" + documentTitle + "</DocumentTitle>");
            sbXml.Append("<pjlHeaderData>" + pjlHeader + "</pjlHeaderData>");
            sbXml.Append("<pjlFooterData>" + pjlFooter + "</pjlFooterData>");
            sbXml.Append(FillAutomaticFields(formulary.Config.AutomaticFields));
            sbXml.Append("</Form>");
        }

        /// <summary>
        /// Form entry for an extra document's formulary: printers, raw data, PJL data and the
        /// InsertInCold and IsDanfe flags come from that formulary instead of the CTe parameters,
        /// and the form name comes from its own path rather than the page counter; the printer-name
        /// and command override works as in the CTe overload.
        /// </summary>
        public void CreateFormularyEntry(FormularyDefault formulary, ref StringBuilder sbXml, string documentUser, string documentTitle, bool inContingency, string convertPrinterName, List<DriverCommand> commands)
        {
            var printerName = inContingency ? formulary.PrinterContingency?.Name : formulary.Printer?.Name;

            if (!string.IsNullOrWhiteSpace(convertPrinterName))
            {
                printerName = convertPrinterName;
            }
            else
            {
                commands = inContingency ? formulary.PrinterContingency?.Driver?.Commands : formulary.Printer?.Driver?.Commands;
            }

            var rawData = GetPrinterCommand(inContingency ? formulary.RawDataContingency : formulary.RawData, commands);

            var pjlHeader = GetPrinterCommand(formulary.PjlHeaderData, commands);
            var pjlFooter = GetPrinterCommand(formulary.PjlFooterData, commands);

            var formName = ValidateFormularyName(Path.GetFileNameWithoutExtension(formulary.Path));

            sbXml.Append("<Form name=\"" + formName + "\">");
            sbXml.Append("<PrinterName>" + printerName + "</PrinterName>");
            sbXml.Append("<RawData>" + rawData + "</RawData>");
            sbXml.Append("<InsertInCold>" + (formulary.InsertInCold ? "1" : "0") + "</InsertInCold>");
            sbXml.Append("<IsDanfe>" + (formulary.IsDanfe ? "1" : "0") + "</IsDanfe>");
            sbXml.Append("<DocumentUser>" + documentUser + "</DocumentUser>");
            sbXml.Append("<DocumentTitle>" + documentTitle + "</DocumentTitle>");
            sbXml.Append("<pjlHeaderData>" + pjlHeader + "</pjlHeaderData>");
            sbXml.Append("<pjlFooterData>" + pjlFooter + "</pjlFooterData>");
            sbXml.Append(FillAutomaticFields(formulary.AutomaticFields));
            sbXml.Append("</Form>");
        }

        /// <summary>
        /// When the name holds both brackets and a base form is set, the greedy pattern replaces
        /// everything from the first [ to the last ] with it, e.g. "Form[X]" with base form "Y"
        /// gives "FormY"; otherwise the name is returned unchanged.
        /// </summary>
        private string ValidateFormularyName(string formPath)
        {
            if (formPath.Contains("[") && formPath.Contains("]") && !string.IsNullOrEmpty(_baseForm))
            {
                return new Regex(@"(\[.*\])").Replace(formPath, _baseForm);
            }
            else
            {
                return formPath;
            }
        }

        /// <summary>
        /// Builds the automatic-field registers once per conversion; ReplaceCharactersInXML runs
        /// over the finished register text, tags included, whereas for additionals it ran on each
        /// value as it was read.
        /// </summary>
        private void IntegrateAutomaticFields()
        {
            StringBuilder rcSb = new StringBuilder();

            foreach (AutomaticField field in _convert.AutomaticFields)
            {
                MapFormsRegister(field.Name, field.Value, rcSb);
            }
            _xmlDataAutomaticFields = rcSb.ToString().ReplaceCharactersInXML();
        }

        /// <summary>
        /// Turns only the "normal" section into registers; the numbered sections stay in
        /// _additionals for the original-document manager, and with no normal section the result is
        /// empty.
        /// </summary>
        private void generateAdditionals()
        {
            _xmlDataAdditional = string.Empty;
            if (_additionals == null)
                return;

            List<AdditionalField> values;
            if (_additionals.TryGetValue(NormalAdditional, out values))
            {
                StringBuilder sb = new StringBuilder();
                foreach (AdditionalField field in values)
                {
                    MapFormsRegister(field.Name, field.Value, sb);
                }

                _xmlDataAdditional = sb.ToString();
            }
        }

        /// <summary>
        /// Reads AddDataXml into _additionals: every element below the root becomes a field named
        /// DADOSADIC_ plus its local name, its text goes through ReplaceCharactersInXML, and at its
        /// end tag it is filed under a section. Parse errors are not caught here, so they leave
        /// Execute.
        /// </summary>
        public void LoadAdditionals()
        {
            if (_additionals != null)
            {
                _additionals.Clear();
            }
            else
            {
                _additionals = new Dictionary<string, List<AdditionalField>>();
            }

            var xmlData = _convert.AddDataXml;

            if (!string.IsNullOrEmpty(xmlData))
            {
                using (XmlReader xmlReader = XmlReader.Create(new StringReader(xmlData)))
                {
                    AdditionalField additionalField = null;

                    while (xmlReader.Read())
                    {
                        // Only the root is skipped, so nested elements are recorded as fields
                        // under their own local names.
                        if (xmlReader.Depth == 0) continue;

                        switch (xmlReader.NodeType)
                        {
                            case XmlNodeType.Element:

                                additionalField = new AdditionalField
                                {
                                    Name = $"DADOSADIC_{xmlReader.LocalName}"
                                };

                                break;

                            case XmlNodeType.Text:

                                additionalField.Value = xmlReader.Value.ReplaceCharactersInXML();
                                break;

                            case XmlNodeType.EndElement:

                                // A dot in the name without "_INF." sends the field to the section
                                // after the first dot, padded with zeros to five characters, e.g.
                                // DADOSADIC_obs.12 goes to "00012"; names containing "_INF." stay
                                // in the normal section.
                                string section = NormalAdditional;
                                int beginIndex = additionalField.Name.IndexOf(".");
                                int endIndex = additionalField.Name.IndexOf("_INF.");

                                if (beginIndex != -1 && endIndex == -1)
                                {
                                    section = additionalField.Name.Substring(++beginIndex);
                                    section = section.PadLeft(5, '0');
                                }
                                else if (additionalField.Name.Equals("DADOSADIC_totalImpressoes"))
                                {
                                    if (!string.IsNullOrEmpty(additionalField.Value))
                                    {
                                        // TryParse sets the out value to 0 on failure, so it is
                                        // put back to -1 to mean no override; the field itself is
                                        // still filed as a normal additional.
                                        if (!int.TryParse(additionalField.Value, out _totalAddPrint))
                                        {
                                            _totalAddPrint = -1;
                                        }
                                    }
                                }

                                if (!_additionals.TryGetValue(section, out List<AdditionalField> values))
                                {
                                    values = new List<AdditionalField>();
                                    _additionals[section] = values;
                                }

                                values.Add(additionalField);

                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the CTe's ide data into the contingency, modal and type fields, then calls
        /// SetFormularySettings, which depends on all of them. Convert.ToInt32 throws on a
        /// non-numeric tpCTe or tpServ, and any numeric value is cast into the enums as it is.
        /// </summary>
        private void LoadGlodalDefinitions()
        {
            this._contingency = this._cteDataVO.ide.tpEmis.Equals("5");
            this._ModalTypeEnum = this.GetModalTypeEnum();

            if (this._ModalTypeEnum == ModalTypeEnum.Road)
            {
                this._roadModality = this.GetRoadModality();
            }

            this._CTeTypeEnum = (CTeTypeEnum)Convert.ToInt32(this._cteDataVO.ide.tpCTe);
            this._tpServ = (CTeTpServEnum)Convert.ToInt32(this._cteDataVO.ide.tpServ);

            this.SetFormularySettings();

            // AddDataXml is parsed a second time only when it contains a PrintNumber or BaseForm
            // tag; a non-blank PrintNumber must be numeric or Convert.ToInt32 throws.
            if (!string.IsNullOrEmpty(this._convert.AddDataXml) && (this._convert.AddDataXml.Contains("<PrintNumber>") || this._convert.AddDataXml.Contains("<BaseForm>")))
            {
                XDocument doc = XDocument.Parse(this._convert.AddDataXml);

                var printNumberNode = doc.FindElement("PrintNumber").ValueOrDefault();
                if (!String.IsNullOrWhiteSpace(printNumberNode))
                {
                    this._printNumberFromDadosAdic = Convert.ToInt32(printNumberNode);
                }

                var baseForm = doc.FindElement("BaseForm").ValueOrDefault();
                if (!String.IsNullOrWhiteSpace(baseForm))
                {
                    this._baseForm = baseForm;
                }
                else
                {
                    // A blank BaseForm clears the value, so no bracket replacement happens.
                    this._baseForm = null;
                }
            }
        }

        /// <summary>
        /// Maps ide.modal codes "01" to "05" onto the modal enum; any other code gives Unknown, for
        /// which SetFormularySettings sets no form names or limits.
        /// </summary>
        public ModalTypeEnum GetModalTypeEnum()
        {
            switch (this._cteDataVO.ide.modal)
            {
                case "01": return ModalTypeEnum.Road;
                case "02": return ModalTypeEnum.PlaneRoad;
                case "03": return ModalTypeEnum.WayWater;
                case "04": return ModalTypeEnum.RailRoad;
                case "05": return ModalTypeEnum.WaySewer;
                default: return ModalTypeEnum.Unknown;
            }
        }

        /// <summary>
        /// Lota "1" selects the closed family and anything else, a null rodo included, the
        /// fractioned one; within a family dangerous products win over new vehicles because they
        /// are checked last, e.g. lota "1" with two new vehicles and one dangerous product gives
        /// DangerousBurden. Without infCTeNorm the result is ClosedBurden.
        /// </summary>
        public RoadModalityCTe104Enum GetRoadModality()
        {
            RoadModalityCTe104Enum roadModality = RoadModalityCTe104Enum.ClosedBurden;

            if (this._cteDataVO.infCTeNorm == null)
            {
                return roadModality;
            }

            if (this._cteDataVO.infCTeNorm.infModal.rodo != null && this._cteDataVO.infCTeNorm.infModal.rodo.lota.Equals("1"))
            {
                roadModality = RoadModalityCTe104Enum.ClosedBurden;

                if (this._cteDataVO.infCTeNorm.veicNovos.Count != 0)
                {
                    roadModality = RoadModalityCTe104Enum.NewVehiclesClosed;
                }

                if (this._cteDataVO.infCTeNorm.peri.Count != 0)
                {
                    roadModality = RoadModalityCTe104Enum.DangerousBurden;
                }
            }
            else
            {
                roadModality = RoadModalityCTe104Enum.FractionedBurden;

                if (this._cteDataVO.infCTeNorm.veicNovos.Count != 0)
                {
                    roadModality = RoadModalityCTe104Enum.NewVehiclesFractioned;
                }

                if (this._cteDataVO.infCTeNorm.peri.Count != 0)
                {
                    roadModality = RoadModalityCTe104Enum.FractionedDangerousBurden;
                }
            }

            return roadModality;
        }

        /// <summary>
        /// Copies form names and page limits from the chosen formulary into fields. For Road the
        /// RoadModal names and second-page limits are defaults; a road modality replaces the
        /// first-page name only when its own is set, replaces the second-page name and limits
        /// together only when its second-page name is set, and always supplies its first-page
        /// limits.
        /// </summary>
        private void SetFormularySettings()
        {
            // Same choice as in Execute: the contingency formulary only in contingency and when
            // its Id is positive.
            FormularyCTe formulary = !this._contingency || !(this._convert.ContingencyFormularyCTe?.Id > 0)
                ? this._convert.FormularyCTe
                : this._convert.ContingencyFormularyCTe;

            switch (_CTeTypeEnum)
            {
                case CTeTypeEnum.Normal:
                case CTeTypeEnum.Anulacao:
                case CTeTypeEnum.Substituto:
                    
                    switch (this._ModalTypeEnum)
                    {
                        case ModalTypeEnum.Road:
                            this._formularyNameFirstPage = formulary.RoadModal.FileNameFirstPage;
                            this._formularyNameSecondPage = formulary.RoadModal.FileNameSecondPage;
                            this._maxItemsInSecondPage = formulary.RoadModal.DocOriginNumberItemsSecondPage;
                            this._maxItemsInSecondPageDuplex = formulary.RoadModal.DocOriginNumberItemsSecondPageDuplex;

                            // Anulacao prints page 1 with the road second-page form and
                            // second-page limits and skips the modality overrides.
                            if (_CTeTypeEnum == CTeTypeEnum.Anulacao)
                            {
                                this._maxItemsInFirstPage = formulary.RoadModal.DocOriginNumberItemsSecondPage;
                                this._maxItemsInFirstPageDuplex = formulary.RoadModal.DocOriginNumberItemsSecondPageDuplex;
                                this._formularyNameFirstPage = formulary.RoadModal.FileNameSecondPage;
                            }

                            if (_CTeTypeEnum != CTeTypeEnum.Anulacao)
                            {
                                switch (this._roadModality)
                                {
                                    case RoadModalityCTe104Enum.ClosedBurden:
                                        if (!string.IsNullOrEmpty(formulary.RoadModal.ClosedBurden.FileNameFirstPage))
                                        {
                                            this._formularyNameFirstPage = formulary.RoadModal.ClosedBurden.FileNameFirstPage;
                                        }

                                        if (!string.IsNullOrEmpty(formulary.RoadModal.ClosedBurden.FileNameSecondPage))
                                        {
                                            this._maxItemsInSecondPage = formulary.RoadModal.ClosedBurden.DocOriginNumberItemsSecondPage;
                                            this._maxItemsInSecondPageDuplex = formulary.RoadModal.ClosedBurden.DocOriginNumberItemsSecondPageDuplex;
                                            this._formularyNameSecondPage = formulary.RoadModal.ClosedBurden.FileNameSecondPage;
                                        }

                                        this._maxItemsInFirstPage = formulary.RoadModal.ClosedBurden.DocOriginNumberItemsFirstPage;
                                        this._maxItemsInFirstPageDuplex = formulary.RoadModal.ClosedBurden.DocOriginNumberItemsFirstPageDuplex;
                                        break;
                                    case RoadModalityCTe104Enum.DangerousBurden:
                                        if (!string.IsNullOrEmpty(formulary.RoadModal.DangerousBurden.FileNameFirstPage))
                                        {
                                            this._formularyNameFirstPage = formulary.RoadModal.DangerousBurden.FileNameFirstPage;
                                        }

                                        if (!string.IsNullOrEmpty(formulary.RoadModal.DangerousBurden.FileNameSecondPage))
                                        {
                                            this._maxItemsInSecondPage = formulary.RoadModal.DangerousBurden.DocOriginNumberItemsSecondPage;
                                            this._maxItemsInSecondPageDuplex = formulary.RoadModal.DangerousBurden.DocOriginNumberItemsSecondPageDuplex;
                                            this._formularyNameSecondPage = formulary.RoadModal.DangerousBurden.FileNameSecondPage;
                                        }

                                        this._maxItemsInFirstPage = formulary.RoadModal.DangerousBurden.DocOriginNumberItemsFirstPage;
                                        this._maxItemsInFirstPageDuplex = formulary.RoadModal.DangerousBurden.DocOriginNumberItemsFirstPageDuplex;

                                        this._maxDangerousProductsInFirstPage = formulary.RoadModal.DangerousBurden.DangerousProductsNumberItemsFirstPage;
                                        this._maxDangerousProductsInFirstPageDuplex = formulary.RoadModal.DangerousBurden.DangerousProductsNumberItemsFirstPageDuplex;
                                        this._maxDangerousProductsInSecondPage = formulary.RoadModal.DangerousBurden.DangerousProductsNumberItemsSecondPage;
                                        this._maxDangerousProductsInSecondPageDuplex = formulary.RoadModal.DangerousBurden.DangerousProductsNumberItemsSecondPageDuplex;
                                        break;
                                    case RoadModalityCTe104Enum.FractionedDangerousBurden:
                                        if (!string.IsNullOrEmpty(formulary.RoadModal.FractionedDangerousBurden.FileNameFirstPage))
                                        {
                                            this._formularyNameFirstPage = formulary.RoadModal.FractionedDangerousBurden.FileNameFirstPage;
                                        }

                                        if (!string.IsNullOrEmpty(formulary.RoadModal.FractionedDangerousBurden.FileNameSecondPage))
                                        {
                                            this._maxItemsInSecondPage = formulary.RoadModal.FractionedDangerousBurden.DocOriginNumberItemsSecondPage;
                                            this._maxItemsInSecondPageDuplex = formulary.RoadModal.FractionedDangerousBurden.DocOriginNumberItemsSecondPageDuplex;
                                            this._formularyNameSecondPage = formulary.RoadModal.FractionedDangerousBurden.FileNameSecondPage;
                                        }

                                        this._maxItemsInFirstPage = formulary.RoadModal.FractionedDangerousBurden.DocOriginNumberItemsFirstPage;
                                        this._maxItemsInFirstPageDuplex = formulary.RoadModal.FractionedDangerousBurden.DocOriginNumberItemsFirstPageDuplex;

                                        this._maxDangerousProductsInFirstPage = formulary.RoadModal.FractionedDangerousBurden.DangerousProductsNumberItemsFirstPage;
                                        this._maxDangerousProductsInFirstPageDuplex = formulary.RoadModal.FractionedDangerousBurden.DangerousProductsNumberItemsFirstPageDuplex;
                                        this._maxDangerousProductsInSecondPage = formulary.RoadModal.FractionedDangerousBurden.DangerousProductsNumberItemsSecondPage;
                                        this._maxDangerousProductsInSecondPageDuplex = formulary.RoadModal.FractionedDangerousBurden.DangerousProductsNumberItemsSecondPageDuplex;
                                        break;
                                    case RoadModalityCTe104Enum.FractionedBurden:
                                        if (!string.IsNullOrEmpty(formulary.RoadModal.FractionedBurden.FileNameFirstPage))
                                        {
                                            this._formularyNameFirstPage = formulary.RoadModal.FractionedBurden.FileNameFirstPage;
                                        }

                                        if (!string.IsNullOrEmpty(formulary.RoadModal.FractionedBurden.FileNameSecondPage))
                                        {
                                            this._maxItemsInSecondPage = formulary.RoadModal.FractionedBurden.DocOriginNumberItemsSecondPage;
                                            this._maxItemsInSecondPageDuplex = formulary.RoadModal.FractionedBurden.DocOriginNumberItemsSecondPageDuplex;
                                            this._formularyNameSecondPage = formulary.RoadModal.FractionedBurden.FileNameSecondPage;
                                        }

                                        this._maxItemsInFirstPage = formulary.RoadModal.FractionedBurden.DocOriginNumberItemsFirstPage;
                                        this._maxItemsInFirstPageDuplex = formulary.RoadModal.FractionedBurden.DocOriginNumberItemsFirstPageDuplex;
                                        break;
                                    case RoadModalityCTe104Enum.NewVehiclesClosed:
                                        if (!string.IsNullOrEmpty(formulary.RoadModal.NewVehiclesClosed.FileNameFirstPage))
                                        {
                                            this._formularyNameFirstPage = formulary.RoadModal.NewVehiclesClosed.FileNameFirstPage;
                                        }

                                        if (!string.IsNullOrEmpty(formulary.RoadModal.NewVehiclesClosed.FileNameSecondPage))
                                        {
                                            this._maxItemsInSecondPage = formulary.RoadModal.NewVehiclesClosed.DocOriginNumberItemsSecondPage;
                                            this._maxItemsInSecondPageDuplex = formulary.RoadModal.NewVehiclesClosed.DocOriginNumberItemsSecondPageDuplex;
                                            this._formularyNameSecondPage = formulary.RoadModal.NewVehiclesClosed.FileNameSecondPage;
                                        }

                                        this._maxItemsInFirstPage = formulary.RoadModal.NewVehiclesClosed.DocOriginNumberItemsFirstPage;
                                        this._maxItemsInFirstPageDuplex = formulary.RoadModal.NewVehiclesClosed.DocOriginNumberItemsFirstPageDuplex;

                                        this._maxNewVehiclesInFirstPage = formulary.RoadModal.NewVehiclesClosed.NewVehiclesNumberItemsFirstPage;
                                        this._maxNewVehiclesInFirstPageDuplex = formulary.RoadModal.NewVehiclesClosed.NewVehiclesNumberItemsFirstPageDuplex;
                                        this._maxNewVehiclesInSecondPage = formulary.RoadModal.NewVehiclesClosed.NewVehiclesNumberItemsSecondPage;
                                        this._maxNewVehiclesInSecondPageDuplex = formulary.RoadModal.NewVehiclesClosed.NewVehiclesNumberItemsSecondPageDuplex;
                                        break;
                                    case RoadModalityCTe104Enum.NewVehiclesFractioned:
                                        if (!string.IsNullOrEmpty(formulary.RoadModal.NewVehiclesFractioned.FileNameFirstPage))
                                        {
                                            this._formularyNameFirstPage = formulary.RoadModal.NewVehiclesFractioned.FileNameFirstPage;
                                        }

                                        if (!string.IsNullOrEmpty(formulary.RoadModal.NewVehiclesFractioned.FileNameSecondPage))
                                        {
                                            this._maxItemsInSecondPage = formulary.RoadModal.NewVehiclesFractioned.DocOriginNumberItemsSecondPage;
                                            this._maxItemsInSecondPageDuplex = formulary.RoadModal.NewVehiclesFractioned.DocOriginNumberItemsSecondPageDuplex;
                                            this._formularyNameSecondPage = formulary.RoadModal.NewVehiclesFractioned.FileNameSecondPage;
                                        }

                                        this._maxItemsInFirstPage = formulary.RoadModal.NewVehiclesFractioned.DocOriginNumberItemsFirstPage;
                                        this._maxItemsInFirstPageDuplex = formulary.RoadModal.NewVehiclesFractioned.DocOriginNumberItemsFirstPageDuplex;

                                        this._maxNewVehiclesInFirstPage = formulary.RoadModal.NewVehiclesFractioned.NewVehiclesNumberItemsFirstPage;
                                        this._maxNewVehiclesInFirstPageDuplex = formulary.RoadModal.NewVehiclesFractioned.NewVehiclesNumberItemsFirstPageDuplex;
                                        this._maxNewVehiclesInSecondPage = formulary.RoadModal.NewVehiclesFractioned.NewVehiclesNumberItemsSecondPage;
                                        this._maxNewVehiclesInSecondPageDuplex = formulary.RoadModal.NewVehiclesFractioned.NewVehiclesNumberItemsSecondPageDuplex;
                                        break;
                                }
                            }
                            break;

                        case ModalTypeEnum.RailRoad:
                            this._formularyNameFirstPage = formulary.RailRoadModal.FileNameFirstPage;
                            this._formularyNameSecondPage = formulary.RailRoadModal.FileNameSecondPage;
                            this._maxRailRoadInFirstPage = formulary.RailRoadModal.VagoesFirstPage;
                            this._maxRailRoadInFirstPageDuplex = formulary.RailRoadModal.VagoesFirstPageDuplex;
                            this._maxRailRoadInSecondPage = formulary.RailRoadModal.VagoesSecondPage;
                            this._maxRailRoadInSecondPageDuplex = formulary.RailRoadModal.VagoesSecondPageDuplex;
                            this._maxItemsInFirstPage = formulary.RailRoadModal.DocOriginNumberItemsFirstPage;
                            this._maxItemsInFirstPageDuplex = formulary.RailRoadModal.DocOriginNumberItemsFirstPageDuplex;
                            this._maxItemsInSecondPage = formulary.RailRoadModal.DocOriginNumberItemsSecondPage;
                            this._maxItemsInSecondPageDuplex = formulary.RailRoadModal.DocOriginNumberItemsSecondPageDuplex;
                            break;

                        case ModalTypeEnum.WaySewer:
                            this._formularyNameFirstPage = formulary.WaySewerModal.FileNameFirstPage;
                            this._formularyNameSecondPage = formulary.WaySewerModal.FileNameSecondPage;
                            this._maxItemsInFirstPage = formulary.WaySewerModal.DocOriginNumberItemsFirstPage;
                            this._maxItemsInFirstPageDuplex = formulary.WaySewerModal.DocOriginNumberItemsFirstPageDuplex;
                            this._maxItemsInSecondPage = formulary.WaySewerModal.DocOriginNumberItemsSecondPage;
                            this._maxItemsInSecondPageDuplex = formulary.WaySewerModal.DocOriginNumberItemsSecondPageDuplex;
                            break;

                        case ModalTypeEnum.PlaneRoad:
                            this._formularyNameFirstPage = formulary.PlaneRoadModal.FileNameFirstPage;
                            this._formularyNameSecondPage = formulary.PlaneRoadModal.FileNameSecondPage;
                            this._maxItemsInFirstPage = formulary.PlaneRoadModal.DocOriginNumberItemsFirstPage;
                            this._maxItemsInFirstPageDuplex = formulary.PlaneRoadModal.DocOriginNumberItemsFirstPageDuplex;
                            this._maxItemsInSecondPage = formulary.PlaneRoadModal.DocOriginNumberItemsSecondPage;
                            this._maxItemsInSecondPageDuplex = formulary.PlaneRoadModal.DocOriginNumberItemsSecondPageDuplex;
                            break;

                        case ModalTypeEnum.WayWater:
                            this._formularyNameFirstPage = formulary.WayWaterModal.FileNameFirstPage;
                            this._formularyNameSecondPage = formulary.WayWaterModal.FileNameSecondPage;
                            this._maxWayWaterInFirstPage = formulary.WayWaterModal.NumDocContainersFirstPage;
                            this._maxWayWaterInFirstPageDuplex = formulary.WayWaterModal.NumDocContainersFirstPageDuplex;
                            this._maxWayWaterInSecondPage = formulary.WayWaterModal.NumDocContainersSecondPage;
                            this._maxWayWaterInSecondPageDuplex = formulary.WayWaterModal.NumDocContainersSecondPageDuplex;
                            this._maxItemsInFirstPage = formulary.WayWaterModal.DocOriginNumberItemsFirstPage;
                            this._maxItemsInFirstPageDuplex = formulary.WayWaterModal.DocOriginNumberItemsFirstPageDuplex;
                            this._maxItemsInSecondPage = formulary.WayWaterModal.DocOriginNumberItemsSecondPage;
                            this._maxItemsInSecondPageDuplex = formulary.WayWaterModal.DocOriginNumberItemsSecondPageDuplex;
                            break;
                    }
                    
                    break;

                case CTeTypeEnum.Complemento:
                    this._formularyNameFirstPage = formulary.SupplementedModal.FileNameFirstPage;
                    this._formularyNameSecondPage = formulary.SupplementedModal.FileNameSecondPage;
                    this._maxDocSupplementedInFirstPage = formulary.SupplementedModal.DocSupplementedNumberItemsFirstPage;
                    this._maxDocSupplementedInFirstPageDuplex = formulary.SupplementedModal.DocSupplementedNumberItemsFirstPageDuplex;
                    this._maxDocSupplementedInSecondPage = formulary.SupplementedModal.DocSupplementedNumberItemsSecondPage;
                    this._maxDocSupplementedInSecondPageDuplex = formulary.SupplementedModal.DocSupplementedNumberItemsSecondPageDuplex;
                    this._maxPrestSupplementedInFirstPage = formulary.SupplementedModal.PrestNumberItemsFirstPage;
                    this._maxPrestSupplementedInFirstPageDuplex = formulary.SupplementedModal.PrestNumberItemsFirstPageDuplex;
                    this._maxPrestSupplementedInSecondPage = formulary.SupplementedModal.PrestNumberItemsSecondPage;
                    this._maxPrestSupplementedInSecondPageDuplex = formulary.SupplementedModal.PrestNumberItemsSecondPageDuplex;
                    break;

                // Other CTe types return here and keep the names and limits left by an earlier
                // call, or the initial empty names and zero limits.
                default:
                    return;
            }
        }

        /// <summary>
        /// Writes one register line, e.g. tag IDE_CURRENTPAGE and value 1 give
        /// "&lt;register&gt;&lt;attribute&gt;IDE_CURRENTPAGE&lt;/attribute&gt;&lt;value&gt;1&lt;/value&gt;&lt;/register&gt;"
        /// plus Environment.NewLine; the datatype element is written only when dataType is
        /// non-empty. VerifyCpnjCpf and the page-total replacement both depend on this exact
        /// layout.
        /// </summary>
        private void MapFormsRegister(string tag, string value, string dataType, StringBuilder sb)
        {
            sb.Append("<register><attribute>");
            sb.Append(tag);
            sb.Append("</attribute><value>");
            sb.Append(value);
            sb.Append("</value>");
            if (!String.IsNullOrEmpty(dataType))
            {
                sb.Append("<datatype>" + dataType + "</datatype>");
            }
            sb.Append("</register>");
            sb.Append(Environment.NewLine);
        }

        private void MapFormsRegister(string tag, string value, StringBuilder sb)
        {
            this.MapFormsRegister(tag, value, null, sb);
        }

        /// <summary>
        /// Mask rules come from CTe104Mapper and are the same for every conversion.
        /// </summary>
        public override IDictionary<string, MaskTypeEnum> MaskedFields
        {
            get { return _maskedFields; }
        }

        /// <summary>
        /// Null until Execute has run once.
        /// </summary>
        public override IDictionary<string, FormatField> FormatFields
        {
            get { return _formatFields; }
        }
    }
}

/*
 * Turns a parsed CTe XML document into the XMLDATA text that drives form printing. Execute reads
 * the ide data through the global manager, derives emission mode, modal, CTe type and service
 * type, loads the additional-data and extra-document XML, and lets the item managers collect their
 * items. Pages are built one Formulary block at a time by MountCTeXmlDataFormulary, which
 * MountFormulariesXmlData repeats while a manager reports a loop and a second-page formulary name
 * exists; SplitFieldXObs may add pages for long COMPL_XOBS text. Shared fields carry state between
 * the steps: _currentPage numbers the pages and finally fills the total-pages placeholder, and
 * SetFormularySettings sets the limits and formulary names each page reads. The blocks are copied
 * for sequential print, joined with blocks for the extra documents, wrapped in Groups elements and
 * passed with VerifyCpnjCpf to ForEachPage before being stored in the parameters' XmlData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.Caches;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe400;
using JalvaTec.eForms.DataServices.XmlData.Managers.CTe;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Documents;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using log4net;
using System.Globalization;
using System.Threading;
 namespace JalvaTec.eForms.DataServices.XmlData.Engines.CTe
{
    /// <summary>
    /// One engine instance keeps its state in fields between calls, so Execute resets the page
    /// counter and print overrides at its start, and several fields (modalities, limits, formulary
    /// names, _baseForm) keep their last value when a run does not assign them.
    /// </summary>
    public class ConversionEngineCTe400 : AbstractConvertXmlToXmlDataEngine
    {
        /// <summary>
        /// Field formats taken from the parameters at the start of Execute and exposed through
        /// FormatFields; null until the first Execute.
        /// </summary>
        private IDictionary<string, FormatField> _formatFields;
        private CTeXmlDataParameters _convert;
        /// <summary>
        /// Additional-data fields grouped by key: "normal" for plain fields, or the zero-padded
        /// suffix after the first "." of the field name (see LoadAdditionals). The non-"normal"
        /// groups reach the original-document manager.
        /// </summary>
        private IDictionary<string, List<AdditionalField>> _additionals;
        /// <summary>
        /// Registers built from the "normal" group only; appended to every CTe page and to every
        /// extra-document block.
        /// </summary>
        private string _xmlDataAdditional;
        /// <summary>
        /// Registers of the automatic fields, built once per Execute and appended to the end of
        /// every page body.
        /// </summary>
        private string _xmlDataAutomaticFields;
        private CTeOriginalDocumentManager400 _originalDocumentManager;
        private CTeRoadItemManager400 _roadItensManager;
        private CTeDangerousProductsItemManager400 _dangerousProductsItensManager;
        private CTeWayWaterItemManager400 _wayWaterItensManager;
        private CTeMultimodalItemManager400 _multimoldaItensManager;
        private CTeXmlDataManager400 _globalManager;
        private CTeInfCTe400VO _cteDataVO;
        private List<NFeDocument> _otherDocuments;
        /// <summary>
        /// Page counter: reset to 0 in Execute, incremented at the start of each
        /// MountCTeXmlDataFormulary, so the first page is 1. Its final value replaces the
        /// total-pages placeholder; extra documents and sequential copies do not increment it.
        /// </summary>
        private Int32 _currentPage;
        /// <summary>
        /// True when tpEmis is "4" or "5"; selects the contingency formulary, printer and raw data,
        /// and feeds GetTotalPrint.
        /// </summary>
        private Boolean _contingency;
        /// <summary>
        /// True only when tpEmis is "4"; in GetTotalPrint it overrides the copy count even when
        /// DADOSADIC_totalImpressoes is set.
        /// </summary>
        private Boolean _isEPEC;
        private ModalTypeEnum _modalType;
        private RoadModalityCTe400Enum _roadModality;
        private PlaneModalityEnum _planeModality;
        private CTeTypeEnum _cteType;
        private CTeTpServEnum _tpServ;
        private const String NormalAdditional = "normal";
        /// <summary>
        /// Per-page item limits set by SetFormularySettings. MountCTeXmlDataFormulary passes the
        /// FirstPage value on page 1 and the SecondPage value on every later page, each with its
        /// Duplex counterpart.
        /// </summary>
        private Int32 _maxItemsInFirstPage;
        private Int32 _maxItemsInSecondPage;
        private Int32 _maxNewVehiclesInFirstPage;
        private Int32 _maxNewVehiclesInSecondPage;
        private Int32 _maxItemsInFirstPageDuplex;
        private Int32 _maxItemsInSecondPageDuplex;
        private Int32 _maxNewVehiclesInFirstPageDuplex;
        private Int32 _maxNewVehiclesInSecondPageDuplex;
        private Int32 _maxDangerousProductsInFirstPage;
        private Int32 _maxDangerousProductsInSecondPage;
        private Int32 _maxDangerousProductsInFirstPageDuplex;
        private Int32 _maxDangerousProductsInSecondPageDuplex;
        private Int32 _maxRailRoadInFirstPage;
        private Int32 _maxRailRoadInSecondPage;
        private Int32 _maxRailRoadInFirstPageDuplex;
        private Int32 _maxRailRoadInSecondPageDuplex;
        private Int32 _maxWayWaterInFirstPage;
        private Int32 _maxWayWaterInSecondPage;
        private Int32 _maxWayWaterInFirstPageDuplex;
        private Int32 _maxWayWaterInSecondPageDuplex;
        private Int32 _maxChMultimodalInFirstPage;
        private Int32 _maxChMultimodalInFirstPageDuplex;
        private Int32 _maxChMultimodalInSecondPage;
        private Int32 _maxChMultimodalInSecondPageDuplex;
        private Int32 _maxDocSupplementedInFirstPage;
        private Int32 _maxDocSupplementedInSecondPage;
        private Int32 _maxPrestSupplementedInFirstPage;
        private Int32 _maxPrestSupplementedInSecondPage;
        private Int32 _maxDocSupplementedInFirstPageDuplex;
        private Int32 _maxDocSupplementedInSecondPageDuplex;
        private Int32 _maxPrestSupplementedInFirstPageDuplex;
        private Int32 _maxPrestSupplementedInSecondPageDuplex;
        /// <summary>
        /// Mask rules come from CTe400Mapper and are exposed unchanged through MaskedFields.
        /// </summary>
        private readonly IDictionary<string, MaskTypeEnum> _maskedFields = CTe400Mapper.MaskedFields;
        /// <summary>
        /// Copy count from DADOSADIC_totalImpressoes; -1 means not given. A value that does not
        /// parse as an integer is set back to -1 in LoadAdditionals.
        /// </summary>
        private Int32 _totalAddPrint = -1;
        /// <summary>
        /// Copy count from the PrintNumber element of the additional data; -1 means not given, and
        /// values below 1 also stay -1. It outranks every other rule in GetTotalPrint.
        /// </summary>
        private Int32 _printNumberFromDadosAdic = -1;
        /// <summary>
        /// Replacement for the bracketed part of formulary names in ValidateFormularyName; null or
        /// empty means no replacement. Execute sets it to null at the end of each run.
        /// </summary>
        private string _baseForm = string.Empty;
        /// <summary>
        /// Formulary file names chosen by SetFormularySettings; CreateFormularyEntry picks the
        /// first one on page 1 and the second on later pages. An empty second name stops page
        /// continuation in MountFormulariesXmlData and SplitFieldXObs.
        /// </summary>
        private string _formularyNameFirstPage = string.Empty;
        private string _formularyNameSecondPage = string.Empty;

        /// <summary>
        /// Each manager receives this engine, and all six get the same ConvertCodesToString flag,
        /// so code conversion is switched on or off for the whole document at once.
        /// </summary>
        public ConversionEngineCTe400(ILog log, Boolean convertCodesToStr)
        {
            Log = log;
            _originalDocumentManager = new CTeOriginalDocumentManager400(this);
            _roadItensManager = new CTeRoadItemManager400(this);
            _dangerousProductsItensManager = new CTeDangerousProductsItemManager400(this);
            _wayWaterItensManager = new CTeWayWaterItemManager400(this);
            _multimoldaItensManager = new CTeMultimodalItemManager400(this);
            _globalManager = new CTeXmlDataManager400(this);
            _originalDocumentManager.ConvertCodesToString = convertCodesToStr;
            _roadItensManager.ConvertCodesToString = convertCodesToStr;
            _dangerousProductsItensManager.ConvertCodesToString = convertCodesToStr;
            _multimoldaItensManager.ConvertCodesToString = convertCodesToStr;
            _wayWaterItensManager.ConvertCodesToString = convertCodesToStr;
            _globalManager.ConvertCodesToString = convertCodesToStr;
        }

        /// <summary>
        /// The order of steps matters: the global manager must parse the document before
        /// LoadGlodalDefinitions reads _cteDataVO, LoadAdditionals must run before
        /// generateAdditionals and the original-document manager use _additionals, and all item
        /// managers must run before pages are built from their data.
        /// </summary>
        public override void Execute(AbstractXmlDataParameters convert)
        {
            var sb = new StringBuilder();
            _convert = (CTeXmlDataParameters)convert;
            // Fails before any page state is touched when no field formatting was configured; the
            // ArgumentException reaches the caller.
            if (_convert.FormatFields == null)
            {
                throw new ArgumentException("Formatação de campo não está configurado na aba \"Impressão\"", nameof(_convert.FormatFields));
            }
            _formatFields = _convert.FormatFields.FormatFieldsCollection;
            // Counters are reset here because the engine keeps them from the previous call;
            // without this, page numbers and copy overrides would carry over.
            _currentPage = 0;
            _totalAddPrint = -1;
            _printNumberFromDadosAdic = -1;
            // Produces both the parsed data object read below and the global XmlData that is
            // appended to every page.
            _globalManager.Execute(convert.XmlDocument, _convert.IsAmbienteCentral);
            _cteDataVO = _globalManager.CteInfCTeData;
            // Sets emission mode, modal, type, service type and the formulary settings that every
            // later step reads.
            LoadGlodalDefinitions();
            LoadAdditionals();
            generateAdditionals();
            // Only these four CTe types run item managers; other types (such as Anulacao or
            // Complemento) get pages without item collections from this step.
            switch (_cteType)
            {
                case CTeTypeEnum.Normal:
                case CTeTypeEnum.Substituto:
                case CTeTypeEnum.Simplificado:
                case CTeTypeEnum.SubstitutoSimplificado:
                    // The original-document manager gets the grouped additional fields and the
                    // service type, and may hide sender documents when HideRemDocuments is set.
                    _originalDocumentManager.Execute(convert.XmlDocument, _additionals, _tpServ, _convert.HideRemDocuments);
                    // The multimodal manager runs for every modal of these types; RailRoad,
                    // WaySewer and MultiModal run no modal-specific manager below.
                    _multimoldaItensManager.Execute(convert.XmlDocument);
                    switch (_modalType)
                    {
                        case ModalTypeEnum.Road:
                            _roadItensManager.Execute(convert.XmlDocument);
                            break;
                        case ModalTypeEnum.WayWater:
                            _wayWaterItensManager.Execute(convert.XmlDocument);
                            break;
                        case ModalTypeEnum.PlaneRoad:
                            _dangerousProductsItensManager.Execute(convert.XmlDocument);
                            break;
                    }
                    break;
            }

            // Automatic fields and extra documents are loaded after the CTe data, since the page
            // builders only append their prepared text.
            IntegrateAutomaticFields();
            LoadDocuments();

            // The contingency formulary is used only when it is configured (Id above zero);
            // otherwise the normal formulary is used even in contingency.
            var formulary = _contingency && _convert.ContingencyFormularyCTe?.Id > 0
                ? _convert.ContingencyFormularyCTe
                : _convert.FormularyCTe;

            // formulary is passed by reference together with the job's default formularies, which
            // are used to match extra documents.
            MountXmlDataGroupAndFormulary(ref sb, ref formulary, _convert.Formulary);

            var xmlPdf = sb.ToString();

            // If "infDoc" appears anywhere after the first character of the raw XML, the infDoc
            // registers are inserted before every line break plus body end, so each Formulary
            // block whose body ends that way receives them.
            if (convert.Xml.IndexOf("infDoc", StringComparison.InvariantCultureIgnoreCase) > 0)
            {
                xmlPdf = xmlPdf.Replace(
                    Environment.NewLine + XMLBodyEnd,
                    GetInfDocXmlDataCTe(convert.Xml) + Environment.NewLine + XMLBodyEnd);
            }

            // The per-page transform removes duplicate CPF registers when the matching CNPJ is
            // filled.
            _convert.XmlData = ForEachPage(xmlPdf, VerifyCpnjCpf);

            // Clearing the base form here means a later call without a BaseForm element does not
            // reuse this one.
            _baseForm = null;
        }

        /// <summary>
        /// For each of the five party prefixes, when the CNPJ attribute appears and the first value
        /// after it is not empty, the first register of the matching CPF attribute and the second
        /// register of the matching CPFCNPJ attribute are removed. Example: with REM_CNPJ holding a
        /// value, REM_CPF disappears and only the first REM_CPFCNPJ register is kept.
        /// </summary>
        private string VerifyCpnjCpf(string xml)
        {
            List<string> parametros = new List<string>();
            parametros.Add("REM_CNPJ");
            parametros.Add("EXPED_CNPJ");
            parametros.Add("RECEB_CNPJ");
            parametros.Add("DEST_CNPJ");
            parametros.Add("TOMADOR_CNPJ");

            foreach (var parametro in parametros)
            {
                // A match at index 0 is treated as absent; in generated pages the tag is always
                // preceded by register markup, so this only matters for bare text.
                int indexCpnjStart = xml.IndexOf(parametro);
                if (indexCpnjStart > 0)
                {
                    // The search starts at the first occurrence of the tag name in the page, so
                    // the value read belongs to the first register that follows it.
                    var indexPreencheu = xml.IndexOf("<value>", indexCpnjStart) + "<value>".Length;
                    var indexPreencheuEnd = xml.IndexOf("</value>", indexCpnjStart);

                    // Example: for "<attribute>REM_CNPJ</attribute><value>123</value>" the start
                    // index lands after "<value>" and the end on "</value>", giving "123".
                    var valuePreencheu = xml.Substring(indexPreencheu, indexPreencheuEnd - indexPreencheu);
                    if (!string.IsNullOrEmpty(valuePreencheu))
                    {
                        // "REM_CNPJ" becomes "REM_CPF"; the full register prefix is matched so
                        // that REM_CPFCNPJ is not hit by this search.
                        int indexRemoveCpf = xml.IndexOf("<register><attribute>" + parametro.Replace("CNPJ", "CPF") + "</attribute>");
                        if (indexRemoveCpf != -1)
                        {
                            var indexRemoveEnd = xml.IndexOf("</register>", indexRemoveCpf) + "</register>".Length;
                            // The two extra characters removed after "</register>" are the line
                            // break MapFormsRegister appends, where Environment.NewLine is CR LF.
                            xml = xml.Remove(indexRemoveCpf, indexRemoveEnd - indexRemoveCpf + 2);
                        }

                        // "REM_CNPJ" becomes "REM_CPFCNPJ"; the first such register is skipped and
                        // only a second one, if present, is removed.
                        indexRemoveCpf = xml.IndexOf("<register><attribute>" + parametro.Replace("CNPJ", "CPFCNPJ") + "</attribute>");
                        if (indexRemoveCpf != -1)
                        {
                            indexRemoveCpf = xml.IndexOf("<register><attribute>" + parametro.Replace("CNPJ", "CPFCNPJ") + "</attribute>", indexRemoveCpf + 1);
                            if (indexRemoveCpf != -1)
                            {
                                var indexRemoveEnd = xml.IndexOf("</register>", indexRemoveCpf) + "</register>".Length;
                                xml = xml.Remove(indexRemoveCpf, indexRemoveEnd - indexRemoveCpf + 2);
                            }
                        }
                    }
                }
            }

            return xml;
        }

        /// <summary>
        /// Reads the extra-documents XML: the root is ignored, each child of the root becomes one
        /// NFeDocument, and each deeper element becomes a field, a bar code, or the formulary key.
        /// Any exception discards all documents read so far and is logged rather than rethrown.
        /// </summary>
        private void LoadDocuments()
        {
            // The list is reused between calls, so it is emptied first to avoid printing documents
            // from a previous run.
            if (_otherDocuments != null)
                _otherDocuments.Clear();
            else
                _otherDocuments = new List<NFeDocument>();

            if (!string.IsNullOrEmpty(_convert.DocumentsXml))
            {
                var sr = new System.IO.StringReader(_convert.DocumentsXml);
                AdditionalField field = null;
                NFeDocument document = null;
                try
                {
                    using (var reader = XmlReader.Create(sr))
                    {
                        while (reader.Read())
                        {
                            // Skips the root element and its end tag, so only its children start
                            // documents.
                            if (reader.Depth == 0)
                                continue;

                            switch (reader.NodeType)
                            {
                                case XmlNodeType.Element:
                                    {
                                        // The name of a depth-1 element is not used; it only marks
                                        // the start of a new document.
                                        if (reader.Depth == 1)
                                        {
                                            document = new NFeDocument();
                                        }
                                        else if (reader.LocalName.Equals("codigobarra"))
                                        {
                                            var barCode = new NFeDocumentoBarCode();
                                            // ReadStartElement consumes codigobarra and the three
                                            // ReadElementString calls expect campo, codigo and
                                            // tipo in exactly that order; any other order throws
                                            // and ends in the catch block.
                                            reader.ReadStartElement();
                                            barCode.Field = reader.ReadElementString("campo");
                                            barCode.BarCode = reader.ReadElementString("codigo");
                                            barCode.Kind = reader.ReadElementString("tipo");
                                            // MoveToContent leaves the reader on the codigobarra
                                            // end tag, which the next Read skips, so that end tag
                                            // never reaches the EndElement case and adds no field.
                                            reader.MoveToContent();
                                            document.BarCodes.Add(barCode);
                                        }
                                        else
                                        {
                                            field = new AdditionalField();
                                            field.Name = reader.LocalName;
                                        }
                                        break;
                                    }
                                case XmlNodeType.Text:
                                    {
                                        // Text is assigned to the field opened by the last
                                        // element, after both character replacements.
                                        field.Value = DataServiceExtensions.ReplaceCharactersInXML(reader.Value);
                                        field.Value = DataServiceExtensions.ReplaceHtmlCharacters(field.Value);
                                        break;
                                    }
                                case XmlNodeType.EndElement:
                                    {
                                        // A depth-1 end tag completes the document; deeper end
                                        // tags commit the last field. Self-closing elements
                                        // produce no EndElement in XmlReader, so they are never
                                        // added.
                                        if (reader.Depth == 1)
                                            _otherDocuments.Add(document);
                                        else
                                        {
                                            if (field.Name.Equals("formulario"))
                                                document.Formulary = field.Value;
                                            else
                                                document.Additionals.Add(field);
                                        }
                                        break;
                                    }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // reset de leitura de documentos
                    _otherDocuments.Clear();
                    // The error log names the CTe by the Id attribute of infCte, or by an empty
                    // key when that element is missing, and includes the raw extra-documents XML.
                    var infCte = DataServiceExtensions.FindElement(_convert.XmlDocument, "infCte", true);
                    var chave = (infCte != null) ? (DataServiceExtensions.FindAttribute(infCte, "Id").ValueOrDefault()) : string.Empty;
                    var msg = "Problema ao ler as informações dos demais formulários no CTe: {0}.\nDados do formulário:\n{1}\nDetalhes do problema:\n{2}";
                    Log.ErrorFormat(msg, chave, _convert.DocumentsXml, ex.Message);
                }
            }
        }

        /// <summary>
        /// Returns the first formulary marked RuntimeChoiced whose InitialTag equals the key with
        /// an ordinal, case-sensitive comparison; null when none matches, including when the key is
        /// null.
        /// </summary>
        private FormularyDefault FindFormulary(string formKey, IList<FormularyDefault> formularies)
        {
            FormularyDefault result = null;
            foreach (var form in formularies)
                if (form.RuntimeChoiced && form.InitialTag.Equals(formKey))
                {
                    result = form;
                    break;
                }
            return result;
        }

        /// <summary>
        /// Builds one complete Formulary block for an extra document and adds it to the shared
        /// cache list. It does not change _currentPage and writes no page-number registers, so
        /// these blocks are not counted in the total pages.
        /// </summary>
        private void MountOtherDocuments(NFeDocument document, IList<FormularyDefault> formularies, List<FormularyXmlDataCache> allFormularies)
        {
            var formulary = FindFormulary(document.Formulary, formularies);
            if (formulary == null)
            {
                var msg = "Não foi possível imprimir o documento adicional para o job {0}, porque a tag inicial do formulário cadastrado no job não coincide com o valor '{1}' passado junto no CTe.";
                Log.ErrorFormat(msg, _convert.JobName, document.Formulary);
                return;
            }
            // se está habilitada flag de não imprimir formulario com flag marcada na caixa de seleção do formulario
            if (_convert.VerifyNotPrintFormulary && formulary.NotPrint)
            {
                Log.ErrorFormat("Não será gerado XMLDATA do documento adicional para o job {0}, porque o formulário {1} cadastrado no job está configurado para não ser impresso", _convert.JobName, formulary.Path);
                return;
            }
            // The cache entry is added before its builder is filled; since sb refers to the same
            // builder, everything appended below ends up in this entry.
            var form = new FormularyXmlDataCache();
            form.Formulary = formulary;
            form.XmlData = new StringBuilder();
            allFormularies.Add(form);
            var sb = form.XmlData;
            sb.Append("<Formulary>");
            sb.Append("<XMLHead>");
            {
                // B2B output gets a single Form entry; otherwise one entry per configured copy of
                // this formulary.
                var totalPrint = _convert.IsB2B ? 1 : formulary.TotalPrint;
                for (var i = 1; i <= totalPrint; i++)
                {
                    CreateFormularyEntry(formulary, ref sb, GetDocumentUser(System.IO.Path.GetFileName(_convert.FilePath)), GetDocumentTitle(System.IO.Path.GetFileName(_convert.FilePath)), _contingency, _convert.Printer?.Name, _convert.Printer?.Driver?.Commands);
                }
            }
            sb.Append("</XMLHead>");
            sb.Append(XMLBodyBegin);

            if (!string.IsNullOrWhiteSpace(_convert.LogoBase64Data))
            {
                MapFormsRegister("LOGOTIPO", _convert.LogoBase64Data, "LOGOTIPO", sb);
            }

            // Bar codes carry their kind as the datatype, and all extra-document fields are
            // prefixed DOCUMENTO_ so they cannot clash with CTe attribute names.
            foreach (var barCode in document.BarCodes)
                MapFormsRegister("DOCUMENTO_" + barCode.Field, barCode.BarCode, barCode.Kind, sb);
            foreach (var field in document.Additionals)
                MapFormsRegister("DOCUMENTO_" + field.Name, field.Value, sb);

            // The extra document also repeats the CTe global data, the normal additional fields
            // and the automatic fields.
            sb.Append(_globalManager.XmlData);
            sb.Append(_xmlDataAdditional);
            sb.Append(_xmlDataAutomaticFields);
            sb.Append(XMLBodyEnd);
            sb.Append(XMLFormularyEnd);
        }

        /// <summary>
        /// Builds the final XMLDATA: CTe pages, optional sequential copies, extra-document blocks,
        /// Groups wrapping and the total-pages replacement. It empties the page builders and the
        /// extra-documents list at the end, so it can run only once per loaded state.
        /// </summary>
        private void MountXmlDataGroupAndFormulary(ref StringBuilder sb, ref FormularyCTe formularyCTe, IList<FormularyDefault> formularies)
        {

            // Both cultures are set on the calling thread and stay set after this method returns,
            // so later formatting on the same thread also follows pt-BR.
            Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("pt-BR");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-BR");

            var cachesData = new List<FormularyXmlDataCache>();

            // Fills cachesData with every CTe page in order, starting at page 1.
            MountFormulariesXmlData(ref formularyCTe, cachesData);
            SplitFieldXObs(cachesData, formularyCTe);
            // Sequential print applies only outside B2B. MountCTeXmlDataFormulary then wrote one
            // Form entry per page, so copies are produced here by repeating the whole page set.
            if (cachesData.Count > 0 && !_convert.IsB2B && _convert.SequentialPrint)
            {

                // The copy count comes from the formulary of the first page.
                var totalPrint = GetTotalPrint(cachesData[0].FormularyCTe);
                if (totalPrint > 1)
                {
                    var cachesDataSequential = new List<FormularyXmlDataCache>();

                    var i = 0;
                    foreach (var item in cachesData)
                    {
                        cachesDataSequential.Add(item.Clone() as FormularyXmlDataCache);
                        // Copies are marked InsertInCold 0, so only the first set keeps the
                        // InsertInCold 1 that CreateFormularyEntry writes.
                        cachesDataSequential[i].XmlData = cachesDataSequential[i].XmlData.Replace("<InsertInCold>1</InsertInCold>", "<InsertInCold>0</InsertInCold>");
                        i++;
                    }

                    // Example: two pages and totalPrint 3 give the two originals followed twice by
                    // the two copies, six blocks in page order; the same copy objects are added on
                    // each pass.
                    for (var j = 1; j < totalPrint; j++)
                    {
                        cachesData.AddRange(cachesDataSequential);
                    }
                }
            }
            // Extra-document blocks always come after all CTe pages and their copies.
            foreach (var document in _otherDocuments)
                MountOtherDocuments(document, formularies, cachesData);

            for (var i = 0; i < cachesData.Count; i++)
                cachesData[i].Order = i;

            sb.Append(XMLBegin);
            sb.Append(XMLDataFileBegin);

            // Group-level PJL commands come from PjlHeader and PjlFooter, while each Form entry
            // uses the CTe-specific PjlHeaderCTe and PjlFooterCTe.
            var headerGroup = GetPrinterCommand(_convert.PjlHeader, _convert.Printer?.Driver?.Commands);
            var footerGroup = GetPrinterCommand(_convert.PjlFooter, _convert.Printer?.Driver?.Commands);
            // Grouped output puts all blocks into one Groups element; otherwise each block gets
            // its own Groups element with the same PJL attributes.
            if (_convert.Grouped)
            {
                sb.Append("<Groups pjlHeaderData='" + headerGroup + "' pjlFooterData='" + footerGroup + "'>");
                foreach (var cacheData in cachesData)
                    sb.Append(cacheData.XmlData);
                sb.Append(XMLGroupsEnd);
            }
            else
            {
                foreach (var cacheData in cachesData)
                {
                    sb.Append("<Groups pjlHeaderData='" + headerGroup + "' pjlFooterData='" + footerGroup + "'>");
                    sb.Append(cacheData.XmlData);
                    sb.Append(XMLGroupsEnd);
                }
            }
            // The page text has been copied into sb, so the cached builders are emptied to release
            // it.
            foreach (var cacheData in cachesData)
                cacheData.XmlData.Length = 0;

            sb.Append(XMLDataFileEnd);

            // Example: after three pages every "<value>{IDE_TOTALPAGES}</value>" becomes
            // "<value>3</value>"; sequential copies show the same total because they do not
            // increment _currentPage.
            var repl = string.Format(TotalPagesFilledConst, _currentPage);
            sb.Replace(TotalPagesEmptyConst, repl);

            cachesData.Clear();
            _otherDocuments.Clear();
        }
        /// <summary>
        /// Splits the COMPL_XOBS text over pages when InfCteComplxObsPrintBreaker is positive; zero
        /// or less leaves every page as built. Replacement works on the literal
        /// "&lt;value&gt;text&lt;/value&gt;", so any other register with exactly the same value is
        /// changed too.
        /// </summary>
        private void SplitFieldXObs(List<FormularyXmlDataCache> allFormularies, FormularyCTe formulary)
        {
            string xObsString = string.Empty;
            if (_convert.InfCteComplxObsPrintBreaker > 0)
            {
                // The first page's XmlData is parsed as a document, so it must be well-formed XML
                // at this point.
                var elementsXMLData = XDocument.Parse(allFormularies[0].XmlData.ToString()).FindElements("register");

                foreach (XElement a in elementsXMLData)
                {
                    if (a.FindChild("attribute").Value == "COMPL_XOBS")
                    {
                        xObsString = a.FindChild("value").Value;
                        break;
                    }
                }

                // When COMPL_XOBS is missing, the text is empty and fits, which replaces
                // "<value></value>" with itself, so no page changes.
                if (xObsString.Length <= _convert.InfCteComplxObsPrintBreaker)
                {
                    bool first = true;
                    foreach (var form in allFormularies)
                    {
                        if (first)
                        {
                            first = false;
                            continue;
                        }

                        // Short text stays only on the first page; StringBuilder.Replace changes
                        // the builder in place and returns it.
                        form.XmlData = form.XmlData.Replace("<value>" + xObsString + "</value>", "<value></value>");
                    }
                }
                else
                {
                    // Repeated spaces give no empty words, so they do not break a chunk early.
                    var words = xObsString.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    // Example with limit 20 and "alpha beta gamma delta epsilon": the chunks
                    // become "alpha beta gamma " and "delta epsilon ". A chunk keeps its trailing
                    // space and can reach the limit plus one, and a single word longer than the
                    // limit forms a chunk of its own.
                    string aux = "";
                    List<string> textArray = new List<string>();
                    foreach (var w in words)
                    {
                        if (!string.IsNullOrEmpty(w) && aux.Length + w.Length <= _convert.InfCteComplxObsPrintBreaker)
                        {
                            aux = aux + w + " ";
                            continue;
                        }

                        if (!string.IsNullOrEmpty(aux))
                        {
                            textArray.Add(aux);
                        }

                        aux = w + " ";
                    }

                    if (!string.IsNullOrEmpty(aux))
                    {
                        textArray.Add(aux);
                    }

                    // Pages are added one at a time until there are as many as chunks, but only
                    // when a second-page formulary name exists. Example: one page and three
                    // chunks, so i equal to 2 adds the second page and i equal to 3 adds the
                    // third.
                    for (int i = 0; i <= textArray.Count; i++)
                    {
                        // The new pages go through MountFormulariesXmlData, which increments
                        // _currentPage, so their page numbers and the total-pages count include
                        // them.
                        if (i > allFormularies.Count && !string.IsNullOrEmpty(_formularyNameSecondPage))
                        {
                            MountFormulariesXmlData(ref formulary, allFormularies);
                        }
                    }
                    // Chunk i goes to page i; pages beyond the chunk count, such as a page without
                    // a second-page formulary to grow into, get an empty value.
                    for (int i = 0; i < allFormularies.Count; i++)
                    {
                        if (i < textArray.Count)
                        {
                            allFormularies[i].XmlData = allFormularies[i].XmlData.Replace("<value>" + xObsString + "</value>", "<value>" + textArray[i] + "</value>");
                            continue;
                        }
                        allFormularies[i].XmlData = allFormularies[i].XmlData.Replace("<value>" + xObsString + "</value>", "<value></value>");
                    }
                }
            }
        }

        /// <summary>
        /// Adds one page and then recurses while the page reports an item loop and a second-page
        /// formulary name exists; without that name only one page is ever produced here. The entry
        /// is added before it is filled, which keeps pages in order.
        /// </summary>
        private void MountFormulariesXmlData(ref FormularyCTe formularyCTe, List<FormularyXmlDataCache> allFormularies)
        {
            FormularyXmlDataCache formularyXmlData = new FormularyXmlDataCache();
            formularyXmlData.FormularyCTe = formularyCTe;
            formularyXmlData.XmlData = new StringBuilder();
            allFormularies.Add(formularyXmlData);
            // XmlData is passed by reference as a field of the cache entry, so the page is written
            // straight into the entry.
            if (MountCTeXmlDataFormulary(ref formularyXmlData.XmlData, formularyCTe) && !string.IsNullOrEmpty(_formularyNameSecondPage))
            {
                MountFormulariesXmlData(ref formularyCTe, allFormularies);
            }
        }

        /// <summary>
        /// Writes one Formulary block: the head with one Form entry per copy, and the body with
        /// page registers, global data, additional fields, logo, the item registers that fit this
        /// page, and the automatic fields. Returns true when any item manager reports a loop, which
        /// makes MountFormulariesXmlData build the next page.
        /// </summary>
        private bool MountCTeXmlDataFormulary(ref StringBuilder sb, FormularyCTe formulary)
        {
            // Incremented first so the Form entry name and IDE_CURRENTPAGE written below both see
            // the number of the page being built.
            _currentPage++;
            sb.Append("<Formulary>");
            sb.Append("<XMLHead>");

            Int32 totalPrint = 0;
            // With sequential print or B2B each page gets a single Form entry; otherwise all
            // copies become Form entries of the same page.
            if (_convert.SequentialPrint || _convert.IsB2B)
            {
                totalPrint = 1;
            }
            else
            {
                totalPrint = GetTotalPrint(formulary);
            }

            for (var i = 1; i <= totalPrint; i++)
                CreateFormularyEntry(formulary, ref sb, GetDocumentUser(System.IO.Path.GetFileName(_convert.FilePath)), GetDocumentTitle(System.IO.Path.GetFileName(_convert.FilePath)), _contingency, _convert.Printer?.Name, _convert.Printer?.Driver?.Commands);
            sb.Append("</XMLHead>");

            StringBuilder sbPage = new StringBuilder();

            sbPage.Append(XMLBodyBegin);
            // The literal "{IDE_TOTALPAGES}" is a placeholder that MountXmlDataGroupAndFormulary
            // replaces once the final page count is known.
            MapFormsRegister("IDE_TOTALPAGES", "{IDE_TOTALPAGES}", sbPage);
            MapFormsRegister("IDE_CURRENTPAGE", _currentPage.ToString(), sbPage);

            sbPage.Append(_globalManager.XmlData);
            sbPage.Append(_xmlDataAdditional);

            if (!string.IsNullOrWhiteSpace(_convert.LogoBase64Data))
            {
                MapFormsRegister("LOGOTIPO", _convert.LogoBase64Data, "LOGOTIPO", sbPage);
            }

            var isItemsLooped = false;
            var isNewVehiclesLooped = false;
            var isDangerousProductsLooped = false;
            var isMerchandiseGroupLooped = false;
            var isRailRoadLooped = false;
            var isWayWaterLooped = false;
            var isChMultimodalLooped = false;

            // Only Normal and Substituto pages pull item registers from the managers; other types
            // get pages without item lists.
            if (_cteType == CTeTypeEnum.Normal || _cteType == CTeTypeEnum.Substituto)
            {
                // Page 1 uses the first-page limits and every later page the second-page limits.
                int maxItemsPerPage = (_currentPage == 1) ? _maxItemsInFirstPage : _maxItemsInSecondPage;
                int maxItemsPerPageDuplex = (_currentPage == 1) ? _maxItemsInFirstPageDuplex : _maxItemsInSecondPageDuplex;

                isItemsLooped = _originalDocumentManager.GenerateXmlData(maxItemsPerPage, sbPage, maxItemsPerPageDuplex);

                // The ChMultimodal limits are assigned only in the WayWater branch of
                // SetFormularySettings; for other modals they keep whatever the fields already
                // hold, zero on a new engine.
                int maxChMultimodalPerPage = (_currentPage == 1) ? _maxChMultimodalInFirstPage : _maxChMultimodalInSecondPage;
                int maxChMultimodalPerPageDuplex = (_currentPage == 1) ? _maxChMultimodalInFirstPageDuplex : _maxChMultimodalInSecondPageDuplex;
                isChMultimodalLooped = _multimoldaItensManager.GenerateXmlData(maxChMultimodalPerPage, sbPage, maxChMultimodalPerPageDuplex, _cteDataVO);

                switch (_modalType)
                {

                    case ModalTypeEnum.Road:
                        {
                            var maxNewVehiclesPerPage = (_currentPage == 1) ? _maxNewVehiclesInFirstPage : _maxNewVehiclesInSecondPage;
                            var maxNewVehiclesPerPageDuplex = (_currentPage == 1) ? _maxNewVehiclesInFirstPageDuplex : _maxNewVehiclesInSecondPageDuplex;
                            isNewVehiclesLooped = _roadItensManager.GenerateXmlData(maxNewVehiclesPerPage, sbPage, maxNewVehiclesPerPageDuplex);
                            break;
                        }
                    case ModalTypeEnum.WayWater:
                        {
                            var maxWayWaterPerPage = (_currentPage == 1) ? _maxWayWaterInFirstPage : _maxWayWaterInSecondPage;
                            var maxWayWaterPerPageDuplex = (_currentPage == 1) ? _maxWayWaterInFirstPageDuplex : _maxWayWaterInSecondPageDuplex;

                            isWayWaterLooped = _wayWaterItensManager.GenerateXmlData(maxWayWaterPerPage, sbPage, maxWayWaterPerPageDuplex, _cteDataVO);
                            break;
                        }
                    case ModalTypeEnum.PlaneRoad:
                        {
                            var maxDangerousProductsPerPage = (_currentPage == 1) ? _maxDangerousProductsInFirstPage : _maxDangerousProductsInSecondPage;
                            var maxDangerousProductsPerPageDuplex = (_currentPage == 1) ? _maxDangerousProductsInFirstPageDuplex : _maxDangerousProductsInSecondPageDuplex;
                            isDangerousProductsLooped = _dangerousProductsItensManager.GenerateXmlData(maxDangerousProductsPerPage, sbPage, maxDangerousProductsPerPageDuplex);
                            break;
                        }
                }
            }


            // The automatic fields always come last in the body, so each page body ends with them
            // before the body end.
            sbPage.Append(_xmlDataAutomaticFields);
            sbPage.Append(XMLBodyEnd);
            sb.Append(sbPage);

            sb.Append(XMLFormularyEnd);

            return isItemsLooped | isNewVehiclesLooped | isDangerousProductsLooped | isMerchandiseGroupLooped | isRailRoadLooped | isWayWaterLooped | isChMultimodalLooped; // se for verdadeiro é por que teve loop de algum item
        }

        /// <summary>
        /// Copy count: PrintNumber wins when set; otherwise totalImpressoes, otherwise the job
        /// total. Without either override, contingency uses the FSDA count and tpEmis "2" uses the
        /// offline count; EPEC ignores totalImpressoes. Example: tpEmis "5" with totalImpressoes 3
        /// gives 3, while tpEmis "4" with the same value gives the formulary's contingency
        /// quantity.
        /// </summary>
        private int GetTotalPrint(FormularyCTe formulary)
        {
            // número de cópias segue as regras
            var totalPrint = _printNumberFromDadosAdic == -1 ? (_totalAddPrint == -1 ? _convert.TotalPrint : _totalAddPrint) : _printNumberFromDadosAdic;
            
            // se for CTE normal/submissão e em contingência FSDA = 5
            if (_printNumberFromDadosAdic == -1 && _totalAddPrint == -1 && _contingency)
            {
                // tpEmis "4" also sets _contingency, so this value is set first and then replaced
                // by the EPEC rule below.
                totalPrint = _convert.ContingencyFSDATotalPrint;
            }
            // se for CTE normal/submissão e em contingência EPEC = 4
            if (_printNumberFromDadosAdic == -1 && _isEPEC)
            {
                // A positive per-formulary contingency quantity takes precedence over the general
                // EPEC count.
                if (formulary.ContingencyCopiesQuantity > 0)
                {
                    totalPrint = formulary.ContingencyCopiesQuantity;
                }
                else
                {
                    totalPrint = _convert.ContingencyGeneralEPECTotalPrint;
                }
            }
            // se for CTE normal/submissão e offline tpEmis = 2
            if (_printNumberFromDadosAdic == -1 && _totalAddPrint == -1 && _cteDataVO.ide.tpEmis.Equals("2"))
            {
                totalPrint = _convert.ContingencyOffLineTotalPrint;
            }

            return totalPrint;
        }

        /// <summary>
        /// Writes one Form entry for a CTe page. An explicit printer name wins and its given
        /// commands are kept; otherwise the contingency or normal CTe printer and its driver
        /// commands are used. The commands decide how raw data and PJL header and footer are
        /// translated by GetPrinterCommand.
        /// </summary>
        public void CreateFormularyEntry(FormularyCTe formulary, ref StringBuilder sbXml, string documentUser, string documentTitle, bool inContingency, string convertPrinterName, List<DriverCommand> commands)
        {
            var printer = (inContingency) ? _convert.PrinterContingencyCTe?.Name : _convert.PrinterCTe?.Name;
            if (!string.IsNullOrWhiteSpace(convertPrinterName))
            {
                printer = convertPrinterName;
            }
            else
            {
                commands = (inContingency) ? _convert.PrinterContingencyCTe?.Driver?.Commands : _convert.PrinterCTe?.Driver?.Commands;
            }

            var rawData = inContingency ? _convert.RawDataContingency : _convert.RawData;
            rawData = GetPrinterCommand(rawData, commands);

            var pjlHeaderData = GetPrinterCommand(_convert.PjlHeaderCTe, commands);
            var pjlFooterData = GetPrinterCommand(_convert.PjlFooterCTe, commands);
            // The name follows _currentPage, so the first page uses the first-page formulary and
            // all later pages the second-page formulary.
            var formularyName = _currentPage == 1 ? _formularyNameFirstPage : _formularyNameSecondPage;
            var formulary_Name = ValidateFormularyName(System.IO.Path.GetFileNameWithoutExtension(formularyName));

            sbXml.Append("<Form name=\"" + formulary_Name + "\">");
            sbXml.Append("<PrinterName>" + printer + "</PrinterName>");
            sbXml.Append("<RawData>" + rawData + "</RawData>");
            // Always 1 here; sequential copies are switched to 0 later by plain text replacement
            // of this exact element.
            sbXml.Append("<InsertInCold>1</InsertInCold>");
            sbXml.Append("<IsDanfe>1</IsDanfe>");
            sbXml.Append("<DocumentUser>" + documentUser + "</DocumentUser>");
            sbXml.Append("<DocumentTitle>" + documentTitle + "</DocumentTitle>");
            sbXml.Append("<pjlHeaderData>" + pjlHeaderData + "</pjlHeaderData>");
            sbXml.Append("<pjlFooterData>" + pjlFooterData + "</pjlFooterData>");
            // The watermark element is written only when one is configured.
            if (!string.IsNullOrEmpty(_convert.WaterMark))
            {
                sbXml.Append($"<WaterMark>{_convert.WaterMark}</WaterMark>");
            }

            // Automatic fields come from the CTe formulary's configuration, not from the job's
            // AutomaticFields.
            sbXml.Append(FillAutomaticFields(formulary.Config.AutomaticFields));

            sbXml.Append("</Form>");
        }

        /// <summary>
        /// Form entry for a default formulary used by extra documents. Printer, raw data, PJL data,
        /// InsertInCold and IsDanfe all come from the formulary itself.
        /// </summary>
        public void CreateFormularyEntry(FormularyDefault formulary, ref StringBuilder sbXml, string documentUser, string documentTitle, bool inContingency, string convertPrinterName, List<DriverCommand> commands)
        {
            var printer = (inContingency) ? formulary.PrinterContingency?.Name : formulary.Printer?.Name;
            if (!string.IsNullOrWhiteSpace(convertPrinterName))
            {
                printer = convertPrinterName;
            }
            else
            {
                commands = (inContingency) ? formulary.PrinterContingency?.Driver?.Commands : formulary.Printer?.Driver?.Commands;

            }

            // When no commands are found, the normal printer and its commands are used, and this
            // also replaces a printer name passed in convertPrinterName.
            if (commands == null)
            {
                printer = formulary.Printer?.Name;
                commands = formulary.Printer?.Driver?.Commands;
            }

            var rawData = inContingency ? formulary.RawDataContingency : formulary.RawData;
            rawData = GetPrinterCommand(rawData, commands);

            var pjlHeaderData = GetPrinterCommand(formulary.PjlHeaderData, commands);
            var pjlFooterData = GetPrinterCommand(formulary.PjlFooterData, commands);
            var formulary_Name = ValidateFormularyName(System.IO.Path.GetFileNameWithoutExtension(formulary.Path));

            sbXml.Append("<Form name=\"" + formulary_Name + "\">");
            sbXml.Append("<PrinterName>" + printer + "</PrinterName>");
            sbXml.Append("<RawData>" + rawData + "</RawData>");
            sbXml.Append("<InsertInCold>" + (formulary.InsertInCold ? "1" : "0") + "</InsertInCold>");
            sbXml.Append("<IsDanfe>" + (formulary.IsDanfe ? "1" : "0") + "</IsDanfe>");
            sbXml.Append("<DocumentUser>" + documentUser + "</DocumentUser>");
            sbXml.Append("<DocumentTitle>" + documentTitle + "</DocumentTitle>");
            sbXml.Append("<pjlHeaderData>" + pjlHeaderData + "</pjlHeaderData>");
            sbXml.Append("<pjlFooterData>" + pjlFooterData + "</pjlFooterData>");
            sbXml.Append(FillAutomaticFields(formulary.AutomaticFields));
            sbXml.Append("</Form>");
        }

        /// <summary>
        /// When the name contains both brackets and a base form is set, the greedy span from the
        /// first "[" to the last "]" is replaced. Example: "DACTE_[modelo]_A4" with base "X"
        /// becomes "DACTE_X_A4", and "a[b]c[d]" becomes "aX". A name like "]x[" contains both but
        /// does not match, so it is returned unchanged.
        /// </summary>
        private string ValidateFormularyName(string formPath)
        {
            if (formPath.Contains("[") && formPath.Contains("]") && !string.IsNullOrEmpty(_baseForm))
            {
                System.Text.RegularExpressions.Regex rgx = new System.Text.RegularExpressions.Regex(@"(\[.*\])");
                return rgx.Replace(formPath, _baseForm);
            }

            return formPath;
        }

        /// <summary>
        /// The text is built once per Execute and appended to each CTe page and extra-document
        /// block; the character replacement is applied to the whole register text at once.
        /// </summary>
        private void IntegrateAutomaticFields()
        {
            var sb = new StringBuilder();
            foreach (var item in _convert.AutomaticFields)
                MapFormsRegister(item.Name, item.Value, sb);
            _xmlDataAutomaticFields = sb.ToString().ReplaceCharactersInXML();
        }

        /// <summary>
        /// Only the "normal" group becomes page registers here, each with its datatype; the
        /// numbered groups are left to the original-document manager.
        /// </summary>
        private void generateAdditionals()
        {
            _xmlDataAdditional = string.Empty;
            if (_additionals == null) return;
            List<AdditionalField> values;
            if (_additionals.TryGetValue(NormalAdditional, out values))
            {
                var sb = new StringBuilder();
                foreach (var v in values)
                    MapFormsRegister(v.Name, v.Value, v.DataType, sb);
                _xmlDataAdditional = sb.ToString();
            }
        }
        /// <summary>
        /// Parses the additional-data XML into AdditionalField objects named DADOSADIC_ plus the
        /// element name. A dadosAdicCodigoBarra element forms one field whose name, value and
        /// datatype come from its campo, codigo and tipo children. Fields are committed on their
        /// end tags into the groups described on _additionals.
        /// </summary>
        public void LoadAdditionals()
        {
            if (_additionals != null)
                _additionals.Clear();
            else
                _additionals = new Dictionary<string, List<AdditionalField>>();
            var hasBarCode = false;
            var getField = false;
            var getKind = false;
            var getKindType = false;
            // Every element under the root that is not part of a bar code becomes a field, so
            // PrintNumber and BaseForm, also read in LoadGlodalDefinitions, end up here as
            // ordinary fields.
            if (!string.IsNullOrEmpty(_convert.AddDataXml))
            {
                using (var reader = XmlReader.Create(new System.IO.StringReader(_convert.AddDataXml)))
                {
                    AdditionalField field = null;
                    while (reader.Read())
                    {
                        if (reader.Depth == 0) continue; // ignora o nodo root
                        switch (reader.NodeType)
                        {
                            case XmlNodeType.Element:
                                // Starts a bar-code field; the flag routes the child elements
                                // below to the name, value or datatype of that field.
                                if (reader.LocalName == "dadosAdicCodigoBarra")
                                {
                                    hasBarCode = true;
                                    field = new AdditionalField();
                                }
                                else if (hasBarCode)
                                {
                                    // The flags mark which child's text is being read; they are
                                    // cleared again on the matching end tag.
                                    switch (reader.LocalName)
                                    {
                                        case "campo":
                                            getField = true;
                                            break;
                                        case "codigo":
                                            getKind = true;
                                            break;
                                        case "tipo":
                                            getKindType = true;
                                            break;
                                    }
                                }
                                else
                                {
                                    // Self-closing elements create a field that is never
                                    // committed, since XmlReader reports no end tag for them.
                                    field = new AdditionalField();
                                    field.Name = "DADOSADIC_" + reader.LocalName;
                                }
                                break;
                            case XmlNodeType.Text:
                                if (hasBarCode)
                                {
                                    if (getField)
                                        field.Name = "DADOSADIC_" + reader.Value.ReplaceCharactersInXML();
                                    else if (getKind)
                                        field.Value = reader.Value.ReplaceCharactersInXML();
                                    else if (getKindType)
                                        field.DataType = reader.Value.ReplaceCharactersInXML();
                                }
                                else
                                    field.Value = reader.Value.ReplaceCharactersInXML();
                                break;
                            case XmlNodeType.EndElement:
                                // The end of dadosAdicCodigoBarra clears the flag and falls
                                // through, so the bar-code field is committed like any other
                                // field.
                                if (reader.LocalName == "dadosAdicCodigoBarra")
                                    hasBarCode = false;
                                else if (hasBarCode) //caso tag "dadosAdicCodigoBarra" não seja finalizada (codigo de barra == '' para emissão de comprovante)
                                {
                                    switch (reader.LocalName)
                                    {
                                        case "campo":
                                            getField = false;
                                            break;
                                        case "codigo":
                                            getKind = false;
                                            break;
                                        case "tipo":
                                            getKindType = false;
                                            break;
                                    }
                                    // This break leaves the EndElement case, so end tags of the
                                    // bar-code children never commit a field.
                                    break;
                                }
                                // Example of the grouping: "DADOSADIC_obs.3" goes to key "00003",
                                // names containing "_INF." and names without "." go to "normal",
                                // and a suffix of five or more characters is used as it is.
                                var name = NormalAdditional;
                                var idxName = field.Name.IndexOf(".");
                                var idxName1 = field.Name.IndexOf("_INF.");
                                if (idxName != -1 && idxName1 == -1)
                                {
                                    name = field.Name.Substring(idxName += 1);
                                    name = name.PadLeft(5, '0');
                                }
                                else if (field.Name.Equals("DADOSADIC_totalImpressoes"))
                                {
                                    // TryParse sets its out value to 0 on failure, so a
                                    // non-numeric value is set back to -1; an empty value leaves
                                    // the current value.
                                    if (!string.IsNullOrEmpty(field.Value) && !Int32.TryParse(field.Value, out _totalAddPrint))
                                    {
                                        _totalAddPrint = -1;
                                    }
                                }

                                List<AdditionalField> coll;
                                if (!_additionals.TryGetValue(name, out coll))
                                {
                                    coll = new List<AdditionalField>();
                                    _additionals[name] = coll;
                                }
                                // The value is converted again before storing, after the character
                                // replacement made when the text was read.
                                field.Value = UpdateCaractereHtmlFromDataAdditional(field.Value);
                                coll.Add(field);
                                break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Derives the run settings from the parsed ide data; it must run after the global manager
        /// and before SetFormularySettings, which reads every value set here.
        /// </summary>
        private void LoadGlodalDefinitions()
        {

            // Example: tpEmis "4" sets both contingency and EPEC, "5" only contingency, and "2"
            // neither; "2" is handled in GetTotalPrint.
            _contingency = _cteDataVO.ide.tpEmis.Equals("4") || _cteDataVO.ide.tpEmis.Equals("5");
            _isEPEC = _cteDataVO.ide.tpEmis.Equals("4");

            _modalType = GetModalType();

            // The road and plane sub-modalities are assigned only for their modal; for others the
            // fields keep their previous values.
            if (_modalType == ModalTypeEnum.Road)
            {
                _roadModality = GetRoadModality();
            }
            else if (_modalType == ModalTypeEnum.PlaneRoad)
            {
                _planeModality = GetPlaneModality();
            }

            // tpCTe and tpServ must be numeric text; a non-numeric value makes Convert.ToInt32
            // throw out of Execute, and the enum casts do not check the range.
            _cteType = (CTeTypeEnum)Convert.ToInt32(_cteDataVO.ide.tpCTe);

            _tpServ = (CTeTpServEnum)Convert.ToInt32(_cteDataVO.ide.tpServ);

            // The formulary choice and page limits depend on the contingency, modal, sub-modality
            // and type values set just above.
            SetFormularySettings();

            if (!String.IsNullOrEmpty(_convert.AddDataXml))
            {
                // The additional XML is parsed again only when one of these tags appears literally
                // in the text.
                if (_convert.AddDataXml.Contains("<PrintNumber>") || _convert.AddDataXml.Contains("<BaseForm>"))
                {
                    var dadosAdicionaisXmlDoc = XDocument.Parse(_convert.AddDataXml);

                    var printNumber = dadosAdicionaisXmlDoc.FindElement("PrintNumber").ValueOrDefault();
                    if (!string.IsNullOrWhiteSpace(printNumber))
                    {
                        // A non-numeric PrintNumber throws out of Execute; zero or negative
                        // numbers leave the override off.
                        _printNumberFromDadosAdic = (Convert.ToInt32(printNumber) < 1) ? -1 : Convert.ToInt32(printNumber);
                    }

                    // A blank BaseForm sets null; when neither tag appears, the previous value
                    // stays, null after an earlier Execute and empty on a new engine.
                    var baseForm = dadosAdicionaisXmlDoc.FindElement("BaseForm").ValueOrDefault();
                    if (!string.IsNullOrWhiteSpace(baseForm))
                    {
                        _baseForm = baseForm;
                    }
                    else
                    {
                        _baseForm = null;
                    }
                }
            }
        }

        /// <summary>
        /// Dangerous when the aereo data lists any peri entries; Air when there are none or when
        /// infCTeNorm is missing.
        /// </summary>
        private PlaneModalityEnum GetPlaneModality()
        {
            var planeModality = PlaneModalityEnum.Air;

            if (_cteDataVO.infCTeNorm == null)
                return planeModality;

            if (_cteDataVO.infCTeNorm.infModal.aereo.peri.Count > 0)
            {
                planeModality = PlaneModalityEnum.Dangerous;
            }
            return planeModality;
        }

        /// <summary>
        /// Maps the two-digit modal code, for example "02" to PlaneRoad; any other code, null
        /// included, gives Unknown, and for Unknown SetFormularySettings assigns no names or
        /// limits.
        /// </summary>
        public ModalTypeEnum GetModalType()
        {
            switch (_cteDataVO.ide.modal)
            {
                case "01":
                    return ModalTypeEnum.Road;
                case "02":
                    return ModalTypeEnum.PlaneRoad;
                case "03":
                    return ModalTypeEnum.WayWater;
                case "04":
                    return ModalTypeEnum.RailRoad;
                case "05":
                    return ModalTypeEnum.WaySewer;
                case "06":
                    return ModalTypeEnum.MultiModal;
                default:
                    return ModalTypeEnum.Unknown;
            }
        }

        /// <summary>
        /// NewVehicles when infCTeNorm lists any veicNovos entries; Burden when it lists none or
        /// when infCTeNorm is missing.
        /// </summary>
        public RoadModalityCTe400Enum GetRoadModality()
        {
            var roadModality = RoadModalityCTe400Enum.Burden;

            if (_cteDataVO.infCTeNorm == null)
                return roadModality;

            if (_cteDataVO.infCTeNorm.veicNovos.Count > 0)
            {
                roadModality = RoadModalityCTe400Enum.NewVehicles;
            }
            return roadModality;

        }

        /// <summary>
        /// The contingency formulary is used here only when its Id is positive, the same test as
        /// the one in Execute. Road and plane layouts start from the standard
        /// modal settings, and each sub-layout overrides only the pages it defines. Its first-page
        /// limits are always taken, even when its first-page name is empty.
        /// </summary>
        private void SetFormularySettings()
        {
            var formulary = (_contingency && _convert.ContingencyFormularyCTe?.Id > 0) ? _convert.ContingencyFormularyCTe : _convert.FormularyCTe;

            // A tpCTe value not listed in these cases assigns nothing, so names and limits keep
            // their earlier values.
            switch (_cteType)
            {
                case CTeTypeEnum.Normal:
                case CTeTypeEnum.Anulacao:
                case CTeTypeEnum.Substituto:
                case CTeTypeEnum.Simplificado:
                case CTeTypeEnum.SubstitutoSimplificado:

                    switch (_modalType)
                    {
                        case ModalTypeEnum.Unknown:
                            break;
                        case ModalTypeEnum.Road:
                            {
                                // Road starts from the standard road formulary: its first-page
                                // name is never null, but its second-page name can be, which stops
                                // page continuation.
                                _formularyNameFirstPage = formulary.RoadModal.FileNameFirstPage ?? string.Empty;
                                _formularyNameSecondPage = formulary.RoadModal.FileNameSecondPage;

                                _maxItemsInSecondPage = formulary.RoadModal.DocOriginNumberItemsSecondPage;
                                _maxItemsInSecondPageDuplex = formulary.RoadModal.DocOriginNumberItemsSecondPageDuplex;

                                switch (_roadModality)
                                {
                                    case RoadModalityCTe400Enum.Burden:
                                        // Even with standard road names present, a Burden or
                                        // NewVehicles sub-layout without either page name stops
                                        // the run with an Exception that reaches the caller of
                                        // Execute.
                                        if (string.IsNullOrEmpty(formulary.RoadModal300.Burden.FileNameFirstPage) && string.IsNullOrEmpty(formulary.RoadModal300.Burden.FileNameSecondPage))
                                        {
                                            throw new Exception("Formulario Carga 3.00/4.00 não cadastrado");
                                        }

                                        //if the first page exists and config the first page, else will get the first page of modal standard
                                        if (!string.IsNullOrEmpty(formulary.RoadModal300.Burden.FileNameFirstPage))
                                        {
                                            _formularyNameFirstPage = formulary.RoadModal300.Burden.FileNameFirstPage;

                                        }

                                        if (!string.IsNullOrEmpty(formulary.RoadModal300.Burden.FileNameSecondPage))
                                        {     //if the second page exists and config the second page, else will get the second page of modal standard
                                            _maxItemsInSecondPage = formulary.RoadModal300.Burden.DocOriginNumberItemsSecondPage;
                                            _maxItemsInSecondPageDuplex = formulary.RoadModal300.Burden.DocOriginNumberItemsSecondPageDuplex;
                                            _formularyNameSecondPage = formulary.RoadModal300.Burden.FileNameSecondPage;
                                        }

                                        _maxItemsInFirstPage = formulary.RoadModal300.Burden.DocOriginNumberItemsFirstPage;
                                        _maxItemsInFirstPageDuplex = formulary.RoadModal300.Burden.DocOriginNumberItemsFirstPageDuplex;
                                        break;
                                    case RoadModalityCTe400Enum.NewVehicles:
                                        if (string.IsNullOrEmpty(formulary.RoadModal300.NewVehicles.FileNameFirstPage) && string.IsNullOrEmpty(formulary.RoadModal300.NewVehicles.FileNameSecondPage))
                                        {
                                            throw new Exception("Formulario 3.00/4.00 Veículos Novos não cadastrado");
                                        }
                                        //if the first page exists and config the first page, else will get the first page of modal standard
                                        if (!string.IsNullOrEmpty(formulary.RoadModal300.NewVehicles.FileNameFirstPage))
                                        {
                                            _formularyNameFirstPage = formulary.RoadModal300.NewVehicles.FileNameFirstPage;
                                        }
                                        if (!string.IsNullOrEmpty(formulary.RoadModal300.NewVehicles.FileNameSecondPage))
                                        {    //if the second page exists and config the second page, else will get the second page of modal standard
                                            _maxItemsInSecondPage = formulary.RoadModal300.NewVehicles.DocOriginNumberItemsSecondPage;
                                            _maxItemsInSecondPageDuplex = formulary.RoadModal300.NewVehicles.DocOriginNumberItemsSecondPageDuplex;
                                            _formularyNameSecondPage = formulary.RoadModal300.NewVehicles.FileNameSecondPage;
                                        }
                                        _maxItemsInFirstPage = formulary.RoadModal300.NewVehicles.DocOriginNumberItemsFirstPage;
                                        _maxItemsInFirstPageDuplex = formulary.RoadModal300.NewVehicles.DocOriginNumberItemsFirstPageDuplex;
                                        _maxNewVehiclesInFirstPage = formulary.RoadModal300.NewVehicles.NewVehiclesNumberItemsFirstPage;
                                        _maxNewVehiclesInFirstPageDuplex = formulary.RoadModal300.NewVehicles.NewVehiclesNumberItemsFirstPageDuplex;
                                        _maxNewVehiclesInSecondPage = formulary.RoadModal300.NewVehicles.NewVehiclesNumberItemsSecondPage;
                                        _maxNewVehiclesInSecondPageDuplex = formulary.RoadModal300.NewVehicles.NewVehiclesNumberItemsSecondPageDuplex;
                                        break;
                                }
                            }
                            break;
                        case ModalTypeEnum.RailRoad:
                            {
                                // As in the other modal branches, a layout with neither page name
                                // configured throws, so the conversion stops before any page is
                                // built.
                                if (string.IsNullOrEmpty(formulary.RailRoadModal.FileNameFirstPage) && string.IsNullOrEmpty(formulary.RailRoadModal.FileNameSecondPage))
                                {
                                    throw new Exception("Formulario 3.00/4.00 Ferroviário não cadastrado");
                                }
                                _formularyNameFirstPage = formulary.RailRoadModal.FileNameFirstPage;
                                _formularyNameSecondPage = formulary.RailRoadModal.FileNameSecondPage;
                                _maxRailRoadInFirstPage = formulary.RailRoadModal.VagoesFirstPage;
                                _maxRailRoadInFirstPageDuplex = formulary.RailRoadModal.VagoesFirstPageDuplex;
                                _maxRailRoadInSecondPage = formulary.RailRoadModal.VagoesSecondPage;
                                _maxRailRoadInSecondPageDuplex = formulary.RailRoadModal.VagoesSecondPageDuplex;
                                _maxItemsInFirstPage = formulary.RailRoadModal.DocOriginNumberItemsFirstPage;
                                _maxItemsInFirstPageDuplex = formulary.RailRoadModal.DocOriginNumberItemsFirstPageDuplex;
                                _maxItemsInSecondPage = formulary.RailRoadModal.DocOriginNumberItemsSecondPage;
                                _maxItemsInSecondPageDuplex = formulary.RailRoadModal.DocOriginNumberItemsSecondPageDuplex;
                            }
                            break;
                        case ModalTypeEnum.WaySewer:
                            {
                                if (string.IsNullOrEmpty(formulary.WaySewerModal.FileNameFirstPage) && string.IsNullOrEmpty(formulary.WaySewerModal.FileNameSecondPage))
                                {
                                    throw new Exception("Formulario 3.00/4.00 Dutoviário não cadastrado");
                                }
                                _formularyNameFirstPage = formulary.WaySewerModal.FileNameFirstPage;
                                _formularyNameSecondPage = formulary.WaySewerModal.FileNameSecondPage;
                                _maxItemsInFirstPage = formulary.WaySewerModal.DocOriginNumberItemsFirstPage;
                                _maxItemsInFirstPageDuplex = formulary.WaySewerModal.DocOriginNumberItemsFirstPageDuplex;
                                _maxItemsInSecondPage = formulary.WaySewerModal.DocOriginNumberItemsSecondPage;
                                _maxItemsInSecondPageDuplex = formulary.WaySewerModal.DocOriginNumberItemsSecondPageDuplex;
                            }
                            break;
                        case ModalTypeEnum.PlaneRoad:
                            // The standard plane formulary is applied first; the Air branch then
                            // requires it to have at least one page name, and the Dangerous branch
                            // requires the same of its DangerousBurden layout.
                            _formularyNameFirstPage = formulary.PlaneRoadModal.FileNameFirstPage ?? string.Empty;
                            _formularyNameSecondPage = formulary.PlaneRoadModal.FileNameSecondPage;
                            _maxItemsInSecondPage = formulary.PlaneRoadModal.DocOriginNumberItemsSecondPage;
                            _maxItemsInSecondPageDuplex = formulary.PlaneRoadModal.DocOriginNumberItemsSecondPageDuplex;
                            switch (_planeModality)
                            {
                                case PlaneModalityEnum.Air:
                                    // check is modal can be printed if both doesn't exist else will get the modal 300
                                    if (string.IsNullOrEmpty(formulary.PlaneRoadModal.FileNameFirstPage) && string.IsNullOrEmpty(formulary.PlaneRoadModal.FileNameSecondPage))
                                    {
                                        throw new Exception("Formulario 3.00/4.00 Aeroviário não cadastrado");
                                    }

                                    //if the first page exists and config the first page, else will get the first page of modal standard
                                    if (!string.IsNullOrEmpty(formulary.PlaneRoadModal.FileNameFirstPage))
                                    {
                                        _formularyNameFirstPage = formulary.PlaneRoadModal.FileNameFirstPage;
                                    }
                                    if (!string.IsNullOrEmpty(formulary.PlaneRoadModal.FileNameSecondPage))
                                    {     //if the second page exists and config the second page, else will get the second page of modal standard
                                        _maxItemsInSecondPage = formulary.PlaneRoadModal.DocOriginNumberItemsSecondPage;
                                        _maxItemsInSecondPageDuplex = formulary.PlaneRoadModal.DocOriginNumberItemsSecondPageDuplex;
                                        _formularyNameSecondPage = formulary.PlaneRoadModal.FileNameSecondPage;
                                    }

                                    _maxItemsInFirstPage = formulary.PlaneRoadModal.DocOriginNumberItemsFirstPage;
                                    _maxItemsInFirstPageDuplex = formulary.PlaneRoadModal.DocOriginNumberItemsFirstPageDuplex;
                                    break;
                                case PlaneModalityEnum.Dangerous:
                                    // check is modal can be printed if both doesn't exist else will get the modal 300
                                    if (string.IsNullOrEmpty(formulary.PlaneRoadModal.DangerousBurden.FileNameFirstPage) && string.IsNullOrEmpty(formulary.PlaneRoadModal.DangerousBurden.FileNameSecondPage))
                                    {
                                        throw new Exception("Formulario 3.00/4.00 Aeroviário Perigoso não cadastrado");
                                    }

                                    //if the first page exists and config the first page, else will get the first page of modal standard
                                    if (!string.IsNullOrEmpty(formulary.PlaneRoadModal.DangerousBurden.FileNameFirstPage))
                                    {
                                        _formularyNameFirstPage = formulary.PlaneRoadModal.DangerousBurden.FileNameFirstPage;
                                    }
                                    if (!string.IsNullOrEmpty(formulary.PlaneRoadModal.DangerousBurden.FileNameSecondPage))
                                    {    //if the second page exists and config the second page, else will get the second page of modal standard
                                        _maxItemsInSecondPage = formulary.PlaneRoadModal.DangerousBurden.DocOriginNumberItemsSecondPage;
                                        _maxItemsInSecondPageDuplex = formulary.PlaneRoadModal.DangerousBurden.DocOriginNumberItemsSecondPageDuplex;
                                        _formularyNameSecondPage = formulary.PlaneRoadModal.DangerousBurden.FileNameSecondPage;
                                    }

                                    _maxItemsInFirstPage = formulary.PlaneRoadModal.DangerousBurden.DocOriginNumberItemsFirstPage;
                                    _maxItemsInFirstPageDuplex = formulary.PlaneRoadModal.DangerousBurden.DocOriginNumberItemsFirstPageDuplex;
                                    _maxDangerousProductsInFirstPage = formulary.PlaneRoadModal.DangerousBurden.DangerousProductsNumberItemsFirstPage;
                                    _maxDangerousProductsInFirstPageDuplex = formulary.PlaneRoadModal.DangerousBurden.DangerousProductsNumberItemsFirstPageDuplex;
                                    _maxDangerousProductsInSecondPage = formulary.PlaneRoadModal.DangerousBurden.DangerousProductsNumberItemsSecondPage;
                                    _maxDangerousProductsInSecondPageDuplex = formulary.PlaneRoadModal.DangerousBurden.DangerousProductsNumberItemsSecondPageDuplex;
                                    break;
                            }
                            break;
                        case ModalTypeEnum.WayWater:
                            {
                                if (string.IsNullOrEmpty(formulary.WayWaterModal.FileNameFirstPage) && string.IsNullOrEmpty(formulary.WayWaterModal.FileNameSecondPage))
                                {
                                    throw new Exception("Formulario 3.00/4.00 Aquaviário não cadastrado");
                                }
                                _formularyNameFirstPage = formulary.WayWaterModal.FileNameFirstPage;
                                _formularyNameSecondPage = formulary.WayWaterModal.FileNameSecondPage;
                                _maxWayWaterInFirstPage = formulary.WayWaterModal.NumDocContainersFirstPage;
                                _maxWayWaterInFirstPageDuplex = formulary.WayWaterModal.NumDocContainersFirstPageDuplex;
                                _maxWayWaterInSecondPage = formulary.WayWaterModal.NumDocContainersSecondPage;
                                _maxWayWaterInSecondPageDuplex = formulary.WayWaterModal.NumDocContainersSecondPageDuplex;
                                _maxItemsInFirstPage = formulary.WayWaterModal.DocOriginNumberItemsFirstPage;
                                _maxItemsInFirstPageDuplex = formulary.WayWaterModal.DocOriginNumberItemsFirstPageDuplex;
                                _maxItemsInSecondPage = formulary.WayWaterModal.DocOriginNumberItemsSecondPage;
                                _maxItemsInSecondPageDuplex = formulary.WayWaterModal.DocOriginNumberItemsSecondPageDuplex;
                                // The WayWater branch is the only one that sets the ChMultimodal
                                // limits read when each page is built.
                                _maxChMultimodalInFirstPage = formulary.WayWaterModal.NumChMultimodalInFirstPage;
                                _maxChMultimodalInFirstPageDuplex = formulary.WayWaterModal.NumChMultimodalInFirstPageDuplex;
                                _maxChMultimodalInSecondPage = formulary.WayWaterModal.NumChMultimodalInSecondPage;
                                _maxChMultimodalInSecondPageDuplex = formulary.WayWaterModal.NumChMultimodalInSecondPageDuplex;
                            }
                            break;
                        case ModalTypeEnum.MultiModal:
                            {
                                if (string.IsNullOrEmpty(formulary.MultiModal.FileNameFirstPage) && string.IsNullOrEmpty(formulary.MultiModal.FileNameSecondPage))
                                {
                                    throw new Exception("Formulario 3.00/4.00 Multimodal não cadastrado");
                                }
                                _formularyNameFirstPage = formulary.MultiModal.FileNameFirstPage;
                                _formularyNameSecondPage = formulary.MultiModal.FileNameSecondPage;
                                _maxItemsInFirstPage = formulary.MultiModal.DocOriginNumberItemsFirstPage;
                                _maxItemsInFirstPageDuplex = formulary.MultiModal.DocOriginNumberItemsFirstPageDuplex;
                                _maxItemsInSecondPage = formulary.MultiModal.DocOriginNumberItemsSecondPage;
                                _maxItemsInSecondPageDuplex = formulary.MultiModal.DocOriginNumberItemsSecondPageDuplex;
                            }
                            break;

                    }
                    break;
                // Complemento uses its own supplement layout; Execute runs no item managers for
                // this type and pages do not pull items for it.
                case CTeTypeEnum.Complemento:

                    if (string.IsNullOrEmpty(formulary.SupplementedModal.FileNameFirstPage) && string.IsNullOrEmpty(formulary.SupplementedModal.FileNameSecondPage))
                    {
                        throw new Exception("Formulario 3.00/4.00 CTe de complemento de valores não cadastrado");
                    }
                    _formularyNameFirstPage = formulary.SupplementedModal.FileNameFirstPage;
                    _formularyNameSecondPage = formulary.SupplementedModal.FileNameSecondPage;
                    _maxDocSupplementedInFirstPage = formulary.SupplementedModal.DocSupplementedNumberItemsFirstPage;
                    _maxDocSupplementedInFirstPageDuplex = formulary.SupplementedModal.DocSupplementedNumberItemsFirstPageDuplex;
                    _maxDocSupplementedInSecondPage = formulary.SupplementedModal.DocSupplementedNumberItemsSecondPage;
                    _maxDocSupplementedInSecondPageDuplex = formulary.SupplementedModal.DocSupplementedNumberItemsSecondPageDuplex;
                    _maxPrestSupplementedInFirstPage = formulary.SupplementedModal.PrestNumberItemsFirstPage;
                    _maxPrestSupplementedInFirstPageDuplex = formulary.SupplementedModal.PrestNumberItemsFirstPageDuplex;
                    _maxPrestSupplementedInSecondPage = formulary.SupplementedModal.PrestNumberItemsSecondPage;
                    _maxPrestSupplementedInSecondPageDuplex = formulary.SupplementedModal.PrestNumberItemsSecondPageDuplex;
                    break;
            }
        }
        /// <summary>
        /// Must match exactly what MapFormsRegister writes for IDE_TOTALPAGES, or the final page
        /// count is never filled in.
        /// </summary>
        private static readonly string TotalPagesEmptyConst = "<value>{IDE_TOTALPAGES}</value>";
        /// <summary>
        /// Format string for the page-count replacement; the single argument is _currentPage.
        /// </summary>
        private static readonly string TotalPagesFilledConst = "<value>{0}</value>";

        /// <summary>
        /// Writes one register with the attribute, value and an optional datatype, followed by a
        /// line break. The value is written as given, so callers pass text already run through the
        /// character replacements; VerifyCpnjCpf and the infDoc insertion in Execute rely on the
        /// trailing line break.
        /// </summary>
        private void MapFormsRegister(string tag, string value, string dataType, StringBuilder sb)
        {
            sb.Append("<register><attribute>");
            sb.Append(tag);
            sb.Append("</attribute><value>");
            sb.Append(value);
            sb.Append("</value>");
            if (!string.IsNullOrEmpty(dataType))
                sb.Append("<datatype>" + dataType + "</datatype>");
            sb.Append("</register>");
            sb.Append(Environment.NewLine);
        }
        /// <summary>
        /// Same register without a datatype element, since a null datatype is skipped.
        /// </summary>
        private void MapFormsRegister(string tag, string value, StringBuilder sb)
        {
            MapFormsRegister(tag, value, null, sb);
        }
        /// <summary>
        /// Mask rules are the same mapper dictionary for every document, independent of Execute.
        /// </summary>
        public override IDictionary<string, MaskTypeEnum> MaskedFields
        {
            get { return _maskedFields; }
        }
        /// <summary>
        /// Set from the parameters at the start of each Execute, so it reflects the most recent
        /// run.
        /// </summary>
        public override IDictionary<string, FormatField> FormatFields
        {
            get { return _formatFields; }
        }
    }
}

/*
 * Turns one CT-e XML, together with its additional-data and extra-document XML, into an XMLDATA
 * print job that lists forms, copies and field registers. Execute drives the whole run: the global
 * manager parses the CT-e into _cteDataVO, and LoadGlodalDefinitions derives the emission mode,
 * modal, document type, page forms and per-page item limits. Additional and automatic fields are
 * then rendered once as register fragments and reused on every page. MountXmlDataGroupAndFormulary
 * builds pages while the item managers report more to print, splits the long observation over
 * pages, adds sequential copies and extra documents, and wraps everything in Groups. Page counter,
 * form names and fragments live in instance fields that each step reads from earlier steps, so the
 * call order inside Execute matters.
 */
using JalvaTec.eForms.DataServices.XmlData.Caches;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeSimp400;
using JalvaTec.eForms.DataServices.XmlData.Managers.CTeSimp;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Documents;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using log4net;
using System;
using System.Collections.Generic;
using JalvaTec.eForms.DataServices.Extensions;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.XmlData.Mappers;

namespace JalvaTec.eForms.DataServices.XmlData.Engines.CTeSimp
{
    /// <summary>
    /// All conversion state lives in fields that Execute resets or overwrites, so one instance
    /// carries one conversion at a time. The item managers receive this instance in the
    /// constructor.
    /// </summary>
    public class ConversionEngineCTeSimp400 : AbstractConvertXmlToXmlDataEngine
    {
        /// <summary>
        /// Format settings are taken from the parameters in Execute and exposed through
        /// FormatFields. Execute throws before any parsing when the parameters carry none.
        /// </summary>
        private IDictionary<string, FormatField> _formatFields;
        /// <summary>
        /// Key in _additionals for fields that belong to no module. generateAdditionals renders
        /// only this list into _xmlDataAdditional.
        /// </summary>
        private static string NormalAdditional = "normal";
        /// <summary>
        /// Placeholder written as the IDE_TOTALPAGES value on every CT-e page, because the page
        /// count is known only after the last page is built. MountXmlDataGroupAndFormulary replaces
        /// every occurrence with TotalPagesFilledConst holding _currentPage.
        /// </summary>
        private static readonly string TotalPagesEmptyConst = "<value>{IDE_TOTALPAGES}</value>";
        private static readonly string TotalPagesFilledConst = "<value>{0}</value>";

        private CTeXmlDataParameters _convert;

        /// <summary>
        /// Additional fields grouped by key. The key is "normal", or the text after the first dot
        /// of the field name left-padded with zeros to five characters, so DADOSADIC_obs.12 goes
        /// under "00012". The whole dictionary is handed to the original-document manager.
        /// </summary>
        private IDictionary<string, List<AdditionalField>> _additionals;
        /// <summary>
        /// Register fragments built once per Execute and appended unchanged to every CT-e page and
        /// every extra document.
        /// </summary>
        private string _xmlDataAdditional;
        private string _xmlDataAutomaticFields;

        private CTeSimpOriginalDocumentManager400 _originalDocumentManager;
        private CTeSimpRoadItemManager400 _roadItensManager;
        private CTeSimpDangerousProductsItemManager400 _dangerousProductsItensManager;
        private CTeSimpWayWaterItemManager400 _wayWaterItensManager;
        private CTeSimpXmlDataManager400 _globalManager;

        /// <summary>
        /// Parsed CT-e data from the global manager. Its ide values decide the emission mode,
        /// modal, document type and copy counts.
        /// </summary>
        private CTeSimpInfCTe400VO _cteDataVO;
        /// <summary>
        /// Extra documents read by LoadDocuments from DocumentsXml. Each becomes its own form after
        /// the CT-e pages, and the list is cleared once they are mounted.
        /// </summary>
        private List<NFeDocument> _otherDocuments;
        /// <summary>
        /// Counts CT-e pages as MountCTeXmlDataFormulary builds them. A value of 1 selects the
        /// first-page form name and limits, and any other value selects the second-page ones. The
        /// final value becomes the total page count; extra documents and sequential copies do not
        /// raise it.
        /// </summary>
        private int _currentPage = 0;
        /// <summary>
        /// Copy count from the DADOSADIC_totalImpressoes additional field. A value of -1 means
        /// absent or not numeric, and lets GetTotalPrint fall back to the other settings.
        /// </summary>
        private int _totalAddPrint = -1;

        /// <summary>
        /// True when ide.tpEmis is "4" or "5". It picks the contingency form, printer, raw data and
        /// copy count.
        /// </summary>
        private bool _contingency;
        /// <summary>
        /// True only for tpEmis "4". In GetTotalPrint it overrides a copy count coming from
        /// totalImpressoes.
        /// </summary>
        private bool _isEPEC;
        private ModalTypeEnum _modalType;
        private RoadModalityCTe400Enum _roadModality;
        private PlaneModalityEnum _planeModality;
        private CTeTypeEnum _cteType;
        private CTeTpServEnum _tpServ;

        /// <summary>
        /// Per-page limits of original-document items for the first page and for later pages.
        /// SetFormularySettings sets them from the chosen form, and MountCTeXmlDataFormulary passes
        /// them to the original-document manager.
        /// </summary>
        private int _maxItemsInFirstPage;
        private int _maxItemsInSecondPage;
        /// <summary>
        /// Limits of new vehicles handed to the road item manager, chosen by page number like the
        /// item limits.
        /// </summary>
        private int _maxNewVehiclesInFirstPage;
        private int _maxNewVehiclesInSecondPage;

        /// <summary>
        /// Duplex counterparts of the limits above. Each manager receives the plain and the duplex
        /// value for the same page together.
        /// </summary>
        private int _maxItemsInFirstPageDuplex;
        private int _maxItemsInSecondPageDuplex;
        private int _maxNewVehiclesInFirstPageDuplex;
        private int _maxNewVehiclesInSecondPageDuplex;

        /// <summary>
        /// Dangerous-product limits, set only when the plane modal carries dangerous cargo.
        /// </summary>
        private int _maxDangerousProductsInFirstPage;
        private int _maxDangerousProductsInSecondPage;
        private int _maxDangerousProductsInFirstPageDuplex;
        private int _maxDangerousProductsInSecondPageDuplex;

        /// <summary>
        /// Container limits, set only for the waterway modal.
        /// </summary>
        private int _maxWayWaterInFirstPage;
        private int _maxWayWaterInSecondPage;
        private int _maxWayWaterInFirstPageDuplex;
        private int _maxWayWaterInSecondPageDuplex;

        /// <summary>
        /// Copy count from a PrintNumber element in AddDataXml, or -1 when it is absent or below 1.
        /// When set, it wins over every other copy rule in GetTotalPrint.
        /// </summary>
        private int _printNumberFromDadosAdic = -1;
        /// <summary>
        /// Text from a BaseForm element in AddDataXml. ValidateFormularyName puts it in place of
        /// the bracketed part of form names, and Execute sets it to null at the end.
        /// </summary>
        private string _baseForm = string.Empty;

        /// <summary>
        /// Form file names for the first CT-e page and for later pages. An empty second name stops
        /// paging after the first page in MountFormulariesXmlData.
        /// </summary>
        private string _formularyNameFirstPage = string.Empty;
        private string _formularyNameSecondPage = string.Empty;

        /// <summary>
        /// Masked-field rules come from CTeSimp400Mapper and are exposed unchanged through
        /// MaskedFields.
        /// </summary>
        private IDictionary<string, MaskTypeEnum> _maskedFields = CTeSimp400Mapper.MaskedFields;
        public override IDictionary<string, MaskTypeEnum> MaskedFields { get { return _maskedFields; } }
        public override IDictionary<string, FormatField> FormatFields { get { return _formatFields; } }


        /// <summary>
        /// Builds the five managers around this engine and gives each the same flag for turning
        /// codes into text, so all parts of the output agree on it.
        /// </summary>
        public ConversionEngineCTeSimp400(ILog log, bool convertCodesToStr)
        {
            Log = log;
            _originalDocumentManager = new CTeSimpOriginalDocumentManager400(this);
            _roadItensManager = new CTeSimpRoadItemManager400(this);
            _dangerousProductsItensManager = new CTeSimpDangerousProductsItemManager400(this);
            _wayWaterItensManager = new CTeSimpWayWaterItemManager400(this);
            _globalManager = new CTeSimpXmlDataManager400(this);
            _originalDocumentManager.ConvertCodesToString = convertCodesToStr;
            _roadItensManager.ConvertCodesToString = convertCodesToStr;
            _dangerousProductsItensManager.ConvertCodesToString = convertCodesToStr;
            _wayWaterItensManager.ConvertCodesToString = convertCodesToStr;
            _globalManager.ConvertCodesToString = convertCodesToStr;
        }

        /// <summary>
        /// Runs one conversion and stores the result in the parameters' XmlData. The global manager
        /// must parse before LoadGlodalDefinitions reads _cteDataVO, and that method must set type,
        /// modal and forms before the item managers and page mounting use them. LoadAdditionals
        /// must run before generateAdditionals and the original-document manager read _additionals.
        /// </summary>
        public override void Execute(AbstractXmlDataParameters convert)
        {
            StringBuilder sb = new StringBuilder();
            // The cast throws InvalidCastException when the parameters are of another type.
            _convert = (CTeXmlDataParameters)convert;
            if (_convert.FormatFields == null)
            {
                throw new ArgumentException("Formatação de campo não está configurado na aba \"Impressão\"", "FormatFields");
            }
            _formatFields = _convert.FormatFields.FormatFieldsCollection;
            // Resets the per-run counters, so page numbers and copy counts from an earlier call on
            // this instance do not carry over.
            _currentPage = 0;
            _totalAddPrint = -1;
            _printNumberFromDadosAdic = -1;

            _globalManager.Execute(convert.XmlDocument, _convert.IsAmbienteCentral);
            _cteDataVO = _globalManager.CteInfCTeData;
            LoadGlodalDefinitions();
            LoadAdditionals();
            generateAdditionals();
            // Item paging applies only to simplified (5) and simplified-substitute (6) documents. Any other
            // type prints with only the global, additional and automatic fields.
            switch (_cteType)
            {
                case CTeTypeEnum.Simplificado:
                case CTeTypeEnum.SubstitutoSimplificado:
                    // The original-document manager also receives the service type and the whole
                    // additionals dictionary, including the module-keyed lists that
                    // generateAdditionals leaves out.
                    _originalDocumentManager.Execute(convert.XmlDocument, _additionals, _tpServ, _convert.HideRemDocuments);
                    // For an unknown modal no item manager runs, so pages carry only original
                    // documents.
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
            // Automatic fields are rendered after the item managers ran and before mounting, which
            // appends them to every page.
            IntegrateAutomaticFields();
            LoadDocuments();
            // This uses the contingency form only when its Id is above zero, as
            // SetFormularySettings does, so the page names and item limits come from the same
            // form as the one passed on here.
            FormularyCTe formulary = (_contingency == true && _convert.ContingencyFormularyCTe?.Id > 0) ? _convert.ContingencyFormularyCTe : _convert.FormularyCTe;

            // _convert.Formulary is the list of extra-document forms, searched by initial tag for
            // each entry in _otherDocuments.
            MountXmlDataGroupAndFormulary(ref sb, ref formulary, _convert.Formulary);
            string xmlDataResultado = sb.ToString();
            // IndexOf returns 0 only when the text starts with "det", so that case is skipped. Any
            // later occurrence, in any letter case and inside any tag or text, qualifies. The
            // fragment is inserted before every body end that follows a line break, which holds
            // after a register because MapFormsRegister ends each register with
            // Environment.NewLine.
            if (convert.Xml.IndexOf("det", StringComparison.InvariantCultureIgnoreCase) > 0)
            {
                xmlDataResultado = xmlDataResultado.Replace(Environment.NewLine + XMLBodyEnd, GetInfDocXmlDataCTeSimp(convert.Xml) + Environment.NewLine + XMLBodyEnd);
            }
            // The assembled text goes to ForEachPage together with VerifyCpnjCpf, and the returned
            // text becomes the parameters' XmlData.
            _convert.XmlData = ForEachPage(xmlDataResultado, VerifyCpnjCpf);
            // A later Execute whose AddDataXml has neither PrintNumber nor BaseForm starts with
            // this null and keeps form names as configured.
            _baseForm = null;
        }
        /// <summary>
        /// Removes tomador CPF registers when the tomador CNPJ has a value. For each name in the
        /// list it finds the first occurrence and reads the text between the next value tags. If
        /// that text is not empty, it drops the first TOMADOR_CPF register and the second
        /// TOMADOR_CPFCNPJ register, each with the two characters after it.
        /// </summary>
        private string VerifyCpnjCpf(string xml)
        {
            List<string> possibleEmptyCnpj = new List<string>();
            possibleEmptyCnpj.Add("TOMADOR_CNPJ"); /* Adicionar mais CNPJ neste array */
            foreach (string sReplace in possibleEmptyCnpj)
            {
                int iStart = xml.IndexOf(sReplace);
                // A match at index 0 is ignored, and the name is searched anywhere in the text,
                // not only inside an attribute element.
                if (iStart > 0)
                {
                    // 7 is the length of "<value>", so iStartInit points at the first character of
                    // the value. An empty value gives equal start and end, and therefore an empty
                    // string.
                    int iStartInit = xml.IndexOf("<value>", iStart) + 7;
                    int iStartEnd = xml.IndexOf("</value>", iStart);
                    string v = xml.Substring(iStartInit, iStartEnd - iStartInit);
                    if (!string.IsNullOrEmpty(v))
                    {
                        // The CPF name is built from the CNPJ one, so TOMADOR_CNPJ becomes
                        // TOMADOR_CPF here and TOMADOR_CPFCNPJ below.
                        iStartInit = xml.IndexOf("<register><attribute>" + sReplace.Replace("CNPJ", "CPF") + "</attribute>");
                        if (iStartInit != -1)
                        {
                            iStartEnd = xml.IndexOf("</register>", iStartInit) + 11;
                            // 11 is the length of "</register>". The extra 2 also removes the line
                            // break that MapFormsRegister writes after the register, when that
                            // break is the two-character CR LF.
                            xml = xml.Remove(iStartInit, iStartEnd - iStartInit + 2);
                        }
                        iStartInit = xml.IndexOf("<register><attribute>" + sReplace.Replace("CNPJ", "CPFCNPJ") + "</attribute>");
                        if(iStartInit != -1)
                        {
                            // The search starts again after the first match, so the first CPFCNPJ
                            // register stays and only a second one, if present, is removed.
                            iStartInit = xml.IndexOf("<register><attribute>" + sReplace.Replace("CNPJ", "CPFCNPJ") + "</attribute>", iStartInit + 1);
                            if (iStartInit != -1)
                            {
                                iStartEnd = xml.IndexOf("</register>", iStartInit) + 11;
                                xml = xml.Remove(iStartInit, iStartEnd - iStartInit + 2);
                            }
                        }                         
                    }
                }
            }
            return xml;
        }
        /// <summary>
        /// Parses DocumentsXml into _otherDocuments. Each child of the root is one document: its
        /// codigobarra children become barcodes, a formulario child names the form, and every other
        /// child becomes an additional field. Any exception empties the list and is logged with the
        /// CT-e Id, and the CT-e pages are still built.
        /// </summary>
        private void LoadDocuments()
        {
            if (_otherDocuments != null)
            {
                _otherDocuments.Clear();
            }
            else
            {
                _otherDocuments = new List<NFeDocument>();
            }
            // Without documents XML the list stays empty after the clear above.
            if (!string.IsNullOrEmpty(_convert.DocumentsXml))
            {
                StringReader stringReader = new StringReader(_convert.DocumentsXml);
                AdditionalField currAdditional = null;
                NFeDocument currDocument = null;
                try
                {
                    using (XmlReader reader = XmlReader.Create(stringReader))
                    {
                        while (reader.Read())
                        {
                            // The root element and its closing tag are skipped.
                            if (reader.Depth == 0)
                            {
                                continue;
                            }
                            switch (reader.NodeType)
                            {
                                case XmlNodeType.Element:
                                    // A child of the root starts a new document, and its closing
                                    // tag at the same depth adds the document to the list.
                                    if (reader.Depth == 1)
                                    {
                                        currDocument = new NFeDocument();
                                    }
                                    else if (reader.LocalName.Equals("codigobarra"))
                                    {
                                        // Reads the campo, codigo and tipo children in that order;
                                        // ReadElementString throws into the catch below when a
                                        // name or the order differs. When tipo is the last child,
                                        // MoveToContent leaves the reader on the closing
                                        // codigobarra tag, and the next Read steps past it, so the
                                        // EndElement case never sees it.
                                        NFeDocumentoBarCode currNFeBarCode = new NFeDocumentoBarCode();
                                        reader.ReadStartElement();
                                        currNFeBarCode.Field = reader.ReadElementString("campo");
                                        currNFeBarCode.BarCode = reader.ReadElementString("codigo");
                                        currNFeBarCode.Kind = reader.ReadElementString("tipo");
                                        reader.MoveToContent();
                                        currDocument.BarCodes.Add(currNFeBarCode);
                                    }
                                    else
                                    {
                                        // Any other element inside a document is a field named by
                                        // its local name, and its text arrives in the Text case.
                                        currAdditional = new AdditionalField();
                                        currAdditional.Name = reader.LocalName;
                                    }
                                    break;
                                case XmlNodeType.Text:
                                    // Both escaping extensions run on the text, one after the
                                    // other.
                                    currAdditional.Value = reader.Value.ReplaceCharactersInXML();
                                    currAdditional.Value = currAdditional.Value.ReplaceHtmlCharacters();
                                    break;
                                case XmlNodeType.EndElement:
                                    // An element written as <x/> produces no EndElement, so such a
                                    // field or document is never added.
                                    if (reader.Depth == 1)
                                    {
                                        _otherDocuments.Add(currDocument);
                                    }
                                    else if (currAdditional.Name.Equals("formulario"))
                                    {
                                        // The formulario field is not added to Additionals. Its
                                        // value selects the form by initial tag in
                                        // MountOtherDocuments.
                                        currDocument.Formulary = currAdditional.Value;
                                    }
                                    else
                                    {
                                        currDocument.Additionals.Add(currAdditional);
                                    }
                                    break;
                            }

                        }
                    }
                }
                catch (Exception ex)
                {
                    // Documents read before the failure are dropped as well.
                    _otherDocuments.Clear();
                    XElement infCTeElement = _convert.XmlDocument.FindElement("infCte", true);
                    string cteKey = infCTeElement != null ? infCTeElement.FindAttribute("Id").ValueOrDefault() : string.Empty;
                    string errDesc = "Problema ao ler as informações dos demais formulários no CTe: {0}.\nDados do formulário:\n{1}\nDetalhes do problema:\n{2}";
                    Log.ErrorFormat(errDesc, cteKey, _convert.DocumentsXml, ex.Message);
                }
            }
        }
        /// <summary>
        /// Returns the first form in list order that is marked for runtime choice and whose initial
        /// tag equals the key exactly. It returns null when none matches, including when the key is
        /// null.
        /// </summary>
        private FormularyDefault FindFormulary(string formKey, IList<FormularyDefault> formularies)
        {
            FormularyDefault formulary = null;
            foreach (FormularyDefault formItem in formularies)
            {
                if (formItem.RuntimeChoiced && formItem.InitialTag.Equals(formKey))
                {
                    formulary = formItem;
                    break;
                }
            }
            return formulary;
        }
        /// <summary>
        /// Adds one form for an extra document to allFormularies, or logs and returns when its form
        /// cannot be found or is set not to print. The body carries the logo, the document's
        /// barcodes and fields under DOCUMENTO_ names, then the same global, additional and
        /// automatic fragments used on CT-e pages. It writes no page-number registers and does not
        /// touch _currentPage.
        /// </summary>
        private void MountOtherDocuments(NFeDocument document, IList<FormularyDefault> formularies, List<FormularyXmlDataCache> allFormularies)
        {
            FormularyDefault formToUse = FindFormulary(document.Formulary, formularies);

            if (formToUse == null)
            {
                string errorMessage = "Não foi possível imprimir o documento adicional para o job {0}, porque a tag inicial do formulário cadastrado no job não coincide com o valor '{1}' passado junto no CTe.";
                Log.ErrorFormat(errorMessage, _convert.JobName, document.Formulary);
                return;
            }

            if (_convert.VerifyNotPrintFormulary && formToUse.NotPrint)
            {
                Log.ErrorFormat("Não será gerado XMLDATA do documento adicional para o job {0}, porque o formulário {1} cadastrado no job está configurado para não ser impresso", _convert.JobName, formToUse.Path);
                return;
            }

            // The cache is added before its builder is filled; the builder written below is that
            // same object.
            FormularyXmlDataCache formularyCache = new FormularyXmlDataCache();
            formularyCache.Formulary = formToUse;
            formularyCache.XmlData = new StringBuilder();
            allFormularies.Add(formularyCache);

            StringBuilder sb = formularyCache.XmlData;
            sb.Append("<Formulary>");
            sb.Append("<XMLHead>");
            // The copy count comes from the matched form's TotalPrint, not from GetTotalPrint, and
            // sequential print does not apply here; B2B always gets one copy.
            int totalPrint = _convert.IsB2B ? 1 : formToUse.TotalPrint;
            for (int i = 1; i <= totalPrint; i++)
            {
                CreateFormularyEntry(formToUse, ref sb, GetDocumentUser(Path.GetFileName(_convert.FilePath)), GetDocumentTitle(Path.GetFileName(_convert.FilePath)), _contingency, _convert.Printer?.Name, _convert.Printer?.Driver?.Commands);
            }
            sb.Append("</XMLHead>");

            sb.Append(XMLBodyBegin);

            if (!string.IsNullOrWhiteSpace(_convert.LogoBase64Data))
            {
                MapFormsRegister("LOGOTIPO", _convert.LogoBase64Data, "LOGOTIPO", sb);
            }
            foreach (NFeDocumentoBarCode barCode in document.BarCodes)
            {
                // The barcode kind goes into the datatype element, while plain fields carry none.
                MapFormsRegister(string.Format("DOCUMENTO_{0}", barCode.Field), barCode.BarCode, barCode.Kind, sb);
            }
            foreach (AdditionalField additional in document.Additionals)
            {
                MapFormsRegister(string.Format("DOCUMENTO_{0}", additional.Name), additional.Value, sb);
            }
            sb.Append(_globalManager.XmlData);
            sb.Append(_xmlDataAdditional);
            sb.Append(_xmlDataAutomaticFields);
            sb.Append(XMLBodyEnd);
            sb.Append(XMLFormularyEnd);
        }
        /// <summary>
        /// Assembles the whole XMLDATA in this order: CT-e pages, the split observation, sequential
        /// copies, extra documents, then the Groups wrapping and the page count. Each cache's
        /// builder is emptied after being copied into sb, and both lists are cleared at the end.
        /// </summary>
        private void MountXmlDataGroupAndFormulary(ref StringBuilder sb, ref FormularyCTe formularyCTe, IList<FormularyDefault> formularies)
        {
            // Sets pt-BR on the current thread before any page is built, so any culture-dependent
            // formatting done on this thread from here on uses it. The setting is not restored on
            // return.
            Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("pt-BR");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-BR");
            List<FormularyXmlDataCache> allFormularies = new List<FormularyXmlDataCache>();
            // Builds the first CT-e page and, recursively, one more page each time the item
            // managers report items left.
            MountFormulariesXmlData(ref formularyCTe, allFormularies);

            // Runs before copies are made, so each copy already holds its share of the observation
            // text.
            SplitFieldXObs(allFormularies, formularyCTe);


            // Sequential print repeats the whole page set instead of putting several copy entries
            // in each page head; in this mode MountCTeXmlDataFormulary writes one copy entry per
            // page.
            if (allFormularies.Count > 0 && !_convert.IsB2B && _convert.SequentialPrint == true)
            {
                // The copy count comes from the first page's form.
                int totalPrint = GetTotalPrint(allFormularies[0].FormularyCTe);
                if (totalPrint > 1)
                {
                    List<FormularyXmlDataCache> otherFormularies = new List<FormularyXmlDataCache>();
                    int j = 0;
                    foreach (FormularyXmlDataCache allformulary in allFormularies)
                    {
                        // The copies carry InsertInCold 0 while the first set keeps 1.
                        // StringBuilder.Replace changes the builder in place and returns it.
                        otherFormularies.Add((FormularyXmlDataCache)allformulary.Clone());
                        otherFormularies[j].XmlData = otherFormularies[j].XmlData.Replace("<InsertInCold>1</InsertInCold>", "<InsertInCold>0</InsertInCold>");
                        j++;
                    }
                    // The same copy objects are added totalPrint-1 times. For example, two pages
                    // with totalPrint 3 give page 1, page 2, copy 1, copy 2, copy 1, copy 2, six
                    // entries in all.
                    for (int i = 1; i < totalPrint; i++)
                    {
                        allFormularies.AddRange(otherFormularies);
                    }
                }
            }

            // Extra documents come after all CT-e pages and copies, so they receive higher Order
            // numbers.
            foreach (NFeDocument document in _otherDocuments)
            {
                MountOtherDocuments(document, formularies, allFormularies);
            }

            for (int i = 0; i < allFormularies.Count; i++)
            {
                allFormularies[i].Order = i;
            }
            sb.Append(XMLBegin);
            sb.Append(XMLDataFileBegin);
            // The Groups header and footer come from the parameters' PjlHeader and PjlFooter,
            // resolved with the driver commands. Each Form entry has its own values from
            // CreateFormularyEntry.
            string pjlHeaderFixedValue = GetPrinterCommand(_convert.PjlHeader, _convert.Printer?.Driver?.Commands);
            string pjlFooterFixedValue = GetPrinterCommand(_convert.PjlFooter, _convert.Printer?.Driver?.Commands);

            // Grouped output wraps all forms in one Groups element. Otherwise each form gets its
            // own Groups element with the same header and footer.
            if (_convert.Grouped)
            {
                sb.Append("<Groups pjlHeaderData='" + pjlHeaderFixedValue + "' pjlFooterData='" + pjlFooterFixedValue + "'>");
                foreach (FormularyXmlDataCache formularyCache in allFormularies)
                {
                    sb.Append(formularyCache.XmlData);
                }
                sb.Append(XMLGroupsEnd);
            }
            else
            {
                foreach (FormularyXmlDataCache formularyCache in allFormularies)
                {
                    sb.Append("<Groups pjlHeaderData='" + pjlHeaderFixedValue + "' pjlFooterData='" + pjlFooterFixedValue + "'>");
                    sb.Append(formularyCache.XmlData);
                    sb.Append(XMLGroupsEnd);
                }
            }
            // Builders are emptied once copied. A copy object that appears several times is
            // emptied more than once, with no further effect.
            foreach (FormularyXmlDataCache formularyCache in allFormularies)
            {
                formularyCache.XmlData.Length = 0;
            }
            sb.Append(XMLDataFileEnd);
            // _currentPage now holds the number of CT-e pages built, including pages added for the
            // observation text. Copies and extra documents are not counted.
            string totalFilled = string.Format(TotalPagesFilledConst, _currentPage);
            sb.Replace(TotalPagesEmptyConst, totalFilled);

            allFormularies.Clear();
            _otherDocuments.Clear();
        }
        /// <summary>
        /// Quebra o campo observação para caso o formulario usado não possua campo suficiente, e cria copias do formulario para esses campos
        /// </summary>
        /// <param name="allFormularies">Todos os xml dos formularies usados</param>
        private void SplitFieldXObs(List<FormularyXmlDataCache> allFormularies, FormularyCTe formulary)
        {
            string cteObs = string.Empty;
            // A limit of zero or less turns splitting off and leaves the observation on every page
            // as built.
            if (_convert.InfCteComplxObsPrintBreaker > 0)
            {
                // Only the first form is searched, and only its first COMPL_XOBS register counts.
                // When none exists, cteObs stays empty.
                IEnumerable<XElement> xml = XDocument.Parse(allFormularies[0].XmlData.ToString()).FindElements("register");
                foreach (XElement el in xml)
                {
                    if (el.FindChild("attribute").Value == "COMPL_XOBS")
                    {
                        cteObs = el.FindChild("value").Value;
                        break;
                    }
                }

                // When the text fits, only the first page keeps it and later pages get an empty
                // value. An empty observation makes the replacement change nothing.
                if (cteObs.Length <= _convert.InfCteComplxObsPrintBreaker)
                {
                    bool isFirt = true;
                    foreach (FormularyXmlDataCache item in allFormularies)
                    {
                        if (isFirt)
                        {
                            isFirt = false;
                        }
                        else
                        {
                            // The replacement hits every register whose value equals the
                            // observation text, not only COMPL_XOBS.
                            item.XmlData = item.XmlData.Replace("<value>" + cteObs + "</value>", "<value></value>");
                        }
                    }
                }
                else
                {
                    // Words are packed greedily, and each piece keeps a trailing space. Example
                    // with limit 10 and text "aaa bbbb cc dddddd": this gives "aaa bbbb " and "cc
                    // dddddd ", because adding "cc" would make 9 + 2 = 11 characters. A single
                    // word longer than the limit becomes its own piece. Repeated spaces give no
                    // empty words, so they do not start a new piece.
                    string[] obsArray = cteObs.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    string element = "";
                    List<string> obsList = new List<string>();
                    foreach (string value in obsArray)
                    {
                        if (!string.IsNullOrEmpty(value) && (element.Length + value.Length <= _convert.InfCteComplxObsPrintBreaker))
                        {
                            element = element + value + ' ';
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(element))
                            {
                                obsList.Add(element);
                            }
                            element = value + ' ';
                        }
                    }
                    if (!string.IsNullOrEmpty(element))
                    {
                        obsList.Add(element);
                    }

                    // Adds pages until there are as many pages as pieces, but only when a
                    // second-page form exists. Example with one page and three pieces: i = 0 and 1
                    // add nothing, i = 2 exceeds one page and adds a second, i = 3 exceeds two and
                    // adds a third. Each added page can recurse further if the managers still have
                    // items.
                    for (int i = 0; i <= obsList.Count; i++)
                    {
                        if (i > allFormularies.Count && !string.IsNullOrEmpty(_formularyNameSecondPage))
                        {
                            MountFormulariesXmlData(ref formulary, allFormularies);
                        }
                    }

                    // Page i gets piece i, and pages beyond the last piece get an empty value.
                    // Without a second-page form, pieces beyond the existing pages are dropped.
                    for (int i = 0; i < allFormularies.Count; i++)
                    {
                        if (i < obsList.Count)
                        {
                            allFormularies[i].XmlData = allFormularies[i].XmlData.Replace("<value>" + cteObs + "</value>", "<value>" + obsList[i] + "</value>");
                        }
                        else
                        {
                            allFormularies[i].XmlData = allFormularies[i].XmlData.Replace("<value>" + cteObs + "</value>", "<value></value>");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Adds one page, then recurses while that page reports items left and a second-page form
        /// name is set. The first call builds page 1 and each later call builds the following page.
        /// </summary>
        private void MountFormulariesXmlData(ref FormularyCTe formularyCTe, List<FormularyXmlDataCache> allFormularies)
        {
            FormularyXmlDataCache formularyCache = new FormularyXmlDataCache();
            formularyCache.FormularyCTe = formularyCTe;
            formularyCache.XmlData = new StringBuilder();
            allFormularies.Add(formularyCache);

            // Without a second-page form, items beyond the first page's limits are not paged onto
            // further pages here.
            if (MountCTeXmlDataFormulary(ref formularyCache.XmlData, formularyCTe) && !string.IsNullOrEmpty(_formularyNameSecondPage))
            {
                MountFormulariesXmlData(ref formularyCTe, allFormularies);
            }
        }
        /// <summary>
        /// Builds one CT-e page into sb: a page head with one Form entry per copy, then a body with
        /// the page registers, global, additional and logo data, this page's items, and the
        /// automatic fields. Returns true when any item manager returned true, which
        /// MountFormulariesXmlData takes as the signal to build another page.
        /// </summary>
        private bool MountCTeXmlDataFormulary(ref StringBuilder sb, FormularyCTe formulary)
        {
            // Incremented first, so the first page is 1 and CreateFormularyEntry below already
            // sees this page's number when it picks the form name.
            _currentPage++;
            sb.Append("<Formulary>");
            sb.Append("<XMLHead>");

            int totalPrint;

            // Se impressão sequencial, sempre cria apenas uma via no xmldata. 
            if (_convert.SequentialPrint || _convert.IsB2B)
            {
                totalPrint = 1;
            }
            else
            {
                totalPrint = GetTotalPrint(formulary);
            }
            // Each copy adds one Form entry to the head, and all copies share the single body
            // below.
            for (int i = 1; i <= totalPrint; i++)
            {
                CreateFormularyEntry(formulary, ref sb, GetDocumentUser(Path.GetFileName(_convert.FilePath)), GetDocumentTitle(Path.GetFileName(_convert.FilePath)), _contingency, _convert.Printer?.Name, _convert.Printer?.Driver?.Commands);
            }
            sb.Append("</XMLHead>");

            StringBuilder sbFormulario = new StringBuilder();

            sbFormulario.Append(XMLBodyBegin);
            // The total is a placeholder here and is filled in once all pages exist.
            MapFormsRegister("IDE_TOTALPAGES", "{IDE_TOTALPAGES}", sbFormulario);
            MapFormsRegister("IDE_CURRENTPAGE", _currentPage.ToString(), sbFormulario);

            sbFormulario.Append(_globalManager.XmlData);

            sbFormulario.Append(_xmlDataAdditional);

            if (!string.IsNullOrWhiteSpace(_convert.LogoBase64Data))
            {
                MapFormsRegister("LOGOTIPO", _convert.LogoBase64Data, "LOGOTIPO", sbFormulario);
            }

            bool haveCteOriginItem = false;
            bool haveRoadItem = false;
            bool haveDangerousItem = false;
            bool haveWayWaterItem = false;
            switch (_cteType)
            {
                case CTeTypeEnum.Simplificado:
                case CTeTypeEnum.SubstitutoSimplificado:
                    // Page 1 uses the first-page limits; every later page, including pages added
                    // for the observation, uses the second-page limits.
                    int maxItemsCount = _currentPage == 1 ? _maxItemsInFirstPage : _maxItemsInSecondPage;
                    int maxItemsCountDuplex = _currentPage == 1 ? _maxItemsInFirstPageDuplex : _maxItemsInSecondPageDuplex;
                    haveCteOriginItem = _originalDocumentManager.GenerateXmlData(maxItemsCount, sbFormulario, maxItemsCountDuplex);

                    switch (_modalType)
                    {
                        case ModalTypeEnum.Road:
                            int maxNewVehicle = _currentPage == 1 ? _maxNewVehiclesInFirstPage : _maxNewVehiclesInSecondPage;
                            int maxNewVehicleDuplex = _currentPage == 1 ? _maxNewVehiclesInFirstPageDuplex : _maxNewVehiclesInSecondPageDuplex;
                            haveRoadItem = _roadItensManager.GenerateXmlData(maxNewVehicle, sbFormulario, maxNewVehicleDuplex);
                            break;
                        case ModalTypeEnum.WayWater:
                            int maxContainer = _currentPage == 1 ? _maxWayWaterInFirstPage : _maxWayWaterInSecondPage;
                            int maxContainerDuplex = _currentPage == 1 ? _maxWayWaterInFirstPageDuplex : _maxWayWaterInSecondPageDuplex;
                            haveWayWaterItem = _wayWaterItensManager.GenerateXmlData(maxContainer, sbFormulario, maxContainerDuplex, _cteDataVO);
                            break;
                        case ModalTypeEnum.PlaneRoad:
                            int maxDocuments = _currentPage == 1 ? _maxDangerousProductsInFirstPage : _maxDangerousProductsInSecondPage;
                            int maxDocumentsDuplex = _currentPage == 1 ? _maxDangerousProductsInFirstPageDuplex : _maxDangerousProductsInSecondPageDuplex;
                            haveDangerousItem = _dangerousProductsItensManager.GenerateXmlData(maxDocuments, sbFormulario, maxDocumentsDuplex);
                            break;
                    }
                    break;
                default:
                    break;
            }
            sbFormulario.Append(_xmlDataAutomaticFields);
            sbFormulario.Append(XMLBodyEnd);

            sb.Append(sbFormulario);
            sb.Append(XMLFormularyEnd);

            return haveCteOriginItem || haveRoadItem || haveDangerousItem || haveWayWaterItem;
        }
        /// <summary>
        /// Picks the copy count. PrintNumber from additional data wins over everything; otherwise
        /// totalImpressoes replaces the configured total. Contingency and offline emission (tpEmis
        /// "2") replace it only when neither additional value is set, while EPEC replaces it even
        /// when totalImpressoes is set. Example: tpEmis "4", totalImpressoes 3 and form copies 0:
        /// the contingency rule keeps 3, then EPEC gives ContingencyGeneralEPECTotalPrint.
        /// </summary>
        private int GetTotalPrint(FormularyCTe formulary)
        {
            int totalPrint;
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
            if (_printNumberFromDadosAdic == -1 && _isEPEC)
            {
                if (formulary.ContingencyCopiesQuantity > 0)
                {
                    totalPrint = formulary.ContingencyCopiesQuantity;
                }
                else
                {
                    totalPrint = _convert.ContingencyGeneralEPECTotalPrint;
                }
            }
            // tpEmis "2" does not set _contingency, so this check is separate and runs last.
            if (_printNumberFromDadosAdic == -1 && _totalAddPrint == -1 && _cteDataVO.ide.tpEmis.Equals("2"))
            {
                totalPrint = _convert.ContingencyOffLineTotalPrint;
            }
            return totalPrint;
        }
        /// <summary>
        /// Writes one Form entry for a CT-e page. The printer name comes from the contingency or
        /// the normal CT-e printer. A non-blank convertPrinterName wins and keeps the commands
        /// passed in; otherwise the commands come from the same printer as the name. InsertInCold
        /// and IsDanfe are always 1 here.
        /// </summary>
        public void CreateFormularyEntry(FormularyCTe formulary, ref StringBuilder sbXml, string documentUser, string documentTitle, bool inContingency, string convertPrinterName, List<DriverCommand> commands)
        {
            string printerName = inContingency ? _convert.PrinterContingencyCTe?.Name : _convert.PrinterCTe?.Name;

            if (!string.IsNullOrWhiteSpace(convertPrinterName))
            {
                printerName = convertPrinterName;
            }
            else
            {
                commands = inContingency ? _convert.PrinterContingencyCTe?.Driver?.Commands : _convert.PrinterCTe?.Driver?.Commands;
            }

            string rawData = inContingency ? _convert.RawDataContingency : _convert.RawData;
            rawData = GetPrinterCommand(rawData, commands);

            string pjlHeaderFixedValue = GetPrinterCommand(_convert.PjlHeaderCTe, commands);
            string pjlFooterFixedValue = GetPrinterCommand(_convert.PjlFooterCTe, commands);
            // The form name follows _currentPage at the moment of the call, so entries written for
            // page 1 use the first-page file and all others the second-page file.
            var formularyName = _currentPage == 1 ? _formularyNameFirstPage : _formularyNameSecondPage;
            var formularyValidated = ValidateFormularyName(Path.GetFileNameWithoutExtension(formularyName));

            sbXml.Append("<Form name=\"" + formularyValidated + "\">");
            sbXml.Append("<PrinterName>" + printerName + "</PrinterName>");
            sbXml.Append("<RawData>" + rawData + "</RawData>");
            sbXml.Append("<InsertInCold>1</InsertInCold>");
            sbXml.Append("<IsDanfe>1</IsDanfe>");
            sbXml.Append("<DocumentUser>" + documentUser + "</DocumentUser>");
            sbXml.Append("<DocumentTitle>" + documentTitle + "</DocumentTitle>");
            sbXml.Append("<pjlHeaderData>" + pjlHeaderFixedValue + "</pjlHeaderData>");
            sbXml.Append("<pjlFooterData>" + pjlFooterFixedValue + "</pjlFooterData>");
            if (!string.IsNullOrEmpty(_convert.WaterMark))
            {
                sbXml.Append("<WaterMark>" + _convert.WaterMark + "</WaterMark>");
            }
            // These automatic fields come from the form's configuration, separately from the
            // automatic-field registers in the body.
            sbXml.Append(FillAutomaticFields(formulary.Config.AutomaticFields));
            sbXml.Append("</Form>");
        }

        /// <summary>
        /// Writes one Form entry for an extra document's form. It uses that form's own printers,
        /// raw data, PJL values and flags instead of the CT-e settings, and writes no watermark.
        /// </summary>
        public void CreateFormularyEntry(FormularyDefault formulary, ref StringBuilder sbXml, string documentUser, string documentTitle, bool inContingency, string convertPrinterName, List<DriverCommand> commands)
        {
            string printerName = inContingency ? formulary.PrinterContingency?.Name : formulary.Printer?.Name;

            if (!string.IsNullOrWhiteSpace(convertPrinterName))
            {
                printerName = convertPrinterName;
            }
            else
            {
                commands = inContingency ? formulary.PrinterContingency?.Driver?.Commands : formulary.Printer?.Driver?.Commands;
            }

            // When no commands were found, the form's normal printer supplies both name and
            // commands, replacing even a name given in convertPrinterName. For example, a
            // contingency printer with no driver falls back to the normal printer.
            if (commands == null)
            {
                printerName = formulary.Printer?.Name;
                commands = formulary.Printer?.Driver?.Commands;
            }

            string rawData = inContingency ? formulary.RawDataContingency : formulary.RawData;
            rawData = GetPrinterCommand(rawData, commands);

            string pjlHeaderFixedValue = GetPrinterCommand(formulary.PjlHeaderData, commands);
            string pjlFooterFixedValue = GetPrinterCommand(formulary.PjlFooterData, commands);
            var formularyValidated = ValidateFormularyName(Path.GetFileNameWithoutExtension(formulary.Path));

            sbXml.Append("<Form name=\"" + formularyValidated + "\">");
            sbXml.Append("<PrinterName>" + printerName + "</PrinterName>");
            sbXml.Append("<RawData>" + rawData + "</RawData>");
            sbXml.Append("<InsertInCold>" + (formulary.InsertInCold ? "1" : "0") + "</InsertInCold>");
            sbXml.Append("<IsDanfe>" + (formulary.IsDanfe ? "1" : "0") + "</IsDanfe>");
            sbXml.Append("<DocumentUser>" + documentUser + "</DocumentUser>");
            sbXml.Append("<DocumentTitle>" + documentTitle + "</DocumentTitle>");
            sbXml.Append("<pjlHeaderData>" + pjlHeaderFixedValue + "</pjlHeaderData>");
            sbXml.Append("<pjlFooterData>" + pjlFooterFixedValue + "</pjlFooterData>");
            sbXml.Append(FillAutomaticFields(formulary.AutomaticFields));
            sbXml.Append("</Form>");
        }

        /// <summary>
        /// Returns the name unchanged unless it contains both brackets and a base form is set. The
        /// greedy pattern replaces everything from the first '[' to the last ']': "CTe[A4]" with
        /// base form "Laser" gives "CTeLaser", and "a[x]b[y]" gives "a" followed by the base form.
        /// </summary>
        private string ValidateFormularyName(string formPath)
        {
            if (!formPath.Contains("[") || !formPath.Contains("]") || string.IsNullOrEmpty(_baseForm))
            {
                return formPath;
            }

            Regex regex = new Regex(@"(\[.*\])");
            var strOut = regex.Replace(formPath, _baseForm);

            return strOut;
        }
        /// <summary>
        /// Builds register text for each automatic field in the parameters, then applies the
        /// escaping extension to the assembled text as a whole.
        /// </summary>
        private void IntegrateAutomaticFields()
        {
            StringBuilder sb = new StringBuilder();
            foreach (AutomaticField field in _convert.AutomaticFields)
            {
                MapFormsRegister(field.Name, field.Value, sb);
            }
            _xmlDataAutomaticFields = sb.ToString().ReplaceCharactersInXML();
        }
        /// <summary>
        /// Renders only the "normal" additional fields, each with its data type when set, and
        /// leaves an empty fragment when there are none. Module-keyed lists stay in _additionals
        /// for the original-document manager.
        /// </summary>
        private void generateAdditionals()
        {
            _xmlDataAdditional = string.Empty;
            if (_additionals == null)
            {
                return;
            }
            List<AdditionalField> additionals;
            if (_additionals.TryGetValue(NormalAdditional, out additionals))
            {
                StringBuilder sb = new StringBuilder();
                foreach (AdditionalField field in additionals)
                {
                    MapFormsRegister(field.Name, field.Value, field.DataType, sb);
                }
                _xmlDataAdditional = sb.ToString();
            }
        }
        /// <summary>
        /// Reads AddDataXml into _additionals. Each child of the root becomes a field named
        /// DADOSADIC_ plus its local name, with its text as value. A dadosAdicCodigoBarra child
        /// becomes one field whose name comes from its campo text, value from codigo and data type
        /// from tipo. Fields are filed under a key when their closing tag is read, and
        /// DADOSADIC_totalImpressoes also sets _totalAddPrint.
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
            bool isDadosAdicCodigoBarra = false;
            bool isReadingCampo = false;
            bool isReadingCodigo = false;
            bool isReadingTipo = false;
            // Without additional-data XML the dictionary stays empty after the clear above.
            if (!string.IsNullOrEmpty(_convert.AddDataXml))
            {
                StringReader stringReader = new StringReader(_convert.AddDataXml);
                using (XmlReader reader = XmlReader.Create(stringReader))
                {
                    AdditionalField currAdditional = null;
                    while (reader.Read())
                    {
                        if (reader.Depth == 0)
                        {
                            continue;
                        }
                        switch (reader.NodeType)
                        {
                            case XmlNodeType.Element:
                                // Inside the barcode block, child elements only raise a flag
                                // saying which text comes next.
                                if (reader.LocalName == "dadosAdicCodigoBarra")
                                {
                                    isDadosAdicCodigoBarra = true;
                                    currAdditional = new AdditionalField();
                                }
                                else if (isDadosAdicCodigoBarra)
                                {
                                    switch (reader.LocalName)
                                    {
                                        case "campo":
                                            isReadingCampo = true;
                                            break;
                                        case "codigo":
                                            isReadingCodigo = true;
                                            break;
                                        case "tipo":
                                            isReadingTipo = true;
                                            break;
                                    }
                                }
                                else
                                {
                                    currAdditional = new AdditionalField();
                                    currAdditional.Name = $"DADOSADIC_{reader.LocalName}";
                                }
                                break;
                            case XmlNodeType.Text:
                                if (isDadosAdicCodigoBarra)
                                {
                                    if (isReadingCampo)
                                    {
                                        // The campo text replaces the name, so the field is filed
                                        // under DADOSADIC_ plus that text.
                                        currAdditional.Name = $"DADOSADIC_{reader.Value.ReplaceCharactersInXML()}";
                                    }
                                    else if (isReadingCodigo)
                                    {
                                        currAdditional.Value = reader.Value.ReplaceCharactersInXML();
                                    }
                                    else if (isReadingTipo)
                                    {
                                        currAdditional.DataType = reader.Value.ReplaceCharactersInXML();
                                    }
                                }
                                else
                                {
                                    currAdditional.Value = reader.Value.ReplaceCharactersInXML();
                                }
                                break;
                            case XmlNodeType.EndElement:
                                // The closing tag of the block clears the flag first, so this same
                                // EndElement reaches the else branch below and files the barcode
                                // field.
                                if (reader.LocalName == "dadosAdicCodigoBarra")
                                {
                                    isDadosAdicCodigoBarra = false;
                                }
                                if (isDadosAdicCodigoBarra)
                                {
                                    switch (reader.LocalName)
                                    {
                                        case "campo":
                                            isReadingCampo = false;
                                            break;
                                        case "codigo":
                                            isReadingCodigo = false;
                                            break;
                                        case "tipo":
                                            isReadingTipo = false;
                                            break;
                                    }
                                }
                                else
                                {
                                    // This branch is also reached for the closing tag of every
                                    // plain field. With a dot and no "_INF." in the name, the key
                                    // is the text after the first dot padded to five:
                                    // DADOSADIC_item.7 goes under "00007", and a suffix of five or
                                    // more characters is kept as it is. Names containing "_INF."
                                    // and names without a dot go to "normal".
                                    string additionalProcessKey = NormalAdditional;
                                    int moduleIndex = currAdditional.Name.IndexOf(".");
                                    int totalPrintIndex = currAdditional.Name.IndexOf("_INF.");
                                    // totalImpressoes is checked only for names without a module
                                    // suffix. A non-numeric value resets _totalAddPrint to -1, a
                                    // numeric one stays as TryParse set it, and an empty value
                                    // leaves it unchanged. The field is still stored like any
                                    // other.
                                    if (moduleIndex != -1 && totalPrintIndex == -1)
                                    {
                                        additionalProcessKey = currAdditional.Name.Substring(moduleIndex += 1);
                                        additionalProcessKey = additionalProcessKey.PadLeft(5, '0');
                                    }
                                    else if (currAdditional.Name.Equals("DADOSADIC_totalImpressoes") && !string.IsNullOrEmpty(currAdditional.Value) && !int.TryParse(currAdditional.Value, out _totalAddPrint))
                                    {
                                        _totalAddPrint = -1;
                                    }
                                    List<AdditionalField> listToAdd;
                                    if (!_additionals.TryGetValue(additionalProcessKey, out listToAdd))
                                    {
                                        listToAdd = new List<AdditionalField>();
                                        _additionals[additionalProcessKey] = listToAdd;
                                    }
                                    // HTML character handling runs on the value just before it is
                                    // stored, for plain and barcode fields alike.
                                    currAdditional.Value = UpdateCaractereHtmlFromDataAdditional(currAdditional.Value);
                                    listToAdd.Add(currAdditional);
                                }
                                break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Derives the run's modes from _cteDataVO and the additional data. It must follow the
        /// global manager's Execute and come before everything that reads the type, modal, forms or
        /// copy settings.
        /// </summary>
        private void LoadGlodalDefinitions()
        {
            _contingency = _cteDataVO.ide.tpEmis.Equals("4") || _cteDataVO.ide.tpEmis.Equals("5");
            _isEPEC = _cteDataVO.ide.tpEmis.Equals("4");
            _modalType = GetModalType();
            if (_modalType == ModalTypeEnum.Road)
            {
                _roadModality = GetRoadModality();
            }
            else if (_modalType == ModalTypeEnum.PlaneRoad)
            {
                _planeModality = GetPlaneModality();
            }
            // Convert.ToInt32 throws when tpCTe or tpServ is not numeric, and turns a null value
            // into 0.
            _cteType = (CTeTypeEnum)Convert.ToInt32(_cteDataVO.ide.tpCTe);
            _tpServ = (CTeTpServEnum)Convert.ToInt32(_cteDataVO.ide.tpServ);

            // Relies on the contingency flag, modal, road or plane modality and type set just
            // above.
            SetFormularySettings();
            if (!string.IsNullOrEmpty(_convert.AddDataXml))
            {
                // Parsed only when one of the two tags appears literally. Otherwise _baseForm
                // keeps its current value: null after an earlier Execute on this instance, empty
                // before the first.
                if (_convert.AddDataXml.Contains(@"<PrintNumber>") || _convert.AddDataXml.Contains(@"<BaseForm>"))
                {
                    XDocument doc = XDocument.Parse(_convert.AddDataXml);

                    var printNumber = doc.FindElement("PrintNumber").ValueOrDefault();
                    if (!string.IsNullOrWhiteSpace(printNumber))
                    {
                        // Values below 1 leave the default -1, so GetTotalPrint ignores them; a
                        // non-numeric value throws.
                        _printNumberFromDadosAdic = Convert.ToInt32(printNumber) < 1 ? -1 : Convert.ToInt32(printNumber);
                    }

                    var baseForm = doc.FindElement("BaseForm").ValueOrDefault();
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
        /// Any dangerous-goods entry in the air modal makes the cargo Dangerous, which selects a
        /// different form in SetFormularySettings.
        /// </summary>
        private PlaneModalityEnum GetPlaneModality()
        {
            PlaneModalityEnum planeModality = PlaneModalityEnum.Air;
            if (_cteDataVO.infModal.aereo.peri.Count != 0)
            {
                planeModality = PlaneModalityEnum.Dangerous;
            }
            return planeModality;
        }
        /// <summary>
        /// Maps ide.modal "01", "02" and "03" to the three modals paged here. Any other code,
        /// including one without the leading zero, gives Unknown, for which no form settings or
        /// item manager apply.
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
                default:
                    return ModalTypeEnum.Unknown;
            }
        }
        /// <summary>
        /// Returns Burden for every CT-e, so the road branch of SetFormularySettings always uses
        /// the Burden sub-form.
        /// </summary>
        public RoadModalityCTe400Enum GetRoadModality()
        {
            return RoadModalityCTe400Enum.Burden;
        }
        /// <summary>
        /// Chooses form file names and per-page limits from the configured form for simplified
        /// documents, by modal. Within a branch, sub-form values override the general ones when the
        /// sub-form's file names are set, and a branch throws when none of its file names are set.
        /// Other document types and unknown modals leave all these fields as they were.
        /// </summary>
        private void SetFormularySettings()
        {
            FormularyCTe formulary = (_contingency == true && _convert.ContingencyFormularyCTe?.Id > 0) ? _convert.ContingencyFormularyCTe : _convert.FormularyCTe;
            switch (_cteType)
            {
                case CTeTypeEnum.Simplificado:
                case CTeTypeEnum.SubstitutoSimplificado:
                    switch (_modalType)
                    {
                        case ModalTypeEnum.Road:
                            // General road values are read first. The Burden sub-form then
                            // replaces the first name when set, and the second name and its limits
                            // only when its second name is set.
                            _formularyNameFirstPage = formulary.RoadModal.FileNameFirstPage ?? string.Empty;
                            _formularyNameSecondPage = formulary.RoadModal.FileNameSecondPage;
                            _maxItemsInSecondPage = formulary.RoadModal.DocOriginNumberItemsSecondPage;
                            _maxItemsInSecondPageDuplex = formulary.RoadModal.DocOriginNumberItemsSecondPageDuplex;
                            if (_roadModality == RoadModalityCTe400Enum.Burden)
                            {
                                if (string.IsNullOrEmpty(formulary.RoadModal300.Burden.FileNameFirstPage) && string.IsNullOrEmpty(formulary.RoadModal300.Burden.FileNameSecondPage))
                                {
                                    throw new Exception("Formulario Carga 3.00/4.00 não cadastrado");
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(formulary.RoadModal300.Burden.FileNameFirstPage))
                                    {
                                        _formularyNameFirstPage = formulary.RoadModal300.Burden.FileNameFirstPage;
                                    }
                                    if (!string.IsNullOrEmpty(formulary.RoadModal300.Burden.FileNameSecondPage))
                                    {
                                        _maxItemsInSecondPage = formulary.RoadModal300.Burden.DocOriginNumberItemsSecondPage;
                                        _maxItemsInSecondPageDuplex = formulary.RoadModal300.Burden.DocOriginNumberItemsSecondPageDuplex;
                                        _formularyNameSecondPage = formulary.RoadModal300.Burden.FileNameSecondPage;
                                    }
                                }
                                // First-page limits always come from the Burden sub-form,
                                // whichever names it has.
                                _maxItemsInFirstPage = formulary.RoadModal300.Burden.DocOriginNumberItemsFirstPage;
                                _maxItemsInFirstPageDuplex = formulary.RoadModal300.Burden.DocOriginNumberItemsFirstPageDuplex;
                            }
                            break;
                        case ModalTypeEnum.PlaneRoad:
                            _formularyNameFirstPage = formulary.PlaneRoadModal.FileNameFirstPage ?? string.Empty;
                            _formularyNameSecondPage = formulary.PlaneRoadModal.FileNameSecondPage;
                            _maxItemsInSecondPage = formulary.PlaneRoadModal.DocOriginNumberItemsSecondPage;
                            _maxItemsInSecondPageDuplex = formulary.PlaneRoadModal.DocOriginNumberItemsSecondPageDuplex;
                            // The air branches follow the road pattern: general plane values
                            // first, then the dangerous sub-form overrides them for dangerous
                            // cargo.
                            switch (_planeModality)
                            {
                                case PlaneModalityEnum.Air:
                                    if (string.IsNullOrEmpty(formulary.PlaneRoadModal.FileNameFirstPage) && string.IsNullOrEmpty(formulary.PlaneRoadModal.FileNameSecondPage))
                                    {
                                        throw new Exception("Formulario 3.00/4.00 Aeroviário não cadastrado");
                                    }
                                    else
                                    {
                                        if (!string.IsNullOrEmpty(formulary.PlaneRoadModal.FileNameFirstPage))
                                        {
                                            _formularyNameFirstPage = formulary.PlaneRoadModal.FileNameFirstPage;
                                        }
                                        if (!string.IsNullOrEmpty(formulary.PlaneRoadModal.FileNameSecondPage))
                                        {
                                            _maxItemsInSecondPage = formulary.PlaneRoadModal.DocOriginNumberItemsSecondPage;
                                            _maxItemsInSecondPageDuplex = formulary.PlaneRoadModal.DocOriginNumberItemsSecondPageDuplex;
                                            _formularyNameSecondPage = formulary.PlaneRoadModal.FileNameSecondPage;
                                        }
                                    }
                                    _maxItemsInFirstPage = formulary.PlaneRoadModal.DocOriginNumberItemsFirstPage;
                                    _maxItemsInFirstPageDuplex = formulary.PlaneRoadModal.DocOriginNumberItemsFirstPageDuplex;
                                    break;
                                case PlaneModalityEnum.Dangerous:
                                    if (string.IsNullOrEmpty(formulary.PlaneRoadModal.DangerousBurden.FileNameFirstPage) && string.IsNullOrEmpty(formulary.PlaneRoadModal.DangerousBurden.FileNameSecondPage))
                                    {
                                        throw new Exception("Formulario 3.00/4.00 Aeroviário Perigoso não cadastrado");
                                    }
                                    else
                                    {
                                        if (!string.IsNullOrEmpty(formulary.PlaneRoadModal.DangerousBurden.FileNameFirstPage))
                                        {
                                            _formularyNameFirstPage = formulary.PlaneRoadModal.DangerousBurden.FileNameFirstPage;
                                        }
                                        if (!string.IsNullOrEmpty(formulary.PlaneRoadModal.DangerousBurden.FileNameSecondPage))
                                        {
                                            _maxItemsInSecondPage = formulary.PlaneRoadModal.DangerousBurden.DocOriginNumberItemsSecondPage;
                                            _maxItemsInSecondPageDuplex = formulary.PlaneRoadModal.DangerousBurden.DocOriginNumberItemsSecondPageDuplex;
                                            _formularyNameSecondPage = formulary.PlaneRoadModal.DangerousBurden.FileNameSecondPage;
                                        }
                                    }
                                    _maxItemsInFirstPage = formulary.PlaneRoadModal.DangerousBurden.DocOriginNumberItemsFirstPage;
                                    _maxItemsInFirstPageDuplex = formulary.PlaneRoadModal.DangerousBurden.DocOriginNumberItemsFirstPageDuplex;

                                    // Dangerous-product limits are set only here, and other modals
                                    // leave them untouched.
                                    _maxDangerousProductsInFirstPage = formulary.PlaneRoadModal.DangerousBurden.DangerousProductsNumberItemsFirstPage;
                                    _maxDangerousProductsInFirstPageDuplex = formulary.PlaneRoadModal.DangerousBurden.DangerousProductsNumberItemsFirstPageDuplex;

                                    _maxDangerousProductsInSecondPage = formulary.PlaneRoadModal.DangerousBurden.DangerousProductsNumberItemsSecondPage;
                                    _maxDangerousProductsInSecondPageDuplex = formulary.PlaneRoadModal.DangerousBurden.DangerousProductsNumberItemsSecondPageDuplex;
                                    break;
                            }
                            break;
                        case ModalTypeEnum.WayWater:
                            // The waterway branch has no sub-form: every name and limit comes from
                            // WayWaterModal, and an empty second name means no further pages.
                            if (string.IsNullOrEmpty(formulary.WayWaterModal.FileNameFirstPage) && string.IsNullOrEmpty(formulary.WayWaterModal.FileNameSecondPage))
                            {
                                throw new Exception("Formulario 3.00/4.00 Aquaviário não cadastrado");
                            }
                            else
                            {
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
                            }
                            break;

                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Writes one register: tag and value appended as given, with no escaping, an optional
        /// datatype element, and a line break.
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
            // Execute's insertion before the body end and VerifyCpnjCpf's removal both rely on
            // this trailing line break.
            sb.Append(Environment.NewLine);
        }
        /// <summary>
        /// Writes a register without a datatype element.
        /// </summary>
        private void MapFormsRegister(string tag, string value, StringBuilder sb)
        {
            MapFormsRegister(tag, value, null, sb);
        }
    }
}

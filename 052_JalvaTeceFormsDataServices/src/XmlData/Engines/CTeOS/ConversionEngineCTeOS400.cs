/*
 * Converts one CTe-OS XML document into the print data string stored back in the parameters'
 * XmlData. Execute resets per-run state and has the global manager parse the CTe. It then derives
 * the emission, type and service settings, page limits and copy counts, and loads the
 * additional-data and extra-document side XML. Next it builds one Formulary block per CTe page,
 * recursing while original-document items overflow, then repeats the page set for sequential
 * copies and appends extra-document formularies. It wraps them in Groups and fills in the total
 * page count. Every later method reads fields set earlier in Execute, so the call order inside
 * Execute matters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using JalvaTec.eForms.DataServices.XmlData.Caches;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeOS400;
using JalvaTec.eForms.DataServices.XmlData.Managers.CTeOS400;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Documents;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.Managers;
using System.Threading;

namespace JalvaTec.eForms.DataServices.XmlData.Engines.CTeOS
{
    public class ConversionEngineCTeOS400 : AbstractConvertXmlToXmlDataEngine
    {
        #region Private Read Only Vars
        
        /// <summary>
        /// Key of the _additionals bucket for fields whose name has no column suffix;
        /// generateAdditionals renders only this bucket onto every page, while other buckets go to
        /// the original document manager.
        /// </summary>
        private static string NormalAdditional = "normal";
        private readonly IDictionary<string, MaskTypeEnum> _maskedFields = CTeOS400Mapper.MaskedFields;
        #endregion

        #region Private Vars
        private IDictionary<string, FormatField> _formatFields;
        /// <summary>
        /// Set by Execute from the cast parameters; the other methods read it, so none of them work
        /// before Execute has run.
        /// </summary>
        private CTeOSXmlDataParameters _convert;
        /// <summary>
        /// Additional fields bucketed by root tag: "normal" or a five-digit zero-padded suffix
        /// taken after the first dot of the field name.
        /// </summary>
        private IDictionary<string, List<AdditionalField>> _additionals;
        /// <summary>
        /// Register fragments built once per run and appended to the body of every CTe page and
        /// every extra-document page.
        /// </summary>
        private string _xmlDataAdditional;
        private string _xmlDataAutomaticFields;
        private CTeOSOriginalDocumentManager400 _originalDocumentManager;
        private CTeOSXmlDataManager400 _globalManager;
        private CTeOS_400_infCTe_VO _cteDataVO;
        private List<NFeDocument> _otherDocuments;
        /// <summary>
        /// Reset to 0 by Execute and incremented once per CTe page built. After mounting it equals
        /// the CTe page count that replaces the total-pages placeholder. It also picks the first-
        /// or second-page form name in CreateFormularyEntry.
        /// </summary>
        private int _currentPage;
        /// <summary>
        /// True for tpEmis 4 or 5; _isEPEC is true only for 4 and overrides every other copy count.
        /// </summary>
        private bool _contingency;
        private bool _isEPEC;
        private ModalTypeEnum _ModalTypeEnum;
        private RoadModalityCTeOS400Enum _roadModality;
        private CTeTypeEnum _CTeTypeEnum;
        private CTeTpServEnum _tpServ;
        /// <summary>
        /// Per-page limits on original-document items, read from the chosen formulary's road modal
        /// settings; the first-page pair applies when _currentPage is 1, the second-page pair
        /// afterwards.
        /// </summary>
        private int _maxItemsInFirstPage;
        private int _maxItemsInSecondPage;
        private int _maxItemsInFirstPageDuplex;
        private int _maxItemsInSecondPageDuplex;
        /// <summary>
        /// -1 means "not given". Copy count precedence is PrintNumber from the additional data,
        /// then DADOSADIC_totalImpressoes, then the parameters' TotalPrint.
        /// </summary>
        private int _totalAddPrint = -1;
        private int _printNumberFromDadosAdic = -1;
        /// <summary>
        /// Replaces a bracketed span in form names via ValidateFormularyName; Execute sets it to
        /// null at the end, and both null and empty disable the replacement.
        /// </summary>
        private string _baseForm = string.Empty;
        #endregion

        #region Private Readonly Const

        /// <summary>
        /// Placeholder written into each CTe page by MountCTeXmlDataFormulary. It matches the exact
        /// text MapFormsRegister emits for value "{IDE_TOTALPAGES}", so the final Replace can swap
        /// in the page count once all pages exist.
        /// </summary>
        private static readonly string TotalPagesEmptyConst = "<value>{IDE_TOTALPAGES}</value>";

        private static readonly string TotalPagesFilledConst = "<value>{0}</value>";

        #endregion
        private string _formularyNameFirstPage = string.Empty;
        private string _formularyNameSecondPage = string.Empty;

        /// <summary>
        /// Both managers receive this engine and the same ConvertCodesToString flag.
        /// </summary>
        public ConversionEngineCTeOS400(log4net.ILog log, bool convertCodesToStr)
        {
            this.Log = log;
            _originalDocumentManager = new CTeOSOriginalDocumentManager400(this);
            _globalManager = new CTeOSXmlDataManager400(this);
            _originalDocumentManager.ConvertCodesToString = convertCodesToStr;
            _globalManager.ConvertCodesToString = convertCodesToStr;
        }
        public override void Execute(AbstractXmlDataParameters convert)
        {
            var builder = new StringBuilder();
            _convert = (CTeOSXmlDataParameters)convert;
            // Fails before any per-run state is touched, so a missing print configuration leaves
            // the engine as it was.
            if (_convert.FormatFields == null)
            {
                throw new ArgumentException("Formatação de campo não está configurado na aba \"Impressão\"", "FormatFields");
            }
            _formatFields = _convert.FormatFields.FormatFieldsCollection;
            // Counters are reset here so values parsed in an earlier Execute on the same instance
            // do not carry into this run.
            _currentPage = 0;
            _totalAddPrint = -1;
            _printNumberFromDadosAdic = -1;
            // The CTe must be parsed before CteData is read and before LoadGlodalDefinitions uses
            // it.
            _globalManager.Execute(convert.XmlDocument, _convert.IsAmbienteCentral);
            _cteDataVO = _globalManager.CteData;
            LoadGlodalDefinitions();
            LoadAdditionals();
            // Needs LoadAdditionals first, since it renders the "normal" bucket filled there.
            generateAdditionals();
            // Only Normal and Substituto CTe types carry original documents. For other types the
            // manager is not run, and MountCTeXmlDataFormulary never asks for a second page.
            switch (_CTeTypeEnum)
            {
                case CTeTypeEnum.Normal:
                case CTeTypeEnum.Substituto:
                    _originalDocumentManager.Execute(convert.XmlDocument, _additionals, _tpServ, _convert.HideRemDocuments);
                    break;
            }
            IntegrateAutomaticFields();
            LoadDocuments();
            // Same selection rule as SetFormularySettings: the contingency formulary is used only
            // in contingency and when it exists with a positive Id, since a null formulary makes
            // the comparison false.
            var formulary = _contingency && _convert.ContingencyFormularyCTeOS?.Id > 0 ? _convert.ContingencyFormularyCTeOS : _convert.FormularyCTeOS;
            MountXmlDataGroupAndFormulary(ref builder, ref formulary, _convert.Formulary);
            var xmlDataFromBuilder = builder.ToString();

            // The assembled string is handed to the base class's ForEachPage with VerifyCpnjCpf as
            // the per-page callback.
            _convert.XmlData = ForEachPage(xmlDataFromBuilder, VerifyCpnjCpf);
            _baseForm = null;
        }

        /// <summary>
        /// For each party, when the first occurrence of its CNPJ tag has a non-empty value, drops
        /// the whole REM_CPF-style register and the second REM_CPFCNPJ-style register, keeping the
        /// first. Example: for REM_CNPJ it looks up "REM_CPF" and "REM_CPFCNPJ". A tag found at
        /// index 0 is not treated as found.
        /// </summary>
        private string VerifyCpnjCpf(string xml)
        {
            var tags = new List<string>();

            tags.Add("REM_CNPJ");
            tags.Add("EXPED_CNPJ");
            tags.Add("RECEB_CNPJ");
            tags.Add("DEST_CNPJ");

            foreach (string tag in tags)
            {
                var cnpjIndex = xml.IndexOf(tag);
                if (cnpjIndex > 0)
                {
                    // 7 is the length of "<value>", so the start index points at the value text;
                    // both searches begin at the tag position, so the first value after the tag is
                    // taken.
                    int indexValStart = xml.IndexOf("<value>", cnpjIndex) + 7;
                    int indexValEnd = xml.IndexOf("</value>", cnpjIndex);
                    var cnpjValue = xml.Substring(indexValStart, indexValEnd - indexValStart);
                    if (!String.IsNullOrEmpty(cnpjValue))
                    {
                        var cpfIndex = xml.IndexOf("<register><attribute>" + tag.Replace("CNPJ", "CPF") + "</attribute>");
                        if (cpfIndex != -1)
                        {
                            // 11 is the length of "</register>". The extra 2 in the Remove length
                            // cover the line break MapFormsRegister writes after each register
                            // when Environment.NewLine is "\r\n".
                            int endIndex = xml.IndexOf("</register>", cpfIndex) + 11;
                            xml = xml.Remove(cpfIndex, endIndex - cpfIndex + 2);
                        }
                        cpfIndex = xml.IndexOf("<register><attribute>" + tag.Replace("CNPJ", "CPFCNPJ") + "</attribute>");
                        if (cpfIndex != -1)
                        {
                            // The search restarts one past the first match, so only a second
                            // occurrence is removed and the first stays.
                            cpfIndex = xml.IndexOf("<register><attribute>" + tag.Replace("CNPJ", "CPFCNPJ") + "</attribute>", cpfIndex + 1);
                            if (cpfIndex != -1)
                            {
                                int endIndex = xml.IndexOf("</register>", cpfIndex) + 11;
                                xml = xml.Remove(cpfIndex, endIndex - cpfIndex + 2);
                            }
                        }
                    }
                }
            }
            return xml;
        }

        /// <summary>
        /// Parses DocumentsXml into extra documents: the root is skipped, each depth-1 element is
        /// one document, and deeper elements become its fields. The "formulario" field names the
        /// formulary to print it on. Any parse failure discards every document read so far, so
        /// either all or none print.
        /// </summary>
        private void LoadDocuments()
        {
            if (_otherDocuments != null) _otherDocuments.Clear();
            else _otherDocuments = new List<NFeDocument>();

            if (!String.IsNullOrEmpty(_convert.DocumentsXml))
            {
                var reader = new StringReader(_convert.DocumentsXml);
                AdditionalField field = null;
                NFeDocument document = null;

                try
                {
                    using (var xml = System.Xml.XmlReader.Create(reader))
                    {
                        while (xml.Read())
                        {
                            if (xml.Depth == 0)
                                continue;
                            switch (xml.NodeType)
                            {
                                case System.Xml.XmlNodeType.Element:
                                    if (xml.Depth == 1)
                                    {
                                        // Each depth-1 element starts a new document; its fields
                                        // and barcodes attach to this instance until its end tag
                                        // adds it to the list.
                                        document = new NFeDocument();
                                    }
                                    else if (xml.LocalName.Equals("codigobarra"))
                                    {
                                        var barcode = new NFeDocumentoBarCode();
                                        // ReadElementString throws when the next element's name
                                        // differs, so the children must appear in the order campo,
                                        // codigo, tipo. MoveToContent leaves the reader on the
                                        // closing codigobarra tag, which the loop's next Read
                                        // steps over, so the EndElement branch does not see it.
                                        xml.ReadStartElement();
                                        barcode.Field = xml.ReadElementString("campo");
                                        barcode.BarCode = xml.ReadElementString("codigo");
                                        barcode.Kind = xml.ReadElementString("tipo");
                                        xml.MoveToContent();
                                        document.BarCodes.Add(barcode);
                                        break;
                                    }
                                    else
                                    {
                                        field = new AdditionalField();
                                        field.Name = xml.LocalName;
                                    }
                                    break;
                                case System.Xml.XmlNodeType.Text:
                                    // Text applies to the field opened by the latest element; both
                                    // extensions run in sequence on the value.
                                    field.Value = xml.Value.ReplaceCharactersInXML();
                                    field.Value = field.Value.ReplaceHtmlCharacters();
                                    break;
                                case System.Xml.XmlNodeType.EndElement:
                                    if (xml.Depth == 1)
                                    {
                                        _otherDocuments.Add(document);
                                    }
                                    else
                                    {
                                        // "formulario" selects the formulary and is not kept as a
                                        // printable field.
                                        if (field.Name.Equals("formulario"))
                                        {
                                            document.Formulary = field.Value;
                                        }
                                        else
                                        {
                                            document.Additionals.Add(field);
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Clearing here means a document added before the failure is not printed
                    // either; the log carries the infCte Id to identify the CTe.
                    _otherDocuments.Clear();
                    var elementInfctena = _convert.XmlDocument.FindElement("infCte", true);
                    string chaveCTeQueTentou = elementInfctena != null ? elementInfctena.FindAttribute("Id").ValueOrDefault() : string.Empty;
                    var message = "Problema ao ler as informações dos demais formulários no CTe: {0}.\nDados do formulário:\n{1}\nDetalhes do problema:\n{2}";
                    Log.ErrorFormat(message, chaveCTeQueTentou, _convert.DocumentsXml, ex.Message);
                }
            }
        }

        /// <summary>
        /// Returns the first formulary that is flagged RuntimeChoiced and whose InitialTag equals
        /// the key, or null when none match.
        /// </summary>
        private FormularyDefault FindFormulary(string formKey, IList<FormularyDefault> formularies)
        {
            FormularyDefault formFound = null;

            foreach (FormularyDefault form in formularies)
            {
                if (!form.RuntimeChoiced)
                    continue;
                if (!form.InitialTag.Equals(formKey))
                    continue;
                formFound = form;
                break;
            }
            return formFound;
        }

        #region Show Xml Data
        /// <summary>
        /// Builds one Formulary block for an extra document, printed on the runtime-chosen
        /// formulary whose initial tag matches. It is skipped with a log entry when none match, or
        /// when that formulary is marked NotPrint and the check is enabled. These pages carry no
        /// page-number registers and do not advance _currentPage.
        /// </summary>
        private void MountOtherDocuments(NFeDocument document, IList<FormularyDefault> formularies, List<FormularyXmlDataCache> allFormularies)
        {
            FormularyDefault form = FindFormulary(document.Formulary, formularies);
            if (form == null)
            {
                string message = "Não foi possível imprimir o documento adicional para o job {0}, porque a tag inicial do formulário cadastrado no job não coincide com o valor '{1}' passado junto no CTe.";
                Log.ErrorFormat(message, _convert.JobName, document.Formulary);
                return;
            }
            if (_convert.VerifyNotPrintFormulary && form.NotPrint)
            {
                Log.ErrorFormat("Não será gerado XMLDATA do documento adicional para o job {0}, porque o formulário {1} cadastrado no job está configurado para não ser impresso", _convert.JobName, form.Path);
                return;
            }
            var currentForm = new FormularyXmlDataCache();
            currentForm.Formulary = form;
            currentForm.XmlData = new StringBuilder();
            // The cache entry is added before content is appended; the builder is the same object,
            // so the text written below ends up in the entry.
            allFormularies.Add(currentForm);
            var sbXml = currentForm.XmlData;

            sbXml.Append("<Formulary>");
            sbXml.Append("<XMLHead>");
            // B2B prints a single entry; otherwise the formulary's own TotalPrint sets how many
            // Form entries go into the head.
            int totalPrint = _convert.IsB2B ? 1 : form.TotalPrint;
            for (int currentPrint = 1; currentPrint <= totalPrint; currentPrint++)
            {
                CreateFormularyEntry(form, ref sbXml, GetDocumentUser(Path.GetFileName(_convert.FilePath)), GetDocumentTitle(Path.GetFileName(_convert.FilePath)), _contingency, _convert.Printer?.Name, _convert.Printer?.Driver?.Commands);
            }
            sbXml.Append("</XMLHead>");
            sbXml.Append(XMLBodyBegin);
            if (!string.IsNullOrWhiteSpace(_convert.LogoBase64Data))
            {
                MapFormsRegister("LOGOTIPO", _convert.LogoBase64Data, "LOGOTIPO", sbXml);
            }
            foreach (var barCode in document.BarCodes)
            {
                // Barcodes carry their kind as the register datatype, while plain fields get no
                // datatype; both use the DOCUMENTO_ prefix.
                MapFormsRegister("DOCUMENTO_" + barCode.Field, barCode.BarCode, barCode.Kind, sbXml);
            }
            foreach (AdditionalField field in document.Additionals)
            {
                MapFormsRegister("DOCUMENTO_" + field.Name, field.Value, sbXml);
            }
            sbXml.Append(_globalManager.XmlData);
            sbXml.Append(_xmlDataAdditional);
            sbXml.Append(_xmlDataAutomaticFields);
            sbXml.Append(XMLBodyEnd);
            sbXml.Append(XMLFormularyEnd);
        }
        #endregion

        #region Mount Xml Data
        /// <summary>
        /// Builds the full output: CTe pages, sequential copies, extra documents and the Groups
        /// wrappers, then fills the total page count. The thread culture is set to pt-BR first, so
        /// later formatting on this thread uses it.
        /// </summary>
        private void MountXmlDataGroupAndFormulary(ref StringBuilder sb, ref FormularyCTeOS formularyCTeOS, IList<FormularyDefault> formularies)
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("pt-BR");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-BR");

            var formulariesXmlData = new List<FormularyXmlDataCache>();

            MountFormulariesXmlData(ref formularyCTeOS, formulariesXmlData);

            // With sequential printing each page was written with one Form entry, and here the
            // whole page set is repeated so copies come out collated. Example: pages [p1,p2] with
            // 3 copies give [p1,p2,c1,c2,c1,c2].
            if (formulariesXmlData.Count > 0 && !_convert.IsB2B && _convert.SequentialPrint)
            {
                int copies = 0;
                if (_printNumberFromDadosAdic == -1)
                {
                    copies = _totalAddPrint == -1 ? _convert.TotalPrint : _totalAddPrint;
                }
                else
                {
                    copies = _printNumberFromDadosAdic;
                }
                // Contingency copies apply only when neither additional-data count was given, and
                // EPEC then overrides every other rule.
                if (_printNumberFromDadosAdic == -1 && _totalAddPrint == -1 && _contingency)
                {
                    copies = _convert.ContingencyTotalPrint;
                }
                if (_isEPEC)
                {
                    copies = formularyCTeOS.ContingencyCopiesQuantity;
                }
                if (copies > 1)
                {
                    var firstCopy = new List<FormularyXmlDataCache>();
                    var currentIndex = 0;
                    foreach (var formulary in formulariesXmlData)
                    {
                        firstCopy.Add((FormularyXmlDataCache)formulary.Clone());
                        // Only the first set keeps InsertInCold 1; the cloned sets are marked 0.
                        firstCopy[currentIndex].XmlData = firstCopy[currentIndex].XmlData.Replace("<InsertInCold>1</InsertInCold>", "<InsertInCold>0</InsertInCold>");
                        currentIndex++;
                    }
                    for (int currentPrint = 1; currentPrint < copies; currentPrint++)
                    {
                        formulariesXmlData.AddRange(firstCopy);
                    }
                }
            }
            // Extra documents are appended after the copy loop, so they are not repeated with the
            // CTe pages.
            foreach (var document in _otherDocuments)
            {
                MountOtherDocuments(document, formularies, formulariesXmlData);
            }
            for (int index = 0; index < formulariesXmlData.Count; index++)
            {
                formulariesXmlData[index].Order = index;
            }
            sb.Append(XMLBegin);
            sb.Append(XMLDataFileBegin);
            var pjlHeader = GetPrinterCommand(_convert.PjlHeader, _convert.Printer?.Driver?.Commands);
            var pjlFooter = GetPrinterCommand(_convert.PjlFooter, _convert.Printer?.Driver?.Commands);
            // Grouped output wraps every formulary in one Groups element; otherwise each formulary
            // gets its own Groups with the same PJL header and footer.
            if (_convert.Grouped)
            {
                sb.Append("<Groups pjlHeaderData='" + pjlHeader + "' pjlFooterData='" + pjlFooter + "'>");
                foreach (var formularyXmlData in formulariesXmlData)
                {
                    sb.Append(formularyXmlData.XmlData);
                }
                sb.Append(XMLGroupsEnd);
            }
            else
            {
                foreach (var formularyXmlData in formulariesXmlData)
                {
                    sb.Append("<Groups pjlHeaderData='" + pjlHeader + "' pjlFooterData='" + pjlFooter + "'>");
                    sb.Append(formularyXmlData.XmlData);
                    sb.Append(XMLGroupsEnd);
                }
            }
            foreach (var formularyXmlData in formulariesXmlData)
            {
                // The cached builders are emptied once their text has been copied into sb.
                formularyXmlData.XmlData.Length = 0;
            }
            sb.Append(XMLDataFileEnd);
            // _currentPage counts CTe pages only, excluding copies and extra documents. The
            // Replace covers the whole builder, so cloned pages get the same total.
            var totalPageFilled = string.Format(TotalPagesFilledConst, _currentPage);
            sb.Replace(TotalPagesEmptyConst, totalPageFilled);
            formulariesXmlData.Clear();
            _otherDocuments.Clear();
        }
        /// <summary>
        /// Adds one CTe page and recurses while the original document manager reports items left
        /// over and a second-page file name is configured. Each level adds one page, so the
        /// recursion depth equals the page count.
        /// </summary>
        private void MountFormulariesXmlData(ref FormularyCTeOS formularyCTeOS, List<FormularyXmlDataCache> allFormularies)
        {
            var currentForm = new FormularyXmlDataCache();
            currentForm.FormularyCTeOS = formularyCTeOS;
            currentForm.XmlData = new StringBuilder();
            allFormularies.Add(currentForm);
            // currentForm.XmlData is passed by reference, so the page text is written straight
            // into the cache entry already in the list.
            bool printSecondPage = MountCTeXmlDataFormulary(ref currentForm.XmlData, formularyCTeOS);
            if (printSecondPage && !String.IsNullOrEmpty(_formularyNameSecondPage))
            {
                MountFormulariesXmlData(ref formularyCTeOS, allFormularies);
            }
        }
        /// <summary>
        /// Writes one CTe page and returns whether another page is needed. The page number is taken
        /// before the head is written, so CreateFormularyEntry sees the current page when picking
        /// the form name. The body goes into a separate builder and is appended after the head.
        /// </summary>
        private bool MountCTeXmlDataFormulary(ref StringBuilder sb, FormularyCTeOS formulary)
        {
            _currentPage++;
            sb.Append("<Formulary>");
            sb.Append("<XMLHead>");
            int copies = 0;
            // Sequential mode writes one entry per page here because the caller repeats whole page
            // sets; B2B always writes one.
            if (_convert.SequentialPrint || _convert.IsB2B)
            {
                copies = 1;
            }
            else
            {
                // Same precedence as the sequential branch of MountXmlDataGroupAndFormulary:
                // PrintNumber, then totalImpressoes, then TotalPrint, then contingency, with EPEC
                // overriding all.
                if (_printNumberFromDadosAdic == -1)
                {
                    copies = _totalAddPrint == -1 ? _convert.TotalPrint : _totalAddPrint;
                }
                else
                {
                    copies = _printNumberFromDadosAdic;
                }
                if (_printNumberFromDadosAdic == -1 && _totalAddPrint == -1 && _contingency)
                {
                    copies = _convert.ContingencyTotalPrint;
                }
                if (_isEPEC)
                {
                    copies = formulary.ContingencyCopiesQuantity;
                }
            }
            for (int currentPrint = 1; currentPrint <= copies; currentPrint++)
            {
                CreateFormularyEntry(formulary, ref sb, GetDocumentUser(Path.GetFileName(_convert.FilePath)), GetDocumentTitle(Path.GetFileName(_convert.FilePath)), _contingency, _convert.Printer?.Name, _convert.Printer?.Driver?.Commands);
            }
            sb.Append("</XMLHead>");
            var sbXml2 = new StringBuilder();
            sbXml2.Append(XMLBodyBegin);
            // The literal placeholder is replaced with the real total once every page exists.
            MapFormsRegister("IDE_TOTALPAGES", "{IDE_TOTALPAGES}", sbXml2);
            MapFormsRegister("IDE_CURRENTPAGE", _currentPage.ToString(), sbXml2);
            sbXml2.Append(_globalManager.XmlData);
            sbXml2.Append(_xmlDataAdditional);
            if (!string.IsNullOrWhiteSpace(_convert.LogoBase64Data))
            {
                MapFormsRegister("LOGOTIPO", _convert.LogoBase64Data, "LOGOTIPO", sbXml2);
            }
            var printSecondPage = false;
            switch (_CTeTypeEnum)
            {
                case CTeTypeEnum.Normal:
                case CTeTypeEnum.Substituto:
                    // Page 1 uses the first-page limits and every later page the second-page
                    // limits; the manager's return value decides whether another page is mounted.
                    int maxItems = _currentPage == 1 ? _maxItemsInFirstPage : _maxItemsInSecondPage;
                    int maxItemsDuplex = _currentPage == 1 ? _maxItemsInFirstPageDuplex : _maxItemsInSecondPageDuplex;
                    printSecondPage = _originalDocumentManager.GenerateXmlData(maxItems, sbXml2, maxItemsDuplex);
                    break;
            }
            sbXml2.Append(_xmlDataAutomaticFields);
            sbXml2.Append(XMLBodyEnd);
            sb.Append(sbXml2);
            sb.Append(XMLFormularyEnd);
            return printSecondPage;
        }
        /// <summary>
        /// Writes one Form head entry for a CTe page. The parameters' printer name, when given,
        /// overrides the CTe-OS printer and keeps the passed commands. Otherwise the CTe-OS driver
        /// commands for normal or contingency mode are used. InsertInCold is always 1 here; copies
        /// made later switch it to 0.
        /// </summary>
        public void CreateFormularyEntry(FormularyCTeOS formulary, ref StringBuilder sbXml, string documentUser, string documentTitle, bool inContingency, string convertPrinterName, List<DriverCommand> commands)
        {
            var printerName = inContingency ? _convert.PrinterContingencyNameCTeOS : _convert.PrinterNameCTeOS;

            if(!string.IsNullOrWhiteSpace(convertPrinterName))
            {
                printerName = convertPrinterName;
            }
            else
            {
                commands = inContingency ? _convert.DriverCommandsContingencyCTeOS : _convert.DriverCommandsCTeOS;
            }

            var rawData = inContingency ? _convert.RawDataContingency : _convert.RawData;
            rawData = GetPrinterCommand(rawData, commands);
            var pjlHeaderData = GetPrinterCommand(_convert.PjlHeaderCTeOS, commands);
            var pjlFooterData = GetPrinterCommand(_convert.PjlFooterCTeOS, commands);
            // The first-page file name is used only on page 1, and the second-page name on every
            // later page.
            var formName = _currentPage == 1 ? _formularyNameFirstPage : _formularyNameSecondPage;
            var formularyName = ValidateFormularyName(Path.GetFileNameWithoutExtension(formName));

            sbXml.Append("<Form name=\"" + formularyName + "\">");
            sbXml.Append("<PrinterName>" + printerName + "</PrinterName>");
            sbXml.Append("<RawData>" + rawData + "</RawData>");
            sbXml.Append("<InsertInCold>1</InsertInCold>");
            sbXml.Append("<IsDanfe>1</IsDanfe>");
            sbXml.Append("<DocumentUser>" + documentUser + "</DocumentUser>");
            sbXml.Append("<DocumentTitle>" + documentTitle + "</DocumentTitle>");
            sbXml.Append("<pjlHeaderData>" + pjlHeaderData + "</pjlHeaderData>");
            sbXml.Append("<pjlFooterData>" + pjlFooterData + "</pjlFooterData>");
            if (!string.IsNullOrEmpty(_convert.WaterMark))
            {
                sbXml.Append("<WaterMark>" + _convert.WaterMark + "</WaterMark>");
            }
            sbXml.Append(FillAutomaticFields(formulary.Config.AutomaticFields));
            sbXml.Append("</Form>");
        }
        /// <summary>
        /// Writes one Form head entry for an extra-document formulary using its own printers. If
        /// commands end up null, both name and commands fall back to the formulary's normal
        /// printer. This includes a null list passed with an explicit printer name, so a
        /// contingency printer without a driver falls back too.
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

            if (commands == null)
            {
                printerName = formulary.Printer?.Name;
                commands = formulary.Printer?.Driver?.Commands;
            }

            var rawData = GetPrinterCommand(inContingency ? formulary.RawDataContingency : formulary.RawData, commands);
            var pjlHeaderData = GetPrinterCommand(formulary.PjlHeaderData, commands);
            var pjlFooterData = GetPrinterCommand(formulary.PjlFooterData, commands);
            var formularyPath = ValidateFormularyName(Path.GetFileNameWithoutExtension(formulary.Path));

            sbXml.Append("<Form name=\"" + formularyPath + "\">");
            sbXml.Append("<PrinterName>" + printerName + "</PrinterName>");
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
        #endregion
        /// <summary>
        /// Replaces the span from the first "[" to the last "]" with _baseForm when the name has
        /// both brackets and _baseForm is non-empty. Example: "CTeOS[A4]" with base "Laser" becomes
        /// "CTeOSLaser"; names without brackets are returned unchanged.
        /// </summary>
        private string ValidateFormularyName(string formPath)
        {
            if (!formPath.Contains("[") || !formPath.Contains("]") || string.IsNullOrEmpty(_baseForm))
            {
                return formPath;
            }
            return new Regex("(\\[.*\\])").Replace(formPath, _baseForm);
        }

        /// <summary>
        /// Renders the parameters' automatic fields once per run; the extension is applied to the
        /// assembled fragment, not to each value.
        /// </summary>
        private void IntegrateAutomaticFields()
        {
            var sb = new StringBuilder();
            foreach (var field in _convert.AutomaticFields)
            {
                MapFormsRegister(field.Name, field.Value, sb);
            }
            _xmlDataAutomaticFields = sb.ToString().ReplaceCharactersInXML();
        }

        private void generateAdditionals()
        {
            // Reset first, so a run without a "normal" bucket appends nothing rather than the
            // previous run's data.
            _xmlDataAdditional = string.Empty;
            if (_additionals == null)
                return;
            List<AdditionalField> normalAdditionals;
            if (_additionals.TryGetValue(NormalAdditional, out normalAdditionals))
            {
                var builder = new StringBuilder();
                foreach (var additional in normalAdditionals)
                {
                    MapFormsRegister(additional.Name, additional.Value, builder);
                }
                _xmlDataAdditional = builder.ToString();
            }
        }

        /// <summary>
        /// Reads AddDataXml into buckets, naming each element DADOSADIC_ plus its local name.
        /// Unlike LoadDocuments, parse errors are not caught here, so they propagate out of
        /// Execute.
        /// </summary>
        public void LoadAdditionals()
        {
            if (_additionals != null) _additionals.Clear();
            else _additionals = new Dictionary<string, List<AdditionalField>>();
            if (!String.IsNullOrEmpty(_convert.AddDataXml))
            {
                using (var xml = System.Xml.XmlReader.Create(new StringReader(_convert.AddDataXml)))
                {
                    AdditionalField field = null;
                    while (xml.Read())
                    {
                        if (xml.Depth == 0)
                            continue;
                        switch (xml.NodeType)
                        {
                            case System.Xml.XmlNodeType.Element:
                                field = new AdditionalField();
                                field.Name = "DADOSADIC_" + xml.LocalName;
                                break;
                            case System.Xml.XmlNodeType.Text:
                                field.Value = xml.Value.ReplaceCharactersInXML();
                                break;
                            case System.Xml.XmlNodeType.EndElement:
                                var rootTag = NormalAdditional;
                                // A name with a dot and no "_INF." goes to the bucket named by the
                                // text after the first dot, left-padded with zeros. Example:
                                // "DADOSADIC_obs.12" goes to bucket "00012".
                                int posicaoColuna = field.Name.IndexOf(".");
                                int index = field.Name.IndexOf("_INF.");
                                if (posicaoColuna != -1 && index == -1)
                                {
                                    rootTag = field.Name.Substring(posicaoColuna = (posicaoColuna + 1));
                                    rootTag = rootTag.PadLeft(5, '0');
                                }
                                else if (field.Name.Equals("DADOSADIC_totalImpressoes") && !String.IsNullOrEmpty(field.Value))
                                {
                                    // A value that doesn't parse leaves _totalAddPrint at -1, so
                                    // the parameters' TotalPrint applies; the field is still filed
                                    // in the "normal" bucket.
                                    var success = Int32.TryParse(field.Value, out _totalAddPrint);
                                    if (!success)
                                        _totalAddPrint = -1;
                                }
                                List<AdditionalField> additionalFields;
                                if (!_additionals.TryGetValue(rootTag, out additionalFields))
                                {
                                    additionalFields = new List<AdditionalField>();
                                    _additionals[rootTag] = additionalFields;
                                }
                                additionalFields.Add(field);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Derives run settings from the parsed CTe. tpEmis 4 and 5 are contingency and only 4 is
        /// EPEC. tpCTe and tpServ are cast from their numeric values, and Convert.ToInt32 throws on
        /// non-numeric text. SetFormularySettings must follow the contingency flag because its
        /// choice of formulary depends on it.
        /// </summary>
        private void LoadGlodalDefinitions()
        {
            _contingency = _cteDataVO.ide.tpEmis.Equals("4") || _cteDataVO.ide.tpEmis.Equals("5");
            _isEPEC = _cteDataVO.ide.tpEmis.Equals("4");
            _ModalTypeEnum = GetModalTypeEnum();
            if (_ModalTypeEnum == ModalTypeEnum.Road)
            {
                _roadModality = GetRoadModality();
            }
            _CTeTypeEnum = (CTeTypeEnum)Convert.ToInt32(_cteDataVO.ide.tpCTe);
            _tpServ = (CTeTpServEnum)Convert.ToInt32(_cteDataVO.ide.tpServ);
            SetFormularySettings();
            if (!String.IsNullOrEmpty(_convert.AddDataXml))
            {
                // The document is parsed only when the raw text contains a PrintNumber or BaseForm
                // opening tag.
                if (_convert.AddDataXml.Contains("<PrintNumber>") || _convert.AddDataXml.Contains("<BaseForm>"))
                {
                    var doc = System.Xml.Linq.XDocument.Parse(_convert.AddDataXml);
                    string printNumberValue = doc.FindElement("PrintNumber").ValueOrDefault();
                    string baseForm = doc.FindElement("BaseForm").ValueOrDefault();
                    if (!String.IsNullOrWhiteSpace(printNumberValue))
                    {
                        // An unparsable PrintNumber sets -1, so the count falls back to
                        // totalImpressoes or TotalPrint.
                        _printNumberFromDadosAdic = int.TryParse(printNumberValue, out var parsedPrintNumber) ? parsedPrintNumber : -1;
                    }
                    if (!String.IsNullOrWhiteSpace(baseForm))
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
        /// Only modal "01" is recognized as road; any other code yields Unknown.
        /// </summary>
        public ModalTypeEnum GetModalTypeEnum()
        {
            if (_cteDataVO.ide.modal == "01")
                return ModalTypeEnum.Road;
            return ModalTypeEnum.Unknown;
        }

        /// <summary>
        /// Returns Burden for every document.
        /// </summary>
        public RoadModalityCTeOS400Enum GetRoadModality()
        {
            var result = RoadModalityCTeOS400Enum.Burden;

            var infCte = _cteDataVO.infCTeNorm;

            return result;
        }

        /// <summary>
        /// Reads page file names and item limits from the chosen formulary's road modal settings,
        /// whatever the modal. A null first-page name becomes empty, while the second-page name may
        /// stay null, and MountFormulariesXmlData then stops after one page.
        /// </summary>
        private void SetFormularySettings()
        {
            FormularyCTeOS fomulary = _contingency && _convert.ContingencyFormularyCTeOS?.Id > 0 ? _convert.ContingencyFormularyCTeOS : _convert.FormularyCTeOS;
            _formularyNameFirstPage = fomulary.RoadModal.FileNameFirstPage ?? string.Empty;
            _formularyNameSecondPage = fomulary.RoadModal.FileNameSecondPage;
            _maxItemsInSecondPage = fomulary.RoadModal.DocOriginNumberItemsSecondPage;
            _maxItemsInSecondPageDuplex = fomulary.RoadModal.DocOriginNumberItemsSecondPageDuplex;
            _maxItemsInFirstPage = fomulary.RoadModal.DocOriginNumberItemsFirstPage;
            _maxItemsInFirstPageDuplex = fomulary.RoadModal.DocOriginNumberItemsFirstPageDuplex;
        }

        #region Map Forms Register
        /// <summary>
        /// Writes one register element with an optional datatype and a line break after it.
        /// VerifyCpnjCpf depends on this exact shape and on the trailing line break. The value is
        /// appended as given, with no escaping here.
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
            MapFormsRegister(tag, value, null, sb);
        }
        #endregion

        #region Override Methods/Properties
        /// <summary>
        /// Exposes the mapper's masked-field table to the base class.
        /// </summary>
        public override IDictionary<string, MaskTypeEnum> MaskedFields
        {
            get { return _maskedFields; }
        }
        /// <summary>
        /// Holds the collection set by Execute; it is null before the first Execute.
        /// </summary>
        public override IDictionary<string, FormatField> FormatFields
        {
            get { return _formatFields; }
        }
        #endregion

    }
}

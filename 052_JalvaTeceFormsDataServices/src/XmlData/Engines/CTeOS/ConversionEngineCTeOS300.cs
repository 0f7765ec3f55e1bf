/*
 * Converts one CTeOS XML, plus optional additional-data and extra-document XML carried in
 * CTeOSXmlDataParameters, into the XMLDATA text of forms, pages and registers that Execute stores
 * back on the same parameters object. Execute runs a fixed order of steps, and each step fills
 * engine fields that the later steps read. The global manager parses the CTe.
 * LoadGlodalDefinitions derives contingency, type and page settings. The additional data is split
 * into groups. The original-document manager is then given the keyed groups, and each page is
 * written with the shared register blocks. Page copies, extra documents and a total-page count are
 * added around the pages.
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
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeOS300;
using JalvaTec.eForms.DataServices.XmlData.Managers.CTeOS300;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Documents;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;

namespace JalvaTec.eForms.DataServices.XmlData.Engines.CTeOS
{
    public class ConversionEngineCTeOS300 : AbstractConvertXmlToXmlDataEngine
    {
        /// <summary>
        /// Placeholder register value written on every CTe page; MountXmlDataGroupAndFormulary
        /// swaps it for the final page count once all pages exist.
        /// </summary>
        private const string TotalPagesEmptyConst = "<value>{IDE_TOTALPAGES}</value>";
        private const string TotalPagesFilledConst = "<value>{0}</value>";

        private const string NormalAdditional = "normal";
        private IDictionary<string, MaskTypeEnum> _maskedFields = CTeOS300Mapper.MaskedFields;
        private IDictionary<string, FormatField> _formatFields;
        /// <summary>
        /// Copy count parsed from the DADOSADIC_totalImpressoes additional field; -1 means none was
        /// given or it did not parse.
        /// </summary>
        private int _totalAddPrint = -1;
        /// <summary>
        /// Copy count from a PrintNumber element in the additional data; -1 means absent or below
        /// 1. It takes precedence over _totalAddPrint.
        /// </summary>
        private int _printNumberFromDadosAdic = -1;
        /// <summary>
        /// Text that ValidateFormularyName puts in place of a bracketed part of a form name; it is
        /// set per Execute from a BaseForm element.
        /// </summary>
        private string _baseForm = string.Empty;
        private CTeOSXmlDataParameters _convert;
        /// <summary>
        /// Additional fields grouped by key: "normal" for plain fields, or a five-digit zero-padded
        /// suffix for names with a dot (see LoadAdditionals).
        /// </summary>
        private IDictionary<string, List<AdditionalField>> _additionals;
        private string _xmlDataAdditional;
        private string _xmlDataAutomaticFields;
        private CTeOSOriginalDocumentManager300 _originalDocumentManager;
        private CTeOSXmlDataManager300 _globalManager;
        private CTeOS_300_infCTe_VO _cteDataVO;
        private List<NFeDocument> _otherDocuments;
        /// <summary>
        /// Count of CTe pages built so far; page 1 selects first-page limits and form name, and any
        /// later page selects second-page ones.
        /// </summary>
        private int _currentPage;
        private string _formularyNameFirstPage = string.Empty;
        private string _formularyNameSecondPage = string.Empty;
        private bool _contingency;
        private bool _isEPEC;
        private ModalTypeEnum _ModalTypeEnum;
        private RoadModalityCTeOS300Enum _roadModality;
        private CTeTypeEnum _CTeTypeEnum;
        private CTeTpServEnum _tpServ;
        /// <summary>
        /// Item limits per page for original documents, read from the road-modal form settings in
        /// SetFormularySettings.
        /// </summary>
        private int _maxItemsInFirstPage;
        private int _maxItemsInSecondPage;
        private int _maxItemsInFirstPageDuplex;
        private int _maxItemsInSecondPageDuplex;

        /// <summary>
        /// Both managers receive this engine and the same code-to-text flag, so the parsed CTe data
        /// and the original-document rows follow one setting.
        /// </summary>
        public ConversionEngineCTeOS300(ILog log, bool convertCodesToStr)
        {
            Log = log;
            _originalDocumentManager = new CTeOSOriginalDocumentManager300(this);
            _globalManager = new CTeOSXmlDataManager300(this);
            _originalDocumentManager.ConvertCodesToString = convertCodesToStr;
            _globalManager.ConvertCodesToString = convertCodesToStr;
        }
        /// <summary>
        /// The order is required: the CTe is parsed before its fields are read, additionals are
        /// loaded before they are grouped and before the original-document manager gets them, and
        /// the pages are built last. The copy-count fields are reset first so values from a
        /// previous call are not reused.
        /// </summary>
        public override void Execute(AbstractXmlDataParameters convert)
        {
            var buffer = new StringBuilder();
            _convert = (CTeOSXmlDataParameters)convert;

            if (_convert.FormatFields == null)
            {
                // Without field formats the FormatFields property would expose null, so the
                // conversion stops here.
                throw new ArgumentException($"Formatação de campo não está configurado na aba \"Impressão\"", nameof(_convert.FormatFields));
            }

            _formatFields = _convert.FormatFields.FormatFieldsCollection;

            _currentPage = 0;
            _totalAddPrint = -1;
            _printNumberFromDadosAdic = -1;
            // Fills CteData and the global register block that is appended to every page and every
            // extra document.
            _globalManager.Execute(convert.XmlDocument, _convert.IsAmbienteCentral);
            _cteDataVO = _globalManager.CteData;
            LoadGlodalDefinitions();

            LoadAdditionals();
            generateAdditionals();

            // Only Normal and Substituto CTe types have original documents; other types skip this
            // manager, and later page building also skips its rows.
            switch (_CTeTypeEnum)
            {
                case CTeTypeEnum.Normal:
                case CTeTypeEnum.Substituto:
                    _originalDocumentManager.Execute(convert.XmlDocument, _additionals, _tpServ, _convert.HideRemDocuments);
                    break;
            }

            IntegrateAutomaticFields();
            LoadDocuments();

            // Uses the same contingency rule as SetFormularySettings, so page limits and the form
            // object come from the same configuration.
            var formularyCTeOS = _contingency && _convert.ContingencyFormularyCTeOS?.Id > 0 ? _convert.ContingencyFormularyCTeOS : _convert.FormularyCTeOS;

            MountXmlDataGroupAndFormulary(ref buffer, ref formularyCTeOS, _convert.Formulary);

            var xmlData = buffer.ToString();
            // The assembled XMLDATA and VerifyCpnjCpf are passed to ForEachPage, and its result
            // becomes the output.
            _convert.XmlData = ForEachPage(xmlData, VerifyCpnjCpf);
            // Cleared so a later Execute whose additional data has no BaseForm does not reuse this
            // one.
            _baseForm = null;
        }

        /// <summary>
        /// For each party, if its CNPJ register holds a non-empty value, the CPF register of that
        /// party is removed, and any second CPFCNPJ register is removed while the first is kept.
        /// The string is searched as text, not parsed as XML.
        /// </summary>
        private string VerifyCpnjCpf(string xml)
        {
            var prefixes = new List<string>();
            prefixes.Add("REM_CNPJ");
            prefixes.Add("EXPED_CNPJ");
            prefixes.Add("RECEB_CNPJ");
            prefixes.Add("DEST_CNPJ");

            foreach (var prefix in prefixes)
            {
                var cpnjIndex = xml.IndexOf(prefix);

                if (cpnjIndex > 0)
                {
                    // The 7 skips the length of "<value>", so the slice is the CNPJ value itself;
                    // an empty slice means the party has no CNPJ and nothing is removed.
                    var valueIndexStart = xml.IndexOf("<value>", cpnjIndex) + 7;
                    var valueIndexEnd = xml.IndexOf("</value>", cpnjIndex);
                    if (!string.IsNullOrEmpty(xml.Substring(valueIndexStart, valueIndexEnd - valueIndexStart)))
                    {
                        valueIndexStart = xml.IndexOf("<register><attribute>" + prefix.Replace("CNPJ", "CPF") + "</attribute>");
                        if (valueIndexStart != -1)
                        {
                            valueIndexEnd = xml.IndexOf("</register>", valueIndexStart) + 11;
                            // The extra 2 also removes the Environment.NewLine that
                            // MapFormsRegister writes after each register, which is two characters
                            // on Windows.
                            xml = xml.Remove(valueIndexStart, (valueIndexEnd - valueIndexStart) + 2);
                        }

                        valueIndexStart = xml.IndexOf("<register><attribute>" + prefix.Replace("CNPJ", "CPFCNPJ") + "</attribute>");
                        if (valueIndexStart != -1)
                        {
                            // Searches again from just past the first match, so only a duplicate
                            // CPFCNPJ register is removed.
                            valueIndexStart = xml.IndexOf("<register><attribute>" + prefix.Replace("CNPJ", "CPFCNPJ") + "</attribute>", valueIndexStart + 1);
                            if (valueIndexStart != -1)
                            {
                                valueIndexEnd = xml.IndexOf("</register>", valueIndexStart) + 11;
                                xml = xml.Remove(valueIndexStart, (valueIndexEnd - valueIndexStart) + 2);
                            }
                        }
                    }
                }
            }

            return xml;
        }

        /// <summary>
        /// Reads the DocumentsXml into one NFeDocument per depth-1 element. A codigobarra child
        /// becomes a barcode (campo, codigo, tipo), a formulario child names the form, and any
        /// other child becomes an additional field.
        /// </summary>
        private void LoadDocuments()
        {
            if (_otherDocuments != null)
            {
                // The list is reused across Execute calls, so leftovers from the previous CTe are
                // cleared first.
                _otherDocuments.Clear();
            }
            else
            {
                _otherDocuments = new List<NFeDocument>();
            }

            if (!string.IsNullOrEmpty(_convert.DocumentsXml))
            {
                var sr = new StringReader(_convert.DocumentsXml);

                AdditionalField additional = null;
                NFeDocument nfeDocument = null;

                try {
                    using (XmlReader xmlReader = XmlReader.Create(sr))
                    {
                        while (xmlReader.Read())
                        {
                            if (xmlReader.Depth > 0)
                            {
                                switch (xmlReader.NodeType)
                                {
                                    case XmlNodeType.Element:
                                        // A depth-1 element starts a new document; deeper elements
                                        // belong to the current one.
                                        if (xmlReader.Depth == 1)
                                        {
                                            nfeDocument = new NFeDocument();
                                        }
                                        else
                                        {
                                            if (xmlReader.LocalName.Equals("codigobarra"))
                                            {
                                                var barcodeDocument = new NFeDocumentoBarCode();
                                                // Reads the three child elements in the fixed order
                                                // campo, codigo, tipo.
                                                xmlReader.ReadStartElement();
                                                barcodeDocument.Field = xmlReader.ReadElementString("campo");
                                                barcodeDocument.BarCode = xmlReader.ReadElementString("codigo");
                                                barcodeDocument.Kind = xmlReader.ReadElementString("tipo");
                                                xmlReader.MoveToContent();
                                                nfeDocument.BarCodes.Add(barcodeDocument);
                                            }
                                            else
                                            {
                                                additional = new AdditionalField();
                                                additional.Name = xmlReader.LocalName;
                                            }
                                        }
                                        break;
                                    case XmlNodeType.Text:
                                        additional.Value = xmlReader.Value.ReplaceCharactersInXML();
                                        break;
                                    case XmlNodeType.EndElement:
                                        // A depth-1 end tag closes the document. A closing
                                        // formulario tag sets the form key, and every other
                                        // closing child adds its field.
                                        if (xmlReader.Depth == 1)
                                        {
                                            _otherDocuments.Add(nfeDocument);
                                        }
                                        else if (additional.Name.Equals("formulario"))
                                        {
                                            nfeDocument.Formulary = additional.Value;
                                        }
                                        else
                                        {
                                            nfeDocument.Additionals.Add(additional);
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any read error drops every extra document, even ones already parsed, and
                    // logs the CTe Id together with the raw XML.
                    _otherDocuments.Clear();

                    var infNFeNode = _convert.XmlDocument.FindElement("infCte", true);
                    var chCTe = infNFeNode != null ? infNFeNode.FindAttribute("Id").ValueOrDefault() : string.Empty;

                    var msg = "Problema ao ler as informações dos demais formulários no CTe: {0}.\nDados do formulário:\n{1}\nDetalhes do problema:\n{2}";
                    Log.ErrorFormat(msg, chCTe, _convert.DocumentsXml, ex.Message);
                }
            }
        }

        /// <summary>
        /// Returns the first runtime-chosen form whose InitialTag equals the document's form key,
        /// or null.
        /// </summary>
        private FormularyDefault FindFormulary(string formKey, IList<FormularyDefault> formularies)
        {
            FormularyDefault formulary = null;

            foreach (var item in formularies)
            {
                if (item.RuntimeChoiced && item.InitialTag.Equals(formKey))
                {
                    formulary = item;
                    break;
                }
            }

            return formulary;
        }

        /// <summary>
        /// Builds one separate form entry for an extra document, made of the shared CTe registers
        /// plus DOCUMENTO_-prefixed fields. It is skipped with a log entry when no form matches or
        /// the matched form is marked not to print.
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

            if (_convert.VerifyNotPrintFormulary && formulary.NotPrint)
            {
                Log.ErrorFormat("Não será gerado XMLDATA do documento adicional para o job {0}, porque o formulário {1} cadastrado no job está configurado para não ser impresso", _convert.JobName, formulary.Path);
                return;
            }

            var cachedFormulary = new FormularyXmlDataCache();
            cachedFormulary.Formulary = formulary;
            cachedFormulary.XmlData = new StringBuilder();
            allFormularies.Add(cachedFormulary);

            var xmlData = cachedFormulary.XmlData;

            xmlData.Append("<Formulary>");
            xmlData.Append("<XMLHead>");

            // B2B gets one copy; otherwise the form's own TotalPrint copies become repeated Form
            // entries in the head.
            var qtPrint = _convert.IsB2B ? 1 : formulary.TotalPrint;

            for (int i = 1; i <= qtPrint; i++)
            {
                CreateFormularyEntry(formulary, ref xmlData, GetDocumentUser(Path.GetFileName(_convert.FilePath)), GetDocumentTitle(Path.GetFileName(_convert.FilePath)), _contingency, _convert.Printer?.Name, _convert.Printer?.Driver?.Commands);
            }

            xmlData.Append("</XMLHead>");
            xmlData.Append(XMLBodyBegin);

            if (!string.IsNullOrWhiteSpace(_convert.LogoBase64Data))
            {
                MapFormsRegister("LOGOTIPO", _convert.LogoBase64Data, "LOGOTIPO", xmlData);
            }

            foreach (var barcode in document.BarCodes)
            {
                MapFormsRegister($"DOCUMENTO_{barcode.Field}", barcode.BarCode, barcode.Kind, xmlData);
            }

            foreach (var additional in document.Additionals)
            {
                MapFormsRegister($"DOCUMENTO_{additional.Name}", additional.Value, xmlData);
            }

            // The same global, normal-additional and automatic-field blocks as the CTe pages, but
            // without page number registers.
            xmlData.Append(_globalManager.XmlData);
            xmlData.Append(_xmlDataAdditional);
            xmlData.Append(_xmlDataAutomaticFields);

            xmlData.Append(XMLBodyEnd);
            xmlData.Append(XMLFormularyEnd);
        }

        /// <summary>
        /// Gathers every form entry: CTe pages, sequential copies and extra documents. Each entry
        /// gets an order, and they are wrapped in Groups elements, grouped together or one per
        /// entry. The total-page placeholder is filled last.
        /// </summary>
        private void MountXmlDataGroupAndFormulary(ref StringBuilder sb, ref FormularyCTeOS formularyCTeOS, IList<FormularyDefault> formularies)
        {
            // The culture stays set on the current thread after this method returns, so any later
            // formatting on this thread uses pt-BR.
            Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("pt-BR");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-BR");

            var allFormularies = new List<FormularyXmlDataCache>();

            MountFormulariesXmlData(ref formularyCTeOS, allFormularies);

            // In sequential mode each page was written with one copy, so the extra copies are
            // added here as whole-entry clones.
            if (allFormularies.Count > 0 && !_convert.IsB2B && _convert.SequentialPrint)
            {
                int totalPrint = 0;
                // Copy count priority: PrintNumber, then totalImpressoes, then the configured
                // TotalPrint. Contingency without either additional count uses
                // ContingencyTotalPrint, and EPEC always uses the form's
                // ContingencyCopiesQuantity.
                if (_printNumberFromDadosAdic == -1)
                    totalPrint = _totalAddPrint == -1 ? _convert.TotalPrint : _totalAddPrint;
                else
                    totalPrint = _printNumberFromDadosAdic;

                if (_printNumberFromDadosAdic == -1 && _totalAddPrint == -1 && _contingency)
                    totalPrint = _convert.ContingencyTotalPrint;

                if (_isEPEC)
                    totalPrint = formularyCTeOS.ContingencyCopiesQuantity;

                if (totalPrint > 1)
                {
                    var duplexXmls = new List<FormularyXmlDataCache>();
                    int iterator = 0;

                    foreach (var dataCache in allFormularies)
                    {
                        duplexXmls.Add((FormularyXmlDataCache)dataCache.Clone());
                        // Clones carry InsertInCold 0 so only the first set is marked 1.
                        duplexXmls[iterator].XmlData = duplexXmls[iterator].XmlData.Replace("<InsertInCold>1</InsertInCold>", "<InsertInCold>0</InsertInCold>");
                        iterator++;
                    }

                    // For example, totalPrint 3 with two pages gives the 2 originals plus the
                    // clone set added twice, for 6 entries.
                    for (int i = 1; i < totalPrint; i++)
                    {
                        allFormularies.AddRange(duplexXmls);
                    }
                }
            }

            foreach (var docOthers in _otherDocuments)
            {
                MountOtherDocuments(docOthers, formularies, allFormularies);
            }

            // Assigns Order from each entry's list position, after the extra documents are
            // appended.
            for (int i = 0; i < allFormularies.Count; i++)
            {
                allFormularies[i].Order = i;
            }

            sb.Append(XMLBegin);
            sb.Append(XMLDataFileBegin);

            var headerCommands = GetPrinterCommand(_convert.PjlHeader, _convert.Printer?.Driver?.Commands);
            var footerCommands = GetPrinterCommand(_convert.PjlFooter, _convert.Printer?.Driver?.Commands);

            if (_convert.Grouped)
            {
                sb.Append($"<Groups pjlHeaderData='{headerCommands}' pjlFooterData='{footerCommands}'>");
                foreach (var cachedItem in allFormularies)
                {
                    sb.Append(cachedItem.XmlData);
                }
                sb.Append(XMLGroupsEnd);
            }
            else
            {
                foreach (var cachedItem in allFormularies)
                {
                    sb.Append($"<Groups pjlHeaderData='{headerCommands}' pjlFooterData='{footerCommands}'>");
                    sb.Append(cachedItem.XmlData);
                    sb.Append(XMLGroupsEnd);
                }
            }

            foreach (var cachedItem in allFormularies)
            {
                // Each builder's text is already copied into sb, so it is emptied here.
                cachedItem.XmlData.Length = 0;
            }

            sb.Append(XMLDataFileEnd);

            var totalPagesFilled = string.Format(TotalPagesFilledConst, _currentPage);
            // For example, a CTe built as two pages turns every placeholder into <value>2</value>.
            // Extra documents are not counted.
            sb.Replace(TotalPagesEmptyConst, totalPagesFilled);

            allFormularies.Clear();
            _otherDocuments.Clear();
        }

        /// <summary>
        /// Adds one page entry and recurses for another while the original-document manager reports
        /// overflow and a second-page form name is set. _currentPage rises with each page, so the
        /// page limits and form names change after page 1.
        /// </summary>
        private void MountFormulariesXmlData(ref FormularyCTeOS formularyCTeOS, List<FormularyXmlDataCache> allFormularies)
        {
            var cachedFormulary = new FormularyXmlDataCache();
            cachedFormulary.FormularyCTeOS = formularyCTeOS;
            cachedFormulary.XmlData = new StringBuilder();
            allFormularies.Add(cachedFormulary);

            var generateSecondPage = MountCTeXmlDataFormulary(ref cachedFormulary.XmlData, formularyCTeOS);
            if (generateSecondPage && !string.IsNullOrEmpty(_formularyNameSecondPage))
            {
                MountFormulariesXmlData(ref formularyCTeOS, allFormularies);
            }
        }

        /// <summary>
        /// Writes the head with one Form entry per copy, then a body with page registers, shared
        /// blocks, the logo, original-document rows and automatic fields. Returns whether another
        /// page is needed.
        /// </summary>
        private bool MountCTeXmlDataFormulary(ref StringBuilder sb, FormularyCTeOS formulary)
        {
            // Incremented before anything is written, so the first page is numbered 1.
            _currentPage++;
            sb.Append("<Formulary>");
            sb.Append("<XMLHead>");

            int totalPrint = 0;
            // Sequential and B2B modes write one copy per page; sequential copies are cloned later
            // in MountXmlDataGroupAndFormulary.
            if (_convert.SequentialPrint || _convert.IsB2B)
                totalPrint = 1;
            else
            {
                if (_printNumberFromDadosAdic == -1)
                    totalPrint = _totalAddPrint == -1 ? _convert.TotalPrint : _totalAddPrint;
                else
                    totalPrint = _printNumberFromDadosAdic;

                if (_printNumberFromDadosAdic == -1 && _totalAddPrint == -1 && _contingency)
                    totalPrint = _convert.ContingencyTotalPrint;

                if (_isEPEC)
                    totalPrint = formulary.ContingencyCopiesQuantity;
            }

            for (int i = 1; i <= totalPrint; i++)
            {
                CreateFormularyEntry(formulary, ref sb, GetDocumentUser(Path.GetFileName(_convert.FilePath)), GetDocumentTitle(Path.GetFileName(_convert.FilePath)), _contingency, _convert.Printer?.Name, _convert.Printer?.Driver?.Commands);
            }

            sb.Append("</XMLHead>");

            var cache = new StringBuilder();
            cache.Append(XMLBodyBegin);

            // The placeholder is literal text, replaced with the final count after all pages are
            // built.
            MapFormsRegister("IDE_TOTALPAGES", "{IDE_TOTALPAGES}", cache);
            MapFormsRegister("IDE_CURRENTPAGE", _currentPage.ToString(), cache);

            cache.Append(_globalManager.XmlData);
            cache.Append(_xmlDataAdditional);

            if (!string.IsNullOrWhiteSpace(_convert.LogoBase64Data))
            {
                MapFormsRegister("LOGOTIPO", _convert.LogoBase64Data, "LOGOTIPO", cache);
            }

            bool generateSecondPage = false, hasOriginalDocuments = false, includePags = false,
                hasCVeMDFes = false, hasRoadDataScript = false, hasChNFePrincipal = false, hasChNFeRefs = false;

            switch (_CTeTypeEnum)
            {
                case CTeTypeEnum.Normal:
                case CTeTypeEnum.Substituto:
                    var sizeFirstPage = _currentPage == 1 ? _maxItemsInFirstPage : _maxItemsInSecondPage;
                    var sizeFirstPageDuplex = _currentPage == 1 ? _maxItemsInFirstPageDuplex : _maxItemsInSecondPageDuplex;

                    // Page 1 uses the first-page limits and later pages the second-page limits; a
                    // true result means rows remain for another page.
                    generateSecondPage = _originalDocumentManager.GenerateXmlData(sizeFirstPage, cache, sizeFirstPageDuplex);
                    break;
            }

            cache.Append(_xmlDataAutomaticFields);
            cache.Append(XMLBodyEnd);

            sb.Append(cache);

            sb.Append(XMLFormularyEnd);

            return generateSecondPage || hasOriginalDocuments || includePags || hasCVeMDFes || hasRoadDataScript || hasChNFePrincipal || hasChNFeRefs;
        }

        /// <summary>
        /// Form entry for a CTe page. A printer name passed in overrides the configured CTeOS
        /// printer and keeps the given commands. Otherwise the configured CTeOS printer and its
        /// driver commands are used, with the contingency versions when in contingency.
        /// InsertInCold and IsDanfe are fixed at 1.
        /// </summary>
        public void CreateFormularyEntry(FormularyCTeOS formulary, ref StringBuilder sbXml, string documentUser, string documentTitle, bool inContingency, string convertPrinterName, List<DriverCommand> commands)
        {
            var formularyPrinterName = inContingency ? _convert.PrinterContingencyNameCTeOS : _convert.PrinterNameCTeOS;
            if (!string.IsNullOrWhiteSpace(convertPrinterName))
            {
                formularyPrinterName = convertPrinterName;
            }
            else
            {
                commands = inContingency ? _convert.DriverCommandsContingencyCTeOS : _convert.DriverCommandsCTeOS;
            }

            var formularyRawData = inContingency ? _convert.RawDataContingency : _convert.RawData;
            formularyRawData = GetPrinterCommand(formularyRawData, commands);

            var pjlHeaderData = GetPrinterCommand(_convert.PjlHeaderCTeOS, commands);
            var pjlFooterData = GetPrinterCommand(_convert.PjlFooterCTeOS, commands);

            // The form name depends on _currentPage, so this must run after
            // MountCTeXmlDataFormulary has incremented it.
            var formName = _currentPage == 1 ? _formularyNameFirstPage : _formularyNameSecondPage;

            var formPath = ValidateFormularyName(Path.GetFileNameWithoutExtension(formName));

            sbXml.Append("<Form name=\"" + formPath + "\">");
            sbXml.Append("<PrinterName>" + formularyPrinterName + "</PrinterName>");
            sbXml.Append("<RawData>" + formularyRawData + "</RawData>");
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
        /// Form entry for an extra document, using that form's own printer settings. When no driver
        /// commands are found, even after an override, the printer name and commands fall back to
        /// the form's normal printer.
        /// </summary>
        public void CreateFormularyEntry(FormularyDefault formulary, ref StringBuilder sbXml, string documentUser, string documentTitle, bool inContingency, string convertPrinterName, List<DriverCommand> commands)
        {
            var formularyPrinterName = inContingency ? formulary.PrinterContingency?.Name : formulary.Printer?.Name;
            if (!string.IsNullOrWhiteSpace(convertPrinterName))
            {
                formularyPrinterName = convertPrinterName;
            }
            else
            {
                commands = inContingency ? formulary.PrinterContingency?.Driver?.Commands : formulary.Printer?.Driver?.Commands;
            }

            if (commands == null)
            {
                formularyPrinterName = formulary.Printer?.Name;
                commands = formulary.Printer?.Driver?.Commands;
            }

            var formularyRawData = inContingency ? formulary.RawDataContingency : formulary.RawData;
            formularyRawData = GetPrinterCommand(formularyRawData, commands);

            var pjlHeaderData = GetPrinterCommand(formulary.PjlHeaderData, commands);
            var pjlFooterData = GetPrinterCommand(formulary.PjlFooterData, commands);

            var formPath = ValidateFormularyName(Path.GetFileNameWithoutExtension(formulary.Path));

            sbXml.Append("<Form name=\"" + formPath + "\">");
            sbXml.Append("<PrinterName>" + formularyPrinterName + "</PrinterName>");
            sbXml.Append("<RawData>" + formularyRawData + "</RawData>");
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
        /// When both brackets are present and a base form is set, the greedy pattern replaces
        /// everything from the first '[' to the last ']'. For example, CTEOS_[BASE]_P1 with base
        /// form MODELO gives CTEOS_MODELO_P1.
        /// </summary>
        private string ValidateFormularyName(string formPath)
        {
            if (formPath.Contains("[") && formPath.Contains("]") && !string.IsNullOrEmpty(_baseForm))
            {
                var regex = new Regex(@"(\[.*\])");
                formPath = regex.Replace(formPath, _baseForm);
            }
            return formPath;
        }

        private void IntegrateAutomaticFields()
        {
            var xml = new StringBuilder();

            foreach (var field in _convert.AutomaticFields)
            {
                MapFormsRegister(field.Name, field.Value, xml);
            }

            // The escaping runs on the whole built register text, not on each value separately.
            _xmlDataAutomaticFields = xml.ToString().ReplaceCharactersInXML();
        }

        /// <summary>
        /// Only the "normal" group becomes a register block here; keyed groups are handed to the
        /// original-document manager in Execute.
        /// </summary>
        private void generateAdditionals()
        {
            _xmlDataAdditional = string.Empty;

            if (_additionals == null)
            {
                return;
            }

            List<AdditionalField> list;

            if (_additionals.TryGetValue(NormalAdditional, out list))
            {
                var sb = new StringBuilder();

                foreach (var field in list)
                {
                    MapFormsRegister(field.Name, field.Value, sb);
                }

                _xmlDataAdditional = sb.ToString();
            }
        }

        /// <summary>
        /// Each element below the root becomes a DADOSADIC_-prefixed field, with its text escaped.
        /// When the end tag is reached, the field is filed under a key. totalImpressoes is also
        /// read as a copy count.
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

            if (!string.IsNullOrEmpty(_convert.AddDataXml))
            {
                var sr = new StringReader(_convert.AddDataXml);

                using (XmlReader xmlReader = XmlReader.Create(sr))
                {
                    AdditionalField additional = null;

                    while (xmlReader.Read())
                    {
                        if (xmlReader.Depth > 0)
                        {
                            switch (xmlReader.NodeType)
                            {
                                case XmlNodeType.Element:
                                    additional = new AdditionalField();
                                    additional.Name = "DADOSADIC_" + xmlReader.LocalName;
                                    break;
                                case XmlNodeType.Text:
                                    additional.Value = xmlReader.Value.ReplaceCharactersInXML();
                                    break;
                                case XmlNodeType.EndElement:

                                    var key = NormalAdditional;
                                    int pos = additional.Name.IndexOf(".");
                                    int subpos = additional.Name.IndexOf("_INF.");
                                    // A name with a dot but without "_INF." is keyed by the text
                                    // after the first dot, padded to five characters. For example,
                                    // DADOSADIC_obs.12 goes under key 00012.
                                    if (pos != -1 && subpos == -1)
                                    {
                                        key = additional.Name.Substring(pos = pos + 1);
                                        key = key.PadLeft(5, '0');
                                    }
                                    else if (additional.Name.Equals("DADOSADIC_totalImpressoes") &&
                                        !string.IsNullOrEmpty(additional.Value) &&
                                        !int.TryParse(additional.Value, out _totalAddPrint))
                                    {
                                        // TryParse sets the out value to 0 on failure, so it is
                                        // reset to the "not given" marker.
                                        _totalAddPrint = -1;
                                    }

                                    List<AdditionalField> list;
                                    if (!_additionals.TryGetValue(key, out list))
                                    {
                                        list = new List<AdditionalField>();
                                        _additionals[key] = list;
                                    }

                                    list.Add(additional);
                                    break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Derives contingency from tpEmis ("4" or "5"; "4" is also EPEC), the modal, the CTe and
        /// service types, and the page settings. It then reads PrintNumber and BaseForm from the
        /// additional data. SetFormularySettings needs _contingency, so the order matters.
        /// </summary>
        private void LoadGlodalDefinitions()
        {
            _contingency = _cteDataVO.ide.tpEmis.Equals("4") || _cteDataVO.ide.tpEmis.Equals("5");
            _isEPEC = _cteDataVO.ide.tpEmis.Equals("4");
            _ModalTypeEnum = GetModalTypeEnum();

            if (_ModalTypeEnum == ModalTypeEnum.Road)
                _roadModality = GetRoadModality();

            _CTeTypeEnum = (CTeTypeEnum)Convert.ToInt32(_cteDataVO.ide.tpCTe);
            _tpServ = (CTeTpServEnum)Convert.ToInt32(_cteDataVO.ide.tpServ);

            SetFormularySettings();

            if (!string.IsNullOrEmpty(_convert.AddDataXml) && (_convert.AddDataXml.Contains("<PrintNumber>") || _convert.AddDataXml.Contains("<BaseForm>")))
            {
                // Parsed only when one of the two tags appears as text, so additional data without
                // them is never loaded as an XDocument here.
                var xmlRoot = XDocument.Parse(_convert.AddDataXml);
                var printNumber = xmlRoot.FindElement("PrintNumber").ValueOrDefault();
                var baseForm = xmlRoot.FindElement("BaseForm").ValueOrDefault();
                if (!string.IsNullOrWhiteSpace(printNumber))
                    _printNumberFromDadosAdic = int.TryParse(printNumber, out var parsedPrintNumber) && parsedPrintNumber >= 1 ? parsedPrintNumber : -1;
                if (!string.IsNullOrWhiteSpace(baseForm))
                    _baseForm = baseForm;
                else
                    _baseForm = null;
            }
        }

        public ModalTypeEnum GetModalTypeEnum()
        {
            // Only modal "01" maps to Road; every other code is Unknown.
            if (_cteDataVO.ide.modal == "01") return ModalTypeEnum.Road;

            return ModalTypeEnum.Unknown;
        }

        public RoadModalityCTeOS300Enum GetRoadModality()
        {
            var roadModalityEnum = RoadModalityCTeOS300Enum.Burden;

            var infCTeNorm = _cteDataVO.infCTeNorm;

            return roadModalityEnum;
        }
        /// <summary>
        /// Copies form names and per-page item limits from the road-modal settings; only the
        /// first-page name is turned from null into empty.
        /// </summary>
        private void SetFormularySettings()
        {
            // The contingency form is used here only when its Id is positive. Execute uses the
            // same check, so both pick the same form.
            var formulary = _contingency && _convert.ContingencyFormularyCTeOS?.Id > 0
                ? _convert.ContingencyFormularyCTeOS
                : _convert.FormularyCTeOS;

            _formularyNameFirstPage = formulary.RoadModal.FileNameFirstPage ?? string.Empty;
            _formularyNameSecondPage = formulary.RoadModal.FileNameSecondPage;
            _maxItemsInSecondPage = formulary.RoadModal.DocOriginNumberItemsSecondPage;
            _maxItemsInSecondPageDuplex = formulary.RoadModal.DocOriginNumberItemsSecondPageDuplex;
            _maxItemsInFirstPage = formulary.RoadModal.DocOriginNumberItemsFirstPage;
            _maxItemsInFirstPageDuplex = formulary.RoadModal.DocOriginNumberItemsFirstPageDuplex;
        }

        /// <summary>
        /// Writes one register as attribute, value and optional datatype, followed by a line break.
        /// The value is appended without escaping.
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
                sb.Append($"<datatype>{dataType}</datatype>");
            }

            sb.Append("</register>");
            sb.Append(Environment.NewLine);
        }

        private void MapFormsRegister(string tag, string value, StringBuilder sb)
        {
            MapFormsRegister(tag, value, null, sb);
        }

        /// <summary>
        /// FormatFields stays null until Execute succeeds; MaskedFields comes from the CTeOS
        /// mapper.
        /// </summary>
        public override IDictionary<string, MaskTypeEnum> MaskedFields => _maskedFields;
        public override IDictionary<string, FormatField> FormatFields => _formatFields;
    }
}

/*
 * Turns a parsed CTe into XMLDATA text: formulary pages, each with Form entries that carry printer
 * settings and a body of attribute/value registers. Execute drives it. A global manager parses the
 * document, the CTe type and modal pick formulary names and per-page item limits, additional data
 * and automatic fields become shared register text, and the item managers for that type are
 * loaded. Pages are then built one at a time, each taking the next slice of items, until no
 * manager asks for another page. Copies, other documents from DocumentsXml and Groups wrapping are
 * added next, the total page count is patched in by text replacement, and each page then passes
 * through VerifyCpnjCpf. State lives in instance fields that Execute resets and fills, so one
 * instance must not run two conversions at once.
 */
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.Caches;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe103;
using JalvaTec.eForms.DataServices.XmlData.Managers.CTe;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Documents;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace JalvaTec.eForms.DataServices.XmlData.Engines.CTe
{
    /// <summary>
    /// Supplies the base engine's MaskedFields and FormatFields; each of the seven managers is
    /// handed this engine in its constructor.
    /// </summary>
    public class ConversionEngineCTe103 : AbstractConvertXmlToXmlDataEngine
    {
        /// <summary>
        /// Exactly the text MapFormsRegister writes for the IDE_TOTALPAGES placeholder register;
        /// MountXmlDataGroupAndFormulary replaces every occurrence once the page count is known, so
        /// the two must change together.
        /// </summary>
        private static readonly String TotalPagesEmptyConst = "<value>{IDE_TOTALPAGES}</value>";
        /// <summary>
        /// {0} becomes _currentPage, e.g. &lt;value&gt;3&lt;/value&gt; for a CTe built as three
        /// pages.
        /// </summary>
        private static readonly String TotalPagesFilledConst = "<value>{0}</value>";
        /// <summary>
        /// Group key for additional data with no numeric suffix; only this group becomes the shared
        /// _xmlDataAdditional registers.
        /// </summary>
        private static String NormalAdditional = "normal";
        /// <summary>
        /// Null until the first Execute.
        /// </summary>
        private IDictionary<String, FormatField> _formatFields;
        private CTeXmlDataParameters _convert;
        /// <summary>
        /// Additional data from AddDataXml keyed by group: "normal" or a five-digit zero-padded
        /// suffix such as "00003". The whole map is handed to the original-document manager.
        /// </summary>
        private IDictionary<String, List<AdditionalField>> _additionals;
        /// <summary>
        /// Register text built from the normal group, appended to every CTe page and every
        /// other-document block.
        /// </summary>
        private String _xmlDataAdditional;
        /// <summary>
        /// Automatic-field register text, appended to every CTe page and every other-document
        /// block.
        /// </summary>
        private String _xmlDataAutomaticFields;

        /// <summary>
        /// Item managers for lists that can run over several pages; MountCTeXmlDataFormulary treats
        /// a true result from any GenerateXmlData call as a request for another page.
        /// </summary>
        private CTeOriginalDocumentManager103 _originalDocumentManager;
        private CTeRailRoadItemManager103 _railRoadItensManager;
        private CTeRoadItemManager103 _roadItensManager;
        private CTeDangerousProductsItemManager103 _dangerousProductsItensManager;
        private CTeDocumentSupplementedItemManager103 _documentSupplementedItensManager;
        private CTePrestSupplementedItemManager103 _prestSupplementedItensManager;
        /// <summary>
        /// Parses the whole CTe in Execute and supplies CteData and the XmlData block written on
        /// every page.
        /// </summary>
        private CTeXmlDataManager103 _globalManager;
        private CTeInfCTe103VO _cteDataVO;
        /// <summary>
        /// -1 means totalImpressoes was absent, empty or not a number; otherwise it replaces
        /// _convert.TotalPrint as the copy count.
        /// </summary>
        private Int32 _totalAddPrint = -1;

        /// <summary>
        /// -1 means AddDataXml had no usable PrintNumber; otherwise it outranks both _totalAddPrint
        /// and _convert.TotalPrint.
        /// </summary>
        private Int32 _printNumberFromDadosAdic = -1;
        /// <summary>
        /// Filled from DocumentsXml; each document is printed on its own formulary after the CTe
        /// pages.
        /// </summary>
        private List<NFeDocument> _otherDocuments;
        /// <summary>
        /// Set by SetFormularySettings only on the branch that applies and not reset at the start
        /// of Execute; only the file name without extension reaches the output.
        /// </summary>
        private String _formularyNameFirstPage = String.Empty;
        private String _formularyNameSecondPage = String.Empty;

        /// <summary>
        /// Count of CTe pages built so far, 1 while the first page is built. It also selects first-
        /// or second-page names and limits, and at the end it is the total page count.
        /// </summary>
        private Int32 _currentPage;

        /// <summary>
        /// True when ide.tpEmis is "2"; selects contingency printers, raw data and copy counts.
        /// </summary>
        private Boolean _contingency;

        private ModalTypeEnum _modalType;
        /// <summary>
        /// Assigned only when the modal is Road.
        /// </summary>
        private RoadModalityCTe103Enum _roadModality;
        private CTeTypeEnum _cteType;
        private CTeTpServEnum _tpServ;

        /// <summary>
        /// Per-page item limits, first page versus every later page. SetFormularySettings assigns
        /// only those that fit the CTe type and modal; the rest keep the value of an earlier
        /// Execute on this instance, or zero.
        /// </summary>
        private Int32 _maxItemsInFirstPage;
        private Int32 _maxItemsInSecondPage;

        private Int32 _maxNewVehiclesInFirstPage;
        private Int32 _maxNewVehiclesInSecondPage;

        private Int32 _maxDangerousProductsInFirstPage;
        private Int32 _maxDangerousProductsInSecondPage;

        private Int32 _maxRailRoadInFirstPage;
        private Int32 _maxRailRoadInSecondPage;

        private Int32 _maxDocSupplementedInFirstPage;
        private Int32 _maxDocSupplementedInSecondPage;

        private Int32 _maxPrestSupplementedInFirstPage;
        private Int32 _maxPrestSupplementedInSecondPage;

        /// <summary>
        /// Taken from CTe103Mapper once, when the engine is built.
        /// </summary>
        private IDictionary<String, MaskTypeEnum> _maskedFields = CTe103Mapper.MaskedFields;

        /// <summary>
        /// All seven managers get a reference to this engine and the same convertCodesToStr
        /// setting; no other state is set until Execute.
        /// </summary>
        public ConversionEngineCTe103(log4net.ILog log, bool convertCodesToStr)
        {
            Log = log;

            _originalDocumentManager = new CTeOriginalDocumentManager103(this);
            _railRoadItensManager = new CTeRailRoadItemManager103(this);
            _roadItensManager = new CTeRoadItemManager103(this);
            _dangerousProductsItensManager = new CTeDangerousProductsItemManager103(this);
            _documentSupplementedItensManager = new CTeDocumentSupplementedItemManager103(this);
            _prestSupplementedItensManager = new CTePrestSupplementedItemManager103(this);
            _globalManager = new CTeXmlDataManager103(this);

            _originalDocumentManager.ConvertCodesToString = convertCodesToStr;
            _railRoadItensManager.ConvertCodesToString = convertCodesToStr;
            _roadItensManager.ConvertCodesToString = convertCodesToStr;
            _dangerousProductsItensManager.ConvertCodesToString = convertCodesToStr;
            _documentSupplementedItensManager.ConvertCodesToString = convertCodesToStr;
            _prestSupplementedItensManager.ConvertCodesToString = convertCodesToStr;
            _globalManager.ConvertCodesToString = convertCodesToStr;
        }

        /// <summary>
        /// Order matters: LoadGlodalDefinitions needs CteData from the global manager,
        /// LoadAdditionals must precede the original-document manager that receives _additionals,
        /// and all managers must be loaded before the mount step asks them for pages. The result is
        /// written to _convert.XmlData, not returned.
        /// </summary>
        public override void Execute(AbstractXmlDataParameters convert)
        {
            var sb = new StringBuilder();

            _convert = (CTeXmlDataParameters)convert;
            _formatFields = _convert.FormatFields.FormatFieldsCollection;
            // Per-run counters are reset here because the instance may be reused; -1 marks a copy
            // count as not given.
            _currentPage = 0;
            _totalAddPrint = -1;
            _printNumberFromDadosAdic = -1;

            _globalManager.Execute(convert.XmlDocument);
            _cteDataVO = _globalManager.CteData;

            LoadGlodalDefinitions();
            LoadAdditionals();
            generateAdditionals();

            // Normal and Substituto carry original documents and modal lists, Complemento carries
            // supplemented lists; any other type, such as Anulacao, loads no item manager and so
            // yields a single page.
            if (_cteType == CTeTypeEnum.Normal || _cteType == CTeTypeEnum.Substituto)
            {
                _originalDocumentManager.Execute(convert.XmlDocument, _additionals, _tpServ, _convert.HideRemDocuments);

                // Only railroad and road modals have item managers; other modals list only
                // original documents.
                if (_modalType == ModalTypeEnum.RailRoad)
                {
                    _railRoadItensManager.Execute(convert.XmlDocument, _convert.ClearableFields, _convert.NotPrintDetVag);
                }
                else
                {
                    if (_modalType == ModalTypeEnum.Road)
                    {
                        _roadItensManager.Execute(convert.XmlDocument);
                        _dangerousProductsItensManager.Execute(convert.XmlDocument);
                    }
                }
            }
            else
            {
                if (_cteType == CTeTypeEnum.Complemento)
                {
                    _documentSupplementedItensManager.Execute(convert.XmlDocument);
                    _prestSupplementedItensManager.Execute(convert.XmlDocument);
                }
            }

            // Both must come before the mount step, which appends their output to the pages.
            IntegrateAutomaticFields();
            LoadDocuments();
            MountXmlDataGroupAndFormulary(sb, _convert.FormularyCTe, _convert.Formulary);

            // VerifyCpnjCpf runs on each page of the finished text, after the total page count has
            // been filled in.
            _convert.XmlData = ForEachPage(sb.ToString(), VerifyCpnjCpf);
        }

        /// <summary>
        /// Runs on one page of the final XML text (up to its XMLBody end), after every formulary
        /// is built, and prunes that page of CPF and CNPJ registers.
        /// </summary>
        private string VerifyCpnjCpf(string xml)
        {
            // For each party, a CNPJ register with a value causes the matching CPF registers to be
            // removed.
            var nos = new List<string>();
            nos.Add("REM_CNPJ");
            nos.Add("EXPED_CNPJ");
            nos.Add("RECEB_CNPJ");
            nos.Add("DEST_CNPJ");

            foreach (var no in nos)
            {
                // First occurrence of the name anywhere in the page; a match at index 0 is treated
                // as absent.
                int pos = xml.IndexOf(no);
                if (pos > 0)
                {
                    // +7 skips "<value>" itself; the slice up to the next "</value>" is this
                    // register's value, so <value></value> gives an empty slice and the party is
                    // left alone.
                    var begin = xml.IndexOf("<value>", pos) + 7;
                    var end = xml.IndexOf("</value>", pos);
                    if (!string.IsNullOrEmpty(xml.Substring(begin, end - begin)))
                    {
                        // REM_CNPJ becomes REM_CPF. The cut covers the whole register (+11 is the
                        // length of "</register>") plus two characters, the Windows
                        // Environment.NewLine that MapFormsRegister writes after each register, so
                        // this depends on that exact layout.
                        begin = xml.IndexOf("<register><attribute>" + no.Replace("CNPJ", "CPF") + "</attribute>");
                        if (begin != -1)
                        {
                            end = xml.IndexOf("</register>", begin) + 11;
                            xml = xml.Remove(begin, end - begin + 2);
                        }
                        // For the combined name, e.g. REM_CPFCNPJ, the search restarts one
                        // character past the first match, so only a second register is removed;
                        // the first one, or a lone one, stays.
                        begin = xml.IndexOf("<register><attribute>" + no.Replace("CNPJ", "CPFCNPJ") + "</attribute>");
                        if (begin != -1)
                        {
                            begin = xml.IndexOf("<register><attribute>" + no.Replace("CNPJ", "CPFCNPJ") + "</attribute>", begin + 1);
                            if (begin != -1)
                            {
                                end = xml.IndexOf("</register>", begin) + 11;
                                xml = xml.Remove(begin, end - begin + 2);
                            }
                        }
                    }
                }
            }

            return xml;
        }

        /// <summary>
        /// Rebuilds _otherDocuments from DocumentsXml. Each depth-1 element is one document; deeper
        /// elements become its additionals or barcodes, or for "formulario", the name of the
        /// formulary to print it on.
        /// </summary>
        private void LoadDocuments()
        {
            if (_otherDocuments != null)
                _otherDocuments.Clear();
            else
                _otherDocuments = new List<NFeDocument>();

            // A null or empty DocumentsXml leaves the list empty.
            if (!String.IsNullOrEmpty(_convert.DocumentsXml))
            {
                var stringReader = new System.IO.StringReader(_convert.DocumentsXml);

                AdditionalField additional = null;
                NFeDocument doc = null;
                try
                {
                    using (XmlReader reader = XmlReader.Create(stringReader))
                    {
                        while (reader.Read())
                        {
                            // Skips the XML declaration and the root element, so the root's end
                            // tag never reaches the EndElement case.
                            if (reader.Depth == 0)
                                continue;

                            switch (reader.NodeType)
                            {
                                case XmlNodeType.Element:
                                    if (reader.Depth == 1)
                                    {
                                        doc = new NFeDocument();
                                    }
                                    else
                                    {
                                        // campo, codigo and tipo are read as children in that
                                        // order. MoveToContent leaves the reader on the
                                        // codigobarra end tag, which the loop's next Read steps
                                        // over, so the EndElement case never sees it and adds no
                                        // stray additional.
                                        if (reader.LocalName.Equals("codigobarra"))
                                        {
                                            var codigobarra = new NFeDocumentoBarCode();
                                            reader.ReadStartElement();
                                            codigobarra.Field = reader.ReadElementString("campo");
                                            codigobarra.BarCode = reader.ReadElementString("codigo");
                                            codigobarra.Kind = reader.ReadElementString("tipo");
                                            reader.MoveToContent();
                                            doc.BarCodes.Add(codigobarra);
                                        }
                                        else
                                        {
                                            // Any other child becomes an additional named by its
                                            // local name; a self-closing child produces no
                                            // EndElement and is dropped.
                                            additional = new AdditionalField();
                                            additional.Name = reader.LocalName;
                                        }
                                    }
                                    break;
                                case XmlNodeType.Text:
                                    // Only Text nodes are taken, not CDATA or whitespace; values
                                    // are processed here because MapFormsRegister writes them
                                    // verbatim.
                                    additional.Value = reader.Value.ReplaceCharactersInXML();
                                    break;
                                case XmlNodeType.EndElement:
                                    // The end tag of a depth-1 element closes the current
                                    // document.
                                    if (reader.Depth == 1)
                                        _otherDocuments.Add(doc);
                                    else
                                    {
                                        if (additional.Name.Equals("formulario"))
                                            doc.Formulary = additional.Value;
                                        else
                                            doc.Additionals.Add(additional);
                                    }
                                    break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure discards every document parsed so far, complete ones included,
                    // so the CTe prints without other documents. The log carries the infCte Id
                    // attribute (empty when infCte is not found) and the raw documents text.
                    _otherDocuments.Clear();
                    var infCtePos = _convert.XmlDocument.FindElement("infCte", true);
                    var cteId = infCtePos != null ? infCtePos.FindAttribute("Id").ValueOrDefault() : string.Empty;
                    var logInfo = "Problema ao ler as informações dos demais formulários no CTe: {0}.\nDados do formulário:\n{1}\nDetalhes do problema:\n{2}";
                    Log.ErrorFormat(logInfo, cteId, _convert.DocumentsXml, ex.Message);
                }
            }
        }

        /// <summary>
        /// Returns the first RuntimeChoiced formulary whose InitialTag equals formKey, or null; a
        /// null formKey matches nothing because string.Equals(null) is false.
        /// </summary>
        private FormularyDefault FindFormulary(String formKey, List<FormularyDefault> formularies)
        {
            FormularyDefault formulary = null;
            foreach (var frm in formularies)
            {
                if (frm.RuntimeChoiced && frm.InitialTag.Equals(formKey))
                {
                    formulary = frm;
                    break;
                }
            }
            return formulary;
        }

        /// <summary>
        /// Builds one formulary block for an other document. The cache joins allFormularies before
        /// it is filled, and the builder is filled afterwards through the same reference. A skipped
        /// document logs an error and adds nothing.
        /// </summary>
        private void MountOtherDocuments(NFeDocument document, List<FormularyDefault> formularies, List<FormularyXmlDataCache> allFormularies)
        {
            var formulary = FindFormulary(document.Formulary, formularies);

            if (formulary == null)
            {
                var log = "Não foi possível imprimir o documento adicional para o job {0}, porque a tag inicial do formulário cadastrado no job não coincide com o valor '{1}' passado junto no CTe.";
                Log.ErrorFormat(log, _convert.JobName, document.Formulary);
                return;
            }

            // Honoured only when the job asks for the NotPrint flag to be checked.
            if (_convert.VerifyNotPrintFormulary && formulary.NotPrint)
            {
                Log.ErrorFormat("Não será gerado XMLDATA do documento adicional para o job {0}, porque o formulário {1} cadastrado no job está configurado para não ser impresso", _convert.JobName, formulary.Path);
                return;
            }

            var formCache = new FormularyXmlDataCache();
            formCache.Formulary = formulary;
            formCache.XmlData = new StringBuilder();

            allFormularies.Add(formCache);

            var sbXml = formCache.XmlData;

            sbXml.Append("<Formulary>");
            sbXml.Append("<XMLHead>");

            // B2B output gets one Form entry; otherwise the formulary's own TotalPrint applies,
            // not the CTe copy count, e.g. TotalPrint 2 writes two identical Form entries in the
            // head.
            var copies = _convert.IsB2B ? 1 : formulary.TotalPrint;

            for (int z = 1; z <= copies; z++)
            {
                // A set _convert.Printer overrides the formulary's own printers (see the
                // FormularyDefault overload).
                CreateFormularyEntry(formulary, ref sbXml, GetDocumentUser(Path.GetFileName(_convert.FilePath)), GetDocumentTitle(Path.GetFileName(_convert.FilePath)), _contingency, _convert.Printer?.Name, _convert.Printer?.Driver?.Commands);
            }

            sbXml.Append("</XMLHead>");
            sbXml.Append(XMLBodyBegin);

            // Each barcode becomes a DOCUMENTO_ register whose datatype is the barcode kind, while
            // plain additionals get none. No page-number registers are written, so these blocks
            // hold no IDE_TOTALPAGES placeholder.
            foreach (var barCode in document.BarCodes)
            {
                MapFormsRegister("DOCUMENTO_" + barCode.Field, barCode.BarCode, barCode.Kind, sbXml);
            }
            foreach (var additional in document.Additionals)
            {
                MapFormsRegister("DOCUMENTO_" + additional.Name, additional.Value, sbXml);
            }

            sbXml.Append(_xmlDataAdditional);
            sbXml.Append(_xmlDataAutomaticFields);

            sbXml.Append(XMLBodyEnd);
            sbXml.Append(XMLFormularyEnd);
        }

        /// <summary>
        /// Assembles the final text: CTe pages, optional sequential copies, other documents, Groups
        /// wrapping, then the total page patch. It leaves allFormularies and _otherDocuments empty.
        /// </summary>
        private void MountXmlDataGroupAndFormulary(StringBuilder sb, FormularyCTe formularyCTe, List<FormularyDefault> formularies)
        {
            // The pt-BR culture is not restored, so it stays in force on the calling thread after
            // Execute returns.
            Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("pt-BR");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-BR");

            List<FormularyXmlDataCache> allFormularies = new List<FormularyXmlDataCache>();

            MountFormulariesXmlData(formularyCTe, allFormularies);

            // Sequential printing repeats the whole page set, and MountCTeXmlDataFormulary then
            // writes one Form entry per page. Copy count rule: PrintNumber, else totalImpressoes,
            // else TotalPrint; ContingencyFSDATotalPrint replaces TotalPrint only in contingency
            // when neither of the first two was given.
            if (allFormularies.Count > 0 && !_convert.IsB2B && _convert.SequentialPrint)
            {
                var copies = 0;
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
                    copies = _convert.ContingencyFSDATotalPrint;
                }

                if (copies > 1)
                {
                    // Without the snapshot, each AddRange would copy the growing list and double
                    // it. The added items are the same cache objects, e.g. pages [p1, p2] with 3
                    // copies become [p1, p2, p1, p2, p1, p2].
                    var aux = new List<FormularyXmlDataCache>(allFormularies);
                    for (var i = 1; i < copies; i++)
                    {
                        allFormularies.AddRange(aux);
                    }
                }
            }

            // Other documents follow all CTe copies and are not repeated here; their copies are
            // Form entries in their own head.
            foreach (var xmlData in _otherDocuments)
                MountOtherDocuments(xmlData, formularies, allFormularies);

            for (var i = 0; i < allFormularies.Count; i++)
                allFormularies[i].Order = i;

            sb.Append(XMLBegin);
            sb.Append(XMLDataFileBegin);

            var pjlHeader = GetPrinterCommand(_convert.PjlHeader, _convert.Printer?.Driver?.Commands);
            var pjlFooter = GetPrinterCommand(_convert.PjlFooter, _convert.Printer?.Driver?.Commands);

            // Grouped puts every block under one Groups element; otherwise each block gets its
            // own. The PJL attributes come from _convert.PjlHeader and PjlFooter, not from the
            // per-Form CTe values.
            if (_convert.Grouped)
            {
                sb.Append("<Groups pjlHeaderData='" + pjlHeader + "' pjlFooterData='" + pjlFooter + "'>");

                foreach (var data in allFormularies)
                {
                    sb.Append(data.XmlData);
                }

                sb.Append(XMLGroupsEnd);
            }
            else
            {
                foreach (var data in allFormularies)
                {
                    sb.Append("<Groups pjlHeaderData='" + pjlHeader + "' pjlFooterData='" + pjlFooter + "'>");

                    sb.Append(data.XmlData);

                    sb.Append(XMLGroupsEnd);
                }
            }

            // Builders are emptied only after their text has been copied into sb, since repeated
            // blocks share one builder.
            foreach (var formData in allFormularies)
            {
                formData.XmlData.Length = 0;
            }

            sb.Append(XMLDataFileEnd);

            // Counts CTe pages only, not copies or other documents, e.g. two pages printed three
            // times still show 2.
            var totalPagesFilled = String.Format(TotalPagesFilledConst, _currentPage);

            sb.Replace(TotalPagesEmptyConst, totalPagesFilled);

            allFormularies.Clear();

            _otherDocuments.Clear();
        }

        /// <summary>
        /// Builds CTe pages recursively: each call adds one page, then recurses while any manager
        /// asks for more and a second-page formulary name exists. Every later page uses the
        /// second-page layout and limits; without that name only one page is built.
        /// </summary>
        private void MountFormulariesXmlData(FormularyCTe formularyCTe, List<FormularyXmlDataCache> allFormularies)
        {
            var formularyCache = new FormularyXmlDataCache();
            formularyCache.FormularyCTe = formularyCTe;
            formularyCache.XmlData = new StringBuilder();

            allFormularies.Add(formularyCache);

            if (MountCTeXmlDataFormulary(ref formularyCache.XmlData, formularyCTe) && !String.IsNullOrEmpty(_formularyNameSecondPage))
            {
                MountFormulariesXmlData(formularyCTe, allFormularies);
            }
        }


        /// <summary>
        /// Writes one CTe page into sb and returns true when another page is needed. _currentPage
        /// is raised first because CreateFormularyEntry and the item limits both read it.
        /// </summary>
        private Boolean MountCTeXmlDataFormulary(ref StringBuilder sb, FormularyCTe formulary)
        {
            _currentPage++;

            sb.Append("<Formulary>");
            sb.Append("<XMLHead>");

            var copies = 0;

            // Sequential and B2B pages get one Form entry. Otherwise the rule is PrintNumber, else
            // totalImpressoes, else TotalPrint, with ContingencyFSDATotalPrint in contingency only
            // when neither was given. E.g. totalImpressoes 3 gives three entries even in
            // contingency; a count of zero or less writes none.
            if (_convert.SequentialPrint || _convert.IsB2B)
            {
                copies = 1;
            }
            else
            {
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
                    copies = _convert.ContingencyFSDATotalPrint;
                }
            }

            for (var i = 1; i <= copies; i++)
            {
                CreateFormularyEntry(formulary, ref sb, GetDocumentUser(Path.GetFileName(_convert.FilePath)), GetDocumentTitle(Path.GetFileName(_convert.FilePath)), _contingency, _convert.Printer?.Name, _convert.Printer?.Driver?.Commands);
            }

            sb.Append("</XMLHead>");

            var sbXmlData = new StringBuilder();
            sbXmlData.Append(XMLBodyBegin);

            // Placeholder for the total page count, written so that its text matches
            // TotalPagesEmptyConst and patched after every page is built.
            MapFormsRegister("IDE_TOTALPAGES", "{IDE_TOTALPAGES}", sbXmlData);
            MapFormsRegister("IDE_CURRENTPAGE", _currentPage.ToString(), sbXmlData);
            
            sbXmlData.Append(_globalManager.XmlData);
            sbXmlData.Append(_xmlDataAdditional);

            // The logo goes in as a register with datatype LOGOTIPO, and only when the data is not
            // blank.
            if (!string.IsNullOrWhiteSpace(_convert.LogoBase64Data))
                MapFormsRegister("LOGOTIPO", _convert.LogoBase64Data, "LOGOTIPO", sbXmlData);

            var useOriginalDocumentManager = false;
            var useRailRoadItensManager = false;
            var useRoadItensManager = false;
            var useDangerousProductsItensManager = false;
            var useDocumentSupplementedItensManager = false;
            var usePrestSupplementedItensManager = false;

            // The limit for each list depends on whether this is the first page or a later one.
            if (_cteType == CTeTypeEnum.Normal || _cteType == CTeTypeEnum.Substituto)
            {
                var maxItens = _currentPage == 1 ? _maxItemsInFirstPage : _maxItemsInSecondPage;
                useOriginalDocumentManager = _originalDocumentManager.GenerateXmlData(maxItens, sbXmlData);

                if (_modalType == ModalTypeEnum.RailRoad)
                {
                    var maxItensByModal = _currentPage == 1 ? _maxRailRoadInFirstPage : _maxRailRoadInSecondPage;
                    useRailRoadItensManager = _railRoadItensManager.GenerateXmlData(maxItensByModal, sbXmlData);
                }
                else
                {
                    if (_modalType == ModalTypeEnum.Road)
                    {
                        var maxVeiculosItensByModal = _currentPage == 1 ? _maxNewVehiclesInFirstPage : _maxNewVehiclesInSecondPage;
                        useRoadItensManager = _roadItensManager.GenerateXmlData(maxVeiculosItensByModal, sbXmlData);

                        var maxItensByModal = _currentPage == 1 ? _maxDangerousProductsInFirstPage : _maxDangerousProductsInSecondPage;
                        useDangerousProductsItensManager = _dangerousProductsItensManager.GenerateXmlData(maxItensByModal, sbXmlData);
                    }
                }
            }
            else
            {
                if (_cteType == CTeTypeEnum.Complemento)
                {
                    var maxItensByModal = _currentPage == 1 ? _maxDocSupplementedInFirstPage : _maxDocSupplementedInSecondPage;
                    useDocumentSupplementedItensManager = _documentSupplementedItensManager.GenerateXmlData(maxItensByModal, sbXmlData);

                    maxItensByModal = _currentPage == 1 ? _maxPrestSupplementedInFirstPage : _maxPrestSupplementedInSecondPage;
                    usePrestSupplementedItensManager = _prestSupplementedItensManager.GenerateXmlData(maxItensByModal, sbXmlData);
                }
            }

            sbXmlData.Append(_xmlDataAutomaticFields);

            sbXmlData.Append(XMLBodyEnd);

            sb.Append(sbXmlData);

            sb.Append(XMLFormularyEnd);

            // Every flag is already computed, so the non-short-circuit operator has no effect on
            // which managers run; any true means another page.
            return useOriginalDocumentManager | useRailRoadItensManager | useRoadItensManager | useDangerousProductsItensManager | useDocumentSupplementedItensManager | usePrestSupplementedItensManager;
        }

        /// <summary>
        /// Writes one Form entry for a CTe page. The name comes from the contingency or normal CTe
        /// printer; a non-blank convertPrinterName replaces it and keeps the given commands,
        /// otherwise commands come from that CTe printer's driver. Raw data and PJL values are
        /// resolved through GetPrinterCommand with those commands.
        /// </summary>
        public void CreateFormularyEntry(FormularyCTe formulary, ref StringBuilder sbXml, String documentUser, String documentTitle, Boolean inContingency, String convertPrinterName, List<DriverCommand> commands)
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

            var rawdata = inContingency ? _convert.RawDataContingency : _convert.RawData;
            rawdata = GetPrinterCommand(rawdata, commands);

            var pjlHeader = GetPrinterCommand(_convert.PjlHeaderCTe, commands);
            var pjlFooter = GetPrinterCommand(_convert.PjlFooterCTe, commands);

            // Reads _currentPage, so it must already hold the page being written; every page after
            // the first shares the second-page name.
            var formName = _currentPage == 1 ? _formularyNameFirstPage : _formularyNameSecondPage;

            // Only the file name without directory or extension is written.
            sbXml.Append("<Form name=\"" + Path.GetFileNameWithoutExtension(formName) + "\">");
            sbXml.Append("<PrinterName>" + printerName + "</PrinterName>");
            sbXml.Append("<RawData>" + rawdata + "</RawData>");
            sbXml.Append("<InsertInCold>1</InsertInCold>");
            sbXml.Append("<IsDanfe>1</IsDanfe>");
            sbXml.Append("<DocumentUser>" + documentUser + "</DocumentUser>");
            sbXml.Append("<DocumentTitle>" + documentTitle + "</DocumentTitle>");
            sbXml.Append("<pjlHeaderData>" + pjlHeader + "</pjlHeaderData>");
            sbXml.Append("<pjlFooterData>" + pjlFooter + "</pjlFooterData>");

            // Automatic fields come from the CTe formulary's Config, not from
            // _convert.AutomaticFields.
            sbXml.Append(FillAutomaticFields(formulary.Config.AutomaticFields));

            sbXml.Append("</Form>");
        }

        /// <summary>
        /// Same layout for an other document, but printers, raw data, PJL values, flags and form
        /// name come from the formulary itself, and _currentPage is not read.
        /// </summary>
        public void CreateFormularyEntry(FormularyDefault formulary, ref StringBuilder sbXml, String documentUser, String documentTitle, Boolean inContingency, String convertPrinterName, List<DriverCommand> commands)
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

            var rawdata = inContingency ? formulary.RawDataContingency : formulary.RawData;
            rawdata = GetPrinterCommand(rawdata, commands);

            var pjlHeader = GetPrinterCommand(formulary.PjlHeaderData, commands);
            var pjlFooter = GetPrinterCommand(formulary.PjlFooterData, commands);

            sbXml.Append("<Form name=\"" + Path.GetFileNameWithoutExtension(formulary.Path) + "\">");
            sbXml.Append("<PrinterName>" + printerName + "</PrinterName>");
            sbXml.Append("<RawData>" + rawdata + "</RawData>");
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
        /// ReplaceCharactersInXML is applied to the whole assembled text, tags included, whereas
        /// LoadAdditionals applies it to each value.
        /// </summary>
        private void IntegrateAutomaticFields()
        {
            var sb = new StringBuilder();

            foreach (var automaticField in _convert.AutomaticFields)
            {
                MapFormsRegister(automaticField.Name, automaticField.Value, sb);
            }

            _xmlDataAutomaticFields = sb.ToString().ReplaceCharactersInXML();
        }

        /// <summary>
        /// Only the normal group becomes register text; numbered groups stay in _additionals for
        /// the original-document manager. With no normal group the text stays empty.
        /// </summary>
        private void generateAdditionals()
        {
            _xmlDataAdditional = String.Empty;

            if (_additionals == null) return;

            List<AdditionalField> listNormalAdditionals;

            if (_additionals.TryGetValue(NormalAdditional, out listNormalAdditionals))
            {
                var sb = new StringBuilder();

                foreach (var additional in listNormalAdditionals)
                {
                    MapFormsRegister(additional.Name, additional.Value, sb);
                }

                _xmlDataAdditional = sb.ToString();
            }
        }

        /// <summary>
        /// Every element below the root becomes one additional named DADOSADIC_ plus its local
        /// name, with nesting flattened. Malformed AddDataXml throws out of Execute, since nothing
        /// here catches it.
        /// </summary>
        public void LoadAdditionals()
        {
            if (_additionals != null)
                _additionals.Clear();
            else
                _additionals = new Dictionary<String, List<AdditionalField>>();

            if (!String.IsNullOrEmpty(_convert.AddDataXml))
            {
                using (XmlReader reader = XmlReader.Create(new System.IO.StringReader(_convert.AddDataXml)))
                {
                    AdditionalField additional = null;

                    while (reader.Read())
                    {
                        if (reader.Depth == 0)
                            continue;
                        else if (reader.NodeType == XmlNodeType.Element)
                        {
                            additional = new AdditionalField();
                            additional.Name = "DADOSADIC_" + reader.LocalName;
                        }
                        else if (reader.NodeType == XmlNodeType.Text)
                        {
                            additional.Value = reader.Value.ReplaceCharactersInXML();
                        }
                        else if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            var group = NormalAdditional;
                            // A name with a dot and no "_INF." goes to the group after the first
                            // dot, zero-padded to five characters: DADOSADIC_obs.3 goes to "00003"
                            // and keeps its full name. Names with "_INF." or no dot go to
                            // "normal".
                            var ptKeyIndex = additional.Name.IndexOf(".");
                            var infButKeyIndex = additional.Name.IndexOf("_INF.");

                            if (ptKeyIndex != -1 && infButKeyIndex == -1)
                            {
                                group = additional.Name.Substring(++ptKeyIndex);
                                group = group.PadLeft(5, '0');
                            }
                            else
                            {
                                // A numeric totalImpressoes sets the copy count, a non-numeric one
                                // resets it to -1, and an empty one leaves it unchanged. It is
                                // still added to the normal group and written as a register.
                                if (additional.Name.Equals("DADOSADIC_totalImpressoes"))
                                {
                                    if (!String.IsNullOrEmpty(additional.Value))
                                    {
                                        var value = 0;
                                        if (!int.TryParse(additional.Value, out value))
                                        {
                                            _totalAddPrint = -1;
                                        }
                                        else
                                        {
                                            _totalAddPrint = value;
                                        }
                                    }
                                }
                            }

                            List<AdditionalField> listAdditionals;

                            if (!_additionals.TryGetValue(group, out listAdditionals))
                            {
                                listAdditionals = new List<AdditionalField>();
                                _additionals[group] = listAdditionals;
                            }

                            listAdditionals.Add(additional);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Must run after the global manager. SetFormularySettings comes last because it reads the
        /// contingency flag, modal, road modality and type set before it.
        /// </summary>
        private void LoadGlodalDefinitions()
        {
            _contingency = _cteDataVO.ide.tpEmis.Equals("2");
            _modalType = GetModalType();

            if (_modalType == ModalTypeEnum.Road)
                _roadModality = GetRoadModality();

            // A non-numeric tpCTe or tpServ makes Convert.ToInt32 throw.
            _cteType = (CTeTypeEnum)Convert.ToInt32(_cteDataVO.ide.tpCTe);
            _tpServ = (CTeTpServEnum)Convert.ToInt32(_cteDataVO.ide.tpServ);

            SetFormularySettings();

            // PrintNumber is found by a plain text check before the full parse. A non-numeric
            // value throws in Convert.ToInt32. A null or empty AddDataXml is skipped, as in
            // LoadAdditionals.
            if (!String.IsNullOrEmpty(_convert.AddDataXml) && _convert.AddDataXml.Contains("<PrintNumber>"))
            {
                var printNumber = XDocument.Parse(_convert.AddDataXml).FindElement("PrintNumber").ValueOrDefault();
                if (!string.IsNullOrWhiteSpace(printNumber))
                {
                    _printNumberFromDadosAdic = Convert.ToInt32(printNumber);
                }
            }
        }

        /// <summary>
        /// Maps ide.modal codes "01" to "05"; anything else gives Unknown, which
        /// SetFormularySettings matches to no case.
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
                default:
                    return ModalTypeEnum.Unknown;
            }
        }

        /// <summary>
        /// Without infCTeNorm the result is ClosedBurden. With lota "1", peri outranks veicNovos,
        /// so both non-empty gives DangerousBurden; otherwise peri decides between the two
        /// fractioned kinds.
        /// </summary>
        public RoadModalityCTe103Enum GetRoadModality()
        {
            RoadModalityCTe103Enum modality = RoadModalityCTe103Enum.ClosedBurden;

            if (_cteDataVO.infCTeNorm == null)
                return modality;

            if (_cteDataVO.infCTeNorm.rodo.lota.Equals("1"))
            {
                modality = RoadModalityCTe103Enum.ClosedBurden;

                if (_cteDataVO.infCTeNorm.veicNovos.Count != 0)
                {
                    modality = RoadModalityCTe103Enum.NewVehicles;
                }

                if (_cteDataVO.infCTeNorm.peri.Count != 0)
                {
                    modality = RoadModalityCTe103Enum.DangerousBurden;
                }
            }
            else
            {
                modality = _cteDataVO.infCTeNorm.peri.Count > 0 ? RoadModalityCTe103Enum.FractionedDangerousBurden : RoadModalityCTe103Enum.FractionedBurden;
            }


            return modality;
        }

        /// <summary>
        /// Normal, Substituto and Anulacao read the modal's config, Complemento reads
        /// SupplementedModal, and any other type changes nothing.
        /// </summary>
        private void SetFormularySettings()
        {
            if (_cteType == CTeTypeEnum.Normal || _cteType == CTeTypeEnum.Substituto || _cteType == CTeTypeEnum.Anulacao)
            {
                switch (_modalType)
                {
                    case ModalTypeEnum.Road:
                        _formularyNameFirstPage = _convert.FormularyCTe.RoadModal.FileNameFirstPage;
                        _formularyNameSecondPage = _convert.FormularyCTe.RoadModal.FileNameSecondPage;

                        // Road starts from RoadModal's names and second-page limit. A
                        // road-modality config then replaces the first-page name only when it is
                        // non-empty, and the second-page limit only together with its second-page
                        // name; its first-page limit always applies.
                        _maxItemsInSecondPage = _convert.FormularyCTe.RoadModal.DocOriginNumberItemsSecondPage;

                        // Anulacao prints its single page on the second-page formulary with the
                        // second-page limit and skips the modality overrides.
                        if (_cteType == CTeTypeEnum.Anulacao)
                        {
                            _maxItemsInFirstPage = _convert.FormularyCTe.RoadModal.DocOriginNumberItemsSecondPage;
                            _formularyNameFirstPage = _convert.FormularyCTe.RoadModal.FileNameSecondPage;
                        }

                        {
                            if (_cteType != CTeTypeEnum.Anulacao)
                            {
                                switch (_roadModality)
                                {
                                    case RoadModalityCTe103Enum.ClosedBurden:
                                        if (!String.IsNullOrEmpty(_convert.FormularyCTe.RoadModal.ClosedBurden.FileNameFirstPage))
                                        {
                                            _formularyNameFirstPage = _convert.FormularyCTe.RoadModal.ClosedBurden.FileNameFirstPage;
                                        }

                                        if (!String.IsNullOrEmpty(_convert.FormularyCTe.RoadModal.ClosedBurden.FileNameSecondPage))
                                        {
                                            _maxItemsInSecondPage = _convert.FormularyCTe.RoadModal.ClosedBurden.DocOriginNumberItemsSecondPage;
                                            _formularyNameSecondPage = _convert.FormularyCTe.RoadModal.ClosedBurden.FileNameSecondPage;
                                        }

                                        _maxItemsInFirstPage = _convert.FormularyCTe.RoadModal.ClosedBurden.DocOriginNumberItemsFirstPage;
                                        break;
                                    case RoadModalityCTe103Enum.DangerousBurden:
                                        if (!String.IsNullOrEmpty(_convert.FormularyCTe.RoadModal.DangerousBurden.FileNameFirstPage))
                                        {
                                            _formularyNameFirstPage = _convert.FormularyCTe.RoadModal.DangerousBurden.FileNameFirstPage;
                                        }

                                        if (!String.IsNullOrEmpty(_convert.FormularyCTe.RoadModal.DangerousBurden.FileNameSecondPage))
                                        {
                                            _maxItemsInSecondPage = _convert.FormularyCTe.RoadModal.DangerousBurden.DocOriginNumberItemsSecondPage;
                                            _formularyNameSecondPage = _convert.FormularyCTe.RoadModal.DangerousBurden.FileNameSecondPage;
                                        }

                                        _maxItemsInFirstPage = _convert.FormularyCTe.RoadModal.DangerousBurden.DocOriginNumberItemsFirstPage;

                                        _maxDangerousProductsInFirstPage = _convert.FormularyCTe.RoadModal.DangerousBurden.DangerousProductsNumberItemsFirstPage;
                                        _maxDangerousProductsInSecondPage = _convert.FormularyCTe.RoadModal.DangerousBurden.DangerousProductsNumberItemsSecondPage;
                                        break;
                                    case RoadModalityCTe103Enum.FractionedDangerousBurden:
                                        if (!String.IsNullOrEmpty(_convert.FormularyCTe.RoadModal.FractionedDangerousBurden.FileNameFirstPage))
                                        {
                                            _formularyNameFirstPage = _convert.FormularyCTe.RoadModal.FractionedDangerousBurden.FileNameFirstPage;
                                        }

                                        if (!String.IsNullOrEmpty(_convert.FormularyCTe.RoadModal.FractionedDangerousBurden.FileNameSecondPage))
                                        {
                                            _maxItemsInSecondPage = _convert.FormularyCTe.RoadModal.FractionedDangerousBurden.DocOriginNumberItemsSecondPage;
                                            _formularyNameSecondPage = _convert.FormularyCTe.RoadModal.FractionedDangerousBurden.FileNameSecondPage;
                                        }

                                        _maxItemsInFirstPage = _convert.FormularyCTe.RoadModal.FractionedDangerousBurden.DocOriginNumberItemsFirstPage;

                                        _maxDangerousProductsInFirstPage = _convert.FormularyCTe.RoadModal.FractionedDangerousBurden.DangerousProductsNumberItemsFirstPage;
                                        _maxDangerousProductsInSecondPage = _convert.FormularyCTe.RoadModal.FractionedDangerousBurden.DangerousProductsNumberItemsSecondPage;
                                        break;
                                    case RoadModalityCTe103Enum.FractionedBurden:
                                        if (!String.IsNullOrEmpty(_convert.FormularyCTe.RoadModal.FractionedBurden.FileNameFirstPage))
                                        {
                                            _formularyNameFirstPage = _convert.FormularyCTe.RoadModal.FractionedBurden.FileNameFirstPage;
                                        }

                                        if (!String.IsNullOrEmpty(_convert.FormularyCTe.RoadModal.FractionedBurden.FileNameSecondPage))
                                        {
                                            _maxItemsInSecondPage = _convert.FormularyCTe.RoadModal.FractionedBurden.DocOriginNumberItemsSecondPage;
                                            _formularyNameSecondPage = _convert.FormularyCTe.RoadModal.FractionedBurden.FileNameSecondPage;
                                        }

                                        _maxItemsInFirstPage = _convert.FormularyCTe.RoadModal.FractionedBurden.DocOriginNumberItemsFirstPage;
                                        break;
                                    // The NewVehicles modality reads the NewVehiclesClosed config,
                                    // including the new-vehicle list limits.
                                    case RoadModalityCTe103Enum.NewVehicles:
                                        if (!String.IsNullOrEmpty(_convert.FormularyCTe.RoadModal.NewVehiclesClosed.FileNameFirstPage))
                                        {
                                            _formularyNameFirstPage = _convert.FormularyCTe.RoadModal.NewVehiclesClosed.FileNameFirstPage;
                                        }

                                        if (!String.IsNullOrEmpty(_convert.FormularyCTe.RoadModal.NewVehiclesClosed.FileNameSecondPage))
                                        {
                                            _maxItemsInSecondPage = _convert.FormularyCTe.RoadModal.NewVehiclesClosed.DocOriginNumberItemsSecondPage;
                                            _formularyNameSecondPage = _convert.FormularyCTe.RoadModal.NewVehiclesClosed.FileNameSecondPage;
                                        }

                                        _maxItemsInFirstPage = _convert.FormularyCTe.RoadModal.NewVehiclesClosed.DocOriginNumberItemsFirstPage;

                                        _maxNewVehiclesInFirstPage = _convert.FormularyCTe.RoadModal.NewVehiclesClosed.NewVehiclesNumberItemsFirstPage;
                                        _maxNewVehiclesInSecondPage = _convert.FormularyCTe.RoadModal.NewVehiclesClosed.NewVehiclesNumberItemsSecondPage;
                                        break;
                                }
                            }
                        }
                        break;
                    // Railroad adds wagon limits for the railroad item manager.
                    case ModalTypeEnum.RailRoad:
                        _formularyNameFirstPage = _convert.FormularyCTe.RailRoadModal.FileNameFirstPage;
                        _formularyNameSecondPage = _convert.FormularyCTe.RailRoadModal.FileNameSecondPage;

                        _maxRailRoadInFirstPage = _convert.FormularyCTe.RailRoadModal.VagoesFirstPage;
                        _maxRailRoadInSecondPage = _convert.FormularyCTe.RailRoadModal.VagoesSecondPage;

                        _maxItemsInFirstPage = _convert.FormularyCTe.RailRoadModal.DocOriginNumberItemsFirstPage;
                        _maxItemsInSecondPage = _convert.FormularyCTe.RailRoadModal.DocOriginNumberItemsSecondPage;
                        break;
                    case ModalTypeEnum.WaySewer:
                        _formularyNameFirstPage = _convert.FormularyCTe.WaySewerModal.FileNameFirstPage;
                        _formularyNameSecondPage = _convert.FormularyCTe.WaySewerModal.FileNameSecondPage;

                        _maxItemsInFirstPage = _convert.FormularyCTe.WaySewerModal.DocOriginNumberItemsFirstPage;
                        _maxItemsInSecondPage = _convert.FormularyCTe.WaySewerModal.DocOriginNumberItemsSecondPage;
                        break;
                    case ModalTypeEnum.PlaneRoad:
                        _formularyNameFirstPage = _convert.FormularyCTe.PlaneRoadModal.FileNameFirstPage;
                        _formularyNameSecondPage = _convert.FormularyCTe.PlaneRoadModal.FileNameSecondPage;

                        _maxItemsInFirstPage = _convert.FormularyCTe.PlaneRoadModal.DocOriginNumberItemsFirstPage;
                        _maxItemsInSecondPage = _convert.FormularyCTe.PlaneRoadModal.DocOriginNumberItemsSecondPage;
                        break;
                    case ModalTypeEnum.WayWater:
                        _formularyNameFirstPage = _convert.FormularyCTe.WayWaterModal.FileNameFirstPage;
                        _formularyNameSecondPage = _convert.FormularyCTe.WayWaterModal.FileNameSecondPage;

                        _maxItemsInFirstPage = _convert.FormularyCTe.WayWaterModal.DocOriginNumberItemsFirstPage;
                        _maxItemsInSecondPage = _convert.FormularyCTe.WayWaterModal.DocOriginNumberItemsSecondPage;
                        break;
                }
            }
            else
            {
                // Complemento sets only names and the two supplemented-list limits; the
                // original-document limits are not used for this type.
                if (_cteType == CTeTypeEnum.Complemento)
                {
                    _formularyNameFirstPage = _convert.FormularyCTe.SupplementedModal.FileNameFirstPage;
                    _formularyNameSecondPage = _convert.FormularyCTe.SupplementedModal.FileNameSecondPage;

                    _maxDocSupplementedInFirstPage = _convert.FormularyCTe.SupplementedModal.DocSupplementedNumberItemsFirstPage;
                    _maxDocSupplementedInSecondPage = _convert.FormularyCTe.SupplementedModal.DocSupplementedNumberItemsSecondPage;

                    _maxPrestSupplementedInFirstPage = _convert.FormularyCTe.SupplementedModal.PrestNumberItemsFirstPage;
                    _maxPrestSupplementedInSecondPage = _convert.FormularyCTe.SupplementedModal.PrestNumberItemsSecondPage;
                }
            }
        }

        /// <summary>
        /// Writes one register followed by Environment.NewLine, with the value written verbatim, so
        /// callers pass text already processed for XML. The datatype element is written only when
        /// dataType is non-empty, and VerifyCpnjCpf depends on this exact layout.
        /// </summary>
        private void MapFormsRegister(String tag, String value, String dataType, StringBuilder sb)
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

        /// <summary>
        /// Writes a register without a datatype.
        /// </summary>
        private void MapFormsRegister(String tag, String value, StringBuilder sb)
        {
            MapFormsRegister(tag, value, null, sb);
        }

        /// <summary>
        /// Returns the mask map taken from CTe103Mapper when the engine was built.
        /// </summary>
        public override IDictionary<String, MaskTypeEnum> MaskedFields
        {
            get { return _maskedFields; }
        }

        /// <summary>
        /// Null before the first Execute.
        /// </summary>
        public override IDictionary<String, FormatField> FormatFields
        {
            get { return _formatFields; }
        }
    }
}

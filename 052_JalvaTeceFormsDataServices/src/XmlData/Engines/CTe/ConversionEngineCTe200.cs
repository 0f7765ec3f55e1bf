/*
 * Converts an electronic transport document (CTe, model 57) XML into an XMLData string that
 * describes the printed formularies, their copies and their field registers. Execute drives the
 * flow. The global manager parses the XML into a value object. Settings are derived from it:
 * contingency, modal, form files and per-page item limits. Additional data is read, and the modal
 * item managers are loaded. MountXmlDataGroupAndFormulary then builds one DACTe formulary per
 * page, recursing while a page reports more data, and appends copies and extra documents. All
 * state lives in instance fields that Execute resets or overwrites, so one instance handles one
 * conversion at a time.
 */
using log4net;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.Caches;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe200;
using JalvaTec.eForms.DataServices.XmlData.Managers.CTe;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Documents;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Groups;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace JalvaTec.eForms.DataServices.XmlData.Engines.CTe
{
    /// <summary>
    /// <seealso cref="JalvaTec.eForms.DataServices.XmlData.Engines.AbstractConvertXmlToXmlDataEngine"/>
    /// Classe que converte um XML do Conhecimento de Transporte Eletrônico em Formulário específicos para XMLData.
    /// Modelo de Documento 57.
    /// </summary>
    public class ConversionEngineCTe200 : AbstractConvertXmlToXmlDataEngine
    {
        /// <summary>
        /// Dictionary key for additional fields that carry no page suffix; generateAdditionals
        /// emits only this group, into every page.
        /// </summary>
        private static string NormalAdditional = "normal";
        /// <summary>
        /// Placeholder written as the IDE_TOTALPAGES value of each page;
        /// MountXmlDataGroupAndFormulary swaps it for the final page count once all pages exist.
        /// </summary>
        private readonly static string TotalPagesEmptyConst = "<value>{IDE_TOTALPAGES}</value>";
        /// <summary>
        /// Format used for that replacement; {0} becomes _currentPage.
        /// </summary>
        private readonly static string TotalPagesFilledConst = "<value>{0}</value>";

        /// <summary>
        /// Format rules taken from the parameters at the start of Execute and exposed through
        /// FormatFields; it stays null until the first Execute.
        /// </summary>
        private IDictionary<string, FormatField> _formatFields;
        /// <summary>
        /// Parameters of the current Execute, cast to the CTe type; almost every step reads job
        /// options from here.
        /// </summary>
        private CTeXmlDataParameters _convert;
        /// <summary>
        /// Additional fields grouped by key: NormalAdditional, or a page suffix left-padded to five
        /// digits, for example DADOSADIC_obs.2 stored under "00002".
        /// </summary>
        private IDictionary<string, List<AdditionalField>> _additionals;
        /// <summary>
        /// Registers built from the "normal" additional group, appended to every DACTe page and to
        /// every extra document.
        /// </summary>
        private string _xmlDataAdditional = null;
        /// <summary>
        /// Registers built from the job's automatic fields, appended at the end of every DACTe page
        /// body and to extra documents.
        /// </summary>
        private string _xmlDataAutomaticFields = null;
        /// <summary>
        /// Collects original documents in Execute; MountCTeXmlDataFormulary then asks it for one
        /// page of items at a time.
        /// </summary>
        private CTeOriginalDocumentManager200 _originalDocumentManager = null;
        /// <summary>
        /// Railroad item source, loaded only when the modal is RailRoad.
        /// </summary>
        private CTeRailRoadItemManager200 _railRoadItensManager = null;
        /// <summary>
        /// Road new-vehicle item source; loaded together with the dangerous products manager when
        /// the modal is Road.
        /// </summary>
        private CTeRoadItemManager200 _roadItensManager = null;
        private CTeDangerousProductsItemManager200 _dangerousProductsItensManager = null;
        private CTeWayWaterItemManager200 _wayWaterItensManager = null;
        /// <summary>
        /// Parses the whole CTe; its CteData feeds the global definitions and its XmlData is the
        /// block shared by every page.
        /// </summary>
        private CTeXmlDataManager200 _globalManager = null;
        /// <summary>
        /// Parsed CTe data; tpEmis, modal, tpCTe and tpServ are read from its ide section.
        /// </summary>
        private CTeInfCTe200VO _cteDataVO = null;
        /// <summary>
        /// Extra documents parsed from DocumentsXml; each one becomes its own formulary after the
        /// DACTe pages.
        /// </summary>
        private List<NFeDocument> _otherDocuments = null;
        /// <summary>
        /// DACTe page counter, incremented once per page built. Page 1 uses the first-page limits
        /// and form file, and every later page the second-page ones. The final value is the total
        /// page count.
        /// </summary>
        private int _currentPage = 0;
        /// <summary>
        /// True when tpEmis is "4" or "5"; it selects contingency printers, raw data, formulary and
        /// copy count.
        /// </summary>
        private bool _contingency = false;
        /// <summary>
        /// True only for tpEmis "4"; it makes the copy count come from the formulary's
        /// ContingencyCopiesQuantity, overriding all other sources.
        /// </summary>
        private bool _isEPEC = false;
        /// <summary>
        /// Copy count from the DADOSADIC_totalImpressoes additional; -1 means absent or not an
        /// integer.
        /// </summary>
        private int _totalAddPrint = -1;
        /// <summary>
        /// Copy count from a PrintNumber element in AddDataXml; -1 means absent. When set, it
        /// outranks _totalAddPrint and the job total.
        /// </summary>
        private int _printNumberFromDadosAdic = -1;
        /// <summary>
        /// BaseForm value from AddDataXml; ValidateFormularyName uses it to replace the bracketed
        /// part of form file names. Null or empty disables that.
        /// </summary>
        private string _baseForm = string.Empty;
        /// <summary>
        /// Form file for page 1, chosen by SetFormularySettings from the CTe type, modal and road
        /// modality.
        /// </summary>
        private string _formularyNameFirstPage = string.Empty;
        /// <summary>
        /// Form file for pages after the first; when empty, MountFormulariesXmlData never builds a
        /// second page.
        /// </summary>
        private string _formularyNameSecondPage = string.Empty;
        //Global Params
        private ModalTypeEnum _ModalTypeEnum;
        /// <summary>
        /// Set only when the modal is Road; otherwise it keeps its previous value, which is read
        /// only under Road.
        /// </summary>
        private RoadModalityCTe200Enum _RoadModality200;
        private CTeTypeEnum _CTeTypeEnum;
        private CTeTpServEnum _tpServ;
        //custom params
        private int _maxItemsInFirstPage;
        private int _maxItemsInSecondPage;
        private int _maxNewVehiclesInFirstPage;
        private int _maxNewVehiclesInSecondPage;
        private int _maxDangerousProductsInFirstPage;
        private int _maxDangerousProductsInSecondPage;
        //custom params duplex
        private int _maxItemsInFirstPageDuplex;
        private int _maxItemsInSecondPageDuplex;
        private int _maxNewVehiclesInFirstPageDuplex;
        private int _maxNewVehiclesInSecondPageDuplex;
        private int _maxDangerousProductsInFirstPageDuplex;
        private int _maxDangerousProductsInSecondPageDuplex;
        //Railroad params
        private int _maxRailRoadInFirstPage;
        private int _maxRailRoadInSecondPage;
        private int _maxRailRoadInFirstPageDuplex;
        private int _maxRailRoadInSecondPageDuplex;
        //Way Water params
        private int _maxWayWaterInFirstPage;
        private int _maxWayWaterInSecondPage;
        private int _maxWayWaterInFirstPageDuplex;
        private int _maxWayWaterInSecondPageDuplex;
        //Subplemented params
        private int _maxDocSupplementedInFirstPage;
        private int _maxDocSupplementedInSecondPage;
        private int _maxPrestSupplementedInFirstPage;
        private int _maxPrestSupplementedInSecondPage;
        //Subplemented params duplex
        private int _maxDocSupplementedInFirstPageDuplex;
        private int _maxDocSupplementedInSecondPageDuplex;
        private int _maxPrestSupplementedInFirstPageDuplex;
        private int _maxPrestSupplementedInSecondPageDuplex;

        /// <summary>
        /// Field masking rules from the CTe200 mapper, returned by MaskedFields.
        /// </summary>
        private IDictionary<string, MaskTypeEnum> _maskedFields = Mappers.CTe200Mapper.MaskedFields;
        public override IDictionary<string, MaskTypeEnum> MaskedFields { get { return _maskedFields; } }
        /// <summary>
        /// Returns the format rules loaded by the latest Execute.
        /// </summary>
        public override IDictionary<string, FormatField> FormatFields
        {
            get { return _formatFields; }
        }

        /// <summary>
        /// Método construtor.
        /// </summary>
        /// <param name="log">instância de logger a ser utilizada pelo componente</param>
        public ConversionEngineCTe200(ILog log, bool convertCodesToStr)
        {
            // Each manager receives this engine, and the same code-to-text flag is set on all six
            // managers so every part of the output renders codes the same way.
            this.Log = log;
            _originalDocumentManager = new CTeOriginalDocumentManager200(this);
            _railRoadItensManager = new CTeRailRoadItemManager200(this);
            _roadItensManager = new CTeRoadItemManager200(this);
            _dangerousProductsItensManager = new CTeDangerousProductsItemManager200(this);
            _wayWaterItensManager = new CTeWayWaterItemManager200(this);
            _globalManager = new CTeXmlDataManager200(this);

            //globals settings
            _originalDocumentManager.ConvertCodesToString = convertCodesToStr;
            _railRoadItensManager.ConvertCodesToString = convertCodesToStr;
            _roadItensManager.ConvertCodesToString = convertCodesToStr;
            _dangerousProductsItensManager.ConvertCodesToString = convertCodesToStr;
            _wayWaterItensManager.ConvertCodesToString = convertCodesToStr;
            _globalManager.ConvertCodesToString = convertCodesToStr;
        }

        /// <summary>
        /// Executa a conversão dos dados do XML para o XMLData. 
        /// </summary>
        public override void Execute(AbstractXmlDataParameters convert)
        {
            // Receives the complete XMLData for all formularies of this run.
            StringBuilder sb = new StringBuilder();
            _convert = (CTeXmlDataParameters)convert;
            _formatFields = _convert.FormatFields.FormatFieldsCollection;
            // Per-run counters are reset so a reused instance starts again at page zero, with no
            // copy overrides from the previous CTe.
            _currentPage = 0;
            _totalAddPrint = -1;
            _printNumberFromDadosAdic = -1;

            // Must run first: LoadGlodalDefinitions reads the CteData produced here, and every
            // page appends this manager's XmlData.
            _globalManager.Execute(convert.XmlDocument);
            _cteDataVO = _globalManager.CteData;
            // Sets contingency, modal, type, form files, limits, PrintNumber and BaseForm.
            // LoadAdditionals then runs and may set _totalAddPrint, and generateAdditionals needs
            // its result.
            LoadGlodalDefinitions();
            LoadAdditionals();
            generateAdditionals(); //gerar os adicionais que serão utilizados em todos os documentos, sem necessidade de estarem no XMl
            //capturar dados do documento original
            if (_CTeTypeEnum == CTeTypeEnum.Normal || _CTeTypeEnum == CTeTypeEnum.Substituto)
            {
                _originalDocumentManager.Execute(convert.XmlDocument, _additionals, _tpServ, _convert.HideRemDocuments);
                // Road feeds two managers and RailRoad and WayWater one each. The PlaneRoad,
                // WaySewer and MultiModal modals collect no modal items here.
                switch (_ModalTypeEnum)
                {
                    case ModalTypeEnum.RailRoad:
                        _railRoadItensManager.Execute(convert.XmlDocument, _convert.ClearableFields, _convert.NotPrintDetVag);
                        break;
                    case ModalTypeEnum.Road:
                        _roadItensManager.Execute(convert.XmlDocument);
                        _dangerousProductsItensManager.Execute(convert.XmlDocument);
                        break;
                    case ModalTypeEnum.WayWater:
                        _wayWaterItensManager.Execute(convert.XmlDocument);
                        break;
                }
            }
            //preenche e substitui dados automaticos
            IntegrateAutomaticFields();
            //cria xmldatas
            LoadDocuments();
            // The contingency formulary is used only in contingency and when it exists with an Id
            // above zero; a null formulary makes the comparison false. SetFormularySettings makes
            // the same choice.
            FormularyCTe formCTe = _contingency && _convert.ContingencyFormularyCTe?.Id > 0 ? _convert.ContingencyFormularyCTe : _convert.FormularyCTe;
            MountXmlDataGroupAndFormulary(ref sb, ref formCTe, _convert.Formulary);

            var xmlData = sb.ToString();
            // Case-insensitive search for "infDoc" in the source XML. The Replace adds the infDoc
            // data before every occurrence of a line break followed by XMLBodyEnd, so each
            // formulary body ending that way receives it.
            if (convert.Xml.IndexOf("infDoc", StringComparison.InvariantCultureIgnoreCase) > 0)
            {
                xmlData = xmlData.Replace(Environment.NewLine + XMLBodyEnd,
                    GetInfDocXmlDataCTe(convert.Xml) + Environment.NewLine + XMLBodyEnd);
            }
            // ForEachPage applies VerifyCpnjCpf as a per-page transform to the finished XMLData
            // before it is stored in the parameters.
            _convert.XmlData = ForEachPage(xmlData, VerifyCpnjCpf);
            // Cleared because LoadGlodalDefinitions assigns _baseForm only when AddDataXml has
            // PrintNumber or BaseForm. Without this, the next CTe could inherit this run's base
            // form.
            _baseForm = null;
        }

        /// <summary>
        /// For the sender, shipper, receiver and recipient parties, if the CNPJ register has a
        /// non-empty value, removes that party's CPF register and the second CPFCNPJ register,
        /// leaving the first.
        /// </summary>
        private String VerifyCpnjCpf(String xml)
        {
            // Attribute names scanned; the CPF variants are derived by replacing "CNPJ" inside
            // each name.
            List<String> listOfTags = new List<string>();
            listOfTags.Add("REM_CNPJ");
            listOfTags.Add("EXPED_CNPJ");
            listOfTags.Add("RECEB_CNPJ");
            listOfTags.Add("DEST_CNPJ");
            foreach (String strCnpj in listOfTags)
            {
                int iPosition = xml.IndexOf(strCnpj);
                // A match at index 0 is ignored; XMLData always starts with markup, so real tags
                // are found later.
                if (iPosition > 0)
                {
                    // The +7 skips the length of "<value>". The first </value> after the tag
                    // closes that register's value. For example, REM_CNPJ with value 123 yields
                    // "123", which is not empty.
                    int iBegin = xml.IndexOf("<value>", iPosition) + 7;
                    int iEnd = xml.IndexOf("</value>", iPosition);
                    if (!String.IsNullOrEmpty(xml.Substring((iBegin), (iEnd - iBegin))))
                    {
                        // Finds the CPF register, such as REM_CPF, written in the exact layout
                        // produced by MapFormsRegister.
                        iBegin = xml.IndexOf("<register><attribute>" + strCnpj.Replace("CNPJ", "CPF") + "</attribute>");
                        if (iBegin != -1)
                        {
                            // The +11 is the length of "</register>". The extra 2 in Remove covers
                            // the line break MapFormsRegister writes after each register, which is
                            // two characters when Environment.NewLine is CR LF.
                            iEnd = xml.IndexOf("</register>", iBegin) + 11;
                            xml = xml.Remove(iBegin, ((iEnd - iBegin) + 2));
                        }


                        // Locates the first CPFCNPJ register for the party and then searches again
                        // from just after it. Only a second occurrence is removed, so a single
                        // CPFCNPJ register stays in place.
                        iBegin = xml.IndexOf("<register><attribute>" + strCnpj.Replace("CNPJ", "CPFCNPJ") + "</attribute>");
                        if (iBegin != -1)
                        {
                            iBegin = xml.IndexOf("<register><attribute>" + strCnpj.Replace("CNPJ", "CPFCNPJ") + "</attribute>", iBegin + 1);
                            if (iBegin != -1)
                            {
                                iEnd = xml.IndexOf("</register>", iBegin) + 11;
                                xml = xml.Remove(iBegin, ((iEnd - iBegin) + 2));
                            }
                        }

                    }

                }
            }
            return xml;
        }

        /// <summary>
        /// Metodo responsavel por carregar os dados da string de outros documentos, 
        /// ou seja os documentos adicionais no caso da NFe, no caso do CTe, os documentos que foram transportados... 
        /// </summary>
        private void LoadDocuments()
        {
            // The list is reused across runs, so it is emptied first.
            if (_otherDocuments != null) { _otherDocuments.Clear(); }
            else { _otherDocuments = new List<NFeDocument>(); }

            // Expected shape: a root element, one depth-1 element per document, and depth-2
            // children holding fields. A "codigobarra" child holds campo, codigo and tipo, and a
            // "formulario" child names the form.
            if (!string.IsNullOrEmpty(_convert.DocumentsXml))
            {
                StringReader sr = new StringReader(_convert.DocumentsXml);
                AdditionalField additional = null;
                NFeDocument document = null;
                try
                {
                    using (XmlReader reader = XmlReader.Create(sr))
                    {
                        while (reader.Read())
                        {
                            // The root element and its end tag are skipped.
                            if (reader.Depth == 0) { continue; }
                            switch (reader.NodeType)
                            {
                                case XmlNodeType.Element:
                                    // Each depth-1 start begins a new document; it is added to the
                                    // list only when its end tag is reached.
                                    if (reader.Depth == 1)
                                    {
                                        document = new NFeDocument();
                                        continue;
                                    }
                                    if (reader.LocalName.Equals("codigobarra"))
                                    {
                                        NFeDocumentoBarCode bc = new NFeDocumentoBarCode();
                                        // ReadStartElement enters codigobarra, and each
                                        // ReadElementString consumes one child in the fixed order
                                        // campo, codigo, tipo, so a different order throws.
                                        // MoveToContent leaves the reader on </codigobarra>, and
                                        // the loop's next Read steps over it, so no field is
                                        // stored for it.
                                        reader.ReadStartElement();
                                        bc.Field = reader.ReadElementString("campo");
                                        bc.BarCode = reader.ReadElementString("codigo");
                                        bc.Kind = reader.ReadElementString("tipo");
                                        reader.MoveToContent();
                                        document.BarCodes.Add(bc);
                                        continue;
                                    }
                                    // Any other depth-2 element becomes a field named after the
                                    // element; its text arrives in the Text case.
                                    additional = new AdditionalField();
                                    additional.Name = reader.LocalName;
                                    continue;
                                case XmlNodeType.Text:
                                    // The text is passed through ReplaceCharactersInXML before it
                                    // is stored on the most recent field.
                                    additional.Value = reader.Value.ReplaceCharactersInXML();
                                    continue;
                                case XmlNodeType.EndElement:
                                    // Depth-1 end closes a document. The "formulario" field sets
                                    // the form key used by FindFormulary instead of being stored
                                    // as a field. Self-closing elements produce no EndElement and
                                    // are never stored.
                                    if (reader.Depth == 1) { _otherDocuments.Add(document); }
                                    else if (additional.Name.Equals("formulario")) { document.Formulary = additional.Value; }
                                    else { document.Additionals.Add(additional); }
                                    continue;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any read error discards every document parsed so far. The failure is logged
                    // with the CTe Id and the raw DocumentsXml, and the conversion continues
                    // without extra documents.
                    _otherDocuments.Clear();
                    XElement infCTe = _convert.XmlDocument.FindElement("infCte", true);
                    string conhecimentoReferencia = infCTe != null ? infCTe.FindAttribute("Id").ValueOrDefault() : string.Empty;
                    string mensagemProblema = "Problema ao ler as informações dos demais formulários no CTe: {0}.\nDados do formulário:\n{1}\nDetalhes do problema:\n{2}";
                    Log.ErrorFormat(mensagemProblema, conhecimentoReferencia, _convert.DocumentsXml, ex.Message);
                }
            }
        }

        /// <summary>
        /// Retorna o formulario baseando-se no Inital Tag passado
        /// </summary>
        /// <param name="formKey">InitialTag</param>
        /// <param name="formularies">Formularios</param>
        /// <returns>Formulario</returns>
        private FormularyDefault FindFormulary(string formKey, IList<FormularyDefault> formularies)
        {
            // Returns the first formulary that is marked RuntimeChoiced and whose InitialTag
            // equals the key, compared case-sensitively, or null when none matches.
            FormularyDefault formulario = null;

            foreach (FormularyDefault item in formularies)
            {
                if (item.RuntimeChoiced)
                {
                    if (item.InitialTag.Equals(formKey))
                    {
                        formulario = item;
                        break;
                    }
                }
            }

            return formulario;
        }

        /// <summary>
        /// Monta os formularios adicionais
        /// </summary>
        /// <param name="document">Documento</param>
        /// <param name="formularies">Formularios</param>
        /// <param name="allFormularies">Resultado</param>
        private void MountOtherDocuments(NFeDocument document, IList<FormularyDefault> formularies, List<FormularyXmlDataCache> allFormularies)
        {
            // Builds one formulary for an extra document and adds it to allFormularies. It returns
            // early with an error log when no formulary matches its key, or when NotPrint is set
            // and the job checks it.
            FormularyDefault findFormulary = FindFormulary(document.Formulary, formularies);

            if (findFormulary == null)
            {
                string msg = "Não foi possível imprimir o documento adicional para o job {0}, porque a tag inicial do formulário cadastrado no job não coincide com o valor '{1}' passado junto no CTe.";
                Log.ErrorFormat(msg, _convert.JobName, document.Formulary);
                return;
            }
            if (_convert.VerifyNotPrintFormulary && findFormulary.NotPrint)
            {
                Log.ErrorFormat("Não será gerado XMLDATA do documento adicional para o job {0}, porque o formulário {1} cadastrado no job está configurado para não ser impresso", _convert.JobName, findFormulary.Path);
                return;
            }

            FormularyXmlDataCache newItem = new FormularyXmlDataCache();
            newItem.Formulary = findFormulary;
            newItem.XmlData = new StringBuilder();
            // The item is added before it is filled; sbXml points at the item's own StringBuilder,
            // so the appends below fill the cached entry.
            allFormularies.Add(newItem);

            StringBuilder sbXml = newItem.XmlData;

            sbXml.Append("<Formulary>");
            sbXml.Append("<XMLHead>");
            // B2B jobs get one Form entry; otherwise the formulary's TotalPrint sets how many Form
            // entries share the body.
            int totalPrint = _convert.IsB2B ? 1 : findFormulary.TotalPrint;
            for (int p = 1; p <= totalPrint; p++)
            {
                CreateFormularyEntry(findFormulary, ref sbXml, GetDocumentUser(Path.GetFileName(_convert.FilePath)), GetDocumentTitle(Path.GetFileName(_convert.FilePath)), _contingency, _convert.Printer?.Name, _convert.Printer?.Driver?.Commands);
            }
            sbXml.Append("</XMLHead>");
            sbXml.Append(XMLBodyBegin);
            // Barcodes become DOCUMENTO_-prefixed registers carrying their tipo as datatype; plain
            // fields follow with the same prefix.
            foreach (NFeDocumentoBarCode bc in document.BarCodes)
            {
                MapFormsRegister("DOCUMENTO_" + bc.Field, bc.BarCode, bc.Kind, sbXml);
            }
            foreach (AdditionalField add in document.Additionals)
            {
                MapFormsRegister("DOCUMENTO_" + add.Name, add.Value, sbXml);
            }

            //os dados adicionais usados serão apenas os gerais, que estão no XMLData inicial
            sbXml.Append(_globalManager.XmlData);
            sbXml.Append(_xmlDataAdditional);
            sbXml.Append(_xmlDataAutomaticFields);

            sbXml.Append(XMLBodyEnd);
            sbXml.Append(XMLFormularyEnd);
        }

        /// <summary>
        /// Monta o conteúdo do XMLData com os dados de cada formulario e as cópias que serão utilizadas no CTe
        /// </summary>
        /// <param name="formularyCTe">Formularyo principal referente ao DACTe</param>
        /// <param name="formularies">Lista de formularios referente aos outros documentos para serem impressos juntos, como por exemplo envelopamento</param>
        /// <param name="sb">StringBuilder que recebe o XMLData</param>
        private void MountXmlDataGroupAndFormulary(ref StringBuilder sb, ref FormularyCTe formularyCTe, IList<FormularyDefault> formularies)
        {
            // Sets pt-BR culture on the calling thread; number and date formatting done after this
            // on the thread follows it.
            Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("pt-BR");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-BR");

            List<FormularyXmlDataCache> allFormularies = new List<FormularyXmlDataCache>();
            // Builds the DACTe pages first, so they occupy the first positions of allFormularies.
            MountFormulariesXmlData(ref formularyCTe, allFormularies);
            // With sequential printing, each page is built with a single Form entry, and copies
            // are made by repeating the whole page set. B2B jobs never repeat.
            if (allFormularies.Count > 0 && !_convert.IsB2B && _convert.SequentialPrint)
            {
                // Copy count precedence: PrintNumber, then totalImpressoes, then the job
                // TotalPrint. In contingency with neither override, ContingencyFSDATotalPrint
                // applies, and EPEC replaces everything with ContingencyCopiesQuantity. For
                // example, totalImpressoes 3 outside contingency gives 3.
                int totalCalculatedPrint = 0;
                if (_printNumberFromDadosAdic == -1)
                {
                    totalCalculatedPrint = _totalAddPrint == -1 ? _convert.TotalPrint : _totalAddPrint;
                }
                else
                {
                    totalCalculatedPrint = _printNumberFromDadosAdic;
                }

                if (_printNumberFromDadosAdic == -1 && _totalAddPrint == -1 && _contingency) { totalCalculatedPrint = _convert.ContingencyFSDATotalPrint; }
                if (_isEPEC) { totalCalculatedPrint = formularyCTe.ContingencyCopiesQuantity; }

                // One copy needs no clones; a count of zero or less also adds nothing.
                if (totalCalculatedPrint > 1)
                {
                    List<FormularyXmlDataCache> cloneFormularies = new List<FormularyXmlDataCache>();
                    int inx = 0;
                    foreach (FormularyXmlDataCache item in allFormularies)
                    {
                        // Each DACTe page is cloned and the clone's InsertInCold flag is set to 0,
                        // so only the first page set keeps the value 1.
                        cloneFormularies.Add((FormularyXmlDataCache)item.Clone());
                        cloneFormularies[inx].XmlData = cloneFormularies[inx].XmlData.Replace("<InsertInCold>1</InsertInCold>", "<InsertInCold>0</InsertInCold>");
                        inx++;
                    }

                    // The same clone list is appended count minus one times; for 2 pages and 3
                    // copies the list holds 2 originals followed by the 2 clones twice, 6 entries.
                    for (int i = 1; i < totalCalculatedPrint; i++)
                    {
                        allFormularies.AddRange(cloneFormularies);
                    }
                }
            }

            // Extra documents come after all DACTe copies, in the order they were read.
            foreach (NFeDocument document in _otherDocuments)
            {
                MountOtherDocuments(document, formularies, allFormularies);
            }

            // Order is the final position in the list.
            for (int i = 0; i < allFormularies.Count; i++) { allFormularies[i].Order = i; }

            sb.Append(XMLBegin);
            sb.Append(XMLDataFileBegin);
            // Group-level PJL uses the job's PjlHeader/PjlFooter with the job printer's driver
            // commands; per-form PJL is set separately in CreateFormularyEntry.
            string pjlHeader = GetPrinterCommand(_convert.PjlHeader, _convert.Printer?.Driver?.Commands);
            string pjlFooter = GetPrinterCommand(_convert.PjlFooter, _convert.Printer?.Driver?.Commands);
            // Grouped wraps every formulary in one Groups element; otherwise each formulary gets
            // its own Groups wrapper with the same PJL attributes.
            if (_convert.Grouped)
            {
                sb.Append($"<Groups pjlHeaderData='{pjlHeader}' pjlFooterData='{pjlFooter}'>");
                foreach (FormularyXmlDataCache item in allFormularies) { sb.Append(item.XmlData); }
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

            // Cached builders are emptied once their text has been copied into sb.
            foreach (FormularyXmlDataCache item in allFormularies) { item.XmlData.Length = 0; }
            sb.Append(XMLDataFileEnd);

            // _currentPage counts DACTe pages only, so copies and extra documents do not change
            // the total. Replace runs on the whole output, filling every page's placeholder; for
            // example, 3 pages give <value>3</value>.
            String totalPagesFilled = String.Format(TotalPagesFilledConst, _currentPage);
            sb.Replace(TotalPagesEmptyConst, totalPagesFilled);

            allFormularies.Clear();
            _otherDocuments.Clear();
        }

        private void MountFormulariesXmlData(ref FormularyCTe formularyCTe, List<FormularyXmlDataCache> allFormularies)
        {
            // Adds one DACTe page. It recurses for the next page while the page builder returns
            // true and a second-page form file is configured, so the recursion depth equals the
            // page count.
            FormularyXmlDataCache newItem = new FormularyXmlDataCache();
            newItem.FormularyCTe = formularyCTe;
            newItem.XmlData = new StringBuilder();

            allFormularies.Add(newItem);

            // The field is passed by ref, so the page builder appends straight into the item
            // already stored in allFormularies.
            if (MountCTeXmlDataFormulary(ref newItem.XmlData, formularyCTe))
            {
                if (!string.IsNullOrEmpty((_formularyNameSecondPage)))
                {
                    MountFormulariesXmlData(ref formularyCTe, allFormularies);
                }
            }
        }

        /// <summary>
        /// Responsável em montar as tags referente ao DACTe.
        /// </summary> 
        /// <param name="sb">StringBuilder que recebe o XMLData do formulario</param> 
        /// <returns>True se encontrou dados no XML para o formulário</returns>
        private bool MountCTeXmlDataFormulary(ref StringBuilder sb, FormularyCTe formulary)
        {
            // Incremented before writing, so the first call builds page 1 and selects first-page
            // limits and form file.
            _currentPage++;
            sb.Append("<Formulary>");
            sb.Append("<XMLHead>");
            int totalCalculatedPrint;
            // With sequential or B2B printing there is one Form entry per page, since copies come
            // from repetition in the caller. Otherwise copies become repeated Form entries sharing
            // this body, using the same precedence as the caller.
            if (_convert.SequentialPrint || _convert.IsB2B)
            {
                totalCalculatedPrint = 1;
            }
            else
            {
                if (_printNumberFromDadosAdic == -1)
                {
                    totalCalculatedPrint = _totalAddPrint == -1 ? _convert.TotalPrint : _totalAddPrint;
                }
                else
                {
                    totalCalculatedPrint = _printNumberFromDadosAdic;
                }
                if (_printNumberFromDadosAdic == -1 && _totalAddPrint == -1 && _contingency) { totalCalculatedPrint = _convert.ContingencyFSDATotalPrint; }
                if (_isEPEC) { totalCalculatedPrint = formulary.ContingencyCopiesQuantity; }
            }
            for (int i = 1; i <= totalCalculatedPrint; i++)
            {
                CreateFormularyEntry(formulary, ref sb, GetDocumentUser(Path.GetFileName(_convert.FilePath)), GetDocumentTitle(Path.GetFileName(_convert.FilePath)), _contingency, _convert.Printer?.Name, _convert.Printer?.Driver?.Commands);
            }
            sb.Append("</XMLHead>");

            // Body order: page registers, shared CTe data, normal additionals, optional logo, item
            // lists, then automatic fields.
            StringBuilder xmlData = new StringBuilder();
            xmlData.Append(XMLBodyBegin);
            // The total is unknown while pages are still being created, so the placeholder is
            // written and replaced after the last page.
            MapFormsRegister("IDE_TOTALPAGES", "{IDE_TOTALPAGES}", xmlData);
            MapFormsRegister("IDE_CURRENTPAGE", _currentPage.ToString(), xmlData);
            xmlData.Append(_globalManager.XmlData);
            xmlData.Append(_xmlDataAdditional);
            if (!string.IsNullOrWhiteSpace(_convert.LogoBase64Data))
            {
                // Logo registers carry LOGOTIPO as their datatype; the logo is omitted when the
                // Base64 data is blank.
                MapFormsRegister("LOGOTIPO", _convert.LogoBase64Data, "LOGOTIPO", xmlData);
            }

            bool isGenerateXmlData = false;
            bool isGenerateXmlDataRailRoad = false;
            bool isGenerateXmlDataRoadNewVehicles = false;
            bool isGenerateXmlDataRoadDangerousProducts = false;
            bool isGenerateXmlDataSelo = false;
            bool isGenerateXmlDataWayWater = false;
            // Only Normal and Substituto query the managers. Anulacao and Complemento pages keep
            // every flag false, so the method returns false and a single page is built.
            switch (_CTeTypeEnum)
            {
                case CTeTypeEnum.Normal:
                case CTeTypeEnum.Substituto:
                    // Any page after the first uses the second-page limits; for example,
                    // _currentPage 3 selects _maxItemsInSecondPage.
                    int maxItemsInFP = _currentPage == 1 ? _maxItemsInFirstPage : _maxItemsInSecondPage;
                    int maxItemsInFPDuplex = _currentPage == 1 ? _maxItemsInFirstPageDuplex : _maxItemsInSecondPageDuplex;
                    isGenerateXmlData = _originalDocumentManager.GenerateXmlData(maxItemsInFP, xmlData, maxItemsInFPDuplex);

                    if (_ModalTypeEnum == ModalTypeEnum.RailRoad)
                    {
                        int maxRailRoadInFP = _currentPage == 1 ? _maxRailRoadInFirstPage : _maxRailRoadInSecondPage;
                        int maxRailRoadInFPDuplex = _currentPage == 1 ? _maxRailRoadInFirstPageDuplex : _maxRailRoadInSecondPageDuplex;
                        isGenerateXmlDataRailRoad = _railRoadItensManager.GenerateXmlData(maxRailRoadInFP, xmlData, maxRailRoadInFPDuplex);
                    }
                    if (_ModalTypeEnum == ModalTypeEnum.Road)
                    {
                        int maxNVInFP = _currentPage == 1 ? _maxNewVehiclesInFirstPage : _maxNewVehiclesInSecondPage;
                        int maxNVInFPDuplex = _currentPage == 1 ? _maxNewVehiclesInFirstPageDuplex : _maxNewVehiclesInSecondPageDuplex;
                        isGenerateXmlDataRoadNewVehicles = _roadItensManager.GenerateXmlData(maxNVInFP, xmlData, maxNVInFPDuplex);
                        int maxDPInFP = _currentPage == 1 ? _maxDangerousProductsInFirstPage : _maxDangerousProductsInSecondPage;
                        int maxDPInFPDuplex = _currentPage == 1 ? _maxDangerousProductsInFirstPageDuplex : _maxDangerousProductsInSecondPageDuplex;
                        // Road pages query both road managers, and either can request another
                        // page.
                        isGenerateXmlDataRoadDangerousProducts = _dangerousProductsItensManager.GenerateXmlData(maxDPInFP, xmlData, maxDPInFPDuplex);
                    }
                    if (_ModalTypeEnum == ModalTypeEnum.WayWater)
                    {
                        int maxWayWaterInFP = _currentPage == 1 ? _maxWayWaterInFirstPage : _maxWayWaterInSecondPage;
                        int maxWayWaterInFPDuplex = _currentPage == 1 ? _maxWayWaterInFirstPageDuplex : _maxWayWaterInSecondPageDuplex;
                        // The waterway manager also receives the parsed CTe data along with the
                        // limits.
                        isGenerateXmlDataWayWater = _wayWaterItensManager.GenerateXmlData(maxWayWaterInFP, xmlData, maxWayWaterInFPDuplex, _cteDataVO);
                    }
                    break;
            }

            xmlData.Append(_xmlDataAutomaticFields);

            xmlData.Append(XMLBodyEnd);
            sb.Append(xmlData);
            sb.Append(XMLFormularyEnd);

            // True when any manager returned true; MountFormulariesXmlData then adds another page
            // if a second-page form file exists.
            return isGenerateXmlData
                 || isGenerateXmlDataRailRoad
                 || isGenerateXmlDataRoadNewVehicles
                 || isGenerateXmlDataRoadDangerousProducts
                 || isGenerateXmlDataSelo
                 || isGenerateXmlDataWayWater;
        }

        /// <summary>
        /// Writes one Form entry for a DACTe page. A non-blank printer name passed in wins, and the
        /// commands passed with it are kept. Otherwise the printer and its driver commands come
        /// from the CTe or contingency CTe printer of the job.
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
            // Raw data follows the contingency state; it and the CTe PJL header/footer go through
            // GetPrinterCommand with the chosen command list.
            string rawData = inContingency ? _convert.RawDataContingency : _convert.RawData;
            rawData = GetPrinterCommand(rawData, commands);
            string pjlHeader = GetPrinterCommand(_convert.PjlHeaderCTe, commands);
            string pjlFooter = GetPrinterCommand(_convert.PjlFooterCTe, commands);
            // The form file follows the current page: page 1 takes the first-page file, any later
            // page the second. ValidateFormularyName may then swap in the base form.
            String formPath = _currentPage == 1 ? _formularyNameFirstPage : _formularyNameSecondPage;
            String formName = ValidateFormularyName(Path.GetFileNameWithoutExtension(formPath));

            sbXml.Append("<Form name=\"" + formName + "\">");
            sbXml.Append("<PrinterName>" + printerName + "</PrinterName>");
            sbXml.Append("<RawData>" + rawData + "</RawData>");
            // Always 1 here; the caller rewrites it to 0 in cloned copies, and IsDanfe is always 1
            // for DACTe entries.
            sbXml.Append("<InsertInCold>1</InsertInCold>");
            sbXml.Append("<IsDanfe>1</IsDanfe>");
            sbXml.Append("<DocumentUser>" + documentUser + "</DocumentUser>");
            sbXml.Append("<DocumentTitle>" + documentTitle + "</DocumentTitle>");
            sbXml.Append("<pjlHeaderData>" + pjlHeader + "</pjlHeaderData>");
            sbXml.Append("<pjlFooterData>" + pjlFooter + "</pjlFooterData>");
            // Watermark is written only when configured.
            if (!string.IsNullOrEmpty(_convert.WaterMark))
            {
                sbXml.Append("<WaterMark>" + _convert.WaterMark + "</WaterMark>");
            }
            // Automatic fields come from the formulary configuration, not from the job parameters.
            sbXml.Append(FillAutomaticFields(formulary.Config.AutomaticFields));
            sbXml.Append("</Form>");
        }

        /// <summary>
        /// Form entry for an extra document. When no printer name is passed, the printer, commands,
        /// raw data and PJL come from the formulary's own settings.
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
            string rawData = GetPrinterCommand(inContingency ? formulary.RawDataContingency : formulary.RawData, commands);
            string pjlHeader = GetPrinterCommand(formulary.PjlHeaderData, commands);
            string pjlFooter = GetPrinterCommand(formulary.PjlFooterData, commands);
            // The form name comes from the formulary path, not from the page counter.
            String formName = ValidateFormularyName(Path.GetFileNameWithoutExtension(formulary.Path));

            sbXml.Append("<Form name=\"" + formName + "\">");
            sbXml.Append("<PrinterName>" + printerName + "</PrinterName>");
            sbXml.Append("<RawData>" + rawData + "</RawData>");
            // Both flags come from the formulary settings, so extra documents may be excluded from
            // cold storage or marked as non-DANFE.
            sbXml.Append("<InsertInCold>" + (formulary.InsertInCold ? '1' : '0') + "</InsertInCold>");
            sbXml.Append("<IsDanfe>" + (formulary.IsDanfe ? '1' : '0') + "</IsDanfe>");
            sbXml.Append("<DocumentUser>" + documentUser + "</DocumentUser>");
            sbXml.Append("<DocumentTitle>" + documentTitle + "</DocumentTitle>");
            sbXml.Append("<pjlHeaderData>" + pjlHeader + "</pjlHeaderData>");
            sbXml.Append("<pjlFooterData>" + pjlFooter + "</pjlFooterData>");
            sbXml.Append(FillAutomaticFields(formulary.AutomaticFields));
            sbXml.Append("</Form>");
        }

        /// <summary>
        /// Returns the name unchanged unless it contains both "[" and "]" and a base form is set.
        /// Otherwise the greedy pattern replaces everything from the first "[" to the last "]"; for
        /// example, "DACTE_[A4]_P1" with base "LASER" becomes "DACTE_LASER_P1".
        /// </summary>
        String ValidateFormularyName(String formPath)
        {
            if (!(formPath.Contains("[") && formPath.Contains("]")) || string.IsNullOrEmpty(_baseForm))
            {
                return formPath;
            }

            return new Regex(@"(\[.*\])").Replace(formPath, _baseForm);
        }

        private void IntegrateAutomaticFields()
        {
            // Each job automatic field becomes a register. The whole resulting string, tags
            // included, then passes through ReplaceCharactersInXML once.
            StringBuilder sb = new StringBuilder();
            foreach (var field in _convert.AutomaticFields)
            {
                MapFormsRegister(field.Name, field.Value, sb);
            }
            _xmlDataAutomaticFields = sb.ToString().ReplaceCharactersInXML();
        }

        private void generateAdditionals()
        {
            // Empty by default, so pages append nothing when no additional data exists or no
            // "normal" group was read.
            _xmlDataAdditional = string.Empty;
            if (_additionals == null) { return; }
            if (_additionals.TryGetValue(NormalAdditional, out var normalAdditional))
            {
                StringBuilder sb = new StringBuilder();
                // Only the "normal" group is emitted; page-suffixed groups such as "00002" stay in
                // _additionals and reach only the original-document manager.
                foreach (var field in normalAdditional)
                {
                    MapFormsRegister(field.Name, field.Value, sb);
                }
                _xmlDataAdditional = sb.ToString();
            }
        }

        /// <summary>
        /// Loads the additional fields.
        /// </summary>
        public void LoadAdditionals()
        {
            // The dictionary is reused across runs and emptied first.
            if (_additionals != null) { _additionals.Clear(); }
            else { _additionals = new Dictionary<string, List<AdditionalField>>(); }

            // There is no try/catch, so malformed AddDataXml throws out of Execute.
            if (!string.IsNullOrEmpty(_convert.AddDataXml))
            {
                StringReader sr = new StringReader(_convert.AddDataXml);
                using (XmlReader reader = XmlReader.Create(sr))
                {
                    AdditionalField additional = null;
                    while (reader.Read())
                    {
                        // The root is skipped. Every other element becomes a field named
                        // DADOSADIC_ plus its local name, and its text becomes the value.
                        if (reader.Depth == 0) { continue; }
                        switch (reader.NodeType)
                        {
                            case XmlNodeType.Element:
                                additional = new AdditionalField();
                                additional.Name = "DADOSADIC_" + reader.LocalName;
                                continue;
                            case XmlNodeType.Text:
                                additional.Value = reader.Value.ReplaceCharactersInXML();
                                continue;
                            case XmlNodeType.EndElement:
                                // On each end tag the field is filed. Self-closing elements have
                                // no end tag and are never stored.
                                string page = NormalAdditional;
                                int posFormNumber = additional.Name.IndexOf(".");
                                int posFormNumberEntryPrefix = additional.Name.IndexOf("_INF.");
                                // A name with a dot and no "_INF." is filed under the part after
                                // the first dot, padded to five digits. For example,
                                // DADOSADIC_obs.12 goes under "00012", and DADOSADIC_x_INF.1 goes
                                // under "normal".
                                if (posFormNumber != -1 && posFormNumberEntryPrefix == -1)
                                {
                                    page = additional.Name.Substring(posFormNumber += 1);
                                    page = page.PadLeft(5, '0');
                                }
                                else if (additional.Name.Equals("DADOSADIC_totalImpressoes") && !string.IsNullOrEmpty(additional.Value) && !int.TryParse(additional.Value, out _totalAddPrint))
                                {
                                    _totalAddPrint = -1;
                                }
                                if (!_additionals.TryGetValue(page, out List<AdditionalField> adds))
                                {
                                    adds = new List<AdditionalField>();
                                    _additionals[page] = adds;
                                }
                                adds.Add(additional);
                                continue;
                        }
                    }
                }
            }
        }

        private void LoadGlodalDefinitions()
        {
            // These flags must be set before SetFormularySettings, which selects the contingency
            // formulary from _contingency.
            _contingency = (_cteDataVO.ide.tpEmis.Equals("4") || _cteDataVO.ide.tpEmis.Equals("5"));
            _isEPEC = (_cteDataVO.ide.tpEmis.Equals("4"));
            // Road modality matters only for Road, where it selects the road form variant.
            _ModalTypeEnum = GetModalTypeEnum();
            if (_ModalTypeEnum == ModalTypeEnum.Road)
            {
                _RoadModality200 = GetRoadModality200();
            }
            // tpCTe and tpServ are parsed as integers and cast straight to their enums;
            // non-numeric text throws.
            _CTeTypeEnum = (CTeTypeEnum)(Convert.ToInt32(_cteDataVO.ide.tpCTe));
            _tpServ = (CTeTpServEnum)(Convert.ToInt32(_cteDataVO.ide.tpServ));
            // Uses the modal, road modality and CTe type just computed.
            SetFormularySettings();
            //atualizar número de impressões e formulário base
            if (!string.IsNullOrEmpty(_convert.AddDataXml))
            {
                // The document is parsed only when one of the two tags appears in the raw text.
                if (_convert.AddDataXml.Contains("<PrintNumber>") || _convert.AddDataXml.Contains("<BaseForm>"))
                {
                    XDocument doc = XDocument.Parse(_convert.AddDataXml);
                    string causeVal = doc.FindElement("PrintNumber").ValueOrDefault();
                    // A non-blank PrintNumber becomes the copy count with highest precedence;
                    // non-numeric text makes Convert.ToInt32 throw.
                    if (!string.IsNullOrWhiteSpace(causeVal))
                    {
                        _printNumberFromDadosAdic = Convert.ToInt32(causeVal);
                    }
                    string baseForm = doc.FindElement("BaseForm").ValueOrDefault();
                    // A blank or missing BaseForm sets null, which disables bracket replacement in
                    // ValidateFormularyName.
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
        /// Maps the ide modal code to the modal enum; any code outside "01" to "06" gives Unknown.
        /// No SetFormularySettings case matches Unknown, so the form names and limits keep their
        /// earlier values.
        /// </summary>
        public ModalTypeEnum GetModalTypeEnum()
        {
            switch (_cteDataVO.ide.modal)
            {
                case "01": return ModalTypeEnum.Road;
                case "02": return ModalTypeEnum.PlaneRoad;
                case "03": return ModalTypeEnum.WayWater;
                case "04": return ModalTypeEnum.RailRoad;
                case "05": return ModalTypeEnum.WaySewer;
                case "06": return ModalTypeEnum.MultiModal;
                default: return ModalTypeEnum.Unknown;
            }
        }

        /// <summary>
        /// Chooses the road form variant. The closed family applies when rodo exists and lota is
        /// "1", otherwise the fractioned family; a CTe without infCTeNorm gives ClosedBurden.
        /// </summary>
        public RoadModalityCTe200Enum GetRoadModality200()
        {
            RoadModalityCTe200Enum roadModality = RoadModalityCTe200Enum.ClosedBurden;
            if (_cteDataVO.infCTeNorm == null) { return roadModality; }
            if (_cteDataVO.infCTeNorm.infModal.rodo != null && _cteDataVO.infCTeNorm.infModal.rodo.lota.Equals("1"))
            {
                roadModality = RoadModalityCTe200Enum.ClosedBurden;
                // Dangerous products are checked after new vehicles, so they win. For example,
                // lota "1" with 2 veicNovos and 1 peri gives DangerousBurden.
                if (_cteDataVO.infCTeNorm.veicNovos.Count > 0) { roadModality = RoadModalityCTe200Enum.NewVehiclesClosed; }
                if (_cteDataVO.infCTeNorm.peri.Count > 0) { roadModality = RoadModalityCTe200Enum.DangerousBurden; }
            }
            else
            {
                roadModality = RoadModalityCTe200Enum.FractionedBurden;
                if (_cteDataVO.infCTeNorm.veicNovos.Count > 0) { roadModality = RoadModalityCTe200Enum.NewVehiclesFractioned; }
                if (_cteDataVO.infCTeNorm.peri.Count > 0) { roadModality = RoadModalityCTe200Enum.FractionedDangerousBurden; }
            }
            return roadModality;
        }

        /// <summary>
        /// Define as configurações do formulário conforme o tipo do CTe e o modal.
        /// </summary>
        private void SetFormularySettings()
        {
            // Uses the same formulary choice as Execute, so the form names and limits match the
            // formulary whose Form entries are written.
            FormularyCTe formCTe = _contingency && _convert.ContingencyFormularyCTe?.Id > 0 ? _convert.ContingencyFormularyCTe : _convert.FormularyCTe;
            switch (_CTeTypeEnum)
            {
                case CTeTypeEnum.Normal:
                case CTeTypeEnum.Anulacao:
                case CTeTypeEnum.Substituto:
                    switch (_ModalTypeEnum)
                    {
                        case ModalTypeEnum.Road:
                            // RoadModal supplies the base first-page name and the second-page name
                            // and limits. Each road variant below then overrides them, throwing
                            // when it has neither page file.
                            _formularyNameFirstPage = formCTe.RoadModal.FileNameFirstPage ?? string.Empty;
                            _formularyNameSecondPage = formCTe.RoadModal.FileNameSecondPage;
                            _maxItemsInSecondPage = formCTe.RoadModal.DocOriginNumberItemsSecondPage;
                            _maxItemsInSecondPageDuplex = formCTe.RoadModal.DocOriginNumberItemsSecondPageDuplex;
                            switch (_RoadModality200)
                            {
                                case RoadModalityCTe200Enum.ClosedBurden:
                                    if (string.IsNullOrEmpty(formCTe.RoadModal.ClosedBurden.FileNameFirstPage) && string.IsNullOrEmpty(formCTe.RoadModal.ClosedBurden.FileNameSecondPage)) { throw new Exception("Formulario Carga Fechada não cadastrado"); }
                                    // The first-page name is overridden only when the variant
                                    // defines one. The first-page limits are always taken from the
                                    // variant, and the second-page values are replaced only when
                                    // the variant has a second-page file.
                                    if (!string.IsNullOrEmpty(formCTe.RoadModal.ClosedBurden.FileNameFirstPage)) { _formularyNameFirstPage = formCTe.RoadModal.ClosedBurden.FileNameFirstPage; }
                                    if (!string.IsNullOrEmpty(formCTe.RoadModal.ClosedBurden.FileNameSecondPage))
                                    {
                                        _maxItemsInSecondPage = formCTe.RoadModal.ClosedBurden.DocOriginNumberItemsSecondPage;
                                        _maxItemsInSecondPageDuplex = formCTe.RoadModal.ClosedBurden.DocOriginNumberItemsSecondPageDuplex;
                                        _formularyNameSecondPage = formCTe.RoadModal.ClosedBurden.FileNameSecondPage;
                                    }
                                    _maxItemsInFirstPage = formCTe.RoadModal.ClosedBurden.DocOriginNumberItemsFirstPage;
                                    _maxItemsInFirstPageDuplex = formCTe.RoadModal.ClosedBurden.DocOriginNumberItemsFirstPageDuplex;
                                    break;
                                case RoadModalityCTe200Enum.DangerousBurden:
                                    if (string.IsNullOrEmpty(formCTe.RoadModal.DangerousBurden.FileNameFirstPage) && string.IsNullOrEmpty(formCTe.RoadModal.DangerousBurden.FileNameSecondPage)) { throw new Exception("Formulario Carga Perigosa Fechada não cadastrado"); }
                                    if (!string.IsNullOrEmpty(formCTe.RoadModal.DangerousBurden.FileNameFirstPage)) { _formularyNameFirstPage = formCTe.RoadModal.DangerousBurden.FileNameFirstPage; }
                                    if (!string.IsNullOrEmpty(formCTe.RoadModal.DangerousBurden.FileNameSecondPage))
                                    {
                                        _maxItemsInSecondPage = formCTe.RoadModal.DangerousBurden.DocOriginNumberItemsSecondPage;
                                        _maxItemsInSecondPageDuplex = formCTe.RoadModal.DangerousBurden.DocOriginNumberItemsSecondPageDuplex;
                                        _formularyNameSecondPage = formCTe.RoadModal.DangerousBurden.FileNameSecondPage;
                                    }
                                    _maxItemsInFirstPage = formCTe.RoadModal.DangerousBurden.DocOriginNumberItemsFirstPage;
                                    _maxItemsInFirstPageDuplex = formCTe.RoadModal.DangerousBurden.DocOriginNumberItemsFirstPageDuplex;
                                    // Dangerous-product limits are set only for the two dangerous
                                    // variants; other variants leave them unchanged.
                                    _maxDangerousProductsInFirstPage = formCTe.RoadModal.DangerousBurden.DangerousProductsNumberItemsFirstPage;
                                    _maxDangerousProductsInFirstPageDuplex = formCTe.RoadModal.DangerousBurden.DangerousProductsNumberItemsFirstPageDuplex;
                                    _maxDangerousProductsInSecondPage = formCTe.RoadModal.DangerousBurden.DangerousProductsNumberItemsSecondPage;
                                    _maxDangerousProductsInSecondPageDuplex = formCTe.RoadModal.DangerousBurden.DangerousProductsNumberItemsSecondPageDuplex;
                                    break;
                                case RoadModalityCTe200Enum.FractionedDangerousBurden:
                                    if (string.IsNullOrEmpty(formCTe.RoadModal.FractionedDangerousBurden.FileNameFirstPage) && string.IsNullOrEmpty(formCTe.RoadModal.FractionedDangerousBurden.FileNameSecondPage)) { throw new Exception("Formulario Carga Perigosa Fracionada não cadastrado"); }
                                    if (!string.IsNullOrEmpty(formCTe.RoadModal.FractionedDangerousBurden.FileNameFirstPage)) { _formularyNameFirstPage = formCTe.RoadModal.FractionedDangerousBurden.FileNameFirstPage; }
                                    if (!string.IsNullOrEmpty(formCTe.RoadModal.FractionedDangerousBurden.FileNameSecondPage))
                                    {
                                        _maxItemsInSecondPage = formCTe.RoadModal.FractionedDangerousBurden.DocOriginNumberItemsSecondPage;
                                        _maxItemsInSecondPageDuplex = formCTe.RoadModal.FractionedDangerousBurden.DocOriginNumberItemsSecondPageDuplex;
                                        _formularyNameSecondPage = formCTe.RoadModal.FractionedDangerousBurden.FileNameSecondPage;
                                    }
                                    _maxItemsInFirstPage = formCTe.RoadModal.FractionedDangerousBurden.DocOriginNumberItemsFirstPage;
                                    _maxItemsInFirstPageDuplex = formCTe.RoadModal.FractionedDangerousBurden.DocOriginNumberItemsFirstPageDuplex;
                                    _maxDangerousProductsInFirstPage = formCTe.RoadModal.FractionedDangerousBurden.DangerousProductsNumberItemsFirstPage;
                                    _maxDangerousProductsInFirstPageDuplex = formCTe.RoadModal.FractionedDangerousBurden.DangerousProductsNumberItemsFirstPageDuplex;
                                    _maxDangerousProductsInSecondPage = formCTe.RoadModal.FractionedDangerousBurden.DangerousProductsNumberItemsSecondPage;
                                    _maxDangerousProductsInSecondPageDuplex = formCTe.RoadModal.FractionedDangerousBurden.DangerousProductsNumberItemsSecondPageDuplex;
                                    break;
                                case RoadModalityCTe200Enum.FractionedBurden:
                                    if (string.IsNullOrEmpty(formCTe.RoadModal.FractionedBurden.FileNameFirstPage) && string.IsNullOrEmpty(formCTe.RoadModal.FractionedBurden.FileNameSecondPage)) { throw new Exception("Formulario Carga Fracionada não cadastrado"); }
                                    if (!string.IsNullOrEmpty(formCTe.RoadModal.FractionedBurden.FileNameFirstPage)) { _formularyNameFirstPage = formCTe.RoadModal.FractionedBurden.FileNameFirstPage; }
                                    if (!string.IsNullOrEmpty(formCTe.RoadModal.FractionedBurden.FileNameSecondPage))
                                    {
                                        _maxItemsInSecondPage = formCTe.RoadModal.FractionedBurden.DocOriginNumberItemsSecondPage;
                                        _maxItemsInSecondPageDuplex = formCTe.RoadModal.FractionedBurden.DocOriginNumberItemsSecondPageDuplex;
                                        _formularyNameSecondPage = formCTe.RoadModal.FractionedBurden.FileNameSecondPage;
                                    }
                                    _maxItemsInFirstPage = formCTe.RoadModal.FractionedBurden.DocOriginNumberItemsFirstPage;
                                    _maxItemsInFirstPageDuplex = formCTe.RoadModal.FractionedBurden.DocOriginNumberItemsFirstPageDuplex;
                                    break;
                                case RoadModalityCTe200Enum.NewVehiclesClosed:
                                    if (string.IsNullOrEmpty(formCTe.RoadModal.NewVehiclesClosed.FileNameFirstPage) && string.IsNullOrEmpty(formCTe.RoadModal.NewVehiclesClosed.FileNameSecondPage)) { throw new Exception("Formulario Veículos Novos Carga Fechada não cadastrado"); }
                                    if (!string.IsNullOrEmpty(formCTe.RoadModal.NewVehiclesClosed.FileNameFirstPage)) { _formularyNameFirstPage = formCTe.RoadModal.NewVehiclesClosed.FileNameFirstPage; }
                                    if (!string.IsNullOrEmpty(formCTe.RoadModal.NewVehiclesClosed.FileNameSecondPage))
                                    {
                                        _maxItemsInSecondPage = formCTe.RoadModal.NewVehiclesClosed.DocOriginNumberItemsSecondPage;
                                        _maxItemsInSecondPageDuplex = formCTe.RoadModal.NewVehiclesClosed.DocOriginNumberItemsSecondPageDuplex;
                                        _formularyNameSecondPage = formCTe.RoadModal.NewVehiclesClosed.FileNameSecondPage;
                                    }
                                    _maxItemsInFirstPage = formCTe.RoadModal.NewVehiclesClosed.DocOriginNumberItemsFirstPage;
                                    _maxItemsInFirstPageDuplex = formCTe.RoadModal.NewVehiclesClosed.DocOriginNumberItemsFirstPageDuplex;
                                    // New-vehicle limits are set only for the two new-vehicle
                                    // variants.
                                    _maxNewVehiclesInFirstPage = formCTe.RoadModal.NewVehiclesClosed.NewVehiclesNumberItemsFirstPage;
                                    _maxNewVehiclesInFirstPageDuplex = formCTe.RoadModal.NewVehiclesClosed.NewVehiclesNumberItemsFirstPageDuplex;
                                    _maxNewVehiclesInSecondPage = formCTe.RoadModal.NewVehiclesClosed.NewVehiclesNumberItemsSecondPage;
                                    _maxNewVehiclesInSecondPageDuplex = formCTe.RoadModal.NewVehiclesClosed.NewVehiclesNumberItemsSecondPageDuplex;
                                    break;
                                case RoadModalityCTe200Enum.NewVehiclesFractioned:
                                    if (string.IsNullOrEmpty(formCTe.RoadModal.NewVehiclesFractioned.FileNameFirstPage) && string.IsNullOrEmpty(formCTe.RoadModal.NewVehiclesFractioned.FileNameSecondPage)) { throw new Exception("Formulario Veículos Novos Carga Fracionada não cadastrado"); }
                                    if (!string.IsNullOrEmpty(formCTe.RoadModal.NewVehiclesFractioned.FileNameFirstPage)) { _formularyNameFirstPage = formCTe.RoadModal.NewVehiclesFractioned.FileNameFirstPage; }
                                    if (!string.IsNullOrEmpty(formCTe.RoadModal.NewVehiclesFractioned.FileNameSecondPage))
                                    {
                                        _maxItemsInSecondPage = formCTe.RoadModal.NewVehiclesFractioned.DocOriginNumberItemsSecondPage;
                                        _maxItemsInSecondPageDuplex = formCTe.RoadModal.NewVehiclesFractioned.DocOriginNumberItemsSecondPageDuplex;
                                        _formularyNameSecondPage = formCTe.RoadModal.NewVehiclesFractioned.FileNameSecondPage;
                                    }
                                    _maxItemsInFirstPage = formCTe.RoadModal.NewVehiclesFractioned.DocOriginNumberItemsFirstPage;
                                    _maxItemsInFirstPageDuplex = formCTe.RoadModal.NewVehiclesFractioned.DocOriginNumberItemsFirstPageDuplex;
                                    _maxNewVehiclesInFirstPage = formCTe.RoadModal.NewVehiclesFractioned.NewVehiclesNumberItemsFirstPage;
                                    _maxNewVehiclesInFirstPageDuplex = formCTe.RoadModal.NewVehiclesFractioned.NewVehiclesNumberItemsFirstPageDuplex;
                                    _maxNewVehiclesInSecondPage = formCTe.RoadModal.NewVehiclesFractioned.NewVehiclesNumberItemsSecondPage;
                                    _maxNewVehiclesInSecondPageDuplex = formCTe.RoadModal.NewVehiclesFractioned.NewVehiclesNumberItemsSecondPageDuplex;
                                    break;
                            }
                            break;
                        // Non-road modals take both names and all limits from their own section
                        // and throw when both page files are empty.
                        case ModalTypeEnum.RailRoad:
                            if (string.IsNullOrEmpty(formCTe.RailRoadModal.FileNameFirstPage) && string.IsNullOrEmpty(formCTe.RailRoadModal.FileNameSecondPage)) { throw new Exception("Formulario Ferroviário não cadastrado"); }
                            _formularyNameFirstPage = formCTe.RailRoadModal.FileNameFirstPage;
                            _formularyNameSecondPage = formCTe.RailRoadModal.FileNameSecondPage;
                            _maxRailRoadInFirstPage = formCTe.RailRoadModal.VagoesFirstPage;
                            _maxRailRoadInFirstPageDuplex = formCTe.RailRoadModal.VagoesFirstPageDuplex;
                            _maxRailRoadInSecondPage = formCTe.RailRoadModal.VagoesSecondPage;
                            _maxRailRoadInSecondPageDuplex = formCTe.RailRoadModal.VagoesSecondPageDuplex;
                            _maxItemsInFirstPage = formCTe.RailRoadModal.DocOriginNumberItemsFirstPage;
                            _maxItemsInFirstPageDuplex = formCTe.RailRoadModal.DocOriginNumberItemsFirstPageDuplex;
                            _maxItemsInSecondPage = formCTe.RailRoadModal.DocOriginNumberItemsSecondPage;
                            _maxItemsInSecondPageDuplex = formCTe.RailRoadModal.DocOriginNumberItemsSecondPageDuplex;
                            break;
                        case ModalTypeEnum.WaySewer:
                            if (string.IsNullOrEmpty(formCTe.WaySewerModal.FileNameFirstPage) && string.IsNullOrEmpty(formCTe.WaySewerModal.FileNameSecondPage)) { throw new Exception("Formulario Dutoviário não cadastrado"); }
                            _formularyNameFirstPage = formCTe.WaySewerModal.FileNameFirstPage;
                            _formularyNameSecondPage = formCTe.WaySewerModal.FileNameSecondPage;
                            _maxItemsInFirstPage = formCTe.WaySewerModal.DocOriginNumberItemsFirstPage;
                            _maxItemsInFirstPageDuplex = formCTe.WaySewerModal.DocOriginNumberItemsFirstPageDuplex;
                            _maxItemsInSecondPage = formCTe.WaySewerModal.DocOriginNumberItemsSecondPage;
                            _maxItemsInSecondPageDuplex = formCTe.WaySewerModal.DocOriginNumberItemsSecondPageDuplex;
                            break;
                        case ModalTypeEnum.PlaneRoad:
                            if (string.IsNullOrEmpty(formCTe.PlaneRoadModal.FileNameFirstPage) && string.IsNullOrEmpty(formCTe.PlaneRoadModal.FileNameSecondPage)) { throw new Exception("Formulario Aeroviário não cadastrado"); }
                            _formularyNameFirstPage = formCTe.PlaneRoadModal.FileNameFirstPage;
                            _formularyNameSecondPage = formCTe.PlaneRoadModal.FileNameSecondPage;
                            _maxItemsInFirstPage = formCTe.PlaneRoadModal.DocOriginNumberItemsFirstPage;
                            _maxItemsInFirstPageDuplex = formCTe.PlaneRoadModal.DocOriginNumberItemsFirstPageDuplex;
                            _maxItemsInSecondPage = formCTe.PlaneRoadModal.DocOriginNumberItemsSecondPage;
                            _maxItemsInSecondPageDuplex = formCTe.PlaneRoadModal.DocOriginNumberItemsSecondPageDuplex;
                            break;
                        case ModalTypeEnum.WayWater:
                            if (string.IsNullOrEmpty(formCTe.WayWaterModal.FileNameFirstPage) && string.IsNullOrEmpty(formCTe.WayWaterModal.FileNameSecondPage)) { throw new Exception("Formulario Aquaviário não cadastrado"); }
                            _formularyNameFirstPage = formCTe.WayWaterModal.FileNameFirstPage;
                            _formularyNameSecondPage = formCTe.WayWaterModal.FileNameSecondPage;
                            // Waterway container limits come from the document/container counts of
                            // the WayWater section.
                            _maxWayWaterInFirstPage = formCTe.WayWaterModal.NumDocContainersFirstPage;
                            _maxWayWaterInFirstPageDuplex = formCTe.WayWaterModal.NumDocContainersFirstPageDuplex;
                            _maxWayWaterInSecondPage = formCTe.WayWaterModal.NumDocContainersSecondPage;
                            _maxWayWaterInSecondPageDuplex = formCTe.WayWaterModal.NumDocContainersSecondPageDuplex;
                            _maxItemsInFirstPage = formCTe.WayWaterModal.DocOriginNumberItemsFirstPage;
                            _maxItemsInFirstPageDuplex = formCTe.WayWaterModal.DocOriginNumberItemsFirstPageDuplex;
                            _maxItemsInSecondPage = formCTe.WayWaterModal.DocOriginNumberItemsSecondPage;
                            _maxItemsInSecondPageDuplex = formCTe.WayWaterModal.DocOriginNumberItemsSecondPageDuplex;
                            break;
                        case ModalTypeEnum.MultiModal:
                            if (string.IsNullOrEmpty(formCTe.MultiModal.FileNameFirstPage) && string.IsNullOrEmpty(formCTe.MultiModal.FileNameSecondPage)) { throw new Exception("Formulario Multimodal não cadastrado"); }
                            _formularyNameFirstPage = formCTe.MultiModal.FileNameFirstPage;
                            _formularyNameSecondPage = formCTe.MultiModal.FileNameSecondPage;
                            _maxItemsInFirstPage = formCTe.MultiModal.DocOriginNumberItemsFirstPage;
                            _maxItemsInFirstPageDuplex = formCTe.MultiModal.DocOriginNumberItemsFirstPageDuplex;
                            _maxItemsInSecondPage = formCTe.MultiModal.DocOriginNumberItemsSecondPage;
                            _maxItemsInSecondPageDuplex = formCTe.MultiModal.DocOriginNumberItemsSecondPageDuplex;
                            break;
                    }
                    break;
                // The complement type uses its own section for names and supplemented limits; CTe
                // types not listed leave all settings unchanged.
                case CTeTypeEnum.Complemento:
                    if (string.IsNullOrEmpty(formCTe.SupplementedModal.FileNameFirstPage) && string.IsNullOrEmpty(formCTe.SupplementedModal.FileNameSecondPage)) { throw new Exception("Formulario CTe de complemento de valores não cadastrado"); }
                    _formularyNameFirstPage = formCTe.SupplementedModal.FileNameFirstPage;
                    _formularyNameSecondPage = formCTe.SupplementedModal.FileNameSecondPage;
                    _maxDocSupplementedInFirstPage = formCTe.SupplementedModal.DocSupplementedNumberItemsFirstPage;
                    _maxDocSupplementedInFirstPageDuplex = formCTe.SupplementedModal.DocSupplementedNumberItemsFirstPageDuplex;
                    _maxDocSupplementedInSecondPage = formCTe.SupplementedModal.DocSupplementedNumberItemsSecondPage;
                    _maxDocSupplementedInSecondPageDuplex = formCTe.SupplementedModal.DocSupplementedNumberItemsSecondPageDuplex;
                    _maxPrestSupplementedInFirstPage = formCTe.SupplementedModal.PrestNumberItemsFirstPage;
                    _maxPrestSupplementedInFirstPageDuplex = formCTe.SupplementedModal.PrestNumberItemsFirstPageDuplex;
                    _maxPrestSupplementedInSecondPage = formCTe.SupplementedModal.PrestNumberItemsSecondPage;
                    _maxPrestSupplementedInSecondPageDuplex = formCTe.SupplementedModal.PrestNumberItemsSecondPageDuplex;
                    break;
            }
        }

        /// <summary>
        /// Writes one register as
        /// &lt;register&gt;&lt;attribute&gt;tag&lt;/attribute&gt;&lt;value&gt;value&lt;/value&gt;,
        /// adds &lt;datatype&gt; only when a type is given, and ends with a line break.
        /// VerifyCpnjCpf relies on this exact layout and trailing line break.
        /// </summary>
        private void MapFormsRegister(string tag, string value, string dataType, StringBuilder sb)
        {
            sb.Append("<register><attribute>");
            sb.Append(tag);
            sb.Append("</attribute><value>");
            sb.Append(value);
            sb.Append("</value>");
            if (!string.IsNullOrEmpty(dataType)) { sb.Append("<datatype>" + dataType + "</datatype>"); }
            sb.Append("</register>");
            sb.Append(Environment.NewLine);
        }

        /// <summary>
        /// Register without a datatype element.
        /// </summary>
        private void MapFormsRegister(string tag, string value, StringBuilder sb)
        {
            MapFormsRegister(tag, value, null, sb);
        }
    }
}

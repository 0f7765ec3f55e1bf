/*
 * Converts an NFe 3.10 XML document, together with its additional-data, boleto and extra-document
 * XML strings and its automatic fields, into one xmldata string stored back on the conversion
 * parameters. Execute runs a fixed sequence: it parses additional data and global settings, lets
 * the global and item managers build the NFe data, parses boleto installments and other documents,
 * then emits one Formulary block per DANFE page, per boleto installment and per extra document.
 * These steps pass their results through instance fields such as the additional-data buckets, the
 * contingency flag, the print counts, the page counter and the boleto. Each step therefore depends
 * on the earlier ones having filled those fields in the order Execute uses. Page ordering, print
 * copies and Groups wrapping are decided only at the end, when the collected Formulary blocks are
 * serialized.
 */
namespace JalvaTec.eForms.DataServices.XmlData.Engines.NFe
{

    using Caches;
    using DataServices.Extensions;
    using DocumentObjects.NFe310;
    using log4net;
    using Managers.NFe;
    using Mappers;
    using Parameters;
    using ValueObjects.BarCodes;
    using ValueObjects.Documents;
    using ValueObjects.Enums;
    using ValueObjects.Fields;
    using ValueObjects.Formularies;
    using System;
    using System.Globalization;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Xml;
    using System.Xml.Linq;
    using System.IO;

    /// <summary>
    /// Classe referente a engine de conversão do xmldata para NFe.
    /// </summary>
    public class ConversionEngineNFe310 : AbstractConvertXmlToXmlDataEngine
    {
        #region ..: Constant :..
        /// <summary>
        /// Constante relativa aos dados adicionais
        /// </summary>
        private static string NormalAdditional = "normal";
        /// <summary>
        /// Constante relativa aos dados do boleto
        /// </summary>
        private static string NormalBoleto = "normalboleto";
        #endregion

        /// <summary>
        /// Format definitions taken from the conversion parameters on each Execute and exposed
        /// through FormatFields; the field stays null until the first Execute.
        /// </summary>
        private IDictionary<string, FormatField> _formatFields;
        #region ..: Members :..
        /// <summary>
        /// Campos formatados.
        /// </summary>
        private IDictionary<string, MaskTypeEnum> _maskedFields = NFe310Mapper.MaskedFields;
        /// <summary>
        /// Parâmetros de conversão
        /// </summary>
        private NFeXmlDataParameters _convert;
        /// <summary>
        /// Contador de impressões baseado nos dados adicionais
        /// </summary>
        private int _totalAddPrint = -1;
        /// <summary>
        /// Quantidade de impressões informada no PrintNumber dos dados adicionais
        /// </summary>
        private int _printNumberFromDadosAdic = -1;
        /// <summary>
        /// Dados adicionais
        /// </summary>
        private IDictionary<string, List<AdditionalField>> _additionals;
        /// <summary>
        /// Dados adicionais do boleto
        /// </summary>
        private IDictionary<string, List<AdditionalField>> _boletos;
        /// <summary>
        /// Armazena os dados adicionais
        /// </summary>
        private string _xmlDataAdditional;
        /// <summary>
        /// Armazena os campos automáticos
        /// </summary>
        private string _xmlDataAutomaticFields;
        /// <summary>
        /// Item manager
        /// </summary>
        private NFeItemManager310 _itemManager;
        /// <summary>
        /// Global object manager
        /// </summary>
        private NFeGlobalManager310 _globalManager;
        /// <summary>
        /// Boleto.
        /// </summary>
        private NFeBoleto310VO _boleto;
        /// <summary>
        /// Armazena os documentos adicionais isto é, relatórios
        /// adicionais dentro da NFe.
        /// </summary>
        private List<NFeDocument> _otherDocuments;
        /// <summary>
        /// Página do documento atual
        /// </summary>
        private int _currentPage;
        /// <summary>
        /// Indica se o documento está em contingência
        /// </summary>
        private bool _contingency;
        /// <summary>
        /// Base para identificação do formulário a ser utilizado no Display
        /// da nota na hora da escolha de formulários na impressão.
        /// </summary>
        private string _baseForm = string.Empty;
        #endregion

        #region ..: Constructor :..

        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="log">Referência para o objeto de log</param>
        public ConversionEngineNFe310(ILog log)
        {
            // Both managers are created once per engine, receive this engine instance, and are
            // reused by every Execute call on it.
            Log = log;
            _itemManager = new NFeItemManager310(this);
            _globalManager = new NFeGlobalManager310(this);
        }
        #endregion

        #region ..: Public :..

        /// <summary>
        /// Método que executa a conversão do arquivo NFe para o formato xmldata
        /// </summary>
        /// <param name="convert">Parâmetros de conversão</param>
        public override void Execute(AbstractXmlDataParameters convert)
        {
            // This builder receives the whole xmldata text, which is copied into _convert.XmlData
            // at the end of the run.
            StringBuilder sb = new StringBuilder();
            _convert = (NFeXmlDataParameters)convert;
            _formatFields = _convert.FormatFields.FormatFieldsCollection;
            // Per-run state goes back to its unset values: -1 means the additional data gave no
            // print count, and a null boleto means no installments are printed unless LoadBoletos
            // fills it again.
            _currentPage = 0;
            _totalAddPrint = -1;
            _printNumberFromDadosAdic = -1;
            _boleto = null;
            // Additional data is parsed first because it sets _totalAddPrint and fills the buckets
            // that generateAdditionals and the item manager read in the next steps.
            LoadAdditionals();
            // Sets _contingency, the PrintNumber override and the base form name, all of which are
            // read later when Form entries are written.
            LoadGlodalDefinitions();
            // Carregação do objeto de negócio
            _globalManager.Execute(convert.XmlDocument, _convert.IsFilterJob);
            // Geração do conjunto de dados adicionais
            generateAdditionals();
            // Geração dos dados de itens e duplicatas
            _itemManager.Execute(convert.XmlDocument, _additionals, _convert);
            // Integra os campos de dados automáticos
            IntegrateAutomaticFields();
            // Carrega os dados dos boletos e demais documentos
            LoadBoletos();
            // Both loaders run after the global manager has executed, since LoadBoletos reads its
            // duplicates and recipient data.
            LoadDocuments();
            // Cria o xmldata.
            MountXmlDataGroupAndFormulary(sb, _convert.Formulary);
            // The finished xmldata is handed back through the same parameter object that supplied
            // the input.
            _convert.XmlData = sb.ToString();
            // _baseForm is cleared so that a later run whose additional data has no BaseForm tag
            // starts without this run's value.
            _baseForm = null;
            sb = null;
        }
        #endregion

        #region .: Methods :..

        /// <summary>
        /// Recupera dados dos boletos e monta as informações necessárias.
        /// </summary>
        private void LoadBoletos()
        {
            // Só é executado caso tenha os dados do boleto na NFe.
            if (!_globalManager.HasBoleto())
                return;

            // The bucket dictionary is cleared rather than recreated, so fields from a previous
            // run never reach this run's installments.
            if (_boletos != null)
                _boletos.Clear();
            else
                _boletos = new Dictionary<string, List<AdditionalField>>();

            // Xml de dados de boletos informados na nota fiscal eletrônica (tag infAdic grupo Z10) 
            string boletoXml = _convert.BoletoXml;
            // Without boleto XML the method leaves _boleto null, so no boleto formularies are
            // mounted even though the NFe has billing data.
            if (!string.IsNullOrEmpty(boletoXml))
            {
                _boleto = new NFeBoleto310VO();
                // Carrega os códigos de barra dentro da tag
                // contida na NFe, contidos na tag: infAdic
                List<CodeBar> codeBars = new List<CodeBar>();
                List<CodeBarCustom> codeBarsCustom = new List<CodeBarCustom>();
                // Carrega as informações contidas dentro
                // da tag camposprimeiravia utilizada nos boletos para dados que estão na primeira parcela.
                List<AdditionalField> firstAdditionals = new List<AdditionalField>();
                // Set while the reader is inside camposPrimeiraVia; fields read in that span go
                // only to the first installment, and the closing camposPrimeiraVia tag clears it.
                bool firstData = false;

                // Parse no xml do boleto.
                StringReader reader = new StringReader(boletoXml);

                // The whole parse is guarded; any failure is handled in the catch below instead of
                // leaving the method with an exception.
                try
                {
                    AdditionalField add = null;
                    using (XmlReader xmlReader = XmlReader.Create(reader))
                    {
                        while (xmlReader.Read())
                        {
                            // Root node
                            if (xmlReader.Depth == 0)
                                continue;

                            switch (xmlReader.NodeType)
                            {
                                case XmlNodeType.Element:
                                    // Leitura do elemento de código de barras.
                                    if (xmlReader.LocalName.Equals("codigobarra"))
                                    {
                                        // codigobarra holds codigo and then formatado in that
                                        // order; ReadElementString consumes each child, and
                                        // MoveToContent leaves the reader on the closing tag,
                                        // which the loop's next Read moves past without reaching
                                        // the EndElement case.
                                        CodeBar codeBar = new CodeBar();
                                        xmlReader.ReadStartElement();
                                        codeBar.Code = xmlReader.ReadElementString("codigo");
                                        codeBar.Formatted = xmlReader.ReadElementString("formatado");
                                        xmlReader.MoveToContent();
                                        codeBars.Add(codeBar);
                                    }
                                    else if (xmlReader.LocalName.Equals("codigobarra2"))
                                    {
                                        // codigobarra2 carries a named custom barcode read as
                                        // campo, codigo and tipo; the field name is upper-cased
                                        // before it becomes part of a BOLETO_ register name.
                                        CodeBarCustom codeBar = new CodeBarCustom();
                                        xmlReader.ReadStartElement();
                                        codeBar.Name = xmlReader.ReadElementString("campo").ToUpper();
                                        codeBar.Code = xmlReader.ReadElementString("codigo");
                                        codeBar.Type = xmlReader.ReadElementString("tipo");
                                        xmlReader.MoveToContent();
                                        codeBarsCustom.Add(codeBar);
                                    }
                                    else if (xmlReader.LocalName.Equals("camposPrimeiraVia"))
                                    {
                                        firstData = true;
                                    }
                                    else
                                    {
                                        // Any other element starts a plain field named after the
                                        // element; its text is filled in by the Text case.
                                        add = new AdditionalField();
                                        add.Name = xmlReader.LocalName;
                                    }
                                    break;
                                case XmlNodeType.Text:
                                    // Text is stored on the field opened most recently.
                                    add.Value = xmlReader.Value.ReplaceCharactersInXML();
                                    break;
                                case XmlNodeType.EndElement:
                                    // A name without a dot goes to the shared NormalBoleto bucket;
                                    // the text after the first dot selects an installment bucket.
                                    string index = NormalBoleto;
                                    int underscore = add.Name.IndexOf(".");
                                    if (underscore != -1)
                                    {
                                        // Example: 'NOSSO_NUMERO.1' gives index '1', padded to
                                        // '00001', and the name becomes 'NOSSO_NUMERO'; the ++ and
                                        // -- around the two Substring calls leave underscore back
                                        // on the dot position.
                                        index = add.Name.Substring(++underscore);
                                        index = index.PadLeft(5, '0');
                                        add.Name = add.Name.Substring(0, --underscore);
                                    }

                                    // formulario is not printed as a field; its value is the
                                    // InitialTag that FindFormulary uses to pick the boleto
                                    // formulary.
                                    if (add.Name.Equals("formulario"))
                                        _boleto.Formulario = add.Value;
                                    else if (xmlReader.LocalName != "camposPrimeiraVia")
                                    {
                                        // The fields inside camposPrimeiraVia go to the
                                        // first-installment list; its end tag clears the flag.
                                        if (firstData)
                                        {
                                            firstAdditionals.Add(add);
                                        }
                                        else
                                        {
                                            List<AdditionalField> ads;
                                            // Buckets are created on first use, so several fields
                                            // can share one installment key.
                                            if (!_boletos.TryGetValue(index, out ads))
                                            {
                                                ads = new List<AdditionalField>();
                                                _boletos[index] = ads;
                                            }
                                            ads.Add(add);
                                        }
                                    }
                                    else
                                        firstData = false;
                                    break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A parse error drops the whole boleto, logs the NFe key taken from the infNFe
                    // Id attribute together with the raw boleto XML, and returns before any
                    // installment is built.
                    _boleto = null;
                    XElement infNfeEntity = _convert.XmlDocument.FindElement("infNFe", true);
                    string keyNFe = infNfeEntity != null ? infNfeEntity.FindAttribute("Id").ValueOrDefault() : string.Empty;
                    string msg = "Problema ao ler as informações do boleto na Nota Fiscal: {0}.\nDados do boleto:\n{1}\nDetalhes do problema:\n{2}";
                    Log.ErrorFormat(msg, keyNFe, _convert.BoletoXml, ex.Message);
                    return;
                }

                // Fields from the shared bucket are added to every installment; when the bucket
                // does not exist an empty list is used.
                if (!_boletos.TryGetValue(NormalBoleto, out List<AdditionalField> adsNormal))
                    adsNormal = new List<AdditionalField>();

                // A count mismatch between barcodes and duplicates is only logged; the loop below
                // still runs and stops at whichever list runs out first.
                if (codeBars.Count != _globalManager.NfeData.cobr.dup.Count)
                {
                    XElement infNfeEntity = _convert.XmlDocument.FindElement("infNFe", true);
                    string keyNFe = infNfeEntity != null ? infNfeEntity.FindAttribute("Id").ValueOrDefault() : string.Empty;
                    string msg = "A quantidade de duplicatas da nota: {0} difere da quantidade de codigo de barras enviados no documento original nos registros 2150 do arquivo texto ou da tag <codigobarra> do arquivo xml.";
                    Log.ErrorFormat(msg, keyNFe);
                }

                // index2 counts duplicates and is also the position used in both barcode lists.
                int index2 = 0;
                foreach (JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe310.NFeDuplicata310VO dup in _globalManager.NfeData.cobr.dup)
                {
                    // Installment keys use the same five-digit padding as the suffix parse, so
                    // duplicate 0 reads bucket '00000' and a field suffixed '.0' lands on the
                    // first installment.
                    string idxKey = index2.ToString().PadLeft(5, '0');
                    if (!_boletos.TryGetValue(idxKey, out List<AdditionalField> ads))
                        ads = new List<AdditionalField>();

                    NFeBoletoParcela310VO parcela = new NFeBoletoParcela310VO();
                    // Duplicates beyond the number of barcodes get no installment.
                    if (codeBars.Count <= index2)
                        break;

                    // Cria os dados para cada parcela.
                    parcela.CodigoBarra = codeBars[index2].Code;
                    parcela.CodigoBarraFormatado = codeBars[index2].Formatted;
                    // Custom barcodes are matched to installments by position; installments past
                    // the end of that list carry no custom barcode.
                    if(codeBarsCustom.Count > index2)
                    {
                        parcela.CodigoBarraCustom = new NFeBoletoCodigoBarra310VO();
                        parcela.CodigoBarraCustom.Campo = codeBarsCustom[index2].Name;
                        parcela.CodigoBarraCustom.Codigo = codeBarsCustom[index2].Code;
                        parcela.CodigoBarraCustom.Tipo = codeBarsCustom[index2].Type;
                    }
                    // Address, emission date and processing date come from the NFe and are the
                    // same on every installment; due date, number and value come from the
                    // duplicate.
                    parcela.Endereco = _globalManager.NfeData.dest.enderDest;
                    parcela.DataEmissao = _globalManager.NfeData.ide.dhEmi;
                    parcela.DataProcessamento = _globalManager.NfeData.ide.dhEmi;
                    parcela.DataVencimento = dup.dVenc;
                    parcela.NumeroDuplicata = dup.nDup;
                    parcela.ValorDuplicata = dup.vDup;
                    FillRazaoSocial(parcela);
                    // Field order is shared fields, then this installment's fields, then the
                    // first-copy fields on the first installment only; MountBoletoFormulary writes
                    // them with the BOLETO_ prefix in this order.
                    parcela.CamposAdicionais.AddRange(adsNormal);
                    parcela.CamposAdicionais.AddRange(ads);
                    // Apenas na primeira parcela será adicionado a informação da primeira via
                    if (index2 == 0 && firstAdditionals.Count > 0)
                        parcela.CamposAdicionais.AddRange(firstAdditionals);

                    _boleto.Parcelas.Add(parcela);
                    index2++;
                }
            }
        }

        /// <summary>
        /// Preenche o campo razão social caso não exista.
        /// </summary>
        /// <param name="nbpvo">Objeto com os dados para geração do boleto</param>
        private void FillRazaoSocial(NFeBoletoParcela310VO nbpvo)
        {
            // The recipient name is followed by the CNPJ and then the CPF when each is present,
            // e.g. xNome 'LOJA' with CNPJ '123' gives 'LOJA CNPJ: 123'.
            nbpvo.RazaoSocial = _globalManager.NfeData.dest.xNome;
            if (!string.IsNullOrEmpty(_globalManager.NfeData.dest.CNPJ))
                nbpvo.RazaoSocial += " CNPJ: " + _globalManager.NfeData.dest.CNPJ;

            if (!string.IsNullOrEmpty(_globalManager.NfeData.dest.CPF))
                nbpvo.RazaoSocial += " CPF: " + _globalManager.NfeData.dest.CPF;
        }
        
        /// <summary>
        /// Recupera documentos enviados na Nota Fiscal e que não são boletos bancários.
        /// Caso existam estes documentos serão impressos
        /// </summary>
        private void LoadDocuments()
        {
            // The list is cleared rather than recreated, so documents from an earlier run are not
            // printed again.
            if (_otherDocuments != null)
                _otherDocuments.Clear();
            else
                _otherDocuments = new List<NFeDocument>();

            // XML do documento contido nas NFe
            string documentXml = _convert.DocumentsXml;
            // Without documents XML the list stays empty and MountXmlDataGroupAndFormulary adds no
            // extra documents.
            if (!string.IsNullOrEmpty(documentXml))
            {
                // Parse no xml do documento.
                StringReader reader = new StringReader(documentXml);

                try
                {
                    AdditionalField add = null;
                    NFeDocument document = null;
                    using (XmlReader xmlReader = XmlReader.Create(reader))
                    {
                        while (xmlReader.Read())
                        {
                            // Root node
                            if (xmlReader.Depth == 0)
                                continue;

                            switch (xmlReader.NodeType)
                            {
                                case XmlNodeType.Element:
                                    // Each element at depth 1 opens a new document; its tipo
                                    // attribute 'boleto' selects the boleto barcode layout below,
                                    // and any other value makes it Outro.
                                    if (xmlReader.Depth == 1)
                                    {
                                        DocumentTypeEnum type = xmlReader.GetAttribute("tipo") == "boleto" ? DocumentTypeEnum.Boleto : DocumentTypeEnum.Outro;
                                        document = new NFeDocument
                                        {
                                            DocumentType = type
                                        };
                                        break;
                                    }
                                    // Leitura do elemento de código de barras.
                                    if (xmlReader.LocalName.Equals("codigobarra2"))
                                    {
                                        // A codigobarra2 element adds a barcode with an
                                        // upper-cased field name, code and kind, read in the order
                                        // campo, codigo, tipo.
                                        NFeDocumentoBarCode documentoBarCode = new NFeDocumentoBarCode();
                                        xmlReader.ReadStartElement();
                                        documentoBarCode.Field = xmlReader.ReadElementString("campo").ToUpper();
                                        documentoBarCode.BarCode = xmlReader.ReadElementString("codigo");
                                        documentoBarCode.Kind = xmlReader.ReadElementString("tipo");
                                        xmlReader.MoveToContent();
                                        document.BarCodes.Add(documentoBarCode);
                                    }

                                    if (xmlReader.LocalName.Equals("codigobarra") && document.DocumentType == DocumentTypeEnum.Outro)
                                    {
                                        // For non-boleto documents codigobarra is read as campo,
                                        // codigo and tipo, like codigobarra2 but without
                                        // upper-casing the field name.
                                        NFeDocumentoBarCode documentoBarCode = new NFeDocumentoBarCode();
                                        xmlReader.ReadStartElement();
                                        documentoBarCode.Field = xmlReader.ReadElementString("campo");
                                        documentoBarCode.BarCode = xmlReader.ReadElementString("codigo");
                                        documentoBarCode.Kind = xmlReader.ReadElementString("tipo");
                                        xmlReader.MoveToContent();
                                        document.BarCodes.Add(documentoBarCode);
                                    }
                                    else if (xmlReader.LocalName.Equals("codigobarra") && document.DocumentType == DocumentTypeEnum.Boleto)
                                    {
                                        // Boleto documents give codigobarra as codigo then
                                        // formatado; it becomes two barcodes with fixed field
                                        // names, the raw one with kind CB_2-5 and the formatted
                                        // one carrying only Formatted, which MountOtherDocuments
                                        // prefers when it is not blank.
                                        NFeDocumentoBarCode documentoBarCode = new NFeDocumentoBarCode();
                                        xmlReader.ReadStartElement();
                                        documentoBarCode.Field = "CODIGO_BARRA";
                                        documentoBarCode.BarCode = xmlReader.ReadElementString("codigo");
                                        documentoBarCode.Kind = "CB_2-5";
                                        document.BarCodes.Add(documentoBarCode);

                                        NFeDocumentoBarCode documentoBarCodeFormat = new NFeDocumentoBarCode();
                                        documentoBarCodeFormat.Field = "CODIGO_BARRA_FORMATADO";
                                        documentoBarCodeFormat.Formatted = xmlReader.ReadElementString("formatado");
                                        xmlReader.MoveToContent();
                                        document.BarCodes.Add(documentoBarCodeFormat);
                                    }
                                    else
                                    {
                                        // Any other element starts a plain field whose text is
                                        // filled in by the Text case.
                                        add = new AdditionalField();
                                        add.Name = xmlReader.LocalName;
                                    }
                                    break;
                                case XmlNodeType.Text:
                                    add.Value = xmlReader.Value.ReplaceCharactersInXML();
                                    break;
                                case XmlNodeType.EndElement:
                                    if (xmlReader.Depth == 1)
                                    {
                                        // The closing tag at depth 1 completes the current
                                        // document and adds it to the list.
                                        _otherDocuments.Add(document);
                                    }
                                    else
                                    {
                                        // formulario selects the formulary by InitialTag; every
                                        // other field becomes a register with the document prefix.
                                        if (add.Name.Equals("formulario"))
                                            document.Formulary = add.Value;
                                        else
                                            document.Additionals.Add(add);
                                    }
                                    break;
                            }
                        }

                    }
                }
                catch (Exception ex)
                {
                    // A parse error drops every document read so far, complete ones included, and
                    // logs the NFe key and the raw XML; no exception leaves the method.
                    _otherDocuments.Clear();
                    XElement infNfeEntity = _convert.XmlDocument.FindElement("infNFe", true);
                    string keyNFe = infNfeEntity != null ? infNfeEntity.FindAttribute("Id").ValueOrDefault() : string.Empty;
                    string msg = "Problema ao ler as informações dos demais formulários na Nota Fiscal: {0}.\nDados do formulário:\n{1}\nDetalhes do problema:\n{2}";
                    Log.ErrorFormat(msg, keyNFe, _convert.DocumentsXml, ex.Message);
                }
            }
        }

        /// <summary>
        /// Método que monta o texto xmldata e o reotrna para a classe pai gravar
        /// em arquivo.
        /// </summary>
        /// <param name="sb">StringBuilder que receberá o XMLDATA</param>
        /// <param name="formularies">Lista de formulários do driver</param>
        private void MountXmlDataGroupAndFormulary(StringBuilder sb, List<FormularyDefault> formularies)
        {
            // The pt-BR culture is set on the current thread, so culture-dependent formatting from
            // here on in this thread follows Brazilian conventions.
            Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("pt-BR");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-BR");

            List<FormularyXmlDataCache> allFormularies = new List<FormularyXmlDataCache>();

            // Each top-level formulary is mounted separately with its page counter restarted at
            // zero, so page numbers count within one formulary tree.
            foreach (var formulary in formularies)
            {
                List<FormularyDefault> formulariesToProcess = new List<FormularyDefault>();
                formulariesToProcess.Add(formulary);
                int index = 0;
                _currentPage = 0;
                MountFormulariesXmlData(formulariesToProcess, allFormularies, index);

                //atualizando com o total de páginas
                foreach (FormularyXmlDataCache formulario in allFormularies)
                {
                    // Pages carry the {IDE_TOTALPAGES} placeholder until their tree is complete;
                    // the replace runs over all caches, but caches from earlier trees were already
                    // replaced, so each tree gets its own total. Example: a DANFE needing 3 pages
                    // writes 3 into all three pages.
                    formulario.XmlData.Replace("{IDE_TOTALPAGES}", _currentPage.ToString());
                }
            }

            //Caso formulário seja sequencial, terá impressão imediata dos documentos
            if(allFormularies.Count > 0 && !_convert.IsB2B && _convert.SequentialPrint)
            {
                //Busca quantidade de impressões nos dados adicionais, no formulário ou na contingência
                //Se quantidade for 0 ou 1, sequenciamento de impressões não precisa ser feito
                int totalPrint = 0;
                // Print count precedence: PrintNumber from the additional data, then
                // totalImpressoes, then the first formulary's TotalPrint; contingency replaces
                // that last choice with ContingencyFSDATotalPrint when neither additional value is
                // set. MountNFeXmlDataFormulary repeats this rule for non-sequential runs, where
                // copies become Form entries instead of repeated sets.
                if (_printNumberFromDadosAdic == -1)
                {
                    totalPrint = _totalAddPrint == -1 ? allFormularies[0].Formulary.TotalPrint : _totalAddPrint;
                }
                else
                {
                    totalPrint = _printNumberFromDadosAdic;
                }

                if (_printNumberFromDadosAdic == -1 && _totalAddPrint == -1 && _contingency)
                {
                    totalPrint = _convert.ContingencyFSDATotalPrint;
                }

                //Se quantidade de impressões maior que 1, adiciona XmlData das outras impressões no final.
                if(totalPrint > 1)
                {
                    //Cria lista de todos os formulários para replicar
                    List<FormularyXmlDataCache> allFormulariesToCopy = new List<FormularyXmlDataCache>();

                        //Para cada um, remove InsertInCold antes de colocar na lista. 
                    int k = 0;
                    foreach (FormularyXmlDataCache newInstance in allFormularies)
                    {
                        // Each cache is cloned once with InsertInCold switched off in both the
                        // xmldata text and the formulary, so the repeated sets never carry
                        // InsertInCold 1.
                        allFormulariesToCopy.Add((FormularyXmlDataCache)(newInstance.Clone()));
                        allFormulariesToCopy[k].XmlData = allFormulariesToCopy[k].XmlData.Replace("<InsertInCold>1</InsertInCold>", "<InsertInCold>0</InsertInCold>");
                        allFormulariesToCopy[k].Formulary.InsertInCold = false;
                        k++;
                    }
                    //Adiciona novamente toda a lista pela quantidade de impressões - 1
                    for (int i = 1; i < totalPrint; i++)
                    {                    
                        // The same clone list is appended totalPrint - 1 times, e.g. 2 pages with
                        // totalPrint 3 give 2 + 2 × 2 = 6 entries, printed as whole sets one after
                        // another; every repeat holds the same cloned objects.
                        allFormularies.AddRange(allFormulariesToCopy);
                    }
                }
            }

            // Existem boletos para serem impressos na NFe, logo será
            // feito a atribuição da lista de formulários
            if (_boleto != null)
                MountBoletoFormularies(formularies, allFormularies);

            // Existem outros documentos na NFe além do boleto
            foreach (var document in _otherDocuments)
                MountOtherDocuments(document, formularies, allFormularies);

            // Organizando na ordem dos formulários que foram impressos. NOrder.
            for (int i = 0; i < allFormularies.Count; i++)
                allFormularies[i].Order = i;

            // Não está em modo de sequenciamento
            if (!_convert.SequentialPrint)
            {
                // Ordena pelo norder.
                allFormularies.Sort(SortFormularies);
            }

            // By this point Order holds each cache's insertion position and, outside sequential
            // mode, the list has been sorted by SortFormularies; the remaining steps only
            // serialize.
            sb.Append(XMLBegin);
            sb.Append(XMLDataFileBegin);

            // Header and footer commands for the Groups element come from the conversion
            // parameters, resolved against the conversion printer's driver commands when a printer
            // is set.
            string pjlHeader = GetPrinterCommand(_convert.PjlHeader, _convert.Printer?.Driver?.Commands);
            string pjlFooter = GetPrinterCommand(_convert.PjlFooter, _convert.Printer?.Driver?.Commands);

            // Grouped output wraps every formulary in one Groups element; otherwise each formulary
            // gets its own Groups element with the same header and footer.
            if (_convert.Grouped)
            {
                sb.Append("<Groups pjlHeaderData='" + pjlHeader + "' pjlFooterData='" + pjlFooter + "'>");
                foreach (var ms in allFormularies)
                    sb.Append(ms.XmlData);

                sb.Append(XMLGroupsEnd);
            }
            else
            {
                foreach (var ms in allFormularies)
                {
                    sb.Append("<Groups pjlHeaderData='" + pjlHeader + "' pjlFooterData='" + pjlFooter + "'>");
                    sb.Append(ms.XmlData);
                    sb.Append(XMLGroupsEnd);
                }
            }

            // Remove os dados dos formulários da memória.
            foreach (var ms in allFormularies)
                ms.XmlData.Length = 0;

            sb.Append(XMLDataFileEnd);
            // Limpa os dados memória.
            allFormularies.Clear();
            // The document list is cleared only after its formularies were mounted; LoadDocuments
            // fills it again on the next run.
            _otherDocuments.Clear();
        }

        /// <summary>
        /// Ordenação dos formulários que serão impressos
        /// </summary>
        /// <param name="source">Formulário de origem</param>
        /// <param name="dest">Formulário de destino</param>
        /// <returns>
        /// Retorna 0 (zero) caso a posição seja igual (!ERROR).
        /// Retorna maior que 1 caso a posição de origem seja maior que a de destino.
        /// Retorna menor que 1 caso a posição de origem seja menor que a de destino.
        /// </returns>
        private int SortFormularies(FormularyXmlDataCache source, FormularyXmlDataCache dest)
        {
            // Siblings under the same parent, including two top-level formularies whose parent is
            // null, compare by Norder and then by insertion Order, so continuation pages of one
            // formulary keep the order they were generated in.
            if (source.Formulary.ParentFormulary == dest.Formulary.ParentFormulary)
            {
                if (source.Formulary.Norder == dest.Formulary.Norder)
                    return source.Order - dest.Order;
                else
                    return source.Formulary.Norder - dest.Formulary.Norder;
            }
            else if (source.Formulary.ParentFormulary == dest.Formulary)
            {
                // A child sorts after its direct parent, and the next branch puts a parent before
                // its child.
                return 1;
            }
            else if (dest.Formulary.ParentFormulary == source.Formulary)
            {
                return -1;
            }
            else
            {
                // Otherwise the two are compared by the Norder of their topmost ancestors.
                // Example: pages under roots with Norder 1 and 2 give 1 - 2 = -1, so the first
                // tree comes first.
                FormularyDefault parent1 = source.Formulary;
                while (parent1.ParentFormulary != null)
                {
                    parent1 = parent1.ParentFormulary;
                }

                FormularyDefault parent2 = dest.Formulary;
                while (parent2.ParentFormulary != null)
                {
                    parent2 = parent2.ParentFormulary;
                }

                return parent1.Norder - parent2.Norder;
            }
        }

        /// <summary>
        /// Recupera um determinado formulário de um conjunto.
        /// </summary>
        /// <param name="formKey">Tag de controle do formulário</param>
        /// <param name="formularies">Lista de Formulários</param>
        /// <returns>
        /// Retorna um determinado formulário de um conjunto, se não
        /// encontrado retorna null.
        /// </returns>
        private FormularyDefault FindFormulary(string formKey, List<FormularyDefault> formularies)
        {
            // Only the given list is searched, without descending into child formularies; the
            // first entry that is runtime-chosen and whose InitialTag equals formKey is returned,
            // and null means no match.
            FormularyDefault formularyToSearch = null;
            // Procura dentro do conjunto de fomulários qual deverá ser impresso para o boleto
            foreach (var formulary in formularies)
            {
                // Para ser impresso na máquina deverá estar marcada e com a tag
                // informada pelo xml.
                if (formulary.RuntimeChoiced && formulary.InitialTag.Equals(formKey))
                {
                    formularyToSearch = formulary;
                    break;
                }
            }
            return formularyToSearch;
        }

        /// <summary>
        /// Método monta os formulários no xml seguindo o padrão definido na Version
        /// 2.0 a qual descreve a tag: Formulary Type="BOLETO".
        /// </summary>
        /// <param name="document">Documento a ser processado</param>
        /// <param name="formularies">Formularios</param>
        /// <param name="allFormularies">Formulário e xml data</param>
        private void MountOtherDocuments(NFeDocument document, List<FormularyDefault> formularies, List<FormularyXmlDataCache> allFormularies)
        {
            // Register names get BOLETO_ or DOCUMENTO_ depending on the document's tipo attribute.
            string prefix = document.DocumentType == DocumentTypeEnum.Boleto ? "BOLETO_" : "DOCUMENTO_";
            FormularyDefault formularyToSearch = this.FindFormulary(document.Formulary, formularies);
            // When no formulary matches, or the matching one is NotPrint while that check is
            // enabled, this document is logged and skipped; other documents are still mounted.
            if (formularyToSearch == null)
            {
                string msg = "Não foi possível imprimir o documento adicional para o job {0}, porque a tag inicial  do formulário cadastrado no job não coincide com o valor '{1}' passado junto na nota fiscal eletrônica.";
                Log.ErrorFormat(msg, _convert.JobName, document.Formulary);
                return;
            }
            if (_convert.VerifyNotPrintFormulary && formularyToSearch.NotPrint)
            {
                Log.ErrorFormat("Não será gerado XMLDATA do documento adicional para o job {0}, porque o formulário {1} cadastrado no job está configurado para não ser impresso", _convert.JobName, formularyToSearch.Path);
                return;
            }
          
            // The cache is added to the list before its text is written; sb below is the cache's
            // own builder, so every append lands in it.
            FormularyXmlDataCache formularyXmlDataCache = new FormularyXmlDataCache();
            formularyXmlDataCache.Formulary = formularyToSearch;
            formularyXmlDataCache.XmlData = new StringBuilder();
            allFormularies.Add(formularyXmlDataCache);

            StringBuilder sb = formularyXmlDataCache.XmlData;
            sb.Append("<Formulary>");
            sb.Append("<XMLHead>");

            // B2B output has one Form entry, otherwise there is one per TotalPrint copy; extra
            // documents never use duplex, so both duplex flags are false.
            int total = _convert.IsB2B ? 1 : formularyToSearch.TotalPrint;
            for (int i = 1; i <= total; i++)
                CreateFormularyEntry(formularyToSearch, ref sb, GetDocumentUser(Path.GetFileName(_convert.FilePath)), GetDocumentTitle(Path.GetFileName(_convert.FilePath)), _contingency, _convert.Printer?.Name, _convert.Printer?.Driver?.Commands, false, false);

            sb.Append("</XMLHead>");
            sb.Append(XMLBodyBegin);

            if (!string.IsNullOrWhiteSpace(_convert.LogoBase64Data))
            {
                this.MapFormsRegister("LOGOTIPO", _convert.LogoBase64Data, "LOGOTIPO", sb);
            }
            // Codigo de barras
            foreach (var barCode in document.BarCodes)
            {
                // A non-blank Formatted text is written instead of the raw barcode; for boleto
                // documents this is how CODIGO_BARRA_FORMATADO gets its value.
                if(!string.IsNullOrWhiteSpace(barCode.Formatted))
                {
                    this.MapFormsRegister(prefix + barCode.Field, barCode.Formatted, barCode.Kind, sb);
                }
                else
                {
                    this.MapFormsRegister(prefix + barCode.Field, barCode.BarCode, barCode.Kind, sb);
                }
            }

            // Dados adicionais
            foreach (var additional in document.Additionals)
                this.MapFormsRegister(prefix + additional.Name, additional.Value, sb);

            // Dados global.
            sb.Append(_globalManager.XmlGlobalData);
            // The NFe global data, the shared additional data and the automatic fields follow the
            // document's own registers.
            sb.Append(_xmlDataAdditional);
            sb.Append(_xmlDataAutomaticFields);
            sb.Append(XMLBodyEnd);
            sb.Append(XMLFormularyEnd);
        }

        /// <summary>
        /// Método monta os formulários no xml seguindo o padrão definido na Version
        /// 2.0 a qual descreve a tag: Formulary Type="BOLETO".
        /// </summary>
        /// <param name="formularies">Formulários a ser processados (APOC)</param>
        /// <param name="allFormularies">Formulários a serem impressos com dados do xml data</param>
        private void MountBoletoFormularies(List<FormularyDefault> formularies, List<FormularyXmlDataCache> allFormularies)
        {
            // The boleto's formulario field picks the formulary by InitialTag; when none matches,
            // or it is NotPrint while the check is on, no installment is printed and the reason is
            // logged.
            FormularyDefault formularyToSearch = this.FindFormulary(_boleto.Formulario, formularies);
            if (formularyToSearch == null)
            {
                string msg = "Não foi possível imprimir os boletos para o job {0}, porque a tag inicial  do formulário cadastrado no job não coincide com o valor '{1}' passado junto na nota fiscal eletrônica.";
                Log.ErrorFormat(msg, _convert.JobName, _boleto.Formulario);
                return;
            }

            if (_convert.VerifyNotPrintFormulary && formularyToSearch.NotPrint)
            {
                Log.ErrorFormat("Não será gerado XMLDATA do boleto para o job {0}, porque o formulário {1} cadastrado no job está configurado para não ser impresso", _convert.JobName, formularyToSearch.Path);
                return;
            }

            
            // Every installment gets its own Formulary block on the same formulary, appended in
            // installment order.
            foreach (var parcela in _boleto.Parcelas)
            {
               
                FormularyXmlDataCache formularyXmlDataCache = new FormularyXmlDataCache();
                formularyXmlDataCache.Formulary = formularyToSearch;
                formularyXmlDataCache.XmlData = new StringBuilder();
                allFormularies.Add(formularyXmlDataCache);

                MountBoletoFormulary(formularyToSearch, formularyXmlDataCache.XmlData, (NFeBoletoParcela310VO)parcela);
            }
        }

        /// <summary>
        /// Monta os dados do formulário do boleto.
        /// </summary>
        /// <param name="formulary">Formulário do boleto</param>
        /// <param name="sb">Objeto para concatenação</param>
        /// <param name="parcela">Parcela do boleto</param>
        private void MountBoletoFormulary(FormularyDefault formulary, StringBuilder sb, NFeBoletoParcela310VO parcela)
        {
            // The installment's own field names are checked below without the BOLETO_ prefix; each
            // default register is written only when no field of that name was supplied.
            List<AdditionalField> parcelCampos = parcela.CamposAdicionais.Cast<AdditionalField>().ToList();

            sb.Append("<Formulary>");
            sb.Append("<XMLHead>");
            // One Form entry per copy, or one for B2B; boletos never use duplex, so both duplex
            // flags are false.
            int total = _convert.IsB2B ? 1 : formulary.TotalPrint;
            for (int i = 1; i <= total; i++)
            {
                CreateFormularyEntry(formulary, ref sb, GetDocumentUser(Path.GetFileName(_convert.FilePath)), GetDocumentTitle(Path.GetFileName(_convert.FilePath)), _contingency, _convert.Printer?.Name, _convert.Printer?.Driver?.Commands, false, false);
            }
            sb.Append("</XMLHead>");
            sb.Append(XMLBodyBegin);

            if (!string.IsNullOrWhiteSpace(_convert.LogoBase64Data))
            {
                this.MapFormsRegister("LOGOTIPO", _convert.LogoBase64Data, "LOGOTIPO", sb);
            }
            // Dados do código da carta de instrução
            MapFormsRegister("BOLETO_CODIGO_BARRA", parcela.CodigoBarra, "CB_2-5", sb);
            // The raw barcode above carries CB_2-5 as its datatype; the formatted text is written
            // without a datatype.
            MapFormsRegister("BOLETO_CODIGO_BARRA_FORMATADO", parcela.CodigoBarraFormatado, sb);
            // The custom barcode, when present, keeps its own kind as datatype and its upper-cased
            // field name after the BOLETO_ prefix.
            if(parcela.CodigoBarraCustom != null)
            {
                MapFormsRegister("BOLETO_" + parcela.CodigoBarraCustom.Campo, parcela.CodigoBarraCustom.Codigo, parcela.CodigoBarraCustom.Tipo, sb);
            }
            // Obrigatório pelo negócio
            if (!parcelCampos.Any(x => x.Name == "RAZAO_SOCIAL"))
                MapFormsRegister("BOLETO_RAZAO_SOCIAL", parcela.RazaoSocial, sb);

            // Example: when the boleto XML supplies DATA_EMISSAO, the NFe emission date is skipped
            // here and the supplied value is written later as BOLETO_DATA_EMISSAO by the loop over
            // CamposAdicionais.
            if (!parcelCampos.Any(x => x.Name == "DATA_EMISSAO"))
                MapFormsRegister("BOLETO_DATA_EMISSAO", parcela.DataEmissao, sb);

            if (!parcelCampos.Any(x => x.Name == "DATA_PROCESSAMENTO"))
                MapFormsRegister("BOLETO_DATA_PROCESSAMENTO", parcela.DataProcessamento, sb);

            if (!parcelCampos.Any(x => x.Name == "DATA_VENCIMENTO"))
                MapFormsRegister("BOLETO_DATA_VENCIMENTO", parcela.DataVencimento, sb);

            if (!parcelCampos.Any(x => x.Name == "ENDERECO_FONE"))
                MapFormsRegister("BOLETO_ENDERECO_FONE", parcela.Endereco.fone, sb);

            if (!parcelCampos.Any(x => x.Name == "ENDERECO_XPAIS"))
                MapFormsRegister("BOLETO_ENDERECO_XPAIS", parcela.Endereco.xPais, sb);

            if (!parcelCampos.Any(x => x.Name == "ENDERECO_NRODUPLICATA"))
                MapFormsRegister("BOLETO_ENDERECO_NRODUPLICATA", parcela.NumeroDuplicata, sb);

            if (!parcelCampos.Any(x => x.Name == "ENDERECO_VLRDUPLICATA"))
                MapFormsRegister("BOLETO_ENDERECO_VLRDUPLICATA", parcela.ValorDuplicata, sb);

            // The recipient address is joined with single spaces in the order street, number,
            // complement, district, city, state, postal code; empty parts still leave their
            // separating space.
            if (!parcelCampos.Any(x => x.Name == "ENDERECO_SACADO"))
            {
                StringBuilder sbEndereco = new StringBuilder(parcela.Endereco.xLgr);
                sbEndereco.Append(" ").Append(parcela.Endereco.nro);
                sbEndereco.Append(" ").Append(parcela.Endereco.xCpl);
                sbEndereco.Append(" ").Append(parcela.Endereco.xBairro);
                sbEndereco.Append(" ").Append(parcela.Endereco.xMun);
                sbEndereco.Append(" ").Append(parcela.Endereco.UF);
                sbEndereco.Append(" ").Append(parcela.Endereco.CEP);
                MapFormsRegister("BOLETO_ENDERECO_SACADO", sbEndereco.ToString(), sb);
            }

            // The issuer name comes from the NFe unless the boleto XML supplies EMITENTE.
            if (!parcelCampos.Any(x => x.Name == "EMITENTE"))
                MapFormsRegister("BOLETO_EMITENTE", _globalManager.NfeData.emit.xNome, sb);

            // Every supplied field is written with the BOLETO_ prefix, in the order LoadBoletos
            // put them in.
            foreach (AdditionalField add in parcela.CamposAdicionais)
                MapFormsRegister("BOLETO_" + add.Name, add.Value, sb);

            // Unlike MountOtherDocuments, the NFe global data is not appended here; only the
            // shared additional data and the automatic fields follow the boleto registers.
            sb.Append(_xmlDataAdditional);
            sb.Append(_xmlDataAutomaticFields);
            sb.Append(XMLBodyEnd);
            sb.Append(XMLFormularyEnd);
        }

        /// <summary>
        /// Método responsável por popular a NFe no formato do xmldata. No final
        /// de sua execução será chamado um método recursivo.
        /// </summary>
        /// <param name="formularies">Formulários do driver</param>
        /// <param name="allFormularies">Objeto que receberá o resultado do XMLDATA</param>
        /// <param name="index">Referência para o item </param>
        private void MountFormulariesXmlData(List<FormularyDefault> formularies, List<FormularyXmlDataCache> allFormularies, int index)
        {
            // Runtime-chosen formularies are skipped here; they are reached only for boletos and
            // other documents through FindFormulary.
            foreach (var formulary in formularies)
            {
                if (!formulary.RuntimeChoiced)
                {
                    FormularyXmlDataCache formularyXmlDataCache = new FormularyXmlDataCache();
                    formularyXmlDataCache.Formulary = formulary;
                    formularyXmlDataCache.XmlData = new StringBuilder();
                    allFormularies.Add(formularyXmlDataCache);
                    // index is the position of the next item to print; MountNFeXmlDataFormulary
                    // advances it by reference and the new value is handed to the recursive call.
                    bool hasChild = MountNFeXmlDataFormulary(ref formularyXmlDataCache.XmlData, formulary, ref index);
                    // A true result means more output is needed: with child formularies the
                    // children are mounted next, otherwise the same list is mounted again as a
                    // continuation page for the remaining items.
                    if (hasChild && formulary.Formularies.Count > 0)
                    {
                        MountFormulariesXmlData(formulary.Formularies, allFormularies, index);
                    }
                    else if (hasChild)
                    {
                        MountFormulariesXmlData(formularies, allFormularies, index);
                    }
                }
            }
        }

        /// <summary>
        /// Método responsável por popular o em memória a NFe no formato do xmldata.
        /// </summary>
        /// <param name="sb">Objeto que receberá o resultado do XMLDATA</param>
        /// <param name="formulary">Configurações do formulário</param>
        /// <param name="index">index</param>
        /// <returns>Retorna True caso o formulário tenha child ou não tenha capacidade suficiente para imprimir os itens.</returns>
        private bool MountNFeXmlDataFormulary(ref StringBuilder sb, FormularyDefault formulary, ref int index)
        {
            // Each call produces one page; _currentPage counts pages across the recursion and is
            // reset for each top-level formulary.
            _currentPage++;
            sb.Append("<Formulary>");
            sb.Append("<XMLHead>");

            int total = 0;
            // Duplex applies only when the raw data contains 'duplex=' and a back-side path is
            // set; even page numbers are back sides. Example: pages 1, 2 and 3 are front, back and
            // front.
            bool IsDuplex = formulary.RawData.Contains("duplex=") && !String.IsNullOrWhiteSpace(formulary.PathVerso);
            bool useNewDuplexConfig = _currentPage % 2 == 0;

            // In sequential or B2B mode each page gets a single Form entry; sequential copies are
            // instead added as whole sets in MountXmlDataGroupAndFormulary.
            if (_convert.SequentialPrint || _convert.IsB2B)
                total = 1;
            else
            {
                if (_printNumberFromDadosAdic == -1)
                {
                    total = _totalAddPrint == -1 ? formulary.TotalPrint : _totalAddPrint;
                }
                else
                {
                    total = _printNumberFromDadosAdic;
                }
                if (_printNumberFromDadosAdic == -1 && _totalAddPrint == -1 && _contingency)
                {
                    total = _convert.ContingencyFSDATotalPrint;
                }
            }
  
                

            // Argument order matters: IsDuplex fills CreateFormularyEntry's useNewDuplexConfig
            // parameter and the even-page flag fills versoPage.
            for (int i = 1; i <= total; i++)
                CreateFormularyEntry(formulary, ref sb, GetDocumentUser(Path.GetFileName(_convert.FilePath)), GetDocumentTitle(Path.GetFileName(_convert.FilePath)), _contingency, _convert.Printer?.Name, _convert.Printer?.Driver?.Commands, IsDuplex, useNewDuplexConfig);

            sb.Append("</XMLHead>");

            StringBuilder sbDanfe = new StringBuilder();
            sbDanfe.Append(XMLBodyBegin);
            // The total page count is unknown until the whole formulary tree is mounted, so a
            // placeholder is written and replaced afterwards; the current page number is fixed
            // now.
            MapFormsRegister("IDE_TOTALPAGES", "{IDE_TOTALPAGES}", sbDanfe);
            MapFormsRegister("IDE_CURRENTPAGE", _currentPage.ToString(), sbDanfe);
            sbDanfe.Append(_globalManager.XmlGlobalData);
            sbDanfe.Append(_xmlDataAdditional);
            if (!string.IsNullOrWhiteSpace(_convert.LogoBase64Data))
            {
                this.MapFormsRegister("LOGOTIPO", _convert.LogoBase64Data, "LOGOTIPO", sbDanfe);
            }

            int itemQuantity = 0;
            int itemQuantityFirstPage = 0;
            // Back pages use the verso item capacity and front pages the normal one; each switches
            // to its contingency capacity only when contingency is on and the matching contingency
            // path is set. The first-page capacity is passed only for non-duplex formularies and
            // is 0 otherwise.
            if (IsDuplex & useNewDuplexConfig)
            {
                itemQuantity = _contingency && !String.IsNullOrEmpty(formulary.PathContingencyVerso) ? formulary.NumberItemsContingencyVerso : formulary.NumberItemsVerso;
            }
            else
            {
                itemQuantity = _contingency && !String.IsNullOrEmpty(formulary.PathContingency) ? formulary.NumberItemsContingency : formulary.NumberItems;
                if(!IsDuplex)
                {
                    itemQuantityFirstPage = _contingency && !String.IsNullOrEmpty(formulary.PathContingency) ? formulary.NumberItemsFirstPageDuplexContingency : formulary.NumberItemsFirstPageDuplex;
                }
                
            }

            // The item manager receives the capacity and the current item position by reference;
            // its boolean result becomes this method's return value and decides whether
            // MountFormulariesXmlData mounts another page.
            bool f = _itemManager.GenerateXmlData(itemQuantity, sbDanfe, itemQuantityFirstPage, ref index, IsDuplex, useNewDuplexConfig);
            sbDanfe.Append(_xmlDataAutomaticFields);
            sbDanfe.Append(XMLBodyEnd);
            // The body is built in its own builder and appended after the XMLHead section has been
            // closed.
            sb.Append(sbDanfe);
            sb.Append(XMLFormularyEnd);
            return f;
        }

        /// <summary>
        /// Integra os campos automáticos de forma a deixar o texto concatenado
        /// pronto para impressão.
        /// </summary>
        private void IntegrateAutomaticFields()
        {
            // Built once per run and appended unchanged to every Formulary body;
            // ReplaceCharactersInXML is applied to the whole generated text, markup included, not
            // to each value separately.
            StringBuilder sb = new StringBuilder();
            foreach (var field in _convert.AutomaticFields)
                MapFormsRegister(field.Name, field.Value, sb);

            _xmlDataAutomaticFields = sb.ToString().ReplaceCharactersInXML();
        }

        /// <summary>
        /// Cria o trecho de XML dos formulários do driver.
        /// </summary>
        /// <param name="formulary">Dados do formulário</param>
        /// <param name="sbXml">StringBuilder do xml data</param>
        /// <param name="documentUser">Usuário de monitoramento do documento</param>
        /// <param name="documentTitle">Título de monitoramento do documento</param>
        /// <param name="inContingency">Indica se está ou não em modo de contingência</param>
        /// <param name="convertPrinterName">Impressora informada nos parâmetros de conversão</param>
        /// <param name="commands">Comandos do driver da impressora</param>
        /// <param name="useNewDuplexConfig">Indica se o formulário utiliza impressão duplex</param>
        /// <param name="versoPage">Indica se a página atual é o verso</param>
        public void CreateFormularyEntry(FormularyDefault formulary, ref StringBuilder sbXml, String documentUser,
            String documentTitle, bool inContingency, String convertPrinterName,
            List<DriverCommand> commands, bool useNewDuplexConfig = false, bool versoPage = false)
        {
            String formPath = formulary.Path;
            // Printer choice: a printer name in the conversion parameters wins and keeps the
            // commands passed in; otherwise, in contingency with a contingency printer, that
            // printer and its driver commands are used; otherwise the normal printer and its
            // commands. One of these branches always overwrites this first assignment.
            String printer = inContingency ? formulary.PrinterContingency?.Name : formulary.Printer?.Name;
            if (!string.IsNullOrWhiteSpace(convertPrinterName)) 
            {
                printer = convertPrinterName;
            } else if (inContingency && formulary.PrinterContingency != null)
            {
                printer = formulary.PrinterContingency.Name;
                commands = formulary.PrinterContingency.Driver?.Commands;
            } else
            {
                printer = formulary.Printer?.Name;
                commands = formulary.Printer?.Driver?.Commands;
            }

            // Path switching applies only to DANFE formularies: a duplex back page uses the verso
            // path, or the contingency verso path in contingency for a non-runtime-chosen
            // formulary that has one; a front page in contingency uses the contingency path when
            // set. Other formularies always use Path.
            if (formulary.IsDanfe)
            {
                if (useNewDuplexConfig & versoPage)
                {
                    if (inContingency && !formulary.RuntimeChoiced && !String.IsNullOrEmpty(formulary.PathContingencyVerso))
                    {
                        formPath = formulary.PathContingencyVerso;
                    }
                    else
                    {
                        formPath = formulary.PathVerso;
                    }
                }
                else if (inContingency && formulary.IsDanfe && !formulary.RuntimeChoiced && !String.IsNullOrEmpty(formulary.PathContingency))
                {
                    formPath = formulary.PathContingency;
                }
            }
                
            // Raw data, header and footer are resolved through GetPrinterCommand with the commands
            // chosen above; raw data switches to its contingency variant in contingency.
            String rawData = GetPrinterCommand(inContingency ? formulary.RawDataContingency : formulary.RawData, commands);
            String pjlHeaderData = GetPrinterCommand(formulary.PjlHeaderData, commands);
            String pjlFooterData = GetPrinterCommand(formulary.PjlFooterData, commands);

            // The form name is the file name of the chosen path without extension, after any
            // bracketed part is replaced by the base form.
            String formName = ValidateFormularyName(Path.GetFileNameWithoutExtension(formPath));

            // The Form element lists printer, raw data, InsertInCold and IsDanfe as 1/0 flags,
            // monitoring user and title, PJL header and footer, the formulary's automatic fields
            // and an optional watermark; the values are concatenated as they are.
            sbXml.Append("<Form name=\"" + formName + "\">");
            sbXml.Append("<PrinterName>" + printer + "</PrinterName>");
            sbXml.Append("<RawData>" + rawData + "</RawData>");
            sbXml.Append("<InsertInCold>" + (formulary.InsertInCold ? "1" : "0") + "</InsertInCold>");
            sbXml.Append("<IsDanfe>" + (formulary.IsDanfe ? "1" : "0") + "</IsDanfe>");
            sbXml.Append("<DocumentUser>" + documentUser + "</DocumentUser>");
            sbXml.Append("<DocumentTitle>" + documentTitle + "</DocumentTitle>");
            sbXml.Append("<pjlHeaderData>" + pjlHeaderData + "</pjlHeaderData>");
            sbXml.Append("<pjlFooterData>" + pjlFooterData + "</pjlFooterData>");
            sbXml.Append(FillAutomaticFields(formulary.AutomaticFields));
            if (!string.IsNullOrEmpty(_convert.WaterMark))
            {
                sbXml.Append("<WaterMark>" + _convert.WaterMark + "</WaterMark>");
            }
            sbXml.Append("</Form>");
        }

        /// <summary>
        /// Replaces the bracketed part of the form name with the BaseForm value from the additional
        /// data; names without both brackets, or runs without a BaseForm, are returned unchanged.
        /// The greedy pattern spans from the first '[' to the last ']'. Example: 'DANFE[A4]' with
        /// BaseForm 'RETRATO' becomes 'DANFERETRATO'.
        /// </summary>
        private String ValidateFormularyName(String formPath)
        {
            if (!(formPath.Contains("[") && formPath.Contains("]"))
                || String.IsNullOrEmpty(_baseForm))
            {
                return formPath;
            }

            return new Regex(@"(\[.*\])").Replace(formPath, _baseForm);
        }

        /// <summary>
        /// Popula as variáveis dos dados adicionais.
        /// </summary>
        private void generateAdditionals()
        {
            // Only the 'normal' bucket becomes global additional data written into every
            // formulary; indexed buckets stay in _additionals, which Execute passes to the item
            // manager.
            _xmlDataAdditional = string.Empty;
            if (_additionals == null)
                return;

            if (_additionals.TryGetValue(NormalAdditional, out List<AdditionalField> dados))
            {
                StringBuilder sbAdd = new StringBuilder();
                foreach (AdditionalField add in dados)
                {
                    this.MapFormsRegister(add.Name, add.Value, add.DataType, sbAdd);
                }
                _xmlDataAdditional = sbAdd.ToString();
            }
        }

        /// <summary>
        /// Lê o texto XML dos dados adicionais caso exista e insere em uma lista genérica.
        /// Os dados contidos na lista são validados pelo nome dos dados adicionais de forma a
        /// pegar somente os dados adicionais do tipo Fisco que contém esta informação na estrutura.
        /// <p>O método <code>MapFormsRegister</code>irá utilizar esta lista para unificar os dados e colocar no
        /// XMLData.</p>
        /// </summary>
        public void LoadAdditionals()
        {
            if (_additionals != null)
                _additionals.Clear();
            else
                _additionals = new Dictionary<string, List<AdditionalField>>();

            // These flags track the reader's position inside a dadosAdicCodigoBarra block:
            // codigoBarra for the block itself and the other three for the child whose text is
            // being read.
            bool codigoBarra = false;
            bool campo = false;
            bool codigo = false;
            bool tipo = false;

            // Parse no xml dos dados adicionais.
            if (!string.IsNullOrEmpty(_convert.AddDataXml))
            {
                StringReader reader = new StringReader(_convert.AddDataXml);

                using (XmlReader xmlReader = XmlReader.Create(reader))
                {
                    AdditionalField add = null;
                    while (xmlReader.Read())
                    {
                        // Root node
                        if (xmlReader.Depth == 0)
                            continue;

                        switch (xmlReader.NodeType)
                        {
                            case XmlNodeType.Attribute:
                                continue;
                            case XmlNodeType.Element:
                                // A barcode block yields a single field whose name, value and
                                // datatype come from its campo, codigo and tipo children instead
                                // of from element names.
                                if (xmlReader.LocalName == "dadosAdicCodigoBarra")
                                {
                                    codigoBarra = true;
                                    add = new AdditionalField();
                                    continue;
                                }
                                if (codigoBarra)
                                {
                                    switch (xmlReader.LocalName)
                                    {
                                        case "campo":
                                            campo = true;
                                            break;
                                        case "codigo":
                                            codigo = true;
                                            break;
                                        case "tipo":
                                            tipo = true;
                                            break;
                                    }
                                }
                                else
                                {
                                    // Outside a barcode block each element becomes a field named
                                    // DADOSADIC_ plus the element name.
                                    add = new AdditionalField();
                                    add.Name = "DADOSADIC_" + xmlReader.LocalName;
                                }
                                break;
                            case XmlNodeType.Text:
                                if (codigoBarra)
                                {
                                    // Example: campo 'CB1', codigo '123' and tipo 'CB_2-5' build a
                                    // field DADOSADIC_CB1 with value 123 and datatype CB_2-5.
                                    if (campo)
                                        add.Name = "DADOSADIC_" + xmlReader.Value.ReplaceCharactersInXML();
                                    else if (codigo)
                                        add.Value = xmlReader.Value.ReplaceCharactersInXML();
                                    else if (tipo)
                                        add.DataType = xmlReader.Value.ReplaceCharactersInXML();
                                }
                                else
                                    add.Value = xmlReader.Value.ReplaceCharactersInXML();
                                break;
                            case XmlNodeType.CDATA:
                                // CDATA content becomes the field's value; the marker removal is
                                // applied to the node value before ReplaceCharactersInXML.
                                add.Value = xmlReader.Value.Replace("<![CDATA[", "").Replace("]]>", "").ReplaceCharactersInXML();
                                break;
                            case XmlNodeType.EndElement:
                                // Closing dadosAdicCodigoBarra clears the flag first, so the else
                                // branch below stores the barcode field like any other field.
                                if (xmlReader.LocalName == "dadosAdicCodigoBarra")
                                {
                                    codigoBarra = false;
                                }
                                if (codigoBarra)
                                {
                                    switch (xmlReader.LocalName)
                                    {
                                        case "campo":
                                            campo = false;
                                            break;
                                        case "codigo":
                                            codigo = false;
                                            break;
                                        case "tipo":
                                            tipo = false;
                                            break;
                                    }
                                }
                                else
                                {
                                    // A dot in the name, unless it is part of '_INF.', sends the
                                    // field to a five-digit bucket built from the text after the
                                    // first dot, with the name left unchanged; e.g.
                                    // 'DADOSADIC_obs.3' goes to bucket '00003'. All other fields
                                    // go to the 'normal' bucket.
                                    string index = NormalAdditional;
                                    int underscore = add.Name.IndexOf(".");
                                    int letter = add.Name.IndexOf("_INF.");

                                    if (underscore != -1 && letter == -1)
                                    {
                                        index = add.Name.Substring(++underscore);
                                        index = index.PadLeft(5, '0');
                                    }
                                    else if (add.Name.Equals("DADOSADIC_totalImpressoes") && !string.IsNullOrEmpty(add.Value) && !Int32.TryParse(add.Value, out _totalAddPrint))
                                    {
                                        // TryParse writes _totalAddPrint directly, so a numeric
                                        // totalImpressoes such as '2' sets it to 2; a non-numeric
                                        // value leaves 0 from the failed parse, which is reset
                                        // here to -1. An empty value leaves it unchanged, and the
                                        // field is still stored in the 'normal' bucket.
                                        _totalAddPrint = -1;
                                    }
                                    if (!_additionals.TryGetValue(index, out List<AdditionalField> ads))
                                    {
                                        ads = new List<AdditionalField>();
                                        _additionals[index] = ads;
                                    }

                                    // UpdateCaractereHtmlFromDataAdditional is applied to every
                                    // stored value, barcode fields included.
                                    add.Value = UpdateCaractereHtmlFromDataAdditional(add.Value);
                                    ads.Add(add);
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lê o texto XML de defininções globais caso exista.
        /// </summary>
        private void LoadGlodalDefinitions()
        {
            // Contingency is on when the ide element's tpEmis is 'C', '2' or '5'; this flag drives
            // printer, path, raw data, capacity and print count choices.
            XElement xmlElement = _convert.XmlDocument.FindElement("ide", true);
            string tpEmis = xmlElement.FindChild("tpEmis").ValueOrDefault();
            _contingency = tpEmis == "C" || tpEmis == "2" || tpEmis == "5";

            // The additional data is parsed as a whole document only when it contains a
            // PrintNumber or BaseForm tag; otherwise _printNumberFromDadosAdic stays at -1 and
            // _baseForm keeps its current value.
            if (!string.IsNullOrEmpty(_convert.AddDataXml)
                && (_convert.AddDataXml.Contains("<PrintNumber>") || _convert.AddDataXml.Contains("<BaseForm>")))
            {
                XDocument globalPrint = XDocument.Parse(_convert.AddDataXml);

                string printNumberStr = globalPrint.FindElement("PrintNumber").ValueOrDefault();
                if (!string.IsNullOrWhiteSpace(printNumberStr))
                {
                    // Convert.ToInt32 throws FormatException for a non-numeric PrintNumber and
                    // nothing here catches it; a numeric value overrides every other print count.
                    _printNumberFromDadosAdic = Convert.ToInt32(printNumberStr);
                }

                string baseForm = globalPrint.FindElement("BaseForm").ValueOrDefault();
                if (!string.IsNullOrWhiteSpace(baseForm))
                {
                    // A non-blank BaseForm replaces the bracketed part of every form name in
                    // ValidateFormularyName; a blank one turns that replacement off.
                    _baseForm = baseForm;
                }
                else
                {
                    _baseForm = null;
                }
            }
        }

        /// <summary>
        /// Método responsável por mapear campos que serão 
        /// inseridos no xml do formulário.
        /// </summary>
        /// <param name="tag">Chave da tag.</param>
        /// <param name="value">Valor da tag.</param>
        /// <param name="dataType">Tipo da informação contida no valor da tag.</param>
        /// <param name="sb">Objeto do tipo StringBuilder.</param>
        private void MapFormsRegister(String tag, String value, String dataType, StringBuilder sb)
        {
            // Each register is written as attribute, value and an optional datatype element,
            // followed by a newline; tag and value are appended as given, without further
            // conversion.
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
        /// Método responsável por mapear campos que serão 
        /// inseridos no xml do formulário.
        /// </summary>
        /// <param name="tag">Chave da tag.</param>
        /// <param name="value">Valor da tag.</param>
        /// <param name="sb">Objeto do tipo StringBuilder.</param>
        private void MapFormsRegister(String tag, String value, StringBuilder sb)
        {
            // Same output as the four-argument overload, without a datatype element.
            this.MapFormsRegister(tag, value, null, sb);
        }

        #endregion

        /// <summary>
        /// Campos formatados.
        /// </summary>
        public override IDictionary<string, MaskTypeEnum> MaskedFields
        {
            // The mask table comes from NFe310Mapper and is assigned when the engine is created,
            // not on each Execute.
            get { return _maskedFields; }
        }

        /// <summary>
        /// Returns the format definitions captured by the last Execute, or null before any run.
        /// </summary>
        public override IDictionary<string, FormatField> FormatFields
        {
            get
            {
                return _formatFields;
            }
        }
    }
}

/*
 * Turns an NFe 4.00 invoice XML and its optional side inputs (additional data, boleto, other
 * documents and PIX) into one XmlData string of Formulary, Form and register elements for
 * printing. Execute resets the per-run state and then runs a fixed sequence. It parses the
 * additional data and the issue type, runs the global and item managers, builds the shared
 * register fragments, parses the boleto, documents and PIX, and finally assembles and orders the
 * pages. Each step leaves its result in instance fields, such as register fragments, parsed value
 * objects and page counters, which later steps append verbatim. The order of calls in Execute
 * therefore matters.
 */
using log4net;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.Caches;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400;
using JalvaTec.eForms.DataServices.XmlData.Engines;
using JalvaTec.eForms.DataServices.XmlData.Managers.NFe;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.BarCodes;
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
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace JalvaTec.eForms.DataServices.XmlData.Engines.NFe
{
  /// <summary>
  /// Per-run state lives in instance fields that Execute resets or overwrites, so two Execute calls
  /// running at once on the same instance would share and overwrite each other's state.
  /// </summary>
  public class ConversionEngineNFe400 : AbstractConvertXmlToXmlDataEngine
  {
    /// <summary>
    /// Set from the parameters on every Execute and exposed through the FormatFields override; it
    /// stays null until the first run.
    /// </summary>
    private IDictionary<string, FormatField> _formatFields;
    /// <summary>
    /// The parameters cast in Execute. Every later step reads its input XML strings and print
    /// settings from here, and the final XmlData is written back to it.
    /// </summary>
    private NFeXmlDataParameters _convert;

    /// <summary>
    /// Additional fields grouped by mapping key: "normal" for plain fields, or the five-digit
    /// zero-padded suffix after the first dot, e.g. "DADOSADIC_obs.3" goes under "00003". The whole
    /// dictionary is handed to the item manager.
    /// </summary>
    IDictionary<string, List<AdditionalField>> _additionals; //campos adicionais
    /// <summary>
    /// Boleto fields grouped by "normalboleto" for fields shared by every parcel, or by a padded
    /// duplicata index such as "00001" for fields of one parcel.
    /// </summary>
    IDictionary<string, List<AdditionalField>> _boletos; //se houver boleto sera preenchido

    /// <summary>
    /// Register fragment built from the "normal" additional group; it is appended verbatim to NFe
    /// pages, other documents and boleto pages.
    /// </summary>
    private string _xmlDataAdditional; //campos adicionais
    /// <summary>
    /// Register fragment of the automatic fields from the parameters, appended at the end of each
    /// page body.
    /// </summary>
    private string _xmlDataAutomaticFields; //campos automaticos
    /// <summary>
    /// PIX registers for NFe pages; LoadPix resets it to empty on every run.
    /// </summary>
    private string _xmlPixFields; //campos do meio de pagamento PIX na nota

    private NFeItemManager400 _itemManager;
    private NFeGlobalManager400 _globalManager;
    /// <summary>
    /// Stays null unless the invoice has a boleto and its XML parses; boleto pages are built only
    /// when it is non-null.
    /// </summary>
    private NFeBoleto400VO _boleto; //se houver boleto sera preenchido
    private NFePixVO _pix; //se houver PIX sera preenchido

    /// <summary>
    /// Filled by LoadDocuments and emptied again at the end of MountXmlDataGroupAndFormulary.
    /// </summary>
    private List<NFeDocument> _otherDocuments; //se houver outros documentos sera preenchida

    /// <summary>
    /// Incremented once per NFe page and reset for each top-level formulary. It feeds
    /// IDE_CURRENTPAGE, the total-pages placeholder and the front/back parity of duplex pages.
    /// </summary>
    private int _currentPage;
    /// <summary>
    /// True for tpEmis "C", "2" or "5". It selects contingency paths, printers, raw data and print
    /// counts.
    /// </summary>
    private bool _contingency;
    /// <summary>
    /// True for tpEmis "4". GetTotalPrint then uses the EPEC copy counts.
    /// </summary>
    private bool _isEPEC;

    private IDictionary<string, MaskTypeEnum> _maskedFields = NFe400Mapper.MaskedFields;
    /// <summary>
    /// Copy count from DADOSADIC_totalImpressoes; -1 means not given or not numeric.
    /// </summary>
    private int _totalAddPrint = -1;
    /// <summary>
    /// Copy count from a PrintNumber tag in the additional data; -1 means absent or below 1. When
    /// set, it beats every other count in GetTotalPrint.
    /// </summary>
    private int _printNumberFromDadosAdic = -1;
    /// <summary>
    /// Mapping key for additional fields without a numeric suffix.
    /// </summary>
    private static string NormalAdditional = "normal";
    /// <summary>
    /// Mapping key for boleto fields shared by all parcels.
    /// </summary>
    private static string NormalBoleto = "normalboleto";
    /// <summary>
    /// Replacement for the bracketed part of form names in ValidateFormularyName. When null or
    /// empty, names are left unchanged.
    /// </summary>
    private string _baseForm = string.Empty;

    /// <summary>
    /// Both managers are created once, receive this engine, and are reused by every Execute call on
    /// it.
    /// </summary>
    public ConversionEngineNFe400(ILog log)
    {
      this.Log = log;
      _itemManager = new NFeItemManager400(this);
      _globalManager = new NFeGlobalManager400(this);
    }

    /// <summary>
    /// Runs the whole conversion for one invoice and stores the result in the parameters' XmlData.
    /// </summary>
    public override void Execute(AbstractXmlDataParameters convert)
    {
      StringBuilder sb = new StringBuilder();
      // Throws InvalidCastException when given any parameter type other than NFeXmlDataParameters.
      _convert = (NFeXmlDataParameters)convert;

      // Without format fields the run stops here, before any other state is touched.
      if (_convert.FormatFields == null)
      {
        throw new ArgumentException("Formatação de campo não está configurado na aba \"Impressão\"", nameof(_convert.FormatFields));
      }

      _formatFields = _convert.FormatFields.FormatFieldsCollection;
      // Counters from a previous run are reset so page numbers and copy counts are not carried
      // over.
      _currentPage = 0;
      _totalAddPrint = -1;
      _printNumberFromDadosAdic = -1;

      // Clearing the boleto means a run without a valid boleto never prints the previous run's
      // parcels.
      this._boleto = null;

      LoadAdditionals(); //deve ser load antes de GlobalManager
      LoadGlodalDefinitions();
      // Fills NfeData and XmlGlobalData, which boleto parsing and every page body read later.
      _globalManager.Execute(convert.XmlDocument, _convert.IsFilterJob); //tem que ser o primeiro a rodar
      // Uses the _additionals dictionary that LoadAdditionals filled at the start.
      generateAdditionals();
      // Passes every additional group, including the numbered ones that generateAdditionals leaves
      // out.
      _itemManager.Execute(convert.XmlDocument, _additionals, _convert);
      IntegrateAutomaticFields();
      // Must come after the global manager, because it reads the duplicatas and recipient from
      // NfeData.
      LoadBoletos();
      LoadDocuments();
      LoadPix();

      // Page assembly reads every fragment and object built by the steps above.
      MountXmlDataGroupAndFormulary(sb, _convert.Formulary);

      _convert.XmlData = sb.ToString();
      // _baseForm is set only when the additional data has a PrintNumber or BaseForm tag, so it is
      // cleared here. A later run without those tags then keeps form names unchanged.
      _baseForm = null;
      sb = null;
    }


    /// <summary>
    /// Builds _boleto with one parcel per duplicata that has a matching barcode. Each parcel gets
    /// its barcode, custom barcode, QR code, recipient address, dates, values and additional
    /// fields.
    /// </summary>
    private void LoadBoletos()
    {
      //se nãoensite esta tags nao precisar parsear absolutamente nada
      if (!_globalManager.HasBoleto())
      {
        return;
      }

      if (_boletos != null)
      {
        _boletos.Clear();
      }
      else
      {
        _boletos = new Dictionary<string, List<AdditionalField>>();
      }

      //se existe a tag boleto
      if (!string.IsNullOrEmpty(_convert.BoletoXml))
      {
        _boleto = new NFeBoleto400VO();
        List<CodeBar> barcodes = new List<CodeBar>();
        List<CodeBarCustom> carrayDatas = new List<CodeBarCustom>();
        List<QrCode> QrCodes = new List<QrCode>();

        List<AdditionalField> boletoFields = new List<AdditionalField>();
        // True while the reader is inside camposPrimeiraVia. Fields read there go to boletoFields,
        // which only the first parcel receives.
        bool camposPrimeiraVia = false;

        StringReader strmReader = new StringReader(_convert.BoletoXml);
        AdditionalField additionalField = null;
        try
        {
          using (var reader = XmlReader.Create(strmReader))
          {
            while (reader.Read())
            {
              // Skips the root element and its end tag.
              if (reader.Depth == 0) continue;

              switch (reader.NodeType)
              {
                case XmlNodeType.Element:
                  // Expects codigo then formatado as children, in that order. The reads leave the
                  // reader on the closing codigobarra tag, and the continue lets the next Read
                  // step past it, so that tag never reaches the EndElement case.
                  if (reader.LocalName.Equals("codigobarra"))
                  {
                    CodeBar cBar = new CodeBar();
                    reader.ReadStartElement();
                    cBar.Code = reader.ReadElementString("codigo");
                    cBar.Formatted = reader.ReadElementString("formatado");
                    reader.MoveToContent();
                    barcodes.Add(cBar);
                    continue;
                  }
                  else if (reader.LocalName.Equals("codigobarra2"))
                  {
                    CodeBarCustom cBar2 = new CodeBarCustom();
                    reader.ReadStartElement();
                    // The field name is upper-cased because it later becomes the suffix of a
                    // "BOLETO_" register.
                    cBar2.Name = reader.ReadElementString("campo").ToUpper();
                    cBar2.Code = reader.ReadElementString("codigo");
                    cBar2.Type = reader.ReadElementString("tipo");
                    reader.MoveToContent();
                    carrayDatas.Add(cBar2);
                    continue;
                  }
                  else if (reader.LocalName.Equals("qrcode"))
                  {
                    QrCode qrCode = new QrCode();
                    reader.ReadStartElement();
                    qrCode.Code = reader.ReadElementString("codigo");
                    reader.MoveToContent();
                    QrCodes.Add(qrCode);
                    continue;
                  }
                  else if (reader.LocalName.Equals("camposPrimeiraVia"))
                  {
                    camposPrimeiraVia = true;
                    continue;
                  }

                  // Any other element becomes a field named after its local name; a following text
                  // node supplies its value.
                  additionalField = new AdditionalField();
                  additionalField.Name = reader.LocalName;
                  break;

                case XmlNodeType.Text:
                  // The text is assigned to the most recently started field.
                  additionalField.Value = reader.Value.ReplaceCharactersInXML();
                  break;

                case XmlNodeType.EndElement:
                  string mapping = NormalBoleto;
                  // A dotted name is split into a field name and an index, e.g. "NOSSO_NUMERO.2"
                  // has pos 12, so mapping becomes "2" padded to "00002", and --pos restores 12 to
                  // trim the name to "NOSSO_NUMERO".
                  int pos = additionalField.Name.IndexOf(".");
                  if (pos != -1)
                  {
                    mapping = additionalField.Name.Substring(++pos);
                    mapping = mapping.PadLeft(5, '0');
                    additionalField.Name = additionalField.Name.Substring(0, --pos);
                  }

                  if (additionalField.Name.Equals("formulario"))
                  {
                    _boleto.Formulario = additionalField.Value;
                  }
                  else if (reader.LocalName == "camposPrimeiraVia")
                  {
                    camposPrimeiraVia = false;
                    continue;
                  }
                  else if (camposPrimeiraVia)
                  {
                    boletoFields.Add(additionalField);
                  }
                  else
                  {
                    // Fields outside the first-copy block are grouped by mapping key, creating the
                    // list on first use.
                    List<AdditionalField> additionalDuplicatas;
                    if (!_boletos.TryGetValue(mapping, out additionalDuplicatas))
                    {
                      additionalDuplicatas = new List<AdditionalField>();
                      _boletos[mapping] = additionalDuplicatas;
                    }
                    additionalDuplicatas.Add(additionalField);
                  }
                  break;
              }
            }
          }
        }
        catch (Exception ex)
        {
          _boleto = null;
          // The invoice key logged is the Id attribute of infNFe, or empty when that element is
          // missing.
          var infNfe = _convert.XmlDocument.FindElement("infNFe", true);
          var chaveNF = infNfe == null ? string.Empty : infNfe.FindAttribute("Id").ValueOrDefault();
          var message = "Problema ao ler as informações do boleto na Nota Fiscal: {0}.\nDados do boleto:\n{1}\nDetalhes do problema:\n{2}";
          Log.ErrorFormat(message, chaveNF, _convert.BoletoXml, ex.Message);
          return; //mesmo com problema na interpretação do boleto, imprime a nota
        }

        // Shared fields go to every parcel. When there are none, an empty list is used and not
        // stored in the dictionary.
        List<AdditionalField> mappingAditionals;
        if (!_boletos.TryGetValue(NormalBoleto, out mappingAditionals))
        {
          mappingAditionals = new List<AdditionalField>();
        }
        // A count mismatch is only logged. The loop below stops at whichever list is shorter.
        if (barcodes.Count != _globalManager.NfeData.cobr.dup.Count)
        {
          var infNfe = _convert.XmlDocument.FindElement("infNFe", true);
          var chaveNF = infNfe == null ? string.Empty : infNfe.FindAttribute("Id").ValueOrDefault();
          var message = "A quantidade de duplicatas da nota: {0} difere da quantidade de codigo de barras enviados no documento original nos registros 2150 do arquivo texto ou da tag <codigobarra> do arquivo xml.";
          Log.ErrorFormat(message, chaveNF);
        }

        // The index is padded to match the key built from a ".N" suffix, e.g. duplicata 0 looks up
        // "00000".
        var indexduplicata = 0;
        foreach (NFeDuplicata400VO d in _globalManager.NfeData.cobr.dup)
        {
          var indexKey = indexduplicata.ToString().PadLeft(5, '0');
          List<AdditionalField> addDuplicatas;
          if (!_boletos.TryGetValue(indexKey, out addDuplicatas))
            addDuplicatas = new List<AdditionalField>();

          NFeBoletoParcela400VO vo = new NFeBoletoParcela400VO();
          // Stops once barcodes run out, e.g. 3 duplicatas with 2 barcodes give 2 parcels.
          if (barcodes.Count <= indexduplicata) break;

          vo.CodigoBarra = barcodes[indexduplicata].Code;
          vo.CodigoBarraFormatado = barcodes[indexduplicata].Formatted;

          if (carrayDatas.Count > indexduplicata)
          {
            vo.CodigoBarraCustom = new NFeBoletoCodigoBarra400VO();
            vo.CodigoBarraCustom.Campo = carrayDatas[indexduplicata].Name;
            vo.CodigoBarraCustom.Codigo = carrayDatas[indexduplicata].Code;
            vo.CodigoBarraCustom.Tipo = carrayDatas[indexduplicata].Type;
          }

          if (QrCodes.Count > indexduplicata)
          {
            vo.Qrcode = QrCodes[indexduplicata].Code;
          }

          vo.Endereco = _globalManager.NfeData.dest.enderDest;
          vo.DataEmissao = _globalManager.NfeData.ide.dhEmi;
          vo.DataProcessamento = _globalManager.NfeData.ide.dhEmi;
          vo.DataVencimento = d.dVenc;
          vo.NumeroDuplicata = d.nDup;
          vo.ValorDuplicata = d.vDup;
          FillRazaoSocial(vo);

          // Field order on a parcel is shared fields, then the fields for this index, then the
          // first-copy fields on parcel 0 only. MountBoletoFormulary writes them in that order.
          vo.CamposAdicionais.AddRange(mappingAditionals);
          vo.CamposAdicionais.AddRange(addDuplicatas);
          if (indexduplicata == 0 && boletoFields.Count > 0)
          {
            vo.CamposAdicionais.AddRange(boletoFields);
          }

          _boleto.Parcelas.Add(vo);
          indexduplicata++;
        }
      }
    }

    /// <summary>
    /// Builds the payer line from the recipient name plus " CNPJ: " and/or " CPF: " with the
    /// number, e.g. "ACME CNPJ: 123"; each part is added only when present.
    /// </summary>
    private void FillRazaoSocial(NFeBoletoParcela400VO nbpvo)
    {
      nbpvo.RazaoSocial = _globalManager.NfeData.dest.xNome;
      if (!string.IsNullOrEmpty(_globalManager.NfeData.dest.CNPJ))
      {
        nbpvo.RazaoSocial = nbpvo.RazaoSocial + " CNPJ: " + _globalManager.NfeData.dest.CNPJ;
      }
      if (!string.IsNullOrEmpty(_globalManager.NfeData.dest.CPF))
      {
        nbpvo.RazaoSocial = nbpvo.RazaoSocial + " CPF: " + _globalManager.NfeData.dest.CPF;
      }
    }

    /// <summary>
    /// Parses DocumentsXml into _otherDocuments. Each depth-1 element starts a document, its
    /// children become barcodes or additional fields, and its end tag adds it to the list.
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

      if (!string.IsNullOrEmpty(_convert.DocumentsXml))
      {
        StringReader strmReader = new StringReader(_convert.DocumentsXml);
        AdditionalField additionalField = null;
        NFeDocument nfeDocumentOrBoleto = null;
        try
        {
          using (var reader = XmlReader.Create(strmReader))
          {
            while (reader.Read())
            {
              if (reader.Depth == 0) continue;

              switch (reader.NodeType)
              {
                case XmlNodeType.Element:
                  // tipo="boleto" marks a boleto; any other value or no attribute gives Outro. The
                  // continue keeps the wrapper from becoming a field.
                  if (reader.Depth == 1)
                  {
                    DocumentTypeEnum tipoDocumento = reader.GetAttribute("tipo") == "boleto" ? DocumentTypeEnum.Boleto : DocumentTypeEnum.Outro;
                    nfeDocumentOrBoleto = new NFeDocument() { DocumentType = tipoDocumento };
                    continue;
                  }
                  else if (reader.LocalName.Equals("codigobarra2"))
                  {
                    NFeDocumentoBarCode barCode = new NFeDocumentoBarCode();
                    reader.ReadStartElement();
                    barCode.Field = reader.ReadElementString("campo").ToUpper();
                    barCode.BarCode = reader.ReadElementString("codigo");
                    barCode.Kind = reader.ReadElementString("tipo");
                    reader.MoveToContent();
                    nfeDocumentOrBoleto.BarCodes.Add(barCode);
                  }

                  // For Outro documents, codigobarra has the same campo, codigo and tipo children
                  // as codigobarra2, but the campo keeps its case.
                  if ((reader.LocalName.Equals("codigobarra") && nfeDocumentOrBoleto.DocumentType == DocumentTypeEnum.Outro))
                  {
                    NFeDocumentoBarCode barCode = new NFeDocumentoBarCode();
                    reader.ReadStartElement();
                    barCode.Field = reader.ReadElementString("campo");
                    barCode.BarCode = reader.ReadElementString("codigo");
                    barCode.Kind = reader.ReadElementString("tipo");
                    reader.MoveToContent();
                    nfeDocumentOrBoleto.BarCodes.Add(barCode);
                    continue;
                  }
                  else if ((reader.LocalName.Equals("codigobarra") && nfeDocumentOrBoleto.DocumentType == DocumentTypeEnum.Boleto))
                  {
                    NFeDocumentoBarCode barCode = new NFeDocumentoBarCode();
                    reader.ReadStartElement();
                    barCode.Field = "CODIGO_BARRA";
                    barCode.BarCode = reader.ReadElementString("codigo");
                    barCode.Kind = "CB_2-5";
                    nfeDocumentOrBoleto.BarCodes.Add(barCode);

                    barCode = new NFeDocumentoBarCode();
                    barCode.Field = "CODIGO_BARRA_FORMATADO";
                    barCode.Formatted = reader.ReadElementString("formatado");
                    reader.MoveToContent();
                    nfeDocumentOrBoleto.BarCodes.Add(barCode);
                    continue;
                  }
                  else if ((reader.LocalName.Equals("qrcode") && nfeDocumentOrBoleto.DocumentType == DocumentTypeEnum.Boleto))
                  {
                    NFeDocumentoBarCode barCode;
                    reader.ReadStartElement();
                    string QrCodeTag = reader.ReadElementString("codigo");
                    reader.MoveToContent();

                    barCode = new NFeDocumentoBarCode();
                    barCode.Field = "QRCODE";
                    barCode.BarCode = QrCodeTag;
                    barCode.Kind = "QRCODE";
                    nfeDocumentOrBoleto.BarCodes.Add(barCode);

                    barCode = new NFeDocumentoBarCode();
                    barCode.Field = "PIXCOPIAECOLA";
                    barCode.BarCode = QrCodeTag;
                    nfeDocumentOrBoleto.BarCodes.Add(barCode);

                    continue;
                  }

                  additionalField = new AdditionalField();
                  additionalField.Name = reader.LocalName;
                  break;

                // Document values go through both replacements, while boleto values get only
                // ReplaceCharactersInXML.
                case XmlNodeType.Text:
                  additionalField.Value = reader.Value.ReplaceCharactersInXML();
                  additionalField.Value = additionalField.Value.ReplaceHtmlCharacters();
                  break;

                case XmlNodeType.EndElement:
                  // The end of a depth-1 element closes the current document.
                  if (reader.Depth == 1)
                  {
                    _otherDocuments.Add(nfeDocumentOrBoleto);
                  }
                  else if (additionalField.Name.Equals("formulario"))
                  {
                    nfeDocumentOrBoleto.Formulary = additionalField.Value;
                  }
                  else
                  {
                    nfeDocumentOrBoleto.Additionals.Add(additionalField);
                  }
                  break;
              }
            }
          }
        }
        catch (Exception ex)
        {
          _otherDocuments.Clear();
          var infNfe = _convert.XmlDocument.FindElement("infNFe", true);
          var chaveNF = infNfe == null ? string.Empty : infNfe.FindAttribute("Id").ValueOrDefault();
          var message = "Problema ao ler as informações dos demais formulários na Nota Fiscal: {0}.\nDados do formulário:\n{1}\nDetalhes do problema:\n{2}";
          Log.ErrorFormat(message, chaveNF, _convert.DocumentsXml, ex.Message);
          return; //mesmo com problema na interpretação dos outros formulários, imprime a nota
        }
      }
    }

    /// <summary>
    /// Builds _pix and its register fragment from PixXml. Both the QR and the copy-paste registers
    /// carry the copiacola value. XDocument.Parse errors are not caught here and leave Execute.
    /// </summary>
    private void LoadPix()
    {
      this._pix = null;
      this._xmlPixFields = string.Empty;
      if (!string.IsNullOrEmpty(_convert.PixXml))
      {
        this._pix = new NFePixVO();

        XDocument infPix = XDocument.Parse(_convert.PixXml);
        this._pix.QrCode = infPix.FindElement("qrcode").ValueOrDefault();
        this._pix.CopiaCola = infPix.FindElement("copiacola").ValueOrDefault();

        StringBuilder sb = new StringBuilder();
        this.MapFormsRegister("PIX_QRCODE", this._pix.CopiaCola, "QRCODE", sb);
        this.MapFormsRegister("PIX_COPIACOLA", this._pix.CopiaCola, "", sb);
        this._xmlPixFields = sb.ToString();
      }
    }


    /// <summary>
    /// Assembles every page into the final XmlData. Configured formularies come first, with their
    /// split pages and extra copies. Boleto pages and other documents follow, then optional
    /// sorting, and finally everything is wrapped in Groups elements with the PJL header and
    /// footer.
    /// </summary>
    private void MountXmlDataGroupAndFormulary(StringBuilder sb, List<FormularyDefault> formularies)
    {
      // Changes the culture of the calling thread for this and any later work on that thread; it
      // is not restored.
      Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("pt-BR");
      Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-BR");
      List<FormularyXmlDataCache> allFormularies = new List<FormularyXmlDataCache>();
      foreach (FormularyDefault formulary in formularies)
      {
        // A one-item list makes MountFormulariesXmlData start at this formulary; its recursion
        // reaches the children from there.
        List<FormularyDefault> col = new List<FormularyDefault>();
        col.Add(formulary);

        int index = 0;
        // Page numbering restarts for each top-level formulary, so its IDE_CURRENTPAGE values
        // start at 1.
        _currentPage = 0;
        List<FormularyXmlDataCache> formularyPages = new List<FormularyXmlDataCache>();
        this.MountFormulariesXmlData(col, formularyPages, index);

        // No pages are built for a runtime-chosen formulary, and both split methods read
        // formularyPages[0], so they are skipped.
        if (!formulary.RuntimeChoiced)
        {
          string infAdic = string.Empty;
          // SplitInfAdic returns the escaped infAdic text, which SplitDuplicata uses to blank that
          // text on the pages it adds.
          SplitInfAdic(formularyPages, formulary, ref infAdic);
          SplitDuplicata(formularyPages, formulary, infAdic);
        }
        allFormularies.AddRange(formularyPages);
        // Pages of earlier formularies already had their placeholder replaced, so only this
        // formulary's pages receive its count, including pages added by the splits.
        foreach (FormularyXmlDataCache cache in allFormularies)
        {
          cache.XmlData.Replace("{IDE_TOTALPAGES}", _currentPage.ToString());
        }
      }

      // In sequential mode each page holds a single Form entry, so the copies are made here by
      // repeating the whole page set.
      if (allFormularies.Count > 0 && !_convert.IsB2B && _convert.SequentialPrint)
      {
        int totalPrint;
        // The copy count is taken from the first page's formulary.
        totalPrint = GetTotalPrint(allFormularies[0].Formulary); //Usa Primeira Página como default

        if (totalPrint > 1)
        {
          List<FormularyXmlDataCache> _otherPages = new List<FormularyXmlDataCache>();
          int indexPage = 0;

          foreach (FormularyXmlDataCache cache in allFormularies)
          {
            // Clones are marked InsertInCold 0 in both the XML and the formulary, so only the
            // first set is flagged. E.g. pages P1,P2 with 3 copies give P1,P2,P1',P2',P1',P2', and
            // the same clone objects are reused for each extra set.
            _otherPages.Add((FormularyXmlDataCache)cache.Clone());

            _otherPages[indexPage].XmlData = _otherPages[indexPage].XmlData.Replace("<InsertInCold>1</InsertInCold>", "<InsertInCold>0</InsertInCold>");
            _otherPages[indexPage].Formulary.InsertInCold = false;
            indexPage++;
          }

          //Cria cópias do XmlData caso tenha como parâmetro N vias
          for (int i = 1; i < totalPrint; i++)
          {
            allFormularies.AddRange(_otherPages);
          }
        }
      }

      // Boleto pages are added after the invoice pages and their copies.
      if (_boleto != null)
      {
        MountBoletoFormularies(formularies, allFormularies);
      }

      foreach (var document in _otherDocuments)
      {
        MountOtherDocuments(document, formularies, allFormularies);
      }

      // Records insertion order, which SortFormularies uses as the tie-break.
      for (int i = 0; i < allFormularies.Count; i++)
      {
        allFormularies[i].Order = i;
      }

      // Sequential print keeps insertion order; otherwise pages are grouped by formulary tree and
      // Norder.
      if (!_convert.SequentialPrint)
      {
        allFormularies.Sort(SortFormularies);
      }

      sb.Append(XMLBegin);
      sb.Append(XMLDataFileBegin);

      // The header and footer are resolved against the parameters' printer driver commands; with
      // no printer, null commands are passed.
      var pjlHeader = GetPrinterCommand(_convert.PjlHeader, _convert.Printer?.Driver?.Commands);
      var pjlFooter = GetPrinterCommand(_convert.PjlFooter, _convert.Printer?.Driver?.Commands);

      // Grouped output puts every page in one Groups element; otherwise each page gets its own
      // Groups element with the same header and footer.
      if (_convert.Grouped)
      {
        sb.Append("<Groups pjlHeaderData='" + pjlHeader + "' pjlFooterData='" + pjlFooter + "'>");
        foreach (FormularyXmlDataCache cache in allFormularies)
        {
          sb.Append(cache.XmlData);
        }
        sb.Append(XMLGroupsEnd);
      }
      else
      {
        foreach (FormularyXmlDataCache cache in allFormularies)
        {
          sb.Append("<Groups pjlHeaderData='" + pjlHeader + "' pjlFooterData='" + pjlFooter + "'>");
          sb.Append(cache.XmlData);
          sb.Append(XMLGroupsEnd);
        }
      }

      // Each page builder is emptied once its text has been copied into sb.
      foreach (FormularyXmlDataCache cache in allFormularies)
      {
        cache.XmlData.Length = 0;
      }

      sb.Append(XMLDataFileEnd);
      allFormularies.Clear();
      _otherDocuments.Clear();
    }

    /// <summary>
    /// When ItemsDuplicatePage1 &gt; 0, rebuilds the duplicatas from page 1's COBR_DUP_* and
    /// COBR_TPPAG.* registers. It splits them into chunks of ItemsDuplicatePage1 for page 1 and
    /// ItemsDuplicatePage2 for later pages, adding pages when needed. On each page the original
    /// block is replaced with that page's chunk, renumbered from 0, or with nothing.
    /// </summary>
    private void SplitDuplicata(List<FormularyXmlDataCache> allFormularies, FormularyDefault formulary, string infAdic)
    {
      if (_convert.ItemsDuplicatePage1 > 0)
      {
        // Parses page 1's XML only to read the register values; the replacement later works on the
        // raw text.
        IEnumerable<XElement> elements = XDocument.Parse(allFormularies[0].XmlData.ToString()).FindElements("register");
        Dictionary<string, string> duplicatas = new Dictionary<string, string>();
        foreach (XElement item in elements)
        {
          string attribute = item.FindChild("attribute").Value;
          // Matches by substring and keys by the full indexed name, e.g. "COBR_DUP_VDUP.1".
          if (attribute.Contains("COBR_DUP") || attribute.Contains("COBR_TPPAG"))
          {
            duplicatas[attribute] = item.FindChild("value").Value;
          }
        }
        if (duplicatas.Count > 0)
        {
          List<NFeDuplicata400VO> objDuplicatas = new List<NFeDuplicata400VO>();
          // Four registers make one duplicata, so 12 entries give indices 0 to 2; each index must
          // have all four keys.
          for (int i = 0; i < (duplicatas.Count / 4); i++)
          {
            NFeDuplicata400VO duplicata = new NFeDuplicata400VO();
            duplicata.nDup = duplicatas["COBR_DUP_NDUP." + i.ToString()];
            duplicata.dVenc = duplicatas["COBR_DUP_DVENC." + i.ToString()];
            duplicata.vDup = duplicatas["COBR_DUP_VDUP." + i.ToString()];
            duplicata.TPPag = duplicatas["COBR_TPPAG." + i.ToString()];
            objDuplicatas.Add(duplicata);
          }

          // E.g. 5 duplicatas with page sizes 2 and 3 give the chunks [0,1] and [2,3,4]. When
          // ItemsDuplicatePage2 is 0, the loop ends after the first chunk.
          int skipped = 0;
          int take = this._convert.ItemsDuplicatePage1;

          var pageDuplicatas = objDuplicatas.Skip(skipped).Take(take);

          List<string> xmlDataParsed = new List<string>();

          do
          {
            int register = 0;
            StringBuilder xmlDataDuplicatas = new StringBuilder();
            foreach (var item in pageDuplicatas)
            {
              // Registers are renumbered from 0 on every page, so page 2's first duplicata is
              // again ".0".
              this.MapFormsRegister($"COBR_DUP_NDUP.{register}", item.nDup, xmlDataDuplicatas);
              this.MapFormsRegister($"COBR_DUP_DVENC.{register}", item.dVenc, xmlDataDuplicatas);
              this.MapFormsRegister($"COBR_DUP_VDUP.{register}", item.vDup, xmlDataDuplicatas);
              this.MapFormsRegister($"COBR_TPPAG.{register}", item.TPPag, xmlDataDuplicatas);
              register++;
            }
            xmlDataParsed.Add(xmlDataDuplicatas.ToString());
            skipped = skipped + take;
            take = this._convert.ItemsDuplicatePage2;
            pageDuplicatas = objDuplicatas.Skip(skipped).Take(take);
          } while (pageDuplicatas.Count() != 0);

          // More chunks than pages means new pages are built from the child formularies, starting
          // at the item count. On those pages the infAdic text is blanked.
          for (int PageIndexDuplicata = 0; PageIndexDuplicata < xmlDataParsed.Count; PageIndexDuplicata++)
          {
            if (PageIndexDuplicata >= allFormularies.Count)
            {
              MountFormulariesXmlData(formulary.Formularies, allFormularies, this._itemManager.GetCountItems());
              if (!string.IsNullOrEmpty(infAdic))
              {
                allFormularies[PageIndexDuplicata].XmlData = allFormularies[PageIndexDuplicata].XmlData.Replace("<value>" + infAdic + "</value>", "<value></value>");
              }
            }
          }

          // The block to replace runs from the "<register><attribute>" before COBR_DUP_NDUP.0 to
          // the end of the last register. endIndex is used as a length for Substring, not as a
          // position.
          string xmlDataPageOne = allFormularies[0].XmlData.ToString();
          string last = duplicatas.Keys.Last();

          int lastindex = (duplicatas[last].Length + 26); // 26 = char dos nomes dos registers
          int startIndex = xmlDataPageOne.IndexOf("COBR_DUP_NDUP.0") - 21; //  21 = char de "<register><attribute>"
          int endIndex = (xmlDataPageOne.IndexOf(last) + 24) + lastindex - startIndex; // 24 = chars tag de fechamento

          string xmlDataDuplicadasToReplace = xmlDataPageOne.Substring(startIndex, endIndex);

          // Pages beyond the chunks lose the block entirely.
          for (int pageDuplicata = 0; pageDuplicata < allFormularies.Count; pageDuplicata++)
          {
            if (pageDuplicata < xmlDataParsed.Count)
            {
              allFormularies[pageDuplicata].XmlData = allFormularies[pageDuplicata].XmlData.Replace(xmlDataDuplicadasToReplace, xmlDataParsed[pageDuplicata]);
            }
            else
            {
              //exclui as duplicatas que não couberam na nota
              allFormularies[pageDuplicata].XmlData = allFormularies[pageDuplicata].XmlData.Replace(xmlDataDuplicadasToReplace, string.Empty);
            }
          }
        }
      }
    }

    /// <summary>
    /// When InfAdicPrintBreaker &gt; 0, finds the INFADIC_INFADIC value on page 1. Text that fits
    /// is kept on page 1 only. Longer text is word-wrapped into chunks, pages are added until there
    /// is one per chunk, and chunk i is placed on page i. infAdic is returned to the caller.
    /// </summary>
    private void SplitInfAdic(List<FormularyXmlDataCache> allFormularies, FormularyDefault formulary, ref string infAdic)
    {
      if (_convert.InfAdicPrintBreaker > 0)
      {
        IEnumerable<XElement> elements = XDocument.Parse(allFormularies[0].XmlData.ToString()).FindElements("register");
        foreach (XElement item in elements)
        {
          if (item.FindChild("attribute").Value == "INFADIC_INFADIC")
          {
            infAdic = item.FindChild("value").Value;
            // XElement.Value is unescaped, so < and > are escaped again to match the raw text held
            // in XmlData.
            infAdic = infAdic.Replace("<", "&lt;");
            infAdic = infAdic.Replace(">", "&gt;");
            break;
          }
        }

        // Text that fits stays on the first page and is blanked on the rest. When the register is
        // missing, infAdic is empty and nothing changes.
        if (infAdic.Length <= _convert.InfAdicPrintBreaker)
        {
          bool first = true;
          foreach (FormularyXmlDataCache dados in allFormularies)
          {
            if (first)
            {
              first = false;
            }
            else
            {
              dados.XmlData = dados.XmlData.Replace("<value>" + infAdic + "</value>", "<value></value>");
            }
          }
        }
        else
        {
          // Wraps on spaces, e.g. breaker 10 with "aaaa bbbb cccc" gives "aaaa bbbb " then "cccc
          // ". The test ignores the trailing space, so a chunk can reach breaker+1 characters, and
          // a single longer word forms its own chunk.
          string[] splitArray = infAdic.Split(' ');

          string partialInfAdic = "";
          List<string> partialInfAdics = new List<string>();

          foreach (string text in splitArray)
          {
            if ((partialInfAdic.Length + text.Length) <= _convert.InfAdicPrintBreaker)
            {
              partialInfAdic += text + " ";
            }
            else
            {
              if (!string.IsNullOrEmpty(partialInfAdic))
              {
                partialInfAdics.Add(partialInfAdic);
              }
              partialInfAdic = text + " ";
            }
          }
          if (!string.IsNullOrEmpty(partialInfAdic))
          {
            partialInfAdics.Add(partialInfAdic);
          }

          // Adds pages while page exceeds the page count, e.g. 1 page and 3 chunks add pages at
          // page=2 and page=3, assuming one page per call.
          for (int page = 0; page <= partialInfAdics.Count; page++)
          {
            if (page > allFormularies.Count)
            {
              MountFormulariesXmlData(formulary.Formularies, allFormularies, this._itemManager.GetCountItems());
            }
          }

          for (int i = 0; (i < allFormularies.Count); i++)
          {
            if (i < partialInfAdics.Count)
            {
              // The whole original text is swapped for that page's chunk.
              allFormularies[i].XmlData = allFormularies[i].XmlData.Replace("<value>" + infAdic + "</value>", "<value>" + partialInfAdics[i] + "</value>");
            }
            else
            {
              allFormularies[i].XmlData = allFormularies[i].XmlData.Replace("<value>" + infAdic + "</value>", "<value></value>");
            }
          }
        }
      }
    }

    //Ordena a lista de formulários:
    //1.Compara os parents formulários de ambos
    //>> se os parents são iguais então compara Norder de cada formulário
    //>> se Norder dos formulários for igual compara o Order que é atribuído após ter dintinto os formulários
    //>> se Norder dos formulários for diferente compara o Norder
    //2.Se o parent do formulario "source" é o próprio "dest", então   "source" é maior que "dest"
    //3.Se o parent do formulario "dest" é o próprio "source", então   "source" é menor que "dest"
    //4.Se em dois formulários o pai de ambos é diferente do outro e são parentes indiretamente o parent principal é coletado e comparado
    private int SortFormularies(FormularyXmlDataCache source, FormularyXmlDataCache dest)
    {
      // Reference equality, so two top-level formularies, both with a null parent, are compared
      // here.
      if (object.ReferenceEquals(source.Formulary.ParentFormulary, dest.Formulary.ParentFormulary))
      {
        if (source.Formulary.Norder == dest.Formulary.Norder)
        {
          return source.Order - dest.Order;
        }
        else
        {
          return source.Formulary.Norder - dest.Formulary.Norder;
        }
      }
      else if (object.ReferenceEquals(source.Formulary.ParentFormulary, dest.Formulary))
      {
        return 1;
      }
      else if (object.ReferenceEquals(dest.Formulary.ParentFormulary, source.Formulary))
      {
        return -1;
      }
      else//Verificam se os parents dos formulários indiretamento são iguais
      {
        // Walks each side up to its top formulary and compares their Norder; formularies with the
        // same top compare as equal.
        FormularyDefault mainSource = source.Formulary;
        while (mainSource.ParentFormulary != null)
        {
          mainSource = mainSource.ParentFormulary;
        }
        FormularyDefault mainDest = dest.Formulary;
        while (mainDest.ParentFormulary != null)
        {
          mainDest = mainDest.ParentFormulary;
        }
        return mainSource.Norder - mainDest.Norder;
      }
    }

    /// <summary>
    /// Returns the first runtime-chosen formulary whose InitialTag equals formKey, or null when
    /// none matches.
    /// </summary>
    private FormularyDefault FindFormulary(string formKey, List<FormularyDefault> formularies)
    {
      FormularyDefault _formulary = null;

      foreach (FormularyDefault formulary in formularies)
      {
        if (formulary.RuntimeChoiced && formulary.InitialTag.Equals(formKey))
        {
          _formulary = formulary;
          break;
        }
      }

      return _formulary;
    }

    /// <summary>
    /// Builds one page for an extra document on its runtime formulary. The head holds the form
    /// entry repeated TotalPrint times (once for B2B). The body holds the logo, barcodes, prefixed
    /// fields and the invoice-wide fragments. An unmatched or non-printing formulary is only
    /// logged.
    /// </summary>
    private void MountOtherDocuments(NFeDocument document, List<FormularyDefault> formularies, List<FormularyXmlDataCache> allFormularies)
    {
      // E.g. a field NOSSO_NUMERO in a boleto document becomes the register BOLETO_NOSSO_NUMERO.
      string prefix = document.DocumentType == DocumentTypeEnum.Boleto ? "BOLETO_" : "DOCUMENTO_";
      FormularyDefault formularyMatched = FindFormulary(document.Formulary, formularies);

      if (formularyMatched == null)
      {
        this.Log.ErrorFormat("Não foi possível imprimir o documento adicional para o job {0}, porque a tag inicial  do formulário cadastrado no job não coincide com o valor '{1}' passado junto na nota fiscal eletrônica.", this._convert.JobName, document.Formulary);
        return;
      }

      if (this._convert.VerifyNotPrintFormulary && formularyMatched.NotPrint)
      {
        this.Log.ErrorFormat("Não será gerado XMLDATA do documento adicional para o job {0}, porque o formulário {1} cadastrado no job está configurado para não ser impresso", this._convert.JobName, formularyMatched.Path);
        return;
      }

      FormularyXmlDataCache cache = new FormularyXmlDataCache();
      cache.Formulary = formularyMatched;
      cache.XmlData = new StringBuilder();
      allFormularies.Add(cache);

      var sb = cache.XmlData;

      sb.Append("<Formulary>");
      sb.Append("<XMLHead>");

      var totalPrint = _convert.IsB2B ? 1 : formularyMatched.TotalPrint;
      for (int i = 1; i <= totalPrint; i++)
      {
        CreateFormularyEntry(formularyMatched, ref sb, this.GetDocumentUser(Path.GetFileName(_convert.FilePath)), this.GetDocumentTitle(Path.GetFileName(_convert.FilePath)), _contingency, _convert.Printer?.Name, _convert.Printer?.Driver?.Commands);
      }
      sb.Append("</XMLHead>");

      sb.Append(XMLBodyBegin);

      if (!string.IsNullOrWhiteSpace(_convert.LogoBase64Data))
      {
        MapFormsRegister("LOGOTIPO", _convert.LogoBase64Data, "LOGOTIPO", sb);
      }

      foreach (var barCode in document.BarCodes)
      {
        // Formatted text wins, so the CODIGO_BARRA_FORMATADO entry writes its formatted value and
        // no datatype.
        if (!string.IsNullOrWhiteSpace(barCode.Formatted))
        {
          MapFormsRegister(prefix + barCode.Field, barCode.Formatted, barCode.Kind, sb);
        }
        else
        {
          MapFormsRegister(prefix + barCode.Field, barCode.BarCode, barCode.Kind, sb);
        }
      }

      foreach (var field in document.Additionals)
      {
        MapFormsRegister(prefix + field.Name, field.Value, sb);
      }

      // Invoice-level registers are included so document forms can show invoice data.
      sb.Append(this._globalManager.XmlGlobalData);
      sb.Append(this._xmlDataAdditional);
      sb.Append(this._xmlDataAutomaticFields);
      sb.Append(XMLBodyEnd);
      sb.Append(XMLFormularyEnd);
    }

    /// <summary>
    /// Adds one page per parcel, all on the runtime formulary whose initial tag equals
    /// _boleto.Formulario. A null or unmatched Formulario, or a non-printing formulary, is only
    /// logged and no boleto is printed.
    /// </summary>
    private void MountBoletoFormularies(List<FormularyDefault> formularies, List<FormularyXmlDataCache> allFormularies)
    {
      FormularyDefault formulary = null;

      foreach (FormularyDefault item in formularies)
      {
        if (item.RuntimeChoiced && item.InitialTag.Equals(_boleto.Formulario))
        {
          formulary = item;
          break;
        }
      }

      if (formulary == null)
      {
        this.Log.ErrorFormat("Não foi possível imprimir os boletos para o job {0}, porque a tag inicial  do formulário cadastrado no job não coincide com o valor '{1}' passado junto na nota fiscal eletrônica.", this._convert.JobName, _boleto.Formulario);
        return;
      }

      if (this._convert.VerifyNotPrintFormulary && formulary.NotPrint)
      {
        this.Log.ErrorFormat("Não será gerado XMLDATA do boleto para o job {0}, porque o formulário {1} cadastrado no job está configurado para não ser impresso", this._convert.JobName, formulary.Path);
        return;
      }

      foreach (NFeBoletoParcela400VO parcela in _boleto.Parcelas)
      {
        FormularyXmlDataCache cache = new FormularyXmlDataCache();
        cache.Formulary = formulary;
        cache.XmlData = new StringBuilder();
        allFormularies.Add(cache);
        MountBoletoFormulary(formulary, cache.XmlData, parcela);
      }
    }

    /// <summary>
    /// Writes one boleto page. The fixed barcode and QR registers come first, then default values
    /// for any field not supplied as an additional field, then every additional field with the
    /// "BOLETO_" prefix.
    /// </summary>
    private void MountBoletoFormulary(FormularyDefault formulary, StringBuilder sb, NFeBoletoParcela400VO parcela)
    {
      // A list copy is used for the repeated Any lookups below.
      List<AdditionalField> campoAdicional = parcela.CamposAdicionais.Cast<AdditionalField>().ToList();
      sb.Append("<Formulary>");
      sb.Append("<XMLHead>");

      var totalPrint = _convert.IsB2B ? 1 : formulary.TotalPrint;
      for (int i = 1; i <= totalPrint; i++)
      {
        CreateFormularyEntry(formulary, ref sb, this.GetDocumentUser(Path.GetFileName(_convert.FilePath)), this.GetDocumentTitle(Path.GetFileName(_convert.FilePath)), _contingency, _convert.Printer?.Name, _convert.Printer?.Driver?.Commands);
      }

      sb.Append("</XMLHead>");

      sb.Append(XMLBodyBegin);

      if (!string.IsNullOrWhiteSpace(_convert.LogoBase64Data))
      {
        MapFormsRegister("LOGOTIPO", _convert.LogoBase64Data, "LOGOTIPO", sb);
      }

      //TAGS PADRÕES DO BOLETO
      MapFormsRegister("BOLETO_CODIGO_BARRA", parcela.CodigoBarra, "CB_2-5", sb);
      MapFormsRegister("BOLETO_CODIGO_BARRA_FORMATADO", parcela.CodigoBarraFormatado, sb);
      MapFormsRegister("BOLETO_QRCODE", parcela.Qrcode, "QRCODE", sb);
      MapFormsRegister("BOLETO_PIXCOPIAECOLA", parcela.Qrcode, sb);

      if (parcela.CodigoBarraCustom != null)
      {
        MapFormsRegister("BOLETO_" + parcela.CodigoBarraCustom.Campo, parcela.CodigoBarraCustom.Codigo, parcela.CodigoBarraCustom.Tipo, sb);
      }

      // When a parcel supplies RAZAO_SOCIAL, the default is skipped and the loop below writes
      // BOLETO_RAZAO_SOCIAL from the supplied value, so the register appears once.
      if (!campoAdicional.Any(x => x.Name == "RAZAO_SOCIAL"))
      {
        MapFormsRegister("BOLETO_RAZAO_SOCIAL", parcela.RazaoSocial, sb);
      }
      if (!campoAdicional.Any(x => x.Name == "DATA_EMISSAO"))
      {
        MapFormsRegister("BOLETO_DATA_EMISSAO", parcela.DataEmissao, sb);
      }
      if (!campoAdicional.Any(x => x.Name == "DATA_PROCESSAMENTO"))
      {
        MapFormsRegister("BOLETO_DATA_PROCESSAMENTO", parcela.DataProcessamento, sb);
      }
      if (!campoAdicional.Any(x => x.Name == "DATA_VENCIMENTO"))
      {
        MapFormsRegister("BOLETO_DATA_VENCIMENTO", parcela.DataVencimento, sb);
      }
      if (!campoAdicional.Any(x => x.Name == "ENDERECO_FONE"))
      {
        MapFormsRegister("BOLETO_ENDERECO_FONE", parcela.Endereco.fone, sb);
      }
      if (!campoAdicional.Any(x => x.Name == "ENDERECO_XPAIS"))
      {
        MapFormsRegister("BOLETO_ENDERECO_XPAIS", parcela.Endereco.xPais, sb);
      }
      if (!campoAdicional.Any(x => x.Name == "ENDERECO_NRODUPLICATA"))
      {
        MapFormsRegister("BOLETO_ENDERECO_NRODUPLICATA", parcela.NumeroDuplicata, sb);
      }
      if (!campoAdicional.Any(x => x.Name == "ENDERECO_VLRDUPLICATA"))
      {
        MapFormsRegister("BOLETO_ENDERECO_VLRDUPLICATA", parcela.ValorDuplicata, sb);
      }
      if (!campoAdicional.Any(x => x.Name == "ENDERECO_SACADO"))
      {
        // Address parts are joined with single spaces; a missing part adds nothing, leaving a
        // double space.
        StringBuilder end = new StringBuilder(parcela.Endereco.xLgr);
        end.Append(" ").Append(parcela.Endereco.nro);
        end.Append(" ").Append(parcela.Endereco.xCpl);
        end.Append(" ").Append(parcela.Endereco.xBairro);
        end.Append(" ").Append(parcela.Endereco.xMun);
        end.Append(" ").Append(parcela.Endereco.UF);
        end.Append(" ").Append(parcela.Endereco.CEP);
        MapFormsRegister("BOLETO_ENDERECO_SACADO", end.ToString(), sb);
      }
      if (!campoAdicional.Any(x => x.Name == "EMITENTE"))
      {
        MapFormsRegister("BOLETO_EMITENTE", this._globalManager.NfeData.emit.xNome, sb);
      }

      foreach (AdditionalField field in parcela.CamposAdicionais)
      {
        MapFormsRegister("BOLETO_" + field.Name, field.Value, sb);
      }

      // Unlike NFe pages, boleto pages carry no XmlGlobalData, and the PIX registers are written
      // directly rather than through _xmlPixFields.
      sb.Append(this._xmlDataAdditional);
      sb.Append(this._xmlDataAutomaticFields);
      if (this._pix != null)
      {
        MapFormsRegister("PIX_QRCODE", this._pix.CopiaCola, "QRCODE", sb);
        MapFormsRegister("PIX_COPIACOLA", this._pix.CopiaCola, "", sb);
      }
      sb.Append(XMLBodyEnd);
      sb.Append(XMLFormularyEnd);
    }

    /// <summary>
    /// Builds pages for each non-runtime formulary in the list. When MountNFeXmlDataFormulary
    /// returns true, another round follows, into the child formularies if there are any, otherwise
    /// over the same list again. index moves forward through ref within this loop and into the
    /// recursion, but not back to the caller.
    /// </summary>
    private void MountFormulariesXmlData(List<FormularyDefault> formularies, List<FormularyXmlDataCache> allFormularies, int index)
    {
      foreach (FormularyDefault formulary in formularies)
      {
        //causará problema nos documentos adicionais
        if (formulary.RuntimeChoiced) continue;

        FormularyXmlDataCache cache = new FormularyXmlDataCache();
        cache.Formulary = formulary;
        cache.XmlData = new StringBuilder();
        allFormularies.Add(cache);
        bool isComplet = this.MountNFeXmlDataFormulary(ref cache.XmlData, formulary, ref index);
        if (isComplet)
        {
          if (formulary.Formularies.Count > 0)
            this.MountFormulariesXmlData(formulary.Formularies, allFormularies, index);
          else
            this.MountFormulariesXmlData(formularies, allFormularies, index);
        }
      }
    }

    /// <summary>
    /// Builds one NFe page: form entries in the head, then the page counters, logo, global,
    /// additional and PIX fragments, the item registers for this page and the automatic fields. It
    /// returns the item manager's result.
    /// </summary>
    private bool MountNFeXmlDataFormulary(ref StringBuilder sb, FormularyDefault formulary, ref int index)
    {
      // Incremented first, so the first page is 1.
      _currentPage++;
      sb.Append("<Formulary>");
      sb.Append("<XMLHead>");
      int totalPrint = 0;

      // A page is duplex only when its raw data contains "duplex=" and a verso path is configured.
      bool isDuplex = formulary.RawData.Contains("duplex=") && !string.IsNullOrWhiteSpace(formulary.PathVerso);
      // Even page numbers are back sides, e.g. pages 2 and 4; CreateFormularyEntry uses the verso
      // path only when this and isDuplex are both true.
      var shouldUseNewDuplexConfig = _currentPage % 2 == 0;

      // Sequential and B2B pages get one entry; sequential copies are added later as whole page
      // sets.
      if (this._convert.SequentialPrint || this._convert.IsB2B)
      {
        totalPrint = 1;
      }
      else
      {
        totalPrint = GetTotalPrint(formulary);
      }

      for (int count = 1; count <= totalPrint; count++)
      {
        this.CreateFormularyEntry(formulary, ref sb, GetDocumentUser(Path.GetFileName(_convert.FilePath)), GetDocumentTitle(Path.GetFileName(_convert.FilePath)), _contingency, _convert.Printer?.Name, _convert.Printer?.Driver?.Commands, isDuplex, shouldUseNewDuplexConfig);
      }

      sb.Append("</XMLHead>");

      StringBuilder sbGrupos = new StringBuilder();

      sbGrupos.Append(XMLBodyBegin);

      // The placeholder is replaced once all pages of the formulary are counted.
      MapFormsRegister("IDE_TOTALPAGES", "{IDE_TOTALPAGES}", sbGrupos);
      MapFormsRegister("IDE_CURRENTPAGE", _currentPage.ToString(), sbGrupos);
      if (!string.IsNullOrWhiteSpace(_convert.LogoBase64Data))
      {
        MapFormsRegister("LOGOTIPO", _convert.LogoBase64Data, "LOGOTIPO", sbGrupos);
      }
      sbGrupos.Append(this._globalManager.XmlGlobalData);
      sbGrupos.Append(this._xmlDataAdditional);
      sbGrupos.Append(this._xmlPixFields);
      int lineMax = 0;
      int firstPageLines = 0;

      // A back side uses the verso line count; the contingency count applies only in contingency
      // with a contingency path set.
      if (isDuplex && shouldUseNewDuplexConfig) // verso
      {
        lineMax = (_contingency && !string.IsNullOrEmpty(formulary.PathContingencyVerso) ? formulary.NumberItemsContingencyVerso : formulary.NumberItemsVerso);
      }
      else
      {
        lineMax = (_contingency && !string.IsNullOrEmpty(formulary.PathContingency) ? formulary.NumberItemsContingency : formulary.NumberItems);
        // Only non-duplex pages get a first-page line count; for duplex front pages it stays 0.
        if (!isDuplex) // caso retrato em modo de v1.43
        {
          firstPageLines = _contingency && !string.IsNullOrEmpty(formulary.PathContingency) ? formulary.NumberItemsFirstPageDuplexContingency : formulary.NumberItemsFirstPageDuplex;
        }
      }

      // Appends the item registers for this page and advances index past the items placed.
      Boolean complete = _itemManager.GenerateXmlData(lineMax, sbGrupos, firstPageLines, ref index, isDuplex, shouldUseNewDuplexConfig, Log);
      sbGrupos.Append(this._xmlDataAutomaticFields);
      sbGrupos.Append(XMLBodyEnd);


      sb.Append(sbGrupos);
      sb.Append(XMLFormularyEnd);

      return complete;
    }

    /// <summary>
    /// Copy count precedence: PrintNumber, then totalImpressoes, then the FSDA contingency count,
    /// then the formulary's own count. EPEC overrides all except PrintNumber, using the job value
    /// when &gt; 0 and the general value otherwise. E.g. totalImpressoes 2 under contingency stays
    /// 2.
    /// </summary>
    private int GetTotalPrint(FormularyDefault formulary)
    {
      int totalPrint;
      if (_printNumberFromDadosAdic == -1)
      {
        totalPrint = _totalAddPrint == -1 ? formulary.TotalPrint : _totalAddPrint;
      }
      else
      {
        totalPrint = _printNumberFromDadosAdic;
      }

      if (_printNumberFromDadosAdic == -1 && _totalAddPrint == -1 && this._contingency) { totalPrint = _convert.ContingencyFSDATotalPrint; }
      if (_printNumberFromDadosAdic == -1 && this._isEPEC)
      {
        if (_convert.ContingencyJobEPECTotalPrint > 0)
        {
          totalPrint = _convert.ContingencyJobEPECTotalPrint;
        }
        else
        {
          totalPrint = _convert.ContingencyGeneralEPECTotalPrint;
        }
      }

      return totalPrint;
    }

    /// <summary>
    /// ReplaceCharactersInXML is applied to the whole fragment, markup included, not just to the
    /// values.
    /// </summary>
    private void IntegrateAutomaticFields()
    {
      StringBuilder sb = new StringBuilder();
      foreach (AutomaticField field in _convert.AutomaticFields)
      {
        this.MapFormsRegister(field.Name, field.Value, sb);
      }

      this._xmlDataAutomaticFields = sb.ToString().ReplaceCharactersInXML();
    }

    /// <summary>
    /// Appends one Form element. A printer name passed in wins and keeps the commands passed in.
    /// Otherwise the contingency printer is used in contingency, or else the formulary's printer,
    /// and the commands follow the chosen printer.
    /// </summary>
    public void CreateFormularyEntry(FormularyDefault formulary, ref StringBuilder sbXml, string documentUser, string documentTitle, bool inContingency, string convertPrinterName, List<DriverCommand> commands, bool useNewDuplexConfig = false, bool versoPage = false)
    {
      string formPath = formulary.Path;
      string finalPrinter = string.Empty;

      if (!string.IsNullOrWhiteSpace(convertPrinterName))
      {
        finalPrinter = convertPrinterName;
      }
      else if (inContingency && formulary.PrinterContingency != null)
      {
        finalPrinter = formulary.PrinterContingency.Name;
        commands = formulary.PrinterContingency.Driver?.Commands;
      }
      else
      {
        finalPrinter = formulary.Printer?.Name;
        commands = formulary.Printer?.Driver?.Commands;
      }

      //req: 58923
      //Obs: Verifica se é danfe e troca o caminho do form, sendo duplex ou não.
      if (formulary.IsDanfe)
      {
        if (useNewDuplexConfig && versoPage)
        {
          //Formulário Verso
          if (inContingency && !formulary.RuntimeChoiced && !string.IsNullOrEmpty(formulary.PathContingencyVerso))
          {
            formPath = formulary.PathContingencyVerso;
          }
          else
          {
            formPath = formulary.PathVerso;
          }
        }
        else if (inContingency && formulary.IsDanfe && !formulary.RuntimeChoiced && !string.IsNullOrEmpty(formulary.PathContingency))
        {
          //Formulario de frente da danfe em contingência
          formPath = formulary.PathContingency;
        }
      }

      // Raw data switches to the contingency version whenever in contingency, even for non-DANFE
      // forms.
      var rawData = this.GetPrinterCommand(inContingency ? formulary.RawDataContingency : formulary.RawData, commands);
      var pjlHeaderData = GetPrinterCommand(formulary.PjlHeaderData, commands);
      var pjlFooterData = GetPrinterCommand(formulary.PjlFooterData, commands);

      // The form name is the file name without extension, with any bracketed part replaced by the
      // base form.
      string formName = ValidateFormularyName(Path.GetFileNameWithoutExtension(formPath));

      // Values are concatenated into the XML without escaping.
      sbXml.Append("<Form name=\"" + formName + "\">");
      sbXml.Append("<PrinterName>" + finalPrinter + "</PrinterName>");
      sbXml.Append("<RawData>" + rawData + "</RawData>");
      sbXml.Append("<InsertInCold>" + (formulary.InsertInCold ? "1" : "0") + "</InsertInCold>");
      sbXml.Append("<IsDanfe>" + (formulary.IsDanfe ? "1" : "0") + "</IsDanfe>");
      sbXml.Append("<DocumentUser>" + documentUser + "</DocumentUser>");
      sbXml.Append("<DocumentTitle>" + documentTitle + "</DocumentTitle>");
      sbXml.Append("<pjlHeaderData>" + pjlHeaderData + "</pjlHeaderData>"); //Pega PjlHeaderData Padrão/Customizado
      sbXml.Append("<pjlFooterData>" + pjlFooterData + "</pjlFooterData>"); //Pega PjlFooterData Padrão/Customizado
      sbXml.Append(FillAutomaticFields(formulary.AutomaticFields));
      if (!string.IsNullOrEmpty(_convert.WaterMark))
      {
        sbXml.Append("<WaterMark>" + this._convert.WaterMark + "</WaterMark>");
      }
      sbXml.Append("</Form>");
    }

    /// <summary>
    /// The regex is greedy, so the text from the first "[" to the last "]" is replaced, e.g.
    /// "a[b]c[d]" with base form "X" becomes "aX".
    /// </summary>
    private string ValidateFormularyName(string formPath)
    {
      if (!formPath.Contains("[") || !formPath.Contains("]") || string.IsNullOrEmpty(_baseForm))
      {
        return formPath;
      }

      Regex regex = new Regex(@"(\[.*\])");
      return regex.Replace(formPath, this._baseForm);
    }

    /// <summary>
    /// Only the "normal" group becomes the shared fragment; numbered groups reach pages through the
    /// item manager.
    /// </summary>
    private void generateAdditionals()
    {
      _xmlDataAdditional = string.Empty;
      if (_additionals == null) return;

      List<AdditionalField> additionals;
      if (_additionals.TryGetValue(NormalAdditional, out additionals))
      {
        StringBuilder sb = new StringBuilder();

        foreach (var additional in additionals)
        {
          MapFormsRegister(additional.Name, additional.Value, additional.DataType, sb);
        }

        _xmlDataAdditional = sb.ToString();
      }
    }

    /// <summary>
    /// Parses AddDataXml into _additionals. Each non-root element becomes a field named
    /// "DADOSADIC_" plus its local name, valued by its text or CDATA. A dadosAdicCodigoBarra block
    /// instead builds one field: campo gives the name, codigo the value and tipo the data type.
    /// Parse errors are not caught here.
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

      bool barcodeSction = false;
      bool barcodeHasFieldName = false;
      bool barCodeHasCode = false;
      bool barCodeHasType = false;

      if (!string.IsNullOrEmpty(_convert.AddDataXml))
      {
        StringReader strmReader = new StringReader(_convert.AddDataXml);
        using (var reader = XmlReader.Create(strmReader))
        {
          AdditionalField additionalField = null;
          while (reader.Read())
          {
            // Skips the root element and its end tag.
            if (reader.Depth == 0) continue;

            switch (reader.NodeType)
            {
              case XmlNodeType.Attribute:
                break;

              case XmlNodeType.Element:
                // One field collects the whole barcode block.
                if (reader.LocalName == "dadosAdicCodigoBarra")
                {
                  barcodeSction = true;
                  additionalField = new AdditionalField();
                  break;
                }
                // The flags tell the text case which child the next text belongs to.
                if (barcodeSction == true)
                {
                  switch (reader.LocalName)
                  {
                    case "campo":
                      barcodeHasFieldName = true;
                      break;

                    case "codigo":
                      barCodeHasCode = true;
                      break;

                    case "tipo":
                      barCodeHasType = true;
                      break;
                  }
                  break;
                }
                additionalField = new AdditionalField();
                additionalField.Name = "DADOSADIC_" + reader.LocalName;
                break;

              case XmlNodeType.Text:
                if (barcodeSction == true)
                {
                  if (barcodeHasFieldName == true)
                  {
                    additionalField.Name = "DADOSADIC_" + reader.Value.ReplaceCharactersInXML();
                    break;
                  }
                  if (barCodeHasCode == true)
                  {
                    additionalField.Value = reader.Value.ReplaceCharactersInXML();
                    break;
                  }
                  if (barCodeHasType == true)
                  {
                    additionalField.DataType = reader.Value.ReplaceCharactersInXML();
                    break;
                  }
                  break;
                }
                additionalField.Value = reader.Value.ReplaceCharactersInXML();
                break;

              case XmlNodeType.CDATA:
                additionalField.Value = reader.Value.Replace("<![CDATA[", "").Replace("]]>", "").ReplaceCharactersInXML();
                break;

              case XmlNodeType.EndElement:
                // The block's end tag clears the flag first, so it falls through to the storing
                // branch below and stores the single barcode field.
                if (reader.LocalName == "dadosAdicCodigoBarra")
                {
                  barcodeSction = false;

                }

                // End tags of campo, codigo and tipo only clear their flags; nothing is stored
                // inside the block.
                if (barcodeSction == true)
                {
                  switch (reader.LocalName)
                  {
                    case "campo":
                      barcodeHasFieldName = false;
                      break;

                    case "codigo":
                      barCodeHasCode = false;
                      break;

                    case "tipo":
                      barCodeHasType = false;
                      break;
                  }
                }

                if (!barcodeSction)
                {
                  string mapping = NormalAdditional;
                  // A dotted name selects a numbered group, e.g. "DADOSADIC_obs.1" goes under
                  // "00001", while names containing "_INF." stay in the normal group. Unlike the
                  // boleto parser, the name keeps its suffix.
                  int pos = additionalField.Name.IndexOf(".");
                  int pos2 = additionalField.Name.IndexOf("_INF.");
                  if (pos != -1 && pos2 == -1)
                  {
                    mapping = additionalField.Name.Substring(++pos);
                    mapping = mapping.PadLeft(5, '0');
                  }
                  else if (additionalField.Name.Equals("DADOSADIC_totalImpressoes") && !string.IsNullOrEmpty(additionalField.Value) && !int.TryParse(additionalField.Value, out _totalAddPrint))
                  {
                    _totalAddPrint = -1;
                  }

                  List<AdditionalField> mappingAdditional;
                  if (!_additionals.TryGetValue(mapping, out mappingAdditional))
                  {
                    mappingAdditional = new List<AdditionalField>();
                    _additionals[mapping] = mappingAdditional;
                  }

                  additionalField.Value = UpdateCaractereHtmlFromDataAdditional(additionalField.Value);
                  mappingAdditional.Add(additionalField);
                }

                break;
            }
          }
        }
      }
    }
    private void LoadGlodalDefinitions()
    {
      // tpEmis from the ide element decides the contingency and EPEC flags.
      string tpEmis = _convert.XmlDocument.FindElement("ide", true).FindChild("tpEmis").ValueOrDefault();
      _contingency = (tpEmis == "C" || tpEmis == "2" || tpEmis == "5");
      _isEPEC = tpEmis == "4";
      // The XML is parsed only when one of the two tags appears in the raw text.
      if (_convert.AddDataXml.Contains("<PrintNumber>") || _convert.AddDataXml.Contains("<BaseForm>"))
      {
        XDocument myXElement = XDocument.Parse(_convert.AddDataXml);
        var value = myXElement.FindElement("PrintNumber").ValueOrDefault();
        if (!string.IsNullOrWhiteSpace(value))
        {
          // Values below 1 mean not set; non-numeric text makes Convert.ToInt32 throw.
          _printNumberFromDadosAdic = Convert.ToInt32(value) < 1 ? -1 : Convert.ToInt32(value);
        }

        var baseForm = myXElement.FindElement("BaseForm").ValueOrDefault();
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

    /// <summary>
    /// Appends one register line, e.g. ("LOGOTIPO", data, "LOGOTIPO") gives
    /// &lt;register&gt;&lt;attribute&gt;LOGOTIPO&lt;/attribute&gt;&lt;value&gt;data&lt;/value&gt;&lt;datatype&gt;LOGOTIPO&lt;/datatype&gt;&lt;/register&gt;
    /// and a newline. The split methods search for this exact layout.
    /// </summary>
    private void MapFormsRegister(string tag, string value, string dataType, StringBuilder sb)
    {
      sb.Append("<register>");
      sb.Append("<attribute>");
      sb.Append(tag);
      sb.Append("</attribute>");
      sb.Append("<value>");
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
    /// Writes a register with no datatype element.
    /// </summary>
    private void MapFormsRegister(string tag, string value, StringBuilder sb)
    {
      MapFormsRegister(tag, value, null, sb);
    }

    #region Propriedades AbstractConvertXmlToXmlDataEngine

    /// <summary>
    /// Returns the mapper's static dictionary itself, not a copy.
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

    #endregion
  }
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.Caches;
using JalvaTec.eForms.DataServices.XmlData.Mappers;
using JalvaTec.eForms.DataServices.XmlData.Managers.CTe;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Documents;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using log4net;
using System.Linq;

namespace JalvaTec.eForms.DataServices.XmlData.Engines.CTe
{
    /// <summary>
    /// Engine usada para converter o XML da CTe para o XML DATA
    /// </summary>
    public class ConversionEngineCTe300 : AbstractConvertXmlToXmlDataEngine
    {
        /// <summary>
        /// Key under which LoadAdditionals stores fields that have no page suffix.
        /// generateAdditionals emits only this list into every page.
        /// </summary>
        private static string NormalAdditional = "normal";
        /// <summary>
        /// Placeholder written into each page as IDE_TOTALPAGES. It is replaced once at the end of
        /// MountXmlDataGroupAndFormulary, when the final page count is known.
        /// </summary>
        private static readonly string TotalPagesEmptyConst = "<value>{IDE_TOTALPAGES}</value>";
        /// <summary>
        /// Replacement text for the placeholder. With three pages built, every page gets
        /// "&lt;value&gt;3&lt;/value&gt;".
        /// </summary>
        private static readonly string TotalPagesFilledConst = "<value>{0}</value>";
        private IDictionary<string, FormatField> _formatFields;

        #region Propriedades

        /// <summary>
        /// Dados convertidos para o arquivo XMLData
        /// </summary>
        private CTeXmlDataParameters _convert;

        /// <summary>
        /// Campos adicionais específicos de cada formulário
        /// </summary>
        private IDictionary<string, List<AdditionalField>> _additionals;

        /// <summary>
        /// Informações adicionais do arquivo XML da CTe
        /// </summary>
        private string _xmlDataAdditional;

        /// <summary>
        /// Informações adicionais geradas automaticamente
        /// </summary>
        private string _xmlDataAutomaticFields;

        /// <summary>
        /// Manipulador do Xml da CTe - Documentos originários
        /// </summary>
        private CTeOriginalDocumentManager300 _originalDocumentManager;

        /// <summary>
        /// Manipulador do Xml da CTe - Itens do modal Rodoviário
        /// </summary>
        private CTeRoadItemManager300 _roadItensManager;

        /// <summary>
        /// Manipulador do Xml da CTe - Itens do modal Aeroviário (Área de risco com produtos perigosos)
        /// </summary>
        private CTeDangerousProductsItemManager300 _dangerousProductsItensManager;

        /// <summary>
        /// Manipulador do Xml da CTe - Itens do modal Aquaviário (Containers)
        /// </summary>
        private CTeWayWaterItemManager300 _wayWaterItensManager;

        /// <summary>
        /// Manipulador do Xml da CTe - Itens do modal Multimodal 
        /// </summary>
        private CTeMultimodalItemManager300 _multimoldaItensManager;

        /// <summary>
        /// Manipulador do Xml da CTe - Dados Gerais
        /// </summary>
        private CTeXmlDataManager300 _globalManager;

        /// <summary>
        /// Dados da CTe desserializado
        /// </summary>
        private JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe300.CTeInfCTe300VO _cteDataVO;

        /// <summary>
        /// Documentos adicionais que serão impressos
        /// </summary>
        private List<NFeDocument> _otherDocuments;

        /// <summary>
        /// Pagina corrente a ser impressa
        /// </summary>
        private int _currentPage;

        /// <summary>
        /// Parametro que indica se a CTe esta emitida em modo de contingência
        /// </summary>
        private bool _contingency;

        /// <summary>
        /// Parametro que indica se a CTe esta emitida em modo de EPEC
        /// </summary>
        private bool _isEPEC;

        /// <summary>
        /// Parametro que indica o modal da CTe
        /// </summary>
        private ModalTypeEnum _modalType;

        /// <summary>
        /// Parametro que indica o tipo de modalidade do modal rodoviario da CTe
        /// </summary>
        private RoadModalityCTe300Enum _roadModality;

        /// <summary>
        /// Parametro que indica o tipo de modalidade do modal aeroviario da CTe
        /// </summary>
        private PlaneModalityEnum _planeModality;

        /// <summary>
        /// Parametro que indica o tipo se a CTe
        /// </summary>
        private CTeTypeEnum _cteType;

        /// <summary>
        /// Parametro que indica o tipo do serviço na CTe
        /// </summary>
        private CTeTpServEnum _tpServ;

        /// <summary>
        /// Numero de itens do documento originario que entram na primeira página
        /// </summary>
        private int _maxItemsInFirstPage;

        /// <summary>
        /// Numero de itens do documento originario que entram na segunda página
        /// </summary>
        private int _maxItemsInSecondPage;

        /// <summary>
        /// Numero máximo de veiculos novos na primeira página
        /// </summary>
        private int _maxNewVehiclesInFirstPage;

        /// <summary>
        /// Numero máximo de veiculos novos na segunda página
        /// </summary>
        private int _maxNewVehiclesInSecondPage;

        /// <summary>
        /// Numero de itens do documento originario que entram na primeira página (DUPLEX)
        /// </summary>
        private int _maxItemsInFirstPageDuplex;

        /// <summary>
        /// Numero de itens do documento originario que entram na segunda página (DUPLEX)
        /// </summary>
        private int _maxItemsInSecondPageDuplex;

        /// <summary>
        /// Numero máximo de veiculos novos na primeira página (DUPLEX)
        /// </summary>
        private int _maxNewVehiclesInFirstPageDuplex;

        /// <summary>
        /// Numero máximo de veiculos novos na segunda página (DUPLEX)
        /// </summary>
        private int _maxNewVehiclesInSecondPageDuplex;

        /// <summary>
        /// Número máximo de produtos perigosos na primeira página
        /// </summary>
        private int _maxDangerousProductsInFirstPage;

        /// <summary>
        /// Número máximo de produtos perigosos na segunda página
        /// </summary>
        private int _maxDangerousProductsInSecondPage;

        /// <summary>
        /// Número máximo de produtos perigosos na primeira página (DUPLEX)
        /// </summary>
        private int _maxDangerousProductsInFirstPageDuplex;

        /// <summary>
        /// Número máximo de produtos perigosos na segunda página (DUPLEX)
        /// </summary>
        private int _maxDangerousProductsInSecondPageDuplex;

        /// <summary>
        /// Número máximo de vagões por RailRoad na primeira página
        /// </summary>
        private int _maxRailRoadInFirstPage;

        /// <summary>
        /// Número máximo de vagões por RailRoad na segunda página
        /// </summary>
        private int _maxRailRoadInSecondPage;

        /// <summary>
        /// Número máximo de vagões por RailRoad na primeira página (DUPLEX)
        /// </summary>
        private int _maxRailRoadInFirstPageDuplex;

        /// <summary>
        /// Número máximo de vagões por RailRoad na segunda página (DUPLEX)
        /// </summary>
        private int _maxRailRoadInSecondPageDuplex;

        /// <summary>
        /// Número máximo de Containers na primeira página
        /// </summary>
        private int _maxWayWaterInFirstPage;

        /// <summary>
        /// Número máximo de Containers na segunda página
        /// </summary>
        private int _maxWayWaterInSecondPage;

        /// <summary>
        /// Número máximo de Containers na primeira página (DUPLEX)
        /// </summary>
        private int _maxWayWaterInFirstPageDuplex;

        /// <summary>
        /// Número máximo de Containers na segunda página (DUPLEX)
        /// </summary>
        private int _maxWayWaterInSecondPageDuplex;

        /// <summary>
        /// Numero máximo de chave multimodal na primeira página
        /// </summary>
        private int _maxChMultimodalInFirstPage;

        /// <summary>
        /// Numero máximo de chave multimodal na primeira página (DUPLEX)
        /// </summary>
        private int _maxChMultimodalInFirstPageDuplex;

        /// <summary>
        /// Numero máximo de chave multimodal na segunda página
        /// </summary>
        private int _maxChMultimodalInSecondPage;

        /// <summary>
        /// Numero máximo de chave multimodal na segunda página (DUPLEX)
        /// </summary>
        private int _maxChMultimodalInSecondPageDuplex;

        /// <summary>
        /// Número máximo de notas fiscais ou outros documentos originários na primeira página
        /// </summary>
        private int _maxDocSupplementedInFirstPage;

        /// <summary>
        /// Número máximo de notas fiscais ou outros documentos originários na segunda página
        /// </summary>
        private int _maxDocSupplementedInSecondPage;

        /// <summary>
        /// Número atual de nomes de prestadores de serviço dos demais CTes referneciados na primeira página
        /// </summary>
        private int _maxPrestSupplementedInFirstPage;

        /// <summary>
        /// Número atual de nomes de prestadores de serviço dos demais CTes referneciados na segunda página
        /// </summary>
        private int _maxPrestSupplementedInSecondPage;

        /// <summary>
        /// Número máximo de notas fiscais ou outros documentos originários na primeira página (DUPLEX)
        /// </summary>
        private int _maxDocSupplementedInFirstPageDuplex;

        /// <summary>
        /// Número máximo de notas fiscais ou outros documentos originários na segunda página (DUPLEX)
        /// </summary>
        private int _maxDocSupplementedInSecondPageDuplex;

        /// <summary>
        /// Número atual de nomes de prestadores de serviço dos demais CTes referneciados na primeira página (DUPLEX)
        /// </summary>
        private int _maxPrestSupplementedInFirstPageDuplex;

        /// <summary>
        /// Número atual de nomes de prestadores de serviço dos demais CTes referneciados na segunda página (DUPLEX)
        /// </summary>
        private int _maxPrestSupplementedInSecondPageDuplex;

        /// <summary>
        /// Mascara dos campos
        /// </summary>
        private IDictionary<string, MaskTypeEnum> _maskedFields = CTe300Mapper.MaskedFields;

        /// <summary>
        /// Campo que armazena o total de copias do documento adicional ou -1 se não foi preenchido
        /// </summary>
        private int _totalAddPrint = -1;

        /// <summary>
        /// Campo que armazena a quantidade de impressão que vem do documento adicional para ser usada na impressão
        /// </summary>
        private int _printNumberFromDadosAdic = -1;

        /// <summary>
        /// Campo que armazena o formulário base para a CTE
        /// </summary>
        private string _baseForm = string.Empty;

        /// <summary>
        /// Nome do formulario da primeira página
        /// </summary>
        private string _formularyNameFirstPage = string.Empty;

        /// <summary>
        /// Nome do formulario da segunda página
        /// </summary>
        private string _formularyNameSecondPage = string.Empty;

        #endregion // Propriedades

        #region Construtores

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="convertCodesToStr">Indica que deve ser feita a traducao dos codigos</param>
        public ConversionEngineCTe300(ILog log, bool convertCodesToStr)
        {
            // Every manager gets this engine and the same code-translation flag, so all sections
            // of the XMLData translate codes the same way.
            Log = log;
            _originalDocumentManager = new CTeOriginalDocumentManager300(this);
            _roadItensManager = new CTeRoadItemManager300(this);
            _dangerousProductsItensManager = new CTeDangerousProductsItemManager300(this);
            _wayWaterItensManager = new CTeWayWaterItemManager300(this);
            _multimoldaItensManager = new CTeMultimodalItemManager300(this);
            _globalManager = new CTeXmlDataManager300(this);

            _originalDocumentManager.ConvertCodesToString = convertCodesToStr;
            _roadItensManager.ConvertCodesToString = convertCodesToStr;
            _dangerousProductsItensManager.ConvertCodesToString = convertCodesToStr;
            _multimoldaItensManager.ConvertCodesToString = convertCodesToStr;
            _wayWaterItensManager.ConvertCodesToString = convertCodesToStr;
            _globalManager.ConvertCodesToString = convertCodesToStr;
        }

        #endregion // Construtores

        #region Métodos

        /// <summary>
        /// Executa a geração do XML DATA
        /// </summary>
        public override void Execute(AbstractXmlDataParameters convert)
        {
            // Execute rebuilds all per-run state: page counter, copy counts, additionals,
            // documents and base form. One instance can then convert several CTe files in turn.
            StringBuilder sbXMLData = new StringBuilder();

            // A parameter object of any other type makes _convert null, and the next line throws a
            // NullReferenceException.
            _convert = convert as CTeXmlDataParameters;

            // formatando os dados
            _formatFields = _convert.FormatFields == null ? throw new ArgumentException(@"Formatação de campo não está configurado na aba ""Impressão""", nameof(_convert.FormatFields)) : _convert.FormatFields.FormatFieldsCollection;

            // Zerando as variáveis usadas
            _currentPage = 0;
            // -1 means "not given". GetTotalPrint uses these sentinels to pick the copy count
            // source. Both must be reset before LoadGlodalDefinitions and LoadAdditionals fill
            // them again.
            _totalAddPrint = -1;
            _printNumberFromDadosAdic = -1;

            // Carregando os dados do XML
            _globalManager.Execute(convert.XmlDocument, _convert.IsAmbienteCentral);

            // The deserialized CTe must be loaded before LoadGlodalDefinitions, which reads ide
            // and infCTeNorm from it.
            _cteDataVO = _globalManager.CteInfCTeData;

            // Carregando as definiçõees globais
            LoadGlodalDefinitions();

            // Carrega os campos adicionais
            LoadAdditionals();
            // LoadAdditionals must run first. generateAdditionals reads the "normal" list it
            // builds, and the original document manager below receives the other, suffix-keyed
            // lists.
            generateAdditionals();

            // Only Normal and Substituto CTe get item sections. An Anulacao still gets form names
            // from SetFormularySettings but no document or modal items. A Complemento gets
            // neither.
            if (_cteType == CTeTypeEnum.Normal || _cteType == CTeTypeEnum.Substituto)
            {
                //  Carregando os documentos
                _originalDocumentManager.Execute(convert.XmlDocument, _additionals, _tpServ, _convert.HideRemDocuments);
                _multimoldaItensManager.Execute(convert.XmlDocument);

                // Only road, waterway and air have item managers here. Rail, pipeline and
                // multimodal pages carry only original documents and multimodal keys.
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
            }

            // Dados automaticos
            IntegrateAutomaticFields();

            //Carrega os documentos
            LoadDocuments();

            //monta o xmldata com o fomulario
            FormularyCTe formulary = (_contingency && _convert.ContingencyFormularyCTe?.Id > 0) ? _convert.ContingencyFormularyCTe : _convert.FormularyCTe;
            // LoadDocuments must run before this call, because MountXmlDataGroupAndFormulary
            // renders _otherDocuments and then clears it.
            MountXmlDataGroupAndFormulary(ref sbXMLData, ref formulary, _convert.Formulary);

            string xmlData = sbXMLData.ToString(); //Retorna o XMLData

            // Rateio ICMSOutraUF
            if (convert.Xml.IndexOf("infDoc", StringComparison.InvariantCultureIgnoreCase) > 0)
            {
                // String.Replace acts on every occurrence. Each formulary body in the output,
                // including copies and companion documents, gets the infDoc data before its
                // closing body tag. The match needs the line break that MapFormsRegister puts
                // after each register. A match at index 0 is not treated as a hit.
                xmlData = xmlData.Replace(Environment.NewLine + XMLBodyEnd, GetInfDocXmlDataCTe(convert.Xml) + Environment.NewLine + XMLBodyEnd);
            }

            // The CNPJ/CPF pruning runs on the finished text, so it sees the registers from the
            // global manager whatever their position.
            _convert.XmlData = ForEachPage(xmlData, VerifyCpnjCpf);
            // Cleared so a base form from one run's additional data does not rename the forms of
            // the next run.
            _baseForm = null;
        }

        /// <summary>
        /// Metodo criado para retirar do EP os registros que nao possuem valor e possuem a outra opção cnpj/cpf preenchida
        /// </summary>
        private string VerifyCpnjCpf(string xml)
        {
            // For each party (sender, shipper, receiver, recipient), if its CNPJ register has a
            // non-empty value, the matching CPF register is removed, along with the second CPFCNPJ
            // register when there is one.
            var list = new List<string>();
            list.Add("REM_CNPJ");
            list.Add("EXPED_CNPJ");
            list.Add("RECEB_CNPJ");
            list.Add("DEST_CNPJ");
            foreach (var cpnjCpf in list)
            {
                // Only the first occurrence of each attribute name on the page is checked. A
                // match at index 0 is ignored.
                int startRegister = xml.IndexOf(cpnjCpf);
                if (startRegister > 0)
                {

                    // 7 is the length of "<value>", so startRegister points at the first character
                    // of the value.
                    startRegister = xml.IndexOf("<value>", startRegister) + 7;
                    int endRegister = xml.IndexOf("</value>", startRegister);
                    // An empty CNPJ value leaves the CPF registers untouched, so the party keeps
                    // its CPF data.
                    if (!String.IsNullOrEmpty(xml.Substring(startRegister, endRegister - startRegister)))
                    {
                        //Remove o outro registro
                        startRegister =
                            xml.IndexOf("<register><attribute>" + cpnjCpf.Replace("CNPJ", "CPF") + "</attribute>");
                        if (startRegister != -1)
                        {
                            // 11 is the length of "</register>". The extra 2 in the Remove also
                            // drops the line break MapFormsRegister appends, two characters when
                            // Environment.NewLine is CR LF.
                            endRegister = xml.IndexOf("</register>", startRegister) + 11;
                            xml = xml.Remove(startRegister, endRegister - startRegister + 2);
                        }

                        startRegister =
                              xml.IndexOf("<register><attribute>" + cpnjCpf.Replace("CNPJ", "CPFCNPJ") + "</attribute>");
                        //Remove dois resgistros com o tipo CPFCNPJ
                        if (startRegister != -1)
                        {
                            // The search restarts after the first CPFCNPJ register. Only the
                            // second one is removed and the first is kept.
                            startRegister =
                                xml.IndexOf("<register><attribute>" + cpnjCpf.Replace("CNPJ", "CPFCNPJ") +
                                            "</attribute>", startRegister + 1);

                            if (startRegister != -1)
                            {
                                endRegister = xml.IndexOf("</register>", startRegister) + 11;
                                xml = xml.Remove(startRegister, endRegister - startRegister + 2);
                            }
                        }

                    }
                }
            }
            return xml;
        }

        /// <summary>
        /// Carrega os documentos que serão impressos
        /// </summary>
        private void LoadDocuments()
        {
            // The list is reused across runs, so it is emptied rather than replaced.
            if (_otherDocuments != null)
            {
                _otherDocuments.Clear();
            }
            else
            {
                _otherDocuments = new List<NFeDocument>();
            }

            // Expected layout: a root element, one element per companion document at depth 1, and
            // field elements at depth 2. A "formulario" field names the form, and "codigobarra"
            // holds campo, codigo and tipo in that order.
            if (!string.IsNullOrEmpty(_convert.DocumentsXml))
            {
                var doc = new StringReader(_convert.DocumentsXml);
                AdditionalField currentField = null;
                NFeDocument currentDocument = null;
                try
                {
                    using (var reader = XmlReader.Create(doc))
                    {
                        while (reader.Read())
                        {
                            // The root element and its end tag are skipped. Only document and
                            // field nodes are handled.
                            if (reader.Depth == 0)
                                continue;

                            switch (reader.NodeType)
                            {
                                case XmlNodeType.Element:
                                    if (reader.Depth == 1)
                                    {
                                        // Each depth-1 element starts a new document. It is added
                                        // to the list only when its end tag is read.
                                        currentDocument = new NFeDocument();
                                        continue;
                                    }
                                    if (reader.LocalName.Equals("codigobarra"))
                                    {
                                        var documentBarCode = new NFeDocumentoBarCode();

                                        // The three ReadElementString calls require campo, codigo
                                        // and tipo in exactly this order. Any other order throws
                                        // and is handled by the catch below.
                                        reader.ReadStartElement();
                                        documentBarCode.Field = reader.ReadElementString("campo");
                                        documentBarCode.BarCode = reader.ReadElementString("codigo");
                                        documentBarCode.Kind = reader.ReadElementString("tipo");
                                        reader.MoveToContent();

                                        currentDocument.BarCodes.Add(documentBarCode);
                                        continue;
                                    }
                                    currentField = new AdditionalField();
                                    currentField.Name = reader.LocalName;
                                    break;

                                case XmlNodeType.Text:
                                    // Text is assigned to the last field element opened. Mixed or
                                    // nested content would overwrite that field's value.
                                    currentField.Value = reader.Value.ReplaceCharactersInXML();
                                    break;

                                case XmlNodeType.EndElement:
                                    if (reader.Depth == 1)
                                    {
                                        _otherDocuments.Add(currentDocument);
                                    }
                                    else if (currentField.Name.Equals("formulario"))
                                    {
                                        currentDocument.Formulary = currentField.Value;
                                    }
                                    else
                                    {
                                        currentDocument.Additionals.Add(currentField);
                                    }

                                    break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // One malformed companion document discards all of them, so the CTe prints
                    // without companions instead of with only part of them. The error is logged
                    // with the CTe Id.
                    _otherDocuments.Clear();

                    var infCte = _convert.XmlDocument.FindElement("infCte", true);
                    var key = infCte != null ? infCte.FindAttribute("Id").ValueOrDefault() : string.Empty;
                    var message = "Problema ao ler as informações dos demais formulários no CTe: {0}.\nDados do formulário:\n{1}\nDetalhes do problema:\n{2}";
                    Log.ErrorFormat(message, key, _convert.DocumentsXml, ex.Message);
                }
            }
        }

        /// <summary>
        /// Recupera o formulario para imprimir os demais documentos com base na tag inicial
        /// </summary>
        /// <param name="formKey">tag inicial do formulário</param>
        /// <param name="formularies">Formulários</param>
        private FormularyDefault FindFormulary(string formKey, IList<FormularyDefault> formularies)
        {
            // Only forms marked RuntimeChoiced are candidates. The first one whose InitialTag
            // equals the key exactly (case-sensitive) wins, and null means none matched.
            FormularyDefault formulary = null;

            // Recuperando o formulario atraves da tag inicial
            foreach (var form in formularies)
            {
                if (form.RuntimeChoiced && form.InitialTag.Equals(formKey))
                {
                    formulary = form;
                    break;
                }
            }
            return formulary;
        }


        /// <summary>
        /// Metodo responsavel por imrpimir os documentos adicionais
        /// </summary>
        private void MountOtherDocuments(NFeDocument document, IList<FormularyDefault> formularies, List<FormularyXmlDataCache> allFormularies)
        {
            // A companion document with no matching form, or whose form is set not to print, is
            // logged and skipped. It never stops the CTe itself.
            FormularyDefault formulary = FindFormulary(document.Formulary, formularies);

            if (formulary == null)
            {
                string message = "Não foi possível imprimir o documento adicional para o job {0}, porque a tag inicial do formulário cadastrado no job não coincide com o valor '{1}' passado junto no CTe.";
                Log.ErrorFormat(message, _convert.JobName, document.Formulary);
                return;
            }

            if (_convert.VerifyNotPrintFormulary && formulary.NotPrint)
            {
                Log.ErrorFormat("Não será gerado XMLDATA do documento adicional para o job {0}, porque o formulário {1} cadastrado no job está configurado para não ser impresso", _convert.JobName, formulary.Path);
                return;
            }

            // Instanciando novo formulario
            var formularyXmlDataCache = new FormularyXmlDataCache();
            formularyXmlDataCache.Formulary = formulary;
            formularyXmlDataCache.XmlData = new StringBuilder();
            allFormularies.Add(formularyXmlDataCache);

            StringBuilder sbXmlData = formularyXmlDataCache.XmlData;

            sbXmlData.Append("<Formulary>");

            sbXmlData.Append("<XMLHead>");

            // B2B output always gets a single header entry. Otherwise the form's own TotalPrint
            // sets how many copies are listed.
            int totalprint = _convert.IsB2B ? 1 : formulary.TotalPrint;
            for (int i = 1; i <= totalprint; i++)
            {
                // Criando uma entrada no XMLHeader para cada tipo de formulario
                CreateFormularyEntry(
                    formulary,
                    ref sbXmlData,
                    GetDocumentUser(Path.GetFileName(_convert.FilePath)),
                    GetDocumentTitle(Path.GetFileName(_convert.FilePath)),
                    _contingency,
                    _convert.Printer?.Name,
                    _convert.Printer?.Driver?.Commands);
            }
            sbXmlData.Append("</XMLHead>");

            sbXmlData.Append(XMLBodyBegin);

            // Logotipo
            if (!string.IsNullOrWhiteSpace(_convert.LogoBase64Data))
            {
                // Companion document registers are prefixed "DOCUMENTO_" so they do not clash with
                // CTe field names. The global, additional and automatic CTe fields follow so the
                // companion form can also print them.
                MapFormsRegister("LOGOTIPO", _convert.LogoBase64Data, "LOGOTIPO", sbXmlData);
            }

            //Mapeando dos códigos de barra do documento
            foreach (var barCode in document.BarCodes)
            {
                MapFormsRegister("DOCUMENTO_" + barCode.Field, barCode.BarCode, barCode.Kind, sbXmlData);
            }

            // Mapeando os campos que entram no XMLData
            foreach (var field in document.Additionals)
            {
                MapFormsRegister("DOCUMENTO_" + field.Name, field.Value, sbXmlData);
            }

            // Campos globais
            sbXmlData.Append(_globalManager.XmlData);

            // Campos adicionais
            sbXmlData.Append(_xmlDataAdditional);

            // Campos automaticos
            sbXmlData.Append(_xmlDataAutomaticFields);

            // Encerrando o XML
            sbXmlData.Append(XMLBodyEnd);

            // Finalizando o formulário
            sbXmlData.Append(XMLFormularyEnd);
        }


        /// <summary>
        /// Monta o XMLData a partir do fomulario e dos dados provenientes do XML da CTe
        /// </summary>
        private void MountXmlDataGroupAndFormulary(ref StringBuilder sb, ref FormularyCTe formularyCTe, IList<FormularyDefault> formularies)
        {
            // Configura o culture para avaliacao do numero, sem alteração será de pt-BR
            // Essa instrução só funciona no nivel da thread atual ou seja necessita estar a nivel da thread geradora do XML DATA
            Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("pt-BR");
            // The pt-BR culture is set on the current thread. Number and date formatting done
            // later on this thread therefore uses comma decimals whatever the server culture is.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-BR");

            // Cache dos formularios para multiplos formularios
            List<FormularyXmlDataCache> allFormularies = new List<FormularyXmlDataCache>();

            //monta os formularios
            MountFormulariesXmlData(ref formularyCTe, allFormularies);
            // The observation split can add pages and so raise _currentPage. It runs before copies
            // and companion documents are appended, so only real CTe pages are split.
            SplitFieldXObs(allFormularies, formularyCTe);

            // Aleterar TotalPrint
            if (allFormularies.Count > 0 && !_convert.IsB2B && _convert.SequentialPrint)
            {
                //Recupera quantidade de impressão
                int totalprint = GetTotalPrint(allFormularies[0].FormularyCTe);
                if (totalprint > 1)
                {
                    List<FormularyXmlDataCache> newAllFormularies = new List<FormularyXmlDataCache>();
                    var index = 0;
                    foreach (var form in allFormularies)
                    {
                        // Extra copies are clones with InsertInCold set to 0, so only the first
                        // set is flagged for archiving. Example: 2 pages and totalprint 3 give 2 +
                        // 2×2 = 6 entries.
                        newAllFormularies.Add((FormularyXmlDataCache)form.Clone());
                        newAllFormularies[index].XmlData = newAllFormularies[index].XmlData.Replace("<InsertInCold>1</InsertInCold>",
                            "<InsertInCold>0</InsertInCold>");
                        index++;
                    }

                    // The copy set is appended totalprint − 1 times. The original pages count as
                    // the first copy.
                    for (int i = 1; i < totalprint; i++)
                    {
                        allFormularies.AddRange(newAllFormularies);
                    }
                }
            }

            // Cache dos XMLData dos demais documentos (nfe, nfce, cte, mdfe)
            foreach (var document in _otherDocuments)
            {
                // Companion documents come after all CTe pages and copies, so they print last.
                MountOtherDocuments(document, formularies, allFormularies);
            }

            // Realizando recalculo da ordem para todos os formularios inclusos

            for (int i = 0; i < allFormularies.Count; i++)
            {
                // Order is renumbered after every addition so it follows the final list position.
                allFormularies[i].Order = i;
            }

            sb.Append(XMLBegin);
            sb.Append(XMLDataFileBegin);

            // These are the job-level PJL commands, resolved with the caller's printer driver. The
            // per-form PJL data inside each Form entry is resolved separately.
            var pjlHeaderData = GetPrinterCommand(_convert.PjlHeader, _convert.Printer?.Driver?.Commands);
            var pjlFooterData = GetPrinterCommand(_convert.PjlFooter, _convert.Printer?.Driver?.Commands);

            // Grouped output wraps all formularies in one Groups element. Otherwise each formulary
            // gets its own Groups element with the same PJL data.
            if (_convert.Grouped)
            {
                sb.Append("<Groups pjlHeaderData='" + pjlHeaderData + "' pjlFooterData='" + pjlFooterData + "'>");
                foreach (var form in allFormularies)
                {
                    sb.Append(form.XmlData);
                }
                sb.Append(XMLGroupsEnd);
            }
            else
            {
                foreach (var form in allFormularies)
                {
                    sb.Append("<Groups pjlHeaderData='" + pjlHeaderData + "' pjlFooterData='" + pjlFooterData + "'>");
                    sb.Append(form.XmlData);
                    sb.Append(XMLGroupsEnd);
                }
            }

            foreach (var formulary in allFormularies)
            {
                // The per-form builders are emptied once copied into sb. Clones created above are
                // separate objects that must also be emptied.
                formulary.XmlData.Length = 0;
            }

            // File-level closing tag. It must come after every Groups element and before the
            // page-total replacement, which scans the whole text.
            sb.Append(XMLDataFileEnd);

            // Finalizando
            string filledTotalPagesConst = string.Format(TotalPagesFilledConst, _currentPage);
            // The total is known only now. The observation split may have added pages after the
            // first were rendered. Copies and companion documents do not raise _currentPage.
            sb.Replace(TotalPagesEmptyConst, filledTotalPagesConst);

            allFormularies.Clear();
            _otherDocuments.Clear();
        }

        /// <summary>
        /// Método para separar o campo de Obs original do CTe em vários campos, se necessário.
        /// </summary>
        private void SplitFieldXObs(List<FormularyXmlDataCache> allFormularies, JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyCTe formulary)
        {
            //Verifica se configurou a quantidade de caracteres por linha em PrintConfig. Se ela for <= 0
            //o método vai pra fora sem fazer nada. Se for > 0 ele vai copiar esse valor em tamanhoMaximo
            var tamanhoMaximo = 0;
            // COMPL_XOBS is split into word-wrapped pieces of at most tamanhoMaximo characters,
            // one piece per CTe page. Extra pages are created when pieces outnumber pages.
            var strComplxObs = "";
            var flag = true;
            tamanhoMaximo = _convert.InfCteComplxObsPrintBreaker;
            // A value of zero or less in PrintConfig turns the split off, and the full observation
            // stays on every page.
            if (tamanhoMaximo > 0)
            {
                //Recupera o campo COMPL_XOBS do XmlData
                foreach (XElement element in XDocument.Parse(allFormularies[0].XmlData.ToString()).FindElements("register"))
                {
                    if (element.FindChild("attribute").Value == "COMPL_XOBS")
                    {
                        string rawXmlData = allFormularies[0].XmlData.ToString();
                        int rawStart = rawXmlData.IndexOf("<value>", rawXmlData.IndexOf("<attribute>COMPL_XOBS</attribute>")) + 7;
                        strComplxObs = rawXmlData.Substring(rawStart, rawXmlData.IndexOf("</value>", rawStart) - rawStart);
                        break;
                    }
                }
                //Se o tamanho da string for menor que o tamanho máximo permitido por linha então mantém o valor apenas no primeiro XmlData
                if (strComplxObs.Length <= tamanhoMaximo)
                {
                    foreach (var Item in allFormularies)
                    {
                        if(flag)
                        {
                            flag = false;
                            continue;
                        }
                        // The replacement matches the value text anywhere in the page. Another
                        // register with the same value would also be emptied.
                        Item.XmlData = Item.XmlData.Replace("<value>" + strComplxObs + "</value>", "<value></value>");
                    }
                }
                else
                {
                    //Pega o campo vindo na tag cpl, ou seja, o campo XOBS
                    string[] campoXObsOriginalSplited = strComplxObs.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    string campoXObs = "";
                    List<string> splitedFakeXObs = new List<string>();

                    //cria uma lista de string com cada valor. Esse valor vai ser o conteúdo do COMPL_XOBS nas folhas adicionais
                    foreach (var item in campoXObsOriginalSplited)
                    {
                        // Example with tamanhoMaximo 10 and "aaa bbbb cc dddd": "aaa " (4), then
                        // "aaa bbbb " (9), then "cc" would reach 11, so a new piece starts. The
                        // result is "aaa bbbb " and "cc dddd ". Each piece keeps a trailing space.
                        if (!string.IsNullOrEmpty(item) && campoXObs.Length + item.Length <= tamanhoMaximo)
                        {
                            campoXObs = campoXObs + item + " ";
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(campoXObs))
                            {
                                splitedFakeXObs.Add(campoXObs);
                            }
                            // A single word longer than the limit becomes its own piece and is not
                            // cut.
                            campoXObs = item + " ";
                        }
                    }
                    if (!string.IsNullOrEmpty(campoXObs))
                    {
                        splitedFakeXObs.Add(campoXObs);
                    }
                    //Cria folhas novas caso o tamanho do COMPL_XOBS seja maior que a quantidade de caractere escolhida
                    for (int i = 0; i <= splitedFakeXObs.Count; i++)
                    {
                        if (i > allFormularies.Count && !string.IsNullOrEmpty(_formularyNameSecondPage))
                        {
                            MountFormulariesXmlData(ref formulary, allFormularies);
                        }
                    }
                    for (int i = 0; i < allFormularies.Count; i++)
                    {
                        if (i < splitedFakeXObs.Count)
                        {
                            // Page i gets piece i. Pages beyond the last piece get an empty
                            // observation.
                            allFormularies[i].XmlData = allFormularies[i].XmlData.Replace("<value>" + strComplxObs + "</value>", "<value>" + splitedFakeXObs[i] + "</value>");
                        }
                        else
                        {
                            allFormularies[i].XmlData = allFormularies[i].XmlData.Replace("<value>" + strComplxObs + "</value>", "<value></value>");
                        }
                    }
                }
            }   
        }

        /// <summary>
        /// Monta os formulários para gerar o xml data 
        /// Permite multiplos formularios caso exista quantidade de itens suficientes nos documentos originários
        /// </summary>
        private void MountFormulariesXmlData(ref FormularyCTe formularyCTe, List<FormularyXmlDataCache> allFormularies)
        {
            // Instanciando novo formulario
            var newFormulario = new FormularyXmlDataCache();
            newFormulario.FormularyCTe = formularyCTe;
            newFormulario.XmlData = new StringBuilder();
            allFormularies.Add(newFormulario);

            // Montando o formulario
            bool multiForm = MountCTeXmlDataFormulary(ref newFormulario.XmlData, formularyCTe);

            // Caso necessite de multiplos formularios e esteja preenchido o nome do formulario
            if (multiForm && !string.IsNullOrEmpty(_formularyNameSecondPage))
            {
                MountFormulariesXmlData(ref formularyCTe, allFormularies);
            }
        }

        /// <summary>
        /// Montagem do XMLData a partir do fomulario, do arquivo XML da CTe
        /// </summary>
        /// <returns>Retorna se atingiu o limite de itens</returns>
        private bool MountCTeXmlDataFormulary(ref StringBuilder sb, FormularyCTe formulary)
        {
            // The counter is raised first, so the first call builds page 1 with first-page limits
            // and every later call uses second-page limits.
            _currentPage++;

            // Inicio da tag do formulario
            sb.Append("<Formulary>");

            // Montando a tag de cabeçalho do XML - Inicio
            sb.Append("<XMLHead>");

            int totalprint = 0;

            // With sequential printing the copies are made later by cloning whole page sets, so
            // only one header entry is written here.
            if (_convert.SequentialPrint || _convert.IsB2B)
            {
                totalprint = 1;
            }
            else
            {
                totalprint = GetTotalPrint(formulary);
            }

            // Outside sequential printing each copy is one Form entry in the header of the same
            // page.
            for (int i = 1; i <= totalprint; i++)
            {
                // Criando uma entrada no XMLHeader para cada tipo de formulario
                CreateFormularyEntry(
                    formulary,
                    ref sb,
                    GetDocumentUser(Path.GetFileName(_convert.FilePath)),
                    GetDocumentTitle(Path.GetFileName(_convert.FilePath)),
                    _contingency,
                    _convert.Printer?.Name,
                    _convert.Printer?.Driver?.Commands);
            }

            // Montando a tag de cabeçalho do XML - Fim
            sb.Append("</XMLHead>");

            // Criando novo StringBuilder para inserir as informações adicionais no topo do XML
            StringBuilder sbXmlDataTop = new StringBuilder();

            // Abrindo a tag de resgistros
            sbXmlDataTop.Append(XMLBodyBegin);

            // Inserindo os campos de paginação
            MapFormsRegister("IDE_TOTALPAGES", "{IDE_TOTALPAGES}", sbXmlDataTop);
            MapFormsRegister("IDE_CURRENTPAGE", _currentPage.ToString(), sbXmlDataTop);

            // Inserindo os campos do global e adicionais
            sbXmlDataTop.Append(_globalManager.XmlData);
            // Global and "normal" additional fields are repeated on every page, so each page is
            // complete on its own.
            sbXmlDataTop.Append(_xmlDataAdditional);

            // Logotipo
            if (!string.IsNullOrWhiteSpace(_convert.LogoBase64Data))
            {
                MapFormsRegister("LOGOTIPO", _convert.LogoBase64Data, "LOGOTIPO", sbXmlDataTop);
            }

            bool importDocOriginITens = false;
            bool importDocSupplementedItens = false;
            bool importRemovalITens = false;
            bool importDangerousProductsItens = false;
            bool importRailRoadItens = false;
            bool importWayWaterItens = false;
            bool importMultimodalCh = false;

            #region Campos padrões da CTe

            if (_cteType == CTeTypeEnum.Normal || _cteType == CTeTypeEnum.Substituto)
            {
                int maxItemsDocOrigin = _currentPage == 1 ? _maxItemsInFirstPage : _maxItemsInSecondPage;
                int maxItemsDocOriginDuplex = _currentPage == 1 ? _maxItemsInFirstPageDuplex : _maxItemsInSecondPageDuplex;
                // Each manager continues from where the previous page stopped. True means items
                // remain, and another page is needed.
                importDocOriginITens = _originalDocumentManager.GenerateXmlData(maxItemsDocOrigin, sbXmlDataTop, maxItemsDocOriginDuplex);

                int maxCHMultimodal = _currentPage == 1 ? _maxChMultimodalInFirstPage : _maxChMultimodalInSecondPage;
                int maxCHMultimodalDuplex = _currentPage == 1 ? _maxChMultimodalInFirstPageDuplex : _maxChMultimodalInSecondPageDuplex;
                importMultimodalCh = _multimoldaItensManager.GenerateXmlData(maxCHMultimodal, sbXmlDataTop, maxCHMultimodalDuplex, _cteDataVO);

                if (_modalType == ModalTypeEnum.Road)
                {
                    int maxNewVehicles = _currentPage == 1 ? _maxNewVehiclesInFirstPage : _maxNewVehiclesInSecondPage;
                    int maxNewVehiclesDuplex = _currentPage == 1 ? _maxNewVehiclesInFirstPageDuplex : _maxNewVehiclesInSecondPageDuplex;
                    importRemovalITens = _roadItensManager.GenerateXmlData(maxNewVehicles, sbXmlDataTop, maxNewVehiclesDuplex);
                }

                if (_modalType == ModalTypeEnum.WayWater)
                {
                    int maxContainersItems = _currentPage == 1 ? _maxWayWaterInFirstPage : _maxWayWaterInSecondPage;
                    int maxContainersItemsDuplex = _currentPage == 1 ? _maxWayWaterInFirstPageDuplex : _maxWayWaterInSecondPageDuplex;
                    importWayWaterItens = _wayWaterItensManager.GenerateXmlData(maxContainersItems, sbXmlDataTop, maxContainersItemsDuplex, _cteDataVO);
                }

                if (_modalType == ModalTypeEnum.PlaneRoad)
                {
                    int maxDangerousProductsItems = _currentPage == 1 ? _maxDangerousProductsInFirstPage : _maxDangerousProductsInSecondPage;
                    int maxDangerousProductsItemsDuplex = _currentPage == 1 ? _maxDangerousProductsInFirstPageDuplex : _maxDangerousProductsInSecondPageDuplex;
                    importDangerousProductsItens = _dangerousProductsItensManager.GenerateXmlData(maxDangerousProductsItems, sbXmlDataTop, maxDangerousProductsItemsDuplex);
                }
            }

            #endregion

            // Campos automaticos
            sbXmlDataTop.Append(_xmlDataAutomaticFields);

            // Encerrando o XMLBody
            sbXmlDataTop.Append(XMLBodyEnd);

            // Concatenando o campo na sb principal
            sb.Append(sbXmlDataTop);

            // Encerrando a tag XMLFormulary
            sb.Append(XMLFormularyEnd);

            // Any section with items left forces another page.
            return importDocOriginITens ||
                   importDocSupplementedItens ||
                   importRemovalITens ||
                   importDangerousProductsItens ||
                   importRailRoadItens ||
                   importWayWaterItens ||
                   importMultimodalCh;
        }

        /// <summary>
        /// Copy count precedence: PrintNumber from additional data, then DADOSADIC_totalImpressoes,
        /// then the job's TotalPrint. FSDA contingency replaces only the job value. EPEC replaces
        /// everything except PrintNumber.
        /// </summary>
        private int GetTotalPrint(FormularyCTe formulary)
        {
            int totalprint;
            if (_printNumberFromDadosAdic == -1)
            {
                totalprint = _totalAddPrint == -1 ? _convert.TotalPrint : _totalAddPrint;
            }
            else
            {
                totalprint = _printNumberFromDadosAdic;
            }


            // tpEmis 4 sets both _contingency and _isEPEC. For EPEC this FSDA value is always
            // overwritten by the block below.
            if (_printNumberFromDadosAdic == -1 && _totalAddPrint == -1 && _contingency)
            {
                //Contingencia FSDA
                totalprint = _convert.ContingencyFSDATotalPrint;
            }
            if (_printNumberFromDadosAdic == -1 && _isEPEC)
            {
                // A per-form contingency copy count above zero takes priority over the general
                // EPEC setting.
                if (formulary.ContingencyCopiesQuantity > 0)
                {
                    //Usa o que esta preenchido na tela do JOB pois foi parametrizado
                    totalprint = formulary.ContingencyCopiesQuantity;
                }
                else
                {
                    //Contingencia EPEC
                    totalprint = _convert.ContingencyGeneralEPECTotalPrint;
                }
            }

            return totalprint;
        }

        /// <summary>
        /// Cria as linhas das definições dos formularios
        /// </summary>
        public void CreateFormularyEntry(
            FormularyCTe formulary,
            ref StringBuilder sbXml,
            string documentUser,
            string documentTitle,
            bool inContingency,
            string convertPrinterName,
            List<DriverCommand> commands)
        {
            // The contingency printer is used when the CTe is in contingency. A printer name
            // passed by the caller overrides both and keeps the commands passed with it.
            var printer = inContingency ? _convert.PrinterContingencyCTe?.Name : _convert.PrinterCTe?.Name;
            if (!string.IsNullOrWhiteSpace(convertPrinterName))
            {
                printer = convertPrinterName;
            }
            else
            {
                // Without a caller printer, the commands come from the same CTe printer that was
                // chosen, so RawData and PJL match that printer's driver.
                commands = inContingency ? _convert.PrinterContingencyCTe?.Driver?.Commands : _convert.PrinterCTe?.Driver?.Commands;
            }

            var rawData = inContingency ? _convert.RawDataContingency : _convert.RawData;
            rawData = GetPrinterCommand(rawData, commands);
            var pjlHeaderData = GetPrinterCommand(_convert.PjlHeaderCTe, commands);
            var pjlFooterData = GetPrinterCommand(_convert.PjlFooterCTe, commands);
            // The form name depends on the page being built. Page 1 uses the first-page form and
            // every later page uses the second-page form.
            var nameFormul = _currentPage == 1 ? _formularyNameFirstPage : _formularyNameSecondPage;
            var formPath = ValidateFormularyName(Path.GetFileNameWithoutExtension(nameFormul));

            sbXml.Append($"<Form name=\"{formPath}\">");
            sbXml.Append($"<PrinterName>{printer}</PrinterName>");
            sbXml.Append($"<RawData>{rawData}</RawData>");
            // CTe pages are always flagged for archiving and as a document print. Sequential
            // copies later flip InsertInCold to 0.
            sbXml.Append($"<InsertInCold>1</InsertInCold>");
            sbXml.Append($"<IsDanfe>1</IsDanfe>");
            sbXml.Append($"<DocumentUser>{documentUser}</DocumentUser>");
            sbXml.Append($"<DocumentTitle>{documentTitle}</DocumentTitle>");
            sbXml.Append($"<pjlHeaderData>{pjlHeaderData}</pjlHeaderData>");
            sbXml.Append($"<pjlFooterData>{pjlFooterData}</pjlFooterData>");

            if (!string.IsNullOrEmpty(_convert.WaterMark))
            {
                sbXml.Append($"<WaterMark>{_convert.WaterMark}</WaterMark>");
            }

            sbXml.Append(FillAutomaticFields(formulary.Config.AutomaticFields));

            sbXml.Append("</Form>");
        }

        /// <summary>
        /// Overload que permite passar um FormularyDefault
        /// </summary>
        public void CreateFormularyEntry(
            FormularyDefault formulary,
            ref StringBuilder sbXml,
            string documentUser,
            string documentTitle,
            bool inContingency,
            string convertPrinterName,
            List<DriverCommand> commands)
        {
            // Companion documents use the printers set on their own form, not the CTe printers.
            var printer = inContingency ? formulary.PrinterContingency?.Name : formulary.Printer?.Name;
            if (!string.IsNullOrWhiteSpace(convertPrinterName))
            {
                printer = convertPrinterName;
            }
            else
            {
                commands = inContingency ? formulary.PrinterContingency?.Driver?.Commands : formulary.Printer?.Driver?.Commands;
            }

            // Caso não tenha contigencia nem impressora padrão insere a impressora e os comandos de contigencia
            if (commands == null)
            {
                printer = formulary.Printer?.Name;
                commands = formulary.Printer?.Driver?.Commands;
            }

            var rawData = inContingency ? formulary.RawDataContingency : formulary.RawData;
            rawData = GetPrinterCommand(rawData, commands);
            var pjlHeaderData = GetPrinterCommand(formulary.PjlHeaderData, commands);
            var pjlFooterData = GetPrinterCommand(formulary.PjlFooterData, commands);
            var formPath = ValidateFormularyName(Path.GetFileNameWithoutExtension(formulary.Path));

            sbXml.Append($"<Form name=\"{formPath}\">");
            sbXml.Append($"<PrinterName>{printer}</PrinterName>");
            sbXml.Append($"<RawData>{rawData}</RawData>");
            sbXml.Append($"<InsertInCold>{(formulary.InsertInCold ? "1" : "0")}</InsertInCold>");
            sbXml.Append($"<IsDanfe>{(formulary.IsDanfe ? "1" : "0")}</IsDanfe>");
            sbXml.Append($"<DocumentUser>{documentUser}</DocumentUser>");
            sbXml.Append($"<DocumentTitle>{documentTitle}</DocumentTitle>");
            sbXml.Append($"<pjlHeaderData>{pjlHeaderData}</pjlHeaderData>");
            sbXml.Append($"<pjlFooterData>{pjlFooterData}</pjlFooterData>");

            sbXml.Append(FillAutomaticFields(formulary.AutomaticFields));

            sbXml.Append("</Form>");
        }

        /// <summary>
        /// Procura no nome do formulário um trecho entre colchetes
        /// </summary>
        /// <param name="formPath">Caminho do form</param>
        /// <returns>caso exista o trecho troca ele pelo formulario base selecionado nos dados adicionais, caso contrario retorna o valor de formPath</returns>
        private string ValidateFormularyName(string formPath)
        {
            // Names without both brackets, or runs with no BaseForm, are used as they are.
            if (!formPath.Contains("[") ||
                !formPath.Contains("]") ||
                string.IsNullOrEmpty(_baseForm))
            {
                return formPath;
            }

            // The greedy pattern replaces everything from the first "[" to the last "]". Example:
            // "DACTE_[A]" with BaseForm "X" gives "DACTE_X".
            Regex regex = new Regex("(\\[.*\\])");
            return regex.Replace(formPath, _baseForm);
        }

        /// <summary>
        /// Inserir o resultado da execução da Query no XMLData
        /// </summary>
        private void IntegrateAutomaticFields()
        {
            StringBuilder sbResult = new StringBuilder();
            foreach (var field in _convert.AutomaticFields)
            {
                MapFormsRegister(field.Name, field.Value, sbResult);
            }
            // Character replacement runs on the whole built text, tags included, not on each
            // value.
            _xmlDataAutomaticFields = sbResult.ToString().ReplaceCharactersInXML();
        }

        /// <summary>
        /// Gera o XMLDATA dos campos Adicionais do XML de Dados da Nota Fiscal
        /// </summary>
        private void generateAdditionals()
        {
            // Montando campos adicionais
            _xmlDataAdditional = string.Empty;

            // With no additional data the string stays empty, so pages receive no additional
            // registers.
            if (_additionals == null)
            {
                return;
            }

            List<AdditionalField> listAdditionalCTe;
            // Only fields without a page suffix are rendered here. Suffix-keyed lists are handed
            // to the original document manager.
            if (_additionals.TryGetValue(NormalAdditional, out listAdditionalCTe))
            {
                StringBuilder sbAdditionals = new StringBuilder();
                foreach (var field in listAdditionalCTe)
                {
                    MapFormsRegister(field.Name, field.Value, field.DataType, sbAdditionals);
                }
                _xmlDataAdditional = sbAdditionals.ToString();
            }
        }

        /// <summary>
        /// Carregar os campos adicionais para todos os formularios
        /// </summary>
        public void LoadAdditionals()
        {
            if (_additionals != null)
                _additionals.Clear();
            else
                _additionals = new Dictionary<string, List<AdditionalField>>();

            // These flags track position inside a dadosAdicCodigoBarra block, whose children
            // campo, codigo and tipo give the field name, value and data type of one bar code
            // field.
            bool dadosAdicCodigoBarra = false;
            bool campo = false;
            bool codigo = false;
            bool tipo = false;

            if (!string.IsNullOrEmpty(_convert.AddDataXml))
            {
                using (XmlReader reader = XmlReader.Create(new StringReader(_convert.AddDataXml)))
                {
                    AdditionalField field = null;
                    while (reader.Read())
                    {
                        if (reader.Depth == 0)
                            continue;
                        switch (reader.NodeType)
                        {
                            case XmlNodeType.Element:
                                // A bar code block produces one field. Its name comes from the
                                // text of campo, not from an element name.
                                if (reader.LocalName == "dadosAdicCodigoBarra")
                                {
                                    dadosAdicCodigoBarra = true;
                                    field = new AdditionalField();
                                    break;
                                }

                                if (dadosAdicCodigoBarra)
                                {
                                    switch (reader.LocalName)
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
                                    field = new AdditionalField();
                                    // Plain elements become fields named "DADOSADIC_" plus the
                                    // element name.
                                    field.Name = "DADOSADIC_" + reader.LocalName;
                                }
                                break;

                            case XmlNodeType.Text:
                                if (dadosAdicCodigoBarra)
                                {
                                    if (campo)
                                        field.Name = "DADOSADIC_" + reader.Value.ReplaceCharactersInXML();
                                    else if (codigo)
                                        field.Value = reader.Value.ReplaceCharactersInXML();
                                    else if (tipo)
                                        field.DataType = reader.Value.ReplaceCharactersInXML();
                                }
                                else
                                {
                                    field.Value = reader.Value.ReplaceCharactersInXML();
                                }
                                break;

                            // The bar code block's own end tag clears the flag first, so the else
                            // branch below stores the finished bar code field.
                            case XmlNodeType.EndElement:
                                if (reader.LocalName == "dadosAdicCodigoBarra")
                                    dadosAdicCodigoBarra = false;

                                if (dadosAdicCodigoBarra)
                                {
                                    switch (reader.LocalName)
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
                                    // A name with a dot but without "_INF." is keyed by the text
                                    // after the first dot, padded to five digits. Example:
                                    // "DADOSADIC_item.12" goes to key "00012". All other names go
                                    // to "normal".
                                    var indexPrefix = NormalAdditional;
                                    var indexOf = field.Name.IndexOf(".");
                                    var indexOfInf = field.Name.IndexOf("_INF.");
                                    if (indexOf != -1 && indexOfInf == -1)
                                    {
                                        indexPrefix = field.Name.Substring(++indexOf);
                                        indexPrefix = indexPrefix.PadLeft(5, '0');
                                    }
                                    else if (field.Name.Equals("DADOSADIC_totalImpressoes"))
                                    {
                                        // An empty value keeps the current count. An unparsable
                                        // value resets it to -1, and TryParse has already written
                                        // 0 by then.
                                        if (!string.IsNullOrEmpty(field.Value) && !int.TryParse(field.Value, out _totalAddPrint))
                                        {
                                            _totalAddPrint = -1;
                                        }
                                    }

                                    List<AdditionalField> listFieldsAdditional;
                                    if (!_additionals.TryGetValue(indexPrefix, out listFieldsAdditional))
                                    {
                                        listFieldsAdditional = new List<AdditionalField>();
                                        _additionals[indexPrefix] = listFieldsAdditional;
                                    }

                                    // The value is converted just before storing, after the name
                                    // has been used for routing.
                                    field.Value = UpdateCaractereHtmlFromDataAdditional(field.Value);
                                    listFieldsAdditional.Add(field);
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Must run after the global manager loads _cteDataVO and before any page is built, since
        /// it sets the modal, type, form names and limits.
        /// </summary>
        private void LoadGlodalDefinitions()
        {
            // Contingencia
            _contingency = _cteDataVO.ide.tpEmis.Equals("4") || _cteDataVO.ide.tpEmis.Equals("5");
            _isEPEC = _cteDataVO.ide.tpEmis.Equals("4");

            // Modal
            _modalType = GetModalType();

            if (_modalType == ModalTypeEnum.Road)
            {
                _roadModality = GetRoadModality();
            }
            else if (_modalType == ModalTypeEnum.PlaneRoad)
            {
                _planeModality = GetPlaneModality();
            }

            // Tipo da CTe
            _cteType = (CTeTypeEnum)Convert.ToInt32(_cteDataVO.ide.tpCTe);

            _tpServ = (CTeTpServEnum)Convert.ToInt32(_cteDataVO.ide.tpServ);

            // Formularios da CTe
            SetFormularySettings();

            // Formulario Base no CTe
            if (!string.IsNullOrEmpty(_convert.AddDataXml))
            {
                // Leitura dos Dados Adicionais - BaseForm
                if (_convert.AddDataXml.Contains("<PrintNumber>") || _convert.AddDataXml.Contains("<BaseForm>"))
                {
                    XDocument xmlAddDatadoc = XDocument.Parse(_convert.AddDataXml);

                    string printNumber = xmlAddDatadoc.FindElement("PrintNumber").ValueOrDefault();
                    if (!string.IsNullOrWhiteSpace(printNumber))
                    {
                        // Values below 1 mean "not given". Non-numeric text makes Convert.ToInt32
                        // throw.
                        _printNumberFromDadosAdic = Convert.ToInt32(printNumber) < 1 ? -1 : Convert.ToInt32(printNumber);
                    }

                    string baseForm = xmlAddDatadoc.FindElement("BaseForm").ValueOrDefault();
                    if (!string.IsNullOrWhiteSpace(baseForm))
                    {
                        _baseForm = baseForm;
                    }
                    else
                    {
                        // O formulário base padrão passado no EP caso passado outro na sequencia o valor será resetado
                        _baseForm = null;
                    }
                }
            }
        }

        private PlaneModalityEnum GetPlaneModality()
        {
            var planeModality = PlaneModalityEnum.Air;

            // Caso a CTe não tiver a tag <infCTeNorm> significa que o cte não é normal (ex.: anulação)
            if (_cteDataVO.infCTeNorm == null)
            {
                return planeModality;
            }

            // Any dangerous product entry switches to the dangerous goods form.
            if (_cteDataVO.infCTeNorm.infModal.aereo.peri.Count > 0)
            {
                planeModality = PlaneModalityEnum.Dangerous;
            }

            return planeModality;
        }

        /// <summary>
        /// Obter o modal de transporte
        /// </summary>
        public ModalTypeEnum GetModalType()
        {
            // Modal codes: 01 road, 02 air, 03 waterway, 04 rail, 05 pipeline, 06 multimodal. Any
            // other code is Unknown, which gets no form names in SetFormularySettings.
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

        public RoadModalityCTe300Enum GetRoadModality()
        {
            var roadModality = RoadModalityCTe300Enum.Burden;

            // Caso a CTe não tiver a tag <infCTeNorm> significa que o cte não é normal (ex.: anulação)
            if (_cteDataVO.infCTeNorm == null)
            {
                return roadModality;
            }

            // Any new vehicle entry switches to the new vehicles form. Otherwise the cargo form is
            // used.
            if (_cteDataVO.infCTeNorm.veicNovos.Count > 0)
            {
                roadModality = RoadModalityCTe300Enum.NewVehicles;
            }

            return roadModality;
        }

        /// <summary>
        /// Determina os nomes dos formulários por modal e tipo da CTe
        /// </summary>
        private void SetFormularySettings()
        {
            // Determinando qual o formulario esta em uso (Contigencia)
            FormularyCTe formulary = _contingency && _convert.ContingencyFormularyCTe?.Id > 0
                                     ? _convert.ContingencyFormularyCTe
                                     : _convert.FormularyCTe;

            switch (_cteType)
            {
                case CTeTypeEnum.Normal:
                case CTeTypeEnum.Anulacao:
                case CTeTypeEnum.Substituto:
                    switch (_modalType)
                    {
                        case ModalTypeEnum.Road:
                            // The generic road names are set first. The 3.00 cargo or new vehicles
                            // section below overrides them only where its own names are filled.
                            _formularyNameFirstPage = formulary.RoadModal.FileNameFirstPage ?? string.Empty;
                            _formularyNameSecondPage = formulary.RoadModal.FileNameSecondPage;
                            _maxItemsInSecondPage = formulary.RoadModal.DocOriginNumberItemsSecondPage;
                            _maxItemsInSecondPageDuplex = formulary.RoadModal.DocOriginNumberItemsSecondPageDuplex;

                            switch (_roadModality)
                            {
                                case RoadModalityCTe300Enum.Burden:
                                    if (string.IsNullOrEmpty(formulary.RoadModal300.Burden.FileNameFirstPage) &&
                                        string.IsNullOrEmpty(formulary.RoadModal300.Burden.FileNameSecondPage))
                                        throw new Exception("Formulario Carga 3.00 não cadastrado");

                                    if (!string.IsNullOrEmpty(formulary.RoadModal300.Burden.FileNameFirstPage))
                                        _formularyNameFirstPage = formulary.RoadModal300.Burden.FileNameFirstPage;

                                    if (!string.IsNullOrEmpty(formulary.RoadModal300.Burden.FileNameSecondPage))
                                    {
                                        _maxItemsInSecondPage = formulary.RoadModal300.Burden.DocOriginNumberItemsSecondPage;
                                        _maxItemsInSecondPageDuplex = formulary.RoadModal300.Burden.DocOriginNumberItemsSecondPageDuplex;
                                        _formularyNameSecondPage = formulary.RoadModal300.Burden.FileNameSecondPage;
                                    }

                                    // First-page limits always come from the 3.00 section.
                                    // Second-page limits change only when that section has its own
                                    // second-page form.
                                    _maxItemsInFirstPage = formulary.RoadModal300.Burden.DocOriginNumberItemsFirstPage;
                                    _maxItemsInFirstPageDuplex = formulary.RoadModal300.Burden.DocOriginNumberItemsFirstPageDuplex;
                                    break;

                                case RoadModalityCTe300Enum.NewVehicles:
                                    if (string.IsNullOrEmpty(formulary.RoadModal300.NewVehicles.FileNameFirstPage) &&
                                        string.IsNullOrEmpty(formulary.RoadModal300.NewVehicles.FileNameSecondPage))
                                        throw new Exception("Formulario 3.00 Veículos Novos não cadastrado");

                                    if (!string.IsNullOrEmpty(formulary.RoadModal300.NewVehicles.FileNameFirstPage))
                                        _formularyNameFirstPage = formulary.RoadModal300.NewVehicles.FileNameFirstPage;

                                    if (!string.IsNullOrEmpty(formulary.RoadModal300.NewVehicles.FileNameSecondPage))
                                    {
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
                            break;

                        case ModalTypeEnum.RailRoad:
                            if (string.IsNullOrEmpty(formulary.RailRoadModal.FileNameFirstPage) &&
                                string.IsNullOrEmpty(formulary.RailRoadModal.FileNameSecondPage))
                                throw new Exception("Formulario 3.00 Ferroviário não cadastrado");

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
                            break;

                        case ModalTypeEnum.WaySewer:
                            if (string.IsNullOrEmpty(formulary.WaySewerModal.FileNameFirstPage) &&
                                string.IsNullOrEmpty(formulary.WaySewerModal.FileNameSecondPage))
                                throw new Exception("Formulario 3.00 Dutoviário não cadastrado");

                            _formularyNameFirstPage = formulary.WaySewerModal.FileNameFirstPage;
                            _formularyNameSecondPage = formulary.WaySewerModal.FileNameSecondPage;
                            _maxItemsInFirstPage = formulary.WaySewerModal.DocOriginNumberItemsFirstPage;
                            _maxItemsInFirstPageDuplex = formulary.WaySewerModal.DocOriginNumberItemsFirstPageDuplex;
                            _maxItemsInSecondPage = formulary.WaySewerModal.DocOriginNumberItemsSecondPage;
                            _maxItemsInSecondPageDuplex = formulary.WaySewerModal.DocOriginNumberItemsSecondPageDuplex;
                            break;

                        case ModalTypeEnum.PlaneRoad:
                            _formularyNameFirstPage = formulary.PlaneRoadModal.FileNameFirstPage ?? string.Empty;
                            _formularyNameSecondPage = formulary.PlaneRoadModal.FileNameSecondPage;
                            _maxItemsInSecondPage = formulary.PlaneRoadModal.DocOriginNumberItemsSecondPage;
                            _maxItemsInSecondPageDuplex = formulary.PlaneRoadModal.DocOriginNumberItemsSecondPageDuplex;
                            switch (_planeModality)
                            {
                                case PlaneModalityEnum.Air:
                                    if (string.IsNullOrEmpty(formulary.PlaneRoadModal.FileNameFirstPage) &&
                                        string.IsNullOrEmpty(formulary.PlaneRoadModal.FileNameSecondPage))
                                        throw new Exception("Formulario 3.00 Aeroviário não cadastrado");

                                    if (!string.IsNullOrEmpty(formulary.PlaneRoadModal.FileNameFirstPage))
                                        _formularyNameFirstPage = formulary.PlaneRoadModal.FileNameFirstPage;

                                    if (!string.IsNullOrEmpty(formulary.PlaneRoadModal.FileNameSecondPage))
                                    {
                                        _maxItemsInSecondPage = formulary.PlaneRoadModal.DocOriginNumberItemsSecondPage;
                                        _maxItemsInSecondPageDuplex = formulary.PlaneRoadModal.DocOriginNumberItemsSecondPageDuplex;
                                        _formularyNameSecondPage = formulary.PlaneRoadModal.FileNameSecondPage;
                                    }

                                    _maxItemsInFirstPage = formulary.PlaneRoadModal.DocOriginNumberItemsFirstPage;
                                    _maxItemsInFirstPageDuplex = formulary.PlaneRoadModal.DocOriginNumberItemsFirstPageDuplex;

                                    break;
                                case PlaneModalityEnum.Dangerous:
                                    if (string.IsNullOrEmpty(formulary.PlaneRoadModal.DangerousBurden.FileNameFirstPage) &&
                                        string.IsNullOrEmpty(formulary.PlaneRoadModal.DangerousBurden.FileNameSecondPage))
                                        throw new Exception("Formulario 3.00 Aeroviário Perigoso não cadastrado");

                                    if (!string.IsNullOrEmpty(formulary.PlaneRoadModal.DangerousBurden.FileNameFirstPage))
                                        _formularyNameFirstPage = formulary.PlaneRoadModal.DangerousBurden.FileNameFirstPage;

                                    if (!string.IsNullOrEmpty(formulary.PlaneRoadModal.DangerousBurden.FileNameSecondPage))
                                    {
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
                            if (string.IsNullOrEmpty(formulary.WayWaterModal.FileNameFirstPage) &&
                                string.IsNullOrEmpty(formulary.WayWaterModal.FileNameSecondPage))
                                throw new Exception("Formulario 3.00 Aquaviário não cadastrado");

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
                            _maxChMultimodalInFirstPage = formulary.WayWaterModal.NumChMultimodalInFirstPage;
                            _maxChMultimodalInFirstPageDuplex = formulary.WayWaterModal.NumChMultimodalInFirstPageDuplex;
                            _maxChMultimodalInSecondPage = formulary.WayWaterModal.NumChMultimodalInSecondPage;
                            _maxChMultimodalInSecondPageDuplex = formulary.WayWaterModal.NumChMultimodalInSecondPageDuplex;
                            break;

                        case ModalTypeEnum.MultiModal:
                            if (string.IsNullOrEmpty(formulary.MultiModal.FileNameFirstPage) &&
                                string.IsNullOrEmpty(formulary.MultiModal.FileNameSecondPage))
                                throw new Exception("Formulario 3.00 Multimodal não cadastrado");

                            _formularyNameFirstPage = formulary.MultiModal.FileNameFirstPage;
                            _formularyNameSecondPage = formulary.MultiModal.FileNameSecondPage;
                            _maxItemsInFirstPage = formulary.MultiModal.DocOriginNumberItemsFirstPage;
                            _maxItemsInFirstPageDuplex = formulary.MultiModal.DocOriginNumberItemsFirstPageDuplex;
                            _maxItemsInSecondPage = formulary.MultiModal.DocOriginNumberItemsSecondPage;
                            _maxItemsInSecondPageDuplex = formulary.MultiModal.DocOriginNumberItemsSecondPageDuplex;
                            break;
                    }
                    break;

                // Complement CTe pages only set limits for supplemented documents and service
                // providers. The original document limits keep their previous values.
                case CTeTypeEnum.Complemento:
                    if (string.IsNullOrEmpty(formulary.SupplementedModal.FileNameFirstPage) &&
                        string.IsNullOrEmpty(formulary.SupplementedModal.FileNameSecondPage))
                        throw new Exception("Formulario 3.00 CTe de complemento de valores não cadastrado");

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
        /// Mapeando os registros do XMLData
        /// </summary>
        private void MapFormsRegister(string tag, string value, string dataType, StringBuilder sb)
        {
            // Each register ends with Environment.NewLine. VerifyCpnjCpf and the infDoc insertion
            // in Execute depend on that line break.
            sb.Append("<register><attribute>");
            sb.Append(tag);
            sb.Append("</attribute><value>");
            // The value is appended as it is. Callers must pass text that is already valid inside
            // XML.
            sb.Append(value);
            sb.Append("</value>");
            if (!String.IsNullOrEmpty(dataType))
                sb.Append("<datatype>" + dataType + "</datatype>");
            sb.Append("</register>");
            sb.Append(Environment.NewLine);
        }

        private void MapFormsRegister(string tag, string value, StringBuilder sb)
        {
            MapFormsRegister(tag, value, null, sb);
        }

        #endregion // Métodos

        #region Mascaras

        public override IDictionary<string, MaskTypeEnum> MaskedFields
        {
            get { return _maskedFields; }
        }

        public override IDictionary<string, FormatField> FormatFields
        {
            get { return _formatFields; }
        }

        #endregion // Mascaras
    }
}

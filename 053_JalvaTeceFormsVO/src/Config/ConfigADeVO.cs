using System.Xml.Serialization;

namespace JalvaTec.eForms.VO.Config
{
    public class ConfigADeVO
    {
        public ADeWebServices WebServicesProduction { get; set; }

        public ADeWebServices WebServicesHomolog { get; set; }

        /// <summary>
        /// Both environments get empty instances so callers can set URLs without null checks.
        /// </summary>
        public ConfigADeVO()
        {
            WebServicesHomolog = new ADeWebServices();
            WebServicesProduction = new ADeWebServices();
        }
    }

    public class ADeWebServices
    {
        public string StatusUrl { get; set; }
        public string SendUrl { get; set; }
        public string ConsultUrl { get; set; }
        public string ReturnUrl { get; set; }
        public string StatusVersion { get; set; }
        public string SendVersion { get; set; }
        public string ConsultVersion { get; set; }
        public string  ReturnVersion { get; set; }
    }

    /// <summary>
    /// The root element name is UserConfig, so renaming the class does not change the stored XML.
    /// </summary>
    [XmlRoot(ElementName="UserConfig")]
    public class UserConfigVO
    {

        [XmlAttribute(AttributeName="version")]
        public string Version { get; set; }

        [XmlElement(ElementName = "fields")]
        public FieldsVO Fields = new FieldsVO();
    }

    public class FieldsVO
    {
        /// <summary>
        /// Omitted elements keep these constructor values on deserialization, so these permissions
        /// default to allowed while every other bool defaults to false. Changing a default here
        /// changes access for users whose stored config lacks the element.
        /// </summary>
        public FieldsVO()
        {
            AllowAccess = new AllowAccessVO();
            Processes = new ProcessesVO();
            ConnectFilterCNPJ = new ConnectFilterCNPJVO();
            AllowedFrontEndCstats = new UserFixableCstatsVO();
            AllowDownloadCold = true;
            AllowRequests = true;
            AllowMail = true;
            AllowCSV = true;
            AllowMailEdition = true;
            AllowCCe = true;
            AllowTransportOperationConfirm = true;
            // Kept as text; "0" is the value when nothing is configured.
            QntDownload = "0";
            AllowDisplayScreenForProcessedDocuments = true;
            AllowDisplayScreenForInvalidDocuments = true;
            AllowDisplayScreenForRelatedDocuments = true;
            AllowDisplayScreenForControlledPrint = true;
            AllowDisplayScreenForEntryDocuments = true;
            AllowDisplayScreenForInvalidEntryDocuments = true;
            AllowDisplayScreenForProcessManager = true;
            AllowDisplayScreenForUnauthorizedEvents = true;
        }

        /// <summary>
        /// Habilita a opção  de imprimir
        /// </summary>
        public bool AllowPrint { get; set; }

        /// <summary>
        /// Habilita a opção  de abortar processo
        /// </summary>
        public bool AllowAbort { get; set; }

        /// <summary>
        /// Habilita a opção  de Reprocessar
        /// </summary>
        public bool AllowReprocess { get; set; }

        /// <summary>
        /// Habilita a opção  de baixar arquivo
        /// </summary>
        public bool AllowDownload { get; set; }

        /// <summary>
        /// Habilita a opção  de consultar rejeições
        /// </summary>
        public bool AllowRejections { get; set; }

        /// <summary>
        /// Habilita a opção  de exportar para CSV
        /// </summary>
        public bool AllowExportCSV { get; set; }

        /// <summary>
        /// Habilita a opção  de reimpressao de log de impressora
        /// </summary>
        public bool AllowReprintLog { get; set; }

        /// <summary>
        /// Habilita a opção  de aguardando cancelamento
        /// </summary>
        public bool AllowWaitingCanceling { get; set; }

        /// <summary>
        /// Habilita a opção  de Reprocessar
        /// </summary>
        public bool AllowReprocessEntry { get; set; }

        /// <summary>
        /// Habilita a opção de pesquisar evento
        /// </summary>
        public bool AllowSearchEvent { get; set; }

        /// <summary>
        /// Habilita a opção  de baixar o arquivo da entrada
        /// </summary>
        public bool AllowDownloadEntry { get; set; }

        /// <summary>
        ///  Habilita a opção  de 'operação ciente' na entrada
        /// </summary>
        public bool AllowOperationKnowledge { get; set; }

        /// <summary>
        ///  Habilita a opção  de 'operação confirmada' na entrada
        /// </summary>
        public bool AllowOperationConfirm { get; set; }

        /// <summary>
        ///  Habilita a opção  de 'serviço em desacordo' na entrada
        /// </summary>
        public bool AllowServiceInDisagreement { get; set; }

        /// <summary>
        ///  Habilita a opção  de 'Cancelar serviço em desacordo' na entrada
        /// </summary>
        public bool AllowCancelServiceInDisagreement { get; set; }

        /// <summary>
        /// Habilita a opção  de exportar para CSV na entrada.
        /// </summary>
        public bool AllowExportCSVEntry { get; set; }

        public bool AllowConsultDFeEntry { get; set; }

        /// <summary>
        /// Habilita a opção de exportar dados para CSV.
        /// </summary>
        public bool AllowMonitorRequestsEntry { get; set; }

        /// <summary>
        ///  Habilita a opção  de 'operação não realizada' na entrada
        /// </summary>
        public bool AllowOperationNotConfirmed { get; set; }

        /// <summary>
        ///  Habilita a opção  de 'operação desconhecida' na entrada
        /// </summary>
        public bool AllowOperationUnknown { get; set; }

        /// <summary>
        ///  Habilita a opção de exportar dados para CSV
        /// </summary>
        public bool AllowMonitorRequests { get; set; }

        /// <summary>
        ///  Habilita a opção  de pré-visualizar download a frio
        /// </summary>
        public bool AllowPreVisualizeDownloadCold { get; set; }

        /// <summary>
        ///  Habilita a opção  de limitar a quantidade de documentos no download.
        /// </summary>
        public bool AllowDownloadLimit { get; set; }

        /// <summary>
        ///  Quantidade de downloads permitidos no download.
        /// </summary>
        public string QntDownload { get; set; }

        /// <summary>
        ///  Habilita a opção  de modificar senha
        /// </summary>
        public bool BlockPwdChange { get; set; }

        /// <summary>
        ///  Habilita a opção  de baixar arquivos de business message
        /// </summary>
        public bool AllowBiDestinationFiles { get; set; }

        /// <summary>
        ///  Habilita a opção  de baixar a frio
        /// </summary>
        public bool AllowDownloadCold { get; set; }

        /// <summary>
        ///  Habilita a opção  de poder visualizar 'Pedidos'.
        /// </summary>
        public bool AllowRequests { get; set; }

        /// <summary>
        ///  Habilita a opção  de poder enviar por mail.
        /// </summary>
        public bool AllowMail { get; set; }

        /// <summary>
        ///  Habilita a opção  de gerar arquivo CSV
        /// </summary>
        public bool AllowCSV { get; set; }

        /// <summary>
        ///  Permite realizar a pesquisa de documento pelo campo identificador do ERP
        /// </summary>
        public bool AllowSearchThroughERPIdentifierField { get; set; }

        /// <summary>
        ///  Permite mostrar a coluna de Destino na pesquisa de documentos.
        /// </summary>
        public bool AllowDisplayColumnFilterDest { get; set; }

        /// <summary>
        ///  Permite mostrar a coluna de Ultima rejeição do Documento na pesquisa de documentos.
        /// </summary>
        public bool AllowDisplayColumnLastRejectionOfTheDocument { get; set; }

        /// <summary>
        ///  Permite mostrar a coluna de Integração na pesquisa de documentos.
        /// </summary>
        public bool AllowDisplayColumnIntegration { get; set; }

        /// <summary>
        /// Permite mostrar a coluna de Origem na pesquisa de documentos.
        /// </summary>
        public bool AllowDisplayColumnOrigin { get; set; }

        /// <summary>
        ///  Permite mostrar a coluna de controle do ERP na pesquisa de documentos.
        /// </summary>
        public bool AllowDisplayErpControlColumn { get; set; }

        /// <summary>
        ///  Permite mostrar a coluna de CNPJ do emitente (exclusivo single).
        /// </summary>
        public bool AllowDisplayEmitCNPJColumn { get; set; }

        /// <summary>
        ///  Oculta o botão nulificar para frio.
        /// </summary>
        public bool HiddenNullifyCold { get; set; }

        /// <summary>
        ///  Habilita o botão de cancelamento de documentos em processo frio ou enviado.
        /// </summary>
        public bool AllowCancel { get; set; }

        /// <summary>
        ///  Habilita a alteração do CC-e no front end
        /// </summary>
        public bool AllowCCe { get; set; }

        /// <summary>
        ///  Habilita o botão de nulificação de documentos em processo frio ou enviado.
        /// </summary>
        public bool AllowNullify { get; set; }

        /// <summary>
        ///  Habilita o botão de operação confirmada na entrada de transporte.
        /// </summary>
        public bool AllowTransportOperationConfirm { get; set; }

        /// <summary>
        /// Serialized under the element name AllowedIntegration, not Processes; the XML name must
        /// stay as is for stored configs to load.
        /// </summary>
        [XmlElement(ElementName = "AllowedIntegration")]
        public ProcessesVO Processes { get; set; }

        /// <summary>
        /// Habilita a limitação do usuário para acesso do front end por endereço de IP.
        /// </summary>
        public AllowAccessVO AllowAccess { get; set; }

        /// <summary>
        /// Habilita a limitação do usuário para acesso do frontend pelo CNPJ vinculado ao mesmo.
        /// </summary>
        public ConnectFilterCNPJVO ConnectFilterCNPJ { get; set; }

        /// <summary>
        /// Habilita a visualização da origem do documento **NECESSITA THREAD VISUALIZAR DOCUMENTO ATUALIZADA**
        /// </summary>
        public bool AllowOrigin { get; set; }

        /// <summary>
        /// Habilita a visualização da data de recebimento. **NECESSITA THREAD VISUALIZAR DOCUMENTO ATUALIZADA**
        /// </summary>
        public bool AllowReceiptDate { get; set; }

        /// <summary>
        /// Habilita a visualização de integração **NECESSITA THREAD VISUALIZAR DOCUMENTO ATUALIZADA**
        /// </summary>
        public bool AllowIntegration { get; set; }

        /// <summary>
        /// Habilita a visualização da data de integração. **NECESSITA THREAD VISUALIZAR DOCUMENTO ATUALIZADA**
        /// </summary>
        public bool AllowIntegrationDate { get; set; }

        /// <summary>
        /// Habilita a visualização das ações de prorrogar
        /// </summary>
        public bool AllowRequestExtension { get; set; }

        /// <summary>
        /// Habilita a visualização de insucesso na entrega
        /// </summary>
        public bool AllowInsuccess { get; set; }

        /// <summary>
        /// Habilita a visualização de documentos associados ao download
        /// </summary>
        public string AssociatedDocs { get; set; }

        /// <summary>
        /// Habilita a geração de relatorios.
        /// </summary>
        public bool AllowReports { get; set; }

        /// <summary>
        /// Habilita a exibição de interessados no download de documento
        /// </summary>
        public bool AllowInterestedActor { get; set; }

        /// <summary>
        /// Habilita a exibição da coluna ISIbsCBS em documentos recebidos
        /// </summary>
        public bool AllowColumnISIBSCBSReception { get; set; }

        /// <summary>
        /// Habilita a exibição da coluna ISIbsCBS em documentos emitidos
        /// </summary>
        public bool AllowColumnISIBSCBSEmission { get; set; }

        /// <summary>
        /// Habilita a exibição da imagem de ações sobre evento financeiros recebidos
        /// </summary>
        public bool AllowFinancialEvtReception { get; set; }

        /// <summary>
        /// Habilita a exibição da imagem de ações sobre evento financeiros emitidos
        /// </summary>
        public bool AllowFinancialEvtEmission { get; set; }

        /// <summary>
        /// Habilta a exibição da tela documentos processados
        /// </summary>
        public bool AllowDisplayScreenForProcessedDocuments { get; set; }

        /// <summary>
        /// Habilta a exibição da tela documentos inválidos/autorizados
        /// </summary>
        public bool AllowDisplayScreenForInvalidDocuments { get; set; }

        /// <summary>
        /// Habilta a exibição da tela documentos relacionados
        /// </summary>
        public bool AllowDisplayScreenForRelatedDocuments { get; set; }

        /// <summary>
        /// Habilta a exibição da tela impressão controlada
        /// </summary>
        public bool AllowDisplayScreenForControlledPrint { get; set; }

        /// <summary>
        /// Habilta a exibição da tela documents de entrada
        /// </summary>
        public bool AllowDisplayScreenForEntryDocuments { get; set; }

        /// <summary>
        /// Habilta a exibição da tela documentos inválidos/autorizados de entrada
        /// </summary>
        public bool AllowDisplayScreenForInvalidEntryDocuments { get; set; }

        /// <summary>
        /// Habilta a exibição da tela gerenciador de processos
        /// </summary>
        public bool AllowDisplayScreenForProcessManager { get; set; }

        /// <summary>
        /// Habilita a consulta de cadastros.
        /// </summary>
        public bool AllowRegisterConsult { get; set; }

        /// <summary>
        /// Habilta a exibição da tela lista de evento não autorizados
        /// </summary>
        public bool AllowDisplayScreenForUnauthorizedEvents { get; set; }

        /// <summary>
        /// Habilta a exibição da tela recopi
        /// </summary>
        public bool AllowDisplayScreenForRecopi { get; set; }

        /// <summary>
        /// Habilta a exibição da tela inutilização de numeração
        /// </summary>
        public bool AllowDisplayScreenForNumberFailure { get; set; }

        /// <summary>
        /// Habilta a exibição da tela corrigir atributos dos documentos
        /// </summary>
        public bool AllowDisplayScreenForCorrectionsOfDocument { get; set; }

        /// <summary>
        /// Realiza a edição de todos os campos na tela corrigir atributos dos documentos
        /// </summary>
        public bool AllowEditAllFieldsForCorrectionsOfDocument { get; set; }

        /// <summary>
        /// Habilta a exibição da tela consulta de certificados
        /// </summary>
        public bool AllowDisplayScreenForCertificates { get; set; }

        /// <summary>
        /// Habilta a exibição da tela dashboard
        /// </summary>
        public bool AllowDisplayScreenForDataAnalysis { get; set; }

        /// <summary>
        /// Habilita a exibição de arquivo de retorno na tela Monitor de Requisições da entrada
        /// </summary>
        public bool AllowVisualizeEntry { get; set; }

        public UserFixableCstatsVO AllowedFrontEndCstats { get; set; }

        /// <summary>
        /// Habilita a exibição de impressoras que alguma empresa do usuário esteja vinculada.
        /// </summary>
        public bool AllowDisplayPrinterOnlyLinkedUser { get; set; }

        public bool AllowMailEdition { get; set; }
    }

    public class AllowAccessVO
    {
        public AllowAccessVO()
        {
            IP = new System.Collections.Generic.List<string>();
        }

        /// <summary>
        /// Each address is a repeated ip element directly under the parent, with no wrapping list
        /// element.
        /// </summary>
        [XmlElement(ElementName = "ip")]
        public System.Collections.Generic.List<string> IP { get; set; }
    }

    public class ConnectFilterCNPJVO
    {
        public ConnectFilterCNPJVO()
        {
            CNPJ = new System.Collections.Generic.List<string>();
        }

        /// <summary>
        /// Repeated CNPJ elements with no wrapping element; an empty list writes nothing.
        /// </summary>
        [XmlElement(ElementName = "CNPJ")]
        public System.Collections.Generic.List<string> CNPJ { get; set; }
    }

    public class UserFixableCstatsVO
    {
        public UserFixableCstatsVO()
        {
            FixableCstat = new System.Collections.Generic.List<string>();
        }

        /// <summary>
        /// Repeated cstat elements, each holding one status code as text.
        /// </summary>
        [XmlElement(ElementName = "cstat")]
        public System.Collections.Generic.List<string> FixableCstat { get; set; }
    }

    public class ProcessesVO
    {
        /// <summary>
        /// Two of these menu flags default to true when absent from the XML; the rest default to
        /// false.
        /// </summary>
        public ProcessesVO()
        {
            ReprocessLastRejectedEvent = true;
            CreateAdjustProcess = true;
            ReprocessB2B = false;
        }

        /// <summary>
        /// Atributo para exibição ou não do menu 'Autorização'
        /// </summary>
        public bool Authorization { get; set; }

        /// <summary>
        /// Atributo para exibição ou não do menu 'Cancelamento'
        /// </summary>
        public bool Cancel { get; set; }

        /// <summary>
        /// Atributo para exibição ou não do menu 'Nulificação'
        /// </summary>
        public bool Nullify { get; set; }

        /// <summary>
        /// atributo para exibção ou não do menu 'Rejeições'
        /// </summary>
        public bool Rejections { get; set; }

        /// <summary>
        /// Atributo para exibição ou não do menu 'Eventos'
        /// </summary>
        public bool Events { get; set; }

        /// <summary>
        /// Atributo para habilitar o botão de reprocessar última rejeição.
        /// </summary>
        public bool ReprocessLastRejectedEvent { get; set; }

        /// <summary>
        /// Atributo para habilitar o pacote de cancelamento na tela, processo se cria automaticamente para autorizado sem cancelamento na aba de ajuste.
        /// </summary>
        public bool CreateAdjustProcess { get; set; }

        /// <summary>
        /// Atributo para habilitar o processamento do evento Reprocmdfe.
        /// </summary>
        public bool ReprocessB2B { get; set; }
    }
}

/*
 * Declares integer-backed enumerations for parameter groups, process and document statuses, job
 * and output-connection kinds, cache update actions, Brazilian state codes, and origin and message
 * kinds. None of the types has behaviour. Each member's explicit number is what a cast to or from
 * int produces, so the numbers carry the meaning, not the names or the declaration order. Many
 * members carry a System.ComponentModel Description attribute holding a Portuguese display label
 * that code can read through reflection; members without one yield no attribute.
 */
using System;
using System.ComponentModel;

namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    /// <summary>
    /// Numbers are explicit and sparse: 3, 5, 9, 11 and 20 have no member. Casting one of those
    /// integers to this type still succeeds, but the result is an unnamed value: Enum.IsDefined
    /// reports false for it and ToString prints only the digits.
    /// </summary>
    public enum ParametersTypeEnum
    {
        /// <summary>
        /// As 0, this member is also default(ParametersTypeEnum). An unassigned value reads as
        /// DataBaseVersion, and Enum.TryParse leaves this value in its out argument when parsing
        /// fails.
        /// </summary>
        DataBaseVersion = 0,
        ParametersB2B = 1,
        ParametersCold = 2,
        ParametersContingency = 4,
        ParametersConversion = 6,
        ParametersAutomaticReprocessing = 7,
        ParametersProxy = 8,
        ParametersGeneralSettings = 10,
        ParametersColdImportXml = 12,
        ParametersPrint = 13,
        ParametersDatacenter = 14,
        ParametersEntryDocuments = 15,
        ParametersCertificates = 16,
        ParametersRejectionCodeSELDERIX = 17,
        ParametersADe = 19,
        ParametersRemotePrint = 21,
        ParametersDFe = 22,
        /// <summary>
        /// Declared after ParametersDFe but valued 18, and declaration order does not change the
        /// value. Enum.GetValues returns members sorted by value, so it comes out between
        /// ParametersRejectionCodeSELDERIX (17) and ParametersADe (19).
        /// </summary>
        DataBaseHasFileGroups = 18
    }

    /// <summary>
    /// Statuses 0 to 12 are contiguous and Empty jumps to 99, leaving 13 to 98 unnamed. A label is
    /// read by reflecting on the member's field, for example
    /// GetField(name).GetCustomAttribute&lt;DescriptionAttribute&gt;().Description.
    /// </summary>
    public enum ProcessStatusEnum
    {
        /// <summary>
        /// NotProcessed is 0, so it is the default of this type. A status that was never assigned
        /// reads as NotProcessed, not as Empty.
        /// </summary>
        [Description("Não processado")]
        NotProcessed = 0,
        [Description("Processado")]
        Processed = 1,
        [Description("Erro")]
        Error = 2,
        [Description("Abortado")]
        Aborted = 3,
        [Description("Adiado")]
        Deferred = 4,
        [Description("Em processamento")]
        InProcessing = 5,
        [Description("Aguardando confirmação")]
        WaitingConfirm = 6,
        [Description("Aguardando")]
        Waiting = 7,
        [Description("Aguardando envio AD-e")]
        WaitingADeSend = 8,
        [Description("Aguardando consulta AD-e")]
        WaitingADeConsult = 9,
        [Description("Aguardando retorno AD-e")]
        WaitingADeReturn = 10,
        [Description("Aguardando confirmação do auditor NF-e")]
        WaitingAuditorNFe = 11,
        [Description("Aguardando autorização/denegação")]
        AwaitingAuthorizationOrForbidden = 12,
        /// <summary>
        /// Its label is the English word "Empty", while every other label in this enum is
        /// Portuguese.
        /// </summary>
        [Description("Empty")]
        Empty = 99
    }

    /// <summary>
    /// Value 8 has no member: Entry is 6 and MDFe is 7, then the entry kinds run from 9 to 11. The
    /// labels keep the hyphen of the document abbreviations (NF-e, CT-e, MDF-e), which the member
    /// names drop.
    /// </summary>
    public enum TorrelioJobTypeEnum
    {
        /// <summary>
        /// Forms is 0, so an unset value of this type reads as Forms.
        /// </summary>
        [Description("Forms")]
        Forms = 0,
        [Description("NF-e")]
        NFe = 1,
        [Description("DPS")]
        DPS = 2,
        [Description("FPS")]
        FPS = 3,
        [Description("CT-e")]
        CTe = 4,
        [Description("Filter")]
        Filter = 5,
        [Description("Entry")]
        Entry = 6,
        [Description("MDF-e")]
        MDFe = 7,
        /// <summary>
        /// The entry kinds are not their base kinds plus a fixed offset. NFe 1 maps to EntryNFe 10
        /// (+9), CTe 4 to EntryCTe 11 (+7) and MDFe 7 to EntryMDFe 9 (+2), so the entry kind must
        /// be chosen by name, not computed from the number.
        /// </summary>
        [Description("Entry MDF-e")]
        EntryMDFe = 9,
        [Description("Entry NF-e")]
        EntryNFe = 10,
        [Description("Entry CT-e")]
        EntryCTe = 11
    }


    /// <summary>
    /// These numbers do not line up with TorrelioJobTypeEnum for the same document kind (CTe is 5
    /// here and 4 there, DPS is 3 here and 2 there), so converting between the two by casting the
    /// integer gives the wrong kind.
    /// </summary>
    public enum OutputConnectionType
    {
        /// <summary>
        /// NFe is the default (0) here, while TorrelioJobTypeEnum's 0 is Forms and Form is 1 in
        /// this enum. Casting TorrelioJobTypeEnum.CTe (4) to this type also lands on FPS.
        /// </summary>
        NFe = 0,
        Form = 1,
        Cold = 2,
        DPS = 3,
        FPS = 4,
        CTe = 5,
        Way = 6,
        File = 7,
        DataBase = 8,
        /// <summary>
        /// MDFe is 9 here but 7 in TorrelioJobTypeEnum, where 9 is EntryMDFe. An integer cast from
        /// that enum therefore turns EntryMDFe into MDFe.
        /// </summary>
        MDFe = 9
    }

    /// <summary>
    /// Three contiguous values starting at 0. UpdateJob is the default, so an unset value of this
    /// type selects it.
    /// </summary>
    public enum ProcessorCacheEnum
    {
        UpdateJob = 0,
        UpdateExecutor = 1,
        UpdateEventExecutor = 2
    }

    /// <summary>
    /// The values match the two-digit IBGE state codes that the NF-e layout carries in cUF and in
    /// the first two digits of the access key; the tens digit groups the regions (1x north, 2x
    /// northeast, 3x southeast, 4x south, 5x centre-west). No member is 0, so
    /// default(NFeStatesEnum) names no state, and Enum.IsDefined is false for it.
    /// </summary>
    public enum NFeStatesEnum
    {
        RO = 11,
        AC = 12,
        AM = 13,
        RR = 14,
        PA = 15,
        AP = 16,
        TO = 17,
        MA = 21,
        PI = 22,
        CE = 23,
        RN = 24,
        PB = 25,
        PE = 26,
        AL = 27,
        SE = 28,
        BA = 29,
        MG = 31,
        ES = 32,
        RJ = 33,
        /// <summary>
        /// Codes inside a region are not contiguous: 34 is unused between RJ (33) and SP (35). An
        /// integer taken from an access key and cast here, such as 35, yields SP, while 34 yields
        /// an unnamed value.
        /// </summary>
        SP = 35,
        PR = 41,
        SC = 42,
        RS = 43,
        MS = 50,
        MT = 51,
        GO = 52,
        /// <summary>
        /// DF at 53 is the highest code. Any integer above 53, below 11 or in a gap casts to an
        /// unnamed value and is not rejected by the cast.
        /// </summary>
        DF = 53
    }

    /// <summary>
    /// Email is 0 and therefore the default. The trailing comma after FileSystem is allowed by C#
    /// and adds no member.
    /// </summary>
    public enum OriginKindEnum
    {
        Email = 0,
        FileSystem = 1,
    }

    /// <summary>
    /// Value 6 is skipped, and CTe200 is 7. Geral is 3 here but 0 in MessageType, so the two Geral
    /// members do not share a number and cannot be converted by casting.
    /// </summary>
    public enum MessageKindEnum
    {
        NFe = 0,
        CTe = 1,
        DPEC = 2,
        Geral = 3,
        ADe = 4,
        MDFe = 5,
        CTe200 = 7
    }
    /// <summary>
    /// Only two values; Geral is 0 and therefore the default.
    /// </summary>
    public enum MessageType
    {
        Geral = 0,
        Evento = 1
    }

    /// <summary>
    /// Values are explicit, with gaps at 22, 234 to 260 and 262 to 273. Casting one of those
    /// integers yields an undefined value that ToString prints as the bare number. Several labels
    /// repeat, such as "Inserido no Cold" on Colded (6) and EntryColded (52) and "Vinculação do
    /// Pagamento" on CTePaymentLink (229) and NFePaymentLink (232). A lookup from a label back to a
    /// member cannot tell these pairs apart.
    /// </summary>
    public enum LogDocumentStatusEnum
    {
        /// <summary>
        /// Authorized is 0, so a status that was never assigned cannot be told apart from an
        /// authorized one by value alone.
        /// </summary>
        [Description("Autorizado")]
        Authorized = 0,
        [Description("Cancelado")]
        Cancelled = 1,
        [Description("Rejeitado")]
        Rejected = 2,
        [Description("Denegado")]
        Forbidden = 3,
        [Description("Impresso")]
        Printed = 4,
        [Description("Reimpresso")]
        Reprinted = 5,
        [Description("Inserido no Cold")]
        Colded = 6,
        [Description("Inutilizado")]
        Nullify = 7,
        [Description("Falha")]
        Failed = 8,
        [Description("Falha de Schema")]
        SchemaFail = 9,
        /// <summary>
        /// Numbering jumps from SchemaFail (9) to 19, leaving 10 to 18 unnamed.
        /// </summary>
        [Description("Impresso em contingência FS")]
        PrintedInFS = 19,
        [Description("Contingência")]
        Contingency = 20,
        /// <summary>
        /// This member has no Description, so a reflection lookup of the attribute returns null for
        /// it. Among 0 to 233 it and WithoutDestinationEvents (84) are the only members without a
        /// label.
        /// </summary>
        All = 21,
        [Description("Processado")]
        Processed = 23,
        [Description("Arquivo DPEC criado")]
        DPECCreated = 24,
        [Description("Não impresso")]
        NotPrinted = 25,
        [Description("Duplicado")]
        Duplicated = 26,
        [Description("DPEC autorizado")]
        DPECAuthorized = 27,
        [Description("DPEC rejeitado")]
        DPECRejected = 28,
        [Description("Impresso em contingência FSDA")]
        PrintedInFSDA = 29,
        [Description("Impresso em contingência DPEC")]
        PrintedInDPEC = 30,
        [Description("DPEC abortado")]
        DPECAborted = 31,
        [Description("Anulado")]
        Voided = 32,
        [Description("Substituído")]
        Replaced = 33,
        [Description("Anulação")]
        Annulment = 34,
        [Description("Substituição")]
        Substitute = 35,
        [Description("Retorno abortado")]
        ReturnAborted = 36,
        [Description("Envio abortado")]
        SendAborted = 37,
        [Description("Pendente de envio")]
        SendPendency = 38,
        [Description("Pendente de retorno")]
        ReturnPendency = 39,
        [Description("Bloqueado")]
        Blocked = 40,
        [Description("Abort solicitado")]
        AbortRequested = 41,
        [Description("Doc. de entrada autorizado")]
        EntryAuthorized = 42,
        [Description("Doc. de entrada cancelado")]
        EntryCancelled = 43,
        [Description("Doc. de entrada com falha")]
        EntryFailed = 44,
        [Description("Ignorado")]
        EntryIgnored = 45,
        [Description("Aguardando confirmação")]
        EntryWaitingConfirmation = 46,
        [Description("Confirmação rejeitada")]
        EntryRejectedConfirmation = 47,
        [Description("Aguardando cancelamento")]
        EntryWaitingCancellation = 48,
        [Description("Aguardando autorização")]
        EntryWaitingAuthorization = 49,
        [Description("SEFAZ ignorada")]
        EntryIgnoredSefaz = 50,
        [Description("Em processamento")]
        EntryProcessing = 51,
        [Description("Inserido no Cold")]
        EntryColded = 52,
        [Description("CTe tpEmis normal")]
        CTeNormal = 53,
        [Description("CTe tpEmis FS")]
        CTeFS = 54,
        [Description("Confirmado")]
        EntryConfirmated = 55,
        [Description("Confirmação aprovada")]
        EntryConfirmationOK = 56,
        [Description("Autorização não encontrada para sincronização")]
        ColdSyncAuthNotFound = 57,
        [Description("Autorização e cancelamento não encontrados para sincronização")]
        ColdSyncAuthAndCancNotFound = 58,
        [Description("Cancelamento não encontrado para sincronização")]
        ColdSyncCancNotFound = 59,
        [Description("ProcCanc recebido")]
        EntryProcCancReceived = 60,
        [Description("Confirmação em andamento")]
        EntryConfirmationInProgress = 61,
        [Description("Cancelamento abortado")]
        CancelAborted = 62,
        [Description("NFe tpEmis normal")]
        NFeNormal = 63,
        [Description("NFe tpEmis FS")]
        NFeFS = 64,
        [Description("NFe tpEmis SCAN")]
        NFeSCAN = 65,
        [Description("NFe tpEmis DPEC")]
        NFeDPEC = 66,
        [Description("NFe tpEmis FSDA")]
        NFeFSDA = 67,
        [Description("Automatizado")]
        Automated = 68,
        [Description("Doc. pendente de sincronização corrigido")]
        ColdSyncPendingCorrected = 69,
        [Description("Chave de acesso diverge da chave anterior")]
        BlockedDocumentKey = 70,
        [Description("CSTAT armazenado para integração")]
        SpecificCStatForIntegration = 71,
        [Description("Rejeitado - erro não catalogado")]
        Rejected999 = 72,
        [Description("Inserido em um lote")]
        InsertedInALot = 73,
        [Description("Evento processado")]
        ProcessedEvent = 74,
        [Description("Evento rejeitado")]
        RejectedEvent = 75,
        [Description("Denegação não encontrada para sincronização")]
        ColdSyncForbiddenNotFound = 76,
        [Description("Evento de Cancelamento não encontrado para sincronização")]
        ColdSyncCancEventNotFound = 77,
        [Description("Impresso em contingência SVC")]
        PrintedInSVC = 78,
        [Description("Confirmação da operação")]
        OperationConfirm = 79,
        [Description("Ciência da operação")]
        OperationKnowledge = 80,
        [Description("Operação não realizada")]
        OperationNotConfirmed = 81,
        [Description("Desconhecimento da operação")]
        OperationUnknown = 82,
        [Description("Status de documento sem status de 'evento vinculado'.")]
        WithoutEvents = 83,
        /// <summary>
        /// Unlike WithoutEvents just above it, this member carries no Description attribute.
        /// </summary>
        WithoutDestinationEvents = 84,
        [Description("Enviado para o AD-e")]
        SentToADe = 85,
        [Description("Rejeitado pelo AD-e")]
        RejectedByADe = 86,
        [Description("Retornado pelo AD-e")]
        ReturnedByADe = 87,
        [Description("Pendente de envio AD-e")]
        SendPendencyADe = 88,
        [Description("Pendente de retorno AD-e")]
        ReturnPendencyADe = 89,
        [Description("Autorizado fora do prazo")]
        AuthorizedOutOfDate = 90,
        [Description("Cancelado fora do prazo")]
        CancelledOutOfDate = 91,
        [Description("Doc. de entrada autorizado fora do prazo")]
        EntryAuthorizedOutOfDate = 92,
        [Description("Doc. de entrada cancelado fora do prazo")]
        EntryCancelledOutOfDate = 93,
        [Description("EPEC autorizado")]
        EPECAuthorized = 94,
        [Description("EPEC rejeitado")]
        EPECRejected = 95,
        [Description("EPEC abortado")]
        EPECAborted = 96,
        [Description("Impresso em contingência EPEC")]
        PrintedInEPEC = 97,
        [Description("Arquivo EPEC criado")]
        EPECCreated = 98,
        [Description("Encerrado")]
        Closed = 99,
        [Description("Encerramento abortado")]
        ClosedAborted = 100,
        [Description("Impresso em contingência MDFe")]
        PrintedInMDFeContingency = 101,
        [Description("CTe tpEmis EPEC")]
        CTeEPEC = 102,
        [Description("Documento em contingência em processamento")]
        ContingencyInProcess = 103,
        [Description("NFe tpEmis EPEC")]
        NFeEPEC = 104,
        [Description("Inconsistência fiscal AD-e")]
        ADeFiscalInconsistency = 105,
        [Description("Inconsistência fiscal auditor NF-e")]
        AuditorNFeFiscalInconsistency = 106,
        /// <summary>
        /// This label is word for word the same as the one on AuditorNFeFiscalInconsistency (106),
        /// so the displayed text alone does not show which of the two statuses is set.
        /// </summary>
        [Description("Inconsistência fiscal auditor NF-e")]
        EntryAuditorNFeFiscalInconsistency = 107,
        [Description("EPEC pendente de sincronização")]
        EPECPendingSync = 108,
        [Description("EPEC Bloqueado")]
        EPECBlocked = 109,
        [Description("Download não permitido")]
        EntryDownloadNotAllowed = 110,
        [Description("Atualizado automaticamente")]
        AutomaticallyUpdated = 111,
        [Description("DF-e de transportador")]
        DFeOfTransporter = 112,
        [Description("DF-e de terceiro")]
        DFeOfOutSource = 113,
        [Description("Pedido de Prorrogação 1º. prazo solicitado")]
        ExtensionFirstTimeRequested = 114,
        [Description("Pedido de Prorrogação 2º. prazo solicitado")]
        ExtensionSecondTimeRequested = 115,
        [Description("Cancelamento de Prorrogação 1º prazo solicitado")]
        CancelOfRequestOfExtensionFirstTimeRequested = 116,
        [Description("Cancelamento de Prorrogação 2° prazo solicitado")]
        CancelOfRequestOfExtensionSecondTimeRequested = 117,
        [Description("Pedido de Prorrogação 1º prazo aprovado")]
        ExtensionFirstTimeRealized = 118,
        [Description("Pedido de Prorrogação 2º prazo aprovado")]
        ExtensionSecondTimeRealized = 119,
        [Description("Cancelamento de Prorrogação 1º prazo aprovado")]
        CancelOfExtensionFirstTimeRealized = 120,
        [Description("Cancelamento de Prorrogação 2º prazo aprovado")]
        CancelOfExtensionSecondTimeRealized = 121,
        [Description("Prestação de Serviço em Desacordo")]
        ServiceInDisagreement = 122,
        [Description("Precisa Gerar PedDfe")]
        NeedGeneratePedDfe = 123,
        [Description("Precisa Gerar PedDown")]
        NeedGeneratePedDown = 124,
        [Description("Reprocessamento automático")]
        AutoReprocess = 125,
        [Description("Reprocessamento automático de cancelamento")]
        AutoCancReprocess = 126,
        [Description("Reprocessamento automático de documentos antigos")]
        AutoReprocessOld = 127,
        [Description("Aguardando liberação da placa para envio do documento MDF-e")]
        WaitingPlateRelease = 128,
        [Description("Reprocessamento automático de documentos bloqueado para reprocessamento pelo método antigo")]
        AutoReprocessBlockedForAutoReprocessByMethodOld = 129,
        [Description("Evento MDF-e aguardando finalização do documento para processamento")]
        MDFeEventWaitingInFilter = 130,
        [Description("Averbação para Exportação")]
        NFeAverbationForExport = 131,
        [Description("Evento de Averbação para Exportação processado")]
        NFeAverbationForExportProcessed = 132,
        [Description("APP - Sucesso")]
        AppSuccess = 133,
        [Description("APP - Falha")]
        AppError = 134,
        [Description("APP - Pendente")]
        AppPending = 135,
        [Description("Impressão automática FSDA bloqueada")]
        FSDAPrintBlocked = 136,
        [Description("Impressão automática bloqueada pelo ERP")]
        PrintBlockedByERP = 137,
        [Description("Evento autorizado")]
        EventAuthorized = 138,
        [Description("Documento aguardando liberação de contingência SVC")]
        DocumentAwaitingSVC = 139,
        [Description("Documento de transferência não inserido em cold")]
        TransferDocumentDontInsertInCold = 140,
        [Description("Documento de transferência não integrado")]
        TransferDocumentDontIntegrate = 141,
        [Description("Tentativas de sincronização do EPEC esgotadas")]
        CompletedEPECSyncAttempts = 142,
        [Description("Negada criação de manifestação negativa automática")]
        AutomaticNegativeManifestationDenied = 143,
        [Description("Carta de Correção")]
        CCe = 144,
        [Description("FDF de Documento")]
        FdfDocument = 145,
        [Description("FDF de Evento")]
        FdfEvent = 146,
        [Description("Documento Importado")]
        ImportedDocument = 147,
        [Description("Integrado")]
        Integrated = 148,
        [Description("Recepção do resumo de NF-e")]
        RegistrySummaryNFe = 149,
        [Description("Evento em processamento")]
        EventInProcess = 150,
        [Description("MDF-e Autorizado para NF-e")]
        NFeMDFeAuthorization = 151,
        [Description("MDF-e Cancelado para NF-e")]
        NFeMDFeCanc = 152,
        [Description("CT-e Autorizado para NF-e")]
        NFeCTeAuthorization = 153,
        [Description("CT-e Cancelado para NF-e")]
        NFeCTeCanc = 154,
        [Description("Internalização do SUFRAMA")]
        NFeSuframaInternalization = 155,
        [Description("Vistoria do SUFRAMA")]
        NFeSuframaSurvey = 156,
        [Description("Ciência da operação automática")]
        AutomaticOperationKnowledge = 157,
        [Description("Recepção automática por chave de acesso")]
        AutomaticReceptionByAccessKey = 158,
        [Description("Recepção manual por chave de acesso")]
        ManualReceptionByAccessKey = 159,
        [Description("Consulta Situação Automatica")]
        AutomaticStatusConsult = 160,
        [Description("Consulta Situação Manual")]
        ManualStatusConsult = 161,
        [Description("Documento não consta na base de dados da SEFAZ")]
        SefazDocumentNotFound = 162,
        [Description("Serviço SVC habilitado para autorização")]
        SvcServiceEnabled = 163,
        [Description("Documento aguardando liberação de serviço da conexão estadual")]
        DocumentAwaitingNormal = 164,
        [Description("Serviço normal habilitado para autorização")]
        NormalServiceEnabled = 165,
        [Description("Contingência automática")]
        AutomaticContingency = 166,
        [Description("Ator Interresado")]
        InterestedPlayer = 167,
        [Description("Ator Interresado rejeitado")]
        InterestedPlayerRejected = 168,
        [Description("Comprovante de Entrega")]
        DeliveryReceipt = 169,
        [Description("Cancelamento do Comprovante de Entrega")]
        CancelOfDeliveryReceipt = 170,
        [Description("Documento em processamento")]
        DocumentInProcessing = 171,
        [Description("Não Disponibilizar via E-mail para parceiro de negócio")]
        NotAvailableByEmailBusinessPartner = 172,
        [Description("Confirmação do Serviço de Transporte")]
        MDFeTransportConfirmOperation = 173,
        [Description("Alteração do Pagamento do Serviço de Transporte")]
        MDFePaymentAlteration = 174,
        [Description("Pagamento do Serviço de Transporte")]
        MDFeTransportPayment = 175,
        [Description("Boleto Vinculado ao Documento")]
        BoletoLinked = 176,
        [Description("Boleto Inserido no Cold")]
        BoletoColded = 177,
        /// <summary>
        /// Numbering jumps from BoletoColded (177) to 200, leaving 178 to 199 unnamed.
        /// </summary>
        [Description("Dados para preenchimento de informações do PIX solicitados")]
        PixRequested = 200,
        [Description("Falha na geração do pix")]
        PixFailed = 201,
        [Description("Sucesso na geração do pix")]
        PixSuccess = 202,
        [Description("Cancelamento Prestação de Serviço em Desacordo")]
        CancelServiceInDisagreement = 203,
        [Description("Insucesso na Entrega")]
        Insuccess = 204,
        [Description("Cancelamento do Insucesso de Entrega")]
        CancelInsuccess = 205,
        [Description("Manifestação Rejeitada")]
        RejectDestinationEvents = 206,
        [Description("Conciliação financeira")]
        FinancialConciliation = 207,
        [Description("Cancelamento de Conciliação financeira")]
        CancelFinancialConciliation = 208,
        [Description("Importação em ALC/ZFM Não Convertida em Isenção")]
        NFeImportALCZFM = 209,
        [Description("Perecimento, Perda, Roubo ou Furto Durante o Transporte Contratado pelo Fornecedor")]
        NFeLossOrTheftEventBySupplier = 210,
        [Description("Fornecimento Não Realizado com Pagamento Antecipado")]
        NFeNoSupplyWithAdvancePayment = 211,
        [Description("Solicitação de Apropriação de Crédito Presumido")]
        NFePresumedCreditAppropriation = 212,
        /// <summary>
        /// Value 213 is skipped between NFePresumedCreditAppropriation (212) and this member.
        /// </summary>
        [Description("Perecimento, Perda, Roubo ou Furto Durante o Transporte Contratado pelo Adquirente")]
        NFeLossOrTheftEventByAcquirer = 214,
        [Description("Aceite de Débito na Apuração por Emissão de Nota de Crédito")]
        NFeDebitAcceptanceByCreditNote = 215,
        [Description("Imobilização de Item")]
        NFeItemImmobilization = 216,
        [Description("Solicitação de Apropriação de Crédito de Combustível")]
        NFeFuelCreditAppropriation = 217,
        [Description("Solicitação de Apropriação de Crédito para Bens e Serviços que Dependem de Atividade do Adquirente")]
        NFeDependentActivityCreditAppropriation = 218,
        [Description("Manifestação sobre Pedido de Transferência de Crédito de IBS em Operações de Sucessão")]
        NFeIBSTransfer = 219,
        [Description("Manifestação sobre Pedido de Transferência de Crédito CBS em Operações de Sucessão")]
        NFeCBSTransfer = 220,
        [Description("Manifestação do Fisco sobre Pedido de Transferência de Crédito de IBS em Operações de Sucessão")]
        NFeIBSTransferFisco = 221,
        [Description("Manifestação do Fisco sobre Pedido de Transferência de Crédito de CBS em Operações de Sucessão")]
        NFeCBSTransferFisco = 222,
        [Description("Cancelamento de Evento")]
        NFeGenericCancellationEvent = 223,
        [Description("Informação de Efetivo Pagamento Integral para Liberar Crédito Presumido do Adquirente")]
        NFeEffectivePayment = 224,
        [Description("Documento sem status")]
        InvalidDocument = 225,
        /// <summary>
        /// C# accepts the trailing comma inside the attribute brackets, so the list still holds the
        /// single Description attribute.
        /// </summary>
        [Description("Inutilização Rejeitada"), ]
        RejectedNullify = 226,
        [Description("Enviando em WS Sincrono")]
        SendingOnSynchronousWS = 227,
        [Description("Atualização da Data de Previsão de Entrega")]
        NFeUpdateEstimatedDeliveryDate = 228,
        [Description("Vinculação do Pagamento")]
        CTePaymentLink = 229,
        [Description("Cancelamento da Vinculação do Pagamento")]
        CTeCancelPaymentLink = 230,
        [Description("Evento reenfilirado para envio")]
        EventRequeuedForSending = 231,
        [Description("Vinculação do Pagamento")]
        NFePaymentLink = 232,
        /// <summary>
        /// PrintedInOFFLINE is the last member with a Description. Every member after it has none,
        /// so a reflection lookup of the label returns null for all of them.
        /// </summary>
        [Description("Impresso em Contingência OFFLINE")]
        PrintedInOFFLINE = 233,
        // Same status and stored value as 069's LogDocumentStatusEnum.SignatureFail (the New Core's XML signing failure).
        SignatureFail = 261,
        // Statuses the CT-e services (017) read or write that no member above means; their stored values are not known from the code
        // (numbered after 069's LogDocumentStatusEnum, which shares the stored column, so no number means two things).
        ADeContingency = 274,
        AuthorizedWithRestrictions = 275,
        BOLETO_NAO_EMITIDO_COBRANCA_ACESSORIA = 276,
        /// <summary>
        /// From here on, names mix PascalCase with upper-case underscore names such as
        /// CTE_IS_REPROCESSING. Enum.Parse matches names case-sensitively unless ignoreCase is
        /// passed, so text must be spelled exactly as declared.
        /// </summary>
        CTE_AUTO_REPROCESS_MAXIMUM_QUANTITY = 277,
        CTE_IS_REPROCESSING = 278,
        CTE_WAITING_AUTO_REPROCESS = 279,
        ConsultWaitingProtocolReceived = 280,
        DOCFISC_CT_EMITIDO_COM_SUCESSO_TOMADOR_CONSUMIDOR = 281,
        DOCUMENTO_BLOQUEADO_IMPRESSAO_SEM_CONFIRMACAO_LEITURA = 282,
        DocumentRejectedOriginalSituationMaintained = 283,
        EPEC_CAN_RESEND = 284,
        EPEC_STORED_OFFLINE_TORRELIO = 285,
        EPEC_TREATED = 286,
        EventReturnedSefaz635 = 287,
        FinalizadoSemProtocoloERP = 288,
        FinishedFromStatusAbortedAutorization = 289,
        ForceAbortAbortError = 290,
        ForceAbortAutomate = 291,
        InvalidADe = 292,
        NotAllowedAutCancel = 293,
        RETENCAO_ICMS_PAUTA = 294,
        RejectedAutomatedChangeReprocessingToActive = 295,
        RetornoCanceladoERP = 296,
        SENDING_EVENT_IN_CONTINGENCY = 297,
        SefazUnavailable = 298,
        UNPROCESSED_UNCONFIRMED = 299,
        // Read or written by 017's send, batch, integration and connector-filter processors; values not known from the code.
        AwaitingForIntegration = 300,
        ChangeScenarioContinues = 301,
        ContingencyAuthorized = 302,
        DACTEBuilding = 303,
        DoENIWithDifferentXML = 304,
        ErrorCheckingPrintingConfig = 305,
        FailedCteFs = 306,
        FailedOfflineCTe = 307,
        FailedOtherIssues = 308,
        MessageReceived = 309,
        ModelRejection = 310,
        NotAuthorizedNFeEmissionTool = 311,
        ProcessCreated = 312,
        ReportDataCreated = 313,
        UserComplementary = 314,
        // Read by 015's batch processor (retransmission wait, CT-e status recovered); values not known from the code.
        AguardandoRetransmissao = 315,
        /// <summary>
        /// At 316 this is the highest value in the enum. No underlying type is declared, so the
        /// values are int.
        /// </summary>
        CTE_RECOVERED_STATUS = 316,

    }
}

/*
 * Names the entry download kinds, and each member carries a Portuguese DescriptionAttribute label
 * that can be read through reflection. Values count up implicitly from 0 to 27 and then skip 28 to
 * an explicit 29. They count on implicitly to 39, and 40 to 44 are set by hand. Inserting,
 * removing or reordering a member therefore changes the numbers of every implicit member after it.
 */
using System.ComponentModel;

namespace JalvaTec.eForms.VO.Monitor
{
    /// <summary>
    /// Tipos de downloads de entrada de uma nota fiscal
    /// </summary>
    public enum EntryDownloadKindEnum
    {
        /// <summary>
        /// As the first implicit member this is 0, the default value of the enum, so an unset field
        /// of this type reads as ProcAuthorization.
        /// </summary>
        [Description("Proc Autorização")]
        ProcAuthorization,
        [Description("Proc Cancelamento")]
        ProcCancel,
        [Description("Proc Evento de Cancelamento")]
        ProcEventCancel,
        [Description("Proc Evento de Carta de Correção")]
        ProcEventCCe,
        [Description("Proc Evento de Encerramento")]
        ProcEventClose,
        [Description("Proc Evento de Inclusão do Condutor")]
        ProcEventConductorInclusion,
        [Description("Proc Evento de Registro do Multimodal")]
        ProcEventMultimodal,
        [Description("Evento de Ciência da Operação")]
        ProcEventOperationKnowledge,
        [Description("Evento de Confirmação da Operação")]
        ProcEventOperationConfirmed,
		[Description("Evento de Operação Não Realizada")]
        ProcEventOperationNotRealized,
		[Description("Evento de Desconhecimento da Operação")]
		ProcEventOperationUnknown,
        [Description("Evento de Prestação do Serviço em Desacordo")]
        ProcEventServiceDeliveryInDisagreement,
        [Description("Averbação para Exportação")]
        ProcEventAverbationForExport,
        [Description("Evento de Inclusão de DFe")]
        ProcEventDFeInclusion,
        [Description("Proc Evento de Comprovante de Entrega")]
        ProcEventDeliveryReceipt,
        [Description("Proc Evento de Cancelamento de Comprovante de Entrega")]
        ProcEventCancDeliveryReceipt,
        [Description("Evento de Vistoria SUFRAMA")]
        ProcEventSuframaSurvey,
        [Description("Evento de Internalização SUFRAMA")]
        ProcEventSuframaInternalization,
        [Description("Evento de Confirmação de Serviço de Transporte")]
        ProcEventTransportOperationConfirm,
        [Description("Evento de Cancelamento de Prestação do Serviço em Desacordo")]
        ProcEventCancelServiceDeliveryInDisagreement,
        /// <summary>
        /// Counting from ProcAuthorization at 0, this member is 20, and ProcEventCancelInsuccess
        /// below it is 21.
        /// </summary>
        [Description("Evento de Insucesso da Entrega")]
        ProcEventInsuccess,
        [Description("Cancelamento de Evento de Insucesso da Entrega")]
        ProcEventCancelInsuccess,
        [Description("Evento de Conciliação financeira")]
        ProcEventFinancialConciliation,
        [Description("Cancelamento de Conciliação financeira")]
        ProcEventCancelFinancialConciliation,
        [Description("Evento de Informação de Efetivo Pagamento Integral para Liberar Crédito Presumido do Adquirente")]
        ProcEventNFeEffectivePayment,
        [Description("Evento de Importação em ALC/ZFM Não Convertida em Isenção")]
        ProcEventNFeImportALCZFM,
        [Description("Evento de Perecimento, Perda, Roubo ou Furto Durante o Transporte Contratado pelo Fornecedor")]
        ProcEventNFeLossOrTheftEventBySupplier,
        /// <summary>
        /// Last member of the first implicit run, with value 27; no member takes 28.
        /// </summary>
        [Description("Evento de Fornecimento Não Realizado com Pagamento Antecipado")]
        ProcEventNFeNoSupplyWithAdvancePayment,
        // SKIPPED - 28
        [Description("Evento de Cancelamento de Evento")]
        ProcEventNFeGenericCancellationEvent = 29,
        /// <summary>
        /// Implicit counting resumes after the explicit 29, so this is 30, and the run ends with
        /// ProcEventNFeCBSTransferFisco at 39.
        /// </summary>
        [Description("Evento de Manifestação sobre Pedido de Transferência de Crédito de CBS em Operações de Sucessão")]
        ProcEventNFeCBSTransfer,
        [Description("Evento de Manifestação sobre Pedido de Transferência de Crédito de IBS em Operações de Sucessão")]
        ProcEventNFeIBSTransfer,
        [Description("Evento de Solicitação de Apropriação de Crédito Presumido ")]
        ProcEventNFePresumedCreditAppropriation,
        [Description("Evento de Perecimento, Perda, Roubo ou Furto Durante o Transporte Contratado pelo Adquirente")]
        ProcEventNFeLossOrTheftEventByAcquirer,
        [Description("Evento de Aceite de Débito na Apuração por Emissão de Nota de Crédito")]
        ProcEventNFeDebitAcceptanceByCreditNote,
        [Description("Evento de Imobilização de Item")]
        ProcEventNFeItemImmobilization,
        [Description("Evento de Solicitação de Apropriação de Crédito de Combustível")]
        ProcEventNFeFuelCreditAppropriation,
        [Description("Evento de Solicitação de Apropriação de Crédito para Bens e Serviços que Dependem de Atividade do Adquirente")]
        ProcEventNFeDependentActivityCreditAppropriation,
        [Description("Evento de Manifestação do Fisco sobre Pedido de Transferência de Crédito de IBS em Operações de Sucessão ")]
        ProcEventNFeIBSTransferFisco,
        [Description("Evento de Manifestação do Fisco sobre Pedido de Transferência de Crédito de CBS em Operações de Sucessão ")]
        ProcEventNFeCBSTransferFisco,
        /// <summary>
        /// Pinned to 40, which is also the next implicit value after 39. A member added between
        /// here and ProcEventNFeCBSTransferFisco would push that implicit run to 40 too, and C#
        /// accepts the duplicate value without error.
        /// </summary>
        [Description("Evento de Vinculação do Pagamento")] // CT-e
        ProcEventCTePaymentLink = 40,
        [Description("Evento de Cancelamento da Vinculação do Pagamento")]
        ProcEventCTeCancelPaymentLink = 41,
        /// <summary>
        /// Shares its Description text with ProcEventCTePaymentLink, so a lookup by label alone
        /// cannot tell the two apart; only the value 42 or the member name does.
        /// </summary>
        [Description("Evento de Vinculação do Pagamento")] //nfe
        ProcEventNFePaymentLink = 42,

        /// <summary>
        /// Its label repeats that of ProcEventNFeDebitAcceptanceByCreditNote (value 34) and adds
        /// the origin tax authority, so the two labels differ only in that ending.
        /// </summary>
        [Description("Evento de Aceite de Débito na Apuração por Emissão de Nota de Crédito pelo Fisco de Origem")]
        XmlAceiteDebitoFiscoOrigem = 43,

        /// <summary>
        /// Highest value, 44; a new member placed after it without an explicit number would get 45.
        /// </summary>
        [Description("Retorno da Consulta DF-e")]
        CstatMDeRecepcaoXml = 44,
    }
}

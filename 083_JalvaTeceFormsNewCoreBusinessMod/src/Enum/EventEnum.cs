/*
 * Lists the fiscal document events for NF-e, NFC-e, CT-e and MDF-e. Each member pairs a display
 * label in its Description attribute with a six-digit event code in its EventType attribute, and
 * both are read through reflection. Integer values follow declaration order except where set
 * outright at 58, 72 and 100, so inserting a member shifts every later one up to the next explicit
 * value and changes any integer already stored. Codes are not unique across members: 110111 and
 * 110110 recur for different document families, so turning a code back into a member needs the
 * document type as well.
 */
using System.ComponentModel;
using JalvaTec.eForms.New.Core.Business.Model.VO.Event;
namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    public enum EventEnum
    {

        /// <summary>
        /// Implicit value 0, so default(EventEnum) and an unset field give NFeCCe rather than
        /// Unknown.
        /// </summary>
        [Description("Carta de correção NFe"), EventType(Code = "110110")]
        NFeCCe,

        [Description("Cancelamento NFe"), EventType(Code = "110111")]
        NFeCanc,

        [Description("Confirmação da operação NFe"), EventType(Code = "210200")]
        NFeOperationConfirm,

        [Description("Ciência da operação NFe"), EventType(Code = "210210")]
        NFeOperationKnowledge,

        [Description("Desconhecimento da operação NFe"), EventType(Code = "210220")]
        NFeOperationUnknown,

        [Description("Operação não realizada NFe"), EventType(Code = "210240")]
        NFeOperationNotConfirmed,

        /// <summary>
        /// Same code 110111 as NFeCanc, and CTeCanc and NFCeCanc reuse it too, so only the member
        /// or its description tells these cancellations apart.
        /// </summary>
        [Description("Cancelamento MDFe"), EventType(Code = "110111")]
        MDFeCancel,

        [Description("Encerramento MDFe"), EventType(Code = "110112")]
        MDFeClosing,

        [Description("Cancelamento CTe"), EventType(Code = "110111")]
        CTeCanc,

        [Description("Carta de correção CTe"), EventType(Code = "110110")]
        CTeCCe,

        [Description("EPEC"), EventType(Code = "110113")]
        CTeEPEC,

        [Description("Registros do multimodal CT-e"), EventType(Code = "110160")]
        CTeMultimodal,

        [Description("Inclusão de Condutor MDFe"), EventType(Code = "110114")]
        MDFeConductorInclusion,

        [Description("Cancelamento NFCe"), EventType(Code = "110111")]
        NFCeCanc,

        /// <summary>
        /// NFeEPEC is 14 with code 110140, while CTeEPEC is 10 with 110113; the two EPEC events
        /// share neither value nor code.
        /// </summary>
        [Description("EPEC NF-e"), EventType(Code = "110140")]
        NFeEPEC,

        /// <summary>
        /// The extension group runs from 15 to 22: requests 111500 and 111501, their cancellations
        /// 111502 and 111503, then responses 411500 through 411503.
        /// </summary>
        [Description("Pedido de Prorrogação Primeiro Prazo NF-e"), EventType(Code = "111500")]
        NFeRequestOfExtensionFirstTime,

        [Description("Pedido de Prorrogação Segundo Prazo NF-e"), EventType(Code = "111501")]
        NFeRequestOfExtensionSecondTime,

        [Description("Cancelamento de Pedido de Prorrogação Primeiro Prazo NF-e"), EventType(Code = "111502")]
        NFeCancelOfRequestOfExtensionFirstTime,

        [Description("Cancelamento de Pedido de Prorrogação Segundo Prazo NF-e"), EventType(Code = "111503")]
        NFeCancelOfRequestOfExtensionSecondTime,

        [Description("Resposta de Pedido de Prorrogação Primeiro Prazo NF-e"), EventType(Code = "411500")]
        NFeResponseOfRequestOfExtensionFirstTime,

        [Description("Resposta de Pedido de Prorrogação Segundo Prazo NF-e"), EventType(Code = "411501")]
        NFeResponseOfRequestOfExtensionSecondTime,

        [Description("Resposta de Cancelamento de Pedido de Prorrogação Primeiro Prazo NF-e"), EventType(Code = "411502")]
        NFeResponseOfCancelOfRequestOfExtensionFirstTime,

        [Description("Resposta de Cancelamento de Pedido de Prorrogação Segundo Prazo NF-e"), EventType(Code = "411503")]
        NFeResponseOfCancelOfRequestOfExtensionSecondTime,

        [Description("Prestação do Serviço em Desacordo CT-e"), EventType(Code = "610110")]
        CTeServiceDeliveryInDisagreement,

        [Description("Averbação para Exportação"), EventType(Code = "790700")]
        NFeAverbationForExport,
        
        [Description("Informações da GTV"), EventType(Code = "110170")]
        CTeGTV,
        
        /// <summary>
        /// Code 310112 differs from MDFeClosing's 110112 only in its first digit, so the two
        /// closings stay separate members.
        /// </summary>
        [Description("Encerramento Fisco"), EventType(Code = "310112")]
        MDFeClosingFisco,
        
        [Description("Inclusão de DF-e MDF-e"), EventType(Code = "110115")]
        MDFeDFeInclusion,
        
        [Description("Comprovante de Entrega Eletrônico do CT-e"), EventType(Code = "110180")]
        CTeDeliveryReceipt,
        
        [Description("Cancelamento do Comprovante de Entrega Eletrônico do CT-e"), EventType(Code = "110181")]
        CTeCancDeliveryReceipt,
        
        /// <summary>
        /// Explicit 58 leaves 30 through 57 unused; later members count on from here, with
        /// CTeInsuccess at 59 and NFeGenericCancellationEvent at 65.
        /// </summary>
        [Description("Cancelamento Prestação do Serviço em Desacordo CT-e"), EventType(Code = "610111")]
        CTeCancelServiceDeliveryInDisagreement = 58,
        
        [Description("Insucesso na Entrega do CT-e"), EventType(Code = "110190")]
        CTeInsuccess,
        
        [Description("Cancelamento do Insucesso de Entrega do CT-e"), EventType(Code = "110191")]
        CTeCancelInsuccess,

        [Description("Conciliação Financeira NF-e"), EventType(Code = "110750")]
        NFeFinancialConciliation,

        [Description("Cancelamento do evento de Conciliação Financeira NF-e"), EventType(Code = "110751")]
        NFeCancelFinancialConciliation,

        [Description("Insucesso de entrega NF-e"), EventType(Code = "110192")]
        NFeInsuccess,

        [Description("Cancelamento do evento de insucesso de entrega NF-e"), EventType(Code = "110193")]
        NFeCancelInsuccess,

        /// <summary>
        /// Code 110001 is the only cancellation code here apart from the per-document 110111 ones.
        /// </summary>
        [Description("Cancelamento de Evento"), EventType(Code = "110001")]
        NFeGenericCancellationEvent,

        [Description("Informação de efetivo pagamento integral para liberar crédito presumido do adquirente"), EventType(Code = "112110")]
        NFeEffectivePayment, 

        [Description("Importação em ALC/ZFM não convertida em isenção"), EventType(Code = "112120")]
        NFeImportALCZFM, 

        [Description("Perecimento, perda, roubo ou furto durante o transporte contratado pelo fornecedor"), EventType(Code = "112130")]
        NFeLossOrTheftEventBySupplier,

        [Description("Fornecimento não realizado com pagamento antecipado"), EventType(Code = "112140")]
        NFeNoSupplyWithAdvancePayment,

        [Description("Solicitação de Apropriação de crédito presumido"), EventType(Code = "211110")]
        NFePresumedCreditAppropriation,

        /// <summary>
        /// Explicit 72 skips 71, which no member takes; NFePresumedCreditAppropriation before it is
        /// 70.
        /// </summary>
        [Description("Perecimento, perda, roubo ou furto durante o transporte contratado pelo adquirente"), EventType(Code = "211124")]
        NFeLossOrTheftEventByAcquirer = 72,

        [Description("Aceite de débito na apuração por emissão de nota de crédito"), EventType(Code = "211128")]
        NFeDebitAcceptanceByCreditNote,

        [Description("Imobilização de Item"), EventType(Code = "211130")]
        NFeItemImmobilization,

        [Description("Solicitação de Apropriação de Crédito de Combustível"), EventType(Code = "211140")]
        NFeFuelCreditAppropriation,

        [Description("Solicitação de Apropriação de Crédito para bens e serviços que dependem de atividade do adquirente"), EventType(Code = "211150")]
        NFeDependentActivityCreditAppropriation,

        [Description("Manifestação sobre Pedido de Transferência de Crédito de IBS em Operações de Sucessão"), EventType(Code = "212110")]
        NFeIBSTransfer,

        [Description("Manifestação sobre Pedido de Transferência de Crédito CBS em Operações de Sucessão"), EventType(Code = "212120")]
        NFeCBSTransfer,

        [Description("Manifestação do Fisco sobre Pedido de Transferência de Crédito de IBS em Operações de Sucessão"), EventType(Code = "412120")]
        NFeIBSTransferFisco,

        [Description("Manifestação do Fisco sobre Pedido de Transferência de Crédito de CBS em Operações de Sucessão"), EventType(Code = "412130")]
        NFeCBSTransferFisco,


        /// <summary>
        /// Value 81, counting on from NFeCBSTransferFisco at 80.
        /// </summary>
        [Description("Atualização da Data de Previsão de Entrega"), EventType(Code = "112150")]
        NFeUpdateEstimatedDeliveryDate,

        [Description("Vinculação do Pagamento"), EventType(Code = "110300")]
        CTePaymentLink,

        [Description("Cancelamento da Vinculação do Pagamento"), EventType(Code = "110301")]
        CTeCancelPaymentLink,
        /// <summary>
        /// Value 84, the last member with attributes; CTePaymentLink and CTeCancelPaymentLink
        /// before it are 82 and 83.
        /// </summary>
        [Description("Registro de Passagem Automático"), EventType(Code = "510620")]
        CTeAutomaticPassageRegistry,
        // Event kinds 017's adjustment processor switches on; their codes and stored values are not known from the code.
        CorrectionRetaken,
        /// <summary>
        /// Values run on implicitly: CorrectionRetaken 85, this member 86, then 87 and 88. None of
        /// these four has a Description or EventType attribute, so a reflection lookup finds no
        /// label or code for them.
        /// </summary>
        ServicesProvidedAbroad,
        ServicesProvidedAbroadArtFourteen,
        CorrectionServicesProvidedAbroadArtFourteen,

        /// <summary>
        /// Set to 100 rather than left at 89. Only eleven more implicit members fit after 88 before
        /// one reaches 100, and C# accepts that duplicate without complaint, making it equal to
        /// Unknown.
        /// </summary>
        Unknown = 100

    }
}

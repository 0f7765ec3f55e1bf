using System.ComponentModel;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events
{
    /// <summary>
    /// Descrição de cada evento: https://www.nfe.fazenda.gov.br/portal/exibirArquivo.aspx?conteudo=uXcHuzm27lQ=
    /// </summary>
    public enum EventEnum
    {
        /// <summary>
        /// Members without an explicit value number themselves from 0 in declaration order, so
        /// inserting or reordering here shifts the numeric value of every later member.
        /// </summary>
        [EventType(Code ="110110")]
        [Description("Carta de correção NFe")]
        NFeCCe,
        /// <summary>
        /// 110111 is also used by MDFeCancel, CTeCanc and NFCeCanc; any lookup from code to member
        /// must also consider the document type or it will pick an arbitrary one.
        /// </summary>
        [EventType(Code = "110111")]
        [Description("Cancelamento NFe")]
        NFeCanc,
        [EventType(Code = "210200")]
        [Description("Confirmação da operação")]
        NFeOperationConfirm,
        [EventType(Code = "210210")]
        [Description("Ciência da operação")]
        NFeOperationKnowledge,
        [EventType(Code = "210220")]
        [Description("Desconhecimento da operação")]
        NFeOperationUnknown,
        [EventType(Code = "210240")]
        [Description("Operação não realizada")]
        NFeOperationNotConfirmed,
        /// <summary>
        /// Same code as NFeCanc; only the enum member and description tell these cancellations
        /// apart.
        /// </summary>
        [EventType(Code = "110111")]
        [Description("Cancelamento MDFe")]
        MDFeCancel,
        [EventType(Code = "110112")]
        [Description("Encerramento MDFe")]
        MDFeClosing,
        [EventType(Code = "110111")]
        [Description("Cancelamento CTe")]
        CTeCanc,
        [EventType(Code = "110110")]
        [Description("Carta de correção CTe")]
        CTeCCe,
        [EventType(Code = "110113")]
        [Description("EPEC CTe")]
        CTeEPEC,
        [EventType(Code = "110160")]
        [Description("Registros do multimodal CTe")]
        CTeMultimodal,
        [EventType(Code = "110114")]
        [Description("Inclusão de Condutor MDFe")]
        MDFeConductorInclusion,
        [EventType(Code = "110111")]
        [Description("Cancelamento NFCe")]
        NFCeCanc,
        [EventType(Code = "110140")]
        [Description("EPEC NF-e")]
        NFeEPEC,
        [EventType(Code = "111500")]
        [Description("Pedido de Prorrogação Primeiro Prazo NF-e")]
        NFeRequestOfExtensionFirstTime,
        [EventType(Code = "111501")]
        [Description("Pedido de Prorrogação Segundo Prazo NF-e")]
        NFeRequestOfExtensionSecondTime,
        [EventType(Code = "111502")]
        [Description("Cancelamento de Pedido de Prorrogação Primeiro Prazo NF-e")]
        NFeCancelOfRequestOfExtensionFirstTime,
        [EventType(Code = "111503")]
        [Description("Cancelamento de Pedido de Prorrogação Segundo Prazo NF-e")]
        NFeCancelOfRequestOfExtensionSecondTime,
        [EventType(Code = "411500")]
        [Description("Resposta de Pedido de Prorrogação Primeiro Prazo NF-e")]
        NFeResponseOfRequestOfExtensionFirstTime,
        [EventType(Code = "411501")]
        [Description("Resposta de Pedido de Prorrogação Segundo Prazo NF-e")]
        NFeResponseOfRequestOfExtensionSecondTime,
        [EventType(Code = "411502")]
        [Description("Resposta de Cancelamento de Pedido de Prorrogação Primeiro Prazo NF-e")]
        NFeResponseOfCancelOfRequestOfExtensionFirstTime,
        [EventType(Code = "411503")]
        [Description("Resposta de Cancelamento de Pedido de Prorrogação Segundo Prazo NF-e")]
        NFeResponseOfCancelOfRequestOfExtensionSecondTime,
        [EventType(Code = "610110")]
        [Description("Prestação do Serviço em Desacordo CT-e")]
        CTeServiceDeliveryInDisagreement,
        [EventType(Code = "790700")]
        [Description("Averbação para Exportação")]
        NFeAverbationForExport,
        [EventType(Code = "110170")]
        [Description("Informações da GTV")]
        CTeGTV,
        [EventType(Code = "310112")]
        [Description("Encerramento Fisco")]
        MDFeClosingFisco,
        [EventType(Code = "110115")]
        [Description("Inclusão de DF-e MDF-e")]
        MDFeDFeInclusion,
        [EventType(Code = "110180")]
        [Description("Comprovante de Entrega do CT-e")]
        CTeDeliveryReceipt,
        [EventType(Code = "110181")]
        [Description("Cancelamento do Comprovante de Entrega do CT-e")]
        CTeCancDeliveryReceipt,
        [EventType(Code = "990900")]
        [Description("Vistoria SUFRAMA")]
        NFeSuframaSurvey,
        [EventType(Code = "990910")]
        [Description("Internalização SUFRAMA")]
        NFeSuframaInternalization,
        [EventType(Code = "310610")]
        [Description("MDF-e Autorizado para CT-e")]
        CTeAuthorizedMDFe,
        [EventType(Code = "310611")]
        [Description("MDF-e Cancelado para CT-e")]
        CTeCanceledMDFe,
        [EventType(Code = "700700")]
        [Description("Registro de saída")]
        NFeCheckout,
        [EventType(Code = "700710")]
        [Description("Cancelamento do Registro de saída")]
        NFeCancCheckout,
        [EventType(Code = "610600")]
        [Description("CT-e Autorizado para NF-e")]
        NFeCTeAuthorization,
        [EventType(Code = "610601")]
        [Description("CT-e Cancelado para NF-e")]
        NFeCTeCanc,
        [EventType(Code = "610610")]
        [Description("MDF-e autorizado para NF-e")]
        NFeMDFeAuthorization,
        [EventType(Code = "610611")]
        [Description("MDF-e cancelado para NF-e")]
        NFeMDFeCanc,
        [EventType(Code = "110116")]
        [Description("Pagamento da Operação de Transporte")]
        MDFeTransportPayment,
        [EventType(Code = "610500")]
        [Description("Registro de Passagem NF-e")]
        NFePassRecord,
        [EventType(Code = "610501")]
        [Description("Registro de Passagem NF-e Cancelado")]
        NFePassRecordCancel,
        [EventType(Code = "610550")]
        [Description("Registro de Passagem NF-e com BRID ")]
        NFePassRecordBRID,
        [EventType(Code = "610510")]
        [Description("Registro de Passagem MDF-e para NF-e")]
        NFePassRecordMDFe,
        [EventType(Code = "610514")]
        [Description("Registro de Passagem MDF-e com CT-e")]
        NFePassRecordMDFeWithCTe,
        [EventType(Code = "610515")]
        [Description("Cancelamento Registro de Passagem MDF-e com CT-e")]
        NFeCancPassRecordMDFeWithCTe,
        [EventType(Code = "610552")]
        [Description("Registro de Passagem Automático MDF-e para NF-e")]
        NFeAutomaticPassRecordMDFe,
        [EventType(Code = "610554")]
        [Description("Registro de Passagem Automático MDF-e com CT-e")]
        NFeAutomaticPassRecordMDFeWithCTe,
        [EventType(Code = "610614")]
        [Description("MDF-e Autorizado com CT-e")]
        NFeMDFeAuthorizationWithCTe,
        [EventType(Code = "610615")]
        [Description("Cancelamento do MDF-e Autorizado com CT-e")]
        NFeCancMDFeAuthorizationWithCTe,
        [EventType(Code = "310620")]
        [Description("Registro de Passagem CT-e")]
        CTePassRecord,
        [EventType(Code = "510620")]
        [Description("Registro de Passagem Automático CT-e")]
        CTeAutomaticPassRecord,
        [EventType(Code = "110150")]
        [Description("Ator Interessado NF-e")]
        NFeInterestedPlayer,
        [EventType(Code = "110130")]
        [Description("Comprovante de Entrega NF-e")]
        NFeDeliveryReceipt,
        [EventType(Code = "110131")]
        [Description("Cancelamento do Comprovante de Entrega NF-e")]
        NFeCancDeliveryReceipt,
        [EventType(Code = "110117")]
        [Description("Confirmação do serviço de transporte MDF-e")]
        MDFeOperationConfirm,
        [EventType(Code = "110118")]
        [Description("Alteração do Pagamento do Serviço de Transporte MDF-e")]
        MDFePaymentAlteration,
        [EventType(Code = "610111")]
        [Description("Cancelamento do Prestação do Serviço em Desacordo CT-e")]
        CTeCancelServiceDeliveryInDisagreement,
        [EventType(Code = "110190")]
        [Description("Insucesso de entrega CT-e")]
        CTeInsuccess,
        [EventType(Code = "110191")]
        [Description("Cancelamento do evento de insucesso de entrega CT-e")]
        CTeCancelInsuccess,
        [EventType(Code = "110750")]
        [Description("Conciliação Financeira NF-e")]
        NFeFinancialConciliation,
        [EventType(Code = "110751")]
        [Description("Cancelamento do evento de Conciliação Financeira NF-e")]
        NFeCancelFinancialConciliation,
        [EventType(Code = "110192")]
        [Description("Insucesso de entrega NF-e")]
        NFeInsuccess,
        [EventType(Code = "110193")]
        [Description("Cancelamento do evento de insucesso de entrega NF-e")]
        NFeCancelInsuccess,
        /// <summary>
        /// A generic cancellation code distinct from the 110111 cancellations above.
        /// </summary>
        [EventType(Code = "110001")]
        [Description("Cancelamento de Evento")]
        NFeGenericCancellationEvent,
        [EventType(Code = "112110")]
        [Description("Informação de efetivo pagamento integral para liberar crédito presumido do adquirente")]
        NFeEffectivePayment,
        [EventType(Code = "112120")]
        [Description("Importação em ALC/ZFM não convertida em isenção")]
        NFeImportALCZFM,
        [EventType(Code = "112130")]
        [Description("Perecimento, perda, roubo ou furto durante o transporte contratado pelo fornecedor")]
        NFeLossOrTheftEventBySupplier,
        [EventType(Code = "112140")]
        [Description("Fornecimento não realizado com pagamento antecipado")]
        NFeNoSupplyWithAdvancePayment,
        [EventType(Code = "211110")]
        [Description("Solicitação de Apropriação de crédito presumido")]
        NFePresumedCreditAppropriation,
        /// <summary>
        /// The explicit 72 skips 71, which the implicit count would have assigned here; every
        /// member below continues from 73, so removing this value renumbers them.
        /// </summary>
        [EventType(Code = "211124")]
        [Description("Perecimento, perda, roubo ou furto durante o transporte contratado pelo adquirente")]
        NFeLossOrTheftEventByAcquirer = 72,
        [EventType(Code = "211128")]
        [Description("Aceite de débito na apuração por emissão de nota de crédito")]
        NFeDebitAcceptanceByCreditNote,
        [EventType(Code = "211130")]
        [Description("Imobilização de Item")]
        NFeItemImmobilization,
        [EventType(Code = "211140")]
        [Description("Solicitação de Apropriação de Crédito de Combustível")]
        NFeFuelCreditAppropriation,
        [EventType(Code = "211150")]
        [Description("Solicitação de Apropriação de Crédito para bens e serviços que dependem de atividade do adquirente")]
        NFeDependentActivityCreditAppropriation,
        [EventType(Code = "212110")]
        [Description("Manifestação sobre Pedido de Transferência de Crédito de IBS em Operações de Sucessão")]
        NFeIBSTransfer,
        [EventType(Code = "212120")]
        [Description("Manifestação sobre Pedido de Transferência de Crédito CBS em Operações de Sucessão")]
        NFeCBSTransfer,
        [EventType(Code = "412120")]
        [Description("Manifestação do Fisco sobre Pedido de Transferência de Crédito de IBS em Operações de Sucessão")]
        NFeIBSTransferFisco,
        [EventType(Code = "412130")]
        [Description("Manifestação do Fisco sobre Pedido de Transferência de Crédito de CBS em Operações de Sucessão")]
        NFeCBSTransferFisco,
        [EventType(Code = "112150")]
        [Description("Atualização da Data de Previsão de Entrega")]
        NFeUpdateEstimatedDeliveryDate,
        /// <summary>
        /// 110300 is shared with NFePaymentLink below; code lookups are ambiguous for this pair
        /// too.
        /// </summary>
        [EventType(Code = "110300")]
        [Description("Vinculação do Pagamento")]
        CTePaymentLink,
        [EventType(Code = "110301")]
        [Description("Cancelamento da Vinculação do Pagamento")]
        CTeCancelPaymentLink,
        /// <summary>
        /// Last implicit member, numbered 84, which stays clear of Unknown's 100.
        /// </summary>
        [EventType(Code = "110300")]
        [Description("Vinculação do Pagamento")]
        NFePaymentLink,

        // Debit acceptance by the origin fisco, read by the eMonitor entry download; its event code is not known from the code.
        [Description("Aceite de Débito pelo Fisco de Origem")]
        CT_E_EVENT_ACEITE_DEBITO_FISCO_ORIGEM,
        /// <summary>
        /// Fixed at 100 so it stays apart from the implicit sequence; the sequence must not grow
        /// far enough to reach 100.
        /// </summary>
        Unknown = 100,

        // The members below follow Unknown, so they take 101 onwards.

        // An NF-e kind DFeConsultSEFAZManager maps to a DFe return kind; its event code and value are not known from the code.
        MANIFESTACAODESTINATARIO_EVENTO_NAO_REALIZADO,
        // An NF-e kind DFeConsultSEFAZManager maps to a DFe return kind; its event code and value are not known from the code.
        INUTILIZACAO,
        // An NF-e kind DFeConsultSEFAZManager maps to a DFe return kind; its event code and value are not known from the code.
        CANCELAMENTO_POR_SUBSTITUICAO,
        // An NF-e kind DFeConsultSEFAZManager maps to a DFe return kind; its event code and value are not known from the code.
        AUTORIZACAO_USO_EXTERNO,
        // An NF-e kind DFeConsultSEFAZManager maps to a DFe return kind; its event code and value are not known from the code.
        EVENTOCANCELNFCOM,
        // An NF-e kind DFeConsultSEFAZManager maps to a DFe return kind; its event code and value are not known from the code.
        CANCELAMENTONFCOM,
        // An NF-e kind DFeConsultSEFAZManager maps to a DFe return kind; its event code and value are not known from the code.
        PROCINCLUSAODFE,
        // An NF-e kind DFeConsultSEFAZManager maps to a DFe return kind; its event code and value are not known from the code.
        EVENTODESCONHECIMENTOTRANSPORTE,
        // An NF-e kind DFeConsultSEFAZManager maps to a DFe return kind; its event code and value are not known from the code.
        CANCELCANCELAMENTODFE,
        // An NF-e kind DFeConsultSEFAZManager maps to a DFe return kind; its event code and value are not known from the code.
        CANCELINCLUSAODFE,
        // An NF-e kind DFeConsultSEFAZManager maps to a DFe return kind; its event code and value are not known from the code.
        CREDITO_OUTORGADO,
        // An NF-e kind DFeConsultSEFAZManager maps to a DFe return kind; its event code and value are not known from the code.
        CANCELAMENTO_CREDITO_OUTORGADO,
        // An NF-e kind DFeConsultSEFAZManager maps to a DFe return kind; its event code and value are not known from the code.
        DESTINACAO_CONSUMO_PESSOAL,

        // A CT-e kind DFeConsultSEFAZManager maps to a DFe return kind; its event code and value are not known from the code.
        EVENTOCIENCIA_OPERACAO_CTE,
        // A CT-e kind DFeConsultSEFAZManager maps to a DFe return kind; its event code and value are not known from the code.
        EVENTOINUTILIZACAO_CTE,
        // A CT-e kind DFeConsultSEFAZManager maps to a DFe return kind; its event code and value are not known from the code.
        EVENTOCTE_SUBSTITUICAO,
        // A CT-e kind DFeConsultSEFAZManager maps to a DFe return kind; its event code and value are not known from the code.
        EVENTOCONFIRMAPRESTACAO_CTE,
        // A CT-e kind DFeConsultSEFAZManager maps to a DFe return kind; its event code and value are not known from the code.
        EVENTORECHAMADAPAGAMENTO_CTE,
        // A CT-e kind DFeConsultSEFAZManager maps to a DFe return kind; its event code and value are not known from the code.
        EVENTOALTERACAO_CONTRATO_CTE,
        // A CT-e kind DFeConsultSEFAZManager maps to a DFe return kind; its event code and value are not known from the code.
        EVENTOMDFE_VINCULO_NF_MENSAGEM_CARGA,
        // A CT-e kind DFeConsultSEFAZManager maps to a DFe return kind; its event code and value are not known from the code.
        EVENTOMDFE_VINCULO_NF_MENSAGEM_CARGA_AUT,

        // An MDF-e kind DFeConsultSEFAZManager maps to a DFe return kind; its event code and value are not known from the code.
        EVENTOPENDINC_MDFE,
        // An MDF-e kind DFeConsultSEFAZManager maps to a DFe return kind; its event code and value are not known from the code.
        EVENTOINCLUSAONFFORAMDFE,
        // An MDF-e kind DFeConsultSEFAZManager maps to a DFe return kind; its event code and value are not known from the code.
        EVENTOFORCA_INTERROMPERCONTRATO_MDFE,

        // Read by the entry NF-e event search (events the service emits itself and skips, and the invoice/payment/consignment events it integrates); its event code and value are not known from the code.
        INFO_EFETIVO_PAGAMENTO_INTEGRAL_ISENCAO_GANHO_ALTERNATIVO,
        // Read by the entry NF-e event search (events the service emits itself and skips, and the invoice/payment/consignment events it integrates); its event code and value are not known from the code.
        CANCELAMENTO_NEOTRADER,
        // Read by the entry NF-e event search (events the service emits itself and skips, and the invoice/payment/consignment events it integrates); its event code and value are not known from the code.
        CONFIRMACAO_OPERACAO_NEOTRADER,
        // Read by the entry NF-e event search (events the service emits itself and skips, and the invoice/payment/consignment events it integrates); its event code and value are not known from the code.
        CONFIRMACAO_OPERACAO_OUTROS_MS,
        // Read by the entry NF-e event search (events the service emits itself and skips, and the invoice/payment/consignment events it integrates); its event code and value are not known from the code.
        CIENCIA_OPERACAO_OUTROS_MS,
        // Read by the entry NF-e event search (events the service emits itself and skips, and the invoice/payment/consignment events it integrates); its event code and value are not known from the code.
        DESCONHECIMENTO_OPERACAO_NEOTRADER,
        // Read by the entry NF-e event search (events the service emits itself and skips, and the invoice/payment/consignment events it integrates); its event code and value are not known from the code.
        DESCONHECIMENTO_OPERACAO_OUTROS_MS,
        // Read by the entry NF-e event search (events the service emits itself and skips, and the invoice/payment/consignment events it integrates); its event code and value are not known from the code.
        OPERACAO_NAO_REALIZADA_NEOTRADER,
        // Read by the entry NF-e event search (events the service emits itself and skips, and the invoice/payment/consignment events it integrates); its event code and value are not known from the code.
        OPERACAO_NAO_REALIZADA_OUTROS_MS,
        // Read by the entry NF-e event search (events the service emits itself and skips, and the invoice/payment/consignment events it integrates); its event code and value are not known from the code.
        CIENCIA_OPERACAO_NEOTRADER,
        // Read by the entry NF-e event search (events the service emits itself and skips, and the invoice/payment/consignment events it integrates); its event code and value are not known from the code.
        DESVINCULAR_PAGAMENTO,
        // Read by the entry NF-e event search (events the service emits itself and skips, and the invoice/payment/consignment events it integrates); its event code and value are not known from the code.
        VINCULAR_FATURA,
        // Read by the entry NF-e event search (events the service emits itself and skips, and the invoice/payment/consignment events it integrates); its event code and value are not known from the code.
        VINCULAR_DUPLICATA,
        // Read by the entry NF-e event search (events the service emits itself and skips, and the invoice/payment/consignment events it integrates); its event code and value are not known from the code.
        DESVINCULAR_FATURA,
        // Read by the entry NF-e event search (events the service emits itself and skips, and the invoice/payment/consignment events it integrates); its event code and value are not known from the code.
        PRORROGACAO_PENDENTE,
        // Read by the entry NF-e event search (events the service emits itself and skips, and the invoice/payment/consignment events it integrates); its event code and value are not known from the code.
        CANCELAMENTO_PENDENTE,
        // Read by the entry NF-e event search (events the service emits itself and skips, and the invoice/payment/consignment events it integrates); its event code and value are not known from the code.
        CANCELAMENTO_DUPLICATA,
        // Read by the entry NF-e event search (events the service emits itself and skips, and the invoice/payment/consignment events it integrates); its event code and value are not known from the code.
        CONSIGNACAO_MERCADORIA,

        // Read by the entry documents grid's last-manifestation filter; its event code and value are not known from the code.
        EntryRequestEvent,
        // Read by the entry documents grid's last-manifestation filter; its event code and value are not known from the code.
        ReceiptOrReturnOfEmissionEvent,

        // Read by the CT-e and CT-e OS event searches; its event code and value are not known from the code.
        EmissaoEPEC,
        // Read by the CT-e and CT-e OS event searches; its event code and value are not known from the code.
        DisponibilizacaoNotaTecnicaCTe,
        // Read by the CT-e and CT-e OS event searches; its event code and value are not known from the code.
        CTePrestadoEmbarcadorNaoInformado,
        // Read by the CT-e OS event search (its service-in-disagreement event, beside the CT-e one); its event code and value are not known from the code.
        CTeOS,

        // Read by Cold (substitution tag, read with the cancellations) and the Cold sync (denied CT-e, read with the registry events); its event code and value are not known from the code.
        SubstitutionTag,
        // Read by Cold (substitution tag, read with the cancellations) and the Cold sync (denied CT-e, read with the registry events); its event code and value are not known from the code.
        DeniedCTe,

        // Read by EventsHelper's choice of processing message (the MDF-e recipient's unknown-operation manifestation); its event code and value are not known from the code.
        Desconhecimento_Destinatario_MDFe
    }

    /// <summary>
    /// Método que implementa a assinatura de validações customizadas para eventos caso ocorra algum
    /// erro na sua criação ou em seu envio para o sefaz, o erro será lançado.
    /// </summary>
    public delegate void CustomVerify();
}

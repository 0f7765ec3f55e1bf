using JalvaTec.eForms.VO.Util;
using System.ComponentModel;

namespace JalvaTec.eForms.VO.Log
{
    /// <summary>
    /// Values 0..43 are explicit and recorded in logs, so each number must stay tied to its action;
    /// the Description texts are the labels shown for them.
    /// </summary>
    public enum ActionEnum
    {
        /// <summary>
        /// Realizada ação de Imprimir
        /// </summary>
        [Description("Imprimir")]
        Print = 0,

        /// <summary>
        /// Realizada ação de Reprocessar
        /// </summary>
        [Description("Reprocessar")]
        Reprocess = 1,

        /// <summary>
        /// Realizada ação de Confirmar
        /// </summary>
        [Description("Confirmar")]
        Confirm = 2,

        /// <summary>
        /// Realizada ação de Abortar
        /// </summary>
        [Description("Abortar")]
        Abort = 3,

        /// <summary>
        /// Realizada ação de Buscar Eventos
        /// </summary>
        [Description("Buscar Eventos")]
        SearchEvents = 4,

        /// <summary>
        /// Realizada ação de Download
        /// </summary>
        [Description("Download")]
        Download = 5,

        /// <summary>
        /// Realizada ação de Imprimir FSDA ou Mdfe
        /// </summary>
        [Description("Imprimir FS/FS-DA")]
        PrintFSFSDA = 6,

        /// <summary>
        /// Realizada ação de Aguardar Cancelamento
        /// </summary>
        [Description("Aguardar Cancelamento")]
        WaitingCancelling = 7,

        /// <summary>
        /// Realizada ação de Operação de Confirmada
        /// </summary>
        [Description("Operação Confirmada")]
        OperationConfirm = 8,

        /// <summary>
        /// Realizada ação de Operação não Confirmada
        /// </summary>
        [Description("Operação não Confirmada")]
        OperationNotConfirmed = 9,

        /// <summary>
        /// Realizada ação de Operação Conhecimento
        /// </summary>
        [Description("Ciência da Operação")]
        OperationKnowledge = 10,

        /// <summary>
        /// Realizada ação de Operação Desconhecimento
        /// </summary>
        [Description("Desconhecimento da Operação")]
        OperationUnknow = 11,

        /// <summary>
        /// Realizada ação de Ignorar (MDF-e)
        /// </summary>
        [Description("Ignorar")]
        Ignore = 12,

        /// <summary>
        /// Criação de forma manual da integração de autorização
        /// </summary>
        [Description("Integração de Autorização")]
        IntegrationAuthorization = 13,

        /// <summary>
        /// Criação de forma manual da integração de cancelamento
        /// </summary>
        [Description("Integração de Cancelamento")]
        IntegrationCancel = 14,

        /// <summary>
        /// Criação de forma manual da integração de inutilização
        /// </summary>
        [Description("Integração de Inutilização")]
        IntegrationNullify = 15,

        /// <summary>
        /// Criação de forma manual da integração de rejeição
        /// </summary>
        [Description("Integração de Rejeição")]
        IntegrationRejections = 16,

        /// <summary>
        /// Criação de forma manual da integração de evento
        /// </summary>
        [Description("Integração de Eventos")]
        IntegrationEvents = 17,

        /// <summary>
        /// Reprocessado último evento rejeitado
        /// </summary>
        [Description("Reprocessado último evento rejeitado")]
        ReprocessEventRejected = 18,

        /// <summary>
        /// Criado processo de ajuste
        /// </summary>
        [Description("Criado processo de ajuste")]
        CreatePedAjust = 19,

        /// <summary>
        /// Criar CC-e
        /// </summary>
        [Description("Criar CC-e")]
        CreateCCe = 20,

        /// <summary>
        /// Criado pedido de cancelamento
        /// </summary>
        [Description("Criar Cancelamento")]
        CreateCancel = 21,

        /// <summary>
        /// Ação de Prorrogação de ICMS
        /// </summary>
        [Description("Prorrogação de ICMS")]
        RequestOfExtension = 22,

        /// <summary>
        /// Ação de Cancelamento de Prorrogação de ICMS
        /// </summary>
        [Description("Cancelamento da prorrogação de ICMS")]
        RequestOfExtensionCancel = 23,

        /// <summary>
        /// Reprocessar B2B
        /// </summary>
        [Description("Reprocessar B2B")]
        ReprocessB2B = 24,

        /// <summary>
        /// Confirmação do serviço de transporte do CT-e
        /// </summary>
        [Description("Confirmação do serviço de transporte")]
        TransportOperationConfirm = 25,

        /// <summary>
        /// Consulta DFe
        /// </summary>
        [Description("Consulta de DFe")]
        ConsultDFe = 26,

        /// <summary>
        /// Evento Ator Interessado
        /// </summary>
        [Description("Ator Interessado")]
        CreateInterestedActor = 27,

        /// <summary>
        /// Criado evento de insucesso na entrega
        /// </summary>
        [Description("Insucesso na Entrega")]
        CreateInsuccess = 28,

        /// <summary>
        /// Criado evento de cancelamento do insucesso na entrega
        /// </summary>
        [Description("Cancelamento Insucesso Entrega")]
        CreateCancelInsuccess = 29,

        /// <summary>
        /// Efetivo pagamento integral da aquisição.
        /// </summary>
        [Description("Efetivo pagamento integral para liberar crédito presumido do adquirente")]
        NFeEffectivePaymentEventAction = 30,

        /// <summary>
        /// Importação em ALC/ZFM não convertida em isenção do adquirente
        /// </summary>
        [Description("Importação em ALC/ZFM não convertida em isenção")]
        NFeImportALCZFMEventAction = 31,

        /// <summary>
        /// Fornecimento não realizado com pagamento antecipado.
        /// </summary>
        [Description("Fornecimento não realizado com pagamento antecipado")]
        NFeNoSupplyWithAdvancePaymentEventAction = 32,

        /// <summary>
        /// Cancelamento de Evento.
        /// </summary>
        [Description("Cancelamento de Evento")]
        NFeGenericCancellationEventAction = 33,

        /// <summary>
        /// Evento de Solicitação de Apropriação de Crédito Presumido.
        /// </summary>
        [Description("Solicitação de Apropriação de Crédito Presumido")]
        NFePresumedCreditAppropriationEventAction = 34,

        /// <summary>
        /// Evento de Aceite de Débito na apuração por emissão de nota de crédito
        /// </summary>
        [Description("Aceite de Débito na apuração por emissão de nota de crédito")]
        NFeDebitAcceptanceByCreditNoteEventAction = 35,

        /// <summary>
        /// Evento de Imobilização de Item do Ativo Imobilizado.
        /// </summary>
        [Description("Imobilização de Item")]
        NFeItemImmobilizationEventAction = 36,

        /// <summary>
        /// Evento de Solicitação de Apropriação de Crédito de Combustível.
        /// </summary>
        [Description("Solicitação de Apropriação de Crédito de Combustível")]
        NFeFuelCreditAppropriationEventAction = 37,

        /// <summary>
        /// Evento de Solicitação de Apropriação de Crédito para bens e serviços que dependem de atividade do adquirente
        /// </summary>
        [Description("Solicitação de Apropriação de Crédito para bens e serviços que dependem de atividade do adquirente")]
        NFeDependentActivityCreditAppropriationEventAction = 38,

        /// <summary>
        /// Evento que atualiza a Data de Previsão de Entrega da NF-e
        /// </summary>
        [Description("Atualização da Data de Previsão de Entrega")]
        NFeUpdateEstimatedDeliveryDateEventAction = 39,

        /// <summary>
        /// Correção doe documento original (CT-e / MDF-e)
        /// </summary>
        [Description("Correção de documento rejeitado")]
        DocumentCorrection = 40,

        /// <summary>
        /// Reenvio do documento original (CT-e / MDF-e)
        /// </summary>
        [Description("Reenvio de documento corrigido")]
        ResendDocumentCorrected = 41,

        /// <summary>
        /// Criação de manifestação de atraso
        /// </summary>
        [Description("Criado evento de Prestação de Serviço em Desacordo")]
        ServiceInDisagreement = 42,

        /// <summary>
        /// Criação de manifestação de cancelamento de atraso
        /// </summary>
        [Description("Criado evento de Cancelamento da Prestação de Serviço em Desacordo")]
        CancelServiceInDisagreement = 43
    }
}

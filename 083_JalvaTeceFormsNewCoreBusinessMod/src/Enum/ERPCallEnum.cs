using System;

namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    /// <summary>
    /// Representa todas as possibilidades de retornos o NfeAdapterText pode enviar ao ClockingERP2.
    /// Apenas alguns retornos são considerados fisicos (tem efeito direto nos valores das notas).
    /// Ex: ReturnSendEnum é fisico pois preenche campos Chave, Protocolo entre vários outros. Porém o ReturnProcEvent
    /// Apenas atualiza os campo relacionados aos eventos
    /// </summary>
    public enum ERPCallEnum
    {
        /// <summary>
        /// Retorno de envio (Físico)
        /// </summary>
        ReturnSend = 0,

        /// <summary>
        /// Retorno de cancelamento (Físico)
        /// </summary>
        ReturnCancel = 1,

        /// <summary>
        /// Retorno de inutilização
        /// </summary>
        ReturnInut = 2,

        /// <summary>
        /// Call automatico para que possa abortar um retorno de NFe (Não está sendo utilizado)
        /// </summary>
        CallAbort = 3,

        /// <summary>
        /// Call automatico para que possa abortar algo não utilizado (Não está sendo utilizado)
        /// </summary>
        CallPrint = 4,

        /// <summary>
        /// Algum erro retornado pelo ADapter
        /// </summary>
        ReturnError = 5,

        /// <summary>
        /// Retorno de envio de DPEC
        /// </summary>
        ReturnDPEC = 6,

        /// <summary>
        /// Call automatico para substituição (Não está sendo utilizado)
        /// </summary>
        CallSubstitute = 7,

        /// <summary>
        /// Retorno de envio de evento
        /// </summary>
        ReturnEvent = 8,

        /// <summary>
        /// Retorno de processamento de evento
        /// </summary>
        ReturnProcEvent = 9,

        /// <summary>
        /// Retorno de rejeição da ADe
        /// </summary>
        ReturnRejectionADe = 10,

        /// <summary>
        /// The EPEC send return, which is separate from ReturnDPEC (6).
        /// </summary>
        ReturnEPEC = 11,

        ReturnRelated = 12, // stored value not known from the code

        None = 13, // stored value not known from the code
        B2B = 14, // the B2B return 017's integration processor writes; stored value not known from the code
        // Entry integration types 015's integration processor maps to entry situations; stored values not known from the code.
        Insert = 15,
        SelectAndInsert = 16,
        InsertAndSelect = 17,
        ExistingNoteTreatment = 18,
        Update = 19,
        UpdateLog = 20,
        InsertLog = 21
    }

    /// <summary>
    /// States of a note as reported to the ERP. CancelCut is 3, between Reject and Event.
    /// </summary>
    public enum ERPSituationNoteEnum
    {
        Send = 0,
        Cancel = 1,
        Reject = 2,
		CancelCut = 3,
        Event = 4,
        ProcEvent = 5,
        DestConsult = 6,
        // Entry situations of the entry integration types above; stored values not known from the code.
        Insert = 7,
        SelectAndInsert = 8,
        InsertAndSelect = 9,
        ExistingNoteTreatment = 10,
        Update = 11
    }
}

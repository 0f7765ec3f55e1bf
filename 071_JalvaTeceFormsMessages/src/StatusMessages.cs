/*
 * Defines message status codes, each with an explicit integer from 0 to 36, so a stored number
 * maps back to the same name whatever order members are listed in.
 */
namespace JalvaTec.eFormsMessages
{
    public enum StatusMessages
    {
        /// <summary>
        /// Being zero, this is the value of an unassigned StatusMessages field or of
        /// default(StatusMessages).
        /// </summary>
        Aguardando = 0,
        Sucesso = 1,
        Erro = 2,
        Informativo = 3,
        // Names the service layer passes; their stored numbers are not known from the code.
        Rejected = 4,
        Warning = 5,
        Critical = 6,
        Validated = 7,
        ERROR_SEFAZ = 8,
        TreatedError = 9,
        Validation = 10,
        SefazNonAuthorized = 11,
        Normal = 12,
        t1 = 13,
        ReturnDefault = 14,
        Sent = 15,
        Rule = 16,
        NONCONFORM = 17,
        Processing = 18,
        MSG = 19,
        LOG = 20,
        CONFORM = 21,
        DFeServiceDocumentNotFound = 22,
        WellFormed = 23,
        SuccessWithReject = 24,
        NoVerify = 25,
        OcorrênciasPlanejadas = 26,
        RelatedToError = 27,
        RelatedToSuccess = 28,
        MensagensGoverno = 29,
        MSG0126TRUE = 30,
        None = 31,
        Received = 32,
        nao_executada = 33,
        var = 34,
        CStat = 35,
        /// <summary>
        /// Casting an integer outside 0 to 36 still succeeds but yields an unnamed value, which
        /// Enum.IsDefined reports as undefined.
        /// </summary>
        LOG_STATE_EVENT = 36,
    }
}

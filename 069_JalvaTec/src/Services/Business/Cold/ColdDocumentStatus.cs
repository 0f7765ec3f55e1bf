/*
 * Maps document states to integer codes, each with a Portuguese Description attribute for display;
 * NotInserted uses -1 to mark a document that is not present, apart from every positive code.
 */
namespace JalvaTec.Services.Business.Cold
{
    using System;
    using System.ComponentModel;
    using JalvaTec.eForms.VO;

    /// <summary>
    /// Enum referente aos possíveis estados do documento na NFe.
    /// </summary>
    public enum ColdDocumentStatus
    {
        [Description("Não consta")]
        NotInserted = -1,
        [Description("Autorizado")]
        Authorized = 100,
        [Description("Cancelado")]
        Cancelled = 101,
        [Description("Denegado")]
        Forbidden = 110,
        [Description("Anulado")]
        Voided = 128,
        [Description("Substituído")]
        Replaced = 129,
        [Description("Encerrado")]
        Closed = 132,
    }
}

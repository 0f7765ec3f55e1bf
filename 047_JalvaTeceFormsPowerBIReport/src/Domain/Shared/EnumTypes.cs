/*
 * Enumerations whose Description attributes attach a text to each value, covering document kind,
 * origin and the status of a reprocessing record.
 */
namespace JalvaTec.eForms.PowerBIReport.Domain.Shared
{
    using System.ComponentModel;

    public enum DocumentTypeEnum
    {
        [Description("doc")]
        Documento = 0,

        [Description("evt")]
        Evento = 1
    }

    /// <summary>
    /// Values start at 1, so an unassigned OriginEnum field holds 0, which matches no member.
    /// </summary>
    public enum OriginEnum
    {
        [Description("email.nfe.")]
        Email = 1,

        [Description("*.xml.zip.*.dfe.*.R")]
        DFe = 2,

        [Description("DEFAULT")]
        Others = 3
    }

    /// <summary>
    /// Status para o registro de reprocessamento
    /// </summary>
    public enum StatusReprocessPowerBI
    {
        /// <summary>
        /// Pendente is 0, the default for an unset field, so a new record reads as pending.
        /// </summary>
        [Description("Pendente de processamento")]
        Pendente = 0,

        [Description("Registro está em processamento")]
        EmProcessamento = 1,

        [Description("Finalizou o processamento com sucesso")]
        FinalizadoComSucesso = 2,

        [Description("Finalizou o processamento com erro")]
        FinalizadoComErro = 3
    }
}

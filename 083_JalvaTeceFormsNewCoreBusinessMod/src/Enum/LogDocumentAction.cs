/*
 * Actions available on a log document, each with a label in its Description attribute, valued from
 * Print at 0 to Ignore at 12. OperationConfirm, OperationNotConfirmed, OperationKnowledge and
 * OperationUnknow are 8 to 11. The EventEnum members with similar names are 2 to 5, so a cast
 * between the two enums does not map them onto each other.
 */
using System.ComponentModel;
namespace JalvaTec.eForms.New.Core.Business.Model.Enum {
    /// <summary>
    /// Logdocument available actions 
    /// </summary>
    public enum LogDocumentAction {
        [Description("Imprimir")]
        Print,
        [Description("Reprocessar")]
        Reprocess,
        [Description("Confirmar")]
        Confirm,
        [Description("Abortar")]
        Abort,
        [Description("Buscar Eventos")]
        SearchEvents,
        [Description("Download")]
        Download,
        [Description("Imprimir FS/FS-DA")]
        PrintFSFSDA,
        [Description("Aguardar Cancelamento")]
        WaitingCancelling,
        [Description("Operação Confirmada")]
        OperationConfirm,
        [Description("Operação não Confirmada")]
        OperationNotConfirmed,
        [Description("Ciência da Operação")]
        OperationKnowledge,
        [Description("Desconhecimento da Operação")]
        OperationUnknow,
         [Description("Ignorar")]
        Ignore
    }
}

/*
 * Sort options with labels in Description attributes; None is 0 and the default, keeping the
 * original order, followed by LogDocId at 1 and DocumentNumber at 2.
 */
using System.ComponentModel;
namespace JalvaTec.eForms.New.Core.Business.Model.Enum {
    /// <summary>
    /// Tipos de Ordenações possíveis
    /// </summary>
    public enum FormsSortEnum {
        [Description("Ordenação original")]
        None,
        [Description("Ordenar por LogDocId")]
        LogDocId,
        [Description("Ordenar pelo número do documento")]
        DocumentNumber
    }
}

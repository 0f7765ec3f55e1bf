/*
 * Sort options for forms, each with a Description label; None, value 0, keeps the original order.
 */
using System.ComponentModel;

namespace JalvaTec.Services.Business.OutputConnection
{
    public enum FormsSortEnum
    {
        [Description("Ordenação original")]
        None = 0,
        [Description("Ordenar por LogDocId")]
        LogDocId = 1,
        [Description("Ordenar pelo número do documento")]
        DocumentNumber = 2
    }
}

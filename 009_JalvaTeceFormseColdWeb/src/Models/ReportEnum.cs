/*
 * Lists the report kinds, each with a Portuguese Description attribute that serves as its title.
 */
using System.ComponentModel;
using System.Web;

namespace JalvaTec.eForms.eColdWeb.Models
{
    /// <summary>
    /// Members take the implicit values 0 through 5 in declaration order, so inserting or
    /// reordering one changes the numbers of those after it.
    /// </summary>
    public enum ReportEnum
    {
        [Description("Relatório de Carta de Correção")]
        CCe,

        [Description("Relatório de capa das notas fiscais")]
        Cover,

        [Description("Relatório de manifestação do destinatário")]
        Manifestation,

        [Description("Relatório de detalhes das notas fiscais")]
        DetailedItems,

        [Description("Relatório de CTe x NFe")]
        CTe,

        [Description("Relatório de notas referenciadas")]
        Referenced,
    }
}

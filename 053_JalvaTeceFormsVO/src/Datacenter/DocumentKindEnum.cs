/*
 * Lists the fiscal document kinds with fixed codes 1 to 3, and None as 99.
 */
using System.ComponentModel;

namespace JalvaTec.eForms.VO.Datacenter
{
    public enum DocumentKindEnum
    {
        [Description("NF-e")]
        NFe = 1,

        [Description("CT-e")]
        CTe = 2,

        [Description("MDF-e")]
        MDFe = 3,

        [Description("Nenhum")]
        None = 99
    }
}

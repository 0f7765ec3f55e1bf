/*
 * Four document kinds with explicit values from 1, so the default zero names no member.
 */
namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    public enum ColdTypeEnum
    {
        NFe = 1,
        CTe = 2,
        CTeEntrada = 3,
        MDFe = 4
    }
}

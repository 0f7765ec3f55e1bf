/*
 * Lists the output connection kinds; values are implicit, from NFe at 0 to MDFe at 9.
 */
namespace JalvaTec.eForms.VO.Connection.OutputConnection
{
    public enum OutputConnectionType
    {
        NFe,
        Form,
        Cold,
        DPS,
        FPS,
        CTe,
        Way,
        File,
        DataBase,
        MDFe
    }
}

/*
 * Output connection states, with Offline as 0 and Online as 1.
 */
namespace JalvaTec.eForms.VO.Connection.OutputConnection
{
    public enum ConnectionStatus
    {
        Offline,
        Online
    }
}

/*
 * Database provider kinds, each fixed to an explicit numeric code.
 */
namespace JalvaTec.eForms.DanfeRtcUpdater.Connection
{
    public enum DbProviderKind
    {
        SqlServer = 2,
        Oracle = 3,
        Informix = 4,
        MySql = 6
    }
}

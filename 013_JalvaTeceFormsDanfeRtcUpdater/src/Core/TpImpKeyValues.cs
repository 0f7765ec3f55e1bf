/*
 * TpImpKind values and the two rollback modes that choose a snapshot.
 */
namespace JalvaTec.eForms.DanfeRtcUpdater.Core
{
    public enum TpImpKind
    {
        None,
        Portrait,
        Landscape,
        Simplified
    }

    public enum RollbackKind
    {
        Automatic,
        Manual
    }
}

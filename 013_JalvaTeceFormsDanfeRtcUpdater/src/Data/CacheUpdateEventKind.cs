/*
 * Entity and operation codes for cache update events, stored as short values with fixed numbers.
 */
namespace JalvaTec.eForms.DanfeRtcUpdater.Data
{
    public enum CacheUpdateEntityKind : short
    {
        EntryJob = 0,
        DFe = 1,
        OutJob = 2
    }

    public enum CacheUpdateOperationKind : short
    {
        Created = 0,
        Deleted = 1,
        Updated = 2,
        Disabled = 9
    }
}

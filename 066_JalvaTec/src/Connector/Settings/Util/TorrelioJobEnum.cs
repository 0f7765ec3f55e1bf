namespace JalvaTec.Connector.Settings.Util
{
    /// <summary>
    /// Kind of job a job screen lists.
    /// </summary>
    public enum TorrelioJobEnum
    {
        Nfe,
        Cte,
        MDFe,
        Forms,
        Filter,
        FPS,
        DPS,
        EntryNfe,
        EntryCte,
        EntryCteOS,
        EntryMdfe
    }
}

namespace JalvaTec.Connector.Settings.Util
{
    /// <summary>
    /// Kind of job a job screen lists. The job screens' explorer groups carry these numbers in their Tag
    /// (the job kinds' numbers of TorrelioJobType), and JobSelected casts the Tag to this enum.
    /// </summary>
    public enum TorrelioJobEnum
    {
        Forms = 0,
        Nfe = 1,
        DPS = 2,
        FPS = 3,
        Cte = 4,
        Filter = 5,
        MDFe = 7,
        EntryMdfe = 9,
        EntryNfe = 10,
        EntryCte = 11,
        EntryCteOS = 12,
        // the CTe 2.00 job the job screen deletes like a CTe job; no group carries it, its number is not known from the code
        Cte200 = 13
    }
}

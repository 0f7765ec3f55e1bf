namespace JalvaTec.eForms.Services.DAO
{
    /// <summary>
    /// The kinds of maintenance script a database's command set holds: tables, procedures and their
    /// drops for the cleaning and adjust routines, the transaction-log procedure, and the scheduled jobs.
    /// </summary>
    public enum DbObjectType
    {
        CleaningTable,
        CleaningProcedure,
        CleaningDrop,
        CleaningJob,
        AdjustTable,
        AdjustProcedure,
        AdjustDrop,
        TLogProcedure,
        TLogJob,
        StatsJob
    }

    /// <summary>
    /// One script of a maintenance command set, with the kind of object it creates or drops.
    /// </summary>
    public class Command
    {
        public string StrCommand { get; set; }

        public DbObjectType ObjectType { get; set; }
    }
}

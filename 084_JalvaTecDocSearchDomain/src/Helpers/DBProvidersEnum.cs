namespace JalvaTec.DocSearch.Domain.Helpers
{
    /// <summary>
    /// Database engine of a request table ("Provider" in JalvaTec.DocSearch.config); the numbers
    /// are those of JalvaTec.Core's DBProviders.
    /// </summary>
    public enum DBProvidersEnum
    {
        SQLServer = 2,
        Oracle = 3,
        Informix = 4,
        MySql = 6
    }
}

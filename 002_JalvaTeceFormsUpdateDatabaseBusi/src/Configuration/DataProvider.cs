namespace JalvaTec.eForms.UpdateDatabase.Business.Configuration
{
    /// <summary>
    /// Provider codes of the update configurations (the DbProvider values).
    /// </summary>
    public enum DataProvider
    {
        SqlServer = 2,
        OracleClient = 3,
        Informix = 4
    }
}

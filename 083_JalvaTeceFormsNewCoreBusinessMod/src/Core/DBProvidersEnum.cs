namespace JalvaTec.eForms.New.Core.Enum
{
    /// <summary>
    /// Database engine kept in the Connector registry key "Provider" (the numbers of
    /// JalvaTec.Core.DAL.DBProviders, which reads the same key). Callers use both spellings.
    /// </summary>
    public enum DBProvidersEnum
    {
        None = 0,
        Firebird = 1,
        SQLServer = 2,
        sqlServer = SQLServer,
        Oracle = 3,
        oracle = Oracle,
        Informix = 4,
        informix = Informix,
        DB2 = 5,
        MySql = 6,
        mysql = MySql
    }
}

namespace JalvaTec.eForms.New.Core.Enum
{
    /// <summary>
    /// Database engine kept in the Connector registry key "Provider"; the numbers index
    /// ApplicationContextData.DBProvidersName (063): 4 "DB2-9.1.0.2", 5 "IfxDRDA-9.0.0.2".
    /// Callers use both spellings.
    /// </summary>
    public enum DBProvidersEnum
    {
        None = 0,
        Firebird = 1,
        SQLServer = 2,
        sqlServer = SQLServer,
        Oracle = 3,
        oracle = Oracle,
        DB2 = 4,
        Informix = 5,
        informix = Informix,
        MySql = 6,
        mysql = MySql
    }
}

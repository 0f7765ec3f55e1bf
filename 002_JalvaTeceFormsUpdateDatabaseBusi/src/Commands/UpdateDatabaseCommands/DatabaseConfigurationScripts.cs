namespace JalvaTec.eForms.UpdateDatabase.Business.Commands.UpdateDatabaseCommands
{
    // The constructors load each engine's scripts from parts of these classes; the parts holding
    // the patch scripts (and the SQL Server and Oracle installation scripts) are not among the
    // sources, so these calls add no version until such a part is there.
    public partial class SqlServerDatabaseConfiguration
    {
        partial void GetScriptFromPatch(int versionNumber);
        partial void GetInitialInstallationScript(int versionNumber);
    }

    public partial class OracleDatabaseConfiguration
    {
        partial void GetScriptFromPatch(int versionNumber);
        partial void GetInitialInstallationScript(int versionNumber);
    }

    public partial class InformixDatabaseConfiguration
    {
        partial void GetScriptFromPatch(int versionNumber);
    }
}

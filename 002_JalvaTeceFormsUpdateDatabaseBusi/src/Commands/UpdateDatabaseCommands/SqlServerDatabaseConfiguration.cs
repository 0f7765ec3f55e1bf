/*
 * Supplies a SQL Server connection built from the inherited ConnectionString, and its constructor
 * calls the inherited patch and initial-installation script methods, both with 4850.
 */
using System.Data;

namespace JalvaTec.eForms.UpdateDatabase.Business.Commands.UpdateDatabaseCommands
{
    public partial class SqlServerDatabaseConfiguration : UpdateDatabaseConfiguration
    {
        public override int DbProvider => 2;

        public override IDbConnection CreateConnection()
        {
            // The new connection is returned unopened, so the caller must open it and dispose of
            // it.
            return new System.Data.SqlClient.SqlConnection(ConnectionString);
        }

        public SqlServerDatabaseConfiguration() : base()
        {
            this.GetScriptFromPatch(4850);
            this.GetInitialInstallationScript(4850);
        }
    }
}

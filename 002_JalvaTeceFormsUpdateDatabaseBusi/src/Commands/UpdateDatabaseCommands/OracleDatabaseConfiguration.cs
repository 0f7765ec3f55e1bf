/*
 * Oracle variant of the update-database configuration: provider code 3, connections built from the
 * inherited connection string, and 4850 passed to both script lookups on construction.
 */
using System.Data;
using System.Data.OracleClient;

namespace JalvaTec.eForms.UpdateDatabase.Business.Commands.UpdateDatabaseCommands
{
    public partial class OracleDatabaseConfiguration : UpdateDatabaseConfiguration
    {
       
        public override int DbProvider
        {
            get => 3;
        }

        public override IDbConnection CreateConnection()
        {
            // Returned unopened; the caller opens and disposes it.
            return new OracleConnection(this.ConnectionString);
        }

        public OracleDatabaseConfiguration() 
        {
            GetScriptFromPatch(4850);
            GetInitialInstallationScript(4850);
        }
    }
}

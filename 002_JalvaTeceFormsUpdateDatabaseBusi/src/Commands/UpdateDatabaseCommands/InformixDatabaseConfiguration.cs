/*
 * Informix variant of the update-database configuration: it reports provider code 4, builds
 * Informix connections and loads its scripts at construction.
 */
namespace JalvaTec.eForms.UpdateDatabase.Business.Commands.UpdateDatabaseCommands
{
    using System.Data;
    using IBM.Data.Informix;
    public partial class InformixDatabaseConfiguration : UpdateDatabaseConfiguration
    {
        public override int DbProvider => 4;

        /// <inheritdoc />
        public override IDbConnection CreateConnection()
        {
            // Returns a new, unopened connection for the inherited ConnectionString, which the
            // caller must open and dispose.
            return new IfxConnection(ConnectionString);
        }


        public InformixDatabaseConfiguration()
        {
            GetScriptFromPatch(4850);
            GetInitialInstallationScript(4850);
        }
    }
}

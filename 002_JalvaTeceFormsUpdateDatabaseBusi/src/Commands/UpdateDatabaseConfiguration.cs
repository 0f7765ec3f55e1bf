using System.Collections.Generic;
using System.Data;

namespace JalvaTec.eForms.UpdateDatabase.Business.Commands
{
    /// <summary>
    /// The scripts of one database engine, grouped by version and patch, with the connection to
    /// run them on and the versions an update goes from and to. Each engine's subclass registers
    /// its scripts with AddVersion in its constructor.
    /// </summary>
    public abstract class UpdateDatabaseConfiguration
    {
        public string ConnectionString { get; set; }

        /// <summary>Provider code: 2 SQL Server, 3 Oracle, 4 Informix.</summary>
        public abstract int DbProvider { get; }

        public abstract IDbConnection CreateConnection();

        public List<CommandsVersion> ConnectorVersions { get; set; } = new List<CommandsVersion>();

        public int ActualVersion { get; set; }
        public int ActualPatchVersion { get; set; }
        public int ToVersion { get; set; }
        public int ToPatch { get; set; }

        /// <summary>Replaces the &lt;&lt;COLD_TABLE_NAME&gt;&gt; marker of the scripts.</summary>
        public string ColdTableName { get; set; }

        protected UpdateDatabaseConfiguration()
        {
        }

        protected void AddVersion(CommandsVersion version)
        {
            ConnectorVersions.Add(version);
        }
    }
}

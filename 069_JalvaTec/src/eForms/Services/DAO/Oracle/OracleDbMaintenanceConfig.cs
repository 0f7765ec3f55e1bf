using System.Collections.Generic;

namespace JalvaTec.eForms.Services.DAO.Oracle
{
    // The Oracle maintenance command set (OracleDbMaintenanceDAOImpl.GetCommands). The constructor loads
    // its scripts through a partial method; the part holding them (cleaning table, procedures and job) is
    // not among the sources, so the set stays empty until such a part is there.
    public partial class OracleDbMaintenanceConfig
    {
        public List<Command> DatabaseCommands { get; } = new List<Command>();

        public OracleDbMaintenanceConfig(string database)
        {
            LoadCommands(database);
        }

        partial void LoadCommands(string database);
    }
}

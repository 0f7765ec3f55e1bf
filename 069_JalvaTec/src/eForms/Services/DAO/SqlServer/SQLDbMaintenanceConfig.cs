using System.Collections.Generic;

namespace JalvaTec.eForms.Services.DAO.SqlServer
{
    // The SQL Server maintenance command sets per server version (SQLDbMaintenanceDAOImpl.GetCommands picks
    // one by major version). Each constructor loads its scripts through a partial method; the parts holding
    // the scripts (cleaning, adjust, log and statistics procedures and jobs) are not among the sources, so
    // a set stays empty until such a part is there.
    public partial class SQL2005DbMaintenanceConfig
    {
        public List<Command> DatabaseCommands { get; } = new List<Command>();

        public SQL2005DbMaintenanceConfig(string host, string database)
        {
            LoadCommands(host, database);
        }

        partial void LoadCommands(string host, string database);
    }

    public partial class SQL2008DbMaintenanceConfig
    {
        public List<Command> DatabaseCommands { get; } = new List<Command>();

        public SQL2008DbMaintenanceConfig(string host, string database)
        {
            LoadCommands(host, database);
        }

        partial void LoadCommands(string host, string database);
    }

    public partial class SQL2014DbMaintenanceConfig
    {
        public List<Command> DatabaseCommands { get; } = new List<Command>();

        public SQL2014DbMaintenanceConfig(string host, string database)
        {
            LoadCommands(host, database);
        }

        partial void LoadCommands(string host, string database);
    }
}

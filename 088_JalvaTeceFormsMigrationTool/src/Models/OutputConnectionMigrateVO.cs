using JalvaTec.eForms.VO.Connection.OutputConnection;

namespace JalvaTec.eForms.MigrationTool.Models
{
    /// <summary>
    /// A row of the connection grids: a source connection and whether it is checked for migration.
    /// </summary>
    public class OutputConnectionMigrateVO
    {
        public OutputConnectionVO Connection { get; set; }

        public bool? Checked { get; set; }
    }
}

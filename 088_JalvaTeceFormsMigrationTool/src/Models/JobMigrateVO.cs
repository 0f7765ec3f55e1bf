using System.Collections.Generic;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.eForms.VO.Connection.OutputConnection;

namespace JalvaTec.eForms.MigrationTool.Models
{
    /// <summary>
    /// A row of the job grids: the job, the connections it may move to, and the chosen one, which
    /// is the job's current output connection until another is picked.
    /// </summary>
    public class JobMigrateVO
    {
        private OutputConnectionVO _selectedConnection;

        public SimpleJobVO Job { get; set; }

        public List<OutputConnectionVO> Connections { get; } = new List<OutputConnectionVO>();

        public OutputConnectionVO SelectedConnection
        {
            get { return _selectedConnection ?? Job?.LinkComponent?.OutputConnection; }
            set { _selectedConnection = value; }
        }
    }
}

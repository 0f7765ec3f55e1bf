/*
 * Declares private delegate types on the partial DbMaintenanceControl. Their signatures match
 * progress-bar setup with a maximum, a single increment, finishing with a success flag, a
 * main-form refresh and an enable toggle, so methods with those shapes can be passed as typed
 * callbacks.
 */
using System.Windows.Forms;
using JalvaTec.eForms.VO.DbMaintenance;
using JalvaTec.eForms.Services.Business.IndexTool;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.VO.TaskRunner;
using JalvaTec.eForms.VO;
using JalvaTec.Tasks.Task;
using System.ServiceProcess;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    public partial class DbMaintenanceControl : UserControl
    {
        #region Methods

        private delegate void DelFinalizeProgressBar(bool sucess);
        private delegate void DelIncrementProgressBar();
        private delegate void DelInitializeProgressBar(int max);
        private delegate void DelMainFormRefresh();
        private delegate void DelSetComponentsEnable(bool enable);
        #endregion
    }
}

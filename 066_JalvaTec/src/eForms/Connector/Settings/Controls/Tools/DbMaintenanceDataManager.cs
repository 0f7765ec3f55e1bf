/*
 * Plugs the database maintenance tool into the settings screen as a tab data manager. The host
 * asks it for a control, a caption, a tooltip message and the state of the list action buttons. It
 * hands back a fresh DbMaintenanceControl and reports every list action as disabled, so the tab
 * offers only the tool itself.
 */
using System.Windows.Forms;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Util;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    public class DbMaintenanceDataManager : ITabDataManager
    {
        #region ITabDataManager Members

        public void AddData()
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        public void RemoveData()
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        public void EditData()
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        public void DuplicateData()
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        public void UpdateFormsData()
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Both arguments are ignored: whatever connection type or flag is passed, each call builds
        /// and returns a new DbMaintenanceControl instance.
        /// </summary>
        public UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection = false)
        {
            return new DbMaintenanceControl();
        }

        public string Description()
        {
            // Fixed Portuguese caption for this tab, returned unchanged on every call.
            return "Ferramenta de manutenção do banco de dados";
        }

        public MainToolTipMessage GetToolTipMessage()
        {
            // A new MainToolTipMessage with none of its properties set.
            return new MainToolTipMessage();
        }

        public ActionButtonEnabled GetActionButtonEnabled()
        {
            // All four flags are false, so this tab reports Add, Edit, Duplicate and Remove as
            // unavailable.
            return new ActionButtonEnabled()
            {
                Add = false,
                Edit = false,
                Duplicate = false,
                Remove = false
            };
        }

        public void SyncConnnectorInstances()
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        public void ConvertCTe()
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        public void CreateEmissionPoint()
        {
            throw new System.Exception("The method or operation is not implemented.");
        }
        #endregion
    }
}

/*
 * Registers the events adjustment tool as a tab data manager in the same shape as the database
 * maintenance one. It returns a new EventsToolControl, a fixed caption and a bare tooltip message,
 * and it disables every list action.
 */
using System.Windows.Forms;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Util;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    public class EventsToolDataManager : ITabDataManager
    {

        /// <summary>
        /// The add, remove, edit, duplicate, forms-update and sync hooks have empty bodies, so
        /// calling them on this tab does nothing and raises no error.
        /// </summary>
        public void AddData()
        {
        }

        public void RemoveData()
        {
        }

        public void EditData()
        {
        }

        public void DuplicateData()
        {
        }

        public void UpdateFormsData()
        {
        }

        public void ConvertCTe()
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        public void CreateEmissionPoint()
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        public void SyncConnnectorInstances()
        {
        }

        public UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection = false)
        {
            // The connection type and flag are not used; a fresh EventsToolControl comes back on
            // every call.
            return new EventsToolControl();
        }

        public string Description()
        {
            return "Ajuste de Eventos";
        }

        public MainToolTipMessage GetToolTipMessage()
        {
            return new MainToolTipMessage();
        }

        public ActionButtonEnabled GetActionButtonEnabled()
        {
            return new ActionButtonEnabled()
            {
                Add = false,
                Edit = false,
                Duplicate = false,
                Remove = false
            };
        }
    }
}

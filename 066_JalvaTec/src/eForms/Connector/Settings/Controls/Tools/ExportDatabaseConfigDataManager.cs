/*
 * Supplies the settings tab for exporting the connector's configuration. It returns an
 * ExportDatabaseConfigControl as the tab's UI, a fixed description and an empty tooltip message,
 * and reports every action button as disabled.
 */
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Util;
using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    public class ExportDatabaseConfigDataManager : ITabDataManager
    {
        /// <summary>
        /// Does nothing, like the remove, edit, duplicate, update and sync methods below.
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

        public void SyncConnnectorInstances()
        {
        }

        /// <summary>
        /// Ignores both arguments and builds a new control on each call.
        /// </summary>
        public UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection = false)
        {
            return new ExportDatabaseConfigControl();
        }

        public string Description()
        {
            return "Exportação de configurações do Connector";
        }

        public MainToolTipMessage GetToolTipMessage()
        {
            return new MainToolTipMessage();
        }

        /// <summary>
        /// With Add, Edit, Duplicate and Remove all false, none of the four actions is reported as
        /// enabled for this tab.
        /// </summary>
        public ActionButtonEnabled GetActionButtonEnabled()
        {
            return new ActionButtonEnabled
            {
                Add = false,
                Edit = false,
                Duplicate = false,
                Remove = false
            };
        }

        public void ConvertCTe()
        {
            throw new System.NotImplementedException();
        }

        public void CreateEmissionPoint()
        {
            throw new System.NotImplementedException();
        }
    }
}

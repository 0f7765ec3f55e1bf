/*
 * Supplies a tool tab whose content is a new PendencyQueryControl, while every data-editing, sync
 * and conversion method has an empty body, so the tab changes no data.
 */
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Util;
using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    internal class PendencyQueryDataManager : ITabDataManager
    {
        public void AddData() { }

        public void RemoveData() { }

        public void EditData() { }

        public void DuplicateData() { }

        public void UpdateFormsData() { }

        public void SyncConnnectorInstances() { }

        /// <summary>
        /// Ignores both arguments and builds a fresh control on each call, so no instance is shared
        /// between callers.
        /// </summary>
        public UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection = false)
        {
            return new PendencyQueryControl();
        }

        public string Description()
        {
            return "Consulta de pendências";
        }

        public MainToolTipMessage GetToolTipMessage()
        {
            return new MainToolTipMessage();
        }

        public ActionButtonEnabled GetActionButtonEnabled()
        {
            // All four action buttons are disabled, which keeps users away from the empty Add,
            // Edit, Duplicate and Remove methods.
            return new ActionButtonEnabled { Add = false, Edit = false, Duplicate = false, Remove = false };
        }

        public void ConvertCTe() { }

        public void CreateEmissionPoint() { }
    }
}

using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Util;
using System.Windows.Forms;
namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    /// <summary>
    /// Tab of the settings validation page; it contributes only its control, caption and button
    /// states, and every data action is a no-op.
    /// </summary>
    public class ValidateConfigDataManager : ITabDataManager
    {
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
        }

        public void CreateEmissionPoint()
        {
        }

        public void SyncConnnectorInstances()
        {
        }

        /// <summary>
        /// Both arguments are ignored, so every call yields a fresh ValidateConfigControl regardless
        /// of connection type.
        /// </summary>
        public UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection = false)
        {
            return new ValidateConfigControl();
        }

        public string Description()
        {
            return "Validação de configurações";
        }

        public MainToolTipMessage GetToolTipMessage()
        {
            return new MainToolTipMessage();
        }

        /// <summary>
        /// All four action buttons are turned off, matching the empty data actions above.
        /// </summary>
        public ActionButtonEnabled GetActionButtonEnabled()
        {
            return new ActionButtonEnabled() { Add = false, Edit = false, Duplicate = false, Remove = false };
        }
    }
}

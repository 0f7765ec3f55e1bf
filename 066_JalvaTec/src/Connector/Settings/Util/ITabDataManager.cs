using System.Windows.Forms;
using JalvaTec.Connector.Settings.Controls.Connection;

namespace JalvaTec.Connector.Settings.Util
{
    /// <summary>
    /// What the main window asks of the manager behind each explorer item: its screen, its title,
    /// and the work of the toolbar buttons.
    /// </summary>
    public interface ITabDataManager
    {
        void AddData();
        void EditData();
        void RemoveData();
        void DuplicateData();
        void UpdateFormsData();
        void SyncConnnectorInstances();
        void ConvertCTe();
        void CreateEmissionPoint();
        string Description();
        UserControl GetControl(OutputConnectionEnum type = OutputConnectionEnum.None, bool coldConpiledConnection = false);
        MainToolTipMessage GetToolTipMessage();
        ActionButtonEnabled GetActionButtonEnabled();
    }
}

/*
 * Puts the synchronizer screen behind the ITabDataManager contract that the settings tabs share.
 * GetControl supplies the tab's content and Description its caption. GetActionButtonEnabled
 * reports add, edit, duplicate and remove as off, and GetToolTipMessage hands back a message built
 * with its defaults.
 */
using System;
using System.Windows.Forms;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Util;

namespace JalvaTec.Connector.Settings.Controls.Document
{
    /// <summary>
    /// The synchronizer tab (G19): it offers the SynchronizerControl and its title; the control runs its own
    /// operations, so the toolbar's data actions stay off, as on the other tool tabs.
    /// </summary>
    internal class SynchronizerDataManager : ITabDataManager
    {
        public void AddData() { throw new Exception("The method or operation is not implemented."); }

        public void RemoveData() { throw new Exception("The method or operation is not implemented."); }

        public void EditData() { throw new Exception("The method or operation is not implemented."); }

        public void DuplicateData() { throw new Exception("The method or operation is not implemented."); }

        public void UpdateFormsData() { throw new Exception("The method or operation is not implemented."); }

        public void ConvertCTe() { throw new NotImplementedException(); }

        public void CreateEmissionPoint() { throw new NotImplementedException(); }

        public UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection = false)
        {
            // Both arguments are ignored. Each call builds a new SynchronizerControl, so nothing
            // held by an earlier instance carries over to the next one.
            return new SynchronizerControl();
        }

        public string Description()
        {
            return "Sincronizador";
        }

        public MainToolTipMessage GetToolTipMessage()
        {
            // A default MainToolTipMessage is returned because the tab sets no text of its own.
            return new MainToolTipMessage();
        }

        public ActionButtonEnabled GetActionButtonEnabled()
        {
            return new ActionButtonEnabled { Add = false, Edit = false, Duplicate = false, Remove = false };
        }

        public void SyncConnnectorInstances() { throw new Exception("The method or operation is not implemented."); }
    }
}

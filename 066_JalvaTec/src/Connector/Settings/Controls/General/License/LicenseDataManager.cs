/*
 * Provides the license registration tab through ITabDataManager. GetControl creates a
 * LicenseControl and keeps it in _control. AddData opens a LicenseDialog and, on OK, refreshes
 * that control so the grid shows the updated license. Every other data action throws.
 */
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Util;
using System;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.General.License
{
    public class LicenseDataManager : ITabDataManager
    {
        private LicenseControl _control;

        /// <summary>
        /// Requires GetControl to have run first; otherwise _control is null and the refresh after
        /// OK throws. With several GetControl calls, only the last control is refreshed.
        /// </summary>
        public void AddData()
        {
            LicenseDialog dialog = new LicenseDialog();
            if(dialog.ShowDialog() == DialogResult.OK)
            {
                this._control.RefreshAll();

            }
        }

        public void RemoveData()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void EditData()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void DuplicateData()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void UpdateFormsData()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void SyncConnnectorInstances()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ConvertCTe()
        {
            throw new NotImplementedException();
        }

        public void CreateEmissionPoint()
        {
            throw new NotImplementedException();
        }

        public UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection = false)
        {
            _control = new LicenseControl();
            return _control;
        }

        public string Description()
        {
            return "Cadastramento de Licenças";
        }

        public MainToolTipMessage GetToolTipMessage()
        {
            // Only the Add tooltip is set; Duplicate, Edit and Remove keep the type's defaults.
            return new MainToolTipMessage
            {
                Add = "Cadastrar nova licença"
            };
        }

        public ActionButtonEnabled GetActionButtonEnabled()
        {
            // Add is not assigned, unlike the other three, so it keeps the type's default value,
            // whereas GeneralSettingsDataManager sets it to false.
            return new ActionButtonEnabled
            {
                Duplicate = false,
                Edit = false,
                Remove = false
            };
        }
    }
}

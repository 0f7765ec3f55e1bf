/*
 * Supplies the general settings tab through ITabDataManager. GetControl builds the tab's control,
 * and Description returns the tab title. The tooltip and button-state methods report empty
 * messages and four disabled action buttons. Every data action except UpdateFormsData throws when
 * called.
 */
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Util;
using System;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.General
{
    class GeneralSettingsDataManager : ITabDataManager
    {
        /// <summary>
        /// Holds the control most recently created by GetControl.
        /// </summary>
        private GeneralSettingsControl _control;

        public void AddData()
        {
            throw new Exception("The method or operation is not implemented.");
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

        /// <summary>
        /// Returns without effect, while the add, remove, edit, duplicate, sync, CT-e and emission
        /// point actions throw.
        /// </summary>
        public void UpdateFormsData()
        {
        }

        public void ConvertCTe()
        {
            throw new NotImplementedException();
        }

        public void CreateEmissionPoint()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Ignores both arguments and creates a new control on every call, so _control always
        /// points at the newest instance.
        /// </summary>
        public UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection = false)
        {
            _control = new GeneralSettingsControl();
            return _control;
        }

        public string Description()
        {
            return "Configurações Gerais";
        }

        public MainToolTipMessage GetToolTipMessage()
        {
            // All four messages are empty strings rather than left unset.
            return new MainToolTipMessage
            {
                Add = string.Empty,
                Duplicate = string.Empty,
                Edit = string.Empty,
                Remove = string.Empty
            };
        }

        /// <summary>
        /// Add, Edit, Remove and Duplicate are all explicitly false here.
        /// </summary>
        public ActionButtonEnabled GetActionButtonEnabled()
        {
            return new ActionButtonEnabled
            {
                Duplicate = false,
                Add = false,
                Edit = false,
                Remove = false
            };
        }

        public void SyncConnnectorInstances()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}

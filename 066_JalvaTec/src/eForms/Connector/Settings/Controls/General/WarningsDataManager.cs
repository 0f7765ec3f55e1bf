/*
 * Supplies a read-only "warnings and information" settings tab: a fixed description, the Add,
 * Edit, Duplicate and Remove buttons all switched off, and a new WarningsControl for display. No
 * fields are kept, so calls share no state and can come in any order.
 */
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Util;
using System;
using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.General
{
    public class WarningsDataManager : ITabDataManager
    {
        public void AddData()
        {
            throw new NotImplementedException();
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
        /// The text is a constant, the same on every call.
        /// </summary>
        public string Description()
        {
            return "Avisos e Informações";
        }

        public void DuplicateData()
        {
            throw new NotImplementedException();
        }

        public void EditData()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// All four flags are set to false.
        /// </summary>
        public ActionButtonEnabled GetActionButtonEnabled()
        {
            var actionButtonEnabled = new ActionButtonEnabled
            {
                Add = false,
                Edit = false,
                Duplicate = false,
                Remove = false
            };

            return actionButtonEnabled;
        }

        /// <summary>
        /// Neither type nor coldConpiledConnection changes the result. Each call constructs a new
        /// WarningsControl, so repeated calls give separate controls.
        /// </summary>
        public UserControl GetControl(
            OutputConnectionEnum type = OutputConnectionEnum.None,
            bool coldConpiledConnection = false)
        {
            var control = new WarningsControl();

            return control;
        }

        /// <summary>
        /// No members are assigned here, so the tooltip holds whatever MainToolTipMessage's
        /// constructor sets.
        /// </summary>
        public MainToolTipMessage GetToolTipMessage()
        {
            var toolTipMessage = new MainToolTipMessage();

            return toolTipMessage;
        }

        public void RemoveData()
        {
            throw new NotImplementedException();
        }

        public void SyncConnnectorInstances()
        {
            throw new NotImplementedException();
        }

        public void UpdateFormsData()
        {
            throw new NotImplementedException();
        }
    }
}

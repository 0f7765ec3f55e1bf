/*
 * Supplies a settings tab for a document validation tool through the tab data manager interface.
 * It returns a new ValidateColdControl as the tab's user interface, a fixed description string, an
 * empty tooltip message and an action button state with every listed button turned off.
 */
namespace JalvaTec.eForms.Connector.Settings.Controls.Tools {
    using JalvaTec.Connector.Settings.Controls.Connection;
    using JalvaTec.Connector.Settings.Util;
    using System;
    using System.Windows.Forms;

    public class ValidateColdDataManager : ITabDataManager {
        public void AddData() {
            throw new Exception("The method or operation is not implemented.");
        }

        public void RemoveData() {
            throw new Exception("The method or operation is not implemented.");
        }

        public void EditData() {
            throw new Exception("The method or operation is not implemented.");
        }

        public void DuplicateData() {
            throw new Exception("The method or operation is not implemented.");
        }

        public void UpdateFormsData() {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Both arguments are ignored, and a new control is built on each call, so nothing carries
        /// over between calls.
        /// </summary>
        public UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection = false) {
            return new ValidateColdControl();
        }

        public string Description() {
            return "Validador de documentos no cold";
        }

        /// <summary>
        /// Returns a default-constructed message with no members set.
        /// </summary>
        public MainToolTipMessage GetToolTipMessage() {
            return new MainToolTipMessage();
        }

        /// <summary>
        /// Sets the Add, Edit, Duplicate and Remove flags explicitly to false on a new instance.
        /// </summary>
        public ActionButtonEnabled GetActionButtonEnabled() {
            return new ActionButtonEnabled() { Add = false, Edit = false, Duplicate = false, Remove = false };
        }

        public void SyncConnnectorInstances() {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ConvertCTe() {
            throw new Exception("The method or operation is not implemented.");
        }

        public void CreateEmissionPoint() {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}

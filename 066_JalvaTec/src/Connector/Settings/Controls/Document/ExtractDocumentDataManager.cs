/*
 * Supplies the tab behaviour for the document extraction screen through ITabDataManager:
 * GetControl returns a new ExtractDocumentControl whatever the connection type, the add, remove,
 * edit, duplicate and update actions do nothing, and the action buttons are reported as disabled.
 */
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Util;
using System;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.Document
{
    public class ExtractDocumentDataManager : ITabDataManager
    {
        /// <summary>
        /// These actions have no effect, matching GetActionButtonEnabled, which turns off Add,
        /// Edit, Duplicate and Remove.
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
            throw new Exception("The method or operation is not implemented.");
        }

        public void CreateEmissionPoint()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Both parameters are ignored, and every call builds a new control, so no instance is
        /// shared between callers.
        /// </summary>
        public UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection = false)
        {
            return new ExtractDocumentControl();
        }

        public string Description()
        {
            return "Extração de documentos";
        }

        public MainToolTipMessage GetToolTipMessage()
        {
            // A message object with no fields set here.
            return new MainToolTipMessage();
        }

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

        public void SyncConnnectorInstances()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}

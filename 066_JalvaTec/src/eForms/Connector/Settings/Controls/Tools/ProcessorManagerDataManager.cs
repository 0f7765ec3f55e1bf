/*
 * Connects the process manager screen to a settings tab through ITabDataManager. GetControl
 * supplies a ProcessorManagerControl, Description gives the tab caption, and GetToolTipMessage
 * returns a default tooltip object. GetActionButtonEnabled switches off Add, Edit, Duplicate and
 * Remove, so the tab offers none of the shared record actions.
 */
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Connector.Settings.Controls.Tools;
using System;
using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    using JalvaTec.Connector.Settings.Controls.Connection;

    /// <summary>
    /// Processor manager tab data manager.
    /// </summary>
    public class ProcessorManagerDataManager : ITabDataManager
    {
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
        
        public void UpdateFormsData()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Builds a new ProcessorManagerControl on every call. Neither argument is read, so every
        /// connection type gets the same kind of screen.
        /// </summary>
        public UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection = false)
        {
            return new ProcessorManagerControl();
        }

        public string Description()
        {
            return "Gerenciador de processos";
        }

        /// <summary>
        /// Returns a new MainToolTipMessage with nothing set, so the tab shows whatever that type
        /// holds by default.
        /// </summary>
        public MainToolTipMessage GetToolTipMessage()
        {
            return new MainToolTipMessage();
        }

        /// <summary>
        /// A new object on each call, with all four action flags set to false.
        /// </summary>
        public ActionButtonEnabled GetActionButtonEnabled()
        {
            return new ActionButtonEnabled() { Add = false, Edit = false, Duplicate = false, Remove = false };
        }

        public void SyncConnnectorInstances()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ConvertCTe()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void CreateEmissionPoint()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}

/*
 * Connects the COLD document export tool to a settings tab through ITabDataManager. The tab gets
 * its screen from GetControl, its caption from Description and a default tooltip object from
 * GetToolTipMessage. GetActionButtonEnabled switches off Add, Edit, Duplicate and Remove, so the
 * tab offers none of the shared record actions.
 */
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Util;
using System;
using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    /// <summary>
    /// Exporting controller socio.
    /// </summary>
    public class ExportFileColdDataManager : ITabDataManager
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
        /// Builds a new ExportFileColdControl on every call. Neither the connection type nor
        /// coldConpiledConnection affects the result, so a caller that wants to reuse one screen
        /// must keep the control it gets back.
        /// </summary>
        public UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection = false)
        {
            return new ExportFileColdControl();
        }
        
        public string Description()
        {
            return "Ferramenta para exportação de documentos do Cold";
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

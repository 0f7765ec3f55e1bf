/*
 * Adapts ColdMaskControl to the settings tab interface for registering masks on cold connections.
 * GetControl creates the control and keeps it in _control. EditData reads the selected connection
 * from that control, so GetControl must run before EditData. The tooltip and button-state methods
 * expose Edit as the one enabled action.
 */
using System;
using JalvaTec.Connector.Settings.Util;
using System.Windows.Forms;
using JalvaTec.eForms.VO.Connection;

namespace JalvaTec.Connector.Settings.Controls.Connection
{
    class ColdMaskDataManager : ITabDataManager
    {
        /// <summary>
        /// Set only by GetControl and null until then.
        /// </summary>
        private ColdMaskControl _control;

        #region ITabDataManager Members

        public void AddData()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void RemoveData()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void PrintData()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ConfigData()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Warns and returns when no row is selected; otherwise it opens ColdMaskDialog modally,
        /// owned by the grid control.
        /// </summary>
        public void EditData()
        {

            DataBaseConnectionVO mainColdDatabase= _control.GetSelectedConnection();
 
            if (mainColdDatabase == null)
            {
                Utility.ShowMessageBox("Nenhuma conexão selecionada. Para editar é necessário ter uma conexão selecionada", JalvaTec.Connector.Settings.Main.MessageEnum.Warning);

                return;
            }

            ColdMaskDialog connectionColdDialog = new ColdMaskDialog();
            connectionColdDialog.Connection = mainColdDatabase;
            connectionColdDialog.ShowDialog(_control);

        }

        public void DuplicateData()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Both parameters are ignored. Each call replaces _control with a new control, so EditData
        /// always works on the control returned last.
        /// </summary>
        public UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection = false)
        {
            _control = new ColdMaskControl();
            return _control;
        }

        public string Description()
        {
            return "Cadastro de máscaras para conexões Cold";
        }

        public MainToolTipMessage GetToolTipMessage()
        {
            MainToolTipMessage m = new MainToolTipMessage();
            m.Edit = "Editar cadastro de máscaras da conexão";

            return m;
        }

        /// <summary>
        /// Only Edit is true, which matches the tooltip that sets only the Edit text.
        /// </summary>
        public ActionButtonEnabled GetActionButtonEnabled()
        {
            ActionButtonEnabled act = new ActionButtonEnabled();
            act.Add = false;
            act.Edit = true;
            act.Remove = false;
            act.Duplicate = false;
            return act;
        }

        public void UpdateFormsData()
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

        public void SyncConnnectorInstances()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}

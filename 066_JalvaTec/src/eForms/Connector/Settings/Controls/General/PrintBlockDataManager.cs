/*
 * Provides the settings tab for blocking direct printing under FSDA contingency. It returns a
 * fixed description, a new PrintBlockControl on each GetControl call, an empty tooltip message,
 * and button flags that turn every list action off.
 */
using System;
using System.Windows.Forms;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Util;

namespace JalvaTec.eForms.Connector.Settings.Controls.General
{
    public class PrintBlockDataManager : ITabDataManager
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

        public string Description()
        {
            return "Configuração de bloqueio de impressão direta para contingência FSDA";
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
        /// Every flag is false, so this tab enables no add, edit, duplicate or remove action.
        /// </summary>
        public ActionButtonEnabled GetActionButtonEnabled()
        {
            return new ActionButtonEnabled { Add = false, Edit = false, Duplicate = false, Remove = false };
        }

        /// <summary>
        /// Both parameters are ignored, and each call builds a new control instead of reusing an
        /// earlier one.
        /// </summary>
        public UserControl GetControl(OutputConnectionEnum type = OutputConnectionEnum.None, bool coldConpiledConnection = false)
        {
            return new PrintBlockControl();
        }

        public MainToolTipMessage GetToolTipMessage()
        {
            return new MainToolTipMessage();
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

/*
 * Drives the executor tab of the settings screen. GetControl creates the EntryExecutorControl
 * grid, and the add, edit, remove and duplicate actions open EntryExecutorDialog or ask for
 * confirmation, then call the entry executor service and refresh the grid. GetControl must run
 * before any action, since every action uses the _control it sets. Add and edit give the dialog a
 * new list built from the control's UsedJobIds, while duplicate passes the list the control
 * returns. Both services come from the shared factory when the manager is created.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Connector.Settings.Controls.Connection;

using JalvaTec.Services.Business;
using JalvaTec.eForms.Services.Business.ColdInstance;
using JalvaTec.eForms.Services.Business.EntryExecutor;

using JalvaTec.eForms.VO.ColdInstance;
using JalvaTec.eForms.VO.EntryExecutor;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job {
    class EntryExecutorDataManager : ITabDataManager {
        private IEntryExecutorService _service = (IEntryExecutorService)ConnectorMain.Instance.Factory.GetService(ServiceConst.EntryExecutor);
        private IColdInstanceService _coldInstance = (IColdInstanceService)ConnectorMain.Instance.Factory.GetService(ServiceConst.ColdInstance);
        /// <summary>
        /// Set by GetControl. Every action reads the current selection from it.
        /// </summary>
        private EntryExecutorControl _control;

        #region ITabDataManager Members

        /// <summary>
        /// Starts from an empty EntryExecutorVO. On OK, it attaches the cold instance found under a
        /// fixed service name when one exists and otherwise keeps the VO's own value, then inserts
        /// the executor and refreshes the grid.
        /// </summary>
        public void AddData() {
            EntryExecutorDialog dial = new EntryExecutorDialog();
            dial.EntryExecutor = new EntryExecutorVO();
            dial.UsedJobIds = new List<int>(_control.UsedJobIds);
            if (dial.ShowDialog(_control) == DialogResult.OK) {
                ColdInstanceVO coldInstance = _coldInstance.FindColdInstanceByServiceName("JalvaTeceFormsColdProcessorService");
                if (coldInstance != null)
                    dial.EntryExecutor.ColdInstance = coldInstance;
                _service.InsertEntryExecutor(dial.EntryExecutor);
                _control.RefreshAll();
            }
        }

        /// <summary>
        /// Refuses when nothing is selected or when the executor still has linked jobs. The job
        /// list is reloaded from the service before the check, so the check uses stored data rather
        /// than whatever the VO held. Only after a Yes answer is the executor removed by id and
        /// EntryInstanceId, its row deleted from the control and the grid reloaded.
        /// </summary>
        public void RemoveData() {
            var selectedThread = _control.SelectedThread();
            if (selectedThread == null) {
                Utility.ShowMessageBox("Nenhum executor selecionado. Selecionar um executor antes de solicitar a exclusão", MessageEnum.Warning);
                return;
            }
            
            selectedThread.TorrelioJobs = _service.GetTorrelioEntryJobList(selectedThread.id);
            if (selectedThread.TorrelioJobs.Count > 0)
            {
                Utility.ShowMessageBox("Não é possível excluir o executor selecionado pois existem jobs vinculados.", MessageEnum.Warning);
                return;
            }

            if (Utility.ShowQuestion("Deseja remover o executor selecionado?") == DialogResult.Yes) {
                _service.RemoveEntryExecutor(selectedThread != null ? selectedThread.id : 0, selectedThread.EntryInstanceId);
                _control.Delete();
                _control.RefreshAll();
            }
        }

        /// <summary>
        /// Loads the linked jobs before the dialog opens so it can show them. The selected VO
        /// itself goes to the dialog, and on OK it is updated, reselected and the grid refreshed.
        /// </summary>
        public void EditData() {
            EntryExecutorVO selectedThread = _control.SelectedThread();
            if (selectedThread == null) {
                Utility.ShowMessageBox("Nenhum executor selecionado. Selecionar um executor antes de solicitar a edição", MessageEnum.Warning);
                return;
            }

            EntryExecutorDialog dial = new EntryExecutorDialog();
            selectedThread.TorrelioJobs = _service.GetTorrelioEntryJobList(selectedThread.id);
            dial.EntryExecutor = selectedThread;
            dial.UsedJobIds = new List<int>(_control.UsedJobIds);
            if (dial.ShowDialog(_control) == DialogResult.OK) {
                _service.UpdateEntryExecutor(dial.EntryExecutor);
                _control.Select(selectedThread);
                _control.RefreshAll();
            }
        }

        /// <summary>
        /// Reuses the selected VO with its id set to -1 and, on OK, inserts it rather than updating
        /// it.
        /// </summary>
        public void DuplicateData() {
            EntryExecutorVO selectedThread = _control.SelectedThread();
            if (selectedThread == null) {
                Utility.ShowMessageBox("Nenhum executor selecionado. Selecionar um executor antes de solicitar a duplicação", MessageEnum.Warning);
                return;
            }
            selectedThread.id = -1;
            EntryExecutorDialog dial = new EntryExecutorDialog();
            dial.EntryExecutor = selectedThread;
            dial.UsedJobIds = _control.UsedJobIds;
            if (dial.ShowDialog(_control) == DialogResult.OK) {
                _service.InsertEntryExecutor(dial.EntryExecutor);
                _control.RefreshAll();
            }
        }

        public void UpdateFormsData() {

        }

        public void ConvertCTe() {
            throw new NotImplementedException();
        }

        public void CreateEmissionPoint() {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Creates a new grid on every call and keeps it for the actions. Neither argument is used.
        /// </summary>
        public UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection = false) {
            this._control = new EntryExecutorControl();
            return this._control;
        }

        public string Description() {
            return "Cadastro de executores";
        }

        /// <summary>
        /// Texts for the shared toolbar buttons of this tab.
        /// </summary>
        public MainToolTipMessage GetToolTipMessage() {
            return new MainToolTipMessage() {
                Add = "Criar um novo executor",
                Duplicate = "Duplicar o executor selecionado",
                Edit = "Editar o executor selecionado",
                Remove = "Remover o executor selecionado"
            };
        }

        /// <summary>
        /// Only Duplicate is set, to false; the other flags keep their defaults.
        /// </summary>
        public ActionButtonEnabled GetActionButtonEnabled() {
            return new ActionButtonEnabled() {
                Duplicate = false
            };
        }

        public void SyncConnnectorInstances() {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}

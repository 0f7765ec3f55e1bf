/*
 * Manages executors for a settings tab. GetControl creates the ThreadTORRELIOJobControl that every
 * other method reads and refreshes, so it must be called before AddData, RemoveData, EditData or
 * DuplicateData. Each of those takes the selection or the chosen executor type from the control.
 * It then opens ThreadTORRELIOJobDialog for plain executors or EventsExecutorDialog for
 * EventsExecutorVO ones. On OK it saves through the matching service and refreshes the matching
 * list in the control. The three services are resolved from ConnectorMain's factory when the
 * manager is constructed.
 */
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Controls.JobCte20.Executor;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Connector.Settings.Controls.Job;
using JalvaTec.eForms.Services.Business.ColdInstance;
using JalvaTec.eForms.Services.Business.EventsExecutor;
using JalvaTec.eForms.VO.ColdInstance;
using JalvaTec.eForms.VO.EventsExecutor;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.ThreadTORRELIOJob;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.Job
{
    class ThreadTORRELIOJobDataManager : ITabDataManager
    {
        /// <summary>
        /// The casts throw InvalidCastException if the factory returns an object of another type,
        /// which would fail construction of the manager.
        /// </summary>
        private IThreadTORRELIOJobService _service = (IThreadTORRELIOJobService)Main.ConnectorMain.Instance.Factory.GetService(ServiceConst.ThreadTORRELIOJob);
        private IEventsExecutorService _eventsService = (IEventsExecutorService)Main.ConnectorMain.Instance.Factory.GetService(ServiceConst.EventsExecutor);
        private IColdInstanceService _coldInstance = (IColdInstanceService)Main.ConnectorMain.Instance.Factory.GetService(ServiceConst.ColdInstance);

        /// <summary>
        /// Assigned only by GetControl and null until then, so every data method throws
        /// NullReferenceException if it is called first.
        /// </summary>
        private ThreadTORRELIOJobControl _control;

        public void AddData()
        {
            // The kind of executor to create follows the type chosen in the control. Any value
            // other than Out or Events falls through the switch, and nothing is shown or saved.
            ExecutorType executorType = _control.ExecutorTypeSelected();

            switch (executorType)
            {
                case ExecutorType.Out:
                    {
                        var dialog = new ThreadTORRELIOJobDialog();
                        dialog.ThreadTORRELIOJob = new ThreadTORRELIOJobVO();
                        // A copy is passed so that job ids added or removed inside the dialog do
                        // not change the control's list when the dialog is cancelled.
                        dialog.UsedJobIds = new System.Collections.Generic.List<int>(_control.UsedJobIds);

                        if (dialog.ShowDialog(_control) == DialogResult.OK)
                        {
                            // When the dialog leaves ColdInstance unset, the instance registered
                            // under the cold processor service name is attached. If that lookup
                            // returns null, the executor is inserted with no cold instance.
                            if (dialog.ThreadTORRELIOJob.ColdInstance == null)
                            {
                                ColdInstanceVO coldInstanceVO = _coldInstance.FindColdInstanceByServiceName("JalvaTeceFormsColdProcessorService");

                                if (coldInstanceVO != null)
                                    dialog.ThreadTORRELIOJob.ColdInstance = coldInstanceVO;
                            }

                            _service.InsertThreadTORRELIOJob(dialog.ThreadTORRELIOJob);
                            _control.RefreshAll();
                        }
                    }
                    break;
                case ExecutorType.Events:
                    {
                        var dialog = new EventsExecutorDialog();
                        dialog.Executor = new EventsExecutorVO();
                        // Events executors have their own used-id list, kept apart from
                        // UsedJobIds.
                        dialog.UsedJobIds = new System.Collections.Generic.List<int>(_control.UsedJobIdsEvents);

                        if (dialog.ShowDialog(_control) == DialogResult.OK)
                        {
                            if (dialog.Executor.ColdInstance == null)
                            {
                                ColdInstanceVO coldInstanceVO = _coldInstance.FindColdInstanceByServiceName("JalvaTeceFormsColdProcessorService");

                                if (coldInstanceVO != null)
                                    dialog.Executor.ColdInstance = coldInstanceVO;
                            }

                            _eventsService.InsertEventsExecutor(dialog.Executor);
                            _control.RefreshAllEventsExecutor();
                        }
                    }
                    break;
            }
        }

        public void RemoveData()
        {
            // Both kinds of executor come back from here; an EventsExecutorVO arrives typed as
            // ThreadTORRELIOJobVO.
            ThreadTORRELIOJobVO selectedVo = _control.SelectedThread();
            if (selectedVo == null)
            {
                Utility.ShowMessageBox("Nenhum executor selecionado. Selecionar um executor antes de solicitar a exclusão", Main.MessageEnum.Warning);
                return;
            }

            // Linked jobs are reloaded from storage for the check rather than taken from the
            // in-memory list. A selected type whose value is 0 reads them from the thread service,
            // and any other value reads them from the events service.
            selectedVo.TorrelioJobs = (int)_control.ExecutorTypeSelected() == 0
                ? _service.GetThreadTORRELIOJobList(selectedVo.id)
                : _eventsService.GetEventsExecutorJobList(selectedVo.id);

            // An executor with even one linked job is never removed; its jobs must be unlinked
            // first.
            if (selectedVo.TorrelioJobs.Count > 0)
            {
                Utility.ShowMessageBox("Não é possível excluir o executor selecionado pois existem jobs vinculados.", Main.MessageEnum.Warning);
                return;
            }

            if (Utility.ShowQuestion("Deseja remover o executor selecionado?") == DialogResult.Yes)
            {
                // Removal is routed by the object's runtime type, not by the selected type used
                // above. Only the plain branch also calls Delete on the control before refreshing.
                if(selectedVo is EventsExecutorVO)
                {
                    _eventsService.RemoveEventsExecutor(selectedVo.id, selectedVo.ConnectorInstanceId, "1.0");
                    _control.RefreshAllEventsExecutor();
                }
                else
                {
                    _service.RemoveThreadTORRELIOJob(selectedVo.id, selectedVo.ConnectorInstanceId, "1.0");
                    _control.Delete();
                    _control.RefreshAll();
                }
            }
        }

        public void EditData()
        {
            ThreadTORRELIOJobVO selectedVo = _control.SelectedThread();
            if (selectedVo == null)
            {
                Utility.ShowMessageBox("Nenhum executor selecionado. Selecionar um executor antes de solicitar a edição", Main.MessageEnum.Warning);
                return;
            }

            if(selectedVo is EventsExecutorVO)
            {
                var dialog = new EventsExecutorDialog();
                // The linked jobs are loaded into the selected object so that the dialog opens
                // showing them.
                selectedVo.TorrelioJobs = _eventsService.GetEventsExecutorJobList(selectedVo.id);
                dialog.Executor = (EventsExecutorVO)selectedVo;
                dialog.UsedJobIds = new System.Collections.Generic.List<int>(_control.UsedJobIdsEvents);

                if (dialog.ShowDialog(_control) == DialogResult.OK)
                {
                    _eventsService.UpdateEventsExecutor(dialog.Executor);
                    _control.RefreshAllEventsExecutor();
                }
            }
            else
            {
                var dialog = new ThreadTORRELIOJobDialog();
                // ThreadTORRELIOJobDialog keeps this same reference and writes its fields into it
                // on every change. The selected object is therefore altered in memory even when
                // the dialog is cancelled.
                selectedVo.TorrelioJobs = _service.GetThreadTORRELIOJobList(selectedVo.id);
                dialog.ThreadTORRELIOJob = selectedVo;
                dialog.UsedJobIds = new System.Collections.Generic.List<int>(_control.UsedJobIds);

                if (dialog.ShowDialog(_control) == DialogResult.OK)
                {
                    _service.UpdateThreadTORRELIOJob(dialog.ThreadTORRELIOJob);
                    // The edited object is selected again before RefreshAll reloads the list.
                    _control.Select(selectedVo);
                    _control.RefreshAll();
                }
            }
        }

        public void DuplicateData()
        {
            ThreadTORRELIOJobVO selectedVo = _control.SelectedThread();
            if (selectedVo == null)
            {
                Utility.ShowMessageBox("Nenhum executor selecionado. Selecionar um executor antes de solicitar a duplicação", Main.MessageEnum.Warning);
                return;
            }
            // Setting id to -1 on the selected object marks it as new. The dialog leaves the Id
            // box empty for ids not above 0, and the OK path inserts rather than updates. The
            // object keeps -1 afterwards, including after Cancel.
            selectedVo.id = -1;

            if (selectedVo is EventsExecutorVO)
            {
                var dialog = new EventsExecutorDialog();
                dialog.Executor = (EventsExecutorVO)selectedVo;
                // Unlike AddData and EditData, the control's own list is passed rather than a
                // copy. Ids added or removed in the dialog change that list directly, even on
                // Cancel.
                dialog.UsedJobIds = _control.UsedJobIdsEvents;

                if (dialog.ShowDialog(_control) == DialogResult.OK)
                {
                    _eventsService.InsertEventsExecutor(dialog.Executor);
                    _control.RefreshAllEventsExecutor();
                }
            }
            else
            {
                var dialog = new ThreadTORRELIOJobDialog();
                dialog.ThreadTORRELIOJob = selectedVo;
                // The same sharing applies here: UsedJobIds itself is handed to the dialog, not a
                // copy.
                dialog.UsedJobIds = _control.UsedJobIds;

                if (dialog.ShowDialog(_control) == DialogResult.OK)
                {
                    _service.InsertThreadTORRELIOJob(dialog.ThreadTORRELIOJob);
                    _control.RefreshAll();
                }
            }
        }

        public void UpdateFormsData()
        {
        }

        /// <summary>
        /// Each call builds a new control and replaces the previous one, so the data methods act on
        /// the most recently returned control. Neither parameter is used.
        /// </summary>
        public UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection = false)
        {
            _control = new ThreadTORRELIOJobControl();
            return _control;
        }

        public string Description()
        {
            return "Cadastro de executores";
        }

        public MainToolTipMessage GetToolTipMessage()
        {
            return new MainToolTipMessage
            {
                Add = "Criar um novo executor",
                Duplicate = "Duplicar o executor selecionado",
                Edit = "Editar o executor selecionado",
                Remove = "Remover o executor selecionado"
            };
        }

        /// <summary>
        /// Only Duplicate is set, to false; the other members keep whatever ActionButtonEnabled
        /// gives them by default.
        /// </summary>
        public ActionButtonEnabled GetActionButtonEnabled()
        {
            return new ActionButtonEnabled
            {
                Duplicate = false
            };
        }

        public void SyncConnnectorInstances()
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        public void ConvertCTe()
        {
            throw new System.NotImplementedException();
        }

        public void CreateEmissionPoint()
        {
            throw new System.NotImplementedException();
        }
    }
}

/*
 * Lets the user create, edit, duplicate and remove executors from a settings tab, acting on
 * whichever row the control returned by GetControl has selected. GetControl must run first, since
 * every other action reads the _control it stores. Each action opens a modal dialog seeded with an
 * executor object and a list of job ids already in use, and saves only when the dialog returns OK.
 * Output executors are saved through the ThreadTORRELIOJob service and events executors through
 * the EventsExecutor service, after which the matching list on the control is refreshed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.ColdInstance;
using JalvaTec.eForms.VO.EventsExecutor;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.ThreadTORRELIOJob;

namespace JalvaTec.Connector.Settings.Controls.JobCte20.Executor
{
    /// <summary>
    /// Tab data manager for the executor screen. It handles both output executors (ThreadTORRELIOJob
    /// service) and events executors (EventsExecutor service), choosing the service by the selected
    /// executor type or by the runtime type of the selected item.
    /// </summary>
    class ExecutorDataManager : ITabDataManager
    {
        private IThreadTORRELIOJobService _service =
            (IThreadTORRELIOJobService)ConnectorMain.Instance.Factory.GetService(ServiceConst.ThreadTORRELIOJob);

        private eForms.Services.Business.EventsExecutor.IEventsExecutorService _eventsService =
           (eForms.Services.Business.EventsExecutor.IEventsExecutorService)ConnectorMain.Instance.Factory.GetService(ServiceConst.EventsExecutor);

        /// <summary>
        /// Used only to look up a default cold instance by service name when a new executor is
        /// created without one.
        /// </summary>
        private eForms.Services.Business.ColdInstance.IColdInstanceService _coldInstance = (eForms.Services.Business.ColdInstance.IColdInstanceService)
            ConnectorMain.Instance.Factory.GetService(ServiceConst.ColdInstance);

        /// <summary>
        /// Assigned only in GetControl; until then every action method fails on a null reference.
        /// </summary>
        ThreadTORRELIOJobControl _control;

        public void AddData()
        {
            // Choosing the dialog by the selected type means a value other than Out or Events
            // falls through the switch and nothing happens.
            var type = _control.ExecutorTypeSelected();

            switch (type)
            {
                case ExecutorType.Out:

                    var dialog = new ExecutorDialog();
                    dialog.ThreadTORRELIOJob = new ThreadTORRELIOJobVO();
                    // The used ids are copied because the dialog adds and removes ids as jobs are
                    // attached, so cancelling leaves the control's own list untouched.
                    dialog.UsedJobIds = new List<int>(_control.UsedJobIds);

                    if (dialog.ShowDialog(_control) == DialogResult.OK)
                    {
                        // If the dialog left the cold instance empty, the processor service's
                        // instance is used as the default; if that lookup finds nothing, the
                        // executor is still inserted with no cold instance.
                        if (dialog.ThreadTORRELIOJob.ColdInstance == null)
                        {
                            var coldInstace =
                                _coldInstance.FindColdInstanceByServiceName("JalvaTeceFormsColdProcessorService");

                            if (coldInstace != null)
                            {
                                dialog.ThreadTORRELIOJob.ColdInstance = coldInstace;
                            }
                        }

                        _service.InsertThreadTORRELIOJob(dialog.ThreadTORRELIOJob);

                        _control.RefreshAll();
                    }
                    break;
                // Mirrors the Out branch, using the events dialog, the events job-id list and the
                // events service.
                case ExecutorType.Events:

                    var dialogEvents = new EventsExecutorDialog();
                    dialogEvents.Executor = new EventsExecutorVO();
                    dialogEvents.UsedJobIds = new List<int>(_control.UsedJobIdsEvents);

                    if (dialogEvents.ShowDialog(_control) == DialogResult.OK)
                    {
                        if (dialogEvents.Executor.ColdInstance == null)
                        {
                            var coldInstace =
                                _coldInstance.FindColdInstanceByServiceName("JalvaTeceFormsColdProcessorService");

                            if (coldInstace != null)
                            {
                                dialogEvents.Executor.ColdInstance = coldInstace;
                            }
                        }


                        _eventsService.InsertEventsExecutor(dialogEvents.Executor);

                        _control.RefreshAllEventsExecutor();
                    }

                    break;
            }
        }


        public void RemoveData()
        {
            // The selected row serves both executor kinds; id, ConnectorInstanceId and
            // TorrelioJobs are used on either.
            var thread = _control.SelectedThread();

            if (thread == null)
            {
                Utility.ShowMessageBox("Nenhum executor selecionado. Selecionar um executor antes de solicitar a exclusão", MessageEnum.Warning);
                return;
            }

            // Linked jobs are reloaded from storage here, not taken from the row, so the guard
            // below sees the current links; the service is picked by the selected executor type.
            if (_control.ExecutorTypeSelected() == ExecutorType.Out)
                thread.TorrelioJobs = _service.GetThreadTORRELIOJobList(thread.id);
            else
                thread.TorrelioJobs = _eventsService.GetEventsExecutorJobList(thread.id);

            // An executor with at least one linked job cannot be deleted; the user must detach its
            // jobs first.
            if (thread.TorrelioJobs.Count > 0)
            {
                Utility.ShowMessageBox("Não é possível excluir o executor selecionado pois existem jobs vinculados.", MessageEnum.Warning);
                return;
            }

            if (Utility.ShowQuestion("Deseja remover o executor selecionado?") == DialogResult.Yes)
            {
                // The removal service is picked by the runtime type of the row, not by the type
                // selector used above. The "2.0" version matches the VersionDll the dialog writes.
                if (thread is EventsExecutorVO)
                {
                    _eventsService.RemoveEventsExecutor(thread.id, thread.ConnectorInstanceId, "2.0");
                    _control.RefreshAllEventsExecutor();
                }
                else
                {
                    _service.RemoveThreadTORRELIOJob(thread.id, thread.ConnectorInstanceId, "2.0");
                    // Only the output branch calls Delete on the control before refreshing.
                    _control.Delete();
                    _control.RefreshAll();
                }
            }
        }

        public void EditData()
        {
            var thread = _control.SelectedThread();

            if (thread == null)
            {
                Utility.ShowMessageBox("Nenhum executor selecionado. Selecionar um executor antes de solicitar a edição", MessageEnum.Warning);
                return;
            }

            // The dialog is picked by the runtime type of the selected object.
            if (thread is EventsExecutorVO)
            {
                var dialog = new EventsExecutorDialog();
                // Jobs are reloaded before the dialog opens, so it lists the executor's current
                // links.
                thread.TorrelioJobs = _eventsService.GetEventsExecutorJobList(thread.id);
                dialog.Executor = (EventsExecutorVO)thread;
                dialog.UsedJobIds = new List<int>(_control.UsedJobIdsEvents);

                if (dialog.ShowDialog(_control) == DialogResult.OK)
                {
                    _eventsService.UpdateEventsExecutor(dialog.Executor);
                    _control.RefreshAllEventsExecutor();
                }
            }
            else
            {
                var dialog = new ExecutorDialog();
                thread.TorrelioJobs = _service.GetThreadTORRELIOJobList(thread.id);
                // The selected object itself is handed to the dialog, which writes its field
                // values straight into it.
                dialog.ThreadTORRELIOJob = thread;
                dialog.UsedJobIds = new List<int>(_control.UsedJobIds);

                if (dialog.ShowDialog(_control) == DialogResult.OK)
                {
                    _service.UpdateThreadTORRELIOJob(dialog.ThreadTORRELIOJob);

                    // The edited executor is selected again before the list reloads.
                    _control.Select(thread);

                    _control.RefreshAll();
                }
            }
        }

        public void DuplicateData()
        {
            var thread = _control.SelectedThread();

            if (thread == null)
            {
                Utility.ShowMessageBox("Nenhum executor selecionado. Selecionar um executor antes de solicitar a duplicação", MessageEnum.Warning);
                return;
            }

            // The id is reset on the selected object itself, which makes the save below an insert.
            // With id -1 the dialog also leaves its id box empty.
            thread.id = -1;

            if (thread is EventsExecutorVO)
            {
                var dialog = new EventsExecutorDialog();
                dialog.Executor = (EventsExecutorVO)thread;
                // The control's own list is passed here, not a copy, so ids the dialog adds or
                // removes change that list directly.
                dialog.UsedJobIds = _control.UsedJobIdsEvents;

                if (dialog.ShowDialog(_control) == DialogResult.OK)
                {
                    _eventsService.InsertEventsExecutor(dialog.Executor);
                    _control.RefreshAllEventsExecutor();
                }

            }
            else
            {
                var dialog = new ExecutorDialog();
                dialog.ThreadTORRELIOJob = thread;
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

        public void ConvertCTe()
        {
            throw new NotImplementedException();
        }

        public void CreateEmissionPoint()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Both parameters are ignored. Each call builds a new control and replaces the one the
        /// other methods act on.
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
            var tip = new MainToolTipMessage();
            tip.Add = "Criar um novo executor";
            tip.Duplicate = "Duplicar o executor selecionado";
            tip.Edit = "Editar o executor selecionado";
            tip.Remove = "Remover o executor selecionado";

            return tip;
        }

        /// <summary>
        /// Sets only Duplicate, to false; the other flags keep the defaults of ActionButtonEnabled.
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
            throw new Exception("The method or operation is not implemented.");
        }
    }
}

/*
 * Shows every cold instance as a parent row with its thread jobs, entry executors and events
 * executors as child rows, using a dataset whose relation links tbInstance.Id to
 * tbThread.InstanceId. The constructor builds the grid, fetches four services from the connector's
 * factory and then loads data through RefreshAll, so the services must be set first. RefreshAll
 * also refills two id lists that callers and the edit dialog read to know which executors are
 * already taken. SelectedInstance maps any selected row, child or parent, back to its instance
 * through the service.
 */
using System.Collections.Generic;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.eForms.Services.Business.ColdInstance;
using JalvaTec.eForms.VO.ColdInstance;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.ThreadTORRELIOJob;
using JalvaTec.eForms.Services.Business.EntryExecutor;
using JalvaTec.eForms.VO.EntryExecutor;
using JalvaTec.eForms.Services.Business.EventsExecutor;
using System;
using System.Windows.Forms;
using Convert = System.Convert;
using JalvaTec.Core.Service;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.VO.EventsExecutor;
using JalvaTec.eForms.VO.ThreadJob;
#pragma warning disable CA1000
#pragma warning disable SA1003
#pragma warning disable SA1123
#pragma warning disable SA1201
#pragma warning disable SA1204
#pragma warning disable SA1500
#pragma warning disable SA1502
#pragma warning disable SA1600
#pragma warning disable SA1601
#pragma warning disable SA1633
#pragma warning disable CS1591
#pragma warning disable CA1062 // Validate arguments of public methods

namespace JalvaTec.eForms.Connector.Settings.Controls.Job
{
    public partial class ColdInstanceControl : UserControl
    {
        private IColdInstanceService _service;
        private IThreadTORRELIOJobService _threadService;
        private IEntryExecutorService _entryExecService;
        private IEventsExecutorService _eventsService;

        /// <summary>
        /// Ids de ExecutorTasks que forma utilizados
        /// </summary>
        public List<int> UsedExecutorIds { get { return _usedExecutorIds; } }
        /// <summary>
        /// Both properties hand out the live lists, which RefreshAll clears and refills in place
        /// rather than replacing, so a held reference keeps seeing current data.
        /// </summary>
        public List<int> UsedThreadIds { get { return _usedThreadIds; } }

        /// <summary>
        /// Ids de Thread jobs utilizados
        /// </summary>
        private List<int> _usedThreadIds = new List<int>();
        private List<int> _usedExecutorIds = new List<int>();

        /// <summary>
        /// Constructor, setting the form properties.
        /// </summary>
        public ColdInstanceControl()
        {
            this.InitializeComponent();
            _service = (IColdInstanceService)((AbstractServiceFactory)ConnectorMain.Instance.Factory).GetService(ServiceConst.ColdInstance);
            _threadService = (IThreadTORRELIOJobService)((AbstractServiceFactory)ConnectorMain.Instance.Factory).GetService(ServiceConst.ThreadTORRELIOJob);
            _entryExecService = (IEntryExecutorService)((AbstractServiceFactory)ConnectorMain.Instance.Factory).GetService(ServiceConst.EntryExecutor);
            _eventsService = (IEventsExecutorService)((AbstractServiceFactory)ConnectorMain.Instance.Factory).GetService(ServiceConst.EventsExecutor);
            //Setting the default grid properties
            Utility.SetGlobalGridProperties(this.instancesGrid);
            // RefreshAll uses all four services, so it has to run after they are assigned above.
            RefreshAll();
            this.instancesGrid.DisplayLayout.MaxRowScrollRegions = 1;
        }

        /// <summary>
        /// Reloads the instances grid with the cold instances
        /// and their executors
        /// </summary>
        public void RefreshAll()
        {
            // The id lists are rebuilt from scratch on each refresh, so ids from instances removed
            // since the last load drop out.
            _usedThreadIds.Clear();
            _usedExecutorIds.Clear();
            
            var list = _service.FindAllColdInstances();

            // Child rows are cleared before parent rows so no tbThread row is left pointing at an
            // instance Id that no longer exists.
            this.tbThread.Clear();
            this.tbInstance.Clear();

            foreach (ColdInstanceVO item in list)
            {
                // The grid key is ControlId, not Id; for example, an instance with Id 7 and
                // ControlId 120 shows as 120, and its child rows carry 120 so they nest under it.
                // Id is still what the service lookups below use.
                this.tbInstance.Rows.Add(new object[] { item.ControlId, item.Name, item.Registered ? "Sim" : "Não", item.WorkPath });

                item.ThreadTorrelioJobs = _threadService.FindThreadTORRELIOJobsByColdInstanceId(item.Id);
                item.EntryExecutors = _entryExecService.FindEntryExecutorsByColdInstanceId(item.Id);
                item.EventsExecutor = _eventsService.FindEventsExecutorsByColdInstanceId(item.Id);

                foreach (ThreadTORRELIOJobVO thread in item.ThreadTorrelioJobs)
                {
                    // Each child gets a back-reference to its instance, and its InstanceId column
                    // is filled from that instance's ControlId to match the parent key.
                    thread.ColdInstance = item;
                    this.tbThread.Rows.Add(new object[] { thread.name, thread.ColdInstance.ControlId });
                    _usedThreadIds.Add(thread.id);
                }

                foreach (EntryExecutorVO entryExec in item.EntryExecutors)
                {
                    entryExec.ColdInstance = item;
                    this.tbThread.Rows.Add(new object[] { entryExec.name, entryExec.ColdInstance.ControlId });
                    _usedExecutorIds.Add(entryExec.id);
                }

                foreach (EventsExecutorVO eventsExec in item.EventsExecutor)
                {
                    eventsExec.ColdInstance = item;
                    this.tbThread.Rows.Add(new object[] { eventsExec.name, eventsExec.ColdInstance.ControlId });
                    _usedThreadIds.Add(eventsExec.id);
                }
            }
        }

        /// <summary>
        /// Gets the selected Instance Grid for edit or delete.
        /// </summary>
        /// <returns>Return the selected instance.</returns>
        internal ColdInstanceVO SelectedInstance()
        {
            // Returns null when nothing is selected, which the double-click handler relies on.
            if (this.instancesGrid.Selected.Rows.Count == 0) { return null; }
            UltraGridRow selectedRow = instancesGrid.Selected.Rows[0];

            // A selected executor row resolves to its parent instance, so either level opens the
            // same instance.
            if (selectedRow.ParentRow != null)
            {
                selectedRow = selectedRow.ParentRow;
            }

            long id = Convert.ToInt64(selectedRow.Cells["id"].Value);

            // The instance is fetched fresh by ControlId rather than built from grid cells, so its
            // children are not filled in here.
            return _service.FindColdInstanceByControlId(id);
        }

        /// <summary>
        /// Adiciona o evento de seleção do usuario
        /// </summary>
        /// <param name="afterSelectChangeEventHandler">Evento a ser adicionado</param>
        internal void AddSelectionEvent(AfterSelectChangeEventHandler afterSelectChangeEventHandler)
        {
            instancesGrid.AfterSelectChange += afterSelectChangeEventHandler;
        }

        /// <summary>
        /// Método responsável por deletar a instancia
        /// </summary>
        internal void Delete()
        {
            instancesGrid.BeginUpdate();

            try
            {
                // A row must be selected before calling, since Rows[0] is read without a count
                // check.
                var selectedRow = instancesGrid.Selected.Rows[0];
                // The neighbour is picked before the delete, because the row's siblings can no
                // longer be read after it is gone; the next row is preferred, otherwise the
                // previous one.
                var nextRow = selectedRow.GetSibling(SiblingRow.Next);

                if (nextRow == null)
                {
                    nextRow = selectedRow.GetSibling(SiblingRow.Previous);
                }

                // Deletes only the grid row without a confirmation prompt; the cascade rule on the
                // foreign key removes the instance's child rows from tbThread as well.
                selectedRow.Delete(false);

                if (nextRow != null)
                {
                    this.instancesGrid.ActiveRow = nextRow;
                    this.instancesGrid.ActiveRow.Selected = true;
                }
            }
            finally
            {
                // EndUpdate is in finally so the grid resumes painting even if the delete throws.
                instancesGrid.EndUpdate();
            }
        }

        private void instancesGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            var instance = SelectedInstance();
            if (instance != null)
            {
                var dialog = new ColdInstanceDialog();
                // The children are reloaded here because SelectedInstance returns the instance
                // without them.
                instance.ThreadTorrelioJobs = _threadService.FindThreadTORRELIOJobsByColdInstanceId(instance.Id);
                instance.EntryExecutors = _entryExecService.FindEntryExecutorsByColdInstanceId(instance.Id);
                instance.EventsExecutor = _eventsService.FindEventsExecutorsByColdInstanceId(instance.Id);

                dialog.Instance = instance;
                // The dialog receives the same list objects, not copies, so it sees exactly the
                // ids collected by the last refresh.
                dialog.UsedThreadIds = this._usedThreadIds;
                dialog.UsedExecutorIds = this._usedExecutorIds;

                // The grid is reloaded only when the dialog ends with Cancel; any other result
                // leaves it as it was.
                if (dialog.ShowDialog(this) == DialogResult.Cancel)
                {
                    RefreshAll();
                }
            }
        }
    }
}

/*
 * Lists connector instances as parent rows, with their output jobs and event executors as child
 * rows, in a two-level grid. RefreshAll loads every instance through the services, fills the two
 * linked tables and records every job and executor id in UsedThreadIds. The constructor fetches
 * the three services before calling RefreshAll, because RefreshAll depends on them.
 * SelectedInstance, Delete and the double-click handler all act on the grid's current selection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.ConnectorInstance;
using JalvaTec.eForms.Services.Business.EventsExecutor;
using JalvaTec.eForms.VO.ConnectorInstance;
using JalvaTec.eForms.VO.EventsExecutor;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.ThreadTORRELIOJob;

namespace JalvaTec.eForms.Connector.Settings.Controls.JobCte20
{
    public partial class ConnectorInstanceControl : UserControl
    {
        private readonly IConnectorInstanceService _service;
        private readonly IThreadTORRELIOJobService _threadService;
        private readonly IEventsExecutorService _eventsService;

        /// <summary>
        /// Ids of every output job and event executor shown in the grid. RefreshAll rebuilds this
        /// list on each call.
        /// </summary>
        private readonly List<int> _usedThreadIds = new List<int>();

        public List<int> UsedThreadIds
        {
            get
            {
                return _usedThreadIds;
            }
        }

        public ConnectorInstanceControl()
        {
            this.InitializeComponent();
            _service = (IConnectorInstanceService)ConnectorMain.Instance.Factory.GetService(ServiceConst.ConnectorInstance);
            _threadService = (IThreadTORRELIOJobService)ConnectorMain.Instance.Factory.GetService(ServiceConst.ThreadTORRELIOJob);
            _eventsService = (IEventsExecutorService)ConnectorMain.Instance.Factory.GetService(ServiceConst.EventsExecutor);
            
            Utility.SetGlobalGridProperties(instancesGrid);
            
            RefreshAll();
            // Assigned after the shared grid setup, so this is the value left in place.
            instancesGrid.DisplayLayout.MaxRowScrollRegions = 1;
        }

        public void RefreshAll()
        {
            // Cleared first, so ids from an earlier load are not kept alongside the new ones.
            _usedThreadIds.Clear();

            List<ConnectorInstanceVO> instances = _service.FindAllNewConnectorInstances();

            // Child rows are cleared before parent rows, because clearing tbInstance while
            // tbThread still has linked rows would break the InstancesRelation constraint.
            tbThread.Clear();
            tbInstance.Clear();

            foreach (var instance in instances)
            {
                // Each instance is fetched by Id, but the grid keys it by ControlId.
                instance.ThreadTorrelioJobs = _threadService.FindThreadTORRELIOJobsByInstanceId(instance.Id);
                instance.EventsExecutors = _eventsService.FindEventsExecutorsByInstanceId(instance.Id);

                // The last column counts both kinds of child row: 2 jobs and 1 executor give 3.
                tbInstance.Rows.Add(instance.ControlId, instance.Name, instance.RemotingPort, instance.Registered ? "Sim" : "Não",
                                    instance.ThreadTorrelioJobs.Count + instance.EventsExecutors.Count);

                foreach (var job in instance.ThreadTorrelioJobs)
                {
                    job.ConnectorInstance = instance;
                    // The third value is the parent's ControlId, which ties this row to its
                    // instance through InstancesRelation.
                    tbThread.Rows.Add(job.id, job.name, job.ConnectorInstance.ControlId, "Saída");

                    _usedThreadIds.Add(job.id);
                }

                foreach (var executor in instance.EventsExecutors)
                {
                    executor.ConnectorInstance = instance;
                    tbThread.Rows.Add(executor.id, executor.name, executor.ConnectorInstance.ControlId, "Eventos");
                    
                    _usedThreadIds.Add(executor.id);
                }
            }
        }

        /// <summary>
        /// Returns null when nothing is selected. If a child row is selected, its parent instance
        /// row is used instead. The instance is then looked up again by ControlId with "2.0".
        /// </summary>
        internal ConnectorInstanceVO SelectedInstance()
        {
            if (instancesGrid.Selected.Rows.Count == 0)
            {
                return null;
            }

            UltraGridRow  tmpRow = instancesGrid.Selected.Rows[0];
            if (tmpRow.ParentRow != null)
            {
                tmpRow = tmpRow.ParentRow;
            }

            long id = Convert.ToInt64(tmpRow.Cells["id"].Value);
            
            return _service.FindConnectorInstanceByControlId(id, "2.0");
        }

        internal void AddSelectionEvent(AfterSelectChangeEventHandler handler)
        {
            this.instancesGrid.AfterSelectChange += handler;
        }

        /// <summary>
        /// Expects at least one selected row. It removes the row from the grid only and does not
        /// prompt the user.
        /// </summary>
        internal void Delete()
        {
            this.instancesGrid.BeginUpdate();
            try
            {
                UltraGridRow row = this.instancesGrid.Selected.Rows[0];
                // The neighbour is found before the delete, because the removed row can no longer
                // return its siblings. The next row is tried first, then the previous one.
                UltraGridRow nextRow = row.GetSibling(SiblingRow.Next) ?? row.GetSibling(SiblingRow.Previous);

                row.Delete(false);
                if (nextRow != null)
                {
                    instancesGrid.ActiveRow = nextRow;
                    instancesGrid.ActiveRow.Selected = true;
                }

            }
            finally
            {
                this.instancesGrid.EndUpdate();
            }
        }

        private void instancesGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ConnectorInstanceVO instance = SelectedInstance();
            if (instance != null)
            {
                ConnectorInstanceDialog dialog = new ConnectorInstanceDialog();
                // Jobs and executors are loaded again, since the lookup by ControlId does not fill
                // them.
                instance.ThreadTorrelioJobs = _threadService.FindThreadTORRELIOJobsByInstanceId(instance.Id);
                instance.EventsExecutors = _eventsService.FindEventsExecutorsByInstanceId(instance.Id);
                dialog.Instance = instance;
                // The dialog gets a copy, so its changes do not affect this control's list.
                dialog.UsedThreadIds = new List<int>(_usedThreadIds);
                if (dialog.ShowDialog(this) == DialogResult.Cancel)
                {
                    RefreshAll();
                }
            }
        }

    }
}

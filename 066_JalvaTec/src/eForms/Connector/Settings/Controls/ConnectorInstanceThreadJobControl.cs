/*
 * Shows a Connector instance's output executors and events executors together in one ListView.
 * Each row's Tag holds the executor object. Assigning Instance rebuilds the list, and adding or
 * removing goes into the instance's own lists before rebuilding the whole view, so the rows follow
 * those lists. Instance must be set to a non-null instance before any other member is used.
 */
using System.Drawing;
using System.Windows.Forms;
using JalvaTec.eForms.VO.ConnectorInstance;
using JalvaTec.eForms.VO.EventsExecutor;
using JalvaTec.eForms.VO.ThreadJob;

namespace JalvaTec.eForms.Connector.Settings.Controls
{
    /// <summary>
    /// Lists the executors of a Connector instance (output executors and events executors), as
    /// ColdInstanceThreadJobControl does for Cold instances; adding and removing change the
    /// instance's own lists.
    /// </summary>
    public class ConnectorInstanceThreadJobControl : UserControl
    {
        private ConnectorInstanceVO _instance;
        private ListView lvExecutors;

        public ConnectorInstanceThreadJobControl()
        {
            lvExecutors = new ListView { Name = "lvExecutors", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };
            lvExecutors.Columns.Add("Nome", 300);
            lvExecutors.Columns.Add("Tipo", 120);
            Controls.Add(lvExecutors);
            Size = new Size(450, 200);
        }

        public ConnectorInstanceVO Instance
        {
            get { return _instance; }
            set
            {
                _instance = value;
                RefreshAll();
            }
        }

        internal void RefreshAll()
        {
            lvExecutors.Items.Clear();
            // Output executors are listed first, then events executors; the Tag lets
            // SelectedThread hand back the executor itself rather than its name.
            foreach (var executor in _instance.ThreadTorrelioJobs)
                lvExecutors.Items.Add(new ListViewItem(new[] { executor.name, "Saída" }) { Tag = executor });
            foreach (var executor in _instance.EventsExecutors)
                lvExecutors.Items.Add(new ListViewItem(new[] { executor.name, "Eventos" }) { Tag = executor });
        }

        internal void AddExecutor(ThreadTORRELIOJobVO executor)
        {
            // An events executor goes to the instance's events list, and any other executor goes
            // to the output list, so adding and listing agree on where each kind lives.
            if (executor is EventsExecutorVO)
                _instance.EventsExecutors.Add((EventsExecutorVO)executor);
            else
                _instance.ThreadTorrelioJobs.Add(executor);
            RefreshAll();
        }

        internal void RemoveExecutor(ThreadTORRELIOJobVO executor)
        {
            // Removal uses the same type test as AddExecutor, so it looks in the list the executor
            // was added to.
            if (executor is EventsExecutorVO)
                _instance.EventsExecutors.Remove((EventsExecutorVO)executor);
            else
                _instance.ThreadTorrelioJobs.Remove(executor);
            RefreshAll();
        }

        internal ThreadTORRELIOJobVO SelectedThread()
        {
            // Returns null when nothing is selected; MultiSelect is off, so at most one row can be
            // selected.
            return lvExecutors.SelectedItems.Count == 0 ? null : (ThreadTORRELIOJobVO)lvExecutors.SelectedItems[0].Tag;
        }
    }
}

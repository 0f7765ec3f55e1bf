/*
 * Shows the assigned instance's EntryExecutors in a single-select list view, and each row's Tag
 * holds its executor object. Add and remove change the instance's list directly and then rebuild
 * every row. Instance must be set first, because RefreshAll reads it without a null check.
 */
using System.Drawing;
using System.Windows.Forms;
using JalvaTec.eForms.VO.EntryExecutor;
using JalvaTec.eForms.VO.EntryInstance;
using JalvaTec.eForms.VO.ThreadJob;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job
{
    /// <summary>
    /// Lists the entry executors of an entry instance; adding and removing change the instance's
    /// own list.
    /// </summary>
    public class EntryInstanceExecutorControl : UserControl
    {
        private EntryInstanceVO _instance;
        private ListView lvExecutors;

        public EntryInstanceExecutorControl()
        {
            lvExecutors = new ListView { Name = "lvExecutors", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };
            lvExecutors.Columns.Add("Nome", 400);
            Controls.Add(lvExecutors);
            Size = new Size(450, 200);
        }

        public EntryInstanceVO Instance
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
            foreach (var executor in _instance.EntryExecutors)
                lvExecutors.Items.Add(new ListViewItem(executor.name) { Tag = executor });
        }

        internal void AddExecutor(EntryExecutorVO executor)
        {
            _instance.EntryExecutors.Add(executor);
            RefreshAll();
        }

        internal void RemoveExecutor(ThreadTORRELIOJobVO executor)
        {
            // When the argument is not an EntryExecutorVO, the "as" cast yields null, and Remove
            // then looks for a null entry.
            _instance.EntryExecutors.Remove(executor as EntryExecutorVO);
            RefreshAll();
        }

        internal ThreadTORRELIOJobVO SelectedThread()
        {
            // Returns null when nothing is selected. Otherwise it returns the object RefreshAll
            // stored in the row's Tag.
            return lvExecutors.SelectedItems.Count == 0 ? null : (ThreadTORRELIOJobVO)lvExecutors.SelectedItems[0].Tag;
        }
    }
}

/*
 * Lets the user pick one entry executor from an EntryExecutorControl grid hosted in a panel.
 * Selection changes in the grid update EntryExecutor and enable Selecionar only while a row is
 * selected. A double click calls PerformClick on that button, whose DialogResult is OK. Callers
 * read EntryExecutor after ShowDialog returns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using JalvaTec.eForms.VO.EntryExecutor;
using Infragistics.Win.UltraWinGrid;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job {
    public partial class EntryExecutorSelectionDialog : Form {

        #region Constructors

        /// <summary>
        /// Builds the grid from usedExecutorsIds, docks it to fill the panel and wires the
        /// selection and double-click handlers. Selecionar stays disabled until ExecutorSelected
        /// finds a row.
        /// </summary>
        public EntryExecutorSelectionDialog(List<int> usedExecutorsIds) {
            InitializeComponent();

            if(_control != null) {
                _control.Dispose();
                controlPanel.Controls.Clear();
            }

            _control = new EntryExecutorControl(usedExecutorsIds);
            _control.Width = controlPanel.Width;
            _control.Height = controlPanel.Height;
            _control.Dock = DockStyle.Fill;
            controlPanel.Controls.Add(_control);
            _control.AddSelectionEvent(new AfterSelectChangeEventHandler(ExecutorSelected));
            _control.AddMouseDoubleClickEvent(new MouseEventHandler(panControl_MouseDoubleClick));
            btnSelect.Enabled = false;
        }

        #endregion

        #region Variables

        private EntryExecutorControl _control;
        /// <summary>
        /// Exposed through DiscardThreadIds; the constructor does not set it.
        /// </summary>
        private List<int> _discardThreadIds;
        private EntryExecutorVO _executor;

        #endregion

        #region Properties

        public List<int> DiscardThreadIds {
            get { return _discardThreadIds; }
            set { _discardThreadIds = value; }
        }
        public EntryExecutorControl ExecutorControl {
            get { return _control; }
            set { _control = value; }
        }
        public EntryExecutorVO EntryExecutor {
            get { return _executor; }
            set { _executor = value; }
        }

        #endregion

        #region Events

        /// <summary>
        /// Reads the current row. A null result clears EntryExecutor and disables Selecionar.
        /// </summary>
        private void ExecutorSelected(object sender, EventArgs e) {
            _executor = _control.SelectedThread();
            if(_executor == null) {
                this.btnSelect.Enabled = false;
                return;
            }
            this.btnSelect.Enabled = true;
        }

        /// <summary>
        /// Routes a double click through the button so the dialog ends with the button's OK result.
        /// </summary>
        private void panControl_MouseDoubleClick(object sender, MouseEventArgs e) {
            this.btnSelect.PerformClick();
        }

        #endregion
    }
}

/*
 * Lets the user pick one executor from a grid and reports it through Thread. The constructor hands
 * the list of used IDs to a new ThreadTORRELIOJobControl and hosts it in the top panel. Each
 * change of the grid selection updates Thread and enables or disables Select. A double click
 * presses Select. Select has no click handler, and its DialogResult of OK is what closes the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.eForms.VO.ThreadJob;

namespace JalvaTec.Connector.Settings.Controls.JobCte20.Executor
{
    /// <summary>
    /// Lists the executors not yet taken by the instance (ThreadTORRELIOJobControl) to pick one for it. Thread
    /// holds the executor chosen (output, entry or events executor) when the dialog closes with OK.
    /// </summary>
    public class ThreadTORRELIOJobSelectionDialog : Form
    {
        private ThreadTORRELIOJobControl _control;
        private Panel panControl;
        private UltraButton btnSelect;
        private UltraButton btnClose;

        public ThreadTORRELIOJobSelectionDialog(List<int> usedThreadIds)
        {
            Host(new ThreadTORRELIOJobControl(usedThreadIds));
        }

        public ThreadTORRELIOJobVO Thread { get; private set; }

        private void Host(ThreadTORRELIOJobControl control)
        {
            // This must run first, because panControl is created here and its size is read below.
            InitializeComponent();
            _control = control;
            _control.Width = panControl.Width;
            _control.Height = panControl.Height;
            _control.Dock = DockStyle.Fill;
            panControl.Controls.Add(_control);
            // Hooking the selection event keeps Thread and the Select button in step with the
            // grid.
            _control.AddSelectionEvent(ThreadSelected);
            _control.AddMouseDoubleClickEvent(MouseDoubleClicked);
        }

        private void ThreadSelected(object sender, AfterSelectChangeEventArgs e)
        {
            // Thread is overwritten on every selection change, including a change to null, so
            // after OK it holds the last row selected.
            Thread = _control.SelectedThread();
            btnSelect.Enabled = Thread != null;
        }

        private void MouseDoubleClicked(object sender, MouseEventArgs e)
        {
            // A double click reuses the Select button, so it closes the dialog with OK just as a
            // click would.
            btnSelect.PerformClick();
        }

        private void InitializeComponent()
        {
            panControl = new Panel { Name = "panControl", Dock = DockStyle.Top, Location = new Point(0, 0), Size = new Size(700, 360), TabIndex = 0 };
            btnSelect = new UltraButton { Name = "btnSelect", Text = "Selecionar", Location = new Point(617, 372), Size = new Size(75, 23), TabIndex = 2, DialogResult = DialogResult.OK, Enabled = false };
            btnClose = new UltraButton { Name = "btnClose", Text = "Fechar", Location = new Point(536, 372), Size = new Size(75, 23), TabIndex = 1, DialogResult = DialogResult.Cancel };

            Controls.Add(btnSelect);
            Controls.Add(btnClose);
            Controls.Add(panControl);
            CancelButton = btnClose;
            ClientSize = new Size(700, 405);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Selecionar Executor";
        }
    }
}

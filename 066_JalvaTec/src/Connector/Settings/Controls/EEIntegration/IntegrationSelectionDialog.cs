/*
 * Puts an IntegrationControl in a panel of a fixed-size modal dialog and keeps the Integration
 * property in step with the grid's selection. The select button is enabled only while the selected
 * row resolves to an integration. A double-click presses that button, and the button's
 * DialogResult closes the dialog with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Services.Business.Integration;

namespace JalvaTec.Connector.Settings.Controls.EEIntegration
{
    /// <summary>
    /// Lists the ERP integrations of the kind given (IntegrationControl) to pick one for a job.
    /// Integration holds the one chosen when the dialog closes with OK.
    /// </summary>
    public class IntegrationSelectionDialog : Form
    {
        private IntegrationControl _control;
        private Panel panControl;
        private UltraButton btnSelect;
        private UltraButton btnClose;

        public IntegrationSelectionDialog(IntegrationType type)
        {
            InitializeComponent();
            _control = new IntegrationControl(type);
            _control.Width = panControl.Width;
            _control.Height = panControl.Height;
            _control.Dock = DockStyle.Fill;
            panControl.Controls.Add(_control);
            // The handlers are attached after the control is built, so every selection change
            // refreshes Integration and the button state.
            _control.AddSelectionEvent(IntegrationSelected);
            _control.AddMouseDoubleClickEvent(MouseDoubleClicked);
        }

        public AbstractIntegrationVO Integration { get; private set; }

        private void IntegrationSelected(object sender, AfterSelectChangeEventArgs e)
        {
            Integration = _control.SelectedIntegration();
            // Integration is overwritten on every selection change, so after Cancel it can still
            // hold the last row selected. Read it only when the dialog returned OK.
            btnSelect.Enabled = Integration != null;
        }

        private void MouseDoubleClicked(object sender, MouseEventArgs e)
        {
            btnSelect.PerformClick();
        }

        private void InitializeComponent()
        {
            panControl = new Panel { Name = "panControl", Dock = DockStyle.Top, Location = new Point(0, 0), Size = new Size(612, 298), TabIndex = 0 };
            btnSelect = new UltraButton { Name = "btnSelect", Text = "Selecionar", Location = new Point(529, 310), Size = new Size(75, 23), TabIndex = 2, DialogResult = DialogResult.OK, Enabled = false };
            btnClose = new UltraButton { Name = "btnClose", Text = "Fechar", Location = new Point(448, 310), Size = new Size(75, 23), TabIndex = 1, DialogResult = DialogResult.Cancel };

            Controls.Add(btnSelect);
            Controls.Add(btnClose);
            Controls.Add(panControl);
            CancelButton = btnClose;
            ClientSize = new Size(612, 343);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Selecionar Integração";
        }
    }
}

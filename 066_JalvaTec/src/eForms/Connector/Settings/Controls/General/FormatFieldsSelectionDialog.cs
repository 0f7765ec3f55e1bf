/*
 * Hosts a FormatFieldsControl in a panel and keeps the Selecionar button disabled until the
 * control reports a selection. Each selection change re-reads the chosen formatter and enables the
 * button only if one is returned. A double-click presses the button. The button carries
 * DialogResult.OK, so pressing it closes the dialog without a handler of its own.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;

namespace JalvaTec.eForms.Connector.Settings.Controls.General
{
    /// <summary>
    /// Lists the field formatters of the document kind given (FormatFieldsControl) to pick one.
    /// FormatFieldsCollection holds the one chosen when the dialog closes with OK.
    /// </summary>
    public class FormatFieldsSelectionDialog : Form
    {
        private FormatFieldsControl _control;
        private Panel panControl;
        private UltraButton btnSelect;
        private UltraButton btnClose;

        public FormatFieldsSelectionDialog(FormatFieldsTypeEnum type)
        {
            InitializeComponent();
            // Created after InitializeComponent so the panel exists. The control is first sized to
            // the panel and then docked to fill it.
            _control = new FormatFieldsControl(type);
            _control.Width = panControl.Width;
            _control.Height = panControl.Height;
            _control.Dock = DockStyle.Fill;
            panControl.Controls.Add(_control);
            _control.AddSelectionEvent(FormatFieldsSelected);
            _control.AddMouseDoubleClickEvent(MouseDoubleClicked);
        }

        public FormatFields FormatFieldsCollection { get; private set; }

        private void FormatFieldsSelected(object sender, AfterSelectChangeEventArgs e)
        {
            FormatFieldsCollection = _control.SelectedFormatFieldsCollection();
            // A change that leaves nothing selected sets the property back to null and disables
            // the button again.
            btnSelect.Enabled = FormatFieldsCollection != null;
        }

        private void MouseDoubleClicked(object sender, MouseEventArgs e)
        {
            // Routed through the button, so a double-click closes the dialog the same way a click
            // does.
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
            Text = "Selecionar Formatação de Campos";
        }
    }
}

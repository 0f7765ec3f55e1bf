/*
 * Shows a ClearableFieldsControl of the requested type inside a modal dialog and exposes the
 * chosen ClearableFields through ClearableFieldsCollection. Each selection change in the control
 * re-reads its selection and enables the select button only when that selection is non-null. A
 * double-click triggers the same button, which the designer gives DialogResult.OK, so callers read
 * the property after ShowDialog returns OK.
 */
using System;
using System.Windows.Forms;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;

namespace JalvaTec.Connector.Settings.Controls.General
{
    public partial class ClearableFieldsSelectionDialog : Form
    {
        private ClearableFieldsControl _control;

        private ClearableFields _clearableFieldsCollection;

        public ClearableFields ClearableFieldsCollection
        {
            get { return _clearableFieldsCollection; }
            set
            {
                _clearableFieldsCollection = value;
            }
        }

        /// <summary>
        /// The new control is docked to fill controlPanel, and the select button starts disabled so
        /// the dialog cannot end with OK before anything is selected.
        /// </summary>
        public ClearableFieldsSelectionDialog(ClearableFielsTypeEnum type)
        {
            InitializeComponent();

            if (_control != null)
            {
                _control.Dispose();
                controlPanel.Controls.Clear();
            }

            _control = new ClearableFieldsControl(type);
            _control.Width = this.controlPanel.Width;
            _control.Height = this.controlPanel.Height;
            _control.Dock = DockStyle.Fill;

            this.controlPanel.Controls.Add(this._control);

            _control.AddSelectionEvent(ThreadSelected);
            _control.AddMouseDoubleClickEvent(MouseDoubleClicked);

            this.btnSelect.Enabled = false;
        }

        private void ThreadSelected(object sender, EventArgs e)
        {
            // Stored even when null, so the property always matches the latest selection,
            // including a cleared one.
            _clearableFieldsCollection = _control.SelectedClearableFieldsCollection();


            if (_clearableFieldsCollection == null)
            {
                this.btnSelect.Enabled = false;
                return;
            }

            this.btnSelect.Enabled = true;
        }

        /// <summary>
        /// Goes through btnSelect rather than closing the form here, so its enabled state and OK
        /// result apply the same way as for a click.
        /// </summary>
        private void MouseDoubleClicked(object sender, MouseEventArgs e)
        {
            this.btnSelect.PerformClick();
        }
    }
}

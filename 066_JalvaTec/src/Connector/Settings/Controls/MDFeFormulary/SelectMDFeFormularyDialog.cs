/*
 * Modal picker that hosts an MDFeFormularyControl and hands back the chosen formulary through
 * FormularyMDFe. Select stays disabled until the grid has a selected data row. Clicking Select, or
 * double-clicking the grid, stores the control's current selection and closes the dialog with OK
 * through the button's DialogResult.
 */
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using System;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.MDFeFormulary
{
    public partial class SelectMDFeFormularyDialog : Form
    {
        private MDFeFormularyControl control;
        private FormularyMDFe _formularyMDFe;

        public FormularyMDFe FormularyMDFe
        {
            get { return _formularyMDFe; }
            set { _formularyMDFe = value; }
        }

        public SelectMDFeFormularyDialog()
        {
            this.InitializeComponent();

            ITabDataManager dataManager = new MDFeFormularyDataManager();
            if (dataManager != null)
            {
                if (control != null)
                {
                    control.Dispose();
                    panControl.Controls.Clear();
                }
                // The control comes from MDFeFormularyDataManager and is cast, so any other
                // control type would throw here. Its grid events are then routed to this dialog's
                // handlers.
                control = (MDFeFormularyControl)dataManager.GetControl(OutputConnectionEnum.None, false);
                control.Width = panControl.Width;
                control.Height = panControl.Height;
                control.Dock = DockStyle.Fill;
                panControl.Controls.Add(control);
                control.AddSelectionEvent(new AfterSelectChangeEventHandler(panControl_Click));
                control.AddMouseDoubleClickEvent(new MouseEventHandler(panControl_MouseDoubleClick));
            }
        }

        private void panControl_Click(object sender, EventArgs e)
        {
            // The sender is the grid raising AfterSelectChange. Group-by rows do not count, so
            // only a selected data row enables Select.
            foreach (UltraGridRow row in Utility.RowsSelecteds((UltraGrid)sender))
            {
                if (row.IsDataRow)
                {
                    btnSelect.Enabled = true;
                    return;
                }
            }
            btnSelect.Enabled = false;
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            // This is null when the control finds no selected row, so an OK result does not
            // guarantee a value.
            this._formularyMDFe = control.SelectedFormularyMDFe();
        }

        private void panControl_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.btnSelect.PerformClick();
        }

    }
}

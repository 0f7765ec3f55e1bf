/*
 * Hosts the grid that CTeFormularyDataManager builds, with no output connection, inside a panel.
 * The Select button is enabled only while the grid's selection holds a data row. Pressing Select,
 * or double-clicking the grid, copies the control's selected formulary into FormularyCTe, and the
 * button's OK result then closes the dialog. A caller therefore reads FormularyCTe after
 * ShowDialog returns OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;

namespace JalvaTec.Connector.Settings.Controls.CTeFormulary
{
    /// <summary>
    /// Lists the CTe formularies (the screen of CTeFormularyDataManager) to pick one, as
    /// SelectMDFeFormularyDialog does for MDFe. FormularyCTe holds the one chosen.
    /// </summary>
    public class SelectCTeFormularyDialog : Form
    {
        private CTeFormularyControl control;
        private FormularyCTe _formularyCTe;
        private Panel panControl;
        private UltraButton btnSelect;
        private UltraButton btnClose;

        public FormularyCTe FormularyCTe
        {
            get { return _formularyCTe; }
            set { _formularyCTe = value; }
        }

        public SelectCTeFormularyDialog()
        {
            this.InitializeComponent();

            ITabDataManager dataManager = new CTeFormularyDataManager();
            // The cast assumes the CTe data manager returns a CTeFormularyControl. With Dock set
            // to Fill, the width and height copied from the panel are only starting values.
            control = (CTeFormularyControl)dataManager.GetControl(OutputConnectionEnum.None, false);
            control.Width = panControl.Width;
            control.Height = panControl.Height;
            control.Dock = DockStyle.Fill;
            panControl.Controls.Add(control);
            control.AddSelectionEvent(new AfterSelectChangeEventHandler(panControl_Click));
            control.AddMouseDoubleClickEvent(new MouseEventHandler(panControl_MouseDoubleClick));
        }

        /// <summary>
        /// Runs after every grid selection change, with the grid as sender. One selected data row
        /// is enough to enable Select. A selection of only non-data rows, such as group-by rows, or
        /// no selection at all disables it.
        /// </summary>
        private void panControl_Click(object sender, EventArgs e)
        {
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
            // Runs inside the button's click, before ShowDialog returns, so FormularyCTe is
            // already filled when the caller sees the OK result.
            this._formularyCTe = control.SelectedFormularyCTe();
        }

        private void panControl_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-clicking goes through the Select button's own click, so it takes the same
            // path as pressing that button.
            this.btnSelect.PerformClick();
        }

        private void InitializeComponent()
        {
            panControl = new Panel { Name = "panControl", Dock = DockStyle.Top, Location = new Point(0, 0), Size = new Size(612, 298), TabIndex = 0 };
            btnSelect = new UltraButton { Name = "btnSelect", Text = "Selecionar", Location = new Point(529, 310), Size = new Size(75, 23), TabIndex = 2, DialogResult = DialogResult.OK, Enabled = false };
            btnClose = new UltraButton { Name = "btnClose", Text = "Fechar", Location = new Point(448, 310), Size = new Size(75, 23), TabIndex = 1, DialogResult = DialogResult.Cancel };
            btnSelect.Click += btnSelect_Click;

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
            Text = "Selecionar Formulário CT-e";
        }
    }
}

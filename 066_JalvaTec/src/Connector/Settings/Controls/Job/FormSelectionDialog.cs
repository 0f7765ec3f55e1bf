/*
 * Adds one row per form, in list order, to a single-select list, so a row's index points straight
 * back into _forms. Selecting a row sets Form and enables the OK button.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using JalvaTec.eForms.VO.Formulary;

namespace JalvaTec.Connector.Settings.Controls.Job
{
    /// <summary>
    /// Lists the forms FormDialog offers as a parent (path and copies) to pick one; Form holds the one chosen
    /// when the dialog closes with OK.
    /// </summary>
    public class FormSelectionDialog : Form
    {
        private readonly List<FormularyVO> _forms;
        private ListView lstForms;
        private UltraButton btnSelect;
        private UltraButton btnClose;

        public FormSelectionDialog(List<FormularyVO> forms)
        {
            InitializeComponent();
            _forms = forms;
            foreach (FormularyVO f in forms)
            {
                lstForms.Items.Add(new ListViewItem(new[] { f.Path, f.TotalPrint.ToString() }));
            }
        }

        public FormularyVO Form { get; private set; }

        private void lstForms_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Row indices match positions in _forms because the constructor adds the rows in the
            // same order. With no selection, Form becomes null and Select is disabled.
            Form = lstForms.SelectedIndices.Count == 0 ? null : _forms[lstForms.SelectedIndices[0]];
            btnSelect.Enabled = Form != null;
        }

        private void lstForms_DoubleClick(object sender, System.EventArgs e)
        {
            // A double-click with no selected row does nothing. Otherwise it acts as a click on
            // Select.
            if (Form != null)
                btnSelect.PerformClick();
        }

        private void InitializeComponent()
        {
            lstForms = new ListView { Name = "lstForms", Dock = DockStyle.Top, Size = new Size(512, 258), View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false, TabIndex = 0 };
            lstForms.Columns.Add("Formulário", 420);
            lstForms.Columns.Add("Cópias", 80);
            lstForms.SelectedIndexChanged += lstForms_SelectedIndexChanged;
            lstForms.DoubleClick += lstForms_DoubleClick;
            btnSelect = new UltraButton { Name = "btnSelect", Text = "Selecionar", Location = new Point(429, 270), Size = new Size(75, 23), TabIndex = 2, DialogResult = DialogResult.OK, Enabled = false };
            btnClose = new UltraButton { Name = "btnClose", Text = "Fechar", Location = new Point(348, 270), Size = new Size(75, 23), TabIndex = 1, DialogResult = DialogResult.Cancel };

            Controls.Add(btnSelect);
            Controls.Add(btnClose);
            Controls.Add(lstForms);
            CancelButton = btnClose;
            ClientSize = new Size(512, 303);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Selecionar Formulário";
        }
    }
}

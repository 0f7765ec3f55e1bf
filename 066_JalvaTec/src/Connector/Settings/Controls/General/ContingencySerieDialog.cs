/*
 * The ContingencySerie setter copies the value object into the controls. The OK handler validates
 * the fields and then writes them back into that same object, so the caller sees the edits on the
 * instance it set. The property must be set before OK is pressed, since the handler writes to
 * _serie directly. Validation stops at the first failure, shows an error and moves focus to the
 * offending field.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.Services.Business.ContingencySeries;

namespace JalvaTec.Connector.Settings.Controls.General
{
    /// <summary>
    /// Adds or edits a contingency series: the document kind, the issuer's CNPJ, the original and
    /// the contingency series, the emission type it serves and whether it is active. The
    /// ContingencySerie set before showing is filled from the fields when the dialog closes with OK.
    /// </summary>
    public class ContingencySerieDialog : Form
    {
        private ContingencySerieVO _serie;
        private UltraLabel lblKind;
        private ComboBox cmbKind;
        private UltraLabel lblCnpj;
        private UltraTextEditor txtCnpj;
        private UltraLabel lblOriginalSerie;
        private NumericUpDown numOriginalSerie;
        private UltraLabel lblContingencySerie;
        private NumericUpDown numContingencySerie;
        private UltraLabel lblEmissionType;
        private ComboBox cmbEmissionType;
        private CheckBox chkActive;
        private UltraButton btnOk;
        private UltraButton btnCancel;

        public ContingencySerieDialog()
        {
            InitializeComponent();
        }

        public ContingencySerieVO ContingencySerie
        {
            get { return _serie; }
            set
            {
                _serie = value;
                // The combo holds the enum values themselves, so the kind is matched by value.
                cmbKind.SelectedItem = value.Kind;
                txtCnpj.Text = value.Cnpj;
                // NumericUpDown throws when the value lies outside 0 to 999, the range set in
                // InitializeComponent.
                numOriginalSerie.Value = value.OriginalSerie;
                numContingencySerie.Value = value.ContingencySerie;
                // An undefined emission type leaves the combo with no selection, as it starts with
                // none, so OK will ask for one.
                if (Enum.IsDefined(typeof(ContingencySeriesEmissionType), value.EmissionType))
                    cmbEmissionType.SelectedItem = value.EmissionType;
                chkActive.Checked = value.Active;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Everything but digits is dropped, so "12.345.678/0001-95" becomes 12345678000195.
            // The text box's MaxLength of 18 is exactly the length of that masked form.
            string cnpj = Regex.Replace(txtCnpj.Text ?? string.Empty, "[^0-9]", string.Empty);
            if (string.IsNullOrEmpty(cnpj))
            {
                ConnectorMain.Instance.ShowMessage("Informe o CNPJ.", MessageEnum.Error);
                txtCnpj.Focus();
                return;
            }

            if (!AbstractTransformToXml.IsCnpj(cnpj))
            {
                ConnectorMain.Instance.ShowMessage("CNPJ inválido.", MessageEnum.Error);
                txtCnpj.Focus();
                return;
            }

            if (cmbEmissionType.SelectedItem == null)
            {
                ConnectorMain.Instance.ShowMessage("Informe o tipo de emissão.", MessageEnum.Error);
                cmbEmissionType.Focus();
                return;
            }

            // Equal series are refused: original 1 with contingency 1 fails, while 1 with 900
            // passes.
            if (numOriginalSerie.Value == numContingencySerie.Value)
            {
                ConnectorMain.Instance.ShowMessage("A série de contingência deve ser diferente da série original.", MessageEnum.Error);
                numContingencySerie.Focus();
                return;
            }

            _serie.Kind = (ContingencySeriesType)cmbKind.SelectedItem;
            _serie.Cnpj = cnpj;
            // The casts to short stay in range because both controls run from 0 to 999.
            _serie.OriginalSerie = (short)numOriginalSerie.Value;
            _serie.ContingencySerie = (short)numContingencySerie.Value;
            _serie.EmissionType = (ContingencySeriesEmissionType)cmbEmissionType.SelectedItem;
            _serie.Active = chkActive.Checked;

            ConnectorMain.Instance.ShowMessage("", MessageEnum.Information);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            lblKind = new UltraLabel { Text = "Documento:", Location = new Point(12, 15), AutoSize = true };
            cmbKind = new ComboBox { Name = "cmbKind", Location = new Point(130, 12), Size = new Size(180, 21), DropDownStyle = ComboBoxStyle.DropDownList, TabIndex = 0 };
            foreach (ContingencySeriesType kind in Enum.GetValues(typeof(ContingencySeriesType)))
                cmbKind.Items.Add(kind);
            cmbKind.SelectedIndex = 0;
            lblCnpj = new UltraLabel { Text = "CNPJ:", Location = new Point(12, 45), AutoSize = true };
            txtCnpj = new UltraTextEditor { Name = "txtCnpj", Location = new Point(130, 42), Size = new Size(180, 21), MaxLength = 18, TabIndex = 1 };
            lblOriginalSerie = new UltraLabel { Text = "Série original:", Location = new Point(12, 75), AutoSize = true };
            numOriginalSerie = new NumericUpDown { Name = "numOriginalSerie", Location = new Point(130, 72), Size = new Size(80, 21), Maximum = 999, TabIndex = 2 };
            lblContingencySerie = new UltraLabel { Text = "Série contingência:", Location = new Point(12, 105), AutoSize = true };
            numContingencySerie = new NumericUpDown { Name = "numContingencySerie", Location = new Point(130, 102), Size = new Size(80, 21), Maximum = 999, TabIndex = 3 };
            lblEmissionType = new UltraLabel { Text = "Tipo de emissão:", Location = new Point(12, 135), AutoSize = true };
            cmbEmissionType = new ComboBox { Name = "cmbEmissionType", Location = new Point(130, 132), Size = new Size(180, 21), DropDownStyle = ComboBoxStyle.DropDownList, TabIndex = 4 };
            foreach (ContingencySeriesEmissionType type in Enum.GetValues(typeof(ContingencySeriesEmissionType)))
                cmbEmissionType.Items.Add(type);
            chkActive = new CheckBox { Name = "chkActive", Text = "Ativa", Location = new Point(130, 162), AutoSize = true, Checked = true, TabIndex = 5 };
            btnOk = new UltraButton { Name = "btnOk", Text = "OK", Location = new Point(154, 195), Size = new Size(75, 23), TabIndex = 6 };
            btnCancel = new UltraButton { Name = "btnCancel", Text = "Cancelar", Location = new Point(235, 195), Size = new Size(75, 23), TabIndex = 7, DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;

            Controls.AddRange(new Control[] { lblKind, cmbKind, lblCnpj, txtCnpj, lblOriginalSerie, numOriginalSerie, lblContingencySerie, numContingencySerie, lblEmissionType, cmbEmissionType, chkActive, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(324, 230);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Série de contingência";
        }
    }
}

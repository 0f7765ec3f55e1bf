/*
 * A modal form that collects a company name and a CNPJ, checks them one after another and then
 * passes an EnterpriseVO to the technical manager service. The constructor's flag decides whether
 * the service edits or adds the company. The constructor runs InitializeComponent before writing
 * the text boxes, because the boxes are created there. Each failed check shows an error, moves
 * focus to the field at fault and keeps the dialog open. Only a run that passes every check sets
 * DialogResult.OK and closes the form.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.Services.Business.TechnicalManager;
using JalvaTec.eForms.VO.Enterprise;
using JalvaTec.Services.Business;

namespace JalvaTec.eForms.Connector.Settings.Controls.Enterprise
{
    /// <summary>
    /// Adds (editing false) or edits the company with the id, name and CNPJ given. On OK the name
    /// and the CNPJ must be filled, the CNPJ valid, and neither used by another company; the company
    /// is then saved through the technical manager service.
    /// </summary>
    public class EnterpriseDialog : Form
    {
        private readonly ITechnicalManagerService _service;
        private readonly bool _editing;
        /// <summary>
        /// Passed to both existence checks and written into the saved EnterpriseVO.
        /// </summary>
        private readonly long _id;
        private UltraLabel lblName;
        private UltraTextEditor txtName;
        private UltraLabel lblCnpj;
        private UltraTextEditor txtCnpj;
        private UltraButton btnOk;
        private UltraButton btnCancel;

        public EnterpriseDialog(bool editing, long id, string name, string cnpj)
        {
            InitializeComponent();
            // The factory result is cast directly, so a service of another type throws
            // InvalidCastException while the dialog is being built.
            _service = (ITechnicalManagerService)ConnectorMain.Instance.Factory.GetService(ServiceConst.TechnicalManagerService);
            _editing = editing;
            _id = id;
            txtName.Text = name;
            txtCnpj.Text = cnpj;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string name = txtName.Text == null ? string.Empty : txtName.Text.Trim();
            // Every non-digit is stripped, so a masked entry like 12.345.678/0001-90 (18
            // characters, matching the editor's MaxLength) becomes 12345678000190; this
            // digits-only form is both validated and saved.
            string cnpj = Regex.Replace(txtCnpj.Text ?? string.Empty, "[^0-9]", string.Empty);
            if (string.IsNullOrEmpty(name))
            {
                ConnectorMain.Instance.ShowMessage("Informe o nome da empresa.", MessageEnum.Error);
                txtName.Focus();
                return;
            }

            // The empty test short-circuits, so IsCnpj only ever receives a non-empty digit
            // string.
            if (string.IsNullOrEmpty(cnpj) || !AbstractTransformToXml.IsCnpj(cnpj))
            {
                ConnectorMain.Instance.ShowMessage("Informe um CNPJ válido.", MessageEnum.Error);
                txtCnpj.Focus();
                return;
            }

            // The uniqueness queries run only after both fields are well-formed, so the service is
            // not asked about an empty name or an invalid CNPJ.
            if (_service.ExistEnterprise(name, _id))
            {
                ConnectorMain.Instance.ShowMessage("Já existe uma empresa com este nome.", MessageEnum.Error);
                txtName.Focus();
                return;
            }

            if (_service.ExistEnterpriseWithCnpj(cnpj, _id))
            {
                ConnectorMain.Instance.ShowMessage("Já existe uma empresa com este CNPJ.", MessageEnum.Error);
                txtCnpj.Focus();
                return;
            }

            // The name is saved trimmed and the CNPJ without separators, as produced above.
            var enterprise = new EnterpriseVO { Id = _id, Name = name, CNPJ = cnpj };
            if (_editing)
                _service.EditEnterprise(enterprise);
            else
                _service.AddEnterprise(enterprise);

            ConnectorMain.Instance.ShowMessage("", MessageEnum.Information);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            lblName = new UltraLabel { Text = "Nome:", Location = new Point(12, 15), AutoSize = true };
            txtName = new UltraTextEditor { Name = "txtName", Location = new Point(70, 12), Size = new Size(250, 21), MaxLength = 100, TabIndex = 0 };
            lblCnpj = new UltraLabel { Text = "CNPJ:", Location = new Point(12, 45), AutoSize = true };
            txtCnpj = new UltraTextEditor { Name = "txtCnpj", Location = new Point(70, 42), Size = new Size(160, 21), MaxLength = 18, TabIndex = 1 };
            btnOk = new UltraButton { Name = "btnOk", Text = "OK", Location = new Point(164, 78), Size = new Size(75, 23), TabIndex = 2 };
            btnCancel = new UltraButton { Name = "btnCancel", Text = "Cancelar", Location = new Point(245, 78), Size = new Size(75, 23), TabIndex = 3, DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;

            Controls.AddRange(new Control[] { lblName, txtName, lblCnpj, txtCnpj, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(334, 113);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Empresa";
        }
    }
}

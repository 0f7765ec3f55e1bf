/*
 * Gathers everything needed to create an emission point from a job without creating it itself. The
 * constructor fills the enterprise and branch-parameter lists from the Datacenter service using
 * the given connection. On OK each input is validated in order, the directory against the
 * database, and the results are copied into Model for the caller. The new-branch fields are
 * enabled only while the check box is set, and they are validated and copied only in that case.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.Services.Business.Datacenter;
using JalvaTec.eForms.VO.Datacenter;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job.Datacenter
{
    /// <summary>
    /// Creates a Datacenter emission point from a job: its name and directory (the job's name to
    /// start with), the company, the branch parameters and either an existing branch or a new one
    /// (name, CNPJ, state inscription). The job's keys go with it. Model holds what the dialog
    /// gathered when it closes with OK; the caller creates the emission point.
    /// </summary>
    public class EmissionPointCreatorDialog : Form
    {
        private readonly IDatacenterService _datacenterService;
        private readonly ConfigDatacenterVO _databaseConnectionDC;
        private UltraLabel lblName;
        private UltraTextEditor txtName;
        private UltraLabel lblDirectory;
        private UltraTextEditor txtDirectory;
        private UltraLabel lblEnterprise;
        private ComboBox cmbEnterprise;
        private UltraLabel lblFilialParameters;
        private ComboBox cmbFilialParameters;
        private CheckBox chkNewFilial;
        private UltraLabel lblFilialName;
        private UltraTextEditor txtFilialName;
        private UltraLabel lblFilialCnpj;
        private UltraTextEditor txtFilialCnpj;
        private UltraLabel lblFilialIE;
        private UltraTextEditor txtFilialIE;
        private UltraButton btnOk;
        private UltraButton btnCancel;

        public EmissionPointCreatorDialog(TorrelioJobVO job, ConfigDatacenterVO databaseConnectionDC)
        {
            // The controls must exist before the constructor writes the job's name into them and
            // fills the combo boxes.
            InitializeComponent();
            _databaseConnectionDC = databaseConnectionDC;
            _datacenterService = (IDatacenterService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Datacenter);

            Model = new EmissionPointCreatorDTO();
            // The job key goes into the model from the start and is never changed by the form.
            Model.EmissionPoint.JobKey = job.JobKey;
            // Both the name and the directory default to the job's name and remain editable.
            txtName.Text = job.jobName;
            txtDirectory.Text = job.jobName;

            // DisplayMember shows each item's Name while SelectedItem keeps the whole object,
            // which btnOk_Click casts back to its type.
            cmbEnterprise.DisplayMember = "Name";
            foreach (var enterprise in _datacenterService.GetAllSimpleEnterprises(databaseConnectionDC))
                cmbEnterprise.Items.Add(enterprise);
            cmbFilialParameters.DisplayMember = "Name";
            foreach (var parameters in _datacenterService.GetAllFilialParameters(databaseConnectionDC))
                cmbFilialParameters.Items.Add(parameters);
            // Called directly once, so the new-branch fields start disabled to match the unchecked
            // box.
            chkNewFilial_CheckedChanged(null, EventArgs.Empty);
        }

        public EmissionPointCreatorDTO Model { get; private set; }

        private void chkNewFilial_CheckedChanged(object sender, EventArgs e)
        {
            txtFilialName.Enabled = chkNewFilial.Checked;
            txtFilialCnpj.Enabled = chkNewFilial.Checked;
            txtFilialIE.Enabled = chkNewFilial.Checked;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtName.Text))
            {
                ConnectorMain.Instance.ShowMessage("Informe o nome do ponto emissor.", MessageEnum.Error);
                txtName.Focus();
                return;
            }

            // The enterprise is validated before the directory, because the directory check needs
            // the enterprise's Id.
            var enterprise = cmbEnterprise.SelectedItem as EnterpriseDcVO;
            if (enterprise == null)
            {
                ConnectorMain.Instance.ShowMessage("Selecione a empresa.", MessageEnum.Error);
                cmbEnterprise.Focus();
                return;
            }

            var filialParameters = cmbFilialParameters.SelectedItem as FilialParametersVO;
            if (filialParameters == null)
            {
                ConnectorMain.Instance.ShowMessage("Selecione os parâmetros da filial.", MessageEnum.Error);
                cmbFilialParameters.Focus();
                return;
            }

            string directory = (txtDirectory.Text ?? string.Empty).Trim();
            // The trimmed directory must be non-empty and not already used within the chosen
            // enterprise; the check asks the database each time OK is pressed.
            if (string.IsNullOrEmpty(directory) || _datacenterService.DirectoryNameInUse(_databaseConnectionDC, enterprise.Id, directory))
            {
                ConnectorMain.Instance.ShowMessage("Informe um diretório que não esteja em uso na empresa.", MessageEnum.Error);
                txtDirectory.Focus();
                return;
            }

            // Only digits are kept, as in the other CNPJ dialogs, but they are validated only when
            // a new branch is requested.
            string filialCnpj = Regex.Replace(txtFilialCnpj.Text ?? string.Empty, "[^0-9]", string.Empty);
            if (chkNewFilial.Checked && (string.IsNullOrWhiteSpace(txtFilialName.Text) || !AbstractTransformToXml.IsCnpj(filialCnpj)))
            {
                ConnectorMain.Instance.ShowMessage("Informe o nome e um CNPJ válido para a nova filial.", MessageEnum.Error);
                txtFilialName.Focus();
                return;
            }

            // The emission point is always created active.
            Model.EmissionPoint.Name = txtName.Text.Trim();
            Model.EmissionPoint.DirectoryName = directory;
            Model.EmissionPoint.IsActive = true;
            Model.EnterpriseId = enterprise.Id;
            Model.EnterpriseLegalEntityId = enterprise.LegalEntityId;
            Model.WebServicesId = enterprise.WebservicesID;
            Model.FilialParametersId = filialParameters.Id;
            // The branch-parameter id is stored both on the model and on the emission point
            // itself.
            Model.EmissionPoint.FilialParametersId = filialParameters.Id;
            Model.CreateNewFilial = chkNewFilial.Checked;
            // Without a new branch, the name, CNPJ and inscription stay at the model's defaults.
            if (chkNewFilial.Checked)
            {
                Model.FilialName = txtFilialName.Text.Trim();
                Model.FilialCNPJ = filialCnpj;
                // The state inscription is stored exactly as typed, with no trimming or check.
                Model.FilialIE = txtFilialIE.Text;
            }

            ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            int y = 12;
            lblName = new UltraLabel { Text = "Ponto emissor:", Location = new Point(12, y + 3), AutoSize = true };
            txtName = new UltraTextEditor { Name = "txtName", Location = new Point(140, y), Size = new Size(280, 21), TabIndex = 0 };
            y += 30;
            lblDirectory = new UltraLabel { Text = "Diretório:", Location = new Point(12, y + 3), AutoSize = true };
            txtDirectory = new UltraTextEditor { Name = "txtDirectory", Location = new Point(140, y), Size = new Size(280, 21), TabIndex = 1 };
            y += 30;
            lblEnterprise = new UltraLabel { Text = "Empresa:", Location = new Point(12, y + 3), AutoSize = true };
            cmbEnterprise = new ComboBox { Name = "cmbEnterprise", Location = new Point(140, y), Size = new Size(280, 21), DropDownStyle = ComboBoxStyle.DropDownList, TabIndex = 2 };
            y += 30;
            lblFilialParameters = new UltraLabel { Text = "Parâmetros da filial:", Location = new Point(12, y + 3), AutoSize = true };
            cmbFilialParameters = new ComboBox { Name = "cmbFilialParameters", Location = new Point(140, y), Size = new Size(280, 21), DropDownStyle = ComboBoxStyle.DropDownList, TabIndex = 3 };
            y += 30;
            chkNewFilial = new CheckBox { Name = "chkNewFilial", Text = "Criar nova filial", Location = new Point(140, y), AutoSize = true, TabIndex = 4 };
            y += 28;
            lblFilialName = new UltraLabel { Text = "Nome da filial:", Location = new Point(12, y + 3), AutoSize = true };
            txtFilialName = new UltraTextEditor { Name = "txtFilialName", Location = new Point(140, y), Size = new Size(280, 21), TabIndex = 5 };
            y += 30;
            lblFilialCnpj = new UltraLabel { Text = "CNPJ da filial:", Location = new Point(12, y + 3), AutoSize = true };
            txtFilialCnpj = new UltraTextEditor { Name = "txtFilialCnpj", Location = new Point(140, y), Size = new Size(160, 21), MaxLength = 18, TabIndex = 6 };
            y += 30;
            lblFilialIE = new UltraLabel { Text = "Inscrição estadual:", Location = new Point(12, y + 3), AutoSize = true };
            txtFilialIE = new UltraTextEditor { Name = "txtFilialIE", Location = new Point(140, y), Size = new Size(160, 21), TabIndex = 7 };
            y += 38;
            btnOk = new UltraButton { Name = "btnOk", Text = "Criar", Location = new Point(264, y), Size = new Size(75, 23), TabIndex = 8 };
            btnCancel = new UltraButton { Name = "btnCancel", Text = "Cancelar", Location = new Point(345, y), Size = new Size(75, 23), TabIndex = 9, DialogResult = DialogResult.Cancel };
            chkNewFilial.CheckedChanged += chkNewFilial_CheckedChanged;
            btnOk.Click += btnOk_Click;

            Controls.AddRange(new Control[] { lblName, txtName, lblDirectory, txtDirectory, lblEnterprise, cmbEnterprise, lblFilialParameters, cmbFilialParameters, chkNewFilial, lblFilialName, txtFilialName, lblFilialCnpj, txtFilialCnpj, lblFilialIE, txtFilialIE, btnOk, btnCancel });
            CancelButton = btnCancel;
            ClientSize = new Size(434, y + 35);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Criar ponto emissor";
        }
    }
}

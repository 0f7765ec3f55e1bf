/*
 * Edits a DepartmentVO that the caller must supply through the Department property before OK is
 * pressed. The setter copies the object's name and sector type into the controls. OK writes the
 * trimmed name and the chosen type back into that same object. The service check runs before the
 * add or update, and any exception from either is shown and keeps the dialog open. On an add, the
 * id returned by the service is stored in the object, so the caller can read it after OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.Services.Business.Department;
using JalvaTec.eForms.VO.Department;

namespace JalvaTec.eForms.Connector.Settings.Controls.General.Department
{
    /// <summary>
    /// Adds or edits a department (name and kind). On OK the department is checked and saved
    /// through the department service: added when its Id is 0, updated otherwise.
    /// </summary>
    public class DepartmentDialog : Form
    {
        /// <summary>
        /// A field initializer, so the service is fetched before the constructor body runs
        /// InitializeComponent.
        /// </summary>
        private readonly IDepartmentService _service = (IDepartmentService)ConnectorMain.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.DepartmentService);
        private DepartmentVO _department;
        private UltraLabel lblName;
        private UltraTextEditor txtName;
        private UltraLabel lblType;
        private ComboBox cmbType;
        private UltraButton btnOk;
        private UltraButton btnCancel;

        public DepartmentDialog()
        {
            InitializeComponent();
        }

        public DepartmentVO Department
        {
            get { return _department; }
            // The value must not be null, because value.Nome is read at once. The controls exist
            // here only because the constructor already built them.
            set
            {
                _department = value;
                txtName.Text = value.Nome;
                // The combo holds boxed TypeSetorEnum values, and the matching item is found by
                // value equality.
                cmbType.SelectedItem = value.TypeSetor;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string name = txtName.Text == null ? string.Empty : txtName.Text.Trim();
            if (string.IsNullOrEmpty(name))
            {
                ConnectorMain.Instance.ShowMessage("Informe o nome do departamento.", MessageEnum.Error);
                txtName.Focus();
                return;
            }

            // The caller's object changes before the check and save, so it keeps the new name and
            // type even if the service then throws.
            _department.Nome = name;
            _department.TypeSetor = (TypeSetorEnum)cmbType.SelectedItem;

            try
            {
                _service.CheckDepartment(_department);
                // An Id of 0 marks a department that is not stored yet; any other value is updated
                // in place.
                if (_department.Id == 0)
                    _department.Id = _service.AddDepartment(_department);
                else
                    _service.SetDepartment(_department);
            }
            catch (Exception ex)
            {
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
                return;
            }

            ConnectorMain.Instance.ShowMessage("", MessageEnum.Information);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            lblName = new UltraLabel { Text = "Nome:", Location = new Point(12, 15), AutoSize = true };
            txtName = new UltraTextEditor { Name = "txtName", Location = new Point(70, 12), Size = new Size(230, 21), MaxLength = 100, TabIndex = 0 };
            lblType = new UltraLabel { Text = "Setor:", Location = new Point(12, 45), AutoSize = true };
            cmbType = new ComboBox { Name = "cmbType", Location = new Point(70, 42), Size = new Size(230, 21), DropDownStyle = ComboBoxStyle.DropDownList, TabIndex = 1 };
            foreach (TypeSetorEnum type in Enum.GetValues(typeof(TypeSetorEnum)))
                cmbType.Items.Add(type);
            cmbType.SelectedIndex = 0;
            btnOk = new UltraButton { Name = "btnOk", Text = "OK", Location = new Point(144, 78), Size = new Size(75, 23), TabIndex = 2 };
            btnCancel = new UltraButton { Name = "btnCancel", Text = "Cancelar", Location = new Point(225, 78), Size = new Size(75, 23), TabIndex = 3, DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;

            Controls.AddRange(new Control[] { lblName, txtName, lblType, cmbType, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(314, 113);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Departamento";
        }
    }
}

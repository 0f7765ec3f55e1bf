/*
 * Shows transform errors in a read-only grid, one row per error; the constructor builds the grid,
 * then fills it, and Esc or the close button dismisses the form.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    /// <summary>
    /// Lists the errors a TXT file check found, one row per error, for the advanced procedures
    /// tab's document validation.
    /// </summary>
    public class FormError : Form
    {
        private DataGridView gridErrors;
        private Button btnClose;

        public FormError(List<TransformError> errors)
        {
            InitializeComponent();

            // Values fill cells by position, matching the five columns added in
            // InitializeComponent.
            foreach (TransformError error in errors)
                gridErrors.Rows.Add(error.NumberLine, error.IdGroup, error.GroupName, error.Tag, error.Description);
        }

        private void InitializeComponent()
        {
            this.gridErrors = new DataGridView();
            this.btnClose = new Button();
            this.SuspendLayout();
            this.gridErrors.AllowUserToAddRows = false;
            this.gridErrors.AllowUserToDeleteRows = false;
            this.gridErrors.ReadOnly = true;
            this.gridErrors.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gridErrors.Location = new System.Drawing.Point(8, 8);
            this.gridErrors.Size = new System.Drawing.Size(624, 300);
            this.gridErrors.Name = "gridErrors";
            this.gridErrors.Columns.Add("NumberLine", "Linha");
            this.gridErrors.Columns.Add("IdGroup", "Grupo");
            this.gridErrors.Columns.Add("GroupName", "Nome do grupo");
            this.gridErrors.Columns.Add("Tag", "Tag");
            this.gridErrors.Columns.Add("Description", "Descrição");
            this.gridErrors.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(552, 316);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 23);
            this.btnClose.Text = "Fechar";
            this.ClientSize = new System.Drawing.Size(640, 347);
            this.Controls.Add(this.gridErrors);
            this.Controls.Add(this.btnClose);
            this.CancelButton = this.btnClose;
            this.Name = "FormError";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Erros encontrados no arquivo";
            this.ResumeLayout(false);
        }
    }
}

/*
 * Dialog that lets the user type one 14-character CNPJ and append it to the filter list held in
 * User.Config. Keystrokes are screened in KeyPress, the whole text is cleaned again on every
 * change, and each change then re-validates and toggles the Save button with a status message.
 * Save adds the text to the list and closes with OK, while Close returns Cancel without touching
 * the list. User must be assigned before any text is entered, since validation reads its list.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Services.Business.User;

namespace JalvaTec.eForms.Connector.Settings.Controls.User
{
    public class AddCNPJDialog : System.Windows.Forms.Form
    {
        public UserComponent User;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private UltraButton btnClose;
        private UltraButton btnSave;
        private System.Windows.Forms.TextBox txtCNPJ;

        public AddCNPJDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Enables Save only for 14 characters not already in the list. The text is cut to 14, so the
        /// length check means exactly 14. If the list is null nothing is checked and Save keeps its
        /// last state.
        /// </summary>
        private void DoOperation()
        {
            if (User.Config.Fields.ConnectFilterCNPJ.CNPJ != null)
            {

                if (txtCNPJ.Text.Length < 14)
                {
                    ConnectorMain.Instance.ShowMessage("O CNPJ fornecido deve conter 14 dígitos.", MessageEnum.Error);
                    btnSave.Enabled = false;
                    return;
                }


                if (User.Config.Fields.ConnectFilterCNPJ.CNPJ.Contains(txtCNPJ.Text))
                {
                    ConnectorMain.Instance.ShowMessage("O CNPJ fornecido já consta na lista de CNPJs cadastrados.", MessageEnum.Error);
                    btnSave.Enabled = false;
                    return;

                }

                ConnectorMain.Instance.ShowMessage("O CNPJ já pode ser adicionado.", MessageEnum.Information);
                btnSave.Enabled = true;
            }
        }

        private void btnSave_Click(object sender, System.EventArgs e)
        {
            // Appends without checking again; it relies on Save having been enabled only after
            // DoOperation passed the length and duplicate checks.
            User.Config.Fields.ConnectFilterCNPJ.CNPJ.Add(txtCNPJ.Text);
            DialogResult = DialogResult.OK;
        }

        private void txtCnpj_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Control keys such as Backspace pass through, and any other key that is not a letter
            // or digit is swallowed. Pasted text skips this handler, which is why TextChanged
            // filters again.
            if (char.IsControl(e.KeyChar))
                return;

            if (!char.IsLetterOrDigit(e.KeyChar))
                e.Handled = true;
        }

        private void txtCnpj_ValueChanged(object sender, System.EventArgs e)
        {

            string s = txtCNPJ.Text;
            // Example: pasting 12.345.678/0001-90 (18 characters, allowed by MaxLength 18) keeps
            // 12345678000190, exactly 14. Assigning Text below raises TextChanged again, but that
            // nested pass finds the text already clean, so it does not loop.
            string allowedOnly = new string(s.Where(char.IsLetterOrDigit).Take(14).ToArray());

            if (s != allowedOnly)
            {
                txtCNPJ.Text = allowedOnly;
                // Puts the caret after the last kept character, since replacing Text resets it.
                txtCNPJ.SelectionStart = allowedOnly.Length;
            }

            DoOperation();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            this.txtCNPJ = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(2, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(34, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "CNPJ";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(60, 38);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "Fechar";
            // 
            // btnSave
            // 
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.Enabled = false;
            this.btnSave.Location = new System.Drawing.Point(141, 38);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 7;
            this.btnSave.Text = "Adicionar";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // txtCNPJ
            // 
            this.txtCNPJ.Location = new System.Drawing.Point(60, 12);
            this.txtCNPJ.Name = "txtCNPJ";
            this.txtCNPJ.Size = new System.Drawing.Size(156, 20);
            this.txtCNPJ.TabIndex = 96;
            this.txtCNPJ.TextChanged += new System.EventHandler(this.txtCnpj_ValueChanged);
            this.txtCNPJ.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCnpj_KeyPress);
            this.txtCNPJ.MaxLength = 18;
            // 
            // AddCNPJDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(228, 69);
            this.Controls.Add(this.txtCNPJ);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddCNPJDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Adicionar CNPJ";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

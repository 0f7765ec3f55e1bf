/*
 * A fixed-size modal dialog for editing one line of message text. Callers set Message before
 * showing it and read it afterwards. Edits typed into the text box reach Message through the
 * editor's ValueChanged handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

namespace JalvaTec.eForms.Connector.Settings.Controls.General
{
    public class EmailErrorsDialog : Form
    {
        private string _message;
        private IContainer components;

        private UltraLabel ultraLabel1;
        private UltraButton btnCancel;
        private UltraButton btnOK;
        private UltraTextEditor txtMessage;

        public EmailErrorsDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting this also writes the editor, which can raise ValueChanged and store the editor's
        /// Text back in the field.
        /// </summary>
        public string Message {
            get => _message;
            set {
                _message = value;
                txtMessage.Value = value;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void txtMessage_ValueChanged(object sender, EventArgs e)
        {
            _message = txtMessage.Text;
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so the null check lets disposal skip
            // it.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            var appearance1 = new Infragistics.Win.Appearance();
            ultraLabel1 = new UltraLabel();
            btnCancel = new UltraButton();
            btnOK = new UltraButton();
            txtMessage = new UltraTextEditor();
            ((ISupportInitialize) txtMessage).BeginInit();
            SuspendLayout();
            //
            // ultraLabel1
            //
            ultraLabel1.Location = new Point(12, 22);
            ultraLabel1.Name = "ultraLabel1";
            ultraLabel1.Size = new Size(66, 21);
            ultraLabel1.TabIndex = 0;
            ultraLabel1.Text = "Mensagem:";
            //
            // btnCancel
            //
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(332, 46);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 11;
            btnCancel.Text = "Cancelar";
            //
            // btnOK
            //
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(253, 46);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(73, 23);
            btnOK.TabIndex = 10;
            btnOK.Text = "OK";
            btnOK.Click += new EventHandler(btnOK_Click);
            //
            // txtMessage
            //
            appearance1.BackColor = Color.FromArgb(255, 255, 192);
            txtMessage.Appearance = appearance1;
            txtMessage.BackColor = Color.FromArgb(255, 255, 192);
            txtMessage.DisplayStyle = EmbeddableElementDisplayStyle.Office2007;
            txtMessage.Location = new Point(83, 19);
            txtMessage.Name = "txtMessage";
            txtMessage.Size = new Size(324, 21);
            txtMessage.TabIndex = 9;
            txtMessage.ValueChanged += new EventHandler(txtMessage_ValueChanged);
            //
            // EmailErrorsDialog
            //
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(420, 83);
            Controls.Add(txtMessage);
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            Controls.Add(ultraLabel1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "EmailErrorsDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Mensagem de erro tolerado para envio de E-Mail";
            ((ISupportInitialize) txtMessage).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}

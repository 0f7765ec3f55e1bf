/*
 * Hosts an EmailAccountControl inside a modal dialog so the user can pick e-mail accounts, closing
 * with OK through btnSelect or with Cancel through btnClose. Each constructor builds the designer
 * layout, docks a new control into controlPanel, and hooks the control's selection and
 * double-click events to this form. Each selection change stores the control's current account in
 * _emailAccount and turns btnSelect on or off to match. A double-click goes through that same
 * button.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Services.Business.Email;

namespace JalvaTec.Connector.Settings.Controls.General {
    public class EmailAccountSelectionDialog : Form {
        private EmailAccountVO _emailAccount;
        private EmailAccountControl _control;
        private IContainer components;
        private System.Windows.Forms.Panel controlPanel;
        private UltraButton btnSelect;
        private UltraButton btnClose;

        public EmailAccountSelectionDialog(bool allowMultiSelection) {
            InitializeComponent();
            if (_control != null) {
                _control.Dispose();
                controlPanel.Controls.Clear();
            }
            _control = new EmailAccountControl();
            _control.Width = controlPanel.Width;
            _control.Height = controlPanel.Height;
            _control.Dock = DockStyle.Fill;
            controlPanel.Controls.Add(_control);
            _control.AddSelectionEvent(ThreadSelected);
            _control.AllowMultiSelection = allowMultiSelection;
            _control.AddMouseDoubleClickEvent(MouseDoubleClicked);
            // Starts disabled because nothing is selected yet; ThreadSelected enables it once the
            // control reports an account.
            btnSelect.Enabled = false;
        }

        public EmailAccountSelectionDialog(bool allowMultiSelection, int executorId, bool exclusive, int selectedJobId) {
            InitializeComponent();
            if (_control != null) {
                _control.Dispose();
                controlPanel.Controls.Clear();
            }
            // The three extra arguments go straight to the EmailAccountControl constructor;
            // otherwise the setup matches the other constructor step for step.
            _control = new EmailAccountControl(executorId, exclusive, selectedJobId);
            _control.Width = controlPanel.Width;
            _control.Height = controlPanel.Height;
            _control.Dock = DockStyle.Fill;
            controlPanel.Controls.Add(_control);
            _control.AddSelectionEvent(ThreadSelected);
            _control.AllowMultiSelection = allowMultiSelection;
            _control.AddMouseDoubleClickEvent(MouseDoubleClicked);
            btnSelect.Enabled = false;
        }

        private void ThreadSelected(object sender, EventArgs e) {
            _emailAccount = _control.GetSelectedEmailAccount();
            if (_emailAccount == null) {
                btnSelect.Enabled = false;
                return;
            }
            btnSelect.Enabled = true;
        }

        /// <summary>
        /// Returns the account captured at the last selection change, not a fresh read, so it is
        /// null until a selection occurs or after the selection clears.
        /// </summary>
        public EmailAccountVO EmailAccount {
            get { return _emailAccount; }
        }

        /// <summary>
        /// Unlike EmailAccount, this asks the control on every read, so it reflects the control's
        /// selected list at the moment the caller reads it.
        /// </summary>
        public List<EmailAccountVO> EmailAccountList {
            get { return _control.GetSelectedEmailAccountList(); }
        }

        private void MouseDoubleClicked(object sender, MouseEventArgs e) {
            // Reuses btnSelect, whose DialogResult is OK, so a double-click ends the dialog the
            // same way a click on the select button does.
            btnSelect.PerformClick();
        }

        #region | Windows Form Designer generated code |

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(Boolean disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.btnSelect = new Infragistics.Win.Misc.UltraButton();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.controlPanel = new System.Windows.Forms.Panel();

            this.SuspendLayout();

            // 
            // btnSelect
            //             
            this.btnSelect.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSelect.Location = new System.Drawing.Point(529, 320);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(75, 23);
            this.btnSelect.TabIndex = 16;
            this.btnSelect.Text = "Selecionar";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(448, 320);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 15;
            this.btnClose.Text = "Fechar";            
            // 
            // controlPanel
            // 
            this.controlPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.controlPanel.Location = new System.Drawing.Point(0, 0);
            this.controlPanel.Name = "controlPanel";
            this.controlPanel.Size = new System.Drawing.Size(612, 298);
            this.controlPanel.TabIndex = 14;
            // 
            // EmailAccountSelectionDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(612, 351);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.controlPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EmailAccountSelectionDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Selecionar Conta de E-mail";            
            this.ResumeLayout(false);
        }

        #endregion
    }
}

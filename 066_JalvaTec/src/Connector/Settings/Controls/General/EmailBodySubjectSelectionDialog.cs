/*
 * Wraps an EmailBodySubjectControl in a modal dialog for choosing a body/subject entry, closing
 * with OK through btnSelect or with Cancel through btnClose. The constructor docks the control
 * into controlPanel and subscribes to its selection and double-click events. Each selection change
 * stores the control's current entry in _bodySubject and enables btnSelect only when that entry is
 * non-null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Services.Business.Email;

namespace JalvaTec.Connector.Settings.Controls.General {
    public class EmailBodySubjectSelectionDialog : Form {
        private BodySubjectVO _bodySubject;
        private EmailBodySubjectControl _control;
        private IContainer components;
        private System.Windows.Forms.Panel controlPanel;
        private UltraButton btnSelect;
        private UltraButton btnClose;

        public EmailBodySubjectSelectionDialog() {
            InitializeComponent();
            if (_control != null) {
                _control.Dispose();
                controlPanel.Controls.Clear();
            }
            _control = new EmailBodySubjectControl();
            _control.Width = controlPanel.Width;
            _control.Height = controlPanel.Height;
            _control.Dock = DockStyle.Fill;
            controlPanel.Controls.Add(_control);
            _control.AddSelectionEvent(ThreadSelected);
            _control.AddMouseDoubleClickEvent(MouseDoubleClicked);
            // Disabled until ThreadSelected sees a non-null entry.
            btnSelect.Enabled = false;
        }

        private void ThreadSelected(object sender, EventArgs e) {
            _bodySubject = _control.GetSelectedBodySubject();
            if (_bodySubject == null) {
                btnSelect.Enabled = false;
                return;
            }
            btnSelect.Enabled = true;
        }

        /// <summary>
        /// A value assigned here is not pushed into the control's grid, and the next selection
        /// change replaces it.
        /// </summary>
        public BodySubjectVO BodySubject {
            get { return _bodySubject; }
            set { _bodySubject = value; }
        }

        private void MouseDoubleClicked(object sender, MouseEventArgs e) {
            // Double-click is treated as a click on the OK button.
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
            this.btnSelect.Location = new System.Drawing.Point(529, 318);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(75, 23);
            this.btnSelect.TabIndex = 13;
            this.btnSelect.Text = "Selecionar";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(448, 318);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 12;
            this.btnClose.Text = "Fechar";
            //             
            // controlPanel
            // 
            this.controlPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.controlPanel.Location = new System.Drawing.Point(0, 0);
            this.controlPanel.Name = "controlPanel";
            this.controlPanel.Size = new System.Drawing.Size(614, 298);
            this.controlPanel.TabIndex = 11;
            // 
            // EmailBodySubjectSelectionDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(614, 346);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.controlPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EmailBodySubjectSelectionDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Selecionar Assunto/Corpo de E-mail";            
            this.ResumeLayout(false);
        }

        #endregion
    }
}

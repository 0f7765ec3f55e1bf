/*
 * Lets the user pick one stored form from an embedded FormDataControl and returns it through the
 * Form property. The select button starts disabled and is enabled only while the selection
 * resolves to a form; it closes the dialog with OK, while the close button returns Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.eForms.VO.Formulary;

namespace JalvaTec.Connector.Settings.Controls.Job
{
    public class FormDataSelectionDialog : Form
    {
        private FormDataControl _control;
        private FormVO _form;
        private IContainer components;
        private UltraButton btnClose;
        private UltraButton btnSelect;
        private Panel controlPanel;

        public FormDataSelectionDialog()
        {
            InitializeComponent();
            if (_control != null)
            {
                _control.Dispose();
                controlPanel.Controls.Clear();
            }
            _control = new FormDataControl();

            _control.Width = controlPanel.Width;
            _control.Height = controlPanel.Height;
            _control.Dock = DockStyle.Fill;

            controlPanel.Controls.Add(_control);

            // The same handler also runs on the panel's Click event, so Form is re-read from the
            // current selection in both cases and becomes null when nothing is selected.
            _control.AddSelectionEvent(new AfterSelectChangeEventHandler(controlPanel_Click));

            btnSelect.Enabled = false;
        }

        public FormVO Form
        {
            // Read this after ShowDialog returns OK; the select button is enabled only while the
            // value is non-null.
            get { return _form; }
        }


        private void controlPanel_Click(object sender, EventArgs e)
        {
            _form = _control.SelectedForm();
            if (_form != null)
            {
                btnSelect.Enabled = true;
            }
            else
            {
                btnSelect.Enabled = false;
            }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDataSelectionDialog));
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.btnSelect = new Infragistics.Win.Misc.UltraButton();
            this.controlPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(514, 287);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Fechar";
            // 
            // btnSelect
            // 
            this.btnSelect.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSelect.Location = new System.Drawing.Point(595, 287);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(75, 23);
            this.btnSelect.TabIndex = 1;
            this.btnSelect.Text = "Selecionar";
            // 
            // controlPanel
            // 
            this.controlPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.controlPanel.Location = new System.Drawing.Point(0, 0);
            this.controlPanel.Name = "controlPanel";
            this.controlPanel.Size = new System.Drawing.Size(682, 274);
            this.controlPanel.TabIndex = 2;
            this.controlPanel.Click += new System.EventHandler(this.controlPanel_Click);
            // 
            // FormDataSelectionDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(682, 322);
            this.Controls.Add(this.controlPanel);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDataSelectionDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Selecionar Formulário";
            this.ResumeLayout(false);
        }
    }
}

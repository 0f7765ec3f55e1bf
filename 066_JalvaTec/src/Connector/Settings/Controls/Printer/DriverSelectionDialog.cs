/*
 * A modal dialog that hosts a DriverControl so the user can pick a printer driver, which the
 * caller reads from Driver after ShowDialog returns. The constructor fills panControl with a new
 * DriverControl and subscribes to its selection-change and double-click events. Each selection
 * change copies the control's selected driver into _driver and enables Select only when there is
 * one. Select and Clear both close with DialogResult.OK, Clear after nulling _driver, so a caller
 * can get OK with a null Driver. Fechar closes with Cancel.
 */
using System;
using System.Windows.Forms;
using JalvaTec.Connector.Settings.Main;
using System.ComponentModel;
using JalvaTec.eForms.VO.Printer;
using Infragistics.Win.UltraWinGrid;

namespace JalvaTec.Connector.Settings.Controls.Printer
{
    public class DriverSelectionDialog : Form
    {
        private DriverControl control;

        private DriverVO _driver;
        /// <summary>
        /// Setting a non-null driver asks the hosted control to select it. The getter returns
        /// whatever the last selection change or Clear left in _driver, which need not be the value
        /// set here.
        /// </summary>
        public DriverVO Driver
        {
            get { return _driver; }
            set 
            {
                _driver = value;

                if (_driver != null)
                    control.Select(_driver);
            }
        }

        private System.ComponentModel.IContainer components;

        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.Misc.UltraButton btnSelect;
        private Infragistics.Win.Misc.UltraButton btnClear;
        private Panel panControl;

        public DriverSelectionDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            if (control != null)
            {
                control.Dispose();
                panControl.Controls.Clear();
            }

            this.control = new DriverControl();
            control.Width = panControl.Width;
            control.Height = panControl.Height;
            control.Dock = DockStyle.Fill;
            panControl.Controls.Add(control);

            control.AddSelectionEvent(new AfterSelectChangeEventHandler(ThreadSelected));
            control.AddMouseDoubleClickEvent(new MouseEventHandler(panControl_MouseDoubleClick));
             
            this.btnSelect.Enabled = false;

        }

        private void ThreadSelected(object sender, System.EventArgs e)
        {
            _driver = control.GetSelectedControl();

            if (_driver == null)
            {
                this.btnSelect.Enabled = false;
                return;
            }

            this.btnSelect.Enabled = true;
        }

        private void btnClear_Click(object sender, System.EventArgs e)
        {
            _driver = null;
            this.Close();
        }

        /// <summary>
        /// Double-clicking the grid or the panel goes through btnSelect, whose DialogResult of OK
        /// closes the dialog with the current selection.
        /// </summary>
        private void panControl_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            btnSelect.PerformClick();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DriverSelectionDialog));
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.btnSelect = new Infragistics.Win.Misc.UltraButton();
            this.btnClear = new Infragistics.Win.Misc.UltraButton();
            this.panControl = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(399, 296);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Fechar";
            // 
            // btnSelect
            // 
            this.btnSelect.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSelect.Location = new System.Drawing.Point(586, 296);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(75, 23);
            this.btnSelect.TabIndex = 2;
            this.btnSelect.Text = "Selecionar";
            // 
            // btnClear
            // 
            this.btnClear.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClear.Location = new System.Drawing.Point(505, 296);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(75, 23);
            this.btnClear.TabIndex = 1;
            this.btnClear.Text = "Limpar";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // panControl
            // 
            this.panControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.panControl.Location = new System.Drawing.Point(0, 0);
            this.panControl.Name = "panControl";
            this.panControl.Size = new System.Drawing.Size(673, 290);
            this.panControl.TabIndex = 0;
            this.panControl.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.panControl_MouseDoubleClick);
            // 
            // DriverSelectionDialog
            // 
            this.AcceptButton = this.btnSelect;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(673, 331);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.panControl);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.btnClear);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DriverSelectionDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Seleção de driver de impressora";
            this.ResumeLayout(false);

        }
    }
}

/*
 * Modal dialog that lets the user choose a printer from a PrinterControl placed in its top panel.
 * Selection changes copy the control's selected printer into the Printer property and switch the
 * Select button on or off. A double-click presses Select, whose DialogResult of OK closes the
 * dialog. Callers then read Printer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.VO.Printer;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.eForms.VO.User;
using Infragistics.Win.Misc;
using JalvaTec.eForms.VO.Filter;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.VO.Pft;
using JalvaTec.License.VO;
using JalvaTec.eForms.VO.Migration;
using JalvaTec.eForms.VO.EmissionPoint;

namespace JalvaTec.Connector.Settings.Controls.Printer
{
    public class PrinterSelectionDialog : Form
    {
        /// VARIÁVEIS ///
        /// 
        private PrinterControl _control;

        // Printer selecionada
        private PrinterVO _printer;

        private System.ComponentModel.IContainer components = null;
        private UltraButton btnSelect;
        private UltraButton btnClose;
        private Panel controlPanel;

        /// <summary>
        /// After the designer layout is built, the printer control is added to the panel and both
        /// event handlers are attached; Select starts disabled until a printer is selected.
        /// </summary>
        public PrinterSelectionDialog()
        {
            InitializeComponent();
            if ( _control != null )
            {
                _control.Dispose();
                controlPanel.Controls.Clear();
            }

            _control = new PrinterControl();

            // The panel's size is copied first, and DockStyle.Fill then keeps the control matching
            // the panel as it resizes.
            _control.Width = controlPanel.Width;
            _control.Height = controlPanel.Height;

            _control.Dock = DockStyle.Fill;

            controlPanel.Controls.Add(_control);

            _control.AddSelectionEvent(ThreadSelected);
            _control.AddMouseDoubleClickEvent(MouseDoubleClicked);

            this.btnSelect.Enabled = false;
        }

        /// <summary>
        /// Holds the printer from the latest selection change, which is the value callers read
        /// after an OK result.
        /// </summary>
        public PrinterVO Printer
        {
            get { return _printer; }
            set { _printer = value; }
        }


        // Métodos //

        private void ThreadSelected( Object sender, EventArgs e )
        {
            // Re-read on every selection change; a null selection disables Select and any printer
            // enables it.
            _printer = _control.SelectedPrinter();
            if ( _printer == null )
            {
                this.btnSelect.Enabled = false;
            }
            else
            {
                this.btnSelect.Enabled = true;
            }
        }

        private void MouseDoubleClicked( Object sender, MouseEventArgs e )
        {
            // Double-clicking goes through the Select button, so it closes with OK just as a click
            // on that button does.
            this.btnSelect.PerformClick();
        }

        protected override void Dispose( bool disposing )
        {
            // Only the designer components container is disposed here before the base form
            // cleanup.
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSelectionDialog));
            this.btnSelect = new UltraButton();
            this.btnClose = new UltraButton();
            this.controlPanel = new Panel();
            this.SuspendLayout();
            // 
            // btnSelect
            // 
            this.btnSelect.DialogResult = DialogResult.OK;
            this.btnSelect.Location = new Point(529, 313);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new Size(75, 23);
            this.btnSelect.TabIndex = 10;
            this.btnSelect.Text = "Selecionar";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(448, 313);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 9;
            this.btnClose.Text = "Fechar";
            // 
            // controlPanel
            // 
            this.controlPanel.Dock = DockStyle.Top;
            this.controlPanel.Location = new Point(0, 0);
            this.controlPanel.Name = "controlPanel";
            this.controlPanel.Size = new Size(616, 298);
            this.controlPanel.TabIndex = 8;
            // 
            // PrinterSelectionDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(616, 348);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.controlPanel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrinterSelectionDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Selecionar Impressora";
            this.ResumeLayout(false);
        }
    }
}

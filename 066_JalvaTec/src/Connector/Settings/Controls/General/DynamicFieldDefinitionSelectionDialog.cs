/*
 * Lets the user pick one DynamicFields definition from a DynamicFieldDefinitionControl hosted in a
 * fixed-size dialog. The constructor builds the designer layout, then docks the control into
 * controlPanel and subscribes to its selection and double-click events. Each selection change
 * copies the control's selected definition into _definition, and the select button is enabled only
 * when that value is non-null. btnSelect carries DialogResult.OK and btnClose carries Cancel, so
 * the caller checks the result and then reads DynamicFieldDefinition.
 */
using System;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;

namespace JalvaTec.Connector.Settings.Controls.General
{
    public class DynamicFieldDefinitionSelectionDialog : System.Windows.Forms.Form
    {
        DynamicFieldDefinitionControl _control;
        DynamicFields _definition;
        
        public DynamicFieldDefinitionSelectionDialog()
        {
            this.InitializeComponent();
            
            if (_control != null)
            {
                _control.Dispose();
                controlPanel.Controls.Clear();
            }
            // The control is docked to Fill inside the panel, so it occupies the 529x276 area
            // docked to the top of the form, above the buttons.
            _control = new DynamicFieldDefinitionControl();
            _control.Width = controlPanel.Width;
            _control.Height = controlPanel.Height;
            _control.Dock = System.Windows.Forms.DockStyle.Fill;
            controlPanel.Controls.Add(_control);
            // The handlers are attached after the control is created, so the dialog is told about
            // every selection change and double-click in the control's grid.
            _control.AddSelectionEvent(new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(ThreadSelected));
            _control.AddMouseDoubleClickEvent(new System.Windows.Forms.MouseEventHandler(MouseDoubleClicked));
            // The select button stays disabled until a selection yields a non-null definition, so
            // OK cannot be chosen with nothing picked.
            btnSelect.Enabled  = false;
        }
        
        /// <summary>
        /// A caller may preset this value, but the next selection change in the control overwrites
        /// it.
        /// </summary>
        public DynamicFields DynamicFieldDefinition
        {
            get { return _definition; }
            set { _definition = value; }
        }
        
        private void ThreadSelected(object sender, EventArgs e) 
        {
            // A selection that gives no definition clears the stored value, so a stale pick never
            // survives a deselect.
            _definition = _control.GetSelectedDefinition();
            if (_definition == null)
            {
                btnSelect.Enabled = false;
            }
            else
            {
                btnSelect.Enabled = true;
            }
        }

        private void MouseDoubleClicked(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // A double-click goes through the select button, so it gives the same OK result as
            // clicking Selecionar.
            btnSelect.PerformClick();
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Componente Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraButton btnSelect;
        private Infragistics.Win.Misc.UltraButton btnClose;
        private System.Windows.Forms.Panel controlPanel;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.
        //Do not modify it using the code editor.
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DynamicFieldDefinitionSelectionDialog));
            this.btnSelect = new Infragistics.Win.Misc.UltraButton();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.controlPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // btnSelect
            // 
            this.btnSelect.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSelect.Location = new System.Drawing.Point(442, 291);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(75, 23);
            this.btnSelect.TabIndex = 19;
            this.btnSelect.Text = "Selecionar";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(361, 291);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 18;
            this.btnClose.Text = "Fechar";
            // 
            // controlPanel
            // 
            this.controlPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.controlPanel.Location = new System.Drawing.Point(0, 0);
            this.controlPanel.Name = "controlPanel";
            this.controlPanel.Size = new System.Drawing.Size(529, 276);
            this.controlPanel.TabIndex = 17;
            // 
            // DynamicFieldDefinitionSelectionDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(529, 326);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.controlPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DynamicFieldDefinitionSelectionDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Selecionar Definição de Campos Dinâmicos";
            this.ResumeLayout(false);
        }

        #endregion
        
    }
}

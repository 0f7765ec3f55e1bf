/*
 * Modal picker that hosts the CT-e OS formulary list in a panel and returns the chosen formulary
 * through FormularyCTeOS. The select button stays disabled until the grid selection contains a
 * data row. Clicking it, or double-clicking the list, stores the selected formulary. Because the
 * button's DialogResult is OK, the dialog then closes with OK, and the caller should read
 * FormularyCTeOS only after that.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Util;

namespace JalvaTec.Connector.Settings.Controls.CTeFormulary
{
    public class SelectCTeOSFormularyDialog : Form
    {
        #region Atributos
        private CTeOSFormularyControl control;
        private eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyCTeOS _formularyCTeOS;
        #endregion Atributos

        #region Propriedades
        public eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyCTeOS FormularyCTeOS
        {
            get { return _formularyCTeOS; }
            set { _formularyCTeOS = value; }
        }
        #endregion Propriedades

        #region Construtor
        public SelectCTeOSFormularyDialog()
        {
            InitializeComponent();
            ITabDataManager manager = new CTeOSFormularyDataManager();
            if (manager != null)
            {
                if (control != null)
                {
                    control.Dispose();
                    panControl.Controls.Clear();
                }

                // The cast expects the manager to hand back a CTeOSFormularyControl; any other
                // control type throws InvalidCastException.
                control = (CTeOSFormularyControl)manager.GetControl(OutputConnectionEnum.None, false);
                control.Width = panControl.Width;
                control.Height = panControl.Height;
                control.Dock = DockStyle.Fill;
                panControl.Controls.Add(control);
                // Grid selection changes drive the Select button's enabled state through
                // panControl_Click.
                control.AddSelectionEvent(new AfterSelectChangeEventHandler(panControl_Click));
                control.AddMouseDoubleClickEvent(new MouseEventHandler(panControl_MouseDoubleClick));
            }
        }
        #endregion Construtor

        #region Métodos privados
        /// <summary>
        /// Método usado para habilitar ou desabilitar um botão
        /// </summary>
        /// <param name="sender">Objeto componente de UI que recebe um evento</param>
        /// <param name="e">Argumentos de evento</param>
        private void panControl_Click(object sender, EventArgs e)
        {
            // The button is enabled when any selected row is a data row, so group-by rows alone
            // leave it disabled.
            ArrayList selecteds = Utility.RowsSelecteds((UltraGrid)sender);
            foreach (var selected in selecteds)
            {
                if (((UltraGridRow)selected).IsDataRow)
                {
                    btnSelect.Enabled = true;
                    return;
                }
            }
            btnSelect.Enabled = false;
        }

        /// <summary>
        /// Método usado para localizar o formulário do CT-e OS que foi selecionado
        /// </summary>
        /// <param name="sender">Objeto componente de UI que recebe um evento</param>
        /// <param name="e">Argumentos de evento</param>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            // The result is null if the control reports no selection. The dialog still closes with
            // OK because of the button's DialogResult.
            _formularyCTeOS = control.SelectedFormularyCTeOS();
        }

        private void panControl_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double-click reuses the Select button's path, so the result is stored and the
            // dialog closes the same way as a click.
            btnSelect.PerformClick();
        }
        #endregion Métodos privados

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;
        private UltraButton btnClose;
        private UltraButton btnSelect;
        private Panel panControl;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectCTeOSFormularyDialog));
            this.btnSelect = new Infragistics.Win.Misc.UltraButton();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.panControl = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // btnSelect
            // 
            this.btnSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSelect.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSelect.Enabled = false;
            this.btnSelect.Location = new System.Drawing.Point(553, 350);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(75, 23);
            this.btnSelect.TabIndex = 6;
            this.btnSelect.Text = "Selecionar";
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(472, 350);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Fechar";
            // 
            // panControl
            // 
            this.panControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.panControl.Location = new System.Drawing.Point(0, 0);
            this.panControl.Name = "panControl";
            this.panControl.Size = new System.Drawing.Size(640, 344);
            this.panControl.TabIndex = 2;
            this.panControl.Click += new System.EventHandler(this.panControl_Click);
            this.panControl.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.panControl_MouseDoubleClick);
            // 
            // SelectCTeOSFormularyDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 385);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.panControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectCTeOSFormularyDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Selecionar um formulário CT-e OS";
            this.ResumeLayout(false);
        }
        #endregion
    }
}

/*
 * Shows a modal picker of certificates fetched from the certificates service, lets the user
 * filter, add and choose one, and exposes the choice through Certificate when the dialog closes
 * with OK. RefreshCertificates copies the service list into AllCertificates and into the
 * dtCertificate table bound to the grid. DoOperation then maps the single selected grid row back
 * to an AllCertificates entry by its padded CNPJ, and enables the Selecionar button only in that
 * case. Construction, clicking, double-clicking and adding a certificate all run through
 * DoOperation, so the button state is recomputed after each of them.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.Services.Business.Certificates;
using JalvaTec.eForms.VO.Security;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.General.Certificates
{
    public class CertificatesSelectDialog : Form
    {
        private IContainer components;
        private UltraButton btnClose;
        private UltraButton btnSave;
        private UltraGrid dgCertificates;
        private DataSet dsCertificate;
        private DataTable dataTable2;
        private DataColumn dataColumn17;
        private DataColumn dataColumn18;
        private DataColumn dataColumn19;
        private DataColumn dataColumn20;
        private ToolStrip toolStrip1;
        private ToolStripButton btnAddCertificate;
        private UltraTextEditor txtCertificateName;
        /// <summary>
        /// Resolved from the connector's service factory during field initialization, so it is
        /// ready before the constructor body calls RefreshCertificates.
        /// </summary>
        private ICertificatesService _certificatesService = (ICertificatesService)JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.CertificateService);
        /// <summary>
        /// Starts as an empty instance and is replaced by DoOperation on a valid single selection;
        /// it becomes null if no loaded certificate's padded CNPJ matches the selected row.
        /// </summary>
        public CertificadoSdk Certificate { get; set; }
        private IEnumerable<CertificadoSdk> AllCertificates { get; set; }

        public CertificatesSelectDialog()
        {
            Certificate = new CertificadoSdk();
            AllCertificates = new List<CertificadoSdk>();
            // InitializeComponent must run first because it creates dsCertificate and the grid
            // that RefreshCertificates and DoOperation use; while no row is selected, the first
            // DoOperation call shows the selection prompt and keeps the button disabled.
            InitializeComponent();
            RefreshCertificates();
            DoOperation();
        }

        #region EVENTOS

        private void btnSave_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void DoOperation()
        {
            // Covers both an empty table and a grid with no selected row, and either case disables
            // the button.
            if (dsCertificate.Tables[0].Rows.Count == 0 || dgCertificates.Selected.Rows.Count < 1)
            {
                JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.ShowMessage("Selecione um certificado", JalvaTec.Connector.Settings.Main.MessageEnum.Error);
                btnSave.Enabled = false;
                return;
            }

            // The grid is configured for single row selection, so this only guards against more
            // than one selected row reaching the lookup.
            if (dgCertificates.Selected.Rows.Count > 1)
            {
                JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.ShowMessage("Selecione apenas um certificado", JalvaTec.Connector.Settings.Main.MessageEnum.Error);
                btnSave.Enabled = false;
                return;
            }

            // Applies the same padding rule as RefreshCertificates so the stored CNPJ compares
            // equal to the grid text: 8 or fewer characters are padded to 8 ("1234567" becomes
            // "01234567"), longer ones to 14 ("123456780001" becomes "00123456780001"). Changing
            // the rule in only one place breaks the match.
            Certificate = AllCertificates.Where(x => (x.Cnpj.Length <= 8 ? x.Cnpj.PadLeft(8, '0') : x.Cnpj.PadLeft(14, '0')) == Convert.ToString(dgCertificates.Selected.Rows[0].Cells["cnpj"].Value)).FirstOrDefault();

            btnSave.Enabled = true;
        }

        private void dgCertificates_MouseClick(object sender, MouseEventArgs e)
        {
            DoOperation();
        }

        #endregion EVENTOS

        #region PRIVADOS

        private void RefreshCertificates()
        {
            // Rows are cleared first so repeated refreshes, such as the one after adding a
            // certificate, do not duplicate entries.
            dsCertificate.Tables[0].Rows.Clear();

            AllCertificates = new List<CertificadoSdk>(_certificatesService.GetCertificates(false));

            if (AllCertificates != null)
            {
                foreach (var c in AllCertificates)
                {
                    // Values follow the table's column order id, nome, cnpj, expirationDate; the
                    // filter in txtCertificateName_ValueChanged reads cells 1 and 2 by that
                    // position.
                    dsCertificate.Tables[0].Rows.Add(new object[] { c.Id, c.Nome, c.Cnpj.ToString().Length <= 8 ? c.Cnpj.ToString().PadLeft(8, '0') : c.Cnpj.ToString().PadLeft(14, '0'), c.DataExpiracao });
                }
            }

            dgCertificates.DataBind();
        }

        #endregion PRIVADOS

        private void btnAddCertificate_Click(object sender, EventArgs e)
        {
            // The dialog receives the CNPJs of the certificates already loaded here.
            var dialog = new CertificatesDialog(AllCertificates.Select(x => x.Cnpj).ToList());
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    var returnSave = _certificatesService.SaveCertificate(dialog.CertificateData, dialog.Password, dialog.NewCertCnpj);
                    // A null result from the service is reported as a communication failure and
                    // leaves the grid as it was.
                    if (returnSave == null)
                    {
                        MessageBox.Show("Erro de comunicação com a Web API de certificados.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // Reloading rebuilds the table, so DoOperation runs again to recompute
                    // Certificate and the button state against the new rows.
                    RefreshCertificates();
                    DoOperation();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Erro ao salvar o certificado. Detalhes: " + ex.Message, "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void CertificatesDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Clears the connector's status message with empty text and MessageEnum.None, removing
            // any prompt DoOperation left behind.
            JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.ShowMessage(string.Empty, JalvaTec.Connector.Settings.Main.MessageEnum.None);
        }

        private void dgCertificates_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-click closes with OK only when DoOperation found a valid selection.
            DoOperation();
            if (btnSave.Enabled)
                this.DialogResult = DialogResult.OK;
        }

        private void txtCertificateName_ValueChanged(object sender, EventArgs e)
        {
            // BeginUpdate and EndUpdate bracket the loop so the grid repaints once after all
            // Hidden flags change.
            this.dgCertificates.BeginUpdate();

            var val = this.txtCertificateName.Text;

            // An empty or whitespace-only filter unhides every row.
            if (string.IsNullOrWhiteSpace(val))
            {
                dgCertificates.Rows.ForEach(x => x.Hidden = false);
            }
            else
            {
                foreach (UltraGridRow row in dgCertificates.Rows)
                {
                    // A row stays visible when the filter text occurs, ignoring case, in cell 1
                    // (nome) or cell 2 (cnpj); for example "0123" keeps a row whose CNPJ is
                    // "01234567".
                    if (!row.Cells[1].Text.ToLowerInvariant().Contains(val.ToLowerInvariant()) && !row.Cells[2].Text.ToLowerInvariant().Contains(val.ToLowerInvariant()))
                    {
                        row.Hidden = true;
                    }
                    else
                    {
                        row.Hidden = false;
                    }
                }
            }

            this.dgCertificates.EndUpdate();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtCertificate", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("nome");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("cnpj");
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("expirationDate");
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CertificatesSelectDialog));
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            this.dgCertificates = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsCertificate = new System.Data.DataSet();
            this.dataTable2 = new System.Data.DataTable();
            this.dataColumn17 = new System.Data.DataColumn();
            this.dataColumn18 = new System.Data.DataColumn();
            this.dataColumn19 = new System.Data.DataColumn();
            this.dataColumn20 = new System.Data.DataColumn();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnAddCertificate = new System.Windows.Forms.ToolStripButton();
            this.txtCertificateName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            ((System.ComponentModel.ISupportInitialize)(this.dgCertificates)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCertificate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable2)).BeginInit();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCertificateName)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(465, 347);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Fechar";
            // 
            // btnSave
            // 
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.Enabled = false;
            this.btnSave.Location = new System.Drawing.Point(546, 347);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "Selecionar";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // dgCertificates
            // 
            this.dgCertificates.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgCertificates.DataMember = "dtCertificate";
            this.dgCertificates.DataSource = this.dsCertificate;
            this.dgCertificates.DisplayLayout.AddNewBox.Prompt = "Adicionar ...";
            this.dgCertificates.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridBand1.AddButtonCaption = "Campos automáticos";
            ultraGridBand1.AddButtonToolTipText = "Adicionar campos automáticos no job do Forms";
            ultraGridColumn1.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Hidden = true;
            ultraGridColumn2.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 340;
            appearance23.TextHAlignAsString = "Center";
            ultraGridColumn3.CellAppearance = appearance23;
            ultraGridColumn3.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn3.Width = 120;
            appearance22.TextHAlignAsString = "Center";
            ultraGridColumn4.CellAppearance = appearance22;
            ultraGridColumn4.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn4.Width = 115;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4});
            this.dgCertificates.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.dgCertificates.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.dgCertificates.DisplayLayout.EmptyRowSettings.Style = Infragistics.Win.UltraWinGrid.EmptyRowStyle.ExtendFirstCell;
            this.dgCertificates.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
            this.dgCertificates.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.dgCertificates.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.dgCertificates.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.dgCertificates.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.dgCertificates.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.dgCertificates.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.dgCertificates.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.dgCertificates.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.dgCertificates.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.dgCertificates.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.dgCertificates.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.dgCertificates.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.dgCertificates.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.dgCertificates.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.dgCertificates.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.dgCertificates.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.dgCertificates.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.dgCertificates.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.dgCertificates.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.dgCertificates.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.dgCertificates.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.dgCertificates.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.dgCertificates.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgCertificates.Location = new System.Drawing.Point(0, 28);
            this.dgCertificates.Name = "dgCertificates";
            this.dgCertificates.Size = new System.Drawing.Size(633, 313);
            this.dgCertificates.TabIndex = 5;
            this.dgCertificates.Text = "ultraGrid1";
            this.dgCertificates.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dgCertificates_MouseClick);
            this.dgCertificates.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.dgCertificates_MouseDoubleClick);
            // 
            // dsCertificate
            // 
            this.dsCertificate.DataSetName = "NewDataSet";
            this.dsCertificate.Tables.AddRange(new System.Data.DataTable[] {
            this.dataTable2});
            // 
            // dataTable2
            // 
            this.dataTable2.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn17,
            this.dataColumn18,
            this.dataColumn19,
            this.dataColumn20});
            this.dataTable2.TableName = "dtCertificate";
            // 
            // dataColumn17
            // 
            this.dataColumn17.Caption = "ID";
            this.dataColumn17.ColumnName = "id";
            // 
            // dataColumn18
            // 
            this.dataColumn18.Caption = "Nome";
            this.dataColumn18.ColumnName = "nome";
            // 
            // dataColumn19
            // 
            this.dataColumn19.Caption = "CNPJ";
            this.dataColumn19.ColumnName = "cnpj";
            // 
            // dataColumn20
            // 
            this.dataColumn20.Caption = "Data de expiração";
            this.dataColumn20.ColumnName = "expirationDate";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddCertificate});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(633, 25);
            this.toolStrip1.TabIndex = 6;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnAddCertificate
            // 
            this.btnAddCertificate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddCertificate.Image = ((System.Drawing.Image)(resources.GetObject("btnAddCertificate.Image")));
            this.btnAddCertificate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddCertificate.Name = "btnAddCertificate";
            this.btnAddCertificate.Size = new System.Drawing.Size(23, 22);
            this.btnAddCertificate.Text = "Adicionar formulário";
            this.btnAddCertificate.ToolTipText = "Adicionar";
            this.btnAddCertificate.Click += new System.EventHandler(this.btnAddCertificate_Click);
            // 
            // txtCertificateName
            // 
            appearance28.BackColor = System.Drawing.Color.White;
            this.txtCertificateName.Appearance = appearance28;
            this.txtCertificateName.BackColor = System.Drawing.Color.White;
            this.txtCertificateName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCertificateName.Location = new System.Drawing.Point(44, 4);
            this.txtCertificateName.Name = "txtCertificateName";
            this.txtCertificateName.Size = new System.Drawing.Size(337, 21);
            this.txtCertificateName.TabIndex = 88;
            this.txtCertificateName.ValueChanged += new System.EventHandler(this.txtCertificateName_ValueChanged);
            // 
            // CertificatesSelectDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(633, 382);
            this.Controls.Add(this.txtCertificateName);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.dgCertificates);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CertificatesSelectDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Selecionar um Certificado";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CertificatesDialog_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dgCertificates)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCertificate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable2)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCertificateName)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Windows Form Designer generated code
    }
}

namespace JalvaTec.eForms.Connector.Settings.Controls.Enterprise
{
    partial class EnterpriseSelectDialog
    {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código gerado pelo Windows Form Designer

        /// <summary>
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtEnterprise", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("cnpj");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("nome");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EnterpriseSelectDialog));
            this.dgEnterprise = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsEnterprise = new System.Data.DataSet();
            this.dtEnterprise = new System.Data.DataTable();
            this.dataColumn17 = new System.Data.DataColumn();
            this.cnpj = new System.Data.DataColumn();
            this.dataColumn1 = new System.Data.DataColumn();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnAddEnterprise = new System.Windows.Forms.ToolStripButton();
            this.btnEditEnterprise = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.label1 = new System.Windows.Forms.Label();
            this.txtFilter = new System.Windows.Forms.TextBox();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.dgEnterprise)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsEnterprise)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEnterprise)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgEnterprise
            // 
            this.dgEnterprise.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.dgEnterprise.DataMember = "dtEnterprise";
            this.dgEnterprise.DataSource = this.dsEnterprise;
            this.dgEnterprise.DisplayLayout.AddNewBox.Prompt = "Adicionar ...";
            this.dgEnterprise.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridBand1.AddButtonCaption = "Campos automáticos";
            ultraGridBand1.AddButtonToolTipText = "Adicionar campos automáticos no job do Forms";
            ultraGridColumn1.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn2.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 150;
            ultraGridColumn3.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn3.Width = 300;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3});
            this.dgEnterprise.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.dgEnterprise.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.dgEnterprise.DisplayLayout.EmptyRowSettings.Style = Infragistics.Win.UltraWinGrid.EmptyRowStyle.ExtendFirstCell;
            this.dgEnterprise.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
            this.dgEnterprise.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.dgEnterprise.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.dgEnterprise.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.dgEnterprise.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.dgEnterprise.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.dgEnterprise.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.dgEnterprise.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.dgEnterprise.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.dgEnterprise.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.dgEnterprise.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.dgEnterprise.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.dgEnterprise.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.dgEnterprise.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.True;
            this.dgEnterprise.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.dgEnterprise.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.dgEnterprise.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.dgEnterprise.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.dgEnterprise.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.dgEnterprise.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.dgEnterprise.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.dgEnterprise.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.dgEnterprise.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.dgEnterprise.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.dgEnterprise.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgEnterprise.Location = new System.Drawing.Point(12, 54);
            this.dgEnterprise.Name = "dgEnterprise";
            this.dgEnterprise.Size = new System.Drawing.Size(670, 321);
            this.dgEnterprise.TabIndex = 12;
            this.dgEnterprise.Text = "ultraGrid1";
            this.dgEnterprise.DoubleClickCell += new Infragistics.Win.UltraWinGrid.DoubleClickCellEventHandler(this.dgEnterprise_DoubleClickCell);
            this.dgEnterprise.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dgEnterprise_MouseClick);
            this.dgEnterprise.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.dgEnterprise_MouseDoubleClick);
            // 
            // dsEnterprise
            // 
            this.dsEnterprise.DataSetName = "DataSetEnterprise";
            this.dsEnterprise.Tables.AddRange(new System.Data.DataTable[] {
            this.dtEnterprise});
            // 
            // dtEnterprise
            // 
            this.dtEnterprise.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn17,
            this.cnpj,
            this.dataColumn1});
            this.dtEnterprise.TableName = "dtEnterprise";
            // 
            // dataColumn17
            // 
            this.dataColumn17.Caption = "ID";
            this.dataColumn17.ColumnName = "id";
            // 
            // cnpj
            // 
            this.cnpj.Caption = "CNPJ";
            this.cnpj.ColumnName = "cnpj";
            // 
            // dataColumn1
            // 
            this.dataColumn1.Caption = "Nome";
            this.dataColumn1.ColumnName = "nome";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddEnterprise,
            this.btnEditEnterprise,
            this.toolStripButton1});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(694, 25);
            this.toolStrip1.TabIndex = 13;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnAddEnterprise
            // 
            this.btnAddEnterprise.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddEnterprise.Image = ((System.Drawing.Image)(resources.GetObject("btnAddEnterprise.Image")));
            this.btnAddEnterprise.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddEnterprise.Name = "btnAddEnterprise";
            this.btnAddEnterprise.Size = new System.Drawing.Size(23, 22);
            this.btnAddEnterprise.Text = "Adicionar empresa";
            this.btnAddEnterprise.ToolTipText = "Adicionar";
            this.btnAddEnterprise.Click += new System.EventHandler(this.btnAddEnterprise_Click);
            // 
            // btnEditEnterprise
            // 
            this.btnEditEnterprise.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnEditEnterprise.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.Symbol_Edit;
            this.btnEditEnterprise.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEditEnterprise.Name = "btnEditEnterprise";
            this.btnEditEnterprise.Size = new System.Drawing.Size(23, 22);
            this.btnEditEnterprise.Text = "Editar";
            this.btnEditEnterprise.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.Symbol_Delete;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton1.Text = "Excluir";
            this.toolStripButton1.ToolTipText = "Excluir";
            this.toolStripButton1.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(507, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 13);
            this.label1.TabIndex = 17;
            this.label1.Text = "Filtro";
            // 
            // txtFilter
            // 
            this.txtFilter.Location = new System.Drawing.Point(547, 20);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Size = new System.Drawing.Size(135, 20);
            this.txtFilter.TabIndex = 16;
            this.txtFilter.TextChanged += new System.EventHandler(this.txtFilter_TextChanged);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(526, 381);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 14;
            this.btnClose.Text = "Fechar";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSave
            // 
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.Enabled = false;
            this.btnSave.Location = new System.Drawing.Point(607, 381);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 15;
            this.btnSave.Text = "Selecionar";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // EnterpriseSelectDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(694, 410);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtFilter);
            this.Controls.Add(this.dgEnterprise);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "EnterpriseSelectDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Empresa";
            ((System.ComponentModel.ISupportInitialize)(this.dgEnterprise)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsEnterprise)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEnterprise)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Infragistics.Win.UltraWinGrid.UltraGrid dgEnterprise;
        private System.Data.DataSet dsEnterprise;
        private System.Data.DataTable dtEnterprise;
        private System.Data.DataColumn dataColumn17;
        private System.Data.DataColumn cnpj;
        private System.Data.DataColumn dataColumn1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnAddEnterprise;
        private System.Windows.Forms.ToolStripButton btnEditEnterprise;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtFilter;
        private Infragistics.Win.Misc.UltraButton btnClose;
        private Infragistics.Win.Misc.UltraButton btnSave;
    }
}

#pragma warning disable 1591

namespace JalvaTec.eForms.Connector.Settings.Controls.TechnicalManager
{
    
    
    partial class TechnicalManagerControl
    {
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Infragistics.Win.UltraWinGrid.UltraGrid technicalManagerGrid;
        private System.Data.DataSet dsTechnicalManager;
        private System.Data.DataTable dtTechnicalManager;
        private System.Data.DataColumn dataColumn0;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataColumn dataColumn3;
        private System.Data.DataColumn dataColumn4;
        private System.Data.DataColumn dataColumn5;
        private System.Data.DataColumn dataColumn6;
        private System.Data.DataColumn dataColumn7;
        private System.Data.DataColumn dataColumn8;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtTechnicalManager", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("jobtype");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("uf");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("isdefault");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("cnpj", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Descending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("contact");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("email");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("phone");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("enterprises");
            this.technicalManagerGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsTechnicalManager = new System.Data.DataSet();
            this.dtTechnicalManager = new System.Data.DataTable();
            this.dataColumn0 = new System.Data.DataColumn();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumn5 = new System.Data.DataColumn();
            this.dataColumn6 = new System.Data.DataColumn();
            this.dataColumn7 = new System.Data.DataColumn();
            this.dataColumn8 = new System.Data.DataColumn();
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.technicalManagerGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsTechnicalManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtTechnicalManager)).BeginInit();
            this.SuspendLayout();
            // 
            // technicalManagerGrid
            // 
            this.technicalManagerGrid.DataMember = "dtTechnicalManager";
            this.technicalManagerGrid.DataSource = this.dsTechnicalManager;
            this.technicalManagerGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 50;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn3.Width = 87;
            ultraGridColumn4.Header.Caption = "Padrão para UF";
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn5.Header.VisiblePosition = 4;
            ultraGridColumn5.Width = 142;
            ultraGridColumn6.Header.VisiblePosition = 5;
            ultraGridColumn6.Width = 224;
            ultraGridColumn7.Header.VisiblePosition = 6;
            ultraGridColumn7.Width = 238;
            ultraGridColumn8.Header.VisiblePosition = 7;
            ultraGridColumn8.Width = 120;
            ultraGridColumn9.Header.VisiblePosition = 8;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7,
            ultraGridColumn8,
            ultraGridColumn9});
            this.technicalManagerGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.technicalManagerGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.technicalManagerGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.technicalManagerGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this.technicalManagerGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.technicalManagerGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.technicalManagerGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.technicalManagerGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.technicalManagerGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.True;
            this.technicalManagerGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.technicalManagerGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.technicalManagerGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.technicalManagerGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.technicalManagerGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.technicalManagerGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.technicalManagerGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.technicalManagerGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.technicalManagerGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.technicalManagerGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.technicalManagerGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.technicalManagerGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.technicalManagerGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.technicalManagerGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
            this.technicalManagerGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.technicalManagerGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.technicalManagerGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.technicalManagerGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.technicalManagerGrid.DisplayLayout.Override.ShowInkButton = Infragistics.Win.ShowInkButton.Auto;
            this.technicalManagerGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.technicalManagerGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.technicalManagerGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.technicalManagerGrid.Location = new System.Drawing.Point(0, 0);
            this.technicalManagerGrid.Name = "technicalManagerGrid";
            this.technicalManagerGrid.Size = new System.Drawing.Size(587, 354);
            this.technicalManagerGrid.TabIndex = 15;
            this.technicalManagerGrid.Text = "ultraGrid1";
            this.technicalManagerGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.technicalManagerGrid_MouseDoubleClick);
            // 
            // dsTechnicalManager
            // 
            this.dsTechnicalManager.DataSetName = "NewDataSet";
            this.dsTechnicalManager.Tables.AddRange(new System.Data.DataTable[] {
            this.dtTechnicalManager});
            // 
            // dtTechnicalManager
            // 
            this.dtTechnicalManager.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn0,
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn3,
            this.dataColumn4,
            this.dataColumn5,
            this.dataColumn6,
            this.dataColumn7,
            this.dataColumn8});
            this.dtTechnicalManager.TableName = "dtTechnicalManager";
            // 
            // dataColumn0
            // 
            this.dataColumn0.Caption = "Id";
            this.dataColumn0.ColumnName = "id";
            // 
            // dataColumn1
            // 
            this.dataColumn1.Caption = "Tipo de documento";
            this.dataColumn1.ColumnName = "jobtype";
            // 
            // dataColumn2
            // 
            this.dataColumn2.Caption = "UF";
            this.dataColumn2.ColumnName = "uf";
            // 
            // dataColumn3
            // 
            this.dataColumn3.Caption = "Padrao para UF";
            this.dataColumn3.ColumnName = "isdefault";
            // 
            // dataColumn4
            // 
            this.dataColumn4.Caption = "CNPJ";
            this.dataColumn4.ColumnName = "cnpj";
            // 
            // dataColumn5
            // 
            this.dataColumn5.Caption = "Contato";
            this.dataColumn5.ColumnName = "contact";
            // 
            // dataColumn6
            // 
            this.dataColumn6.Caption = "E-mail";
            this.dataColumn6.ColumnName = "email";
            // 
            // dataColumn7
            // 
            this.dataColumn7.Caption = "Fone";
            this.dataColumn7.ColumnName = "phone";
            // 
            // dataColumn8
            // 
            this.dataColumn8.Caption = "Empresas";
            this.dataColumn8.ColumnName = "enterprises";
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.ContainingControl = this;
            // 
            // TechnicalManagerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.technicalManagerGrid);
            this.Name = "TechnicalManagerControl";
            this.Size = new System.Drawing.Size(587, 354);
            ((System.ComponentModel.ISupportInitialize)(this.technicalManagerGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsTechnicalManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtTechnicalManager)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}

#pragma warning restore 1591

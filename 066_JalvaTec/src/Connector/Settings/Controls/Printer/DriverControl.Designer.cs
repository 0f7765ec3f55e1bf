namespace JalvaTec.Connector.Settings.Controls.Printer
{
    partial class DriverControl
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código gerado pelo Designer de Componentes

        /// <summary>
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de códigos.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("tbDriver", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("tbRelation");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("tbRelation", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("commandName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("commandValue");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance101 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            this.dsDriver = new System.Data.DataSet();
            this.tbDriver = new System.Data.DataTable();
            this.dcId = new System.Data.DataColumn();
            this.dcName = new System.Data.DataColumn();
            this.tbDriverCommand = new System.Data.DataTable();
            this.dcCommandId = new System.Data.DataColumn();
            this.dcCommandName = new System.Data.DataColumn();
            this.dcCommandValue = new System.Data.DataColumn();
            this.driverGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            ((System.ComponentModel.ISupportInitialize)(this.dsDriver)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDriver)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDriverCommand)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.driverGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // dsDriver
            // 
            this.dsDriver.DataSetName = "dsDriver";
            this.dsDriver.Relations.AddRange(new System.Data.DataRelation[] {
            new System.Data.DataRelation("tbRelation", "tbDriver", "tbDriverCommand", new string[] {
                        "id"}, new string[] {
                        "id"}, false)});
            this.dsDriver.Tables.AddRange(new System.Data.DataTable[] {
            this.tbDriver,
            this.tbDriverCommand});
            // 
            // tbDriver
            // 
            this.tbDriver.Columns.AddRange(new System.Data.DataColumn[] {
            this.dcId,
            this.dcName});
            this.tbDriver.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.UniqueConstraint("Constraint1", new string[] {
                        "id"}, false)});
            this.tbDriver.TableName = "tbDriver";
            // 
            // dcId
            // 
            this.dcId.Caption = "Id";
            this.dcId.ColumnName = "id";
            this.dcId.DataType = typeof(long);
            // 
            // dcName
            // 
            this.dcName.Caption = "Nome do driver";
            this.dcName.ColumnName = "name";
            // 
            // tbDriverCommand
            // 
            this.tbDriverCommand.Columns.AddRange(new System.Data.DataColumn[] {
            this.dcCommandId,
            this.dcCommandName,
            this.dcCommandValue});
            this.tbDriverCommand.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.ForeignKeyConstraint("tbRelation", "tbDriver", new string[] {
                        "id"}, new string[] {
                        "id"}, System.Data.AcceptRejectRule.None, System.Data.Rule.Cascade, System.Data.Rule.Cascade)});
            this.tbDriverCommand.TableName = "tbDriverCommand";
            // 
            // dcCommandId
            // 
            this.dcCommandId.Caption = "Id";
            this.dcCommandId.ColumnName = "id";
            this.dcCommandId.DataType = typeof(long);
            // 
            // dcCommandName
            // 
            this.dcCommandName.Caption = "Comando";
            this.dcCommandName.ColumnName = "commandName";
            // 
            // dcCommandValue
            // 
            this.dcCommandValue.Caption = "Valor";
            this.dcCommandValue.ColumnName = "commandValue";
            // 
            // driverGrid
            // 
            this.driverGrid.DataMember = "tbDriver";
            this.driverGrid.DataSource = this.dsDriver;
            appearance2.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.driverGrid.DisplayLayout.Appearance = appearance2;
            this.driverGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3});
            ultraGridColumn4.Header.VisiblePosition = 0;
            ultraGridColumn4.Hidden = true;
            ultraGridColumn5.Header.VisiblePosition = 1;
            ultraGridColumn6.Header.VisiblePosition = 2;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6});
            this.driverGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.driverGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.driverGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance13.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance13.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance13.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance13.BorderColor = System.Drawing.SystemColors.Window;
            this.driverGrid.DisplayLayout.GroupByBox.Appearance = appearance13;
            appearance12.ForeColor = System.Drawing.SystemColors.GrayText;
            this.driverGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance12;
            this.driverGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.driverGrid.DisplayLayout.GroupByBox.Prompt = "Arraste uma coluna aqui para agrupar";
            appearance1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance1.BackColor2 = System.Drawing.SystemColors.Control;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance1.ForeColor = System.Drawing.SystemColors.GrayText;
            this.driverGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance1;
            this.driverGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.driverGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance14.BackColor = System.Drawing.SystemColors.Window;
            appearance14.ForeColor = System.Drawing.SystemColors.ControlText;
            this.driverGrid.DisplayLayout.Override.ActiveCellAppearance = appearance14;
            appearance17.BackColor = System.Drawing.SystemColors.Highlight;
            appearance17.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.driverGrid.DisplayLayout.Override.ActiveRowAppearance = appearance17;
            this.driverGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.driverGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.driverGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.driverGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.driverGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.driverGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.driverGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.driverGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.driverGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.driverGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.driverGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.driverGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.driverGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.driverGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.driverGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.driverGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.driverGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance101.BorderColor = System.Drawing.Color.Silver;
            appearance101.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.driverGrid.DisplayLayout.Override.CellAppearance = appearance101;
            this.driverGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.driverGrid.DisplayLayout.Override.CellPadding = 0;
            appearance21.BackColor = System.Drawing.SystemColors.Control;
            appearance21.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance21.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance21.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance21.BorderColor = System.Drawing.SystemColors.Window;
            this.driverGrid.DisplayLayout.Override.GroupByRowAppearance = appearance21;
            appearance40.TextHAlignAsString = "Left";
            this.driverGrid.DisplayLayout.Override.HeaderAppearance = appearance40;
            this.driverGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.driverGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance45.BackColor = System.Drawing.SystemColors.Window;
            appearance45.BorderColor = System.Drawing.Color.Silver;
            this.driverGrid.DisplayLayout.Override.RowAppearance = appearance45;
            this.driverGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ExtendFirstColumn;
            this.driverGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.driverGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.driverGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.driverGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.driverGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance8.BackColor = System.Drawing.SystemColors.ControlLight;
            this.driverGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance8;
            this.driverGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.driverGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.driverGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.driverGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.driverGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.driverGrid.Location = new System.Drawing.Point(0, 0);
            this.driverGrid.Name = "driverGrid";
            this.driverGrid.Size = new System.Drawing.Size(730, 372);
            this.driverGrid.TabIndex = 0;
            this.driverGrid.Text = "ultraGrid1";
            this.driverGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.driverGrid_MouseDoubleClick);
            // 
            // DriverControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.driverGrid);
            this.Name = "DriverControl";
            this.Size = new System.Drawing.Size(730, 372);
            ((System.ComponentModel.ISupportInitialize)(this.dsDriver)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDriver)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDriverCommand)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.driverGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.UltraWinGrid.UltraGrid driverGrid;
        private System.Data.DataSet dsDriver;
        private System.Data.DataTable tbDriver;
        private System.Data.DataColumn dcId;
        private System.Data.DataColumn dcName;
        private System.Data.DataTable tbDriverCommand;
        private System.Data.DataColumn dcCommandId;
        private System.Data.DataColumn dcCommandName;
        private System.Data.DataColumn dcCommandValue;
    }
}

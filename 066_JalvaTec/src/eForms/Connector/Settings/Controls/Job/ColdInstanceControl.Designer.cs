namespace JalvaTec.eForms.Connector.Settings.Controls.Job
{
#pragma warning disable CA1000
#pragma warning disable SA1003
#pragma warning disable SA1123
#pragma warning disable SA1201
#pragma warning disable SA1204
#pragma warning disable SA1500
#pragma warning disable SA1502
#pragma warning disable SA1523
#pragma warning disable SA1600
#pragma warning disable SA1601
#pragma warning disable SA1633
#pragma warning disable CS1591
#pragma warning disable CA1062 // Validate arguments of public methods

    partial class ColdInstanceControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Data.DataSet dsInstances;
        private System.Data.DataTable tbInstance;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataTable tbThread;
        private System.Data.DataColumn dataColumn5;
        private System.Data.DataColumn dataColumn6;
        private Infragistics.Win.UltraWinGrid.UltraGrid instancesGrid;
        private System.Data.DataColumn dataColumn7;
        private System.Data.DataColumn dataColumn3;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Código gerado pelo Windows Form Designer

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("tbInstance", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn Id = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Id", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn Nome = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Nome");
            Infragistics.Win.UltraWinGrid.UltraGridColumn Column1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Registrada");
            Infragistics.Win.UltraWinGrid.UltraGridColumn Column2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Diretório trabalho");
            Infragistics.Win.UltraWinGrid.UltraGridColumn Column3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InstancesRelation");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("InstancesRelation", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn NomeDoExecutor = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Nome do executor", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Descending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn InstanceId = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InstanceId");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            this.dsInstances = new System.Data.DataSet();
            this.tbInstance = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn7 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.tbThread = new System.Data.DataTable();
            this.dataColumn5 = new System.Data.DataColumn();
            this.dataColumn6 = new System.Data.DataColumn();
            this.instancesGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.instancesGrid.DisplayLayout.MaxRowScrollRegions = 1;
            ((System.ComponentModel.ISupportInitialize)(this.dsInstances)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbInstance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbThread)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.instancesGrid)).BeginInit();
            this.SuspendLayout();
            //
            // dsInstances
            //
            this.dsInstances.DataSetName = "NewDataSet";
            this.dsInstances.Relations.AddRange(new System.Data.DataRelation[] {
            new System.Data.DataRelation("InstancesRelation", "tbInstance", "tbThread", new string[] {
                        "Id"}, new string[] {
                        "InstanceId"}, false)});
            this.dsInstances.Tables.AddRange(new System.Data.DataTable[] {
            this.tbInstance,
            this.tbThread});
            //
            // tbInstance
            //
            this.tbInstance.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn7,
            this.dataColumn3});
            this.tbInstance.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.UniqueConstraint("Constraint1", new string[] {
                        "Id"}, false)});
            this.tbInstance.TableName = "tbInstance";
            //
            // dataColumn1
            //
            this.dataColumn1.ColumnName = "Id";
            this.dataColumn1.DataType = typeof(long);
            //
            // dataColumn2
            //
            this.dataColumn2.ColumnName = "Nome";
            //
            // dataColumn7
            //
            this.dataColumn7.ColumnName = "Registrada";
            //
            // dataColumn3
            //
            this.dataColumn3.ColumnName = "Diretório trabalho";
            //
            // tbThread
            //
            this.tbThread.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn5,
            this.dataColumn6});
            this.tbThread.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.ForeignKeyConstraint("InstancesRelation", "tbInstance", new string[] {
                        "Id"}, new string[] {
                        "InstanceId"}, System.Data.AcceptRejectRule.None, System.Data.Rule.Cascade, System.Data.Rule.Cascade)});
            this.tbThread.TableName = "tbThread";
            //
            // dataColumn5
            //
            this.dataColumn5.ColumnName = "Nome do executor";
            //
            // dataColumn6
            //
            this.dataColumn6.ColumnName = "InstanceId";
            this.dataColumn6.DataType = typeof(long);
            //
            // instancesGrid
            //
            this.instancesGrid.DataSource = this.dsInstances;
            this.instancesGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            Id.Header.VisiblePosition = 0;
            Id.Width = 48;
            Nome.Header.VisiblePosition = 1;
            Nome.Width = 364;
            Column1.Header.VisiblePosition = 3;
            Column1.Width = 91;
            Column2.Header.VisiblePosition = 2;
            Column2.Width = 106;
            Column3.Header.VisiblePosition = 4;
            ultraGridBand1.Columns.AddRange(new object[] {
            Id,
            Nome,
            Column1,
            Column2,
            Column3});
            NomeDoExecutor.Header.VisiblePosition = 0;
            NomeDoExecutor.Width = 590;
            InstanceId.Header.VisiblePosition = 1;
            InstanceId.Hidden = true;
            InstanceId.Width = 115;
            ultraGridBand2.Columns.AddRange(new object[] {
            NomeDoExecutor,
            InstanceId});
            this.instancesGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.instancesGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.instancesGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.instancesGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance1.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance1.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance1.BorderColor = System.Drawing.SystemColors.Window;
            this.instancesGrid.DisplayLayout.GroupByBox.Appearance = appearance1;
            appearance2.ForeColor = System.Drawing.SystemColors.GrayText;
            this.instancesGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance2;
            this.instancesGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.instancesGrid.DisplayLayout.GroupByBox.Hidden = true;
            this.instancesGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            appearance3.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance3.BackColor2 = System.Drawing.SystemColors.Control;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.instancesGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance3;
            this.instancesGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.instancesGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance4.BackColor = System.Drawing.SystemColors.Window;
            appearance4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.instancesGrid.DisplayLayout.Override.ActiveCellAppearance = appearance4;
            this.instancesGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.instancesGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.instancesGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.instancesGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.instancesGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.instancesGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.instancesGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.instancesGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.instancesGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.instancesGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.instancesGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.instancesGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.instancesGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.instancesGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.instancesGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.instancesGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.instancesGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            this.instancesGrid.DisplayLayout.Override.CardAreaAppearance = appearance5;
            appearance6.BorderColor = System.Drawing.Color.Silver;
            appearance6.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.instancesGrid.DisplayLayout.Override.CellAppearance = appearance6;
            this.instancesGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.instancesGrid.DisplayLayout.Override.CellPadding = 0;
            appearance7.BackColor = System.Drawing.SystemColors.Control;
            appearance7.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance7.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance7.BorderColor = System.Drawing.SystemColors.Window;
            this.instancesGrid.DisplayLayout.Override.GroupByRowAppearance = appearance7;
            appearance8.TextHAlignAsString = "Left";
            this.instancesGrid.DisplayLayout.Override.HeaderAppearance = appearance8;
            this.instancesGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.instancesGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance9.BackColor = System.Drawing.SystemColors.Window;
            appearance9.BorderColor = System.Drawing.Color.Silver;
            this.instancesGrid.DisplayLayout.Override.RowAppearance = appearance9;
            this.instancesGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
            this.instancesGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.instancesGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.instancesGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance10.BackColor = System.Drawing.SystemColors.ControlLight;
            this.instancesGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance10;
            this.instancesGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.instancesGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.instancesGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.instancesGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.instancesGrid.Location = new System.Drawing.Point(0, 0);
            this.instancesGrid.Name = "instancesGrid";
            this.instancesGrid.Size = new System.Drawing.Size(649, 406);
            this.instancesGrid.TabIndex = 2;
            this.instancesGrid.Text = "ultraGrid1";
            this.instancesGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.instancesGrid_MouseDoubleClick);
            //
            // ColdInstanceControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.instancesGrid);
            this.Name = "ColdInstanceControl";
            this.Size = new System.Drawing.Size(649, 406);
            ((System.ComponentModel.ISupportInitialize)(this.dsInstances)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbInstance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbThread)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.instancesGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}

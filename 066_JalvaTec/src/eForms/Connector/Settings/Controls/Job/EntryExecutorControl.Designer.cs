namespace JalvaTec.eForms.Connector.Settings.Controls.Job
{
    partial class EntryExecutorControl {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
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
			Infragistics.Win.UltraWinGrid.UltraGridBand _Threads_0_Band_0 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn _Threads_0_Band_0_Column_10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
			Infragistics.Win.UltraWinGrid.UltraGridColumn _Threads_0_Band_0_Column_11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
			Infragistics.Win.UltraWinGrid.UltraGridColumn _Threads_0_Band_0_Column_12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("priority");
			Infragistics.Win.UltraWinGrid.UltraGridColumn _Threads_0_Band_0_Column_14 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Band 1");
			Infragistics.Win.UltraWinGrid.UltraGridColumn _Threads_0_Band_0_Column_15 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Total de jobs", 0);
			Infragistics.Win.UltraWinGrid.UltraGridBand _Threads_0_Band_1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 1", 0);
			Infragistics.Win.UltraWinGrid.UltraGridColumn _Threads_0_Band_1_Column_18 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
			Infragistics.Win.UltraWinGrid.UltraGridColumn _Threads_0_Band_1_Column_19 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("jobid");
			Infragistics.Win.UltraWinGrid.UltraGridColumn _Threads_0_Band_1_Column_20 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("jobname", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
			Infragistics.Win.UltraWinGrid.UltraGridColumn _Threads_0_Band_1_Column_21 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("lotsize");
			Infragistics.Win.UltraWinGrid.UltraGridColumn _Threads_0_Band_1_Column_22 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("filesize");
			Infragistics.Win.UltraWinGrid.UltraGridColumn _Threads_0_Band_1_Column_23 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("sequentialcontrol");
			Infragistics.Win.UltraWinGrid.UltraGridColumn _Threads_0_Band_1_Column_24 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("type");
			Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			this.threadGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.txtFilterRegisters = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			((System.ComponentModel.ISupportInitialize)(this.threadGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFilterRegisters)).BeginInit();
			this.SuspendLayout();
			// 
			// threadGrid
			// 
			this.threadGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			_Threads_0_Band_0_Column_10.Header.Caption = "Id";
			_Threads_0_Band_0_Column_10.Header.Fixed = true;
			_Threads_0_Band_0_Column_10.Header.VisiblePosition = 0;
			_Threads_0_Band_0_Column_10.Width = 27;
			_Threads_0_Band_0_Column_11.Header.Caption = "Nome";
			_Threads_0_Band_0_Column_11.Header.VisiblePosition = 1;
			_Threads_0_Band_0_Column_11.Width = 239;
			_Threads_0_Band_0_Column_12.Header.Caption = "Prioridade";
			_Threads_0_Band_0_Column_12.Header.VisiblePosition = 2;
			_Threads_0_Band_0_Column_12.Width = 209;
			_Threads_0_Band_0_Column_14.Header.VisiblePosition = 4;
			_Threads_0_Band_0_Column_15.DataType = typeof(int);
			_Threads_0_Band_0_Column_15.Header.VisiblePosition = 3;
			_Threads_0_Band_0_Column_15.Width = 96;
			_Threads_0_Band_0.Columns.AddRange(new object[] {
            _Threads_0_Band_0_Column_10,
            _Threads_0_Band_0_Column_11,
            _Threads_0_Band_0_Column_12,
            _Threads_0_Band_0_Column_14,
            _Threads_0_Band_0_Column_15});
			_Threads_0_Band_1_Column_18.Header.VisiblePosition = 0;
			_Threads_0_Band_1_Column_18.Hidden = true;
			_Threads_0_Band_1_Column_18.HiddenWhenGroupBy = Infragistics.Win.DefaultableBoolean.True;
			_Threads_0_Band_1_Column_18.Width = 59;
			_Threads_0_Band_1_Column_19.Header.Caption = "Id do Job";
			_Threads_0_Band_1_Column_19.Header.VisiblePosition = 1;
			_Threads_0_Band_1_Column_19.HiddenWhenGroupBy = Infragistics.Win.DefaultableBoolean.False;
			_Threads_0_Band_1_Column_19.Width = 93;
			_Threads_0_Band_1_Column_20.Header.Caption = "Nome do Job";
			_Threads_0_Band_1_Column_20.Header.VisiblePosition = 2;
			_Threads_0_Band_1_Column_20.Width = 368;
			_Threads_0_Band_1_Column_21.Header.Caption = "Qtde Notas Lote";
			_Threads_0_Band_1_Column_21.Header.VisiblePosition = 3;
			_Threads_0_Band_1_Column_21.Hidden = true;
			_Threads_0_Band_1_Column_21.Width = 69;
			_Threads_0_Band_1_Column_22.Header.Caption = "Tamanho do arquivo (bytes)";
			_Threads_0_Band_1_Column_22.Header.VisiblePosition = 4;
			_Threads_0_Band_1_Column_22.Hidden = true;
			_Threads_0_Band_1_Column_22.Width = 82;
			_Threads_0_Band_1_Column_23.Header.Caption = "Controle de Sequência";
			_Threads_0_Band_1_Column_23.Header.VisiblePosition = 5;
			_Threads_0_Band_1_Column_23.Hidden = true;
			_Threads_0_Band_1_Column_23.Width = 77;
			_Threads_0_Band_1_Column_24.Header.Caption = "Tipo";
			_Threads_0_Band_1_Column_24.Header.VisiblePosition = 6;
			_Threads_0_Band_1_Column_24.Width = 91;
			_Threads_0_Band_1.Columns.AddRange(new object[] {
            _Threads_0_Band_1_Column_18,
            _Threads_0_Band_1_Column_19,
            _Threads_0_Band_1_Column_20,
            _Threads_0_Band_1_Column_21,
            _Threads_0_Band_1_Column_22,
            _Threads_0_Band_1_Column_23,
            _Threads_0_Band_1_Column_24});
			this.threadGrid.DisplayLayout.BandsSerializer.Add(_Threads_0_Band_0);
			this.threadGrid.DisplayLayout.BandsSerializer.Add(_Threads_0_Band_1);
			this.threadGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.threadGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			this.threadGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
			this.threadGrid.DisplayLayout.MaxColScrollRegions = 1;
			this.threadGrid.DisplayLayout.MaxRowScrollRegions = 1;
			appearance20.BackColor = System.Drawing.SystemColors.Window;
			appearance20.ForeColor = System.Drawing.SystemColors.ControlText;
			this.threadGrid.DisplayLayout.Override.ActiveCellAppearance = appearance20;
			this.threadGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.threadGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
			this.threadGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
			this.threadGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.threadGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.True;
			this.threadGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
			this.threadGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
			this.threadGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
			this.threadGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			this.threadGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
			this.threadGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
			this.threadGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			this.threadGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
			this.threadGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
			this.threadGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
			this.threadGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
			this.threadGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
			appearance23.BackColor = System.Drawing.SystemColors.Window;
			this.threadGrid.DisplayLayout.Override.CardAreaAppearance = appearance23;
			appearance30.BorderColor = System.Drawing.Color.Silver;
			appearance30.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.threadGrid.DisplayLayout.Override.CellAppearance = appearance30;
			this.threadGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
			this.threadGrid.DisplayLayout.Override.CellPadding = 0;
			appearance31.BackColor = System.Drawing.SystemColors.Control;
			appearance31.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance31.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance31.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance31.BorderColor = System.Drawing.SystemColors.Window;
			this.threadGrid.DisplayLayout.Override.GroupByRowAppearance = appearance31;
			appearance32.TextHAlignAsString = "Left";
			this.threadGrid.DisplayLayout.Override.HeaderAppearance = appearance32;
			this.threadGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.threadGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			appearance10.BackColor = System.Drawing.SystemColors.Window;
			appearance10.BorderColor = System.Drawing.Color.Silver;
			this.threadGrid.DisplayLayout.Override.RowAppearance = appearance10;
			this.threadGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
			this.threadGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
			this.threadGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
			this.threadGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
			appearance8.BackColor = System.Drawing.SystemColors.ControlLight;
			this.threadGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance8;
			this.threadGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.threadGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.threadGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
			this.threadGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.threadGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.threadGrid.Location = new System.Drawing.Point(0, 0);
			this.threadGrid.Name = "threadGrid";
			this.threadGrid.Size = new System.Drawing.Size(611, 277);
			this.threadGrid.TabIndex = 1;
			this.threadGrid.Text = "ultraGrid1";
			this.threadGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.threadGrid_MouseDoubleClick);
			// 
			// txtFilterRegisters
			// 
			appearance3.BackColor = System.Drawing.Color.White;
			this.txtFilterRegisters.Appearance = appearance3;
			this.txtFilterRegisters.BackColor = System.Drawing.Color.White;
			this.txtFilterRegisters.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
			this.txtFilterRegisters.Location = new System.Drawing.Point(258, 8);
			this.txtFilterRegisters.Name = "txtFilterRegisters";
			this.txtFilterRegisters.NullText = "Digite o nome da configuração para filtrar os registros...";
			appearance15.ForeColor = System.Drawing.Color.DarkGray;
			this.txtFilterRegisters.NullTextAppearance = appearance15;
			this.txtFilterRegisters.Size = new System.Drawing.Size(323, 21);
			this.txtFilterRegisters.TabIndex = 16;
			this.txtFilterRegisters.ValueChanged += new System.EventHandler(this.txtFilterRegisters_ValueChanged);
			// 
			// EntryExecutorControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.txtFilterRegisters);
			this.Controls.Add(this.threadGrid);
			this.Name = "EntryExecutorControl";
			this.Size = new System.Drawing.Size(611, 277);
			((System.ComponentModel.ISupportInitialize)(this.threadGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFilterRegisters)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }
        #endregion

        private Infragistics.Win.UltraWinGrid.UltraGrid threadGrid;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFilterRegisters;
    }
}

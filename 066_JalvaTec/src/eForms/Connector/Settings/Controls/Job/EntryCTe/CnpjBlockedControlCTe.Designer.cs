namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryCTe
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Data;
	using System.Windows.Forms;
	using System.Collections.Generic;
	using Infragistics.Win.UltraWinGrid;
	using Infragistics.Win.Misc;
	using Infragistics.Win;
	using Infragistics.Win.UltraWinTree;
	using Infragistics.Win.UltraWinMaskedEdit;
	using Infragistics.Win.UltraWinEditors;
	using Infragistics.Win.UltraWinExplorerBar;
	using Infragistics.Win.UltraWinStatusBar;


	public class CnpjBlockedControlCTe : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{

			if (disposing && (this.components != null))
			{
				this.components.Dispose();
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
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CNPJ", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
			Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
			this.chkBlockEmitCNPJ = new System.Windows.Forms.CheckBox();
			this.cnpjBlockGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
			((System.ComponentModel.ISupportInitialize)(this.cnpjBlockGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// chkBlockEmitCNPJ
			// 
			this.chkBlockEmitCNPJ.AutoSize = true;
			this.chkBlockEmitCNPJ.Location = new System.Drawing.Point(3, 170);
			this.chkBlockEmitCNPJ.Name = "chkBlockEmitCNPJ";
			this.chkBlockEmitCNPJ.Size = new System.Drawing.Size(240, 17);
			this.chkBlockEmitCNPJ.TabIndex = 17;
			this.chkBlockEmitCNPJ.Text = "Bloquear documentos pelo CNPJ do emitente";
			this.chkBlockEmitCNPJ.UseVisualStyleBackColor = true;
			this.chkBlockEmitCNPJ.CheckedChanged += new System.EventHandler(this.chkBlockEmitCNPJ_CheckedChanged);
			this.chkBlockEmitCNPJ.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ClickEventCheckBox);
			// 
			// cnpjBlockGrid
			// 
			this.cnpjBlockGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			appearance10.BackColor = System.Drawing.SystemColors.Window;
			appearance10.BorderColor = System.Drawing.SystemColors.InactiveCaption;
			this.cnpjBlockGrid.DisplayLayout.Appearance = appearance10;
			appearance32.TextHAlignAsString = "Center";
			ultraGridColumn3.Header.Appearance = appearance32;
			ultraGridColumn3.Header.CheckBoxVisibility = Infragistics.Win.UltraWinGrid.HeaderCheckBoxVisibility.Never;
			ultraGridColumn3.Header.VisiblePosition = 0;
			ultraGridColumn3.Width = 520;
			ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn3});
			this.cnpjBlockGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
			this.cnpjBlockGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.cnpjBlockGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			appearance13.BackColor = System.Drawing.SystemColors.ActiveBorder;
			appearance13.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance13.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance13.BorderColor = System.Drawing.SystemColors.Window;
			this.cnpjBlockGrid.DisplayLayout.GroupByBox.Appearance = appearance13;
			appearance14.ForeColor = System.Drawing.SystemColors.GrayText;
			this.cnpjBlockGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance14;
			this.cnpjBlockGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.cnpjBlockGrid.DisplayLayout.GroupByBox.Hidden = true;
			appearance15.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance15.BackColor2 = System.Drawing.SystemColors.Control;
			appearance15.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance15.ForeColor = System.Drawing.SystemColors.GrayText;
			this.cnpjBlockGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance15;
			this.cnpjBlockGrid.DisplayLayout.MaxColScrollRegions = 1;
			this.cnpjBlockGrid.DisplayLayout.MaxRowScrollRegions = 1;
			this.cnpjBlockGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
			this.cnpjBlockGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
			this.cnpjBlockGrid.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.None;
			this.cnpjBlockGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
			this.cnpjBlockGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.cnpjBlockGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
			this.cnpjBlockGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
			this.cnpjBlockGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
			this.cnpjBlockGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
			this.cnpjBlockGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			this.cnpjBlockGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
			this.cnpjBlockGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
			this.cnpjBlockGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			this.cnpjBlockGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
			this.cnpjBlockGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
			this.cnpjBlockGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
			this.cnpjBlockGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
			this.cnpjBlockGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
			appearance16.BackColor = System.Drawing.SystemColors.Window;
			this.cnpjBlockGrid.DisplayLayout.Override.CardAreaAppearance = appearance16;
			appearance17.BorderColor = System.Drawing.Color.Silver;
			appearance17.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.cnpjBlockGrid.DisplayLayout.Override.CellAppearance = appearance17;
			this.cnpjBlockGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
			this.cnpjBlockGrid.DisplayLayout.Override.CellPadding = 0;
			appearance18.BackColor = System.Drawing.SystemColors.Control;
			appearance18.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance18.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance18.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance18.BorderColor = System.Drawing.SystemColors.Window;
			this.cnpjBlockGrid.DisplayLayout.Override.GroupByRowAppearance = appearance18;
			appearance19.TextHAlignAsString = "Left";
			this.cnpjBlockGrid.DisplayLayout.Override.HeaderAppearance = appearance19;
			this.cnpjBlockGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.cnpjBlockGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			appearance28.BackColor = System.Drawing.SystemColors.Window;
			appearance28.BorderColor = System.Drawing.Color.Silver;
			this.cnpjBlockGrid.DisplayLayout.Override.RowAppearance = appearance28;
			this.cnpjBlockGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.cnpjBlockGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
			this.cnpjBlockGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
			appearance30.BackColor = System.Drawing.SystemColors.ControlLight;
			this.cnpjBlockGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance30;
			this.cnpjBlockGrid.DisplayLayout.Scrollbars = Infragistics.Win.UltraWinGrid.Scrollbars.Vertical;
			this.cnpjBlockGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.cnpjBlockGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.cnpjBlockGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
			this.cnpjBlockGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
			this.cnpjBlockGrid.Location = new System.Drawing.Point(0, -1);
			this.cnpjBlockGrid.Name = "cnpjBlockGrid";
			this.cnpjBlockGrid.Size = new System.Drawing.Size(522, 160);
			this.cnpjBlockGrid.TabIndex = 16;
			this.cnpjBlockGrid.Text = "ultraGrid1";
			// 
			// CnpjBlockedControlCTe
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.chkBlockEmitCNPJ);
			this.Controls.Add(this.cnpjBlockGrid);
			this.Name = "CnpjBlockedControlCTe";
			this.Size = new System.Drawing.Size(525, 289);
			((System.ComponentModel.ISupportInitialize)(this.cnpjBlockGrid)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.ComponentModel.IContainer components;

		public System.Windows.Forms.CheckBox chkBlockEmitCNPJ;

		private Infragistics.Win.UltraWinGrid.UltraGrid cnpjBlockGrid;

		private DataSet _cnpjDataSet;

		private JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryCTeJobVO _job;

		public bool _setting { get; set; }

		private List<string> _cnpjs = new List<string>();

		public CnpjBlockedControlCTe()
		{
			this.InitializeComponent();

			this.CreateCnpjDataset();

			_setting = false;
		}

		internal void SetJob(JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryCTeJobVO job)
		{
			_job = job;
			_cnpjs.AddRange(_job.XMLConfig.CnpjBlockList);
			this.chkBlockEmitCNPJ.Checked = this._job.XMLConfig.BlockByEmitCNPJ;
			this.RefreshAll();
		}

		internal void AddDoubleClickRowEvent(DoubleClickRowEventHandler handler)
		{
			this.cnpjBlockGrid.DoubleClickRow += handler;
		}

		internal List<string> GetAllCnpj()
		{
			return _cnpjs;
		}

		internal bool FilterDocumentsByCNPJ()
		{
			return this.chkBlockEmitCNPJ.Checked;
		}

		#region Cnpj Grid

		internal void AddCnpj(string cnpj)
		{
			_cnpjs.Add(cnpj);
			this.RefreshAll();
		}

		private void CreateCnpjDataset()
		{
			_cnpjDataSet = new DataSet();

			DataTable cnpjTable = _cnpjDataSet.Tables.Add("cnpjtable");

			DataColumn column;

			column = new DataColumn("cnpj");
			column.ColumnName = "cnpj";
			column.Caption = "CNPJ";
			column.DataType = Type.GetType("System.String");

			cnpjTable.Columns.Add(column);
		}

		internal void RefreshAll()
		{
			DataTable cnpjTable = _cnpjDataSet.Tables["cnpjtable"];
			cnpjTable.Rows.Clear();

			foreach (String cnpj in _cnpjs)
			{
				cnpjTable.Rows.Add(new Object[] { cnpj });
			}

			cnpjBlockGrid.DataSource = _cnpjDataSet;
			cnpjBlockGrid.DataBind();

			LayoutGrid();

			this.cnpjBlockGrid.Selected.Rows.Clear();

			if (cnpjBlockGrid.Rows.Count > 0)
			{
				this.chkBlockEmitCNPJ.Enabled = true;
			}
			else
			{
				this.chkBlockEmitCNPJ.Checked = false;
				this.chkBlockEmitCNPJ.Enabled = false;
			}

			if (_job != null)
			{
				_job.XMLConfig.CnpjBlockList.Clear();

				_job.XMLConfig.CnpjBlockList.AddRange(_cnpjs);
				_job.XMLConfig.BlockByEmitCNPJ = chkBlockEmitCNPJ.Checked;
			}
		}

		private void LayoutGrid()
		{
			foreach (UltraGridColumn column in cnpjBlockGrid.DisplayLayout.Bands[0].Columns)
			{
				column.CellClickAction = CellClickAction.RowSelect;
				column.Band.ColHeadersVisible = false;
				column.Band.HeaderVisible = false;
				column.Header.Band.ColHeadersVisible = false;

				column.CellActivation = Activation.NoEdit;
				column.Width = (cnpjBlockGrid.Width - 5);

				column.Header.Appearance.TextHAlign = HAlign.Center;
			}
		}

		internal string SelectedCnpj()
		{
			ArrayList rows = JalvaTec.Connector.Settings.Util.Utility.RowsSelecteds(cnpjBlockGrid);

			if (rows.Count == 0)
			{
				return null;
			}

			UltraGridRow cnpjCollumn = (UltraGridRow)rows[0];

			if (!cnpjCollumn.Cells.Exists("cnpj"))
			{
				return null;
			}

			return cnpjCollumn.Cells["cnpj"].Value.ToString();
		}

		internal void UpdateCnpj(string newCnpj, string oldCnpj)
		{
			int cnpjIndex = -1;
			bool found = false;

			foreach (var cnpj in _cnpjs)
			{
				if (cnpj == oldCnpj)
				{
					cnpjIndex++;
					found = true;
					break;
				}

				cnpjIndex++;
			}

			if (found && cnpjIndex > -1)
			{
				_cnpjs[cnpjIndex] = newCnpj;
			}

			RefreshAll();
		}

		internal void RemoveCnpj(string cnpj)
		{
			int cnpjIndex = -1;
			bool found = false;

			foreach (var _cnpj in _cnpjs)
			{
				cnpjIndex++;

				if (_cnpj == cnpj)
				{
					found = true;
					break;
				}
			}

			if (found && cnpjIndex > -1)
			{
				_cnpjs.RemoveAt(cnpjIndex);
			}

			RefreshAll();
		}

		#endregion

		private void chkBlockEmitCNPJ_CheckedChanged(object sender, EventArgs e)
		{
			this._job.XMLConfig.BlockByEmitCNPJ = chkBlockEmitCNPJ.Checked;
		}

		private void ClickEventCheckBox(object sender, MouseEventArgs e)
		{
			_setting = true;
		}
	}
}

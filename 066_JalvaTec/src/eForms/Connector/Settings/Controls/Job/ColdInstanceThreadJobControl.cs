/*
 * Shows a cold instance's executors in one read-only grid and keeps its three executor lists in
 * step with what the user adds, removes or selects. RefreshAll rebuilds every row from the
 * instance, and Add and Remove call it after changing a list. Each row records its type and its
 * index within its own list, which is how a selected row is mapped back to an object. The Instance
 * setter must be called with a non-null value before any other member runs.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;

using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.VO.ColdInstance;
using JalvaTec.eForms.VO.EntryExecutor;
using JalvaTec.eForms.VO.EventsExecutor;
using JalvaTec.eForms.VO.ThreadJob;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job
{
	public class ColdInstanceThreadJobControl : UserControl
	{
		/// <summary>
		/// Source of every grid row; setting it through Instance rebuilds the grid.
		/// </summary>
		private ColdInstanceVO _instance;
		private IContainer components;
		private UltraGrid gridExecutor;
		private DataSet dsExecutor;
		private DataTable dataTable1;
		private DataColumn dataColumn2;
		private DataColumn dataColumn3;
		private DataColumn dataColumn1;
		private DataColumn dataColumn4;
		public ColdInstanceThreadJobControl()
		{
			InitializeComponent();
			// Runs after InitializeComponent, because the grid does not exist before then.
			Utility.SetGlobalGridProperties(gridExecutor);
		}

		public ColdInstanceVO Instance
		{
			get { return _instance; }
			set
			{
				_instance = value;

				RefreshAll();
				gridExecutor.DisplayLayout.MaxRowScrollRegions = 1;
			}
		}

		internal void RefreshAll()
		{
			dsExecutor.Tables[0].Clear();

			// Rows come in a fixed order: output jobs, then entry executors, then event executors.
			// For two output jobs and one entry executor, localIndex is 0 and 1 for the outputs
			// and 0 for the entry executor.
			for (int i = 0; i < _instance.ThreadTorrelioJobs.Count; i++)
				dsExecutor.Tables[0].Rows.Add(new object[] {_instance.ThreadTorrelioJobs[i].name, i, ColdType.OutputExecutor, _instance.ThreadTorrelioJobs[i].id});

			for (int i = 0; i < _instance.EntryExecutors.Count; i++)
				dsExecutor.Tables[0].Rows.Add(new object[] {_instance.EntryExecutors[i].name, i, ColdType.EntryExecutor, _instance.EntryExecutors[i].id});

			for (int i = 0; i < _instance.EventsExecutor.Count; i++)
				dsExecutor.Tables[0].Rows.Add(new object[] {_instance.EventsExecutor[i].name, i, ColdType.EventExecutor, _instance.EventsExecutor[i].id});

		}

		/// <summary>
		/// The subtype checks come before the fallback, so an entry or event executor is removed
		/// from its own list rather than from ThreadTorrelioJobs.
		/// </summary>
		internal void RemoveExecutor(ThreadTORRELIOJobVO executor)
		{
			if (executor is EntryExecutorVO)
			{
				_instance.EntryExecutors.Remove( executor as EntryExecutorVO );
			}
			else if(executor is EventsExecutorVO)
			{
				_instance.EventsExecutor.Remove( executor as EventsExecutorVO  );
			}
			else
			{
				_instance.ThreadTorrelioJobs.Remove(executor);
			}
			executor.ColdInstance = null;

			RefreshAll();
		}

		internal void AddExecutor(ThreadTORRELIOJobVO executor)
		{
			if ( executor is EntryExecutorVO)
				_instance.EntryExecutors.Add( executor as EntryExecutorVO );
			else if ( executor is EventsExecutorVO)
				_instance.EventsExecutor.Add(executor as EventsExecutorVO);
			else
				_instance.ThreadTorrelioJobs.Add(executor);
			executor.ColdInstance = _instance;

			RefreshAll();
		}

		/// <summary>
		/// The index refers to the list chosen by the executor's type. Unlike Add and Remove, this
		/// leaves the grid rows as they are until RefreshAll runs.
		/// </summary>
		internal void UpdateExecutor(ThreadTORRELIOJobVO executor, int index)
		{
			executor.ColdInstance = _instance;

			if ( executor is EntryExecutorVO)
				_instance.EntryExecutors[index] = (EntryExecutorVO)  executor ;
			else if (executor is EventsExecutorVO)
				_instance.EventsExecutor[index] = (EventsExecutorVO)  executor ;
			else
				_instance.ThreadTorrelioJobs[index] = executor;
		}

		/// <summary>
		/// Returns -1 and sets type to 0 when no row is selected. Otherwise it uses only the first
		/// selected row.
		/// </summary>
		internal int SelectedIndex(out int type)
		{
			type = 0;

			ArrayList list = Utility.RowsSelecteds(gridExecutor);

			if (list.Count == 0)
				return -1;

			UltraGridRow row	= (UltraGridRow)list[0];
			int nddexecutor		= (int)row.Cells["localIndex"].Value;
			type				= (int)row.Cells["type"].Value;

			return nddexecutor;
		}

		internal ThreadTORRELIOJobVO SelectedThread()
		{
			int index = SelectedIndex(out int type );
			if (index >= 0)
			{
				// Any type that is neither output nor event falls through to EntryExecutors.
				switch ((ColdType)type)
				{
					case ColdType.OutputExecutor:
						return _instance.ThreadTorrelioJobs[index];
					case ColdType.EventExecutor:
						return _instance.EventsExecutor[index];
					default:
						return _instance.EntryExecutors[index];
				}
			}
			return null;
		}

		/// <summary>
		/// Lets the owner react to a change in selection, for example by calling SelectedThread.
		/// </summary>
		internal void AddSelectionEvent(AfterSelectChangeEventHandler handler)
		{
			this.gridExecutor.AfterSelectChange += handler;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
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
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			UltraGridBand ultraGridBand1 = new UltraGridBand("Table1", -1);
			UltraGridColumn ultraGridColumn1 = new UltraGridColumn("Nome");
			UltraGridColumn ultraGridColumn3 = new UltraGridColumn("localIndex");
			UltraGridColumn ultraGridColumn4 = new UltraGridColumn("Type");
			UltraGridColumn ultraGridColumn7 = new UltraGridColumn("Id", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			this.gridExecutor = new UltraGrid();
			this.gridExecutor.DisplayLayout.MaxRowScrollRegions = 1;
			this.dsExecutor = new System.Data.DataSet();
			this.dataTable1 = new System.Data.DataTable();
			this.dataColumn2 = new System.Data.DataColumn();
			this.dataColumn3 = new System.Data.DataColumn();
			this.dataColumn1 = new System.Data.DataColumn();
			this.dataColumn4 = new System.Data.DataColumn();
			((System.ComponentModel.ISupportInitialize)(this.gridExecutor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsExecutor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTable1)).BeginInit();
			this.SuspendLayout();
			// 
			// gridExecutor
			// 
			this.gridExecutor.DataMember = "Table1";
			this.gridExecutor.DataSource = this.dsExecutor;
			appearance1.BackColor = SystemColors.Window;
			appearance1.BorderColor = SystemColors.InactiveCaption;
			this.gridExecutor.DisplayLayout.Appearance = appearance1;
			this.gridExecutor.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
			ultraGridColumn1.Header.VisiblePosition = 1;
			ultraGridColumn3.Header.VisiblePosition = 2;
			ultraGridColumn3.Hidden = true;
			ultraGridColumn4.Header.VisiblePosition = 3;
			ultraGridColumn4.Hidden = true;
			ultraGridColumn7.Header.VisiblePosition = 0;
			ultraGridColumn7.Hidden = true;
			ultraGridBand1.Columns.AddRange(new object[] {
															 ultraGridColumn1,
															 ultraGridColumn3,
															 ultraGridColumn4,
															 ultraGridColumn7});
			this.gridExecutor.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.gridExecutor.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.gridExecutor.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			appearance2.BackColor = SystemColors.ActiveBorder;
			appearance2.BackColor2 = SystemColors.ControlDark;
			appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance2.BorderColor = SystemColors.Window;
			this.gridExecutor.DisplayLayout.GroupByBox.Appearance = appearance2;
			appearance3.ForeColor = SystemColors.GrayText;
			this.gridExecutor.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
			this.gridExecutor.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.gridExecutor.DisplayLayout.GroupByBox.Hidden = true;
			appearance4.BackColor = SystemColors.ControlLightLight;
			appearance4.BackColor2 = SystemColors.Control;
			appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance4.ForeColor = SystemColors.GrayText;
			this.gridExecutor.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
			this.gridExecutor.DisplayLayout.MaxColScrollRegions = 1;
			this.gridExecutor.DisplayLayout.MaxRowScrollRegions = 1;
			appearance5.BackColor = SystemColors.Window;
			appearance5.ForeColor = SystemColors.ControlText;
			this.gridExecutor.DisplayLayout.Override.ActiveCellAppearance = appearance5;
			this.gridExecutor.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.gridExecutor.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
			this.gridExecutor.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.None;
			this.gridExecutor.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
			this.gridExecutor.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.gridExecutor.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
			this.gridExecutor.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
			this.gridExecutor.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
			this.gridExecutor.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
			this.gridExecutor.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			this.gridExecutor.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
			this.gridExecutor.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
			this.gridExecutor.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
			this.gridExecutor.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
			this.gridExecutor.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
			this.gridExecutor.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
			this.gridExecutor.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
			this.gridExecutor.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
			appearance6.BackColor = SystemColors.Window;
			this.gridExecutor.DisplayLayout.Override.CardAreaAppearance = appearance6;
			appearance7.BorderColor = Color.Silver;
			appearance7.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.gridExecutor.DisplayLayout.Override.CellAppearance = appearance7;
			this.gridExecutor.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
			this.gridExecutor.DisplayLayout.Override.CellPadding = 0;
			appearance8.BackColor = SystemColors.Control;
			appearance8.BackColor2 = SystemColors.ControlDark;
			appearance8.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance8.BorderColor = SystemColors.Window;
			this.gridExecutor.DisplayLayout.Override.GroupByRowAppearance = appearance8;
			appearance9.TextHAlignAsString = "Left";
			this.gridExecutor.DisplayLayout.Override.HeaderAppearance = appearance9;
			this.gridExecutor.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.gridExecutor.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			appearance10.BackColor = SystemColors.Window;
			appearance10.BorderColor = Color.Silver;
			this.gridExecutor.DisplayLayout.Override.RowAppearance = appearance10;
			this.gridExecutor.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.gridExecutor.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
			appearance11.BackColor = SystemColors.ControlLight;
			this.gridExecutor.DisplayLayout.Override.TemplateAddRowAppearance = appearance11;
			this.gridExecutor.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.gridExecutor.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.gridExecutor.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
			this.gridExecutor.Dock = DockStyle.Fill;
			this.gridExecutor.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			this.gridExecutor.Location = new Point(0, 0);
			this.gridExecutor.Name = "gridExecutor";
			this.gridExecutor.Size = new System.Drawing.Size(584, 377);
			this.gridExecutor.TabIndex = 0;
			this.gridExecutor.Text = "ultraGrid1";
			// 
			// dsExecutor
			// 
			this.dsExecutor.DataSetName = "NewDataSet";
			this.dsExecutor.Tables.AddRange(new DataTable[] {
																this.dataTable1});
			// 
			// dataTable1
			// 
			this.dataTable1.Columns.AddRange(new DataColumn[] {
																  this.dataColumn2,
																  this.dataColumn3,
																  this.dataColumn1,
																  this.dataColumn4});
			this.dataTable1.TableName = "Table1";
			// 
			// dataColumn2
			// 
			this.dataColumn2.ColumnName = "Nome";
			// 
			// dataColumn3
			// 
			this.dataColumn3.ColumnName = "localIndex";
			this.dataColumn3.DataType = typeof(int);
			// 
			// dataColumn1
			// 
			this.dataColumn1.ColumnName = "Type";
			this.dataColumn1.DataType = typeof(int);
			// 
			// dataColumn4
			// 
			this.dataColumn4.ColumnName = "Id";
			this.dataColumn4.DataType = typeof(int);
			// 
			// ColdInstanceThreadJobControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.gridExecutor);
			this.Name = "ColdInstanceThreadJobControl";
			this.Size = new System.Drawing.Size(584, 377);
			((System.ComponentModel.ISupportInitialize)(this.gridExecutor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsExecutor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}

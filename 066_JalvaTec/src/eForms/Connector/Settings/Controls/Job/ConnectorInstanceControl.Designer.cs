#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Services.Business.ConnectorInstance;
using JalvaTec.eForms.Services.Business.EventsExecutor;
using JalvaTec.eForms.VO.ConnectorInstance;
using JalvaTec.eForms.VO.EventsExecutor;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.ThreadTORRELIOJob;

#endregion

namespace JalvaTec.eForms.Connector.Settings.Controls.Job
{
    public class ConnectorInstanceControl : UserControl
    {
        public List<int> UsedThreadIds => _usedThreadIds;
        private List<int> _usedThreadIds = new List<int>();

        private IConnectorInstanceService _service;
        private IThreadTORRELIOJobService _threadService;
        private IEventsExecutorService _eventsService;

        private System.ComponentModel.IContainer components;
        private System.Data.DataSet dsInstances;
        private System.Data.DataTable tbInstance;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataColumn dataColumn3;
        private System.Data.DataTable tbThread;
        private System.Data.DataColumn dataColumn4;
        private System.Data.DataColumn dataColumn5;
        private System.Data.DataColumn dataColumn6;
        private Infragistics.Win.UltraWinGrid.UltraGrid instancesGrid;
        private System.Data.DataColumn dataColumn7;
        private System.Data.DataColumn dataColumn8;
        private System.Data.DataColumn dataColumn9;

        public ConnectorInstanceControl()
        {
            InitializeComponent();

            _service = (IConnectorInstanceService)ConnectorMain.Instance.Factory.GetService(ServiceConst.ConnectorInstance);
            _threadService = (IThreadTORRELIOJobService)ConnectorMain.Instance.Factory.GetService(ServiceConst.ThreadTORRELIOJob);
            _eventsService = (IEventsExecutorService)ConnectorMain.Instance.Factory.GetService(ServiceConst.EventsExecutor);

            Utility.SetGlobalGridProperties(instancesGrid);
            RefreshAll();
            instancesGrid.DisplayLayout.MaxRowScrollRegions = 1;
        }

        public void RefreshAll()
        {
            _usedThreadIds.Clear();
            List<ConnectorInstanceVO> instances = _service.FindAllConnectorInstances();
            tbThread.Clear();
            tbInstance.Clear();
            foreach (ConnectorInstanceVO instance in instances)
            {
                instance.ThreadTorrelioJobs = _threadService.FindThreadTORRELIOJobsByInstanceId(instance.Id);
                instance.EventsExecutors = _eventsService.FindEventsExecutorsByInstanceId(instance.Id);
                if (instance.VersionDll.Equals("1.0"))
                {
                    tbInstance.Rows.Add(new object[]{
                                                        instance.ControlId,
                                                        instance.Name,
                                                        instance.RemotingPort,
                                                        instance.Registered ? "Sim" : "Não",
                                                        instance.ThreadTorrelioJobs.Count + instance.EventsExecutors.Count
                                                    });

                    foreach (ThreadTORRELIOJobVO thread in instance.ThreadTorrelioJobs)
                    {
                        thread.ConnectorInstance = instance;
                        tbThread.Rows.Add(new object[]{
                                                          thread.id,
                                                          thread.name,
                                                          thread.ConnectorInstance.ControlId,
                                                          "Saída"
                                                      });
                        _usedThreadIds.Add(thread.id);
                    }
                    foreach (EventsExecutorVO executor in instance.EventsExecutors)
                    {
                        executor.ConnectorInstance = instance;
                        tbThread.Rows.Add(new object[]{
                                                          executor.id,
                                                          executor.name,
                                                          executor.ConnectorInstance.ControlId,
                                                          "Eventos"
                                                      });
                        _usedThreadIds.Add(executor.id);
                    }                    
                }
            }
        }
        
        internal ConnectorInstanceVO SelectedInstance()
        {
            if (instancesGrid.Selected.Rows.Count == 0)
                return null;

            UltraGridRow row = instancesGrid.Selected.Rows[0];
            if (row.ParentRow != null) row = row.ParentRow;
            long id = Convert.ToInt64(row.Cells["id"].Value);

            return _service.FindConnectorInstanceByControlId(id, "1.0");
        }

        internal void AddSelectionEvent(Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler handler)
        {
            instancesGrid.AfterSelectChange += handler;
        }

        internal void Delete()
        {
            instancesGrid.BeginUpdate();
            try
            {
                UltraGridRow selectedRow = instancesGrid.Selected.Rows[0];
                UltraGridRow next = selectedRow.GetSibling(SiblingRow.Next);
                if (next == null)
                    next = selectedRow.GetSibling(SiblingRow.Previous);
                selectedRow.Delete(false);

                if (next != null)
                {
                    instancesGrid.ActiveRow = next;
                    instancesGrid.ActiveRow.Selected = true;
                }
            }
            finally
            {
                instancesGrid.EndUpdate();
            }
        }

        private void instancesGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            var instance = SelectedInstance();
            if (instance != null)
            {
                var dial = new ConnectorInstanceDialog();
                instance.ThreadTorrelioJobs = _threadService.FindThreadTORRELIOJobsByInstanceId(instance.Id);
                instance.EventsExecutors = _eventsService.FindEventsExecutorsByInstanceId(instance.Id);
                dial.Instance = instance;
                dial.UsedThreadIds = new List<int>(_usedThreadIds);
                if (dial.ShowDialog(this) == DialogResult.Cancel)
                    RefreshAll();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("tbInstance", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Id", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Nome");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Porta");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Registrada");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Total de executores");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InstancesRelation");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("InstancesRelation", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Id do executor", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Nome do executor");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InstanceId");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Tipo");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            this.dsInstances = new System.Data.DataSet();
            this.tbInstance = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn7 = new System.Data.DataColumn();
            this.dataColumn8 = new System.Data.DataColumn();
            this.tbThread = new System.Data.DataTable();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumn5 = new System.Data.DataColumn();
            this.dataColumn6 = new System.Data.DataColumn();
            this.dataColumn9 = new System.Data.DataColumn();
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
            this.dataColumn3,
            this.dataColumn7,
            this.dataColumn8});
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
            // dataColumn3
            // 
            this.dataColumn3.ColumnName = "Porta";
            this.dataColumn3.DataType = typeof(int);
            // 
            // dataColumn7
            // 
            this.dataColumn7.ColumnName = "Registrada";
            // 
            // dataColumn8
            // 
            this.dataColumn8.ColumnName = "Total de executores";
            this.dataColumn8.DataType = typeof(int);
            // 
            // tbThread
            // 
            this.tbThread.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn4,
            this.dataColumn5,
            this.dataColumn6,
            this.dataColumn9});
            this.tbThread.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.ForeignKeyConstraint("InstancesRelation", "tbInstance", new string[] {
                        "Id"}, new string[] {
                        "InstanceId"}, System.Data.AcceptRejectRule.None, System.Data.Rule.Cascade, System.Data.Rule.Cascade)});
            this.tbThread.TableName = "tbThread";
            // 
            // dataColumn4
            // 
            this.dataColumn4.ColumnName = "Id do executor";
            this.dataColumn4.DataType = typeof(long);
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
            // dataColumn9
            // 
            this.dataColumn9.ColumnName = "Tipo";
            // 
            // instancesGrid
            // 
            this.instancesGrid.DataSource = this.dsInstances;
            this.instancesGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 44;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 297;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn3.Width = 79;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn4.Width = 73;
            ultraGridColumn5.Header.VisiblePosition = 4;
            ultraGridColumn5.Width = 116;
            ultraGridColumn6.Header.VisiblePosition = 5;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6});
            ultraGridColumn7.Header.VisiblePosition = 0;
            ultraGridColumn7.Width = 104;
            ultraGridColumn8.Header.VisiblePosition = 1;
            ultraGridColumn8.Width = 390;
            ultraGridColumn9.Header.VisiblePosition = 2;
            ultraGridColumn9.Hidden = true;
            ultraGridColumn9.Width = 115;
            ultraGridColumn10.Header.VisiblePosition = 3;
            ultraGridColumn10.Width = 96;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn7,
            ultraGridColumn8,
            ultraGridColumn9,
            ultraGridColumn10});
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
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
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
            appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance7.BorderColor = System.Drawing.SystemColors.Window;
            this.instancesGrid.DisplayLayout.Override.GroupByRowAppearance = appearance7;
            appearance8.TextHAlignAsString = "Left";
            this.instancesGrid.DisplayLayout.Override.HeaderAppearance = appearance8;
            this.instancesGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.instancesGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance9.BackColor = System.Drawing.SystemColors.Window;
            appearance9.BorderColor = System.Drawing.Color.Silver;
            this.instancesGrid.DisplayLayout.Override.RowAppearance = appearance9;
            this.instancesGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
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
            // ConnectorInstanceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.instancesGrid);
            this.Name = "ConnectorInstanceControl";
            this.Size = new System.Drawing.Size(649, 406);
            ((System.ComponentModel.ISupportInitialize)(this.dsInstances)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbInstance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbThread)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.instancesGrid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

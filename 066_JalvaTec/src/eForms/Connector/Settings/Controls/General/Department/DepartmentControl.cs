/*
 * Lists the departments from the department service in a read-only grid where one row can be
 * selected, and lets the main form edit a department on double click. The constructor resolves the
 * service from the connector factory and then calls RefreshAll, which refills the bound table with
 * the id and name of each department. SelectedDepartment reads the id cell of the selected row and
 * loads the full record from the service again. The data manager and the double-click handler both
 * use it.
 */
namespace JalvaTec.eForms.Connector.Settings.Controls.General.Department
{
    using JalvaTec.Connector.Settings;
    using JalvaTec.Connector.Settings.Main;
    using JalvaTec.Connector.Settings.Util;
    using JalvaTec.eForms.Services.Business.Department;
    using JalvaTec.eForms.VO;
    using JalvaTec.eForms.VO.Department;
    using System;
    using System.Data;
    using System.Windows.Forms;

    public class DepartmentControl : UserControl
    {
        /// <summary>
        /// Department service from the connector factory, used for loading, fetching by id and
        /// saving.
        /// </summary>
        private IDepartmentService _service;
        private System.ComponentModel.IContainer components;
        private DataSet dsDepartment;
        private DataTable dtDepartment;
        private DataColumn dataColumn1;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl1;
        private Infragistics.Win.UltraWinGrid.UltraGrid departmentGrid;
        private DataColumn dataColumn2;

        public DepartmentControl()
        {
            this.InitializeComponent();
            // The service must be resolved before RefreshAll, because RefreshAll calls it straight
            // away.
            _service = (IDepartmentService)ConnectorMain.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.DepartmentService);
            this.RefreshAll();
            this.departmentGrid.DisplayLayout.MaxRowScrollRegions = 1;
        }

        internal void RefreshAll()
        {
            // Clearing first keeps repeated refreshes from adding duplicate rows, since the grid
            // is bound to this table.
            this.dtDepartment.Rows.Clear();
            var departments = _service.GetAllDepartments();
            // A null result leaves the table empty, and the grid settings are still applied.
            if (departments != null)
            {
                foreach (var department in departments)
                {
                    // The value order follows the table's columns: the department's Id goes to
                    // "id", and Nome goes to "name".
                    dtDepartment.Rows.Add(new object[] { department.Id, department.Nome });
                }
            }

            // Global grid settings are applied again after each reload.
            Utility.SetGlobalGridProperties(this.departmentGrid);
        }

        internal DepartmentVO SelectedDepartment()
        {
            var row = Utility.RowsSelecteds(this.departmentGrid);
            if (row.Count == 0)
            {
                return null;
            }

            // Only the first selected row is used; the grid allows a single row selection.
            var gridUltraRow = (Infragistics.Win.UltraWinGrid.UltraGridRow)row[0];
            if (gridUltraRow.Cells == null)
            {
                return null;
            }

            // The "id" column is typed as int in the designer, so the conversion does not change
            // the stored value.
            var id = Convert.ToInt32(gridUltraRow.Cells["id"].Value);
            // The department is fetched again by id rather than built from the row, so the caller
            // gets the service's current record.
            return _service.GetDepartmentById(id);
        }

        private void departmentGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double click only has an effect when the control is hosted in MainForm.
            if (this.ParentForm is MainForm)
            {
                DepartmentVO departmentVO = this.SelectedDepartment();
                if (departmentVO != null)
                {
                    var dep = new DepartmentDialog { Department = departmentVO };
                    if (dep.ShowDialog(this) == DialogResult.OK)
                    {
                        // The record is saved and the grid reloaded only after the dialog returns
                        // OK.
                        _service.SetDepartment(departmentVO);
                        RefreshAll();
                    }
                }
            }
        }
        #region Designer Generated Code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
         protected override void Dispose( bool disposing )
         {
             if ( disposing && components != null )
             {
                 components.Dispose();
             }
             base.Dispose( disposing );
         }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() 
        { 
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtDepartment", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            this.dsDepartment = new System.Data.DataSet();
            this.dtDepartment = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.ultraExplorerBarContainerControl1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.departmentGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            ((System.ComponentModel.ISupportInitialize)(this.dsDepartment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDepartment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.departmentGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // dsDepartment
            // 
            this.dsDepartment.DataSetName = "NewDataSet";
            this.dsDepartment.Tables.AddRange(new System.Data.DataTable[] {
            this.dtDepartment});
            // 
            // dtDepartment
            // 
            this.dtDepartment.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2});
            this.dtDepartment.TableName = "dtDepartment";
            // 
            // dataColumn1
            // 
            this.dataColumn1.Caption = "Id";
            this.dataColumn1.ColumnName = "id";
            this.dataColumn1.DataType = typeof(int);
            // 
            // dataColumn2
            // 
            this.dataColumn2.Caption = "Nome";
            this.dataColumn2.ColumnName = "name";
            // 
            // ultraExplorerBarContainerControl1
            // 
            this.ultraExplorerBarContainerControl1.Location = new System.Drawing.Point(1, 26);
            this.ultraExplorerBarContainerControl1.Name = "ultraExplorerBarContainerControl1";
            this.ultraExplorerBarContainerControl1.Size = new System.Drawing.Size(728, 309);
            this.ultraExplorerBarContainerControl1.TabIndex = 0;
            // 
            // departmentGrid
            // 
            this.departmentGrid.DataMember = "dtDepartment";
            this.departmentGrid.DataSource = this.dsDepartment;
            this.departmentGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            appearance1.TextHAlignAsString = "Left";
            ultraGridColumn1.Header.Appearance = appearance1;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 78;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 631;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
            this.departmentGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.departmentGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.departmentGrid.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.departmentGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.departmentGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.departmentGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.departmentGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.departmentGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.departmentGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.departmentGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.departmentGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.departmentGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.departmentGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.departmentGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.departmentGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.departmentGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.departmentGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.departmentGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.departmentGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.departmentGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.departmentGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
            this.departmentGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.departmentGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.departmentGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.departmentGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.departmentGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.departmentGrid.DisplayLayout.Override.SpecialRowSeparator = Infragistics.Win.UltraWinGrid.SpecialRowSeparator.None;
            this.departmentGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.departmentGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.departmentGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.departmentGrid.Location = new System.Drawing.Point(0, 0);
            this.departmentGrid.Name = "departmentGrid";
            this.departmentGrid.Size = new System.Drawing.Size(730, 372);
            this.departmentGrid.TabIndex = 3;
            this.departmentGrid.Text = "ultraGrid1";
            this.departmentGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.departmentGrid_MouseDoubleClick);
            // 
            // DepartmentControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.departmentGrid);
            this.Name = "DepartmentControl";
            this.Size = new System.Drawing.Size(730, 372);
            ((System.ComponentModel.ISupportInitialize)(this.dsDepartment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDepartment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.departmentGrid)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}

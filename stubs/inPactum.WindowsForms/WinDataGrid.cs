// Stand-in for the inPactum.WindowsForms library (WinDataGrid helpers and column styles for the WinForms DataGrid), not served:
// table/column styles over System.Windows.Forms.DataGrid, the combo column hosting a ComboBox in the grid.
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace inPactum.WindowsForms.Controls
{
    internal static class ControlsNamespace { }
}

namespace inPactum.WindowsForms.Controls.DataGrid.WinDataGrid
{
    /// <summary>Helpers that give a DataGrid its table style, columns and current cell.</summary>
    public class WinDataGrid
    {
        public static void ClearTableStyles(ref System.Windows.Forms.DataGrid grid) => grid.TableStyles.Clear();

        public static DataGridTableStyle GetTableStyle(ref DataTable table) => new DataGridTableStyle { MappingName = table.TableName };

        public static void AddColumn(ref DataGridTableStyle style, DataGridColumnStyle column) => style.GridColumnStyles.Add(column);

        public static void SetGridStyle(ref System.Windows.Forms.DataGrid grid, ref DataTable table, ref DataGridTableStyle style)
        {
            style.MappingName = table.TableName;
            grid.TableStyles.Add(style);
            grid.DataSource = table;
        }

        /// <summary>No new-row line: the grid's view refuses new rows.</summary>
        public static void DisableAddNew(ref System.Windows.Forms.DataGrid grid, ref Form form)
        {
            var cm = (CurrencyManager)form.BindingContext[grid.DataSource, grid.DataMember];
            if (cm.List is DataView view) view.AllowNew = false;
        }

        /// <summary>The current row's index; the clicked cell's value and a filter naming that row come back through the refs.</summary>
        public static int GetClickedCellAndRow(ref DataTable source, ref System.Windows.Forms.DataGrid grid, ref string filter, ref object clickedCell, bool selectRow)
        {
            var cell = grid.CurrentCell;
            int row = cell.RowNumber;
            if (row >= 0 && row < source.DefaultView.Count)
            {
                clickedCell = grid[cell];
                var col = source.Columns[0];
                filter = col.ColumnName + "='" + Convert.ToString(source.DefaultView[row][0]).Replace("'", "''") + "'";
                if (selectRow) grid.Select(row);
            }
            return row;
        }

        public class WinDataGridTextBoxStyle : DataGridTextBoxColumn
        {
            public WinDataGridTextBoxStyle(string mappingName, int width, HorizontalAlignment alignment, bool readOnly, string headerText, string nullText, string format)
            {
                MappingName = mappingName; Width = width; Alignment = alignment; ReadOnly = readOnly; HeaderText = headerText; NullText = nullText;
                // "N": numbers only
                if (format == "N") TextBox.KeyPress += (s, e) => { if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar)) e.Handled = true; };
                else if (!string.IsNullOrEmpty(format)) Format = format;
            }
        }

        /// <summary>A text column that edits through a ComboBox of the given items.</summary>
        public class WinDataGridComboBoxStyle : DataGridTextBoxColumn
        {
            public ComboBox cgCombo;
            CurrencyManager source;
            int row;
            bool editing;

            public WinDataGridComboBoxStyle(string mappingName, int width, HorizontalAlignment alignment, string headerText, string nullText, IList items, ComboBoxStyle style)
            {
                MappingName = mappingName; Width = width; Alignment = alignment; HeaderText = headerText; NullText = nullText;
                cgCombo = new ComboBox { DropDownStyle = style, Visible = false };
                foreach (var i in items) cgCombo.Items.Add(i);
                cgCombo.SelectionChangeCommitted += (s, e) => Commit();
                cgCombo.Leave += (s, e) => { Commit(); cgCombo.Visible = false; };
            }

            void Commit()
            {
                if (!editing || source == null) return;
                editing = false;
                SetColumnValueAtRow(source, row, cgCombo.Text);
                editing = true;
            }

            protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string displayText, bool cellIsVisible)
            {
                base.Edit(source, rowNum, bounds, readOnly, displayText, cellIsVisible);
                if (readOnly || !cellIsVisible) return;
                this.source = source;
                row = rowNum;
                if (cgCombo.Parent != DataGridTableStyle.DataGrid) DataGridTableStyle.DataGrid.Controls.Add(cgCombo);
                TextBox.Visible = false;
                editing = false;
                cgCombo.Bounds = bounds;
                cgCombo.Text = Convert.ToString(GetColumnValueAtRow(source, rowNum));
                cgCombo.Visible = true;
                cgCombo.BringToFront();
                cgCombo.Focus();
                editing = true;
            }

            protected override bool Commit(CurrencyManager dataSource, int rowNum)
            {
                if (cgCombo.Visible && editing) { SetColumnValueAtRow(dataSource, rowNum, cgCombo.Text); cgCombo.Visible = false; }
                return base.Commit(dataSource, rowNum);
            }
        }

        public class WinDataGridCheckBoxStyle : DataGridBoolColumn
        {
            public WinDataGridCheckBoxStyle(string mappingName, int width, HorizontalAlignment alignment, bool readOnly, string headerText, string nullText, bool allowNull, object trueValue, object falseValue, object nullValue)
            {
                MappingName = mappingName; Width = width; Alignment = alignment; ReadOnly = readOnly; HeaderText = headerText; NullText = nullText;
                AllowNull = allowNull; TrueValue = trueValue; FalseValue = falseValue; NullValue = nullValue;
            }
        }
    }

    public class WinDataGridTextBoxStyle : WinDataGrid.WinDataGridTextBoxStyle
    {
        public WinDataGridTextBoxStyle(string mappingName, int width, HorizontalAlignment alignment, bool readOnly, string headerText, string nullText, string format)
            : base(mappingName, width, alignment, readOnly, headerText, nullText, format) { }
    }

    public class WinDataGridComboBoxStyle : WinDataGrid.WinDataGridComboBoxStyle
    {
        public WinDataGridComboBoxStyle(string mappingName, int width, HorizontalAlignment alignment, string headerText, string nullText, IList items, ComboBoxStyle style)
            : base(mappingName, width, alignment, headerText, nullText, items, style) { }
    }

    public class WinDataGridCheckBoxStyle : WinDataGrid.WinDataGridCheckBoxStyle
    {
        public WinDataGridCheckBoxStyle(string mappingName, int width, HorizontalAlignment alignment, bool readOnly, string headerText, string nullText, bool allowNull, object trueValue, object falseValue, object nullValue)
            : base(mappingName, width, alignment, readOnly, headerText, nullText, allowNull, trueValue, falseValue, nullValue) { }
    }
}

// Stand-in for Telerik.WinControls (RadGridView and its columns, rows, templates, themes), not served:
// RadGridView is a DataGridView; Telerik columns are DataGridView columns with the Telerik property names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Telerik.WinControls
{
    public enum RadGridViewBeginEditMode { BeginEditOnKeystroke, BeginEditOnKeystrokeOrF2, BeginEditOnEnter, BeginEditProgrammatically }
    public enum RadDropDownStyle { DropDown, DropDownList }
    public class RadThemeComponentBase : Component { public string ThemeName { get; protected set; } }
}

namespace Telerik.WinControls.Themes
{
    public class VisualStudio2012LightTheme : RadThemeComponentBase { public VisualStudio2012LightTheme() { ThemeName = "VisualStudio2012Light"; } }
}

namespace Telerik.WinControls.UI.Docking { internal class DockingNamespace { } }

namespace Telerik.WinControls.UI
{
    public class GridViewDataColumn : DataGridViewColumn
    {
        public GridViewDataColumn() : base(new DataGridViewTextBoxCell()) { }
        protected GridViewDataColumn(DataGridViewCell template) : base(template) { }
        public string FieldName { get => DataPropertyName; set { DataPropertyName = value; if (string.IsNullOrEmpty(Name)) Name = value; } }
        public bool IsVisible { get => Visible; set => Visible = value; }
        /// <summary>
        /// AllowGroup, AllowHide, EnableExpressionEditor and MaxLength are only stored here and
        /// change nothing on the column. In Telerik, they decide whether the user can group by the
        /// column or hide it, whether it offers the expression editor, and how much text its editor
        /// takes.
        /// </summary>
        public bool AllowGroup { get; set; }
        public bool AllowHide { get; set; }
        /// <summary>
        /// AllowSort is only stored and never changes the column's SortMode. In Telerik, false
        /// stops the user sorting by the column.
        /// </summary>
        public bool AllowSort { get; set; } = true;
        public bool EnableExpressionEditor { get; set; }
        /// <summary>
        /// No column chooser exists here, so this value is only stored. In Telerik, false keeps the
        /// column out of the chooser.
        /// </summary>
        public bool VisibleInColumnChooser { get; set; } = true;
        public int MaxLength { get; set; }
        public object Tag2 { get; set; }
        public override object Clone()
        {
            var c = (GridViewDataColumn)base.Clone();
            c.AllowGroup = AllowGroup; c.AllowHide = AllowHide; c.EnableExpressionEditor = EnableExpressionEditor; c.MaxLength = MaxLength;
            return c;
        }
    }

    public class GridViewTextBoxColumn : GridViewDataColumn
    {
        public GridViewTextBoxColumn() : base(new DataGridViewTextBoxCell()) { }
        public GridViewTextBoxColumn(string fieldName) : this() { FieldName = fieldName; }
    }

    public class GridViewImageColumn : GridViewDataColumn
    {
        public GridViewImageColumn() : base(new DataGridViewImageCell()) { }
    }

    /// <summary>A drop-down column: the list, value and display members go to its cells.</summary>
    public class GridViewComboBoxColumn : GridViewDataColumn
    {
        public GridViewComboBoxColumn() : base(new DataGridViewComboBoxCell { FlatStyle = FlatStyle.Flat }) { }
        DataGridViewComboBoxCell Template => (DataGridViewComboBoxCell)CellTemplate;
        public object DataSource { get => Template.DataSource; set { Template.DataSource = value; Refresh(); } }
        public string ValueMember { get => Template.ValueMember; set { Template.ValueMember = value; Refresh(); } }
        public string DisplayMember { get => Template.DisplayMember; set { Template.DisplayMember = value; Refresh(); } }
        /// <summary>
        /// DropDownStyle and AutoCompleteMode are only stored and never reach the cells. In
        /// Telerik, they set whether the editor accepts typed text or only the list's items, and
        /// how it completes typed text.
        /// </summary>
        public RadDropDownStyle DropDownStyle { get; set; }
        public AutoCompleteMode AutoCompleteMode { get; set; }
        void Refresh()
        {
            if (DataGridView == null) return;
            foreach (DataGridViewRow r in DataGridView.Rows)
                if (r.Cells[Index] is DataGridViewComboBoxCell c) { c.DataSource = Template.DataSource; c.ValueMember = Template.ValueMember; c.DisplayMember = Template.DisplayMember; }
        }
    }

    public class TableViewDefinition { }

    public class GridTableElement
    {
        readonly DataGridView grid;
        internal GridTableElement(DataGridView grid) { this.grid = grid; }
        public int RowHeight { get => grid.RowTemplate.Height; set => grid.RowTemplate.Height = value; }
    }

    public class GridViewColumnCollection : IEnumerable<GridViewDataColumn>, IEnumerable
    {
        readonly RadGridView grid;
        internal GridViewColumnCollection(RadGridView grid) { this.grid = grid; }
        DataGridViewColumnCollection Inner => grid.BaseColumns;
        public int Count => Inner.Count;
        public GridViewDataColumn this[int index] => (GridViewDataColumn)Inner[index];
        public GridViewDataColumn this[string name] => Inner.Cast<GridViewDataColumn>().FirstOrDefault(c => c.Name == name);
        public bool Contains(string name) => this[name] != null;
        public GridViewDataColumn[] GetColumnByFieldName(string fieldName) => Inner.Cast<GridViewDataColumn>().Where(c => c.FieldName == fieldName).ToArray();
        public void Add(GridViewDataColumn column) => Inner.Add(column);
        public void AddRange(params GridViewDataColumn[] columns) => Inner.AddRange(columns);
        public IEnumerator<GridViewDataColumn> GetEnumerator() => Inner.Cast<GridViewDataColumn>().ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class GridViewCellInfo
    {
        readonly DataGridViewCell cell;
        internal GridViewCellInfo(DataGridViewCell cell) { this.cell = cell; }
        public object Value { get => cell.Value; set => cell.Value = value; }
        public GridViewDataColumn ColumnInfo => (GridViewDataColumn)cell.OwningColumn;
        public string ErrorText { get => cell.ErrorText; set => cell.ErrorText = value; }
        public bool ReadOnly { get => cell.ReadOnly; set => cell.ReadOnly = value; }
    }

    public class GridViewCellInfoCollection
    {
        readonly DataGridViewRow row;
        internal GridViewCellInfoCollection(DataGridViewRow row) { this.row = row; }
        public GridViewCellInfo this[int index] => new GridViewCellInfo(row.Cells[index]);
        public GridViewCellInfo this[string name]
        {
            get
            {
                foreach (DataGridViewCell c in row.Cells) if (c.OwningColumn.Name == name || c.OwningColumn.DataPropertyName == name) return new GridViewCellInfo(c);
                throw new ArgumentException("No column named " + name);
            }
        }
        public int Count => row.Cells.Count;
    }

    public class GridViewRowInfo
    {
        internal readonly DataGridViewRow Row;
        internal GridViewRowInfo(DataGridViewRow row) { Row = row; }
        public GridViewCellInfoCollection Cells => new GridViewCellInfoCollection(Row);
        public int Index => Row.Index;
        public object DataBoundItem => Row.DataBoundItem;
        public bool IsSelected { get => Row.Selected; set => Row.Selected = value; }
        public bool IsCurrent => Row.DataGridView?.CurrentRow == Row;
        public bool IsVisible { get => Row.Visible; set => Row.Visible = value; }
        public object Tag { get => Row.Tag; set => Row.Tag = value; }
        public void Delete() { if (Row.DataGridView != null && !Row.IsNewRow) Row.DataGridView.Rows.Remove(Row); }
        public override bool Equals(object obj) => obj is GridViewRowInfo o && o.Row == Row;
        public override int GetHashCode() => Row.GetHashCode();
    }

    public class GridViewRowCollection : IEnumerable<GridViewRowInfo>, IEnumerable
    {
        readonly RadGridView grid;
        internal GridViewRowCollection(RadGridView grid) { this.grid = grid; }
        DataGridViewRowCollection Inner => grid.BaseRows;
        IEnumerable<DataGridViewRow> Data => Inner.Cast<DataGridViewRow>().Where(r => !r.IsNewRow);
        public int Count => Data.Count();
        public GridViewRowInfo this[int index] => new GridViewRowInfo(Inner[index]);
        public GridViewRowInfo Add(params object[] values) { int i = Inner.Add(values); return new GridViewRowInfo(Inner[i]); }
        public GridViewRowInfo AddNew() { int i = Inner.Add(); return new GridViewRowInfo(Inner[i]); }
        public void RemoveAt(int index) => Inner.RemoveAt(index);
        public int IndexOf(GridViewRowInfo row) => row == null ? -1 : row.Row.Index;
        public void Remove(GridViewRowInfo row) => Inner.Remove(row.Row);
        public void Clear() { if (grid.DataSource == null) Inner.Clear(); }
        public IEnumerator<GridViewRowInfo> GetEnumerator() => Data.Select(r => new GridViewRowInfo(r)).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The grid's template: the column list and the add/delete/grouping switches.</summary>
    public class GridViewTemplate : ISupportInitialize
    {
        readonly RadGridView grid;
        internal GridViewTemplate(RadGridView grid) { this.grid = grid; }
        public GridViewColumnCollection Columns => grid.Columns;
        public bool AllowAddNewRow { get => grid.AllowUserToAddRows; set => grid.AllowUserToAddRows = value; }
        public bool AllowDeleteRow { get => grid.AllowUserToDeleteRows; set => grid.AllowUserToDeleteRows = value; }
        public bool AllowEditRow { get => !grid.ReadOnly; set => grid.ReadOnly = !value; }
        /// <summary>
        /// These switches and ViewDefinition are only stored and change nothing on the grid. In
        /// Telerik, they turn grouping, sorting and the filter row on or off, show the group panel
        /// and set the grid's layout.
        /// </summary>
        public bool EnableGrouping { get; set; }
        public bool EnableSorting { get; set; } = true;
        public bool EnableFiltering { get; set; }
        public bool ShowGroupPanel { get; set; }
        public TableViewDefinition ViewDefinition { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class GridNavigator
    {
        readonly RadGridView grid;
        internal GridNavigator(RadGridView grid) { this.grid = grid; }
        /// <summary>Makes the cell at this row and column current.</summary>
        public bool Select(GridViewRowInfo row, GridViewDataColumn column)
        {
            if (row == null || column == null || !column.Visible) return false;
            grid.CurrentCell = row.Row.Cells[column.Index];
            return true;
        }
    }

    public class GridViewCellEventArgs : EventArgs
    {
        public GridViewCellEventArgs(GridViewRowInfo row, GridViewDataColumn column, object value) { Row = row; Column = column; Value = value; }
        public GridViewRowInfo Row { get; }
        public GridViewDataColumn Column { get; }
        public object Value { get; }
        public int RowIndex => Row?.Index ?? -1;
        public int ColumnIndex => Column?.Index ?? -1;
        public Control ActiveEditor { get; set; }
    }
    public delegate void GridViewCellEventHandler(object sender, GridViewCellEventArgs e);

    public class CellValidatedEventArgs : GridViewCellEventArgs
    {
        public CellValidatedEventArgs(GridViewRowInfo row, GridViewDataColumn column, object value) : base(row, column, value) { }
    }
    public delegate void CellValidatedEventHandler(object sender, CellValidatedEventArgs e);

    public class RadGridView : DataGridView
    {
        public RadGridView()
        {
            Columns = new GridViewColumnCollection(this);
            Rows = new GridViewRowCollection(this);
            MasterTemplate = new GridViewTemplate(this);
            GridNavigator = new GridNavigator(this);
            AutoGenerateColumns = false;
            DataError += (s, e) => e.ThrowException = false;
            base.CellValueChanged += (s, e) => { if (e.RowIndex >= 0 && e.ColumnIndex >= 0) CellValueChanged?.Invoke(this, Args(e.RowIndex, e.ColumnIndex)); };
            base.CellValidated += (s, e) => { if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && e.RowIndex < BaseRows.Count) CellValidated?.Invoke(this, new CellValidatedEventArgs(new GridViewRowInfo(BaseRows[e.RowIndex]), (GridViewDataColumn)BaseColumns[e.ColumnIndex], BaseRows[e.RowIndex].Cells[e.ColumnIndex].Value)); };
            EditingControlShowing += (s, e) =>
            {
                if (CurrentCell == null) return;
                var a = Args(CurrentCell.RowIndex, CurrentCell.ColumnIndex);
                a.ActiveEditor = e.Control;
                CellEditorInitialized?.Invoke(this, a);
            };
            CurrentCellDirtyStateChanged += (s, e) => { if (CurrentCell is DataGridViewComboBoxCell || CurrentCell is DataGridViewCheckBoxCell) CommitEdit(DataGridViewDataErrorContexts.Commit); };
        }
        GridViewCellEventArgs Args(int row, int col) => new GridViewCellEventArgs(new GridViewRowInfo(BaseRows[row]), (GridViewDataColumn)BaseColumns[col], BaseRows[row].Cells[col].Value);
        internal DataGridViewColumnCollection BaseColumns => base.Columns;
        internal DataGridViewRowCollection BaseRows => base.Rows;
        public new GridViewColumnCollection Columns { get; }
        public new GridViewRowCollection Rows { get; }
        public GridViewTemplate MasterTemplate { get; }
        public GridNavigator GridNavigator { get; }
        /// <summary>
        /// ThemeName is only stored here. In Telerik, setting it restyles the grid with the named
        /// theme.
        /// </summary>
        public string ThemeName { get; set; }
        public GridTableElement TableElement => new GridTableElement(this);
        public new GridViewRowInfo CurrentRow => base.CurrentRow == null ? null : new GridViewRowInfo(base.CurrentRow);
        public bool BeginEdit() => BeginEdit(true);
        /// <summary>
        /// The getter gives BeginEditOnKeystroke for every mode but BeginEditOnEnter, so
        /// BeginEditProgrammatically set here reads back as BeginEditOnKeystroke. Telerik's
        /// property gives back the value that was set.
        /// </summary>
        public RadGridViewBeginEditMode BeginEditMode
        {
            get => EditMode == DataGridViewEditMode.EditOnEnter ? RadGridViewBeginEditMode.BeginEditOnEnter : RadGridViewBeginEditMode.BeginEditOnKeystroke;
            set => EditMode = value == RadGridViewBeginEditMode.BeginEditOnEnter ? DataGridViewEditMode.EditOnEnter : value == RadGridViewBeginEditMode.BeginEditProgrammatically ? DataGridViewEditMode.EditProgrammatically : DataGridViewEditMode.EditOnKeystrokeOrF2;
        }
        public new event GridViewCellEventHandler CellValueChanged;
        public new event CellValidatedEventHandler CellValidated;
        public event GridViewCellEventHandler CellEditorInitialized;
    }
}

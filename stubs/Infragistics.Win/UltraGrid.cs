// Stand-in for Infragistics.Win.UltraWinGrid.UltraGrid and UltraCombo with their events, not served:
// UltraGrid is a DataGridView (bound through DataSource, layout applied to the generated columns);
// UltraCombo is a ComboBox over the same list with value/display members.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public class InitializeLayoutEventArgs : EventArgs
    {
        public InitializeLayoutEventArgs(UltraGridLayout layout) { Layout = layout; }
        public UltraGridLayout Layout { get; }
    }
    public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);

    public class InitializeRowEventArgs : EventArgs
    {
        public InitializeRowEventArgs(UltraGridRow row, bool reInitialize) { Row = row; ReInitialize = reInitialize; }
        public UltraGridRow Row { get; }
        public bool ReInitialize { get; }
    }
    public delegate void InitializeRowEventHandler(object sender, InitializeRowEventArgs e);

    public class AfterSelectChangeEventArgs : EventArgs
    {
        public AfterSelectChangeEventArgs(Type type) { Type = type; }
        public Type Type { get; }
    }
    public delegate void AfterSelectChangeEventHandler(object sender, AfterSelectChangeEventArgs e);

    public class BeforeSelectChangeEventArgs : CancelEventArgs
    {
        public BeforeSelectChangeEventArgs(Type type) { Type = type; }
        public Type Type { get; }
    }
    public delegate void BeforeSelectChangeEventHandler(object sender, BeforeSelectChangeEventArgs e);

    public class DoubleClickRowEventArgs : EventArgs
    {
        public DoubleClickRowEventArgs(UltraGridRow row, RowArea area) { Row = row; RowArea = area; }
        public UltraGridRow Row { get; }
        public RowArea RowArea { get; }
    }
    public delegate void DoubleClickRowEventHandler(object sender, DoubleClickRowEventArgs e);

    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(UltraGridCell cell) { Cell = cell; }
        public UltraGridCell Cell { get; }
    }
    public delegate void CellEventHandler(object sender, CellEventArgs e);

    public class CancelableCellEventArgs : CancelEventArgs
    {
        public CancelableCellEventArgs(UltraGridCell cell) { Cell = cell; }
        public UltraGridCell Cell { get; }
    }
    public delegate void CancelableCellEventHandler(object sender, CancelableCellEventArgs e);

    public class ClickCellEventArgs : EventArgs
    {
        public ClickCellEventArgs(UltraGridCell cell) { Cell = cell; }
        public UltraGridCell Cell { get; }
    }
    public delegate void ClickCellEventHandler(object sender, ClickCellEventArgs e);

    public class DoubleClickCellEventArgs : EventArgs
    {
        public DoubleClickCellEventArgs(UltraGridCell cell) { Cell = cell; }
        public UltraGridCell Cell { get; }
    }
    public delegate void DoubleClickCellEventHandler(object sender, DoubleClickCellEventArgs e);

    public class BeforeCellUpdateEventArgs : CancelEventArgs
    {
        public BeforeCellUpdateEventArgs(UltraGridCell cell, object newValue) { Cell = cell; NewValue = newValue; }
        public UltraGridCell Cell { get; }
        public object NewValue { get; }
    }
    public delegate void BeforeCellUpdateEventHandler(object sender, BeforeCellUpdateEventArgs e);

    public class RowEventArgs : EventArgs
    {
        public RowEventArgs(UltraGridRow row) { Row = row; }
        public UltraGridRow Row { get; }
    }
    public delegate void RowEventHandler(object sender, RowEventArgs e);

    public class CancelableRowEventArgs : CancelEventArgs
    {
        public CancelableRowEventArgs(UltraGridRow row) { Row = row; }
        public UltraGridRow Row { get; }
    }
    public delegate void CancelableRowEventHandler(object sender, CancelableRowEventArgs e);

    public class BeforeRowsDeletedEventArgs : CancelEventArgs
    {
        public BeforeRowsDeletedEventArgs(UltraGridRow[] rows, bool displayPromptMsg) { Rows = rows; DisplayPromptMsg = displayPromptMsg; }
        public UltraGridRow[] Rows { get; }
        public bool DisplayPromptMsg { get; set; }
    }
    public delegate void BeforeRowsDeletedEventHandler(object sender, BeforeRowsDeletedEventArgs e);

    public class RowSelectedEventArgs : EventArgs
    {
        public RowSelectedEventArgs(UltraGridRow row) { Row = row; }
        public UltraGridRow Row { get; }
    }
    public delegate void RowSelectedEventHandler(object sender, RowSelectedEventArgs e);

    public class AfterHeaderCheckStateChangedEventArgs : EventArgs
    {
        public AfterHeaderCheckStateChangedEventArgs(UltraGridColumn column, RowsCollection rows) { Column = column; Rows = rows; }
        public UltraGridColumn Column { get; }
        public RowsCollection Rows { get; }
    }
    public delegate void AfterHeaderCheckStateChangedEventHandler(object sender, AfterHeaderCheckStateChangedEventArgs e);

    public class UltraGrid : DataGridView, UltraGridBase
    {
        readonly Dictionary<DataGridViewRow, UltraGridRow> wrappers = new Dictionary<DataGridViewRow, UltraGridRow>();
        bool layoutRaised;

        public UltraGrid()
        {
            DisplayLayout = new UltraGridLayout(this);
            Rows = new RowsCollection(this);
            Selected = new Selected(this);
            AutoGenerateColumns = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            RowHeadersVisible = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            MultiSelect = false;
            BackgroundColor = System.Drawing.SystemColors.Window;
            DisplayLayout.Override.Changed += (s, e) => ApplyOverride();
            DataBindingComplete += (s, e) => OnBound();
            // AfterSelectChange always reports typeof(UltraGridRow), even when cells are what
            // changed; the real UltraGrid passes the type of the items whose selection changed,
            // such as rows, cells or columns.
            SelectionChanged += (s, e) => AfterSelectChange?.Invoke(this, new AfterSelectChangeEventArgs(typeof(UltraGridRow)));
            CellDoubleClick += (s, e) =>
            {
                if (e.RowIndex < 0) return;
                var row = Wrap(base.Rows[e.RowIndex]);
                DoubleClickRow?.Invoke(this, new DoubleClickRowEventArgs(row, e.ColumnIndex < 0 ? RowArea.RowSelector : RowArea.Cells));
                if (e.ColumnIndex >= 0) DoubleClickCell?.Invoke(this, new DoubleClickCellEventArgs(CellAt(e.RowIndex, e.ColumnIndex)));
            };
            CellClick += (s, e) => { if (e.RowIndex >= 0 && e.ColumnIndex >= 0) ClickCell?.Invoke(this, new ClickCellEventArgs(CellAt(e.RowIndex, e.ColumnIndex))); };
            CellContentClick += (s, e) => { if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && Columns[e.ColumnIndex] is DataGridViewButtonColumn) ClickCellButton?.Invoke(this, new CellEventArgs(CellAt(e.RowIndex, e.ColumnIndex))); };
            CurrentCellDirtyStateChanged += (s, e) =>
            {
                if (CurrentCell == null || !IsCurrentCellDirty) return;
                if (CurrentCell is DataGridViewCheckBoxCell || CurrentCell is DataGridViewComboBoxCell) CommitEdit(DataGridViewDataErrorContexts.Commit);
                var changed = CellAt(CurrentCell.RowIndex, CurrentCell.ColumnIndex);
                CellChange?.Invoke(this, new CellEventArgs(changed));
                changed.Column.Editor.RaiseValueChanged(CurrentCell.EditedFormattedValue);
            };
            CellValidating += (s, e) =>
            {
                if (BeforeCellUpdate == null || e.RowIndex < 0 || !IsCurrentCellDirty) return;
                var args = new BeforeCellUpdateEventArgs(CellAt(e.RowIndex, e.ColumnIndex), e.FormattedValue);
                BeforeCellUpdate(this, args);
                if (args.Cancel) { e.Cancel = true; CancelEdit(); }
            };
            CellValueChanged += (s, e) => { if (e.RowIndex >= 0 && e.ColumnIndex >= 0) AfterCellUpdate?.Invoke(this, new CellEventArgs(CellAt(e.RowIndex, e.ColumnIndex))); };
            CellBeginEdit += (s, e) =>
            {
                if (BeforeEnterEditMode == null) return;
                var args = new CancelEventArgs();
                BeforeEnterEditMode(this, args);
                e.Cancel = args.Cancel;
            };
            CellEndEdit += (s, e) => AfterExitEditMode?.Invoke(this, EventArgs.Empty);
            RowEnter += (s, e) => { if (e.RowIndex >= 0) BeginInvokeSafe(() => AfterRowActivate?.Invoke(this, EventArgs.Empty)); };
            RowValidated += (s, e) => { if (e.RowIndex >= 0 && e.RowIndex < base.Rows.Count) AfterRowUpdate?.Invoke(this, new RowEventArgs(Wrap(base.Rows[e.RowIndex]))); };
            UserDeletingRow += (s, e) =>
            {
                if (BeforeRowsDeleted == null) return;
                var args = new BeforeRowsDeletedEventArgs(new[] { Wrap(e.Row) }, true);
                BeforeRowsDeleted(this, args);
                e.Cancel = args.Cancel || (args.DisplayPromptMsg && MessageBox.Show("Delete the selected row?", Text, MessageBoxButtons.YesNo) != DialogResult.Yes);
            };
            DataError += (s, e) => { e.ThrowException = false; };
            // Every column-header click raises AfterHeaderCheckStateChanged, whether or not the
            // column has a header check box; the real UltraGrid raises it only when a header check
            // box changes state.
            ColumnHeaderMouseClick += (s, e) => AfterHeaderCheckStateChanged?.Invoke(this, new AfterHeaderCheckStateChangedEventArgs(ColumnFor(Columns[e.ColumnIndex]), Rows));
        }

        void BeginInvokeSafe(Action a) { if (IsHandleCreated) BeginInvoke(a); else a(); }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UltraGridLayout DisplayLayout { get; }
        public new RowsCollection Rows { get; }
        public Selected Selected { get; }
        public bool IsBound => DataSource != null;
        /// <summary>
        /// Nothing in this stub reads UpdateMode, so edits are committed as the DataGridView
        /// commits them; in the real UltraGrid this setting chooses when cell changes are written
        /// to the data source.
        /// </summary>
        public UpdateMode UpdateMode { get; set; }
        public bool UseAppStyling { get; set; }
        public bool UseOsThemes { get; set; }
        public bool UseFlatMode { get; set; }
        public bool SyncWithCurrencyManager { get; set; }
        public DefaultableBoolean SupportThemes { get; set; }
        public new UIElementBorderStyle BorderStyle { get; set; }
        public bool ExitEditModeOnLeave { get; set; } = true;
        int updateDepth;
        /// <summary>Holds painting until the matching EndUpdate.</summary>
        public void BeginUpdate() { if (updateDepth++ == 0) SuspendLayout(); }
        public void EndUpdate() { if (updateDepth > 0 && --updateDepth == 0) { ResumeLayout(); Invalidate(); } }
        public void BeginInit() { ((ISupportInitialize)this).BeginInit(); }
        public void EndInit() { ((ISupportInitialize)this).EndInit(); }

        // a data set still initialising, held until its EndInit
        object pendingSource;
        public new object DataSource
        {
            get => base.DataSource;
            set
            {
                // Designer code binds between the data set's BeginInit and EndInit, while its tables are held back: bind at its
                // EndInit (a binding context reaching the grid earlier would ask the set for a member it does not hold yet).
                if (value is DataSet pending && !pending.IsInitialized)
                {
                    pendingSource = value;
                    pending.Initialized -= SourceInitialized;
                    pending.Initialized += SourceInitialized;
                    return;
                }
                pendingSource = null;
                layoutRaised = false;
                wrappers.Clear();
                base.DataSource = null;
                // A data set bound with no member shows its first table, as the UltraGrid does (and UltraCombo here).
                base.DataSource = value is DataSet set && string.IsNullOrEmpty(DataMember) && set.Tables.Count > 0 ? set.Tables[0] : value;
                if (value != null && base.Columns.Count > 0 && !layoutRaised) OnBound();
            }
        }

        void SourceInitialized(object sender, EventArgs e)
        {
            ((DataSet)sender).Initialized -= SourceInitialized;
            if (ReferenceEquals(sender, pendingSource)) DataSource = sender;
        }

        public void SetDataBinding(object dataSource, string dataMember) { DataMember = dataMember ?? ""; DataSource = dataSource; }
        public void DataBind() { var ds = DataSource; DataSource = ds; }
        public void UpdateData() { EndEdit(); BindingContext?[base.DataSource ?? this, DataMember]?.EndCurrentEdit(); }
        public bool PerformAction(UltraGridAction action)
        {
            switch (action)
            {
                case UltraGridAction.ExitEditMode: case UltraGridAction.CommitRow: return EndEdit();
                case UltraGridAction.EnterEditMode: return BeginEdit(true);
                case UltraGridAction.NextRow: if (CurrentRow != null && CurrentRow.Index + 1 < base.Rows.Count) { Wrap(base.Rows[CurrentRow.Index + 1]).Activate(); return true; } return false;
                case UltraGridAction.PrevRow: if (CurrentRow != null && CurrentRow.Index > 0) { Wrap(base.Rows[CurrentRow.Index - 1]).Activate(); return true; } return false;
                case UltraGridAction.DeleteRows: foreach (var r in Selected.Rows.ToList()) r.Delete(); return true;
            }
            return false;
        }
        /// <summary>
        /// Deleting through UltraGridRow.Delete removes rows in code, so the DataGridView raises no
        /// UserDeletingRow and BeforeRowsDeleted is not fired here; the real UltraGrid raises
        /// BeforeRowsDeleted for DeleteSelectedRows as well.
        /// </summary>
        public void DeleteSelectedRows() { foreach (var r in Selected.Rows.ToList()) r.Delete(); }
        public void DeleteSelectedRows(bool displayPrompt) { if (!displayPrompt || MessageBox.Show("Delete the selected rows?", Text, MessageBoxButtons.YesNo) == DialogResult.Yes) DeleteSelectedRows(); }

        public UltraGridRow ActiveRow
        {
            get => CurrentRow != null && CurrentRow.Index >= 0 ? Wrap(CurrentRow) : null;
            set { if (value == null) CurrentCell = null; else value.Activate(); }
        }
        public UltraGridCell ActiveCell
        {
            get => CurrentCell != null ? CellAt(CurrentCell.RowIndex, CurrentCell.ColumnIndex) : null;
            set { if (value == null) CurrentCell = null; else value.Activate(); }
        }

        public event InitializeLayoutEventHandler InitializeLayout;
        public event InitializeRowEventHandler InitializeRow;
        public event AfterSelectChangeEventHandler AfterSelectChange;
        /// <summary>
        /// BeforeSelectChange, AfterCellActivate, CellListSelect, AfterCellListCloseUp and
        /// AfterRowInsert can be subscribed to, but this stub never raises them, unlike the real
        /// UltraGrid, which fires each one for its own action.
        /// </summary>
        public event BeforeSelectChangeEventHandler BeforeSelectChange;
        public event DoubleClickRowEventHandler DoubleClickRow;
        public event DoubleClickCellEventHandler DoubleClickCell;
        public event ClickCellEventHandler ClickCell;
        public event CellEventHandler ClickCellButton;
        public event CellEventHandler CellChange;
        public event CellEventHandler AfterCellUpdate;
        public event CellEventHandler AfterCellActivate;
        public event CellEventHandler CellListSelect;
        public event CellEventHandler AfterCellListCloseUp;
        public event BeforeCellUpdateEventHandler BeforeCellUpdate;
        public event CancelEventHandler BeforeEnterEditMode;
        public event EventHandler AfterExitEditMode;
        public event EventHandler AfterRowActivate;
        public event RowEventHandler AfterRowUpdate;
        public event RowEventHandler AfterRowInsert;
        public event BeforeRowsDeletedEventHandler BeforeRowsDeleted;
        public event AfterHeaderCheckStateChangedEventHandler AfterHeaderCheckStateChanged;

        internal UltraGridRow Wrap(DataGridViewRow r)
        {
            if (!wrappers.TryGetValue(r, out var w)) wrappers[r] = w = new UltraGridRow(this, r);
            return w;
        }
        UltraGridCell CellAt(int row, int col) => Wrap(base.Rows[row]).Cells[ColumnFor(Columns[col])];

        UltraGridColumn ColumnFor(DataGridViewColumn c)
        {
            var band = DisplayLayout.Bands[0];
            var key = string.IsNullOrEmpty(c.DataPropertyName) ? c.Name : c.DataPropertyName;
            var col = band.Columns.FirstOrDefault(x => string.Equals(x.Key, key, StringComparison.OrdinalIgnoreCase));
            if (col == null) { col = new UltraGridColumn(key); band.Columns.Attach(col); }
            col.Bound = c;
            return col;
        }

        public IReadOnlyList<UltraGridRow> CurrentRows() => base.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(Wrap).ToList();

        public DataGridViewColumn FindDgvColumn(string key)
        {
            foreach (DataGridViewColumn c in Columns)
                if (string.Equals(c.DataPropertyName, key, StringComparison.OrdinalIgnoreCase) || string.Equals(c.Name, key, StringComparison.OrdinalIgnoreCase)) return c;
            return null;
        }

        public void AddUnboundColumn(UltraGridColumn column)
        {
            if (FindDgvColumn(column.Key) != null) return;
            DataGridViewColumn c = column.DataType == typeof(bool) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
            c.Name = column.Key;
            c.HeaderText = column.Header.Caption;
            Columns.Add(c);
            column.IsUnbound = true;
            column.Bound = c;
            column.Sync();
        }

        public void RemoveColumn(UltraGridColumn column)
        {
            var c = FindDgvColumn(column.Key);
            if (c != null) Columns.Remove(c);
        }

        public bool IsSelectedListRow(UltraGridRow row) => false;
        public void SelectListRow(UltraGridRow row) { }

        void ApplyOverride()
        {
            var o = DisplayLayout.Override;
            ReadOnly = o.AllowUpdate == DefaultableBoolean.False;
            AllowUserToAddRows = o.AllowAddNew == AllowAddNew.Yes || o.AllowAddNew == AllowAddNew.TemplateOnBottom;
            AllowUserToDeleteRows = o.AllowDelete == DefaultableBoolean.True;
            RowHeadersVisible = o.RowSelectors == DefaultableBoolean.True;
            MultiSelect = o.SelectTypeRow == SelectType.Extended || o.SelectTypeRow == SelectType.ExtendedAutoDrag;
            SelectionMode = o.CellClickAction == CellClickAction.CellSelect || o.CellClickAction == CellClickAction.Edit || o.CellClickAction == CellClickAction.EditAndSelectText
                ? DataGridViewSelectionMode.RowHeaderSelect : DataGridViewSelectionMode.FullRowSelect;
            EditMode = o.CellClickAction == CellClickAction.Edit || o.CellClickAction == CellClickAction.EditAndSelectText ? DataGridViewEditMode.EditOnEnter : DataGridViewEditMode.EditOnKeystrokeOrF2;
        }

        /// <summary>Data arrived: apply the layout to the generated columns, then let the owner adjust it and each row.</summary>
        void OnBound()
        {
            layoutRaised = true;
            wrappers.Clear();
            foreach (DataGridViewColumn c in Columns) ColumnFor(c);
            // the layout's unbound columns the data lacks become unbound columns of the grid, as the control suite keeps them
            foreach (var c in DisplayLayout.Bands[0].Columns.Where(x => x.IsUnbound).ToList()) AddUnboundColumn(c);
            ApplyLayout();
            InitializeLayout?.Invoke(this, new InitializeLayoutEventArgs(DisplayLayout));
            ApplyLayout();
            if (InitializeRow != null)
                foreach (var r in CurrentRows()) InitializeRow(this, new InitializeRowEventArgs(r, false));
            ClearSelection();
        }

        void ApplyLayout()
        {
            ApplyOverride();
            foreach (DataGridViewColumn c in Columns) ColumnFor(c).Sync();
            var autoFit = DisplayLayout.AutoFitStyle;
            AutoSizeColumnsMode = autoFit == AutoFitStyle.ResizeAllColumns ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            if (autoFit == AutoFitStyle.ExtendLastColumn)
            {
                var last = Columns.GetLastColumn(DataGridViewElementStates.Visible, DataGridViewElementStates.None);
                if (last != null) last.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }
            ColumnHeadersVisible = DisplayLayout.Bands[0].ColHeadersVisible;
        }
    }
}

// Stand-in for Infragistics.Win.UltraWinGrid (UltraGrid, UltraCombo and their layout/band/column/row/cell objects), not served:
// UltraGrid is a DataGridView whose layout objects are applied to the bound columns; UltraCombo is a ComboBox over a list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
    public enum GridRowType { DataRow, GroupByRow }
    public enum RowArea { Cells, RowSelector }
    public enum UpdateMode { OnCellChange, OnRowChange, OnCellChangeOrLostFocus, OnRowChangeOrLostFocus, OnUpdate }
    public enum UltraGridAction { NextRow, PrevRow, ExitEditMode, EnterEditMode, CommitRow, DeleteRows }

    public class GroupByBox
    {
        public UIElementBorderStyle BorderStyle { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance BandLabelAppearance { get; set; } = new Appearance();
        public Appearance PromptAppearance { get; set; } = new Appearance();
        public string Prompt { get; set; }
        public bool Hidden { get; set; } = true;
    }

    public class EmptyRowSettings
    {
        public EmptyRowStyle Style { get; set; }
        public bool ShowEmptyRows { get; set; }
    }

    public class UltraGridOverride
    {
        internal event EventHandler Changed;
        T Set<T>(ref T field, T value) { field = value; Changed?.Invoke(this, EventArgs.Empty); return value; }
        AllowAddNew allowAddNew; DefaultableBoolean allowDelete, allowUpdate, rowSelectors; SelectType selectTypeRow; CellClickAction cellClickAction;
        public AllowAddNew AllowAddNew { get => allowAddNew; set => Set(ref allowAddNew, value); }
        public DefaultableBoolean AllowDelete { get => allowDelete; set => Set(ref allowDelete, value); }
        public DefaultableBoolean AllowUpdate { get => allowUpdate; set => Set(ref allowUpdate, value); }
        public DefaultableBoolean RowSelectors { get => rowSelectors; set => Set(ref rowSelectors, value); }
        public SelectType SelectTypeRow { get => selectTypeRow; set => Set(ref selectTypeRow, value); }
        public CellClickAction CellClickAction { get => cellClickAction; set => Set(ref cellClickAction, value); }
        public SelectType SelectTypeCell { get; set; }
        public SelectType SelectTypeCol { get; set; }
        public AllowColMoving AllowColMoving { get; set; }
        public AllowColSwapping AllowColSwapping { get; set; }
        public AllowColSizing AllowColSizing { get; set; }
        public DefaultableBoolean AllowGroupBy { get; set; }
        public AllowGroupMoving AllowGroupMoving { get; set; }
        public AllowGroupSwapping AllowGroupSwapping { get; set; }
        public AllowMultiCellOperation AllowMultiCellOperations { get; set; }
        public DefaultableBoolean AllowRowFiltering { get; set; }
        public RowLayoutSizing AllowRowLayoutCellSizing { get; set; }
        public Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing AllowRowLayoutCellSpanSizing { get; set; }
        public Infragistics.Win.Layout.GridBagLayoutAllowMoving AllowRowLayoutColMoving { get; set; }
        public RowLayoutSizing AllowRowLayoutLabelSizing { get; set; }
        public Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing AllowRowLayoutLabelSpanSizing { get; set; }
        public AllowRowSummaries AllowRowSummaries { get; set; }
        public UIElementBorderStyle BorderStyleCell { get; set; }
        public UIElementBorderStyle BorderStyleRow { get; set; }
        public UIElementBorderStyle BorderStyleHeader { get; set; }
        public HeaderClickAction HeaderClickAction { get; set; }
        public HeaderStyle HeaderStyle { get; set; }
        public RowSizing RowSizing { get; set; }
        public RowSelectorHeaderStyle RowSelectorHeaderStyle { get; set; }
        public int CellPadding { get; set; }
        public int DefaultRowHeight { get; set; }
        public int MinRowHeight { get; set; }
        public Appearance ActiveCellAppearance { get; set; } = new Appearance();
        public Appearance ActiveRowAppearance { get; set; } = new Appearance();
        public Appearance CardAreaAppearance { get; set; } = new Appearance();
        public Appearance CellAppearance { get; set; } = new Appearance();
        public Appearance GroupByRowAppearance { get; set; } = new Appearance();
        public Appearance HeaderAppearance { get; set; } = new Appearance();
        public Appearance RowAppearance { get; set; } = new Appearance();
        public Appearance RowAlternateAppearance { get; set; } = new Appearance();
        public Appearance RowSelectorAppearance { get; set; } = new Appearance();
        public Appearance SelectedRowAppearance { get; set; } = new Appearance();
        public Appearance SelectedCellAppearance { get; set; } = new Appearance();
        public Appearance TemplateAddRowAppearance { get; set; } = new Appearance();
        public Appearance SummaryValueAppearance { get; set; } = new Appearance();
        public Appearance FixedHeaderAppearance { get; set; } = new Appearance();
        public SummaryDisplayAreas SummaryDisplayArea { get; set; }
        public SpecialRowSeparator SpecialRowSeparator { get; set; }
        public GroupByRowInitialExpansionState GroupByRowInitialExpansionState { get; set; }
        public TipStyle TipStyleCell { get; set; }
        public TipStyle TipStyleHeader { get; set; }
        public TipStyle TipStyleRowConnector { get; set; }
        public TipStyle TipStyleScroll { get; set; }
        public ButtonDisplayStyle ButtonStyle { get; set; }
        public DefaultableBoolean WrapHeaderText { get; set; }
        public DefaultableBoolean CellMultiLine { get; set; }
        public ColumnSizingArea ColumnSizingArea { get; set; }
        public ShowInkButton ShowInkButton { get; set; }
        public DefaultableBoolean SummaryFooterCaptionVisible { get; set; }
        public SelectType SelectTypeGroupByRow { get; set; }
        public DefaultableBoolean GroupByColumnsHidden { get; set; }
    }

    public class AddNewBox
    {
        public bool Hidden { get; set; } = true;
        public string Prompt { get; set; }
        public AddNewBoxStyle Style { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance ButtonAppearance { get; set; } = new Appearance();
        public Appearance PromptAppearance { get; set; } = new Appearance();
        public UIElementButtonStyle ButtonStyle { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public UIElementBorderStyle ButtonConnectorStyle { get; set; }
    }
    public enum AddNewBoxStyle { Full, Compact }

    /// <summary>A group-by row; the stand-in grid groups nothing, so none is ever made.</summary>
    public class UltraGridGroupByRow : UltraGridRow
    {
        internal UltraGridGroupByRow(UltraGridBase owner) : base(owner, null, -1) { }
        public object Value { get; set; }
        public string DescriptionWithSummaries => Description;
        public RowsCollection Rows { get; } = new RowsCollection(null);
        public UltraGridColumn Column { get; set; }
    }

    public class UltraGridLayout
    {
        internal UltraGridLayout(UltraGridBase grid)
        {
            Grid = grid;
            Bands = new BandsCollection(this);
            BandsSerializer = new BandsSerializer(this);
        }
        public UltraGridBase Grid { get; }
        public BandsCollection Bands { get; }
        public BandsSerializer BandsSerializer { get; }
        public UltraGridOverride Override { get; } = new UltraGridOverride();
        public GroupByBox GroupByBox { get; } = new GroupByBox();
        public EmptyRowSettings EmptyRowSettings { get; } = new EmptyRowSettings();
        public AddNewBox AddNewBox { get; } = new AddNewBox();
        public ValueListsCollection ValueLists { get; } = new ValueListsCollection();
        public AppearancesCollection Appearances { get; } = new AppearancesCollection();
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance CaptionAppearance { get; set; } = new Appearance();
        public DefaultableBoolean CaptionVisible { get; set; }
        public AutoFitStyle AutoFitStyle { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public UIElementBorderStyle BorderStyleCaption { get; set; }
        public int MaxColScrollRegions { get; set; }
        public int MaxRowScrollRegions { get; set; }
        public ScrollBounds ScrollBounds { get; set; }
        public ScrollStyle ScrollStyle { get; set; }
        public Scrollbars Scrollbars { get; set; }
        public ViewStyle ViewStyle { get; set; }
        public ViewStyleBand ViewStyleBand { get; set; }
        public NewColumnLoadStyle NewColumnLoadStyle { get; set; }
        public int InterBandSpacing { get; set; }
        public bool LoadStyle { get; set; }
        public DefaultableBoolean ColumnChooserEnabled { get; set; }
        public UltraGridOverride GetOverride() => Override;
    }


    public class BandsCollection : IEnumerable<UltraGridBand>
    {
        readonly UltraGridLayout layout;
        readonly List<UltraGridBand> bands = new List<UltraGridBand>();
        internal BandsCollection(UltraGridLayout layout) { this.layout = layout; }
        public int Count => bands.Count;
        public UltraGridBand this[int index]
        {
            // Reading an index past the end adds bands up to that index instead of throwing as the
            // real bands collection does. For example, Bands[2] on an empty collection creates
            // "Band 0", "Band 1" and "Band 2".
            get { while (bands.Count <= index) Add(new UltraGridBand(index == 0 ? "Band 0" : "Band " + bands.Count, bands.Count - 1)); return bands[index]; }
        }
        /// <summary>
        /// A key that matches no band gives band 0 here, where the real collection throws for a key
        /// it lacks.
        /// </summary>
        public UltraGridBand this[string key] => bands.FirstOrDefault(b => b.Key == key) ?? this[0];
        public bool Exists(string key) => bands.Any(b => b.Key == key);
        internal void Add(UltraGridBand band) { band.Layout = layout; band.Index = bands.Count; bands.Add(band); }
        public IEnumerator<UltraGridBand> GetEnumerator() => bands.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => bands.GetEnumerator();
    }

    public class BandsSerializer
    {
        readonly UltraGridLayout layout;
        internal BandsSerializer(UltraGridLayout layout) { this.layout = layout; }
        public void Add(UltraGridBand band) { layout.Bands.Add(band); }
    }

    public class UltraGridBand : KeyedSubObjectBase
    {
        public UltraGridBand(string key, int parentIndex)
        {
            Key = key;
            ParentIndex = parentIndex;
            Columns = new ColumnsCollection(this);
        }
        internal int ParentIndex;
        public UltraGridLayout Layout { get; internal set; }
        public int Index { get; internal set; }
        public ColumnsCollection Columns { get; }
        public UltraGridOverride Override { get; } = new UltraGridOverride();
        public bool Hidden { get; set; }
        public bool ColHeadersVisible { get; set; } = true;
        public bool HeaderVisible { get; set; }
        public bool CardView { get; set; }
        public BandHeader Header { get; } = new BandHeader();
        public SortedColumnsCollection SortedColumns { get; } = new SortedColumnsCollection();
        public SummarySettingsCollection Summaries { get; } = new SummarySettingsCollection();
        public bool UseRowLayout { get; set; }
        public string AddButtonCaption { get; set; }
        public string AddButtonToolTipText { get; set; }
        public bool GroupHeadersVisible { get; set; }
        public string SummaryFooterCaption { get; set; }
        internal UltraGridBase Grid => Layout?.Grid;
    }

    public class BandHeader
    {
        public string Caption { get; set; }
        public bool Enabled { get; set; } = true;
        public Appearance Appearance { get; set; } = new Appearance();
    }

    public class SortedColumnsCollection : List<UltraGridColumn>
    {
        public void Add(UltraGridColumn column, bool descending) { column.SortIndicator = descending ? SortIndicator.Descending : SortIndicator.Ascending; Add(column); }
        /// <summary>
        /// This overload has an empty body, so the key is neither sorted nor grouped; the real
        /// overload adds the column to the sorted columns and, when groupBy is true, groups by it.
        /// </summary>
        public void Add(string key, bool descending, bool groupBy) { }
    }

    public class SummarySettings
    {
        public string Key { get; set; }
        public SummaryType SummaryType { get; set; }
        public UltraGridColumn SourceColumn { get; set; }
        public SummaryPosition SummaryPosition { get; set; }
        public SummaryDisplayAreas SummaryDisplayArea { get; set; }
        public string DisplayFormat { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
    }

    public class SummarySettingsCollection : List<SummarySettings>
    {
        public SummarySettings Add(string key, SummaryType type, UltraGridColumn source)
        {
            var s = new SummarySettings { Key = key, SummaryType = type, SourceColumn = source };
            Add(s);
            return s;
        }
        public SummarySettings Add(SummaryType type, UltraGridColumn source) => Add(null, type, source);
        public SummarySettings Add(string key, SummaryType type, UltraGridColumn source, SummaryPosition position)
        {
            var s = Add(key, type, source);
            s.SummaryPosition = position;
            return s;
        }
        public SummarySettings this[string key] => Find(s => s.Key == key);
    }

    public class ColumnsCollection : IEnumerable<UltraGridColumn>, IEnumerable
    {
        readonly UltraGridBand band;
        readonly List<UltraGridColumn> columns = new List<UltraGridColumn>();
        internal ColumnsCollection(UltraGridBand band) { this.band = band; }
        public int Count => columns.Count;
        public UltraGridBand Band => band;
        public UltraGridColumn this[int index] => columns[index];
        /// <summary>A column by key; one not yet bound is kept so its settings apply when the data comes.</summary>
        public UltraGridColumn this[string key]
        {
            get
            {
                var c = columns.FirstOrDefault(x => string.Equals(x.Key, key, StringComparison.OrdinalIgnoreCase));
                if (c == null) { c = new UltraGridColumn(key); Attach(c); }
                return c;
            }
        }
        public bool Exists(string key) => columns.Any(x => string.Equals(x.Key, key, StringComparison.OrdinalIgnoreCase) && (x.Bound != null || band.Grid == null || !band.Grid.IsBound));
        public int IndexOf(string key) => columns.FindIndex(x => string.Equals(x.Key, key, StringComparison.OrdinalIgnoreCase));
        public int IndexOf(UltraGridColumn column) => columns.IndexOf(column);
        public void AddRange(object[] items) { foreach (UltraGridColumn c in items) Attach(c); }
        /// <summary>Adds an unbound column.</summary>
        public UltraGridColumn Add(string key) => Add(key, key);
        public UltraGridColumn Add(string key, string caption)
        {
            var c = columns.FirstOrDefault(x => x.Key == key);
            if (c == null) { c = new UltraGridColumn(key); Attach(c); }
            c.Header.Caption = caption;
            band.Grid?.AddUnboundColumn(c);
            return c;
        }
        public void Remove(string key) { var c = columns.FirstOrDefault(x => x.Key == key); if (c != null) Remove(c); }
        public void Remove(UltraGridColumn c) { columns.Remove(c); band.Grid?.RemoveColumn(c); }
        public void ClearUnbound() { foreach (var c in columns.Where(x => x.IsUnbound).ToList()) Remove(c); }
        internal void Attach(UltraGridColumn c) { c.Band = band; columns.Add(c); c.Index = columns.Count - 1; }
        public ColumnEnumerator GetEnumerator() => new ColumnEnumerator(columns);
        IEnumerator<UltraGridColumn> IEnumerable<UltraGridColumn>.GetEnumerator() => columns.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => columns.GetEnumerator();
    }

    public class ColumnEnumerator : IEnumerator<UltraGridColumn>
    {
        readonly IEnumerator<UltraGridColumn> inner;
        internal ColumnEnumerator(IEnumerable<UltraGridColumn> columns) { inner = columns.ToList().GetEnumerator(); }
        public UltraGridColumn Current => inner.Current;
        object IEnumerator.Current => inner.Current;
        public bool MoveNext() => inner.MoveNext();
        public void Reset() => inner.Reset();
        public void Dispose() => inner.Dispose();
    }

    public class ColumnHeader
    {
        readonly UltraGridColumn column;
        internal ColumnHeader(UltraGridColumn column) { this.column = column; }
        string caption;
        int visiblePosition = -1;
        public UltraGridColumn Column => column;
        public UltraGridBand Band => column.Band;
        public string Caption { get => caption ?? column.Key; set { caption = value; column.Sync(); } }
        public int VisiblePosition { get => visiblePosition; set { visiblePosition = value; column.Sync(); } }
        public Appearance Appearance { get; set; } = new Appearance();
        public HeaderCheckBoxVisibility CheckBoxVisibility { get; set; }
        public HeaderCheckBoxSynchronization CheckBoxSynchronization { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Fixed { get; set; }
        public string ToolTipText { get; set; }
        public object Tag { get; set; }
    }

    public class UltraGridColumn : KeyedSubObjectBase
    {
        public UltraGridColumn(string key) { Key = key; Header = new ColumnHeader(this); }
        /// <summary>The designer's unbound column: the grid adds it when the data bound lacks it.</summary>
        public UltraGridColumn(string key, int index) : this(key) { IsUnbound = true; }
        public UltraGridColumn(string key, int index, object valueList, int sortIndex, SortIndicator sortIndicator, bool hidden) : this(key) { SortIndicator = sortIndicator; this.hidden = hidden; }
        public DefaultableBoolean HiddenWhenGroupBy { get; set; }
        public RowLayoutColumnInfo RowLayoutColumnInfo { get; } = new RowLayoutColumnInfo();
        public Infragistics.Win.AutoCompleteMode AutoCompleteMode { get; set; }
        public int ColSpan { get; set; } = 1;
        public char PadChar { get; set; }
        public int MinLength { get; set; }
        public AllowRowSummaries AllowRowSummaries { get; set; }
        /// <summary>Ticks or clears the column in every row (the header check box).</summary>
        public void SetHeaderCheckedState(RowsCollection rows, bool check) { foreach (var r in rows) r.Cells[this].Value = check; }
        public void SetHeaderCheckedState(RowsCollection rows, System.Windows.Forms.CheckState state) => SetHeaderCheckedState(rows, state == System.Windows.Forms.CheckState.Checked);
        internal DataGridViewColumn Bound;
        bool hidden; int width; string format; Activation cellActivation; ColumnStyle style; object valueList;
        public ColumnHeader Header { get; }
        public UltraGridBand Band { get; internal set; }
        public int Index { get; internal set; }
        public bool IsUnbound { get; internal set; }
        public bool Hidden { get => hidden; set { hidden = value; Sync(); } }
        public int Width { get => Bound != null ? Bound.Width : width; set { width = value; Sync(); } }
        public string Format { get => format; set { format = value; Sync(); } }
        public Activation CellActivation { get => cellActivation; set { cellActivation = value; Sync(); } }
        public ColumnStyle Style { get => style; set { style = value; Sync(); } }
        public object ValueList { get => valueList; set { valueList = value; Sync(); } }
        public int MinWidth { get; set; }
        public int MaxWidth { get; set; }
        public int MaxLength { get; set; }
        public Type DataType { get; set; } = typeof(string);
        public bool Nullable { get; set; } = true;
        public object DefaultCellValue { get; set; }
        public string MaskInput { get; set; }
        public char PromptChar { get; set; }
        public DefaultableBoolean CellMultiLine { get; set; }
        public DefaultableBoolean AllowRowFiltering { get; set; }
        public DefaultableBoolean AllowGroupBy { get; set; }
        public DefaultableBoolean TabStop { get; set; }
        public Appearance CellAppearance { get; set; } = new Appearance();
        public Appearance CellButtonAppearance { get; set; } = new Appearance();
        public CellClickAction CellClickAction { get; set; }
        public ButtonDisplayStyle ButtonDisplayStyle { get; set; }
        public ColumnAutoSizeMode AutoSizeMode { get; set; }
        public ExcludeFromColumnChooser ExcludeFromColumnChooser { get; set; }
        public SortIndicator SortIndicator { get; set; }
        public bool LockedWidth { get; set; }
        public EmbeddableEditorBase Editor { get; set; } = new EmbeddableEditorBase();
        public Control EditorComponent { get; set; }
        public void PerformAutoResize() { Bound?.DataGridView?.AutoResizeColumn(Bound.Index); }
        /// <summary>
        /// The size type is ignored here; every call resizes the bound DataGridView column the same
        /// way, while the real grid sizes it by the type it is given, such as visible rows or all
        /// rows in the band.
        /// </summary>
        public void PerformAutoResize(PerformAutoSizeType type) => PerformAutoResize();

        /// <summary>Sets these settings on the DataGridView column the data gave, once there is one.</summary>
        internal void Sync()
        {
            var c = Bound;
            if (c == null) return;
            c.Visible = !hidden;
            c.HeaderText = Header.Caption;
            if (width > 0) c.Width = width;
            if (MinWidth > 2) c.MinimumWidth = MinWidth;
            if (format != null) c.DefaultCellStyle.Format = format;
            var grid = Band?.Grid;
            bool readOnlyGrid = grid != null && grid.DisplayLayout.Override.AllowUpdate == DefaultableBoolean.False;
            c.ReadOnly = readOnlyGrid || cellActivation == Activation.NoEdit || cellActivation == Activation.Disabled || cellActivation == Activation.ActivateOnly;
            if (Header.VisiblePosition >= 0 && c.DataGridView != null && Header.VisiblePosition < c.DataGridView.Columns.Count) c.DisplayIndex = Header.VisiblePosition;
        }
    }

    public class RowLayoutColumnInfo
    {
        public int OriginX { get; set; }
        public int OriginY { get; set; }
        public int SpanX { get; set; }
        public int SpanY { get; set; }
        public System.Drawing.Size PreferredCellSize { get; set; }
        public System.Drawing.Size PreferredLabelSize { get; set; }
        public LabelPosition LabelPosition { get; set; }
    }
    public enum LabelPosition { Default, None, Left, Top, LabelOnly }

    public class UltraGridCell
    {
        public bool Activated => Row.DgvCell(Column) is DataGridViewCell c && c.DataGridView?.CurrentCell == c;
        internal UltraGridCell(UltraGridRow row, UltraGridColumn column) { Row = row; Column = column; }
        public UltraGridRow Row { get; }
        public UltraGridColumn Column { get; }
        public UltraGridBand Band => Column.Band;
        public object Tag { get; set; }
        public string ToolTipText { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public Activation Activation
        {
            // The getter gives only NoEdit or AllowEdit, and the setter makes a cell read-only for
            // every value other than AllowEdit. So Disabled still lets the cell become active
            // here, unlike the real grid, where a disabled cell cannot be activated.
            get => Row.DgvRow != null && Row.DgvRow.Cells[Column.Bound.Index].ReadOnly ? Activation.NoEdit : Activation.AllowEdit;
            set { if (Row.DgvRow != null && Column.Bound != null) Row.DgvRow.Cells[Column.Bound.Index].ReadOnly = value != Activation.AllowEdit; }
        }
        public ColumnStyle Style { get; set; }
        public object ValueList { get; set; }
        public object Value
        {
            get => Row.GetValue(Column);
            set => Row.SetValue(Column, value);
        }
        public string Text
        {
            get
            {
                var dgvCell = Row.DgvCell(Column);
                if (dgvCell != null && dgvCell.IsInEditMode && dgvCell.DataGridView.EditingControl != null) return dgvCell.DataGridView.EditingControl.Text;
                if (dgvCell != null && dgvCell.FormattedValue != null) return Convert.ToString(dgvCell.FormattedValue);
                return Convert.ToString(Value);
            }
        }
        public bool Selected { get => Row.DgvCell(Column)?.Selected ?? false; set { var c = Row.DgvCell(Column); if (c != null) c.Selected = value; } }
        public bool Hidden { get; set; }
        public bool IsInEditMode => Row.DgvCell(Column)?.IsInEditMode ?? false;
        /// <summary>
        /// OriginalValue returns the current value, whereas the real cell returns the value it held
        /// before editing began.
        /// </summary>
        public object OriginalValue => Value;
        public void Activate() { var c = Row.DgvCell(Column); if (c != null && c.Visible) c.DataGridView.CurrentCell = c; }
        public void Refresh() { var c = Row.DgvCell(Column); if (c != null) c.DataGridView.InvalidateCell(c); }
    }

    public class CellsCollection : IEnumerable<UltraGridCell>
    {
        readonly UltraGridRow row;
        readonly Dictionary<UltraGridColumn, UltraGridCell> cells = new Dictionary<UltraGridColumn, UltraGridCell>();
        internal CellsCollection(UltraGridRow row) { this.row = row; }
        public UltraGridCell this[string key] => this[row.Band.Columns[key]];
        public UltraGridCell this[int index] => this[row.Band.Columns[index]];
        public UltraGridCell this[UltraGridColumn column]
        {
            get
            {
                if (!cells.TryGetValue(column, out var c)) cells[column] = c = new UltraGridCell(row, column);
                return c;
            }
        }
        public int Count => row.Band.Columns.Count;
        public bool Exists(string key) => row.Band.Columns.Exists(key);
        public IEnumerator<UltraGridCell> GetEnumerator() { foreach (var c in row.Band.Columns) yield return this[c]; }
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ChildBandsCollection : IEnumerable<UltraGridChildBand>
    {
        readonly List<UltraGridChildBand> bands = new List<UltraGridChildBand>();
        public int Count => bands.Count;
        public UltraGridChildBand this[int index] => bands[index];
        public UltraGridChildBand this[string key] => bands.FirstOrDefault(b => b.Key == key);
        public UltraGridRow FirstRow => bands.Count > 0 && bands[0].Rows.Count > 0 ? bands[0].Rows[0] : null;
        public IEnumerator<UltraGridChildBand> GetEnumerator() => bands.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => bands.GetEnumerator();
    }

    public class UltraGridChildBand
    {
        public string Key { get; set; }
        public RowsCollection Rows { get; } = new RowsCollection(null);
    }

    public class UltraGridRow
    {
        internal readonly DataGridViewRow DgvRow;
        readonly object listObject;
        readonly UltraGridBase owner;
        Appearance appearance = new Appearance();
        internal UltraGridRow(UltraGridBase owner, DataGridViewRow row) { this.owner = owner; DgvRow = row; Cells = new CellsCollection(this); }
        protected internal UltraGridRow(UltraGridBase owner, object listObject, int index) { this.owner = owner; this.listObject = listObject; index0 = index; Cells = new CellsCollection(this); }
        readonly int index0;
        public CellsCollection Cells { get; }
        public UltraGridBand Band => owner.DisplayLayout.Bands[0];
        public int Index => DgvRow != null ? DgvRow.Index : index0;
        /// <summary>
        /// VisibleIndex is the same as Index, so hidden rows are still counted; in the real grid it
        /// counts only visible rows.
        /// </summary>
        public int VisibleIndex => Index;
        public object ListObject => DgvRow != null ? DgvRow.DataBoundItem : listObject;
        public object Tag { get => DgvRow != null ? DgvRow.Tag : tag; set { if (DgvRow != null) DgvRow.Tag = value; else tag = value; } }
        object tag;
        public string Description { get; set; }
        public string ToolTipText { get => DgvRow?.Cells.Count > 0 ? DgvRow.Cells[0].ToolTipText : null; set { if (DgvRow != null) foreach (DataGridViewCell c in DgvRow.Cells) c.ToolTipText = value; } }
        /// <summary>
        /// These members return fixed values: every row is a data row, and none is a group-by row,
        /// filtered out, a parent of child rows or a child of another row. The real grid reports
        /// each of them from its grouping, filtering and band hierarchy.
        /// </summary>
        public bool IsDataRow => true;
        public bool IsGroupByRow => false;
        public bool IsAddRow => DgvRow != null && DgvRow.IsNewRow;
        public bool IsFilteredOut => false;
        public bool HasChild() => false;
        public bool Expanded { get; set; }
        public UltraGridRow ParentRow => null;
        public ChildBandsCollection ChildBands { get; } = new ChildBandsCollection();
        public Activation Activation
        {
            get => DgvRow != null && DgvRow.ReadOnly ? Activation.NoEdit : Activation.AllowEdit;
            set { if (DgvRow != null) DgvRow.ReadOnly = value != Activation.AllowEdit; }
        }
        public bool Hidden
        {
            get => DgvRow != null && !DgvRow.Visible;
            set
            {
                if (DgvRow == null) return;
                var grid = DgvRow.DataGridView;
                var cm = grid?.BindingContext != null && grid.DataSource != null ? (CurrencyManager)grid.BindingContext[grid.DataSource, grid.DataMember] : null;
                cm?.SuspendBinding();
                if (grid != null && grid.CurrentRow == DgvRow && value) grid.CurrentCell = null;
                DgvRow.Visible = !value;
                cm?.ResumeBinding();
            }
        }
        public bool Selected
        {
            get => DgvRow != null ? DgvRow.Selected || (DgvRow.DataGridView != null && DgvRow.DataGridView.SelectionMode != DataGridViewSelectionMode.FullRowSelect && DgvRow.Cells.Cast<DataGridViewCell>().Any(c => c.Selected)) : owner.IsSelectedListRow(this);
            set
            {
                if (DgvRow == null) { if (value) owner.SelectListRow(this); return; }
                if (value && DgvRow.DataGridView != null && !DgvRow.DataGridView.MultiSelect) DgvRow.DataGridView.ClearSelection();
                DgvRow.Selected = value;
            }
        }
        public Appearance Appearance
        {
            get => appearance;
            set { appearance = value; if (DgvRow != null && value != null) value.ApplyTo(DgvRow.DefaultCellStyle, DgvRow.DataGridView?.Font); }
        }
        public bool Activate()
        {
            if (DgvRow?.DataGridView == null) return false;
            var first = DgvRow.Cells.Cast<DataGridViewCell>().FirstOrDefault(c => c.Visible);
            if (first != null) DgvRow.DataGridView.CurrentCell = first;
            return true;
        }
        public bool Update() { DgvRow?.DataGridView?.EndEdit(); return true; }
        public bool Activated { get => DgvRow != null && DgvRow.DataGridView?.CurrentRow == DgvRow; set { if (value) Activate(); } }
        /// <summary>
        /// Both methods have empty bodies, where the real row expands itself and its ancestors.
        /// </summary>
        public void ExpandAll() { }
        public void ExpandAncestors() { }
        /// <summary>The next or previous row of the same list.</summary>
        public UltraGridRow GetSibling(SiblingRow which)
        {
            var rows = owner.CurrentRows();
            int i = -1;
            for (int k = 0; k < rows.Count; k++) if (rows[k] == this) i = k;
            int j = which == SiblingRow.Next ? i + 1 : i - 1;
            return i >= 0 && j >= 0 && j < rows.Count ? rows[j] : null;
        }
        public void Refresh() { if (DgvRow?.DataGridView != null && DgvRow.Index >= 0) DgvRow.DataGridView.InvalidateRow(DgvRow.Index); }
        /// <summary>
        /// The action is ignored and the row is only repainted; in the real grid, FireInitializeRow
        /// raises InitializeRow again for the row.
        /// </summary>
        public void Refresh(RefreshRow action) => Refresh();
        public bool Delete() => Delete(false);
        public bool Delete(bool displayPrompt)
        {
            if (DgvRow?.DataGridView == null) return false;
            if (displayPrompt && MessageBox.Show("Delete the selected row?", "", MessageBoxButtons.YesNo) != DialogResult.Yes) return false;
            if (!DgvRow.IsNewRow) DgvRow.DataGridView.Rows.Remove(DgvRow);
            return true;
        }
        public object GetCellValue(UltraGridColumn column) => GetValue(column);
        public object GetCellValue(string key) => GetValue(Band.Columns[key]);
        public string GetCellText(UltraGridColumn column) => Cells[column].Text;

        internal DataGridViewCell DgvCell(UltraGridColumn column)
        {
            if (DgvRow == null) return null;
            var c = column.Bound ?? owner.FindDgvColumn(column.Key);
            return c != null ? DgvRow.Cells[c.Index] : null;
        }
        internal object GetValue(UltraGridColumn column)
        {
            if (DgvRow != null)
            {
                var cell = DgvCell(column);
                if (cell != null) return cell.Value ?? (column.IsUnbound ? column.DefaultCellValue : null) ?? DBNull.Value;
                return ReadFrom(DgvRow.DataBoundItem, column.Key);
            }
            return ReadFrom(listObject, column.Key);
        }
        internal void SetValue(UltraGridColumn column, object value)
        {
            var cell = DgvCell(column);
            if (cell != null) { cell.Value = value; return; }
            var obj = ListObject;
            if (obj is DataRowView drv) { drv[column.Key] = value ?? DBNull.Value; return; }
            var p = obj == null ? null : TypeDescriptor.GetProperties(obj).Find(column.Key, true);
            p?.SetValue(obj, value);
        }
        internal static object ReadFrom(object obj, string key)
        {
            if (obj == null || key == null) return null;
            if (obj is DataRowView drv) return drv.Row.Table.Columns.Contains(key) ? drv[key] : null;
            if (obj is DataRow dr) return dr.Table.Columns.Contains(key) ? dr[key] : null;
            var p = TypeDescriptor.GetProperties(obj).Find(key, true);
            return p?.GetValue(obj);
        }
    }

    public enum RefreshRow { FireInitializeRow, RefreshDisplay, ReloadData }
    public enum PerformAutoSizeType { None, VisibleRows, AllRowsInBand }

    public class RowsCollection : IEnumerable<UltraGridRow>, IEnumerable
    {
        readonly UltraGridBase owner;
        internal readonly List<UltraGridRow> Static = new List<UltraGridRow>();
        internal RowsCollection(UltraGridBase owner) { this.owner = owner; }
        IReadOnlyList<UltraGridRow> Items => owner != null ? owner.CurrentRows() : Static;
        public int Count => Items.Count;
        public int VisibleRowCount => Items.Count(r => !r.Hidden);
        public UltraGridRow this[int index] => Items[index];
        public UltraGridBand Band => owner?.DisplayLayout.Bands[0];
        public int IndexOf(UltraGridRow row) => Items.ToList().IndexOf(row);
        public UltraGridRow[] GetAllNonGroupByRows() => Items.ToArray();
        /// <summary>
        /// The row type and both bands are ignored, and every current row is returned; the real
        /// method enumerates only rows of the given type within the given bands.
        /// </summary>
        public IEnumerable GetRowEnumerator(GridRowType type, UltraGridBand band, UltraGridBand lowestBand) => Items.ToArray();
        /// <summary>
        /// Rows count as filtered in when they are not hidden, because this stub has no row
        /// filtering.
        /// </summary>
        public IEnumerable GetFilteredInNonGroupByRows() => Items.Where(r => !r.Hidden).ToArray();
        public List<UltraGridRow> ToList() => Items.ToList();
        public void ForEach(Action<UltraGridRow> action) { foreach (var r in Items.ToList()) action(r); }
        /// <summary>
        /// The action is ignored and the whole grid is repainted, so InitializeRow is not raised
        /// again as the real grid does for FireInitializeRow.
        /// </summary>
        public void Refresh(RefreshRow action) { if (owner is UltraGrid g) g.Invalidate(); }
        public UltraGridRow FirstRow => Items.Count > 0 ? Items[0] : null;
        /// <summary>
        /// Both methods have empty bodies, where the real collection expands or collapses its rows,
        /// and their descendants too when recursive is true.
        /// </summary>
        public void ExpandAll(bool recursive) { }
        public void CollapseAll(bool recursive) { }
        public RowEnumerator GetEnumerator() => new RowEnumerator(Items);
        IEnumerator<UltraGridRow> IEnumerable<UltraGridRow>.GetEnumerator() => Items.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => Items.ToList().GetEnumerator();
    }

    public class RowEnumerator : IEnumerator<UltraGridRow>
    {
        readonly IEnumerator<UltraGridRow> inner;
        internal RowEnumerator(IEnumerable<UltraGridRow> rows) { inner = rows.ToList().GetEnumerator(); }
        public UltraGridRow Current => inner.Current;
        object IEnumerator.Current => inner.Current;
        public bool MoveNext() => inner.MoveNext();
        public void Reset() => inner.Reset();
        public void Dispose() => inner.Dispose();
    }

    public class SelectedRowsCollection : IEnumerable<UltraGridRow>, IEnumerable
    {
        readonly UltraGridBase owner;
        internal SelectedRowsCollection(UltraGridBase owner) { this.owner = owner; }
        List<UltraGridRow> Items => owner.CurrentRows().Where(r => r.Selected).ToList();
        public int Count => Items.Count;
        public UltraGridRow this[int index] => Items[index];
        public void Clear() { foreach (var r in Items) r.Selected = false; }
        public void Add(UltraGridRow row) { row.Selected = true; }
        public void AddRange(UltraGridRow[] rows) { foreach (var r in rows) r.Selected = true; }
        public void Remove(UltraGridRow row) { row.Selected = false; }
        public bool Contains(UltraGridRow row) => row.Selected;
        public UltraGridRow[] All => Items.ToArray();
        public IEnumerator<UltraGridRow> GetEnumerator() => Items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class SelectedCellsCollection : IEnumerable<UltraGridCell>
    {
        readonly UltraGridBase owner;
        internal SelectedCellsCollection(UltraGridBase owner) { this.owner = owner; }
        List<UltraGridCell> Items => owner.CurrentRows().SelectMany(r => r.Cells).Where(c => c.Selected).ToList();
        public int Count => Items.Count;
        public UltraGridCell this[int index] => Items[index];
        public void Clear() { foreach (var c in Items) c.Selected = false; }
        public IEnumerator<UltraGridCell> GetEnumerator() => Items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Selected
    {
        internal Selected(UltraGridBase owner) { Rows = new SelectedRowsCollection(owner); Cells = new SelectedCellsCollection(owner); }
        public SelectedRowsCollection Rows { get; }
        public SelectedCellsCollection Cells { get; }
    }

    /// <summary>What UltraGrid and UltraCombo share: a layout and rows.</summary>
    public interface UltraGridBase
    {
        UltraGridLayout DisplayLayout { get; }
        IReadOnlyList<UltraGridRow> CurrentRows();
        DataGridViewColumn FindDgvColumn(string key);
        bool IsBound { get; }
        void AddUnboundColumn(UltraGridColumn column);
        void RemoveColumn(UltraGridColumn column);
        bool IsSelectedListRow(UltraGridRow row);
        void SelectListRow(UltraGridRow row);
    }
}

// Stand-in for Infragistics.Win.UltraWinGrid.UltraCombo (not served): a ComboBox over the bound list (a data set
// bound while it initialises is bound at its EndInit), Value is the ValueMember of the chosen row, SelectedRow that row.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public enum EditorWithComboValueSource { SelectedItem, CheckedItems }

    public class CheckedListSettings
    {
        public string CheckStateMember { get; set; }
        public EditorWithComboValueSource EditorValueSource { get; set; }
        public string ListSeparator { get; set; } = ", ";
        public object ItemCheckArea { get; set; }
    }

    public class UltraCombo : ComboBox, UltraGridBase, ISupportInitialize
    {
        bool allowNull = true;
        public UltraCombo()
        {
            DisplayLayout = new UltraGridLayout(this);
            Rows = new RowsCollection(this);
            base.DropDownStyle = ComboBoxStyle.DropDown;
            SelectedIndexChanged += (s, e) =>
            {
                ValueChanged?.Invoke(this, EventArgs.Empty);
                RowSelected?.Invoke(this, new RowSelectedEventArgs(SelectedRow));
            };
            TextChanged += (s, e) => { if (SelectedIndex < 0) ValueChanged?.Invoke(this, EventArgs.Empty); };
        }
        public UltraGridLayout DisplayLayout { get; }
        public RowsCollection Rows { get; }
        public bool IsBound => DataSource != null;
        public event EventHandler ValueChanged;
        public event RowSelectedEventHandler RowSelected;
        public event InitializeLayoutEventHandler InitializeLayout;
        public CheckedListSettings CheckedListSettings { get; } = new CheckedListSettings();
        string dataMember;
        public string DataMember { get => dataMember; set { dataMember = value; if (source != null) Bind(); } }
        public DefaultableBoolean AllowNull { get => allowNull ? DefaultableBoolean.True : DefaultableBoolean.False; set => allowNull = value != DefaultableBoolean.False; }
        public bool LimitToList { get; set; }
        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
        public AutoSuggestFilterMode AutoSuggestFilterMode { get; set; }
        public new Infragistics.Win.AutoCompleteMode AutoCompleteMode
        {
            get => base.AutoCompleteMode == System.Windows.Forms.AutoCompleteMode.None ? Infragistics.Win.AutoCompleteMode.None : Infragistics.Win.AutoCompleteMode.SuggestAppend;
            set
            {
                base.AutoCompleteSource = value == Infragistics.Win.AutoCompleteMode.None ? AutoCompleteSource.None : AutoCompleteSource.ListItems;
                base.AutoCompleteMode = value == Infragistics.Win.AutoCompleteMode.None ? System.Windows.Forms.AutoCompleteMode.None : value == Infragistics.Win.AutoCompleteMode.Suggest ? System.Windows.Forms.AutoCompleteMode.Suggest : System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            }
        }
        Appearance appearance = new Appearance();
        public Appearance Appearance { get => appearance; set { appearance = value; value?.ApplyTo(this); } }
        public bool UseAppStyling { get; set; }
        public bool UseOsThemes { get; set; }
        public string NullText { get; set; }
        public CharacterCasing CharacterCasing { get; set; }
        public bool ReadOnly { get => !Enabled; set => Enabled = !value; }
        public new UltraComboStyle DropDownStyle
        {
            get => base.DropDownStyle == ComboBoxStyle.DropDownList ? UltraComboStyle.DropDownList : UltraComboStyle.DropDown;
            set => base.DropDownStyle = value == UltraComboStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
        }

        // what the caller bound: kept, so a data set still initialising is bound once its tables are in
        object source;
        public new object DataSource
        {
            get => base.DataSource;
            set { source = value; Bind(); }
        }

        void Bind()
        {
            var value = source;
            // Designer code binds between the data set's BeginInit and EndInit, while its tables are held back: bind once it
            // is initialised, and not before the combo's own EndInit (the form's other data sets are initialised by then).
            if (value is DataSet pending && !pending.IsInitialized)
            {
                pending.Initialized -= SourceInitialized;
                pending.Initialized += SourceInitialized;
                return;
            }
            var list = value is DataSet ds && !string.IsNullOrEmpty(DataMember) ? ds.Tables[DataMember] : value is DataSet ds0 && ds0.Tables.Count > 0 ? ds0.Tables[0] : value;
            // The combo keeps its own binding context, as an UltraCombo keeps its own list: binding it makes no binding
            // context for the whole form, whose grids may be bound to data sets still initialising.
            if (!ownContext) { ownContext = true; BindingContext = new BindingContext(); }
            base.DataSource = list;
            // The band's columns follow the table's, so a row's cells can be read by position as well as by key.
            var table = list as DataTable ?? (list as DataView)?.Table;
            if (table != null)
                foreach (DataColumn column in table.Columns) { var _ = DisplayLayout.Bands[0].Columns[column.ColumnName]; }
            if (list != null) SelectedIndex = -1;
            InitializeLayout?.Invoke(this, new InitializeLayoutEventArgs(DisplayLayout));
        }
        // An UltraCombo has no row chosen until its value is set or the user picks one: its selection does not follow the
        // list's current position (the first row added to a bound list, the binding context given when it is placed).
        protected override bool AllowSelection => false;
        void SourceInitialized(object sender, EventArgs e)
        {
            ((DataSet)sender).Initialized -= SourceInitialized;
            if (!ReferenceEquals(sender, source)) return;
            if (initializing) bindAtEndInit = true;
            else Bind();
        }
        bool initializing, bindAtEndInit, ownContext;
        public void DataBind() { var ds = base.DataSource; base.DataSource = null; DataSource = ds; }

        /// <summary>The chosen row's ValueMember value (the text when nothing in the list matches and the list is not enforced).</summary>
        public object Value
        {
            get
            {
                if (SelectedIndex >= 0) return string.IsNullOrEmpty(ValueMember) ? SelectedItem : UltraGridRow.ReadFrom(SelectedItem, ValueMember);
                // a value set that no row holds is kept as it was given, while its text stays shown
                if (unlistedValue != null && Text == Convert.ToString(unlistedValue)) return unlistedValue;
                return LimitToList || string.IsNullOrEmpty(Text) ? null : Text;
            }
            set
            {
                unlistedValue = null;
                if (value == null || value == DBNull.Value) { SelectedIndex = -1; if (base.DropDownStyle != ComboBoxStyle.DropDownList) Text = ""; return; }
                for (int i = 0; i < Items.Count; i++)
                {
                    var v = string.IsNullOrEmpty(ValueMember) ? Items[i] : UltraGridRow.ReadFrom(Items[i], ValueMember);
                    if (Equals(v, value) || Convert.ToString(v) == Convert.ToString(value)) { SelectedIndex = i; return; }
                }
                SelectedIndex = -1;
                if (base.DropDownStyle != ComboBoxStyle.DropDownList) { Text = Convert.ToString(value); unlistedValue = value; }
            }
        }
        object unlistedValue;

        public UltraGridRow SelectedRow
        {
            get => SelectedIndex >= 0 ? new UltraGridRow(this, SelectedItem, SelectedIndex) : null;
            set => SelectedIndex = value == null ? -1 : value.Index;
        }

        public bool IsItemInList() => SelectedIndex >= 0 || FindStringExact(Text) >= 0;
        public bool IsItemInList(string text) => FindStringExact(text) >= 0;

        int pendingSelection = -1;

        /// <summary>The listed rows.</summary>
        public IReadOnlyList<UltraGridRow> CurrentRows()
        {
            return Items.Cast<object>().Select((o, i) => new UltraGridRow(this, o, i)).ToList();
        }
        public DataGridViewColumn FindDgvColumn(string key) => null;
        public void AddUnboundColumn(UltraGridColumn column) { }
        public void RemoveColumn(UltraGridColumn column) { }
        public bool IsSelectedListRow(UltraGridRow row) => row.Index == (Items.Count == 0 ? pendingSelection : SelectedIndex);
        public void SelectListRow(UltraGridRow row) { if (row.Index < Items.Count) SelectedIndex = row.Index; else pendingSelection = row.Index; }
        public void BeginInit() { initializing = true; }
        public void EndInit()
        {
            initializing = false;
            if (bindAtEndInit) { bindAtEndInit = false; Bind(); }
        }
    }
}

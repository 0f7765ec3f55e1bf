// Stand-in for Infragistics.Win.UltraWinEditors, .UltraWinMaskedEdit and .Misc (editors, labels, buttons, group boxes), not served:
// each is the matching WinForms control with the Infragistics members the console sets or reads.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{

    public class ValidationErrorEventArgs : EventArgs
    {
        public ValidationErrorEventArgs(string errorMessage, object invalidValue, object lastValidValue) { ErrorMessage = errorMessage; InvalidValue = invalidValue; LastValidValue = lastValidValue; }
        public object LastValidValue { get; }
        public string ErrorMessage { get; set; }
        public object InvalidValue { get; }
        public bool RetainFocus { get; set; }
        public bool Beep { get; set; }
        public bool DisplayErrorMessage { get; set; }
    }

    public class UltraTextEditor : TextBox, ISupportInitialize
    {
        public UltraTextEditor() { TextChanged += (s, e) => { holdsValue = true; ValueChanged?.Invoke(this, EventArgs.Empty); }; Leave += (s, e) => AfterExitEditMode?.Invoke(this, EventArgs.Empty); }
        public event EventHandler ValueChanged;
        public event EventHandler AfterExitEditMode;
        public event BeforeExitEditModeEventHandler BeforeExitEditMode;
        /// <summary>
        /// Nothing raises EditorButtonClick in this stub, and buttons added to ButtonsRight or
        /// ButtonsLeft are not drawn. The Infragistics editor shows each added button and raises
        /// this event when it is clicked.
        /// </summary>
        public event EditorButtonEventHandler EditorButtonClick;
        // an editor no value or text was ever given (or set to null) has no value, as the UltraTextEditor's starts out
        bool holdsValue;
        public object Value
        {
            get => holdsValue || Text.Length > 0 ? Text : null;
            set { Text = value == null || value == DBNull.Value ? "" : Convert.ToString(value); holdsValue = value != null && value != DBNull.Value; }
        }
        public bool Nullable { get; set; } = true;
        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
        Appearance appearance = new Appearance();
        public Appearance Appearance { get => appearance; set { appearance = value; value?.ApplyTo(this); } }
        public Appearance NullTextAppearance { get; set; } = new Appearance();
        /// <summary>
        /// NullText is only stored here and is never shown, while the Infragistics editor displays
        /// it when its value is null.
        /// </summary>
        public string NullText { get; set; }
        public Color BackColorDisabled { get; set; }
        public bool AlwaysInEditMode { get; set; }
        public bool UseAppStyling { get; set; }
        public bool UseOsThemes { get; set; }
        public new ScrollBars Scrollbars { get => ScrollBars; set => ScrollBars = value; }
        public EditorButtonsCollection ButtonsRight { get; } = new EditorButtonsCollection();
        public EditorButtonsCollection ButtonsLeft { get; } = new EditorButtonsCollection();
        protected override void OnValidating(CancelEventArgs e)
        {
            if (BeforeExitEditMode != null) { var a = new BeforeExitEditModeEventArgs(false, false); BeforeExitEditMode(this, a); e.Cancel = a.Cancel; }
            base.OnValidating(e);
        }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class UltraNumericEditorBase : NumericUpDown, ISupportInitialize
    {
        bool nullable;
        bool isNull;
        object minValue = decimal.MinValue, maxValue = decimal.MaxValue;
        public delegate void ValidationErrorEventHandler(object sender, ValidationErrorEventArgs e);
        public event ValidationErrorEventHandler ValidationError;
        public new event EventHandler ValueChanged;
        public UltraNumericEditorBase()
        {
            Minimum = decimal.MinValue; Maximum = decimal.MaxValue;
            base.ValueChanged += (s, e) => { isNull = false; ValueChanged?.Invoke(this, EventArgs.Empty); };
        }
        public new object Value
        {
            get
            {
                if (nullable && (isNull || string.IsNullOrEmpty(base.Text))) return DBNull.Value;
                return NumericType == NumericType.Integer ? (object)Convert.ToInt32(base.Value) : NumericType == NumericType.Double ? Convert.ToDouble(base.Value) : (object)base.Value;
            }
            set
            {
                if (value == null || value == DBNull.Value || (value is string s && s.Trim() == ""))
                {
                    // an editor already empty stays as it is: ValueChanged is raised only on a change
                    if (nullable) { var changed = !(Value is DBNull); isNull = true; clearing = true; base.Text = ""; clearing = false; if (changed) ValueChanged?.Invoke(this, EventArgs.Empty); }
                    else base.Value = Math.Max(Minimum, Math.Min(Maximum, 0));
                    return;
                }
                decimal d = Convert.ToDecimal(value, CultureInfo.CurrentCulture);
                if (d < Minimum || d > Maximum)
                {
                    ValidationError?.Invoke(this, new ValidationErrorEventArgs("Value out of range", value, Value));
                    d = Math.Max(Minimum, Math.Min(Maximum, d));
                }
                isNull = false;
                base.Value = d;
            }
        }
        // a null editor shows no text: NumericUpDown would put its number back while the text is cleared
        bool clearing;
        public override string Text { get => base.Text; set { if (!clearing) base.Text = value; } }
        public object MinValue { get => minValue; set { minValue = value; Minimum = Convert.ToDecimal(value); } }
        public object MaxValue { get => maxValue; set { maxValue = value; Maximum = Convert.ToDecimal(value); } }
        public bool Nullable { get => nullable; set => nullable = value; }
        public NumericType NumericType { get; set; } = NumericType.Integer;
        public string MaskInput
        {
            get => maskInput;
            set
            {
                maskInput = value;
                // decimal places follow the digits after the mask's decimal point ("nnn.nn")
                int dot = value?.IndexOf('.') ?? -1;
                DecimalPlaces = dot >= 0 ? value.Length - dot - 1 : 0;
                ThousandsSeparator = value != null && value.Contains(",");
            }
        }
        string maskInput;
        /// <summary>
        /// PromptChar is only stored, whereas the Infragistics numeric editor shows it in the empty
        /// places of its mask.
        /// </summary>
        public char PromptChar { get; set; }
        public Infragistics.Win.UltraWinMaskedEdit.MaskMode MaskDisplayMode { get; set; }
        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
        Appearance appearance = new Appearance();
        public Appearance Appearance { get => appearance; set { appearance = value; value?.ApplyTo(this); } }
        public bool AlwaysInEditMode { get; set; }
        public ButtonDisplayStyle SpinButtonDisplayStyle { get; set; }
        public int MaxLength { get; set; }
        /// <summary>
        /// ReadOnly also sets Increment to 0 so that the spin buttons change nothing. Clearing
        /// ReadOnly sets Increment back to 1, whatever it held before.
        /// </summary>
        public new bool ReadOnly { get => base.ReadOnly; set { base.ReadOnly = value; Increment = value ? 0 : 1; } }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class UltraNumericEditor : UltraNumericEditorBase { }

    public class UltraCheckEditor : CheckBox, ISupportInitialize
    {
        public UltraCheckEditor() { CheckedChanged += (s, e) => CheckedValueChanged?.Invoke(this, EventArgs.Empty); }
        public event EventHandler CheckedValueChanged;
        public event CheckEditor.BeforeCheckStateChangedHandler BeforeCheckStateChanged;
        public object Value { get => Checked; set => Checked = value != null && value != DBNull.Value && Convert.ToBoolean(value); }
        public GlyphInfoBase GlyphInfo { get; set; }
        public UIElementButtonStyle ButtonStyle { get; set; }
        public Color BackColorInternal { get => BackColor; set => BackColor = value; }
        Appearance appearance = new Appearance();
        public Appearance Appearance { get => appearance; set { appearance = value; value?.ApplyTo(this); } }
        protected override void OnClick(EventArgs e)
        {
            if (BeforeCheckStateChanged != null)
            {
                var next = CheckState == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked;
                var a = new BeforeCheckStateChangedEventArgs(next);
                BeforeCheckStateChanged(this, a);
                if (a.Cancel) return;
            }
            base.OnClick(e);
        }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A set of radio buttons built from Items; Value is the checked item's data value.</summary>
    public class UltraOptionSet : FlowLayoutPanel, ISupportInitialize
    {
        int checkedIndex = -1;
        bool building;
        public UltraOptionSet()
        {
            Items.Changed += (s, e) => Build();
            FlowDirection = FlowDirection.TopDown;
            WrapContents = true;
        }
        public event EventHandler ValueChanged;
        public ValueListItemsCollection Items { get; } = new ValueListItemsCollection();
        public ValueList ValueList => Items.ValueList;
        /// <summary>
        /// This BorderStyle hides the panel's own and is only stored, so no border is drawn
        /// whatever it is set to, unlike the Infragistics option set, which draws the chosen
        /// border.
        /// </summary>
        public new UIElementBorderStyle BorderStyle { get; set; }
        public int ItemSpacingVertical { get; set; }
        public int ItemSpacingHorizontal { get; set; }
        public int CheckedIndex
        {
            get => checkedIndex;
            set
            {
                if (value == checkedIndex) return;
                checkedIndex = value;
                building = true;
                for (int i = 0; i < Controls.Count; i++) ((RadioButton)Controls[i]).Checked = i == value;
                building = false;
                Items.ValueList.SelectedIndex = value;
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        public ValueListItem CheckedItem
        {
            get => checkedIndex >= 0 && checkedIndex < Items.Count ? Items[checkedIndex] : null;
            set => CheckedIndex = value == null ? -1 : Items.IndexOf(value);
        }
        public object Value
        {
            get => CheckedItem?.DataValue;
            set => CheckedIndex = Items.FindIndex(i => Equals(i.DataValue, value) || Convert.ToString(i.DataValue) == Convert.ToString(value));
        }
        public override string Text { get => CheckedItem?.DisplayText ?? ""; set { } }
        void Build()
        {
            building = true;
            Controls.Clear();
            for (int i = 0; i < Items.Count; i++)
            {
                int idx = i;
                var rb = new RadioButton { Text = Items[i].ToString(), AutoSize = true, Checked = i == checkedIndex, Margin = new Padding(3, ItemSpacingVertical, ItemSpacingHorizontal + 3, 0) };
                rb.CheckedChanged += (s, e) => { if (!building && rb.Checked) CheckedIndex = idx; };
                Controls.Add(rb);
            }
            building = false;
        }
        public void BeginInit() { }
        public void EndInit() { Build(); }
    }

    public class UltraDateTimeEditor : DateTimePicker, ISupportInitialize
    {
        public UltraDateTimeEditor() { base.ValueChanged += (s, e) => { if (!ranging) ValueChanged?.Invoke(this, EventArgs.Empty); }; Format = DateTimePickerFormat.Short; }
        public new event EventHandler ValueChanged;
        // a new limit moves the value into range without a ValueChanged, as the user changed nothing
        bool ranging;
        public new DateTime MinDate { get => base.MinDate; set { ranging = true; base.MinDate = value; ranging = false; } }
        public new DateTime MaxDate { get => base.MaxDate; set { ranging = true; base.MaxDate = value; ranging = false; } }
        /// <summary>
        /// Here null or DBNull leaves the shown date unchanged, and the getter always returns a
        /// DateTime. The Infragistics editor can hold a null value and show no date.
        /// </summary>
        public new object Value { get => base.Value; set { if (value is DateTime d) base.Value = d; else if (value != null && value != DBNull.Value) base.Value = Convert.ToDateTime(value); } }
        public DateTime DateTime { get => base.Value; set => base.Value = value; }
        public IFormatProvider FormatProvider { get; set; }
        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
        /// <summary>
        /// MaskInput is only stored, so the display follows Format and FormatString. Infragistics
        /// edits the date through this mask.
        /// </summary>
        public string MaskInput { get; set; }
        public string FormatString { get => CustomFormat; set { CustomFormat = value; Format = DateTimePickerFormat.Custom; } }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace Infragistics.Win.UltraWinMaskedEdit
{

    public class UltraMaskedEdit : MaskedTextBox, ISupportInitialize
    {
        public UltraMaskedEdit() { TextChanged += (s, e) => ValueChanged?.Invoke(this, EventArgs.Empty); }
        public event EventHandler ValueChanged;
        public string InputMask
        {
            get => Mask;
            // the Infragistics time mask {time} and the digit placeholder 'n' in WinForms terms
            set => Mask = value == "{time}" ? "00:00" : value?.Replace('n', '0').Replace('#', '9');
        }
        public EditAsType EditAs { get; set; }
        public object Value { get => EditAs == EditAsType.Time && TimeSpan.TryParse(Text, out var t) ? (object)t : Text; set => Text = Convert.ToString(value); }
        public bool Nullable { get; set; }
        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
        Appearance appearance = new Appearance();
        public Appearance Appearance { get => appearance; set { appearance = value; value?.ApplyTo(this); } }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace Infragistics.Win.Misc
{
    public enum GroupBoxHeaderBorderStyle { Default, None, Rectangular }
    public enum GroupBoxViewStyle { Default, Office2007, XP, Standard }

    public class UltraLabel : Label, ISupportInitialize
    {
        Appearance appearance = new Appearance();
        public Appearance Appearance { get => appearance; set { appearance = value; value?.ApplyTo(this); } }
        public Color ImageTransparentColor { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class UltraButton : Button, ISupportInitialize
    {
        Appearance appearance = new Appearance();
        public Appearance Appearance { get => appearance; set { appearance = value; value?.ApplyTo(this); } }
        public UIElementButtonStyle ButtonStyle { get; set; }
        public Color ImageTransparentColor { get; set; }
        public Size ImageSize { get; set; }
        public bool UseAppStyling { get; set; }
        public bool UseOsThemes { get; set; }
        public bool ShowFocusRect { get; set; }
        public bool ShowOutline { get; set; }
        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
        public string ToolTipText { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class UltraGroupBox : GroupBox, ISupportInitialize
    {
        Appearance appearance = new Appearance();
        public Appearance Appearance { get => appearance; set { appearance = value; value?.ApplyTo(this); } }
        public Appearance HeaderAppearance { get; set; } = new Appearance();
        public GroupBoxBorderStyle BorderStyle { get; set; }
        public UIElementBorderStyle HeaderBorderStyle { get; set; }
        public GroupBoxViewStyle ViewStyle { get; set; }
        public bool AutoScroll { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class UltraPanel : Panel
    {
        /// <summary>
        /// ClientArea is the panel itself here, so controls added to it land in the UltraPanel's
        /// own Controls. In Infragistics the client area is a separate container inside the panel.
        /// </summary>
        public Panel ClientArea => this;
        public Appearance Appearance { get; set; } = new Appearance();
    }
}

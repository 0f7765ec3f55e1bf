// Stand-in for Infragistics.Win (Infragistics WinForms base: appearances, value lists, shared event args), not served:
// plain objects holding what the console sets, applied to the WinForms controls the other stand-ins build on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace Infragistics.Shared
{
    /// <summary>Base of the keyed sub-objects (columns, bands, tabs, items).</summary>
    public abstract class KeyedSubObjectBase
    {
        public string Key { get; set; }
        public object Tag { get; set; }
    }
}

namespace Infragistics.Win
{
    public enum Alpha { Default, Opaque, Transparent, UseAlphaLevel }

    public class FontData
    {
        public string Name { get; set; }
        public float SizeInPoints { get; set; }
        public DefaultableBoolean Bold { get; set; }
        public DefaultableBoolean Italic { get; set; }
        public DefaultableBoolean Underline { get; set; }
        public string BoldAsString { get => Bold.ToString(); set => Bold = (DefaultableBoolean)Enum.Parse(typeof(DefaultableBoolean), value); }

        /// <summary>The font these settings give over a base font.</summary>
        public Font Apply(Font baseFont)
        {
            FontStyle style = baseFont.Style;
            // Only True changes the style here, so False keeps a bold, italic or underlined base
            // font as it is, whereas in Infragistics an explicit False turns that style off.
            if (Bold == DefaultableBoolean.True) style |= FontStyle.Bold;
            if (Italic == DefaultableBoolean.True) style |= FontStyle.Italic;
            if (Underline == DefaultableBoolean.True) style |= FontStyle.Underline;
            return new Font(string.IsNullOrEmpty(Name) ? baseFont.FontFamily.Name : Name, SizeInPoints > 0 ? SizeInPoints : baseFont.SizeInPoints, style);
        }
    }

    public abstract class AppearanceBase
    {
        public Color BackColor { get; set; } = Color.Empty;
        public Color BackColor2 { get; set; } = Color.Empty;
        public Color ForeColor { get; set; } = Color.Empty;
        public Color BorderColor { get; set; } = Color.Empty;
        public Color BorderColor3DBase { get; set; } = Color.Empty;
        public Color BackColorDisabled { get; set; } = Color.Empty;
        public Color ForeColorDisabled { get; set; } = Color.Empty;
        public GradientStyle BackGradientStyle { get; set; }
        public GradientAlignment BackGradientAlignment { get; set; }
        public Alpha BackColorAlpha { get; set; }
        public Alpha ImageAlpha { get; set; }
        public Alpha ThemedElementAlpha { get; set; }
        public FontData FontData { get; } = new FontData();
        public object Image { get; set; }
        public Image ImageBackground { get; set; }
        public ImageBackgroundOrigin ImageBackgroundOrigin { get; set; }
        public HAlign ImageHAlign { get; set; }
        public VAlign ImageVAlign { get; set; }
        public HAlign TextHAlign { get; set; }
        public VAlign TextVAlign { get; set; }
        public string TextHAlignAsString { get => TextHAlign.ToString(); set => TextHAlign = (HAlign)Enum.Parse(typeof(HAlign), value); }
        public string TextVAlignAsString { get => TextVAlign.ToString(); set => TextVAlign = (VAlign)Enum.Parse(typeof(VAlign), value); }
        public TextTrimming TextTrimming { get; set; }
        public System.Windows.Forms.Cursor Cursor { get; set; }
        public Alpha BorderAlpha { get; set; }
        /// <summary>Back to the defaults.</summary>
        public void Reset()
        {
            BackColor = BackColor2 = ForeColor = BorderColor = BorderColor3DBase = BackColorDisabled = ForeColorDisabled = Color.Empty;
            BackGradientStyle = default; BackGradientAlignment = default; Image = null; ImageBackground = null; TextHAlign = default; TextVAlign = default;
            FontData.Bold = FontData.Italic = FontData.Underline = DefaultableBoolean.Default; FontData.Name = null; FontData.SizeInPoints = 0;
        }

        /// <summary>Sets the colours and font on a WinForms control.</summary>
        public void ApplyTo(System.Windows.Forms.Control control)
        {
            if (control == null) return;
            // Only the back colour, fore colour, font and image reach the control; gradients,
            // border, disabled and alpha settings, alignments and the cursor are kept but never
            // drawn, unlike Infragistics, which paints them, and a Transparent back colour is
            // skipped as well.
            if (!BackColor.IsEmpty && BackColor != Color.Transparent) control.BackColor = BackColor;
            if (!ForeColor.IsEmpty) control.ForeColor = ForeColor;
            // Italic or underline set alone leaves the control's font unchanged here, though
            // Infragistics shows either by itself.
            if (FontData.Bold == DefaultableBoolean.True || FontData.SizeInPoints > 0 || !string.IsNullOrEmpty(FontData.Name)) control.Font = FontData.Apply(control.Font);
            if (Image is Image img && control is System.Windows.Forms.ButtonBase b) b.Image = img;
            if (Image is Image img2 && control is System.Windows.Forms.Label l) l.Image = img2;
        }

        public void ApplyTo(System.Windows.Forms.DataGridViewCellStyle style, Font baseFont)
        {
            if (!BackColor.IsEmpty && BackColor != Color.Transparent) style.BackColor = BackColor;
            if (!ForeColor.IsEmpty) style.ForeColor = ForeColor;
            // The cell font changes only when Bold is True, so a size, name, italic or underline
            // set alone leaves the cell font as it is, unlike Infragistics.
            if (FontData.Bold == DefaultableBoolean.True && baseFont != null) style.Font = FontData.Apply(baseFont);
        }
    }

    public class Appearance : AppearanceBase
    {
        public Appearance() { }
        public Appearance(string key) { Key = key; }
        public string Key { get; set; }
    }

    public class AppearancesCollection : List<AppearanceBase>
    {
        public new int Add(AppearanceBase a) { base.Add(a); return Count - 1; }
        public Appearance Add(string key) { var a = new Appearance(key); base.Add(a); return a; }
    }

    public class ValueListItem
    {
        public ValueListItem() { }
        public ValueListItem(object dataValue) { DataValue = dataValue; }
        public ValueListItem(object dataValue, string displayText) { DataValue = dataValue; DisplayText = displayText; }
        public object DataValue { get; set; }
        public string DisplayText { get; set; }
        public object Tag { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public int Index { get; internal set; }
        public override string ToString() => DisplayText ?? Convert.ToString(DataValue);
    }

    public class ValueListItemsCollection : List<ValueListItem>
    {
        /// <summary>The list these items form, with the selection an option set keeps.</summary>
        ValueList valueList;
        public ValueList ValueList => valueList ?? (valueList = new ValueList(this));
        public event EventHandler Changed;
        public ValueListItem Add(object dataValue, string displayText) { var i = new ValueListItem(dataValue, displayText); Add(i); return i; }
        public ValueListItem Add(object dataValue) { var i = new ValueListItem(dataValue); Add(i); return i; }
        public new void Add(ValueListItem item) { item.Index = Count; base.Add(item); Changed?.Invoke(this, EventArgs.Empty); }
        public new void AddRange(IEnumerable<ValueListItem> items) { foreach (var i in items) Add(i); }
        public void AddRange(ValueListItem[] items) { foreach (var i in items) Add(i); }
        public new void Clear() { base.Clear(); Changed?.Invoke(this, EventArgs.Empty); }
        public new void Remove(ValueListItem item) { base.Remove(item); Reindex(); }
        public new void RemoveAt(int i) { base.RemoveAt(i); Reindex(); }
        void Reindex() { for (int i = 0; i < Count; i++) this[i].Index = i; Changed?.Invoke(this, EventArgs.Empty); }
    }

    public class ValueList
    {
        public ValueList() { ValueListItems = new ValueListItemsCollection(); }
        public ValueList(int key, string name) : this() { Key = name; }
        public string Key { get; set; }
        internal ValueList(ValueListItemsCollection items) { ValueListItems = items; }
        public ValueListItemsCollection ValueListItems { get; }
        public int SelectedIndex { get; set; } = -1;
        public ValueListItem SelectedItem => SelectedIndex >= 0 && SelectedIndex < ValueListItems.Count ? ValueListItems[SelectedIndex] : null;
        public ValueListItem FindByDataValue(object value)
        {
            foreach (var i in ValueListItems) if (Equals(i.DataValue, value) || Convert.ToString(i.DataValue) == Convert.ToString(value)) return i;
            return null;
        }
    }

    public class ValueListsCollection : List<ValueList>
    {
        public ValueList Add(string key) { var v = new ValueList { Key = key }; Add(v); return v; }
        /// <summary>
        /// An unknown key gives null here, whereas Infragistics keyed collections throw.
        /// </summary>
        public ValueList this[string key] { get { return Find(v => v.Key == key); } }
        public bool Exists(string key) => Find(v => v.Key == key) != null;
    }

    public enum DataFilterRelationship { Equal, NotEqual, LessThan, GreaterThan, LessThanOrEqual, GreaterThanOrEqual }

    public class BeforeExitEditModeEventArgs : CancelEventArgs
    {
        public BeforeExitEditModeEventArgs(bool forceExit, bool cancellingEditOperation) { ForceExit = forceExit; CancellingEditOperation = cancellingEditOperation; }
        public bool ForceExit { get; }
        public bool CancellingEditOperation { get; }
    }
    public delegate void BeforeExitEditModeEventHandler(object sender, BeforeExitEditModeEventArgs e);

    public class BeforeCheckStateChangedEventArgs : CancelEventArgs
    {
        public BeforeCheckStateChangedEventArgs(System.Windows.Forms.CheckState newState) { NewCheckState = newState; }
        public System.Windows.Forms.CheckState NewCheckState { get; }
    }

    public class CheckEditor
    {
        public delegate void BeforeCheckStateChangedHandler(object sender, BeforeCheckStateChangedEventArgs e);
    }

    /// <summary>The editor a grid column edits its cells with; ValueChanged fires when a cell of the column changes.</summary>
    public class EmbeddableEditorBase
    {
        public event EventHandler ValueChanged;
        public object Value { get; private set; }
        public void RaiseValueChanged(object value) { Value = value; ValueChanged?.Invoke(this, EventArgs.Empty); }
    }

    public class GlyphInfoBase { public string Name { get; set; } }

    public static class UIElementDrawParams
    {
        /// <summary>
        /// These hold only a name and draw nothing, unlike the Infragistics glyph infos, which
        /// paint the check box.
        /// </summary>
        public static GlyphInfoBase Office2007CheckBoxGlyphInfo { get; } = new GlyphInfoBase { Name = "Office2007CheckBox" };
        public static GlyphInfoBase StandardCheckBoxGlyphInfo { get; } = new GlyphInfoBase { Name = "StandardCheckBox" };
    }

    public class EditorButton
    {
        public EditorButton() { }
        public EditorButton(string key) { Key = key; }
        public string Key { get; set; }
        public string Text { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public object Tag { get; set; }
    }

    public class EditorButtonsCollection : List<EditorButton>
    {
        public EditorButton this[string key] => Find(b => b.Key == key);
    }

    public class EditorButtonEventArgs : EventArgs
    {
        public EditorButtonEventArgs(EditorButton button, object context) { Button = button; Context = context; }
        public EditorButton Button { get; }
        public object Context { get; }
    }
    public delegate void EditorButtonEventHandler(object sender, EditorButtonEventArgs e);
}

// Stand-in for the Infragistics WinForms enumerations the console's designer code sets (values named as the callers name them).
namespace Infragistics.Win
{
    /// <summary>
    /// Each enum in these stubs declares only the members the designer code names, so any other
    /// Infragistics member fails to compile against them.
    /// </summary>
    public enum AutoCompleteMode { None, Suggest, SuggestAppend }
    public enum AutoSuggestFilterMode { Contains }
    public enum ButtonDisplayStyle { Default, Always, OnMouseEnter }
    public enum DefaultableBoolean { Default, False, True }
    public enum EmbeddableElementDisplayStyle { Default, Flat, FlatBorderSingleStrokeFocusBeforeMouseOver, FlatBorderless, FlatLook, FlatThemed, FlatWithThickRoundedFocusBorders, HighContrast, Office2003, Office2007, Office2010, Standard, UltraFlat, VisualStudio2005, WindowsVista }
    public enum GradientAlignment { Default, Element }
    public enum GradientStyle { Default, Elliptical, ForwardDiagonal, Horizontal, HorizontalBump, Vertical, VerticalBump }
    public enum HAlign { Default, Center, Left, Right }
    public enum HeaderStyle { Default, Standard, WindowsVista, WindowsXPCommand, XPThemed }
    public enum ImageBackgroundOrigin { Default, Form, Header, Item, PaddingEdge, PartVisibleArea, TabPageClientArea }
    public enum ShowInkButton { Auto, Never }
    public enum TextTrimming { Default, EllipsisCharacter, Word }
    public enum ToolTipImage { Default, Info }
    public enum UIElementBorderStyle { Default, Dotted, Inset, InsetSoft, None, Solid }
    public enum UIElementButtonStyle { Default, Button, ButtonSoftExtended, Office2003ToolbarButton, Office2007RibbonButton, Office2010ToolButton, Office2013, OfficeXPButton, PopupBorderless, VisualStudio2005Button, WindowsVista, WindowsVistaButton }
    public enum VAlign { Default, Middle }
}

namespace Infragistics.Win.Layout
{
    public enum GridBagLayoutAllowMoving { AllowAll, AllowMovingWithinGroup, AllowSpanMoving, Allowed, Both, GridBag, None, WithinGroup }
    public enum GridBagLayoutAllowSpanSizing { Both, GridBag, Horizontal, LabelsAndCells, None }
}

namespace Infragistics.Win.Misc
{
    public enum GroupBoxBorderStyle { Default, Division, Etched, Formset, Header, None, Office2003, Office2007, Office2007SystemBorder, RaisedSolid, RaisedThick, RectangleBorder, Rectangular, Rectangular3D, RectangularRaised, RectangularSolid, Rounded, Rounded1, Rounded3, Rounded4, RoundedSoft, RoundedSoftAndInner, RoundedSolid, RoundedSquare10, Solid, SquareSolid, Standard }
}

namespace Infragistics.Win.UltraWinEditors
{
    public enum NumericType { Decimal, Double, Integer }
}

namespace Infragistics.Win.UltraWinExplorerBar
{
    public enum GroupStyle { ControlContainer, ControlContainerFilledNoExpansionIndicator, ControlPanel, ExplorerBarExpandableNoBorders, ExplorerBarNavigationPane, LargeImagesWithText, ListBar, UltraToolbar }
    public enum ItemStyle { CaptionOnly, FlatImageAndText, Large, List, StateButton, VisualStudio2008, WindowsMediaPlayerListItems }
    public enum UltraExplorerBarStyle { ExplorerBar, ExplorerBarView, ListView, Listbar, OutlookNavigationPane, VisualStudio2005Toolbox }
    public enum UltraExplorerBarViewStyle { Office2003 }
}

namespace Infragistics.Win.UltraWinGrid
{
    public enum Activation { AllowEdit, ActivateOnly, Disabled, NoEdit }
    public enum AllowAddNew { Default, No, TemplateOnBottom, Yes }
    public enum AllowColMoving { NotAllowed, WithinBand, WithinGroup }
    /// <summary>
    /// Only None is declared, while the grid's own AllowColSizing also offers Default, Free and
    /// Synchronized.
    /// </summary>
    public enum AllowColSizing { None }
    public enum AllowColSwapping { NotAllowed, WithinBand, WithinGroup }
    public enum AllowGroupMoving { NotAllowed, WithinBand, WithinGroup }
    public enum AllowGroupSwapping { NotAllowed, WithinBand, WithinGroup, WithinGroups, WithinGroupsOfSameLevel }
    public enum AllowMultiCellOperation { Default, None }
    public enum AllowRowSummaries { False, True }
    public enum AutoFitStyle { None, ExtendLastColumn, ResizeAllColumns }
    public enum ButtonDisplayStyle { Always, OnCellActivate }
    public enum CellClickAction { Default, CellSelect, Edit, EditAndSelectText, RowSelect }
    /// <summary>
    /// Only SiblingRowsOnly is declared, whereas Infragistics also offers modes such as None,
    /// VisibleRows and AllRowsInBand.
    /// </summary>
    public enum ColumnAutoSizeMode { SiblingRowsOnly }
    public enum ColumnSizingArea { AllColumnHeaders, EntireColumn }
    public enum ColumnStyle { Default, CheckBox, DropDownList, Edit, Image }
    public enum EmptyRowStyle { AutoEdit, ExtendFirstCell, ExtendRowSelector, HideRowSelector }
    public enum ExcludeFromColumnChooser { Always, True }
    public enum GroupByRowInitialExpansionState { Expanded }
    public enum HeaderCheckBoxSynchronization { Default, RowsCollection }
    public enum HeaderCheckBoxVisibility { Default, Always, Never }
    public enum HeaderClickAction { Select, SortMulti, SortSingle }
    public enum NewColumnLoadStyle { Hide }
    public enum RowLayoutSizing { Both, GridBag, Horizontal, None }
    public enum RowSelectorHeaderStyle { ColumnChooserButton, ColumnChooserButtonWithSortIndicator, ExtendFirstColumn, SeparateElement, WindowsXPCommand }
    public enum RowSizing { AutoFree, Fixed, Free }
    public enum ScrollBounds { ScrollToFill, ScrollToLastItem }
    public enum ScrollStyle { Deferred, Immediate }
    public enum Scrollbars { Both, Horizontal, Vertical }
    public enum SelectType { Default, Extended, ExtendedAutoDrag, None, Single }
    public enum SiblingRow { Next, Previous }
    public enum SortIndicator { Ascending, Descending, Disabled, None }
    public enum SpecialRowSeparator { None }
    public enum SummaryDisplayAreas { BottomFixed }
    public enum SummaryPosition { UseSummaryPositionColumn }
    /// <summary>
    /// Only Sum is declared, whereas the Infragistics SummaryType also has Average, Count, Minimum,
    /// Maximum and others.
    /// </summary>
    public enum SummaryType { Sum }
    public enum TipStyle { Hide, Show }
    public enum UltraComboStyle { DropDown, DropDownList }
    /// <summary>
    /// Only SingleBand is declared, where the Infragistics grid also has MultiBand.
    /// </summary>
    public enum ViewStyle { SingleBand }
    public enum ViewStyleBand { OutlookGroupBy }
}

namespace Infragistics.Win.UltraWinListView
{
    public enum SelectionType { Single }
    public enum UltraListViewStyle { List }
}

namespace Infragistics.Win.UltraWinMaskedEdit
{
    public enum EditAsType { Date, Integer, String, Time, UseSpecifiedMask }
    public enum MaskMode { IncludeBoth, IncludeLiterals, IncludePromptChars, Raw }
}

namespace Infragistics.Win.UltraWinProgressBar
{
    public enum ProgressBarStyle { Blocks, Continuous }
}

namespace Infragistics.Win.UltraWinSchedule
{
    public enum ViewStyle { Office2007, Simple, VisualStudio2005Toolbox }
}

namespace Infragistics.Win.UltraWinStatusBar
{
    public enum PanelSizingMode { Automatic, Spring }
    public enum PanelStyle { Default, Progress, Text }
    public enum ViewStyle { Office2007 }
}

namespace Infragistics.Win.UltraWinTabControl
{
    public enum UltraTabControlStyle { ExcelTab, Office2010, VisualStudio, Wizard }
    public enum ViewStyle { Office2010, Standard, VisualStudio }
}


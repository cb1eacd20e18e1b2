namespace Fentato.Interface;

/// <summary>
/// Which color from the window&apos;s color object to retrieve from WindowColor().
/// </summary>
public enum ColorWhich : uint
{
    /// <summary>
    /// The values are sparse and jump to 100 and 101. Do not treat them as array indexes.
    /// </summary>
    NoColor = 0,
    /// <summary>
    /// used as background for e.g. BButton and BWindow
    /// </summary>
    PanelBackgroundColor = 1,
    /// <summary>
    /// used as text color in BWindows
    /// </summary>
    PanelTextColor = 10,
    /// <summary>
    /// used as background for e.g. text editing areas
    /// </summary>
    DocumentBackgroundColor = 11,
    /// <summary>
    /// used as text color in text editing areas
    /// </summary>
    DocumentTextColor = 12,
    /// <summary>
    /// used in the background of e.g. BTextControl views, BButton focus state
    /// </summary>
    ControlBackgroundColor = 13,
    /// <summary>
    /// used in text in the background of e.g. BTextControl views
    /// </summary>
    ControlTextColor = 14,
    /// <summary>
    /// This has no summary. Its value 15 sits between the control entries.
    /// </summary>
    ControlBorderColor = 15,
    /// <summary>
    /// used in the "hover" (mouse over) highlight state for controls like BButton, BCheckBox, BRadioButton, BTab (ToolTray), BTextControl
    /// </summary>
    ControlHighlightColor = 16,
    /// <summary>
    /// used as a check-mark for boolean controls like BCheckBox, BMenuItem, BRadioButton
    /// </summary>
    ControlMarkColor = 27,
    /// <summary>
    /// used as a base color for navigational controls like scroll bars, sliders, scroll views
    /// </summary>
    NavigationBaseColor = 4,
    /// <summary>
    /// used to convey "pulse" indicators for navigational controls showing progress during waits for I/O
    /// </summary>
    NavigationPulseColor = 17,
    /// <summary>
    /// Values 18 and 19 are assigned apart from the other control colors.
    /// </summary>
    ShineColor = 18,
    ShadowColor = 19,
    /// <summary>
    /// unvisited link color
    /// </summary>
    LinkTextColor = 33,
    /// <summary>
    /// used when the mouse is over link
    /// </summary>
    LinkHoverColor = 34,
    /// <summary>
    /// visited link color
    /// </summary>
    LinkVisitedColor = 35,
    /// <summary>
    /// used to flag that the user clicked on the link
    /// </summary>
    LinkActiveColor = 36,
    /// <summary>
    /// unselected BMenuItem w/in BMenu
    /// </summary>
    MenuBackgroundColor = 2,
    /// <summary>
    /// selected BMenuItem w/in BMenu
    /// </summary>
    MenuSelectedBackgroundColor = 6,
    /// <summary>
    /// un-selected BMenuItem w/in BMenu
    /// </summary>
    MenuItemTextColor = 7,
    /// <summary>
    /// selected BMenuItem w/in BMenu
    /// </summary>
    MenuSelectedItemTextColor = 8,
    /// <summary>
    /// This has the value 9 and no summary.
    /// </summary>
    MenuSelectedBorderColor = 9,
    /// <summary>
    /// unselected item BListItem w/in BListView
    /// </summary>
    ListBackgroundColor = 28,
    /// <summary>
    /// selected BListItem w/in BListView
    /// </summary>
    ListSelectedBackgroundColor = 29,
    /// <summary>
    /// unselected BListItem w/in BListView
    /// </summary>
    ListItemTextColor = 30,
    /// <summary>
    /// selected BListItem w/in BListView
    /// </summary>
    ListSelectedItemTextColor = 31,
    /// <summary>
    /// The scroll bar, tooltip and status colors are spread across 20, 21, 32 and 37.
    /// </summary>
    ScrollBarThumbColor = 32,
    ToolTipBackgroundColor = 20,
    ToolTipTextColor = 21,
    StatusBarColor = 37,
    /// <summary>
    /// Success and failure use 100 and 101, well past the other entries.
    /// </summary>
    SuccessColor = 100,
    FailureColor = 101,
    /// <summary>
    /// The window colors use 3 and 22 through 26.
    /// </summary>
    WindowTabColor = 3,
    WindowTextColor = 22,
    WindowInactiveTabColor = 23,
    WindowInactiveTextColor = 24,
    WindowBorderColor = 25,
    WindowInactiveBorderColor = 26,
    /// <summary>
    /// KeyboardNavigationColor shares 4 with NavigationBaseColor, and MenuSelectionBackgroundColor
    /// shares 6 with MenuSelectedBackgroundColor. Each pair cannot both appear as case labels.
    /// </summary>
    KeyboardNavigationColor = NavigationBaseColor,
    MenuSelectionBackgroundColor = MenuSelectedBackgroundColor,
    /// <summary>
    /// Desktop fills value 5.
    /// </summary>
    DesktopColor = 5,
}

namespace Fentato.App;

/// <summary>
/// Defines reserved BMessage commands.
/// </summary>
public enum SystemMessageCode : uint
{
    /// <summary>
    /// The application displays general information about itself.
    /// </summary>
    AboutRequested = 1598112338,
    /// <summary>
    /// A window gained focus.
    /// </summary>
    WindowActivated = 1598112596,
    /// <summary>
    /// The application gained focus.
    /// </summary>
    AppActivated = 1598112596,
    /// <summary>
    /// An external program or Tracker sent command-line arguments to the application.
    /// </summary>
    ArgvReceived = 1598116423,
    /// <summary>
    /// The application is asked to terminate.
    /// </summary>
    QuitRequested = 1599165009,
    /// <summary>
    /// The application, or one of its windows, is asked to close.
    /// </summary>
    CloseRequested = 1599165009,
    /// <summary>
    /// The modal user interaction is canceled.
    /// </summary>
    Cancel = 1598246467,
    /// <summary>
    /// Part of the application wants to be redrawn.
    /// </summary>
    Invalidate = 1598641740,
    /// <summary>
    /// A key was pressed or is repeating.
    /// </summary>
    KeyDown = 1598773572,
    /// <summary>
    /// A key was released.
    /// </summary>
    KeyUp = 1598773589,
    /// <summary>
    /// A key was pressed or is repeating and no keymap is available.
    /// </summary>
    UnmappedKeyDown = 1599425348,
    /// <summary>
    /// A key was released and no keymap is available.
    /// </summary>
    UnmappedKeyUp = 1599425365,
    /// <summary>
    /// A keyboard mapping was changed.
    /// </summary>
    KeyMapLoaded = 1598770508,
    /// <summary>
    /// The preferred layout of the window should be calculated.
    /// </summary>
    LayoutWindow = 1598832985,
    /// <summary>
    /// One of the modifier keys was pressed or released.
    /// </summary>
    ModifiersChanged = 1598899016,
    /// <summary>
    /// The window should be minimized or restored.
    /// </summary>
    Minimize = 1599556942,
    /// <summary>
    /// A mouse button was pressed.
    /// </summary>
    MouseDown = 1598899278,
    /// <summary>
    /// The mouse was moved.
    /// </summary>
    MouseMoved = 1598901590,
    /// <summary>
    /// The mouse pointer entered or exited the bounds of the view.
    /// </summary>
    MouseEnterExit = 1598899544,
    /// <summary>
    /// The mouse pointer hasn’t moved recently.
    /// </summary>
    MouseIdle = 1598903113,
    /// <summary>
    /// A mouse button was released.
    /// </summary>
    MouseUp = 1598903632,
    /// <summary>
    /// The mouse’s scroll wheel has been moved.
    /// </summary>
    MouseWheelChanged = 1598904131,
    /// <summary>
    /// Something should be opened in a given workspace.
    /// </summary>
    OpenInWorkspace = 1599035219,
    /// <summary>
    /// The server indicates an installed package has changed.
    /// </summary>
    PackageUpdate = 1599097685,
    /// <summary>
    /// The printer list was changed.
    /// </summary>
    PrinterChanged = 1599095624,
    /// <summary>
    /// The periodic pulse message that is sent when a BWindow's pulse rate is greater than 0.
    /// </summary>
    Pulse = 1599100236,
    /// <summary>
    /// The application is about to run.
    /// </summary>
    ReadyToRun = 1599231058,
    /// <summary>
    /// A list of entry references to be opened.
    /// </summary>
    RefsReceived = 1599230531,
    /// <summary>
    /// The overlay lock should be released.
    /// </summary>
    ReleaseOverlayLock = 1599229782,
    /// <summary>
    /// The overlay lock should be acquired.
    /// </summary>
    AcquireOverlayLock = 1598115670,
    /// <summary>
    /// The display settings were changed.
    /// </summary>
    ScreenChanged = 1599292232,
    /// <summary>
    /// The control was changed by the user.
    /// </summary>
    ValueChanged = 1599488840,
    /// <summary>
    /// A new translator was added.
    /// </summary>
    TranslatorAdded = 1598116436,
    /// <summary>
    /// A translator was removed.
    /// </summary>
    TranslatorRemoved = 1599230548,
    /// <summary>
    /// A translator was deleted.
    /// </summary>
    DeleteTranslator = 1598313044,
    /// <summary>
    /// The view was moved.
    /// </summary>
    ViewMoved = 1599491414,
    /// <summary>
    /// The view was resized.
    /// </summary>
    ViewResized = 1599492691,
    /// <summary>
    /// The window was moved.
    /// </summary>
    WindowMoved = 1599556950,
    /// <summary>
    /// The window was resized.
    /// </summary>
    WindowResized = 1599558227,
    /// <summary>
    /// The set of visible workspaces has changed.
    /// </summary>
    WorkspacesChanged = 1599554375,
    /// <summary>
    /// Windows have been made visible on, or hidden from, the current workspace.
    /// </summary>
    WorkspaceActivated = 1599553859,
    /// <summary>
    /// The zoom (minimize/restore) button was clicked.
    /// </summary>
    Zoom = 1599560269,
    /// <summary>
    /// System-wide color properties were changed.
    /// </summary>
    ColorsUpdated = 1598245973,
    /// <summary>
    /// The default plain or fixed-width font was changed.
    /// </summary>
    FontsUpdated = 1598443093,
    /// <summary>
    /// Add-ons to Tracker need to have display areas updated.
    /// </summary>
    TrackerAddonMessage = 1599357261,
    /// <summary>
    /// The members from here on have no summaries and keep their trailing underscores. They are
    /// reserved codes like the ones above and must not collide with any other value in this enum.
    /// </summary>
    APP_MENU_ = 1598115150,
    BROWSER_MENUS_ = 1598181965,
    MENU_EVENT_ = 1598899542,
    PING_ = 1599095372,
    QUIT_ = 1599162708,
    VOLUME_MOUNTED_ = 1598969420,
    VOLUME_UNMOUNTED_ = 1599492685,
    MESSAGE_DROPPED_ = 1598899280,
    DISPOSE_DRAG_ = 1598312516,
    MENUS_DONE_ = 1598901828,
    SHOW_DRAG_HANDLES_ = 1599292488,
    EVENTS_PENDING_ = 1598379600,
    UPDATE_ = 1599426628,
    UPDATE_IF_NEEDED_ = 1599426638,
    PRINTER_INFO_ = 1599097166,
    SETUP_PRINTER_ = 1599296848,
    SELECT_PRINTER_ = 1599099724
}

using System.Runtime.CompilerServices;
using Fentato.Interface;

namespace Fentato.App;

/// <summary>
/// Exposes global variables and functions from the Application Kit.
/// </summary>
public static class Symbols
{
    /// <summary>
    /// The application displays general information about itself.
    /// </summary>
    public const uint B_ABOUT_REQUESTED = 1598112338;
    /// <summary>
    /// A window gained focus.
    /// </summary>
    public const uint B_WINDOW_ACTIVATED = 1598112596;
    /// <summary>
    /// The application gained focus.
    /// </summary>
    public const uint B_APP_ACTIVATED = 1598112596;
    /// <summary>
    /// An external program or Tracker sent command-line arguments to the application.
    /// </summary>
    public const uint B_ARGV_RECEIVED = 1598116423;
    /// <summary>
    /// The application is asked to terminate.
    /// </summary>
    public const uint B_QUIT_REQUESTED = 1599165009;
    /// <summary>
    /// The application, or one of its windows, is asked to close.
    /// </summary>
    public const uint B_CLOSE_REQUESTED = 1599165009;
    /// <summary>
    /// The modal user interaction is canceled.
    /// </summary>
    public const uint B_CANCEL = 1598246467;
    /// <summary>
    /// Part of the application wants to be redrawn.
    /// </summary>
    public const uint B_INVALIDATE = 1598641740;
    /// <summary>
    /// A key was pressed or is repeating.
    /// </summary>
    public const uint B_KEY_DOWN = 1598773572;
    /// <summary>
    /// A key was released.
    /// </summary>
    public const uint B_KEY_UP = 1598773589;
    /// <summary>
    /// A key was pressed or is repeating and no keymap is available.
    /// </summary>
    public const uint B_UNMAPPED_KEY_DOWN = 1599425348;
    /// <summary>
    /// A key was released and no keymap is available.
    /// </summary>
    public const uint B_UNMAPPED_KEY_UP = 1599425365;
    /// <summary>
    /// A keyboard mapping was changed.
    /// </summary>
    public const uint B_KEY_MAP_LOADED = 1598770508;
    /// <summary>
    /// The preferred layout of the window should be calculated.
    /// </summary>
    public const uint B_LAYOUT_WINDOW = 1598832985;
    /// <summary>
    /// One of the modifier keys was pressed or released.
    /// </summary>
    public const uint B_MODIFIERS_CHANGED = 1598899016;
    /// <summary>
    /// The window should be minimized or restored.
    /// </summary>
    public const uint B_MINIMIZE = 1599556942;
    /// <summary>
    /// A mouse button was pressed.
    /// </summary>
    public const uint B_MOUSE_DOWN = 1598899278;
    /// <summary>
    /// The mouse was moved.
    /// </summary>
    public const uint B_MOUSE_MOVED = 1598901590;
    /// <summary>
    /// The mouse pointer entered or exited the bounds of the view.
    /// </summary>
    public const uint B_MOUSE_ENTER_EXIT = 1598899544;
    /// <summary>
    /// The mouse pointer hasn’t moved recently.
    /// </summary>
    public const uint B_MOUSE_IDLE = 1598903113;
    /// <summary>
    /// A mouse button was released.
    /// </summary>
    public const uint B_MOUSE_UP = 1598903632;
    /// <summary>
    /// The mouse’s scroll wheel has been moved.
    /// </summary>
    public const uint B_MOUSE_WHEEL_CHANGED = 1598904131;
    /// <summary>
    /// Something should be opened in a given workspace.
    /// </summary>
    public const uint B_OPEN_IN_WORKSPACE = 1599035219;
    /// <summary>
    /// The server indicates an installed package has changed.
    /// </summary>
    public const uint B_PACKAGE_UPDATE = 1599097685;
    /// <summary>
    /// The printer list was changed.
    /// </summary>
    public const uint B_PRINTER_CHANGED = 1599095624;
    /// <summary>
    /// The periodic pulse message that is sent when a BWindow's pulse rate is greater than 0.
    /// </summary>
    public const uint B_PULSE = 1599100236;
    /// <summary>
    /// The application is about to run.
    /// </summary>
    public const uint B_READY_TO_RUN = 1599231058;
    /// <summary>
    /// A list of entry references to be opened.
    /// </summary>
    public const uint B_REFS_RECEIVED = 1599230531;
    /// <summary>
    /// The overlay lock should be released.
    /// </summary>
    public const uint B_RELEASE_OVERLAY_LOCK = 1599229782;
    /// <summary>
    /// The overlay lock should be acquired.
    /// </summary>
    public const uint B_ACQUIRE_OVERLAY_LOCK = 1598115670;
    /// <summary>
    /// The display settings were changed.
    /// </summary>
    public const uint B_SCREEN_CHANGED = 1599292232;
    /// <summary>
    /// The control was changed by the user.
    /// </summary>
    public const uint B_VALUE_CHANGED = 1599488840;
    /// <summary>
    /// A new translator was added.
    /// </summary>
    public const uint B_TRANSLATOR_ADDED = 1598116436;
    /// <summary>
    /// A translator was removed.
    /// </summary>
    public const uint B_TRANSLATOR_REMOVED = 1599230548;
    /// <summary>
    /// A translator was deleted.
    /// </summary>
    public const uint B_DELETE_TRANSLATOR = 1598313044;
    /// <summary>
    /// The view was moved.
    /// </summary>
    public const uint B_VIEW_MOVED = 1599491414;
    /// <summary>
    /// The view was resized.
    /// </summary>
    public const uint B_VIEW_RESIZED = 1599492691;
    /// <summary>
    /// The window was moved.
    /// </summary>
    public const uint B_WINDOW_MOVED = 1599556950;
    /// <summary>
    /// The window was resized.
    /// </summary>
    public const uint B_WINDOW_RESIZED = 1599558227;
    /// <summary>
    /// The set of visible workspaces has changed.
    /// </summary>
    public const uint B_WORKSPACES_CHANGED = 1599554375;
    /// <summary>
    /// Windows have been made visible on, or hidden from, the current workspace.
    /// </summary>
    public const uint B_WORKSPACE_ACTIVATED = 1599553859;
    /// <summary>
    /// The zoom (minimize/restore) button was clicked.
    /// </summary>
    public const uint B_ZOOM = 1599560269;
    /// <summary>
    /// System-wide color properties were changed.
    /// </summary>
    public const uint B_COLORS_UPDATED = 1598245973;
    /// <summary>
    /// The default plain or fixed-width font was changed.
    /// </summary>
    public const uint B_FONTS_UPDATED = 1598443093;
    /// <summary>
    /// Add-ons to Tracker need to have display areas updated.
    /// </summary>
    public const uint B_TRACKER_ADDON_MESSAGE = 1599357261;
    /// <summary>
    /// A property is being set.
    /// </summary>
    public const uint B_SET_PROPERTY = 1347634516;
    /// <summary>
    /// A property is being returned.
    /// </summary>
    public const uint B_GET_PROPERTY = 1346848084;
    /// <summary>
    /// Create a new value for a property.
    /// </summary>
    public const uint B_CREATE_PROPERTY = 1346589268;
    /// <summary>
    /// Delete a value for a property.
    /// </summary>
    public const uint B_DELETE_PROPERTY = 1346651468;
    /// <summary>
    /// Return a count of all values for a property.
    /// </summary>
    public const uint B_COUNT_PROPERTIES = 1346588244;
    /// <summary>
    /// Execute the specified property.
    /// </summary>
    public const uint B_EXECUTE_PROPERTY = 1346721861;
    /// <summary>
    /// Return a message with supported suites.
    /// </summary>
    public const uint B_GET_SUPPORTED_SUITES = 1398098260;
    /// <summary>
    /// Perform an undo operation.
    /// </summary>
    public const uint B_UNDO = 1431192655;
    /// <summary>
    /// Perform a redo operation.
    /// </summary>
    public const uint B_REDO = 1380271183;
    /// <summary>
    /// The text or object the receiver designates should be cut to the clipboard.
    /// </summary>
    public const uint B_CUT = 1128486228;
    /// <summary>
    /// The text or object the receiver designates should be copied to the clipboard.
    /// </summary>
    public const uint B_COPY = 1129271385;
    /// <summary>
    /// The text or object on the clipboard should be copied into the receiver.
    /// </summary>
    public const uint B_PASTE = 1347638341;
    /// <summary>
    /// The entire contents of the receiver should be selected.
    /// </summary>
    public const uint B_SELECT_ALL = 1396788300;
    /// <summary>
    /// A save request should be issued.
    /// </summary>
    public const uint B_SAVE_REQUESTED = 1396790853;
    /// <summary>
    /// Issued when an application sends a message with a command it doesn’t recognize.
    /// </summary>
    public const uint B_MESSAGE_NOT_UNDERSTOOD = 1296977748;
    /// <summary>
    /// This flag is set when the receiver will not be sending a reply.
    /// </summary>
    public const uint B_NO_REPLY = 1313820229;
    /// <summary>
    /// This BMessage is a reply to a previously sent BMessage.
    /// </summary>
    public const uint B_REPLY = 1380994137;
    /// <summary>
    /// Raw unformatted data has been received (from a drop).
    /// </summary>
    public const uint B_SIMPLE_DATA = 1145132097;
    /// <summary>
    /// Raw unformatted data that must conform to a MIME type has been received (from a drop).
    /// </summary>
    public const uint B_MIME_DATA = 1296649541;
    /// <summary>
    /// An archived object has been received (from a drop).
    /// </summary>
    public const uint B_ARCHIVED_OBJECT = 1095910230;
    /// <summary>
    /// An observer should update its status bar.
    /// </summary>
    public const uint B_UPDATE_STATUS_BAR = 1396856144;
    /// <summary>
    /// An observer should clear its status bar.
    /// </summary>
    public const uint B_RESET_STATUS_BAR = 1396855379;
    /// <summary>
    /// Represents notification of file system changes.
    /// </summary>
    public const uint B_NODE_MONITOR = 1313099086;
    /// <summary>
    /// Indicates that the notifying volume or query changed.
    /// </summary>
    public const uint B_QUERY_UPDATE = 1364545604;
    /// <summary>
    /// Requests an entity that can respond to a message.
    /// </summary>
    public const uint B_ENDORSABLE = 1162757199;
    /// <summary>
    /// Requests a the copy target handler.
    /// </summary>
    public const uint B_COPY_TARGET = 1145324368;
    /// <summary>
    /// Requests a the move target handler.
    /// </summary>
    public const uint B_MOVE_TARGET = 1145326934;
    /// <summary>
    /// Requests a the trash target handler.
    /// </summary>
    public const uint B_TRASH_TARGET = 1145328205;
    /// <summary>
    /// Requests a the link target handler.
    /// </summary>
    public const uint B_LINK_TARGET = 1145326670;
    /// <summary>
    /// Indicates that the notifying app_server experienced a change in its registered input devices.
    /// </summary>
    public const uint B_INPUT_DEVICES_CHANGED = 1229210440;
    /// <summary>
    /// Indicates that an input method encountered an event.
    /// </summary>
    public const uint B_INPUT_METHOD_EVENT = 1229800790;
    /// <summary>
    /// Moves a BWindow to a point.
    /// </summary>
    public const uint B_WINDOW_MOVE_TO = 1464094036;
    /// <summary>
    /// Moves a window the specified amount along both dimensions.
    /// </summary>
    public const uint B_WINDOW_MOVE_BY = 1464094018;
    /// <summary>
    /// Relaunch a BApplication using the current caller's set of messages if that application is already launched.
    /// </summary>
    public const uint B_SILENT_RELAUNCH = 1095910732;
    /// <summary>
    /// The observer is notified of one or more property changes.
    /// </summary>
    public const uint B_OBSERVER_NOTICE_CHANGE = 1314145096;
    /// <summary>
    /// A control was clicked/invoked.
    /// </summary>
    public const uint B_CONTROL_INVOKED = 1128879691;
    /// <summary>
    /// A control was modified/updated.
    /// </summary>
    public const uint B_CONTROL_MODIFIED = 1129140036;
    /// <summary>
    /// no specifier present, the default non-optional value
    /// </summary>
    public const uint B_NO_SPECIFIER = 0;
    /// <summary>
    /// Specifier kinds are small sequential values from 0 through 7. Values from B_SPECIFIERS_END
    /// (128) up are open for user extensions, so anything added here must stay below 128.
    /// </summary>
    public const uint B_DIRECT_SPECIFIER = 1;
    public const uint B_INDEX_SPECIFIER = 2;
    public const uint B_REVERSE_INDEX_SPECIFIER = 3;
    public const uint B_RANGE_SPECIFIER = 4;
    public const uint B_REVERSE_RANGE_SPECIFIER = 5;
    public const uint B_NAME_SPECIFIER = 6;
    public const uint B_ID_SPECIFIER = 7;
    /// <summary>
    /// user extensions may start from here
    /// </summary>
    public const uint B_SPECIFIERS_END = 128;
    /// <summary>
    /// specifies "all" properties for this observer.
    /// </summary>
    public const uint B_OBSERVER_OBSERVE_ALL = 4294967295;
    /// <summary>
    /// The clipboard contents changed.
    /// </summary>
    public const uint B_CLIPBOARD_CHANGED = 1129071432;
    /// <summary>
    /// any message delivery
    /// </summary>
    public const uint B_ANY_DELIVERY = 0;
    /// <summary>
    /// only dropped messages
    /// </summary>
    public const uint B_DROPPED_DELIVERY = 1;
    /// <summary>
    /// only regularly sent messages
    /// </summary>
    public const uint B_PROGRAMMED_DELIVERY = 2;
    /// <summary>
    /// any origin
    /// </summary>
    public const uint B_ANY_SOURCE = 0;
    /// <summary>
    /// only messages from other machine
    /// </summary>
    public const uint B_REMOTE_SOURCE = 1;
    /// <summary>
    /// only messages from this machine
    /// </summary>
    public const uint B_LOCAL_SOURCE = 2;
    /// <summary>
    /// message will be deleted
    /// </summary>
    public const uint B_SKIP_MESSAGE = 0;
    /// <summary>
    /// message will passed on
    /// </summary>
    public const uint B_DISPATCH_MESSAGE = 1;
    /// <summary>
    /// These mirror ValueKind and WatchingRequestFlags. The request values are powers of two so
    /// they can be OR-ed together, for example 1 | 4 = 5 for launched plus activated.
    /// </summary>
    public const uint B_COMMAND_KIND = 0;
    public const uint B_TYPE_CODE_KIND = 1;
    public const uint B_REQUEST_LAUNCHED = 1;
    public const uint B_REQUEST_QUIT = 2;
    public const uint B_REQUEST_ACTIVATED = 4;
    /// <summary>
    /// These are the notification codes that pair with the B_REQUEST_* watching flags above.
    /// </summary>
    public const uint B_SOME_APP_LAUNCHED = 1112686931;
    public const uint B_SOME_APP_QUIT = 1112686929;
    public const uint B_SOME_APP_ACTIVATED = 1112686935;

    /// <summary>
    /// The data of the hand cursor.
    /// </summary>
    public static unsafe byte* B_HAND_CURSOR
    {
        // This returns the address of the native cursor data itself, with no copy. Writes through
        // it change the shared global.
        get => (byte*)__Symbols.be._B_HAND_CURSOR;
    }

    /// <summary>
    /// The data of the I-beam cursor.
    /// </summary>
    public static unsafe byte* B_I_BEAM_CURSOR
    {
        // This is the same as B_HAND_CURSOR: a raw pointer straight into the native global data.
        get => (byte*)__Symbols.be._B_I_BEAM_CURSOR;
    }

    /// <summary>
    /// The system default cursor.
    /// </summary>
    public static unsafe BCursor B_CURSOR_SYSTEM_DEFAULT
    {
        get
        {
            // The native symbol holds a pointer to a BCursor, so it is dereferenced once to get
            // the object address.
            var pointer = (nint*)__Symbols.be._B_CURSOR_SYSTEM_DEFAULT;
            // The second argument is false here, while be_app and be_clipboard pass true. Keep
            // these flags matched to each global when adding accessors.
            return BCursor.__GetOrCreateInstance(*pointer, false, false);
        }
        set
        {
            // Assigning null stores a zero pointer into the native global instead of throwing.
            var pointer = (nint*)__Symbols.be._B_CURSOR_SYSTEM_DEFAULT;
            *pointer = value == null ? nint.Zero : value.__Instance;
        }
    }

    /// <summary>
    /// The I-beam cursor.
    /// </summary>
    public static unsafe BCursor B_CURSOR_I_BEAM
    {
        get
        {
            // This follows the same pattern as B_CURSOR_SYSTEM_DEFAULT: the symbol is a pointer
            // slot that is read and written directly.
            var pointer = (nint*)__Symbols.be._B_CURSOR_I_BEAM;
            return BCursor.__GetOrCreateInstance(*pointer, false, false);
        }
        set
        {
            // Null is written as a zero pointer, so native code will see no I-beam cursor.
            var pointer = (nint*)__Symbols.be._B_CURSOR_I_BEAM;
            *pointer = value == null ? nint.Zero : value.__Instance;
        }
    }

    /// <summary>
    /// The running application.
    /// </summary>
    public static unsafe BApplication be_app
    {
        get
        {
            // be_app is a pointer-sized native global, so it reads as zero when no application
            // object is registered.
            var pointer = (nint*)__Symbols.be._be_app;
            // Unlike the cursor and roster accessors, this passes true as the second argument.
            return BApplication.__GetOrCreateInstance(*pointer, true, false);
        }
        set
        {
            // This overwrites the native global directly. Nothing here creates or deletes the
            // application object.
            var pointer = (nint*)__Symbols.be._be_app;
            *pointer = value == null ? nint.Zero : value.__Instance;
        }
    }

    /// <summary>
    /// The messenger targeting the running application.
    /// </summary>
    public static unsafe BMessenger be_app_messenger
    {
        get
        {
            // The native global is a BMessenger stored by value, not a pointer. Its address is the
            // object itself.
            var messenger = (BMessenger.__Internal*)__Symbols.be._be_app_messenger;
            // The wrapper is made over the global's own storage, so it reflects later changes to
            // be_app_messenger rather than a snapshot.
            return BMessenger.__CreateInstance((nint)messenger, false);
        }
        set
        {
            // The setter copies the whole messenger struct into the global storage in place.
            var messenger = (BMessenger.__Internal*)__Symbols.be._be_app_messenger;
            // Null cannot be expressed for a by-value struct, so it throws instead of zeroing like
            // the pointer-typed globals.
            if (value is null)
                throw new System.ArgumentNullException(nameof(value), "Cannot be null because it is passed by value.");
            *messenger = *(BMessenger.__Internal*)value.__Instance;
        }
    }

    /// <summary>
    /// The system clipboard.
    /// </summary>
    public static unsafe BClipboard be_clipboard
    {
        get
        {
            // be_clipboard is a pointer-typed global, read like be_app.
            var pointer = (nint*)__Symbols.be._be_clipboard;
            return BClipboard.__GetOrCreateInstance(*pointer, true, false);
        }
        set
        {
            // Null clears the global pointer. The clipboard object it pointed to is not freed
            // here.
            var pointer = (nint*)__Symbols.be._be_clipboard;
            *pointer = value == null ? nint.Zero : value.__Instance;
        }
    }

    /// <summary>
    /// The application roster.
    /// </summary>
    public static unsafe BRoster be_roster
    {
        get
        {
            // be_roster is also a pointer slot. The second argument below is false, matching the
            // cursors.
            var pointer = (nint*)__Symbols.be._be_roster;
            return BRoster.__GetOrCreateInstance(*pointer, false, false);
        }
        set
        {
            // Null stores a zero pointer into the roster global.
            var pointer = (nint*)__Symbols.be._be_roster;
            *pointer = value == null ? nint.Zero : value.__Instance;
        }
    }
}

namespace Fentato.App;

/// <summary>
/// Commands for scripting, sent when an observer has triggered a notification.
/// </summary>
public enum CommandCode : uint
{
    /// <summary>
    /// A property is being set.
    /// </summary>
    SetProperty = 1347634516,
    /// <summary>
    /// A property is being returned.
    /// </summary>
    GetProperty = 1346848084,
    /// <summary>
    /// Create a new value for a property.
    /// </summary>
    CreateProperty = 1346589268,
    /// <summary>
    /// Delete a value for a property.
    /// </summary>
    DeleteProperty = 1346651468,
    /// <summary>
    /// Return a count of all values for a property.
    /// </summary>
    CountProperties = 1346588244,
    /// <summary>
    /// Execute the specified property.
    /// </summary>
    ExecuteProperty = 1346721861,
    /// <summary>
    /// Return a message with supported suites.
    /// </summary>
    GetSupportedSuites = 1398098260,
    /// <summary>
    /// Perform an undo operation.
    /// </summary>
    Undo = 1431192655,
    /// <summary>
    /// Perform a redo operation.
    /// </summary>
    Redo = 1380271183,
    /// <summary>
    /// The text or object the receiver designates should be cut to the clipboard.
    /// </summary>
    Cut = 1128486228,
    /// <summary>
    /// The text or object the receiver designates should be copied to the clipboard.
    /// </summary>
    Copy = 1129271385,
    /// <summary>
    /// The text or object on the clipboard should be copied into the receiver.
    /// </summary>
    Paste = 1347638341,
    /// <summary>
    /// The entire contents of the receiver should be selected.
    /// </summary>
    SelectAll = 1396788300,
    /// <summary>
    /// A save request should be issued.
    /// </summary>
    SaveRequested = 1396790853,
    /// <summary>
    /// Issued when an application sends a message with a command it doesn’t recognize.
    /// </summary>
    MessageNotUnderstood = 1296977748,
    /// <summary>
    /// This flag is set when the receiver will not be sending a reply.
    /// </summary>
    NoReply = 1313820229,
    /// <summary>
    /// This BMessage is a reply to a previously sent BMessage.
    /// </summary>
    Reply = 1380994137,
    /// <summary>
    /// Raw unformatted data has been received (from a drop).
    /// </summary>
    SimpleData = 1145132097,
    /// <summary>
    /// Raw unformatted data that must conform to a MIME type has been received (from a drop).
    /// </summary>
    MimeData = 1296649541,
    /// <summary>
    /// An archived object has been received (from a drop).
    /// </summary>
    ArchivedObject = 1095910230,
    /// <summary>
    /// An observer should update its status bar.
    /// </summary>
    UpdateStatusBar = 1396856144,
    /// <summary>
    /// An observer should clear its status bar.
    /// </summary>
    ResetStatusBar = 1396855379,
    /// <summary>
    /// Represents notification of file system changes.
    /// </summary>
    NodeMonitor = 1313099086,
    /// <summary>
    /// Indicates that the notifying volume or query changed.
    /// </summary>
    QueryUpdate = 1364545604,
    /// <summary>
    /// Requests an entity that can respond to a message.
    /// </summary>
    Endorsable = 1162757199,
    /// <summary>
    /// Requests a the copy target handler.
    /// </summary>
    CopyTarget = 1145324368,
    /// <summary>
    /// Requests a the move target handler.
    /// </summary>
    MoveTarget = 1145326934,
    /// <summary>
    /// Requests a the trash target handler.
    /// </summary>
    TrashTarget = 1145328205,
    /// <summary>
    /// Requests a the link target handler.
    /// </summary>
    LinkTarget = 1145326670,
    /// <summary>
    /// Indicates that the notifying app_server experienced a change in its registered input devices.
    /// </summary>
    InputDevicesChanged = 1229210440,
    /// <summary>
    /// Indicates that an input method encountered an event.
    /// </summary>
    InputMethodEvent = 1229800790,
    /// <summary>
    /// Moves a BWindow to a point.
    /// </summary>
    WindowMoveTo = 1464094036,
    /// <summary>
    /// Moves a window the specified amount along both dimensions.
    /// </summary>
    WindowMoveBy = 1464094018,
    /// <summary>
    /// Relaunch a BApplication using the current caller's set of messages if that application is already launched.
    /// </summary>
    SilentRelaunch = 1095910732,
    /// <summary>
    /// The observer is notified of one or more property changes.
    /// </summary>
    ObserverNoticeChange = 1314145096,
    /// <summary>
    /// A control was clicked/invoked.
    /// </summary>
    ControlInvoked = 1128879691,
    /// <summary>
    /// A control was modified/updated.
    /// </summary>
    ControlModified = 1129140036
}

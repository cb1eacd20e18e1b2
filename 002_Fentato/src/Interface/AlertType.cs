namespace Fentato.Interface;

/// <summary>
/// Indicates the type of alert to display.
/// </summary>
public enum AlertType : uint
{
    /// <summary>
    /// For generic alerts not of the other types.
    /// </summary>
    EmptyAlert,
    /// <summary>
    /// For an informational note.
    /// </summary>
    InfoAlert,
    /// <summary>
    /// For letting the user know about something interesting.
    /// </summary>
    IdeaAlert,
    /// <summary>
    /// This is for when something has gone wrong, but the resulting situation isn't too serious — the user can probably continue working with the application.
    /// </summary>
    WarningAlert,
    /// <summary>
    /// Use for serious errors. Such alerts tell the user that an error has occurred, which meant that the application can't continue its current task.
    /// </summary>
    StopAlert
}

namespace Fentato.App;

/// <summary>
/// Indicates whether a filtered message should be processed further.
/// </summary>
public enum FilterResult : uint
{
    /// <summary>
    /// message will be deleted
    /// </summary>
    SkipMessage = 0,
    /// <summary>
    /// message will passed on
    /// </summary>
    DispatchMessage = 1
}

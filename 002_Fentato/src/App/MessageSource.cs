namespace Fentato.App;

/// <summary>
/// Filters messages by origin. The values equal the B_*_SOURCE constants in Symbols.
/// </summary>
public enum MessageSource : uint
{
    /// <summary>
    /// any origin
    /// </summary>
    AnySource = 0,
    /// <summary>
    /// only messages from other machine
    /// </summary>
    RemoteSource = 1,
    /// <summary>
    /// only messages from this machine
    /// </summary>
    LocalSource = 2
}

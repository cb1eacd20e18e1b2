namespace Fentato.App;

/// <summary>
/// Filters messages by how they arrived. The values equal B_ANY_DELIVERY through
/// B_PROGRAMMED_DELIVERY in Symbols.
/// </summary>
public enum MessageDelivery : uint
{
    /// <summary>
    /// any message delivery
    /// </summary>
    AnyDelivery = 0,
    /// <summary>
    /// only dropped messages
    /// </summary>
    DroppedDelivery = 1,
    /// <summary>
    /// only regularly sent messages
    /// </summary>
    ProgrammedDelivery = 2
}

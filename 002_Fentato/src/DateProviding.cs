using System;

namespace Fentato
{
    /// <summary>
    /// The current time, so tests can substitute a fixed one.
    /// </summary>
    public interface DateProviding
    {
        DateTime UtcNow { get; }
    }
}

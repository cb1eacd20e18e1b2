/*
 * Flag sizes 32 and 16. Combining both gives 48, which has no name.
 */
using System;

namespace Fentato.Storage
{
    [Flags]
    public enum IconSize : uint
    {
        LargeIcon = 32,
        MiniIcon = 16,
    }
}

using System;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// What the thing an InformationItem describes is.
    /// </summary>
    [Flags]
    internal enum InformationFlags : ulong
    {
        None = 0,
        Inanimate = 1
    }
}

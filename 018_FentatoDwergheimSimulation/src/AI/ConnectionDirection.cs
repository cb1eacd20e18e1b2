/*
 * Bit flags for east, south and above, combinable bitwise; None (zero) means no direction is set.
 */
using System;
using Fentato.Dwergheim.Simulation.AI;

namespace Fentato.Dwergheim.Simulation.AI
{
    [Flags]
    internal enum ConnectionDirection : byte
    {
        None = 0,
        East = 1 << 0,
        South = 1 << 1,
        Above = 1 << 2
    }
}

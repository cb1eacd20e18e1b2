/*
 * Bit flags on a uint, so Enemy, Friend and Lover can be set together.
 */
using System;

namespace Fentato.Dwergheim.Simulation.Entities.Agents
{
    [Flags]
    internal enum RelationshipFlags : uint
    {
        None = 0,
        Enemy = 1 << 0,
        Friend = 1 << 1,
        Lover = 1 << 2
    }
}

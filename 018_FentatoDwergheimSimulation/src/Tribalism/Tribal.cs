/*
 * Exposes a name and a set of string flags.
 */
using System.Collections.Generic;

namespace Fentato.Dwergheim.Simulation.Tribalism
{
    internal interface Tribal
    {
        public HashSet<string> Flags { get; }
        public string Name { get; }
    }
}

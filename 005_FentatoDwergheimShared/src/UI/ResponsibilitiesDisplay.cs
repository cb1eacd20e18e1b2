/*
 * Holds a list of per-agent responsibility toggles for display and compares two displays element
 * by element. ResponsibilityToggle implements IEquatable, so the default comparer used by
 * SequenceEqual calls its Equals. Toggles therefore match by agent, responsibility and flag, not
 * by reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Shared.UI
{
    public class ResponsibilitiesDisplay: IEquatable<ResponsibilitiesDisplay>
    {
        public readonly List<ResponsibilityToggle> Toggles;

        public ResponsibilitiesDisplay(): this(new List<ResponsibilityToggle>())
        {
        }
        
        public ResponsibilitiesDisplay(List<ResponsibilityToggle> toggles)
        {
            Toggles = toggles;
        }

        public override bool Equals(object obj)
        {
            // Returns false for null or any other type, because the pattern match fails before the
            // typed Equals runs.
            return obj is ResponsibilitiesDisplay display &&
                   Equals(display);
        }

        public bool Equals(ResponsibilitiesDisplay other)
        {
            return Toggles.SequenceEqual(other.Toggles);
        }

        public override int GetHashCode()
        {
            return 599340722 + EqualityComparer<List<ResponsibilityToggle>>.Default.GetHashCode(Toggles);
        }
    }

    public class ResponsibilityToggle: IEquatable<ResponsibilityToggle>
    {
        public ThingId AgentId;
        public ThingId Responsibility;
        public bool HasResponsibility;
        public bool Equals(ResponsibilityToggle other)
        {
            return AgentId == other.AgentId &&
                   Responsibility == other.Responsibility &&
                   HasResponsibility == other.HasResponsibility;
        }
    }
}

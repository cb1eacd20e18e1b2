/*
 * Holds the likes and dislikes sequences, both empty lists by default.
 */
using System.Collections.Generic;
using System.Linq;

namespace Fentato.Dwergheim.Shared.UI
{
    public class PreferencesDisplay: System.IEquatable<PreferencesDisplay>
    {
        /// <summary>
        /// Typed as IEnumerable, so a deferred query can be passed in; it is then run again each
        /// time it is enumerated.
        /// </summary>
        public readonly IEnumerable<PreferenceItemDisplay> Likes;
        public readonly IEnumerable<PreferenceItemDisplay> Dislikes;

        public PreferencesDisplay() : this(new List<PreferenceItemDisplay>(), new List<PreferenceItemDisplay>())
        {
        }

        public PreferencesDisplay(IEnumerable<PreferenceItemDisplay> likes, IEnumerable<PreferenceItemDisplay> dislikes)
        {
            Likes = likes;
            Dislikes = dislikes;
        }

        public bool Equals(PreferencesDisplay other)
        {
            // Each call enumerates both sequences of both objects in order, comparing entries
            // through PreferenceItemDisplay.Equals. Other must not be null.
            return Likes.SequenceEqual(other.Likes) && Dislikes.SequenceEqual(other.Dislikes);
        }
    }
}

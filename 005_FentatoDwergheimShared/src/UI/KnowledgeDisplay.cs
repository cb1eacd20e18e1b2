/*
 * Holds the list of knowledge entries shown for one agent, empty by default.
 */
using System.Collections.Generic;
using System.Linq;

namespace Fentato.Dwergheim.Shared.UI
{
    public class KnowledgeDisplay: System.IEquatable<KnowledgeDisplay>
    {
        public readonly List<KnowledgeItemDisplay> KnowledgeItems;
        
        public KnowledgeDisplay() : this(new List<KnowledgeItemDisplay>())
        {
        }
        
        public KnowledgeDisplay(List<KnowledgeItemDisplay> knowledgeItems)
        {
            KnowledgeItems = knowledgeItems;
        }

        public bool Equals(KnowledgeDisplay other)
        {
            // Order matters: SequenceEqual pairs entries by index and compares them through
            // KnowledgeItemDisplay.Equals. Other must not be null.
            return KnowledgeItems.SequenceEqual(other.KnowledgeItems);
        }
    }
}

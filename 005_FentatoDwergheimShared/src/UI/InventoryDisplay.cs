/*
 * Holds a snapshot of an inventory for the UI: the carried items, the current and maximum weight
 * in kilograms, whether that weight affects characteristics, and a separate list of ground items.
 * The parameterless constructor gives empty lists, zero weights and false.
 */
using System.Collections.Generic;
using System.Linq;

namespace Fentato.Dwergheim.Shared.UI
{
    public class InventoryDisplay: System.IEquatable<InventoryDisplay>
    {
        public readonly IReadOnlyList<ItemDisplay> InventoryItems;
        public readonly IList<ItemDisplay> GroundItems;
        public readonly float WeightInKgs;
        public readonly float MaxWeightInKgs;
        public readonly bool IsWeightAffectingCharacteristics;
        
        public InventoryDisplay() : this(new List<ItemDisplay>(), 0f,0f,false)
        {
        }
                
        public InventoryDisplay(
            IReadOnlyList<ItemDisplay> inventoryItems,
            float weightInKgs, float maxWeightInKgs,
            bool isWeightAffectingCharacteristics)
        {
            InventoryItems = inventoryItems;
            // Ground items never come from the constructor. The list always starts empty and,
            // being a mutable IList, is filled by callers after construction.
            GroundItems = new List<ItemDisplay>();
            WeightInKgs = weightInKgs;
            MaxWeightInKgs = maxWeightInKgs;
            IsWeightAffectingCharacteristics = isWeightAffectingCharacteristics;
        }

        public bool Equals(InventoryDisplay other)
        {
            // A null other gives false. Weights use exact float equality, and both lists compare
            // by index through ItemDisplay.Equals, so the same items in another order are unequal.
            return other != null
                   && WeightInKgs == other.WeightInKgs
                   && MaxWeightInKgs == other.MaxWeightInKgs
                   && IsWeightAffectingCharacteristics == other.IsWeightAffectingCharacteristics
                   && InventoryItems.SequenceEqual(other.InventoryItems)
                   && GroundItems.SequenceEqual(other.GroundItems);
        }
    }
}

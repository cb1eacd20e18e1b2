/*
 * Wraps an item's state with the figures a UI shows for it: description, condition percent,
 * attack, defence, speed, range and weight. Id, material, tile, flags and quality are not stored;
 * they are read through ItemState on each access, so they always reflect what that state holds.
 */
using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Shared.UI
{
    public class ItemDisplay: System.IEquatable<ItemDisplay>
    {
        public readonly string Description;
        public readonly ItemState ItemState;
        public ThingId Id => ItemState.EntityState.Id;
        public ThingId Material => ItemState.Material;
        public Tile Tile => ItemState.EntityState.Tile;
        /// <summary>
        /// ItemState.Flags is cast to ItemFlags here, so equality and display work with the typed
        /// flag set.
        /// </summary>
        public ItemFlags Flags => (ItemFlags)ItemState.Flags;
        public ItemQuality Quality => ItemState.Quality;
        public readonly int ConditionPercent;
        public readonly int Attack;
        public readonly int Defence;
        public readonly int Speed;
        public readonly int Range;
        public readonly float WeightInKgs;

        public ItemDisplay(
            string description, 
            ItemState itemState,
            int conditionPercent,
            int attack,
            int defence,
            int speed,
            int range,
            float weightInKgs)
        {
            Description = description;
            ItemState = itemState;
            ConditionPercent = conditionPercent;
            Attack = attack;
            Defence = defence;
            Speed = speed;
            Range = range;
            WeightInKgs = weightInKgs;
        }

        public bool Equals(ItemDisplay other)
        {
            // Compares the values derived from ItemState and the stored numbers, but not
            // Description or the ItemState reference itself. Two items with equal state values and
            // stats but different text are equal, and a null other gives false.
            return other != null
                   && Id == other.Id
                   && Material == other.Material
                   && Tile == other.Tile
                   && Flags == other.Flags
                   && Quality == other.Quality
                   && ConditionPercent == other.ConditionPercent
                   && Attack == other.Attack
                   && Defence == other.Defence
                   && Speed == other.Speed
                   && Range == other.Range
                   && WeightInKgs == other.WeightInKgs;
        }
    }
}

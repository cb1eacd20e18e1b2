/*
 * Moves one item, chosen by a predicate, from the performer's cell into the performer's inventory.
 * Update fails at once if there is no match or the item is too heavy. Otherwise it queues a
 * RemoveItem transaction and reports its result only when that transaction's callback runs. On
 * success the callback clears some flags, adds the configured ones and gives the item to the
 * performer. Reverse queues an AddItem to put a still-carried item back. PickupItemAtIndex prefers
 * the item at a given list position and flags equipment it wants equipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.Dwergheim.Simulation.Transactions.ItemTransactions;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities
{
    class PickupItem : BaseActivity
    {
        protected readonly Func<Item, bool> isTheItem;
        private readonly ItemFlags flagsToAddToItem;

        internal Item ItemPickedUp { get; private set; }

        public PickupItem(Func<Item, bool> isTheItem, ItemFlags flagsToAddToItem = ItemFlags.None) {
            this.isTheItem = isTheItem;
            this.flagsToAddToItem = flagsToAddToItem;
        }

        public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world) {
            var item = MatchingItemAt(performer.Location, world);
            // Weight equal to capacity also fails: capacity 10 with weight 10 is rejected.
            if (item == null || item.Weight >= performer.CarryCapacity) {
                Failed();
            }
            else {
                world.AddItemTransaction(new RemoveItem(item, performer.Location), didSucceed => {
                    Finished(didSucceed);
                    if (didSucceed) {
                        ItemPickedUp = item;
                        // The removal happens before the addition, so a flag present in both sets
                        // ends up set.
                        item.RemoveFlag(ItemFlags.SmelterInput | ItemFlags.ProcessTool | ItemFlags.HeartwoodTreatment);
                        item.AddFlag(flagsToAddToItem);
                        performer.Give(item);
                        OnItemPickedUp(item, performer);
                    }
                });
            }
        }

        public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld) {
            return 1;
        }

        /// <summary>
        /// Acts only if the picked item is still carried. ItemPickedUp is cleared before the
        /// transaction is queued, so a second Reverse does not queue another drop. The performer
        /// loses the item only if AddItem succeeds.
        /// </summary>
        public override void Reverse(Acting performer, ActivityInteractable world) {
            if (ItemPickedUp != null) {
                foreach (Item item in performer.Items) {
                    if (ItemPickedUp == item) {
                        ItemPickedUp.RemoveFlag(flagsToAddToItem);
                        ItemPickedUp = null;
                        world.AddItemTransaction(new AddItem(item, performer.Location), didSucceed => {
                            if (didSucceed)
                                performer.Remove(item);
                        });
                    }
                }
            }
            base.Reverse(performer, world);
        }

        public override void Reset() {
            ItemPickedUp = null;
            base.Reset();
        }

        protected virtual Item MatchingItemAt(Location location, ActivityInteractable world) {
            // Returns the first item at the location passing the predicate, or null if none does.
            return world.ItemsWithTraitsAt(location, new List<Func<Item, bool>> { isTheItem }).FirstOrDefault();
        }

        protected virtual void OnItemPickedUp(Item item, Acting performer) {
        }
    }

    class PickupItemAtIndex : PickupItem
    {
        private int preferredItemIndex;

        public PickupItemAtIndex(Func<Item, bool> isTheItem, int preferredItemIndex, ItemFlags addFlags = ItemFlags.None) :
            base(isTheItem, addFlags) {
            this.preferredItemIndex = preferredItemIndex;
        }

        protected override Item MatchingItemAt(Location location, ActivityInteractable world) {
            List<Item> items = world.ItemsAt(location);
            // The preferred index is used only when it is in range and that item passes the
            // predicate; otherwise the base first-match search decides.
            if (items.Count > preferredItemIndex && isTheItem(items[preferredItemIndex]))
                return items[preferredItemIndex];
            return base.MatchingItemAt(location, world);
        }

        protected override void OnItemPickedUp(Item item, Acting performer) {
            // BeingEquipped is set only for items with an equipment flag that the performer
            // chooses to equip.
            if (item != null && (item.Flags & ItemFlagExtensions.EquipmentFlags) != ItemFlags.None && performer.ShouldEquipNewItem(item))
                item.Flags |= ItemFlags.BeingEquipped;
        }
    }
}

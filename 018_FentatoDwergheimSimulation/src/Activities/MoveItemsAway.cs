/*
 * Clears items off the `from` cell one at a time. It picks up an item whose flags share none with
 * `except`, walks to a nearby job position, drops it there and walks back. Each stage is a child
 * activity held in its own field, and the Check methods clear a finished stage and create the next
 * one. When no stage is active and the performer stands at `from`, Update scans the cell again. It
 * then either starts another pickup or ends with success. Failure of any child fails the whole
 * activity with that child's reason.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities
{
    class MoveItemsAway : BaseActivity
    {
        /// <summary>
        /// Limit on completed round trips: the count is tested after it is incremented, so the
        /// eleventh return trip fails the activity.
        /// </summary>
        private const int MaxItemsToMoveAway = 10;

        /// <summary>
        /// Mask of flags marking items to leave in place; an item carrying any of them is not
        /// moved.
        /// </summary>
        private readonly ItemFlags except;
        private readonly Location from;
        private PickupItem pickingUp;
        private TraverseRoute movingAway;
        private TraverseRoute movingBack;
        private DropItem dropping;
        private Entities.Items.Item itemBeingMoved;
        /// <summary>
        /// Number of completed return trips since the last Reset; compared against
        /// MaxItemsToMoveAway.
        /// </summary>
        private int itemsMovedCount;

        public override bool IsWalking { get { return true; } }

        public MoveItemsAway(Location from, ItemFlags except) {
            this.from = from;
            this.except = except;
        }

        /// <summary>
        /// Each stage is checked before its Update as well as after it. This catches a child that
        /// finished since the last tick, for example through a deferred transaction callback. The
        /// check after the Update lets the next stage be created within the same tick.
        /// </summary>
        public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world) {
            if (pickingUp != null) {
                CheckPickupProgress(world, performer);
                if (pickingUp != null) {
                    pickingUp.Update(deltaSeconds, performer, world);
                    CheckPickupProgress(world, performer);
                }
            }

            if (movingAway != null) {
                CheckMovingAwayProgress();
                if (movingAway != null) {
                    movingAway.Update(deltaSeconds, performer, world);
                    CheckMovingAwayProgress();
                }
            }

            if (dropping != null) {
                CheckDroppingProgress(performer.Location);
                if (dropping != null) {
                    dropping.Update(deltaSeconds, performer, world);
                    CheckDroppingProgress(performer.Location);
                }
            }

            if (movingBack != null) {
                CheckMovingBackProgress();
                if (movingBack != null) {
                    movingBack.Update(deltaSeconds, performer, world);
                    CheckMovingBackProgress();
                }
            }

            // The scan runs only when idle and back at `from`, so a trip in progress is never
            // interrupted by a new pickup.
            if (pickingUp == null && movingAway == null && dropping == null && movingBack == null && performer.Location == from) {
                List<Entities.Items.Item> items = world.ItemsWithTraitsAt(from, new System.Func<Entities.Items.Item, bool>[] { item => (item.Flags & except) == (ItemFlags)0 });
                // Exactly one match starts a pickup; zero matches, or more than one, end the
                // activity with success.
                if (items.Count == 1) {
                    itemBeingMoved = items[0];
                    // The predicate compares against the field by reference, so only that exact
                    // item instance can be picked up.
                    pickingUp = new PickupItem(item => item == itemBeingMoved, ItemFlags.None);
                }
                else {
                    Succeeded();
                }
            }
        }

        /// <summary>
        /// Drops every stage and the moved-item count so a rerun starts from the scan at `from`.
        /// </summary>
        public override void Reset() {
            movingAway = null;
            movingBack = null;
            pickingUp = null;
            dropping = null;
            itemBeingMoved = null;
            itemsMovedCount = 0;
            base.Reset();
        }

        public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld) {
            // Fixed estimate: four updates plus two walks of one step each. For example, a step
            // distance of 2 gives 4 + 2 × 2 = 8.
            return 4 + 2 * TraverseRoute.OneStepDistance.IntValue;
        }

        private void CheckPickupProgress(ActivityInteractable world, Acting performer) {
            if (pickingUp.IsComplete) {
                if (pickingUp.DidSucceed) {
                    // Only the first position returned is used; the route is just the two points
                    // `from` and that position.
                    List<Location> neighbours = world.FindJobPositionsDeprioritisingJobSites(from, performer);
                    if (neighbours.Count > 0) {
                        Location[] route = {from, neighbours[0]};
                        movingAway = new TraverseRoute(() => neighbours[0], () => new System.Collections.ObjectModel.ReadOnlyCollection<Location>(route));
                    }
                    else {
                        Failed(Provision.NoRoute);
                    }
                }
                else {
                    Failed(pickingUp.FailReason);
                }

                // The pickup stage is cleared whether it succeeded or failed, so it is never
                // checked again.
                pickingUp = null;
            }
        }

        private void CheckMovingAwayProgress() {
            if (movingAway.IsComplete) {
                if (movingAway.DidSucceed) {
                    // The drop uses the same reference match as the pickup, so the carried item is
                    // dropped rather than any other.
                    dropping = new DropItem(item => item == itemBeingMoved, ItemFlags.None);
                }
                else {
                    Failed(movingAway.FailReason);
                }

                movingAway = null;
            }
        }

        private void CheckDroppingProgress(Location performerLocation) {
            if (dropping.IsComplete) {
                if (dropping.DidSucceed) {
                    // The return route starts from wherever the performer stood when the drop
                    // finished.
                    Location[] route = {performerLocation, from};
                    movingBack = new TraverseRoute(() => from, () => new System.Collections.ObjectModel.ReadOnlyCollection<Location>(route));
                }
                else {
                    Failed(dropping.FailReason);
                }
                // The moved item is forgotten even on a failed drop.
                itemBeingMoved = null;
                dropping = null;
            }
        }

        private void CheckMovingBackProgress() {
            if (movingBack.IsComplete) {
                if (movingBack.DidSucceed) {
                    itemsMovedCount++;
                    if (itemsMovedCount > MaxItemsToMoveAway) {
                        Failed();
                    }
                }
                else {
                    Failed(movingBack.FailReason);
                }
                movingBack = null;
            }
        }
    }
}

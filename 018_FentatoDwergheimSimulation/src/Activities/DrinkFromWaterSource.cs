/*
 * Drinks from a water source in four one-second slurps. Each slurp gives a quarter of Need.Max
 * through DrinkWater. The location comes from a delegate on every update, so it can change between
 * updates. The activity fails whenever no water source is adjacent to that location, succeeds
 * after the fourth slurp and plays a sound on the earlier slurps. Cleanup clears only the partial
 * second, keeping the slurp count, while Reset clears both.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.MathExtensions;
using System;

namespace Fentato.Dwergheim.Simulation.Activities
{
    internal class DrinkFromWaterSource : BaseActivity
    {
        const int SlurpCount = 4;

        static readonly FixedPoint SlurpFromWaterSourceDuration = FixedPoint.FromInt(1);

        /// <summary>
        /// Evaluated on every update, not once, so the source position is always current.
        /// </summary>
        readonly Func<Location> waterSourceLocation;
        FixedPoint progress;
        int drinkCount;

        public override bool IsIdle => false;
        public DrinkFromWaterSource(Func<Location> waterSourceLocation)
        {
            this.waterSourceLocation = waterSourceLocation;
        }
        
        public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
        {
            var location = waterSourceLocation();

            if (world.IsWaterSourceAdjacentTo(location))
            {
                ProgressDrinking(deltaSeconds, performer, world);
            }
            else
            {
                Failed();
            }
        }

        public override void Reset()
        {
            this.drinkCount = 0;
            this.progress = FixedPoint.Zero;
            base.Reset();
        }

        public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld)
        {
            var unfinishedDuration = FixedPoint.FromInt(SlurpCount - this.drinkCount) * SlurpFromWaterSourceDuration - this.progress;
            return unfinishedDuration.IntValue;
        }

        protected override void Cleanup() => progress = FixedPoint.Zero;

        void ProgressDrinking(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
        {
            this.progress += deltaSeconds;
            if (this.progress >= SlurpFromWaterSourceDuration)
            {
                var drinkAmount = Need.Max / FixedPoint.FromInt(SlurpCount);
                // Leftover time carries into the next slurp. Only one slurp happens per update,
                // however large deltaSeconds is.
                this.progress -= SlurpFromWaterSourceDuration;
                this.drinkCount++;
                performer.DrinkWater(drinkAmount);
                if (this.drinkCount >= SlurpCount)
                {
                    this.Succeeded();
                }
                else
                {
                    world.PlaySound("InGame/Dwerg/dwergDrinking", performer.Location);
                }
            }
        }
    }
}

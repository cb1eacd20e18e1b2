using Fentato.Dwergheim.Simulation.Tools;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities
{
    /// <summary>
    ///     Escape off the map by successfully completing. Fails if not at the edge of the map.
    /// </summary>
    internal class EscapeOffMap : BaseActivity
    {
        public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
        {
            // Only the outermost ring of tiles counts as the edge; the world has to be a
            // ToolInteractable or the cast throws.
            if (performer.Location.X == 0 || performer.Location.X == ((ToolInteractable) world).Size.Width - 1 ||
                performer.Location.Y == 0 || performer.Location.Y == ((ToolInteractable) world).Size.Height - 1)
            {
                // Whoa, you're off the map - goodbye!
                world.Remove(performer);
                // The performer is removed from the world before success is reported.
                Succeeded();
                return;
            }

            // Anywhere other than the edge fails straight away; the activity never waits.
            Failed();
        }


        public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld)
        {
            return 1;
        }
    }
}

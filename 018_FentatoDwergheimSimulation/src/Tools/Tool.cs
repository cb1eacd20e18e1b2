/*
 * Holds the shared behaviour of the player's tools and a static table of one tool per UserToolId,
 * looked up by the id's numeric value. Each tool can carry a JobCreating factory: MakeJob hands
 * job creation to it, and whether work happens from a neighbouring tile comes from it as well. The
 * protected Chain helpers take a tool from the table and build its proxy in a new group for the
 * same tribe. They then attach the caller's group to that proxy as ChainedJobGroup.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Jobs;
using Fentato.Dwergheim.Simulation.Jobs.JobFactories;

namespace Fentato.Dwergheim.Simulation.Tools
{
    internal abstract class Tool
    {
        internal readonly UserToolId ToolId;
        internal readonly Tile Tile;
        /// <summary>
        /// Optional; when null, MakeJob yields null and IsPerformedFromAdjacent is false.
        /// </summary>
        protected readonly JobCreating? jobFactory;

        /// <summary>
        /// Read by IsAccessible to decide whether the target tile or its neighbours must be
        /// reachable.
        /// </summary>
        internal virtual bool IsPerformedFromAdjacent =>
            jobFactory?.IsPerformedFromAdjacent ?? false;

        /// <summary>
        /// Defaults the marker tile to Tile.Grass and then, through the next constructor, the
        /// factory to null.
        /// </summary>
        protected Tool(UserToolId toolId)
            : this(toolId, Tile.Grass)
        { }

        protected Tool(UserToolId toolId, Tile tile)
            : this(toolId, tile, null)
        { }

        protected Tool(UserToolId toolId, Tile tile, JobCreating? jobFactory)
        {
            ToolId = toolId;
            Tile = tile;
            this.jobFactory = jobFactory;
        }

        /// <summary>
        /// Base tools refuse every location, so a subclass must override this for its tool to be
        /// usable.
        /// </summary>
        internal virtual bool CanBeUsed(Location at, ThingId building, ToolInteractable world) =>
            false;
        /// <summary>
        /// By default the selected volume is ignored and only the single location is checked.
        /// </summary>
        internal virtual bool CanBeUsedWithin(Location at, ThingId building, ToolInteractable world, Location volumeStart, Location volumeEnd) =>
            CanBeUsed(at, building, world);

        /// <summary>
        /// The default proxy keeps only the group and priority and ignores the location and world.
        /// </summary>
        internal virtual JobProxy CreateJobProxy(JobGroup jobGroup, Location at, int priority, ToolInteractable world) =>
            new JobProxy(jobGroup, priority);

        /// <summary>
        /// Delegates entirely to the factory, so tools built without one never produce a job here.
        /// </summary>
        internal Workable? MakeJob(JobGroup jobGroup, Location at, int priority, ActivityInteractable world) =>
            jobFactory?.MakeJob(jobGroup, at, priority, world);

        /// <summary>
        /// Empty by default, so tools that do not override this show no instructions.
        /// </summary>
        internal virtual string Instructions(ThingId building) =>
            string.Empty;

        /// <summary>
        /// Work done from an adjacent tile needs only one reachable neighbour, since the target
        /// itself may be solid. Other work needs the location itself to be reachable.
        /// </summary>
        internal bool IsAccessible(Location location, ToolInteractable world)
        {
            if (!IsPerformedFromAdjacent)
                return world.IsAccessible(location);

            return world.AreAnyNeighboursAccessible(location);
        }

        /// <summary>
        /// Uses the Harvest entry of the table and a new Harvest group with the same TribeId as
        /// chainedGroup. The `!` assumes that slot is non-null, which the table below satisfies.
        /// </summary>
        protected JobProxy ChainHarvest(JobGroup chainedGroup, Location at, int priority, ToolInteractable world)
        {
            var harvestTool = Tools[(int)UserToolId.Harvest]!;

            var harvestGroup = new JobGroup(chainedGroup.TribeId, UserToolId.Harvest);
            var proxy = harvestTool.CreateJobProxy(harvestGroup, at, priority, world);
            proxy.ChainedJobGroup = chainedGroup;

            return proxy;
        }

        /// <summary>
        /// Builds exactly the same Harvest proxy as ChainHarvest, looking up the Harvest tool and
        /// group.
        /// </summary>
        protected JobProxy ChainChopTrees(JobGroup chainedGroup, Location at, int priority, ToolInteractable world)
        {
            var harvestTool = Tools[(int)UserToolId.Harvest]!;

            var harvestGroup = new JobGroup(chainedGroup.TribeId, UserToolId.Harvest);
            var proxy = harvestTool.CreateJobProxy(harvestGroup, at, priority, world);
            proxy.ChainedJobGroup = chainedGroup;

            return proxy;
        }

        /// <summary>
        /// Same pattern with the MineEarth tool and group. Its proxy comes from MineTool's
        /// CreateJobProxy, if MineTool overrides it.
        /// </summary>
        protected JobProxy ChainMineEarth(JobGroup chainedGroup, Location at, int priority, ToolInteractable world)
        {
            var mineEarthTool = Tools[(int)UserToolId.MineEarth]!;

            var mineEarthGroup = new JobGroup(chainedGroup.TribeId, UserToolId.MineEarth);
            var proxy = mineEarthTool.CreateJobProxy(mineEarthGroup, at, priority, world);
            proxy.ChainedJobGroup = chainedGroup;

            return proxy;
        }

        /// <summary>
        /// Despite the name, it looks up the RemoveRampAndStairs entry and group, not RemoveRampUp.
        /// </summary>
        protected JobProxy ChainRemoveRampUp(JobGroup chainedGroup, Location at, int priority, ToolInteractable world)
        {
            var removeRampUpTool = Tools[(int)UserToolId.RemoveRampAndStairs]!;

            var removeRampUpGroup = new JobGroup(chainedGroup.TribeId, UserToolId.RemoveRampAndStairs);
            var proxy = removeRampUpTool.CreateJobProxy(removeRampUpGroup, at, priority, world);
            proxy.ChainedJobGroup = chainedGroup;

            return proxy;
        }

        /// <summary>
        /// Must stay above Tools, because static field initializers run in textual order. Placed
        /// below, it would still be null when passed to the RemoveFloor and RemoveWall tools.
        /// </summary>
        private static readonly RemoveFloorJobFactory removeFloorJobFactory = new RemoveFloorJobFactory();

        /// <summary>
        /// Each position must equal the numeric value of its UserToolId, because callers index with
        /// (int)id. Inserting or removing an entry would shift every later lookup. Null slots mark
        /// ids that have no tool, so callers other than the Chain helpers must check for null.
        /// RemoveFloor and RemoveWall share a single factory instance.
        /// </summary>
        internal static readonly Tool?[] Tools = new Tool?[]
        {
            new ViewTool(),                                                     // View
            new MineTool(UserToolId.MineEarth, Tile.EarthMarker),               // MineEarth
            new ChopTreesTool(),                                                // ChopTrees
            new BuildTool(UserToolId.DigDitch, Tile.DitchMarker),               // DigDitch
            null,                                                               // PlaceStone                    
            new RemoveJobsTool(),                                               // RemoveJobs
            null,                                                               // ConstructBench
            null,                                                               // PlaceSplint
            null,                                                               // PlaceBed
            null,                                                               // PlaceCrate
            null,                                                               // PlaceChair
            new StairsTool(),
            null,                                                               // PlacePole
            null,                                                               // PlaceLog
            new HarvestTool(),                                                  // Harvest
            new MoveToTool(UserToolId.Climb),                                   // Climb
            new PitsTool(),                                                     // DigPit
            null,                                                               // ThreshPlants
            null,                                                               // SeparateHusk
            new MineTool(UserToolId.RemoveFloor, Tile.FloorMarker, removeFloorJobFactory), // RemoveFloor
            new MineTool(UserToolId.RemoveWall, Tile.FloorMarker, removeFloorJobFactory),  // RemoveWall
            new RemoveRampsAndStairsTool(),                                     // RemoveRampAndStairs
            new MineTool(UserToolId.RemoveRampUp, Tile.FloorMarker),            // RemoveRampUp
            new StockpileTool(UserToolId.DesignateStockpile),                   // DesignateStockpile
            new BuildTool(UserToolId.Construct, Tile.ConstructMarker),          // Construct
            new MoveToTool(UserToolId.Move),                                    // Move 
            new AttackTool(),                                                   // Attack  
            new ViewTool(UserToolId.Demand),                                    // Demand
            new ViewTool(UserToolId.Unit),                                      // ViewUnit
            new SowTool(),                                                      // Sow
            new WorkshopTool(UserToolId.Workshop),                                    // Workshop
            new CraftTool(),                                                    // Split                      
            new ViewTool(),                                                     // unused - Feed
            new CraftTool(UserToolId.Stoke, Tile.CraftMarker, Jobs.JobFactories.StokeJobFactory.Instance), // Stoke
            new CraftTool(UserToolId.Craft, Tile.CraftMarker, Jobs.JobFactories.CraftJobFactory.Instance),   // Craft
            new ViewTool(),                                                     // unused - Cut
            new ViewTool(),                                                     // unused - Mill
            new ViewTool(),                                                     // unused - Tan
            new CraftTool(UserToolId.Butchering, Tile.ButcheringMarker, Jobs.JobFactories.ButcheringJobFactory.Instance),// Butcher
            new FleeTool(),                                                     // Flee
            new MoveToTool(UserToolId.Hide)                                    // Hide
        };
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.MathExtensions;
using Xunit;
using Xunit.Abstractions;

namespace Fentato.Dwergheim.Simulation.Tests
{
    public class Diag
    {
        private readonly ITestOutputHelper output;
        public Diag(ITestOutputHelper output) { this.output = output; }

        internal static (SimUpdating sim, World world) Make(int seed)
        {
            var factory = new SimFactory();
            var size = WorldSizeConfiguration.Sizes[0];
            var ui = Recorder.Create<UIEventHandling>();
            var audio = Recorder.Create<DwergheimAudioPlaying>();
            var generated = factory.CreateGeneratedSim("me", size, DwergDateTime.Zero, seed, null, null);
            var state = ((SimReadable)generated).State();
            var creator = new Tribalism.TribeCreator("me", new System.Random(seed));
            creator.CreatePool(new PersonalityDimensions());
            foreach (var a in creator.GetTribePoolViewModels().ToList()) { if (!creator.IsTribeFull) creator.AddAgentToTribe(a.Id); }
            foreach (var a in creator.GetTribeViewModels().ToList()) creator.ToggleAgentResponsibility(a.Id, ThingId.Miner, ThingId.Toggle_On);
            var tribe = creator.GetChosenTribe();
            var stories = tribe.Members.Select(m => StoryState.Empty(m.EntityState.Id)).ToList();
            var sim = factory.CreateHostSimFromState("me", stories[0].Now, state, ui, audio);
            sim.AddTribe(tribe);
            sim.SpawnTribes(stories);
            sim.DoPostSpawn(false, state);
            var world = (World)typeof(Sim).GetField("world", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sim);
            return (sim, world);
        }

        [Fact]
        public void Mine()
        {
            var (sim, world) = Make(4);
            Fentato.Log.Logger = new OutLog(output); Fentato.Log.Categories = 2;
            var agent = world.Agents.All.First();
            var start = agent.Location;
            Location target = Location.Zero;
            bool found = false;
            for (int r = 1; r < 10 && !found; r++)
                for (int dx = -r; dx <= r && !found; dx++)
                    for (int dy = -r; dy <= r && !found; dy++)
                        for (int dz = -1; dz <= 1 && !found; dz++)
                        {
                            var at = new Location(start.X + dx, start.Y + dy, start.Z + dz);
                            if (((Sim)sim).ToolCanBeUsed(UserToolId.Mine, at, ThingId.None, at, at) && world.AreAnyNeighboursAccessible(at)) { target = at; found = true; }
                        }
            output.WriteLine($"agent at {start} target {target} found {found} flags {sim.TerrainFlagsAt(target)} land {world.LandAt(target)}");
            var cmd = new JobCommand { Cmd = JobCommandId.ExcavateFromTo, Tool = UserToolId.Mine, TribeId = "me", LocationFrom = new ProtoLocation(target), LocationTo = new ProtoLocation(target) };
            var targets = sim.HandleJobCommand(cmd, true, null)?.ToList();
            output.WriteLine($"targets {string.Join(";", targets ?? new List<Location>())}");
            foreach (var a in world.Agents.All) output.WriteLine($"{a.Name} mine={a.HasResponsibility(ResponsibilityFlags.Mine)} resp={typeof(Agent).GetField("responsibilities", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(a)} pick={a.HasItemThatCan(ItemFlags.Mining)}");
            var jobField = typeof(Agent).GetField("job", BindingFlags.NonPublic | BindingFlags.Instance);
            var jp = typeof(World).GetField("jobProvider", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(world);
            var wfr = (System.Collections.IDictionary)jp.GetType().GetField("workForResponsibilities", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(jp);
            foreach (System.Collections.DictionaryEntry e in wfr)
            {
                var q = e.Value.GetType().GetField("jobQueue", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(e.Value) as System.Collections.ICollection;
                var px = e.Value.GetType().GetField("jobProxies", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(e.Value) as System.Collections.ICollection;
                output.WriteLine($"{e.Key} {e.Value.GetType().Name} queue={q?.Count} proxies={px?.Count}");
            }
            output.WriteLine($"accessible {Tools.Tool.Tools[(int)UserToolId.Mine].IsAccessible(target, world)} adj={Tools.Tool.Tools[(int)UserToolId.Mine].IsPerformedFromAdjacent} tool={Tools.Tool.Tools[(int)UserToolId.Mine].GetType().Name}");
            var a0 = world.Agents.All.First();
            foreach (var ax in world.Agents.All) output.WriteLine($"  {ax.Name}@{ax.Location} finds {world.FindJobFor(ax, 0)?.Name}");
            var dj = world.FindJobFor(a0, 0); output.WriteLine($"direct find: {dj?.Name} prio {dj?.Priority} conversing {world.IsConversing(a0)} flags {sim.TerrainFlagsAt(a0.Location)}");
            ulong tick = 0;
            for (int round = 0; round < 30; round++)
            {
                for (int i = 0; i < 20; i++) sim.Update(FixedPoint.FromFloat(0.1f), ++tick);
                var busy = world.Agents.All.Select(a => (a, jobField.GetValue(a) as Jobs.Workable)).Select(p => $"{p.a.Name}@{p.a.Location}:{p.Item2?.Name}:{world.IsConversing(p.a)}");
                output.WriteLine($"{tick} flags {sim.TerrainFlagsAt(target)} land {world.LandAt(target)} {string.Join(", ", busy)}");
            }
        }

        [Fact]
        public void Route()
        {
            var (sim, world) = Make(4);
            var agents = world.Agents.All.ToList();
            var from = agents[4].Location; var to = agents[5].Location;
            output.WriteLine($"from {from} to {to} regions {world.RegionCount} segFrom {world.RegionContaining(from).Segment.Id} segTo {world.RegionContaining(to).Segment.Id}");
            output.WriteLine($"neigh from {string.Join(";", world.NeighboursFor(from))}");
            var finder = new AI.RegionBoundRouteFinder();
            ((Fentato.AI.RouteFinding<Location>)finder).Network = world;
            Fentato.AI.FindRouteState st = Fentato.AI.FindRouteState.Soon; Fentato.AI.Route<Location> route = null;
            for (int i = 0; i < 200 && (st == Fentato.AI.FindRouteState.Soon || st == Fentato.AI.FindRouteState.Idle); i++) { finder.NewFrame(); st = finder.FindRoute(from, to, out route); }
            output.WriteLine($"state {st} count {route?.Count}");
            var sf = new AI.ShortRouteFinder(); sf.Network = world;
            st = Fentato.AI.FindRouteState.Soon;
            for (int i = 0; i < 200 && (st == Fentato.AI.FindRouteState.Soon || st == Fentato.AI.FindRouteState.Idle); i++) { sf.NewFrame(); st = sf.FindRoute(from, new Location(from.X+3, from.Y, from.Z), out route); }
            output.WriteLine($"short state {st} count {route?.Count}");
        }

        [Fact]
        public void Map()
        {
            var (sim, world) = Make(4);
            foreach (int z in new[] { 54, 55, 56 })
            {
                output.WriteLine($"z={z}");
                for (int y = 0; y < 48; y++)
                {
                    var line = new System.Text.StringBuilder();
                    for (int x = 0; x < 48; x++)
                    {
                        var l = new Location(x, y, z);
                        var f = sim.TerrainFlagsAt(l);
                        int n = world.NeighboursFor(l).Count;
                        char c = (f & TerrainFlags.Solid) != 0 ? '#' : n > 0 ? (char)('0' + System.Math.Min(n, 9)) : ((f & TerrainFlags.GroundTraversable) != 0 ? 'g' : '.');
                        if (world.Agents.All.Any(a => a.Location == l)) c = '@';
                        line.Append(c);
                    }
                    output.WriteLine(line.ToString());
                }
            }
            for (int y = 0; y < 48; y++)
            {
                var line = new System.Text.StringBuilder();
                for (int x = 0; x < 48; x++)
                {
                    int top = -1;
                    for (int z = 99; z >= 0; z--) if ((sim.TerrainFlagsAt(new Location(x, y, z)) & TerrainFlags.Solid) != 0) { top = z; break; }
                    line.Append(top.ToString().PadLeft(3));
                }
                output.WriteLine(line.ToString());
            }
            var segSizes = new Dictionary<int,int>();
            for (int y = 0; y < 48; y++) for (int x = 0; x < 48; x++) for (int z = 0; z < 100; z++) { var l = new Location(x,y,z); if (world.NeighboursFor(l).Count > 0) { var id = world.RegionContaining(l).Segment.Id; segSizes[id] = segSizes.GetValueOrDefault(id) + 1; } }
            output.WriteLine("segments: " + string.Join(" ", segSizes.OrderByDescending(k => k.Value).Take(15).Select(k => $"{k.Key}:{k.Value}")));
            for (int y = 0; y < 48; y++)
            {
                var line = new System.Text.StringBuilder();
                for (int x = 0; x < 48; x++)
                {
                    int top = -1; for (int z = 99; z >= 0; z--) if ((sim.TerrainFlagsAt(new Location(x, y, z)) & TerrainFlags.Solid) != 0) { top = z; break; }
                    var fl = new Location(x, y, top + 1);
                    char c = sim.WaterLevelAt(fl) > 0 ? '~' : world.NeighboursFor(fl).Count == 0 ? 'x' : (char)('A' + (world.RegionContaining(fl).Segment.Id % 26));
                    line.Append(c);
                }
                output.WriteLine(line.ToString());
            }
            var hm = (byte[])typeof(World).GetField("heightMap", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(world);
            var acc = typeof(World).GetMethod("IsAcceptableSpawnLocation", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (var (cx, cy) in new[] { (24, 24), (23, 24), (25, 24), (24, 23), (20,20) })
            {
                int top = -1; for (int z = 99; z >= 0; z--) if ((sim.TerrainFlagsAt(new Location(cx, cy, z)) & TerrainFlags.Solid) != 0) { top = z; break; }
                var fl = new Location(cx, cy, top + 1);
                output.WriteLine($"{cx},{cy} top {top} hm {hm[cx + cy * 48]} flags {sim.TerrainFlagsAt(fl)} acc {acc.Invoke(world, new object[] { fl })} water {sim.WaterLevelAt(fl)} seg {world.RegionContaining(fl).Segment.Id}");
            }
            foreach (var (cx, cy) in new (int, int)[0])
            {
                output.WriteLine($"col {cx},{cy}");
                for (int z = 58; z >= 50; z--) { var l = new Location(cx, cy, z); output.WriteLine($"  z{z} land {world.LandAt(l)} bld {world.BuildingAt(l)?.Id} flags {sim.TerrainFlagsAt(l)} n={world.NeighboursFor(l).Count}"); }
            }
            var l0 = world.Agents.All.First().Location;
            output.WriteLine($"{l0}: {sim.TerrainFlagsAt(l0)} | below {sim.TerrainFlagsAt(l0.Below())} | east {sim.TerrainFlagsAt(new Location(l0.X+1,l0.Y,l0.Z))} | west {sim.TerrainFlagsAt(new Location(l0.X-1,l0.Y,l0.Z))}");
        }

        [Fact]
        public void Watch()
        {
            var (sim, world) = Make(4);
            var jobField = typeof(Agent).GetField("job", BindingFlags.NonPublic | BindingFlags.Instance);
            ulong tick = 0;
            for (int round = 0; round < 10; round++)
            {
                for (int i = 0; i < 600; i++) sim.Update(FixedPoint.FromFloat(1f / 60f), ++tick);
                foreach (var agent in world.Agents.All)
                {
                    var job = jobField.GetValue(agent) as Jobs.Workable;
                    output.WriteLine($"{tick} {agent.Name} at {agent.Location} job={job?.Name} hunger={agent.NeedValue(ThingId.NeedHunger)} thirst={agent.NeedValue(ThingId.NeedThirst)} sleep={agent.NeedValue(ThingId.NeedSleeping)}");
                }
            }
        }
    }
}
namespace Fentato.Dwergheim.Simulation.Tests
{
    class OutLog : Fentato.Logging
    {
        readonly Xunit.Abstractions.ITestOutputHelper o;
        public OutLog(Xunit.Abstractions.ITestOutputHelper o) { this.o = o; }
        public void WriteLine(string line) { try { o.WriteLine(line); } catch { } }
        public void Flush() { }
    }
}

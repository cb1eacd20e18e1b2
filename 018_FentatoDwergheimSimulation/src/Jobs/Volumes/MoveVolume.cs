/*
 * Turns a job group's provisions into located job proxies, one provision per proxy. For Move and
 * Hand it walks a 9 by 9 square around From in a spiral, collecting spots where the tool can be
 * used, then gives each spot one remaining provision. For Use it places every provision's proxy at
 * From itself.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Mathematics;
using Tool = Fentato.Dwergheim.Simulation.Tools.Tool;

namespace Fentato.Dwergheim.Simulation.Jobs.Volumes
{
    internal class MoveVolume : JobVolume
    {
        internal MoveVolume(JobGroup jobGroup, Location from) : base(jobGroup, from)
        {
        }

        #region Overrides of Volume

        internal override JobProxyCreationResult CreateJobProxies(ToolInteractable world)
        {
            var result = new JobProxyCreationResult();

            // The tool is found by using ToolId as an index into Tool.Tools.
            var tool = Tool.Tools[(int)ToolId];
            if (
                ToolId == UserToolId.Move
                || ToolId == UserToolId.Hand
            )
            {
                var possibleDestinations = new List<Location>();
                Spiral.LoopClockwiseFromCentre(9, 9, (column, row) =>
                {
                    // The 9 by 9 square is centred on From; the spiral stops once every unit
                    // has a spot.
                    Location location = new Location(From.X + column - 4, From.Y + row - 4, From.Z);
                    if (tool.CanBeUsed(location, ThingId.None, world))
                    {
                        possibleDestinations.Add(location);
                    }

                    // With 3 provisions the scan ends at the third usable spot; if the square has
                    // fewer usable spots, the leftover provisions get no proxy.
                    return possibleDestinations.Count >= jobGroup.Provisions.Count;
                });

                // A working list: each item is removed once assigned, so no item receives two
                // destinations.
                var agentsMoving = jobGroup.Provisions.Select(provision => provision.Item).ToList();

                bool HasId(ThingId id)
                {
                    return jobGroup.Provisions.Exists(provision => provision.Item == id);
                }

                foreach (var destination in possibleDestinations)
                {
                    // Leftover spots are ignored once every item has a destination.
                    if (agentsMoving.Count == 0)
                    {
                        break;
                    }

                    var agents = world.AgentsAt(destination);
                    var indexToMove = 0;
                    if (agents.Count > 0)
                    {
                        // If an agent already standing here is one of the movers, it takes this
                        // spot so it can stay put; otherwise the first remaining mover (index 0)
                        // does.
                        var agentId = agents.Select(a => a.Id).FirstOrDefault(agentsMoving.Contains);
                        if (agentId != ThingId.None)
                        {
                            indexToMove = agentsMoving.IndexOf(agentId);
                        }
                    }

                    var identifiers = agentsMoving[indexToMove];
                    agentsMoving.RemoveAt(indexToMove);
                    // Each proxy gets its own single-provision JobGroup with the same tribe and
                    // tool.
                    var jobIntent = new JobGroup(jobGroup.TribeId, jobGroup.ToolId, new List<Provision>
                    {
                        Provision.ForItem(identifiers),
                    });
                    var jobProxy = tool.CreateJobProxy(jobIntent, destination, 178, world);
                    result.CreatedProxies.Add(new LocatedJobProxy(destination,jobProxy));
                }
            }
            else if (ToolId == UserToolId.Use && tool.CanBeUsed(From, ThingId.None, world))
            {
                foreach (var provision in jobGroup.Provisions)
                {
                    var jobIntent = new JobGroup(jobGroup.TribeId, jobGroup.ToolId, new List<Provision>
                    {
                        provision,
                    });
                    var jobProxy = tool.CreateJobProxy(jobIntent, From, 178, world);
                    result.CreatedProxies.Add(new LocatedJobProxy(From, jobProxy));
                }
            }

            // Empty when ToolId is none of Move, Hand or Use.
            return result;
        }

        #endregion
    }
}

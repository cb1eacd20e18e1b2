/*
 * Lays out a workshop over a marked box, all or nothing. The constructor splits the requested
 * workshop into one construction group per template cell, plus a floor group. CreateJobProxies
 * gives each cell the work it needs: a floor first, the cell's building after it, or nothing if
 * the right building is already there. If the box is too small, leaves the world, overlaps a
 * finished workshop or holds a foreign building, it returns an empty result and drops every proxy
 * gathered so far.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Buildings;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.Dwergheim.Simulation.Tools;
using System.Collections.Generic;
using System.Linq;

namespace Fentato.Dwergheim.Simulation.Jobs.Volumes
{
    class WorkshopVolume : JobVolume
    {
        private const int JobPriority = 50;

        /// <summary>
        /// Layout of the requested workshop; its Buildings array is indexed the same way as
        /// buildGroups.
        /// </summary>
        private readonly WorkshopTemplate template;
        /// <summary>
        /// Construct group for a floor, using the same second provision as the request.
        /// </summary>
        private readonly JobGroup buildFloorGroup;
        private readonly JobGroup[] buildGroups;

        internal WorkshopVolume(JobGroup jobGroup, Location from, string guid)
            : base(jobGroup, from, guid)
        {
            // The request's first provision names the workshop and its second supplies the chosen
            // material.
            ThingId workshop = jobGroup.Provisions[0].Item;
            List<Provision> intermediateProvisions = new List<Provision> {
                Provision.ForItem(ThingId.Floor), jobGroup.Provisions[1]
            };

            template = WorkshopTemplate.Templates[workshop];
            buildFloorGroup = new JobGroup(jobGroup.TribeId, UserToolId.Construct, intermediateProvisions);
            buildGroups = new JobGroup[template.Buildings.Length];

            int counter = 0;
            ThingId material = jobGroup.Provisions[1].Material;
            Material materialTemplate = Material.Materials[(int)material];

            foreach (ThingId building in template.Buildings)
            {
                BuildingTemplate template = BuildingTemplate.Templates[building];
                List<Provision> provisions = new List<Provision> { Provision.ForItem(building) };

                // Inside this loop, template is the building's own template, not the workshop
                // field.
                foreach (Provision provision in template.BuiltFrom)
                {
                    // Each material slot gets the chosen material when it matches or satisfies the
                    // slot, else ThingId.None, which the checks below accept as any floor
                    // material.
                    if (provision.Material == material || materialTemplate.MeetsProvision(provision))
                    {
                        provisions.Add(new Provision(ItemFlags.Blueprint, material));
                    }
                    else
                    {
                        provisions.Add(new Provision(ItemFlags.Blueprint, ThingId.None));
                    }
                }

                // buildGroups[i] is built for template.Buildings[i], so one index serves both
                // arrays.
                buildGroups[counter] = new JobGroup(TribeId, UserToolId.Construct, provisions);
                counter++;
            }
        }

        internal override JobProxyCreationResult CreateJobProxies(ToolInteractable world)
        {
            JobProxyCreationResult result = new JobProxyCreationResult();
            Location min = Location.Min(From, To);
            Location max = Location.Max(From, To);
            // Size per axis is max minus min plus one; From (2,2,0) To (4,3,0) gives 3 by 2 by 1.
            Size size = new Size(max - min) + new Size(1);
            Size requiredSize = template.Size;

            if (size.Width < requiredSize.Width || size.Height < requiredSize.Height || size.Depth < requiredSize.Depth)
            {
                return result;
            }

            Tool floorTool = Tool.Tools[(int)UserToolId.Floor];
            Tool constructTool = Tool.Tools[(int)UserToolId.Construct];
            ThingId workshop = jobGroup.Provisions[0].Item;

            for (int z = max.Z; z >= min.Z; z--)
            {
                for (int y = min.Y; y <= max.Y; y++)
                {
                    for (int x = min.X; x <= max.X; x++)
                    {
                        Location location = new Location(x, y, z);
                        // Maps the cell to a template slot relative to From and To, so the drag
                        // direction takes part in the layout.
                        int index = template.IndexForLocationInVolume(From, To, location);
                        ThingId building = template.Buildings[index];
                        JobGroup bGroup = buildGroups[index];

                        // A cell outside the world, or one where the workshop cannot be built,
                        // cancels the whole layout.
                        if (location.IsWithin(world.Size) && constructTool.CanBeUsed(location, workshop, world))
                        {
                            JobProxy jobProxy = null;
                            Building buildingObject = world.BuildingAt(location);

                            // An already finished workshop overlapping the box cancels everything.
                            if (buildingObject?.Workshop?.IsBuilt == true)
                            {
                                return new JobProxyCreationResult();
                            }

                            // An existing floor of an acceptable material is reused: floor cells
                            // need nothing, other cells get their building built directly on it.
                            if (buildingObject != null && buildingObject.Id == ThingId.Floor
                                && (bGroup.Provisions[1].Material == ThingId.None || bGroup.Provisions[1].Material == buildingObject.BaseMaterial))
                            {
                                if (building == ThingId.Floor)
                                {
                                    continue;
                                }
                                jobProxy = constructTool.CreateJobProxy(bGroup, location, JobPriority, world);
                            }
                            else if (buildingObject?.Id == bGroup.Provisions[0].Item
                                && (bGroup.Provisions[1].Material == ThingId.None || bGroup.Provisions[1].Material == buildingObject?.BaseMaterial))
                            {
                                // The right building of an acceptable material is already there,
                                // so no job is needed.
                                continue;
                            }
                            else if (buildingObject != null && buildingObject.Id != ThingId.Floor)
                            {
                                // Any other building in the way cancels the layout.
                                return new JobProxyCreationResult();
                            }
                            else
                            {
                                // Empty cell: a floor job is queued first.
                                jobProxy = floorTool.CreateJobProxy(buildFloorGroup, location, JobPriority, world);

                                if (building != ThingId.Floor)
                                {
                                    // The chained group lets the cell's building follow once its
                                    // floor is done.
                                    jobProxy.ChainedJobGroup = bGroup;
                                }
                            }

                            if (jobProxy != null)
                            {
                                result.CreatedProxies.Add(new LocatedJobProxy(location, jobProxy));
                            }
                        }
                        else
                        {
                            return new JobProxyCreationResult();
                        }
                    }
                }
            }

            return result;
        }
    }
}

/*
 * Adapts the build tool to farm fields. For each cursor location it picks Harvest for a
 * harvestable plant, Cut for an existing field and FarmRemove for anything else, and sets a
 * matching cursor tile. FarmRemove goes through the inherited volume handling, and its
 * CompleteVolume sends a BuildFromTo job for a dirt field with the field item, two raw Hole
 * provisions and seeds of the chosen material. Harvest and Cut are sent straight from
 * HandleAltRelease, spanning from the highlight volume's start to the constrained release point.
 * That method then ends the volume and enables the UI again itself.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;

namespace Fentato.Dwergheim.Client.UserTools
{
    class FarmTool : BuildTool
    {
        /// <summary>
        /// Uses ThingId.None as the material, which CompleteVolume and Cut still send as the seeds
        /// provision.
        /// </summary>
        public FarmTool(UserToolId toolId, Tile tile, DwergheimClient client, UIEventHandling ui) :
            this(toolId, ThingId.None, tile, client, ui)
        { }

        public FarmTool(UserToolId toolId, ThingId userDetail, Tile tile, DwergheimClient client, UIEventHandling ui) :
            base(toolId, userDetail, tile, client, ui)
        {
            // Replaces the Workshop building set by BuildTool's constructor; the setter reloads
            // the tile and works out the tool type through this class's override.
            Building = ThingId.FieldDirt;
        }

        internal override void HandleCursorMove(Location to, System.Drawing.Point cursor)
        {
            // The type follows the location under the cursor only between drags, so it cannot
            // change partway through a volume.
            if (!AmDefiningVolume())
            {
                SetToolTypeForLocation(to);
            }
            base.HandleCursorMove(to, cursor);
        }

        internal override void HandleAltPress(Location at)
        {
            // The type is set before the base call, so BuildTool's press branch sees one of the
            // farm ids and starts a volume.
            SetToolTypeForLocation(at);
            base.HandleAltPress(at);
        }

        internal override void HandleAltRelease(Location at)
        {
            if (!AmDefiningVolume())
            {
                SetToolTypeForLocation(at);
            }

            // FarmRemove finishes through the inherited release handling rather than the direct
            // commands below.
            if (toolId == UserToolId.FarmRemove)
            {
                base.HandleAltRelease(at);
                return;
            }

            // When no volume is being defined, a Harvest or Cut release does nothing.
            if (AmDefiningVolume())
            {
                // The release point passes through Constrain before it becomes the far corner.
                at = Constrain(at);
                if (toolId == UserToolId.Harvest)
                {
                    var cmd = new JobCommand
                    {
                        Cmd = JobCommandId.HarvestFromTo,
                        LocationFrom = new ProtoLocation(client.HighlightVolume.From),
                        LocationTo = new ProtoLocation(at),
                        Tool = toolId
                    };
                    client.HandleJobCommand(cmd);
                }
                else if (toolId == UserToolId.Cut)
                {
                    var cmd = new JobCommand
                    {
                        Cmd = JobCommandId.HarvestFromTo,
                        LocationFrom = new ProtoLocation(client.HighlightVolume.From),
                        LocationTo = new ProtoLocation(at),
                        Tool = toolId
                    };
                    // Cut sends seeds of the chosen material as its only provision.
                    cmd.Provisions.Add(new Provision(ThingId.Seeds, Material));
                    client.HandleJobCommand(cmd);
                }
                // The volume, the press flag and the UI are reset here because the base release
                // handling is not called on this path.
                StopDefiningVolume();
                isAltPressed = false;
                ui.IsUIEnabled = true;
            }
        }

        protected override void CompleteVolume(Location from, Location to)
        {
            var cmd = new JobCommand
            {
                Cmd = JobCommandId.BuildFromTo,
                LocationFrom = new ProtoLocation(from),
                LocationTo = new ProtoLocation(to),
                Tool = toolId
            };

            // Only FarmRemove adds the field item and two raw holes; every call then adds the
            // seeds provision after them.
            if (toolId == UserToolId.FarmRemove)
            {
                var mineAndMore = new List<Provision>
                {
                    Provision.ForItem(Building),
                    new Provision(ItemFlags.Raw, ThingId.Hole),
                    new Provision(ItemFlags.Raw, ThingId.Hole)
                };
                cmd.Provisions.AddRange(mineAndMore);
            }

            cmd.Provisions.Add(new Provision(ThingId.Seeds, Material));

            client.HandleJobCommand(cmd);
        }

        protected override void SetToolTypeForLocation(Location location)
        {
            var oldToolId = toolId;

            // The checks run in order, so a harvestable plant on a field gives Harvest rather than
            // Cut.
            if (client.IsHarvestablePlantAt(location))
            {
                toolId = UserToolId.Harvest;
                tile = Tile.InvisibleToolExcavate;
            }
            else if (client.IsFieldAt(location))
            {
                toolId = UserToolId.Cut;
                if (Material == ThingId.Carrots)
                {
                    tile = Tile.InvisibleCarrotsToolCut;
                }
                else if (Material == ThingId.Onions)
                {
                    tile = Tile.InvisibleOnionsToolCut;
                }
                else if (Material == ThingId.Potatoes)
                {
                    tile = Tile.InvisiblePotatoesToolCut;
                }
                else
                {
                    // Materials other than the three crops fall back to this generic tile.
                    tile = Tile.InvisibleToolDigUnused;
                }
            }
            else
            {
                toolId = UserToolId.FarmRemove;
                tile = Tile.InvisibleExcavate;
            }

            if (toolId != oldToolId)
            {
                ui.UpdateToolPointer(toolId);
            }
        }
    }
}

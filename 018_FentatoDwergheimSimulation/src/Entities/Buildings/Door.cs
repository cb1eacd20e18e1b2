/*
 * Implements a lockable door whose lock state is saved in the shared `Toggle` slot of
 * `BuildingState`. The context menu offers the one opposite action, and `OnLock` and `OnUnlock` do
 * not change state; they send a `ToggleBuilding` job command to the controller. `Toggle` is where
 * the lock actually flips, swapping terrain flags so a locked door is no longer floor or walkable,
 * and playing a sound. Rendering picks a horizontal or vertical frame from the neighbouring tiles.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.Simulation.Tools;

namespace Fentato.Dwergheim.Simulation.Entities.Buildings
{
    internal class Door : Building
    {
        internal bool IsLocked { get; private set; }

        internal Door(BuildingState state) : base(state)
        {
            // Restores the lock flag that `State()` writes into `Toggle`.
            IsLocked = state.Toggle;
        }

        internal override BuildingState State()
        {
            BuildingState state = base.State();
            state.Toggle = IsLocked;
            return state;
        }

        internal override string Description()
        {
            return $"{base.Description()}{(IsLocked ? ", locked" : "")}";
        }

        internal override List<ContextButton> ContextButtons(GameControlling controller, AgentInteractable world)
        {
            // Exactly one button: unlock when locked, lock otherwise.
            var buttons = new List<ContextButton>();
            if (IsLocked)
            {
                buttons.Add(new ContextButton(
                    ThingId.FaUnlocked,
                    ui => OnUnlock(controller),
                    "Unlock Door"));
            }
            else
            {
                buttons.Add(new ContextButton(
                    ThingId.FaLocked,
                    ui => OnLock(ui, controller, world),
                    "Lock Door"));
            }
            return buttons;
        }

        internal override bool Toggle(
            bool toggle,
            AgentInteractable world,
            UIEventHandling uiHandler,
            GameControlling controller,
            bool isLocal)
        {
            // An occupied tile blocks both locking and unlocking. The warning is shown only when
            // the call is local and is locking.
            if (world.IsLocationOccupied(Location))
            {
                if (isLocal & toggle)
                    uiHandler.ShowMessage(UserMessage.Warning, "Unable to lock door, blocked");
                return false;
            }

            string message;
            if (toggle)
            {
                // Locking drops the `Floor` and `Walkable` flags; unlocking restores them.
                OnLocked(world);
                message = "Door locked";
            }
            else
            {
                OnUnlocked(world);
                message = "Door unlocked";
            }
            if (isLocal)
            {
                uiHandler.HideContextPanel();
                uiHandler.ShowMessage(UserMessage.Information, message);
            }
            return true;
        }

        internal override ViewModelPart CreateViewModelAt(Location location, Building buildingBelow, ToolInteractable world)
        {
            // Locations outside the world count as neither solid nor building, so edge doors fall
            // through to later checks.
            bool IsSolid(in Location loci) => loci.IsWithin(world.Size) &&
                ((world.TerrainFlagsAt(loci) & TerrainFlags.Solid) == TerrainFlags.Solid);

            bool IsBuilding(in Location loci) => loci.IsWithin(world.Size) &&
                (world.TerrainFlagsAt(loci) & TerrainFlags.Building) == TerrainFlags.Building;

            Location north = location.North();
            Location south = location.South();
            Location west = location.West();
            Location east = location.East();

            // Orientation priority is solid east/west, then solid north/south, then buildings
            // east/west, then buildings north/south, with horizontal as the default. For example,
            // a lone wall to the north gives a vertical frame. Locked doors use the HL variants.
            Tile doorTile = IsLocked ? Tile.FrameHorizontalHL : Tile.FrameHorizontal;
            if (IsSolid(in east) || IsSolid(in west))
                doorTile = IsLocked ? Tile.FrameHorizontalHL : Tile.FrameHorizontal;
            else if (IsSolid(in north) || IsSolid(in south))
                doorTile = IsLocked ? Tile.FrameVerticalHL : Tile.FrameVertical;
            else if (IsBuilding(in east) || IsBuilding(in west))
                doorTile = IsLocked ? Tile.FrameHorizontalHL : Tile.FrameHorizontal;
            else if (IsBuilding(in north) || IsBuilding(in south))
                doorTile = IsLocked ? Tile.FrameVerticalHL : Tile.FrameVertical;

            // Unlike the base view, no view flags or workshop highlight are applied.
            return new ViewModelPart(doorTile, Material.Materials[(int)BaseMaterial].Color);
        }

        private void OnLock(UIEventHandling uiHandler, GameControlling controller, AgentInteractable world)
        {
            // Checked here as well as in `Toggle`, so a blocked lock warns at once instead of
            // sending a command.
            if (world.IsLocationOccupied(Location))
            {
                uiHandler.ShowMessage(UserMessage.Warning, "Unable to lock door, blocked");
                return;
            }

            SendToggleCommand(controller, ThingId.AtToggle);
        }

        private void OnUnlock(GameControlling controller)
        {
            SendToggleCommand(controller, ThingId.ReToggle);
        }

        private void SendToggleCommand(GameControlling controller, ThingId toggle)
        {
            // From and to are both this tile. The provisions carry the door id and the toggle
            // direction (`AtToggle` to lock, `ReToggle` to unlock).
            JobCommand job = new JobCommand
            {
                Tool = UserToolId.None,
                Cmd = JobCommandId.ToggleBuilding,
                LocationFrom = new ProtoLocation(Location),
                LocationTo = new ProtoLocation(Location)
            };
            job.Provisions.Add(Provision.ForItem(ThingId.Door));
            job.Provisions.Add(Provision.ForItem(toggle));
            controller.HandleJobCommand(job);
        }

        private void OnLocked(AgentInteractable world)
        {
            IsLocked = true;
            TerrainFlags = TerrainFlags.Door | TerrainFlags.Building;
            world.PlaySound("InGame/SFX/doorClose", Location);
        }

        private void OnUnlocked(AgentInteractable world)
        {
            IsLocked = false;
            TerrainFlags = TerrainFlags.Door | TerrainFlags.Building | TerrainFlags.Floor | TerrainFlags.Walkable;
            world.PlaySound("InGame/SFX/doorOpen", Location);
        }
    }
}

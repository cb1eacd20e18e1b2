/*
 * A farm building whose state is a crop and an enabled flag, both restored from and written back
 * to BuildingState. Its context menu offers one button: Enable while disabled, Disable while
 * enabled. Clicking the button does not change the flag but sends a toggle JobCommand through the
 * controller. The flag itself changes in Toggle or in the OnEnabled and OnDisabled setters, and
 * Toggle also refreshes the UI when the change is local.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using static Fentato.Dwergheim.Models.TerrainFlags;
using static Fentato.Dwergheim.Models.ThingId;
using static Fentato.Dwergheim.Shared.UI.UIEventHandling;

namespace Fentato.Dwergheim.Simulation.Entities.Buildings
{
    internal class Farm : Building
    {
        ThingId crop;
        bool isEnabled;

        internal Farm(BuildingState state) : base(state)
        {
            isEnabled = state.Toggle;
            crop = state.Crop;
            TerrainFlags = TerrainFlags.Soil | TerrainFlags.Grass | Irrigatable | Veg;
        }

        internal override BuildingState State()
        {
            // Copies the fields back, so a saved farm reloads through the constructor with the
            // same crop and enabled state.
            var state = base.State();
            state.Toggle = isEnabled;
            state.Crop = crop;
            return state;
        }

        public override string ToString()
        {
            // A disabled farm reads as the crop name followed by " Farm, disabled".
            return crop.NameOf() + " Farm" + (isEnabled == false ? ", disabled" : "");
        }

        internal override List<ContextButton> ContextButtons(GameControlling controller, AgentInteractable world)
        {
            var buttons = new List<ContextButton>();
            if (!isEnabled)
                buttons.Add(new ContextButton(EnableFarm, _ => OnEnable(controller), "Enable Farm"));
            else
                buttons.Add(new ContextButton(DisableFarm, ui => OnDisable(controller), "Disable Farm"));
            return buttons;
        }

        internal override bool Toggle(bool toggle, AgentInteractable world, UIEventHandling uiHandler, GameControlling controller, bool isLocal)
        {
            string message;
            if (toggle)
            {
                OnEnabled();
                message = "Farm enabled";
            }
            else
            {
                OnDisabled();
                message = "Farm disabled";
            }
            // Only the local player's UI reacts; the flag is updated regardless, and the method
            // always reports success.
            if (isLocal)
            {
                uiHandler.RefreshInformationAtCursor();
                uiHandler.HideContextPanel();
                uiHandler.ShowMessage(UserMessage.Info, message);
            }
            return true;
        }

        void OnDisable(GameControlling controller)
        {
            SendToggleCommand(controller, DisableFarm);
        }

        void OnEnable(GameControlling controller)
        {
            SendToggleCommand(controller, EnableFarm);
        }

        void SendToggleCommand(GameControlling controller, ThingId toggle)
        {
            // Source and destination are both this farm's own location.
            var cmd = new JobCommand
            {
                Tool = UserToolId.Plant,
                Cmd = JobCommandId.Toggle,
                LocationFrom = new ProtoLocation(Location),
                LocationTo = new ProtoLocation(Location),
            };
            // Materials carry Craft_Farm first, then the EnableFarm or DisableFarm id, in that
            // order.
            cmd.Materials.Add(ThingId.Craft_Farm);
            cmd.Materials.Add(toggle);
            controller.HandleJobCommand(cmd);
        }

        internal void OnDisabled()
        {
            isEnabled = false;
        }

        internal void OnEnabled()
        {
            isEnabled = true;
        }
    }
}

/*
 * Keeps the array of user tools built by UserTool.Tools and tracks which one is selected, passing
 * camera, cancel and click events to it. A tool is found by casting its UserToolId to an array
 * index, so the ids must follow the array's order. A switch first calls OnDropped on the old tool,
 * then sets the new tool's building, calls OnPickedUp and reports the choice to the UI handler.
 * The outgoing tool's position is remembered so that toggling or going back can return to it.
 */
using Fentato.Dwergheim.Client.UserTools;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;

namespace Fentato.Dwergheim.Client
{
    class Tools
    {
        private readonly UserTool[] tools;
        private readonly UIEventHandling uiHandler;
        private readonly Renderer renderer;
        /// <summary>
        /// Starts as UserToolId.None and is replaced by the outgoing tool's array position on each
        /// switch.
        /// </summary>
        private UserToolId previousToolId;

        internal UserTool SelectedTool { get; private set; }

        internal Tools(DwergheimClient client, UIEventHandling uiHandler, Renderer renderer)
        {
            this.uiHandler = uiHandler;
            tools = UserTool.Tools(client, uiHandler);
            previousToolId = UserToolId.None;
            // The first tool in the array is active until a switch is requested.
            SelectedTool = tools[0];
            this.renderer = renderer;
        }

        internal void SelectTool(UserToolId newToolId)
        {
            // Reuses the building already stored on the target tool, so selecting by id alone
            // keeps that tool's last building.
            var building = tools[(int)newToolId].Building;
            SelectTool(newToolId, building);
        }

        internal void SelectTool(UserToolId newToolId, ThingId building)
        {
            // Taken before SelectedTool is replaced, so it names the tool being left; ToggleTool
            // and SelectPreviousTool return to it.
            previousToolId = (UserToolId)System.Array.IndexOf(tools, SelectedTool);

            SelectedTool.OnDropped(newToolId);
            SelectedTool = tools[(int)newToolId];
            // The building is assigned before OnPickedUp, so the tool is picked up with its new
            // building already in place.
            SelectedTool.Building = building;
            SelectedTool.OnPickedUp();
            uiHandler.UpdateToolSelected(newToolId, SelectedTool.Building, SelectedTool.Material);
        }

        internal void ToggleTool(UserToolId toolId)
        {
            // Asking for the tool that is already active switches back to the previous one.
            // Example: with Move active after Mine, ToggleTool(Move) selects Mine, and calling it
            // again selects Move.
            if (System.Array.IndexOf(tools, SelectedTool) != (int)toolId)
            {
                SelectTool(toolId);
            }
            else
            {
                SelectTool(previousToolId);
            }
        }

        internal void SelectPreviousTool()
        {
            SelectTool(previousToolId);
        }

        internal void BackCancel(bool escapeKey)
        {
            SelectedTool.BackCancel(escapeKey);
        }

        internal UserToolId PrimaryToolIndex()
        {
            return (UserToolId)System.Array.IndexOf(tools, SelectedTool);
        }

        internal void OnCameraMoved(Location cameraPosition)
        {
            SelectedTool.OnCameraMoved(cameraPosition);
        }

        internal void OnCameraInitialised(Location startLocation)
        {
            SelectedTool.OnCameraInitialised(startLocation);
        }

        internal int DepthForToolChange()
        {
            // Uses the fixed cursor's depth only when the tool pins the cursor and the renderer
            // shows it; otherwise it uses the view's depth.
            return SelectedTool.IsCursorLocationFixed && renderer.IsCursorVisible()
                ? SelectedTool.CursorPosition.Z
                : renderer.Position.Z;
        }

        internal void SelectAtLocation(Location focusLocation)
        {
            // A press straight away followed by a release at the same location acts as a single
            // click.
            SelectedTool.HandlePress(focusLocation);
            SelectedTool.HandleRelease(focusLocation);
        }

        internal void SetToolMaterial(UserToolId toolId, ThingId material)
        {
            // Writes to the stored tool even when it is not selected, so the value is already set
            // when that tool is next picked up.
            tools[(int)toolId].Material = material;
        }

        internal ThingId GetToolMaterial(UserToolId toolId)
        {
            return tools[(int)toolId].Material;
        }

        internal void SetToolBuilding(UserToolId toolId, ThingId building)
        {
            tools[(int)toolId].Building = building;
        }

        internal ThingId GetToolBuilding(UserToolId toolId)
        {
            return tools[(int)toolId].Building;
        }
    }
}

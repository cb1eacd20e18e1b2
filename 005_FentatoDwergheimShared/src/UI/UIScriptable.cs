/*
 * Interface a script drives. It covers camera following and framing, text and choice display, UI
 * highlighting and tasks, and reads back pause state, view axis and level, and the selected tool.
 */
using Fentato.Dwergheim.Models;
using System.Collections.Generic;

namespace Fentato.Dwergheim.Shared.UI
{
    public interface UIScriptable
    {
        /// <summary>
        /// A HashSet, so each flag string is held only once.
        /// </summary>
        HashSet<string> UserPersistentScriptFlags { get; }
        bool IsPaused { get; }
        ViewAxis ViewAxis { get; }
        ViewLevel ViewLevel { get; }

        void FollowAgent(ThingId agentId);
        void FollowAnimals(List<string> animalIds);
        void StopFollowing();
        void ShowText(string text, string speakerName, Tile speakerTile);
        void ShowChoices(List<string> choices);
        void UseUI(string controlId, string instructions);
        void ShowUI(string controlId, string instructions);
        string GetKey(KeyboardCommand command);
        void RefreshLegend();
        void HideUIElement(string layoutId);
        /// <summary>
        /// Takes the same location list as FrameCameraAround, so it can be asked before framing.
        /// </summary>
        bool ShouldWaitForUserBeforeFraming(List<Location> locations);
        void FrameCameraAround(List<Location> locations, bool isInstant, bool continueScript);
        void SetTask(string markName, string description);
        void HideTask();
        UserToolId GetSelectedToolId();
        ThingId GetToolBuilding();
        void ShowScriptRunning(bool isRunning);
        void TogglePause();
        void ShowWaitingForUser();
    }
}

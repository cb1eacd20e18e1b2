/*
 * Implements UIScriptable with script hooks that do nothing and with fixed answers: never paused,
 * no key text, no waiting before camera framing, tool and building ids of 0, and an XZ view axis
 * at floor level.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Shared.UI
{
    public class NullUIScriptable : UIScriptable
    {
        /// <summary>
        /// The set starts empty and only this class could replace it. Callers can still add and
        /// remove flags, which then last as long as this object does.
        /// </summary>
        public HashSet<string> UserPersistentScriptFlags {
            get;
            private set;
        } = new HashSet<string>();

        public bool IsPaused => false;

        public void FollowAgent(ThingId agentId)
        {
        }

        public void FollowAnimals(List<string> animalIds)
        {
        }
        
        public void StopFollowing()
        {
        }

        public void ShowText(string text, string speakerName, Tile speakerTile)
        {
        }

        public void ShowChoices(List<string> choices)
        {
        }

        public void UseUI(string controlId, string instructions)
        {
        }
        
        public void ShowUI(string controlId, string instructions)
        {
        }

        /// <summary>
        /// Gives null rather than an empty string, so callers that format key names must handle
        /// null.
        /// </summary>
        public string GetKey(KeyboardCommand command)
        {
            return null;
        }

        public void RefreshLegend()
        {
        }

        public void HideUIElement(string layoutId)
        {
        }

        public bool ShouldWaitForUserBeforeFraming(List<Location> locations)
        {
            return false;
        }

        public void FrameCameraAround(List<Location> locations, bool isInstant, bool continueScript)
        {
        }

        public void SetTask(string markName, string description)
        {
        }

        public void HideTask()
        {
        }

        public UserToolId GetSelectedToolId()
        {
            return 0;
        }

        public ThingId GetToolBuilding()
        {
            return 0;
        }

        public void ShowScriptRunning(bool isRunning)
        {
        }

        /// <summary>
        /// Does nothing, so IsPaused stays false after it is called.
        /// </summary>
        public void TogglePause()
        {
        }

        public void ShowWaitingForUser()
        {
        }

        public ViewAxis ViewAxis => ViewAxis.XZ;

        public ViewLevel ViewLevel => ViewLevel.Floor;
    }
}

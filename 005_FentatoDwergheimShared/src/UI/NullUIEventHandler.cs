/*
 * Implements UIEventHandling with members that do nothing, so the rest of the game can call a UI
 * handler without anything being drawn or read. Commands return at once and keep no state. Queries
 * hand back fixed answers: false, zero, an empty list, a fresh empty stockpile or null. Beyond the
 * settable IsUIEnabled flag, the only object it holds is a NullUIScriptable made in the
 * constructor.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Shared.UI
{
    public class NullUIEventHandler : UIEventHandling
    {
        public NullUIEventHandler()
        {
            // The scriptable is created once here and UIScriptable has no setter, so every read
            // returns this same no-op instance.
            UIScriptable = new NullUIScriptable();
        }

        // UIEventHandling
        public bool IsUIEnabled { get; set; }
        public UIScriptable UIScriptable { get; }
        /// <summary>
        /// Script progression, here and in ScriptChose, is dropped, so nothing reaches a script
        /// waiting for a continue or a choice.
        /// </summary>
        public void ScriptContinue()
        {
        }

        public void ScriptChose(int choiceIndex)
        {
        }

        public void CreateClient(Location startLocation, LegendDisplay agentToDisplay)
        {
        }

        public void ShowInformation(Information information)
        {
        }

        public void ToggleLegendExtended()
        {
        }

        public void ShowContextPanel(ContextDisplay display, Location at)
        {
        }

        public void UpdateGamePanelPositions(Location location)
        {
        }

        public void HideContextPanel()
        {
        }

        public void RefreshInformationAtCursor()
        {
        }

        public void ShowToolFeedback(string feedback, bool showDepthHints)
        {
        }

        public void HideToolFeedback()
        {
        }

        public void ShowMessage(UserMessage message, string description)
        {
        }

        public void ShowLegend(LegendDisplay agent)
        {
        }

        public void ShowFollowingAgent(bool isTheClientFollowingTheAgent)
        {
        }

        public void ShowInGameScreen()
        {
        }

        public void SelectTool(UserToolId tool)
        {
        }

        public void SwitchDrawAxis()
        {
        }

        public void SwitchDrawLevels()
        {
        }

        public void UpdateToolSelected(UserToolId tool, ThingId building, ThingId material)
        {
        }

        public void UpdateToolPointer(UserToolId toolId)
        {
        }

        public void UpdateAvailableTools()
        {
        }

        public void TriggerTool(Location at)
        {
        }

        /// <summary>
        /// The pause and speed commands down to AdvanceGameOneTick change nothing, and GameDidPause
        /// and GameDidResume ignore their notifications, so no play state is tracked.
        /// </summary>
        public void TogglePause()
        {
        }

        public void Play()
        {
        }

        public void PlayDoubleSpeed()
        {
        }

        public void PlayQuadSpeed()
        {
        }

        public void PlayOctSpeed()
        {
        }

        public void AdvanceGameOneTick()
        {
        }

        public void GameDidPause()
        {
        }

        public void GameDidResume(bool forOneTick)
        {
        }

        public void HostDisconnected()
        {
        }

        public void BringAgentToFront(ThingId agentId)
        {
        }
        
        /// <summary>
        /// Reports that no stockpile was highlighted, whatever location is passed.
        /// </summary>
        public bool HighlightStockpile(Location at)
        {
            return false;
        }
        
        /// <summary>
        /// Move-group edits here and below are discarded, so MoveGroupAgents always returns an
        /// empty list.
        /// </summary>
        public void SetMoveGroupToAgentsInVolume(Location from, Location to)
        {
        }
        
        public void ToggleAgentMoveGroupMembership(ThingId agentId)
        {
        }

        public void AddAllToMoveGroup()
        {
        }

        public void SetMoveGroup(ThingId agentId)
        {
        }

        public void RemoveAllFromMoveGroup()
        {
        }

        public void StartEditingStockpile(Location at, StockpileState stockpile)
        {
        }

        public void EndEditingStockpile()
        {
        }

        /// <summary>
        /// Always false, so callers see the stockpile panel as closed even after
        /// StartEditingStockpile.
        /// </summary>
        public bool IsShowingStockpilePanel()
        {
            return false;
        }

        /// <summary>
        /// The guid-keyed stockpile setters store nothing, so a later GetStockpileState for the
        /// same guid reflects none of their values.
        /// </summary>
        public void EnableStockpileItem(List<ThingId> itemIds, bool isChecked, string guid)
        {
        }

        public void SetStockpileName(string guid, string name)
        {
        }

        public StockpileState GetStockpileState(string guid)
        {
            // A new StockpileState is made on each call, so changes made to one returned object
            // are not seen by the next call.
            return new StockpileState();
        }

        public void PasteStockpileDetails(StockpileState stockpile)
        {
        }

        public void EnableStockpile(string guid, bool isEnabled)
        {
        }

        public void AllowRottenInStockpile(string guid, bool isAllowed)
        {
        }

        public void AllowFreshInStockpile(string guid, bool isAllowed)
        {
        }

        public void AllowStockpileItemCondition(string guid, int minHitPoints, int maxHitPoints)
        {
        }

        public void AllowStockpileItemQuality(string guid, ItemQuality minimum, ItemQuality maximum)
        {
        }

        public void SetStockpilePriority(string guid, StockpilePriority priority)
        {
        }

        public void AllowStockpileItemsWithinRadius(string guid, int radius)
        {
        }

        public void SetStockpileColor(string guid, ColorPalette color)
        {
        }

        public List<ThingId> MoveGroupAgents()
        {
            return new List<ThingId>();
        }

        /// <summary>
        /// Returns ThingId 0 for any location, through the conversion from int that the return type
        /// accepts.
        /// </summary>
        public ThingId DoorStateAt(Location location)
        {
            return 0;
        }

        public void SelectPreviousTool()
        {
        }

        public ushort ModifierKeyBits()
        {
            // No modifier keys are reported: every bit is clear.
            return 0;
        }

        public void ShowSelectionOutline()
        {
        }

        public void HideSelectionOutline()
        {
        }

        public void SetWorkshopName(string guid, string name)
        {
        }

        public void RepeatWorkshopQueue(string guid, bool isRepeat)
        {
        }

        public void EnableWorkshop(string guid, bool isEnabled)
        {
        }

        public void AllowWorkshopWorkerSkill(string guid, SkillLevel minimum, SkillLevel maximum)
        {
        }

        public void SetWorkshopPriority(string guid, StockpilePriority priority)
        {
        }

        public WorkshopState GetWorkshopState(string guid)
        {
            // Unlike GetStockpileState, no empty state is made, so callers reading members of the
            // result must check for null first.
            return null;
        }

        public bool HighlightWorkshop(Location at)
        {
            return false;
        }

        public void StartEditingWorkshop(Location location, WorkshopState workshop)
        {
        }

        public void EndEditingWorkshop()
        {
        }
        
        /// <summary>
        /// Always false, like IsShowingStockpilePanel, so the workshop panel reads as closed.
        /// </summary>
        public bool IsShowingWorkshopPanel()
        {
            return false;
        }

        public void UpdateWorkshopQueue(string guid, List<WorkshopQueueItem> workshopQueue)
        {
        }
        
        public void SimulationChangedWorkshop(WorkshopState changedWorkshop)
        {
        }

        public void ToggleHudVisibility()
        {
        }
    }
}

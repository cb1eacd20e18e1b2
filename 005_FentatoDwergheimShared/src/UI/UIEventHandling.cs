/*
 * UI contracts. UserMessage sorts messages into three values. UIEventHandling gathers what the
 * game asks of the interface: script continuation and choices, panels and legends, tool selection
 * and play speed, move groups, and stockpile and workshop editing addressed by guid strings.
 */
using Fentato.Dwergheim.Models;
using System.Collections.Generic;

namespace Fentato.Dwergheim.Shared.UI
{
    /// <summary>
    /// Only three distinct values exist, and every alias equals one of them. CannotTarget and
    /// Warning equal ActionBlocked (0); Info, Information, Prompt and LifeThreatening equal
    /// Feedback (1); and GameState equals Network (2). A switch can hold only one case label per
    /// value.
    /// </summary>
    public enum UserMessage
    {
        ActionBlocked = 0,
        Feedback,
        Network,
        CannotTarget = ActionBlocked,
        Warning = ActionBlocked,
        Info = Feedback,
        Information = Feedback,
        Prompt = Feedback,
        LifeThreatening = Feedback,
        GameState = Network,
    }

    public interface UIEventHandling
    {
        bool IsUIEnabled { get; set; }
        /// <summary>
        /// Exposes the script-facing side of the same interface.
        /// </summary>
        UIScriptable UIScriptable { get; }
        void ScriptContinue();
        /// <summary>
        /// Passes back an int index, while UIScriptable.ShowChoices takes the choices as a list of
        /// strings.
        /// </summary>
        void ScriptChose(int choiceIndex);
        void CreateClient(Location startLocation, LegendDisplay agentToDisplay);
        void ShowInformation(Information information);
        void ToggleLegendExtended();
        void ShowContextPanel(ContextDisplay display, Location at);
        void UpdateGamePanelPositions(Location location);
        void HideContextPanel();
        /// <summary>
        /// Shows again what is under the cursor, after something there has changed.
        /// </summary>
        void RefreshInformationAtCursor();
        void ShowToolFeedback(string feedback, bool showDepthHints);
        void HideToolFeedback();
        void ShowMessage(UserMessage message, string description);
        void ShowLegend(LegendDisplay agent);
        void ShowFollowingAgent(bool isTheClientFollowingTheAgent);
        List<ThingId> MoveGroupAgents();
        void ShowInGameScreen();
        void SelectTool(UserToolId tool);
        void SwitchDrawAxis();
        void SwitchDrawLevels();
        void UpdateToolSelected(UserToolId tool, ThingId building, ThingId material);
        void UpdateToolPointer(UserToolId toolId);
        void UpdateAvailableTools();
        void TriggerTool(Location at);
        void TogglePause();
        /// <summary>
        /// Four play-speed calls plus AdvanceGameOneTick. GameDidResume takes a flag for a resume
        /// that lasts one tick.
        /// </summary>
        void Play();
        void PlayDoubleSpeed();
        void PlayQuadSpeed();
        void PlayOctSpeed();
        void AdvanceGameOneTick();
        void GameDidPause();
        void GameDidResume(bool forOneTick);
        void HostDisconnected();
        void BringAgentToFront(ThingId agentId);
        void SetMoveGroupToAgentsInVolume(Location from, Location to);
        void ToggleAgentMoveGroupMembership(ThingId agentId);
        void SetMoveGroup(ThingId agentId);
        void AddAllToMoveGroup();
        void RemoveAllFromMoveGroup();
        /// <summary>
        /// Same signature as SimUpdating.HighlightStockpile; HighlightWorkshop, GetStockpileState
        /// and GetWorkshopState also mirror SimUpdating.
        /// </summary>
        bool HighlightStockpile(Location at);
        /// <summary>
        /// Start and End calls bracket the editing. The setters below address the stockpile by its
        /// guid string.
        /// </summary>
        void StartEditingStockpile(Location at, StockpileState stockpile);
        void EndEditingStockpile();
        bool IsShowingStockpilePanel();
        void EnableStockpileItem(List<ThingId> itemIds, bool isChecked, string guid);
        void SetStockpileName(string guid, string name);
        StockpileState GetStockpileState(string guid);
        void PasteStockpileDetails(StockpileState stockpile);
        void EnableStockpile(string guid, bool isEnabled);
        void AllowRottenInStockpile(string guid, bool isAllowed);
        void AllowFreshInStockpile(string guid, bool isAllowed);
        /// <summary>
        /// Ranges are passed as minimum and maximum pairs: hit points as ints and quality as
        /// ItemQuality values.
        /// </summary>
        void AllowStockpileItemCondition(string guid, int minHitPoints, int maxHitPoints);
        void AllowStockpileItemQuality(string guid, ItemQuality minimum, ItemQuality maximum);
        void SetStockpilePriority(string guid, StockpilePriority priority);
        /// <summary>
        /// The radius is a plain int, with no unit given in the signature.
        /// </summary>
        void AllowStockpileItemsWithinRadius(string guid, int radius);
        void SetStockpileColor(string guid, ColorPalette color);
        ThingId DoorStateAt(Location location);
        void SelectPreviousTool();
        /// <summary>
        /// Returns a ushort, the key type of KeyboardMapping.KeyBindings.
        /// </summary>
        ushort ModifierKeyBits();
        void ShowSelectionOutline();
        void HideSelectionOutline();
        void SetWorkshopName(string guid, string name);
        void RepeatWorkshopQueue(string guid, bool isRepeat);
        void EnableWorkshop(string guid, bool isEnabled);
        void AllowWorkshopWorkerSkill(string guid, SkillLevel minimum, SkillLevel maximum);
        /// <summary>
        /// Workshops reuse StockpilePriority for their priority.
        /// </summary>
        void SetWorkshopPriority(string guid, StockpilePriority priority);
        WorkshopState GetWorkshopState(string guid);
        bool HighlightWorkshop(Location at);
        void StartEditingWorkshop(Location location, WorkshopState workshop);
        void EndEditingWorkshop();
        bool IsShowingWorkshopPanel();
        /// <summary>
        /// Takes the whole queue as a list rather than single items.
        /// </summary>
        void UpdateWorkshopQueue(string guid, List<WorkshopQueueItem> workshopQueue);
        void SimulationChangedWorkshop(WorkshopState changedWorkshop);
        void ToggleHudVisibility();
    }
}

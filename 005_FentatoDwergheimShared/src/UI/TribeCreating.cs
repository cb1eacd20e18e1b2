/*
 * Tribe builder. A pool of candidate agents is created from a chief's personality, and agents are
 * added to or removed from the tribe, whose fullness IsTribeFull reports. Responsibilities are
 * toggled per agent, and GetChosenTribe yields the finished TribeState.
 */
using Fentato.Dwergheim.Models;
using System.Collections.Generic;

namespace Fentato.Dwergheim.Shared.UI
{

    public interface TribeCreating
    {
        string TribeName { get; }
        ThingId TribeLeaderId { get; }
        bool IsTribeFull { get; }

        void RegenerateName();
        void CreatePool(PersonalityDimensions chiefPersonality);
        IEnumerable<AgentViewModel> GetTribePoolViewModels();
        IEnumerable<AgentViewModel> GetTribeViewModels();
        LegendDisplay GetAgentLegend(ThingId agentId);
        void AddAgentToTribe(ThingId agentId);
        void RemoveAgentFromTribe(ThingId agentId);
        void ToggleAgentResponsibility(ThingId agentId, ThingId responsibility, ThingId toggle);
        bool IsAgentInTribe(ThingId agentId);
        TribeState GetChosenTribe();
        int ResponsibilityCount(ThingId agentId);
    }
}

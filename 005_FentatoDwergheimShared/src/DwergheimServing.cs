/*
 * Combines game control, job command handling and data receiving with the running game's pause
 * flag, tick counter, play speed and simulation. UpdateStartGame advances by float seconds, while
 * Update advances by a long tick count.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.GameNetwork;

namespace Fentato.Dwergheim.Shared
{
    public interface DwergheimServing: GameControlling, JobCommandHandling, DataReceiving
    {
        bool IsPaused { get; }
        
        ulong GameTick { get; }

        int PlaySpeed { get; }

        SimUpdating Simulation { get; }

        string LocalTribeId { get; }

        void AddTribe(TribeState tribe);
        void SpawnTribes(List<StoryState> storyStates, SimState simState);
        void UpdateStartGame(float deltaSeconds);
        void Update(long deltaTicks);
        void SetPlaySpeed(int multiplier);

        StoriedTribeState LocalTribeStateForSave();
    }
}

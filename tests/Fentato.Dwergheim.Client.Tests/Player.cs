using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;

namespace Fentato.Dwergheim.Client.Tests
{
    /// <summary>
    /// Stands where the game's Gameplay stands for the client: it receives the job commands the
    /// tools send and records the pause the keys ask for.
    /// </summary>
    internal class Player : NullUIEventHandler, UIEventHandling, GameControlling
    {
        public readonly List<JobCommand> Commands = new List<JobCommand>();
        public int Pauses;

        public void HandleJobCommand(JobCommand command) => Commands.Add(command);

        public new void TogglePause() => Pauses++;

        public void AdvanceGameOneTick() { }

        internal DwergheimClient Client(Dictionary<ushort, KeyboardCommand> keyBindings)
        {
            var world = new RockWorld();
            var client = new DwergheimClient(() => world, this, this, keyBindings, 320, 240, 16, 32);
            client.InitializeCamera();
            return client;
        }
    }
}

using System;
using Fentato.MonoGameUI;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Fentato.Dwergheim.Platform
{
    /// <summary>
    /// Reads the mouse of the game's window once a frame, and keeps the state read the frame
    /// before, so presses and releases are seen as changes between the two.
    /// </summary>
    public class MousePressEventProvider : MousePressEventProviding
    {
        private Game game;
        private MouseState? current;

        public Tuple<MouseState, MouseState> MouseStates { get; private set; }

        public void Initialize(Game game)
        {
            this.game = game;
        }

        public void OnNewFrame()
        {
            var state = Mouse.GetState(this.game.Window);
            // The first frame has nothing to compare with.
            this.MouseStates = this.current is MouseState previous ? Tuple.Create(state, previous) : null;
            this.current = state;
        }
    }
}

using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Fentato.MonoGameUI
{
    /// <summary>
    /// The mouse as the game sees it each frame: OnNewFrame reads it once a frame, and MouseStates
    /// gives this frame's state with the previous one, or null before there are both.
    /// </summary>
    public interface MousePressEventProviding
    {
        void Initialize(Game game);
        void OnNewFrame();
        Tuple<MouseState, MouseState> MouseStates { get; }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Audio;
using Fentato.UI;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TexturePackerLoader;

namespace Fentato.MonoGameUI
{
    /// <summary>
    /// The game component that shows a stack of windows, the pointer sprite on top. Each frame
    /// it routes the mouse and the keys of that frame to the top window, then the keys nobody
    /// used to the key bindings, and tells through the DidHandle flags what it used, so the game
    /// leaves that alone. The bottom window is never popped by PopWindow: only PopAllWindows
    /// empties the stack.
    /// </summary>
    public class UserInterface : DrawableGameComponent
    {
        internal static readonly RasterizerState ScissorRasterizer = new RasterizerState { ScissorTestEnable = true, CullMode = CullMode.None };

        private readonly MousePressEventProviding mousePressEventProvider;
        private readonly BrowserOpening browserOpener;
        private readonly AudioPlaying audio;
        private readonly List<Window> windows = new List<Window>();
        private readonly List<Keys> keysDown = new List<Keys>();
        private readonly List<Keys> keysUp = new List<Keys>();
        private readonly List<char> typed = new List<char>();
        private readonly HashSet<Keys> heldKeys = new HashSet<Keys>();
        private Window appeared;
        private SpriteBatch spriteBatch;

        /// <summary>
        /// Handlers of keys no window used, given the keys held; a handler returns whether it
        /// used the key.
        /// </summary>
        public Dictionary<Keys, Func<IEnumerable<Keys>, bool>> KeyBindings { get; set; } = new Dictionary<Keys, Func<IEnumerable<Keys>, bool>>();
        public bool DidHandleKeyboardInput { get; private set; }
        public bool DidHandleMouseButtons { get; private set; }
        public bool DidHandleMouseMove { get; private set; }
        /// <summary>
        /// While off, the mouse goes past the interface to the game.
        /// </summary>
        public bool IsUIEnabled { get; set; } = true;
        public SpriteFrame Pointer { get; set; }
        internal TextClipboarding Clipboard { get; }

        public UserInterface(Game game, MousePressEventProviding mousePressEventProvider, BrowserOpening browserOpener, TextClipboarding clipboard, AudioPlaying audio)
            : base(game)
        {
            this.mousePressEventProvider = mousePressEventProvider;
            this.browserOpener = browserOpener;
            this.Clipboard = clipboard;
            this.audio = audio;
        }

        public override void Initialize()
        {
            base.Initialize();
            this.Game.Window.TextInput += (sender, e) => this.OnTextInput(e.Character);
        }

        #region Window stack

        public void PushWindow(Window window)
        {
            this.TopWindow()?.ReleasePointer();
            this.windows.Add(window);
            window.UserInterface = this;
            window.OnPushed();
            this.Appear();
        }

        /// <summary>
        /// Pops the top window unless it is the last one; returns whether it did.
        /// </summary>
        public bool PopWindow()
        {
            if (this.windows.Count <= 1)
            {
                return false;
            }
            this.Pop();
            this.Appear();
            return true;
        }

        public void PopAllWindows()
        {
            while (this.windows.Count > 0)
            {
                this.Pop();
            }
            this.appeared = null;
        }

        /// <summary>
        /// Pops the windows above the given one; does nothing when it is not on the stack.
        /// </summary>
        public void PopToWindow(Window window)
        {
            if (!this.windows.Contains(window))
            {
                return;
            }
            while (this.windows.Count > 0 && this.TopWindow() != window)
            {
                this.Pop();
            }
            this.Appear();
        }

        public Window TopWindow()
        {
            return this.windows.Count == 0 ? null : this.windows[this.windows.Count - 1];
        }

        private void Pop()
        {
            var window = this.windows[this.windows.Count - 1];
            this.windows.RemoveAt(this.windows.Count - 1);
            window.ReleasePointer();
            window.OnPopped();
            window.UserInterface = null;
        }

        /// <summary>
        /// Tells the top window it appeared when it was not the top one before.
        /// </summary>
        private void Appear()
        {
            var top = this.TopWindow();
            if (top != null && top != this.appeared)
            {
                this.appeared = top;
                top.OnAppear();
            }
        }

        #endregion

        #region Input

        public void OnKeyDown(Keys key)
        {
            this.keysDown.Add(key);
            this.heldKeys.Add(key);
        }

        public void OnKeyUp(Keys key)
        {
            this.keysUp.Add(key);
            this.heldKeys.Remove(key);
        }

        private void OnTextInput(char character)
        {
            if (!char.IsControl(character))
            {
                this.typed.Add(character);
            }
        }

        public override void Update(GameTime gameTime)
        {
            this.HandleInput();
            this.TopWindow()?.Update(gameTime.ElapsedGameTime.TotalSeconds);
            base.Update(gameTime);
        }

        /// <summary>
        /// Runs after every component has updated: the keys of this frame are done with.
        /// </summary>
        public void PostUpdate()
        {
            this.keysDown.Clear();
            this.keysUp.Clear();
            this.typed.Clear();
        }

        internal void HandleInput()
        {
            this.DidHandleKeyboardInput = false;
            this.DidHandleMouseButtons = false;
            this.DidHandleMouseMove = false;
            var window = this.TopWindow();
            var mouse = this.mousePressEventProvider?.MouseStates;
            if (window != null && mouse != null && this.IsUIEnabled)
            {
                var (current, previous) = mouse;
                window.HandleMouse(current.Position,
                    current.LeftButton == Microsoft.Xna.Framework.Input.ButtonState.Pressed,
                    previous.LeftButton == Microsoft.Xna.Framework.Input.ButtonState.Pressed,
                    current.ScrollWheelValue - previous.ScrollWheelValue,
                    out bool handledMove, out bool handledButtons);
                this.DidHandleMouseMove = handledMove;
                this.DidHandleMouseButtons = handledButtons;
            }
            this.DidHandleKeyboardInput = this.HandleKeys(window);
        }

        /// <summary>
        /// The keys and typing of this frame, to the window first and then the key bindings.
        /// </summary>
        internal bool HandleKeys(Window window)
        {
            bool handled = false;
            var modifierBits = this.heldKeys.GetModifierKeyBits();
            foreach (var key in this.keysDown.ToList())
            {
                if (window != null && window.HandleKeyDown(key, modifierBits))
                {
                    handled = true;
                }
                else if (this.KeyBindings != null && this.KeyBindings.TryGetValue(key, out var binding) && binding(this.heldKeys.ToList()))
                {
                    handled = true;
                }
            }
            foreach (var character in this.typed.ToList())
            {
                handled |= window != null && window.HandleTextInput(character);
            }
            return handled;
        }

        #endregion

        public void OpenUrl(Uri uri)
        {
            this.browserOpener.Open(uri);
        }

        internal AudioPlaying Audio => this.audio;

        /// <summary>
        /// Draws the windows from the topmost opaque one up, then the pointer.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            if (this.spriteBatch == null)
            {
                this.spriteBatch = new SpriteBatch(this.GraphicsDevice);
            }
            var screen = this.GraphicsDevice.Viewport.Bounds;
            this.GraphicsDevice.ScissorRectangle = screen;
            int first = Math.Max(0, this.windows.FindLastIndex(window => window.IsOpaque));
            this.spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, ScissorRasterizer);
            foreach (var window in this.windows.Skip(first).ToList())
            {
                window.Draw(this.spriteBatch, new Rectangle(Point.Zero, screen.Size), 1f);
            }
            var mouse = this.mousePressEventProvider?.MouseStates;
            if (this.Pointer != null && mouse != null)
            {
                var source = this.Pointer.SourceRectangle;
                this.Pointer.Draw(this.spriteBatch, new Rectangle(mouse.Item1.Position, source.Size), Color.White);
            }
            this.spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}

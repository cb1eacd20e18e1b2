/*
 * A task-icon button for scripted tasks. SetTask stores a mark and a description. On click,
 * ShowTask frames the camera around the simulation's saved locations for that mark, then shows the
 * description in the scripted panel inside the button's parent window.
 */
using System;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Fentato.UI;
using Microsoft.Xna.Framework;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI
{
    public class ScriptTask : Button
    {
        readonly ShowScriptedUIPanel showPanel;
        readonly UIScriptable ui;
        readonly SimScriptable sim;
        string mark;
        string description;

        public ScriptTask(Rectangle frame, ShowScriptedUIPanel showPanel,
            UIScriptable ui, SimScriptable sim, SpriteSheet uiTextureAtlas) : base(frame)
        {
            this.showPanel = showPanel;
            this.ui = ui;
            this.sim = sim;
            this.SetDefaultBackgrounds(uiTextureAtlas);
            this.SetForeground(uiTextureAtlas.Sprite("IconTask"));
            this.Action = this.ShowTask;
        }

        /// <summary>
        /// Only stores the values; they are read on the next click, so a click before any call
        /// shows a null description.
        /// </summary>
        public void SetTask(string mark, string description)
        {
            this.mark = mark;
            this.description = description;
        }

        void ShowTask(object button)
        {
            // A null or empty mark skips the camera move, but the description panel is still
            // shown.
            if (!string.IsNullOrEmpty(mark))
            {
                var locations = sim.SavedMarkLocations(mark);
                ui.FrameCameraAround(locations, false, false);
            }
            this.showPanel.ShowCenteredWithoutScriptContinue(description, this.ParentWindow);
        }
    }
}

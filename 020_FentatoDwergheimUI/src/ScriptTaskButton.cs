/*
 * A button with a story-in-progress icon. When clicked, it frames the camera on a saved mark's
 * locations if a mark is set. It then shows the task description centred in its window without
 * continuing the script. SetTask supplies the mark and description used by later clicks.
 */
using System;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;

namespace Fentato.Dwergheim.UI {
    public class ScriptTaskButton : Button {
        public ScriptTaskButton(Rectangle frame, ShowScriptedUIPanel showPanel, UIScriptable ui,
            SimScriptable sim, TexturePackerLoader.SpriteSheet uiTextureAtlas) : base(frame) {
            this.showPanel = showPanel;
            this.ui = ui;
            this.sim = sim;

            this.SetDefaultBackgrounds(uiTextureAtlas);
            SetForeground(uiTextureAtlas.Sprite("IconStoryInProgress"));
            Action = ShowTask;
        }

        public void SetTask(string mark, string description) {
            this.mark = mark;
            this.description = description;
        }

        private void ShowTask(object button) {
            // A null or empty mark skips the camera move but still shows the description.
            if (!string.IsNullOrEmpty(mark)) {
                var locations = sim.SavedMarkLocations(mark);
                ui.FrameCameraAround(locations, false, false);
            }
            showPanel.ShowCenteredWithoutScriptContinue(description, ParentWindow);
        }

        private readonly ShowScriptedUIPanel showPanel;
        private readonly UIScriptable ui;
        private readonly SimScriptable sim;
        private string mark;
        private string description;
    }
}

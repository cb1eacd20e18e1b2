/*
 * Decorates a button with small key-glyph panels showing its keyboard shortcut, and can flash the
 * button. The constructor adds a horizontal strip at the button's lower-left corner and fills it
 * from the key list. ReplaceKeys empties and refills that same strip. Flash runs a highlight
 * animation through the button's parent window and, when it completes, puts the button back into a
 * saved state. flashRestoreState carries that saved state between overlapping calls, so a flash
 * started during another restores the state from before the first one.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Fentato.Dwergheim.Models;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Fentato.UI;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI
{
    public class KeyboardCommandedControl
    {
        /// The width/height of the key panel (border included)
        private const int KeyPanelSize = 12;
        /// How much extra off each key panel is set from the control frame
        private const int KeyPanelOffset = 2;
        private readonly Button button;
        private readonly SpriteSheet uiTextureAtlas;
        private readonly LinearLayout keysLayout;
        /// The state a running flash will restore, or null when no flash is running
        private ControlState? flashRestoreState;

        public KeyboardCommandedControl(Button button, List<Keys> keys, SpriteSheet uiTextureAtlas)
        {
            this.button = button;
            this.uiTextureAtlas = uiTextureAtlas;
            
            var keysFrameHeight = button.Frame.Height;
            // The strip sits KeyPanelOffset pixels beyond the left and bottom edges. For a
            // 40-pixel-high button it is placed at (-2, 30), and its 12-pixel height reaches y 42.
            var keysFrame = new Rectangle(-KeyPanelOffset, keysFrameHeight - KeyPanelSize + KeyPanelOffset, KeyPanelSize, KeyPanelSize);
            keysLayout = new LinearLayout(keysFrame, Orientation.Horizontal, KeyPanelOffset);
            button.AddChild(keysLayout);

            SetKeys(keys);
        }

        public void ReplaceKeys(List<Keys> newKeys)
        {
            // The old glyphs must be removed first, because SetKeys only appends.
            keysLayout.RemoveAllChildren();
            SetKeys(newKeys);
        }

        public void Flash()
        {
            // Plain buttons always return to Normal. Group and toggle buttons return to the state
            // they have now, so a Pressed one is still Pressed after the flash.
            var destinationState = ControlState.Normal;
            if (button is GroupButton)
            {
                destinationState = (button as GroupButton).State;
                if((button as GroupButton).State == ControlState.Pressed)
                {
                    destinationState = ControlState.Pressed;
                }
            }
            else if (button is ToggleButton)
            {
                destinationState = (button as ToggleButton).State;
                if((button as ToggleButton).State == ControlState.Pressed)
                {
                    destinationState = ControlState.Pressed;
                }
            }
            // While an earlier flash is running, the button reads Highlighted, so the state saved
            // by that flash is reused. Otherwise the highlight itself would become the state to
            // restore.
            if (flashRestoreState.HasValue && button.State == ControlState.Highlighted)
            {
                destinationState = flashRestoreState.Value;
            }

            // Each step of the animation keeps the button Highlighted. The completion callback
            // clears the saved state and then applies the destination state.
            Animation animation = button.Animate()
                .Over(0.45)
                .Function((portion, layout) => ((layout as Button).State = ControlState.Highlighted),
                    layout =>
                    {
                        flashRestoreState = null;
                        if (layout is GroupButton)
                        {
                            (layout as GroupButton).State = destinationState;
                        }
                        else if (layout is ToggleButton)
                        {
                            (layout as ToggleButton).State = destinationState;
                        }
                        else
                        {
                            (layout as Button).State = ControlState.Normal;
                        }
                    })
                .Build();
            // Any animation already running on the button is cancelled before the new one is
            // added. Without a parent window, no animation is added and no state is saved, so the
            // call changes nothing.
            button.ParentWindow?.CancelAnimations(button);
            if (button.ParentWindow != null)
            {
                flashRestoreState = destinationState;
            }
            button.ParentWindow?.Add(animation);
        }

        private void SetKeys(List<Keys> newKeys)
        {
            foreach (var key in newKeys)
            {
                // This relies on F1 to F24 forming a contiguous range of the enum. Function keys
                // get a composite panel; every other key gets a single panel.
                if (key >= Keys.F1 && key <= Keys.F24)
                {
                    keysLayout.AddChild(CreateFunctionKeyPanel(key));
                }
                else
                {
                    var keyPanel = CreateKeyPanel(key);
                    keysLayout.AddChild(keyPanel);
                }
            }
        }

        /// <summary>
        /// Builds a function-key glyph from a "KeyFunction" panel followed by one digit panel for
        /// each character after the "F". For example, F12 gives "KeyFunction", "KeyD1" and "KeyD2".
        /// </summary>
        private Layout CreateFunctionKeyPanel(Keys functionKey)
        {
            var functionGroupFrame = new Rectangle(0, 0, KeyPanelSize, KeyPanelSize);
            var functionKeyButton = new LinearLayout(functionGroupFrame, Orientation.Horizontal, 0);
            functionKeyButton.AddChild(CreateKeyPanel("KeyFunction"));
            var functionKeyNumber = functionKey.ToString();
            for (int i = 1; i < functionKeyNumber.Length; i++)
            {
                var char2Number = int.Parse(functionKeyNumber[i].ToString());
                var addNumber = char2Number;
                // Digit n maps to the member n places after Keys.D0, and that member's name
                // supplies the sprite name.
                var char2 = (Keys)((int)Keys.D0 + addNumber);
                functionKeyButton.AddChild(CreateKeyPanel("Key" + char2.ToString()));
            }

            return functionKeyButton;
        }

        private Panel CreateKeyPanel(Keys key)
        {
            return CreateKeyPanel("Key" + key.ToString());

        }

        /// <summary>
        /// The panel's width follows the sprite's source width, while its height is fixed at
        /// KeyPanelSize. Interaction is turned off on every key panel.
        /// </summary>
        private Panel CreateKeyPanel(string spriteName)
        {
            var keyPanelTexture = uiTextureAtlas.Sprite(spriteName);
            Panel keyPanel = new Panel(keyPanelTexture.SourceRectangle.Width, KeyPanelSize)
            {
                Texture = keyPanelTexture,
            };
            keyPanel.InteractionEnabled = false;
            return keyPanel;
        }
    }
}

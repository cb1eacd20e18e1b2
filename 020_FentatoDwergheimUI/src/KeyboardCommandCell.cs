/*
 * Renders one row of a key-binding screen: the command's name on the left and, from the middle of
 * the row, a primary and a secondary key field, each followed by a clear button. The initial key
 * text is read from the mapper once, during construction. Keys typed into a field go straight to
 * the mapper through the OnKeyChanged handlers. The clear buttons tell the mapper to drop the
 * binding and then blank the field. Only the primary pair can be locked, depending on whether the
 * mapper allows reassignment for the command.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Fentato.UI;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI
{
    internal class KeyboardCommandCell : Panel
    {
        private const int ItemSpacing = 4;
        private const int FieldHeight = 38;
        private const int FieldWidth = 216;
        private const int ButtonWidth = 20;
        private const int ButtonHeight = 20;
        private const int KeysWidth = 524;
        /// <summary>
        /// This is the inset on each side of the cell, so the content width is the frame width
        /// minus 16 pixels.
        /// </summary>
        private const int PanelSpacing = ItemSpacing * 2;
        private readonly KeyboardMapping keyboardMapper;
        private readonly KeyboardCommand command;
        private readonly KeyField primaryKeyField;
        private readonly KeyField secondaryKeyField;

        internal KeyboardCommandCell(Rectangle frame, KeyboardMapping keyboardMapper, KeyboardCommand command, SpriteSheet uiTextureAtlas) : base(frame)
        {
            this.keyboardMapper = keyboardMapper;
            this.command = command;

            var display = keyboardMapper.GetDisplay(command);

            var contentFrame = new Rectangle(PanelSpacing, 0, frame.Width - PanelSpacing * 2, frame.Height);
            FormLayout layout = new FormLayout(contentFrame);

            var nameLabel = new Label(command.DisplayString(), Layout.MainFont);
            // The keys area starts at half the content width and is KeysWidth wide. It holds two
            // 262-pixel groups side by side (262 + 262 = 524).
            Layout keys = new Layout(new Rectangle(contentFrame.Width / 2, 0, KeysWidth, contentFrame.Height));

            // Each group fits a 216-pixel field, 4 pixels of spacing and a 20-pixel button, 240
            // pixels in all, inside its 262 pixels.
            LinearLayout primaryKeysAndField = new LinearLayout(new Rectangle(0,0,262,contentFrame.Height), Orientation.Horizontal, ItemSpacing);
            var fieldFrame = new Rectangle(0, 0, FieldWidth, FieldHeight);
            primaryKeyField = new KeyField(fieldFrame);
            // When the mapper refuses reassignment, both the field and its clear button are
            // disabled and drawn at half opacity. The secondary pair has no such check.
            primaryKeyField.InteractionEnabled = keyboardMapper.CanReassignPrimaryKey(command);
            primaryKeyField.Alpha = primaryKeyField.InteractionEnabled ? 1 : 0.5f;
            primaryKeyField.SetText(display.PrimaryKey);
            primaryKeyField.OnKeyChanged += OnPrimaryKeyChanged;
            var buttonFrame = new Rectangle(0, 0, ButtonWidth, ButtonHeight);
            var removePrimaryKeyButton = new Button(buttonFrame, _ => OnRemovePrimaryKey());
            removePrimaryKeyButton.SetDefaultBackgrounds(uiTextureAtlas);
            removePrimaryKeyButton.SetForeground(uiTextureAtlas.Sprite("IconCross"));
            removePrimaryKeyButton.InteractionEnabled = keyboardMapper.CanReassignPrimaryKey(command);
            removePrimaryKeyButton.Alpha = removePrimaryKeyButton.InteractionEnabled ? 1 : 0.5f;
            primaryKeysAndField.AddChild(primaryKeyField);
            primaryKeysAndField.AddChild(removePrimaryKeyButton);
            // In each group, and for the groups and the name label below, a child is centred only
            // after it has been added to its container.
            primaryKeyField.CenterYInParent();
            removePrimaryKeyButton.CenterYInParent();

            secondaryKeyField = new KeyField(fieldFrame);
            secondaryKeyField.SetText(display.SecondaryKey);
            secondaryKeyField.OnKeyChanged += OnSecondaryKeyChanged;
            var removeSecondaryKeyButton = new Button(buttonFrame, _ => OnRemoveSecondaryKey());
            removeSecondaryKeyButton.SetDefaultBackgrounds(uiTextureAtlas);
            removeSecondaryKeyButton.SetForeground(uiTextureAtlas.Sprite("IconCross"));
            LinearLayout secondaryKeysAndField = new LinearLayout(new Rectangle(262,0,262,contentFrame.Height), Orientation.Horizontal, ItemSpacing);
            secondaryKeysAndField.AddChild(secondaryKeyField);
            secondaryKeysAndField.AddChild(removeSecondaryKeyButton);
            secondaryKeyField.CenterYInParent();
            removeSecondaryKeyButton.CenterYInParent();

            keys.AddChild(primaryKeysAndField);
            keys.AddChild(secondaryKeysAndField);
            primaryKeysAndField.CenterYInParent();
            secondaryKeysAndField.CenterYInParent();

            layout.AddChild(nameLabel);
            layout.AddChild(keys);
            nameLabel.CenterYInParent();
            
            AddChild(layout);

            Texture = uiTextureAtlas.NinePatch("BlackBorder");
            Tint = new Color(168, 159, 132);
        }

        /// <summary>
        /// Passes both the key list and its display text to the mapper; the field keeps showing the
        /// text it already has.
        /// </summary>
        private void OnPrimaryKeyChanged(List<Keys> keys, string text)
        {
            keyboardMapper.SetPrimaryKey(command, keys, text);
        }

        private void OnSecondaryKeyChanged(List<Keys> keys, string text)
        {
            keyboardMapper.SetSecondaryKey(command, keys, text);
        }
        
        /// <summary>
        /// The mapper binding is cleared first and the field is blanked after, so the field's text
        /// matches the cleared binding.
        /// </summary>
        private void OnRemovePrimaryKey()
        {
            keyboardMapper.ClearPrimaryKey(command);
            primaryKeyField.SetText("");
        }

        private void OnRemoveSecondaryKey()
        {
            keyboardMapper.ClearSecondaryKey(command);
            secondaryKeyField.SetText("");
        }
    }
}

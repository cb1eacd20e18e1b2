/*
 * Lays out a horizontal strip of 16-pixel icons, one for each of three chosen flags that is set on
 * an item, in the fixed order of displayFlags. Each icon's sprite name and tip text come from the
 * flag itself, and no other flag is ever shown.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Fentato.Dwergheim.Models;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI
{
    internal class ItemFlagIcons : LinearLayout
    {
        private const int IconSize = 16;
        private static readonly ItemFlags[] displayFlags = {ItemFlags.Archaic, ItemFlags.Deadly, ItemFlags.Ancient};

        public ItemFlagIcons(Rectangle frame, ItemFlags flags, ControlTip controlTip, SpriteSheet uiTextureAtlas) : base(frame, Orientation.Horizontal, 1)
        {
            var children = new List<Layout>();

            foreach (var displayFlag in displayFlags)
            {
                // Every bit of the display flag must be set. If none of the three flags are set,
                // the strip has no children.
                if((flags & displayFlag) == displayFlag)
                {
                    // The enum name forms the sprite name, so Deadly looks up
                    // "IconItemFlagDeadly".
                    var name = "ItemFlag" + displayFlag;
                    children.Add(new ImageControl(IconSize)
                    {
                        Texture = uiTextureAtlas.Sprite("Icon" + name),
                        Tip = controlTip,
                        TipMessage = Words.NameOf(displayFlag)
                    });
                }
            }

            AddChildren(children);
        }
    }
}

/*
 * Extension methods that set a button's state backgrounds from named images in a UI texture atlas.
 * Default, tool and destructive styles pass normal, active and selected images in one call. The
 * tool style uses plain sprites, while the others use nine-patches. The toggle style sets four
 * states one at a time, adding Highlighted. The destructive style reuses the default selected
 * nine-patch for its selected state.
 */
using Fentato.MonoGameUI.Layouts;

namespace Fentato.Dwergheim.UI
{
	public static class ButtonExtensions
	{
		public static void SetDefaultBackgrounds(this Button button, TexturePackerLoader.SpriteSheet uiTextureAtlas)
		{
			button.SetBackground(
				uiTextureAtlas.NinePatch("ButtonNormal"),
				uiTextureAtlas.NinePatch("ButtonActive"),
				uiTextureAtlas.NinePatch("ButtonSelected")
			);
		}

		public static void SetToolBackgrounds(this Button button, TexturePackerLoader.SpriteSheet uiTextureAtlas)
		{
			button.SetBackground(
				uiTextureAtlas.Sprite("ToolButtonNormal"),
				uiTextureAtlas.Sprite("ToolButtonActive"),
				uiTextureAtlas.Sprite("ToolButtonSelected")
			);
		}

		public static void SetToggleBackgrounds(this Button button, TexturePackerLoader.SpriteSheet uiTextureAtlas)
		{
			// Each state is set in its own call because the three-image overload has no
			// Highlighted slot.
			button.SetBackground(uiTextureAtlas.NinePatch("ButtonToggleNormal"), ControlState.Normal);
			button.SetBackground(uiTextureAtlas.NinePatch("ButtonToggleActive"), ControlState.Active);
			button.SetBackground(uiTextureAtlas.NinePatch("ButtonToggleHighlighted"), ControlState.Highlighted);
			button.SetBackground(uiTextureAtlas.NinePatch("ButtonToggleSelected"), ControlState.Selected);
		}

		public static void SetDestructiveBackgrounds(this Button button, TexturePackerLoader.SpriteSheet uiTextureAtlas)
		{
			button.SetBackground(
				uiTextureAtlas.NinePatch("ButtonDestructiveNormal"),
				uiTextureAtlas.NinePatch("ButtonDestructiveActive"),
				uiTextureAtlas.NinePatch("ButtonSelected")
			);
		}
	}
}

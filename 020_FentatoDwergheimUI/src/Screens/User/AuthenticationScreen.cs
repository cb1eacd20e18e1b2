using Microsoft.Xna.Framework;
using TexturePackerLoader;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Fentato.Dwergheim.Shared;

namespace Fentato.Dwergheim.UI.Screens.User
{

	/// <summary>
	/// Base for the account screens. It holds the handler that receives the player's choices and
	/// always adds a back button.
	/// </summary>
	public class AuthenticationScreen : BusyScreen
	{
		/// <summary>
		/// A form row of the account screens: five of them make the form's height.
		/// </summary>
		protected const int ControlWidth = FormWidth;
		protected const int ControlHeight = FieldHeight;

		protected readonly AuthenticationSelecting authenticationSelecting;

		public AuthenticationScreen(
			AuthenticationSelecting authenticationSelecting,
			Point screenSize,
			UserInterface ui,
			SpriteSheet uiTextureAtlas,
			DwergheimAudioPlaying audio
		)
		: base(screenSize, ui, uiTextureAtlas, audio)
		{
			this.authenticationSelecting = authenticationSelecting;
			// Added in the base constructor, so every subclass gets the back button before its own
			// fields are added.
			AddBackButton();
		}
	}

}

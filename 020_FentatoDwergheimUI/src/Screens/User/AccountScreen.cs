/*
 * Account screen with the base class's back button and two stacked 344 px buttons. These pass
 * log-out and account deletion on to the authentication handler.
 */
using Microsoft.Xna.Framework;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Fentato.Dwergheim.Shared;

namespace Fentato.Dwergheim.UI.Screens.User
{

	public class AccountScreen : AuthenticationScreen
	{
		private const int VerticalSpacing = 12;
		private const int HorizontalSpacing = 8;

		public AccountScreen(
			AuthenticationSelecting authenticationSelecting,
			Point screenSize,
			UserInterface ui,
			TexturePackerLoader.SpriteSheet uiTextureAtlas,
			DwergheimAudioPlaying audio
		)
		: base(authenticationSelecting, screenSize, ui, uiTextureAtlas, audio)
		{
			AddFields(screenSize);
		}

		private void AddFields(Point screenSize)
		{
			// The starting frame has zero height. The layout is re-centred on both axes once the
			// buttons are added.
			var layout = new LinearLayout(
				new Rectangle(screenSize.X / 2 - 344 / 2, screenSize.Y / 2, 344, 0),
				Orientation.Vertical,
				VerticalSpacing);

			// Both buttons share this frame, and the vertical layout stacks them 12 px apart.
			Rectangle buttonFrame = new Rectangle(0, 0, 344, 44);
			Layout logoutButton = CreateButton(buttonFrame, _ => authenticationSelecting.OnLogoutSelected(), "Log Out");
			Layout deleteAccountButton = CreateButton(buttonFrame, _ => authenticationSelecting.OnDeleteAccountSelected(), "Delete Account");
			layout.AddChildren(logoutButton, deleteAccountButton);

			AddChild(layout);
			layout.CenterXInParent();
			layout.CenterYInParent();
		}
	}
}

/*
 * Shows a screen that finds the device's position and lets the player connect to a cloud game with
 * it or open their account. When the screen is pushed, it reads the stored user options. If the
 * player has already agreed to location use, locating starts at once; otherwise the screen asks
 * first, saving the agreement on Yes and greying out the connect button on No. Locating subscribes
 * to the geolocator's status and position events and requests access; on Allowed it asks for one
 * position, and results from background tasks are queued through the update actioner so they run
 * on the update loop. A valid position fills the location label and hides the busy overlay, while
 * denial or failure shows a message whose OK pops the window; popping the screen unsubscribes both
 * handlers and stops location updates.
 */
using Fentato.Dwergheim.Models;
using Microsoft.Xna.Framework;
using Fentato.Dwergheim.Shared;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Fentato.Dwergheim.Shared.Geolocation;
using TexturePackerLoader;
using Fentato.Dwergheim.Shared.UI;

namespace Fentato.Dwergheim.UI.Screens.User
{
	public class CloudGameScreen : BusyScreen
	{
		const int VerticalSpacing = 12;

		const int HorizontalSpacing = 8;

		readonly CloudGameHandling handler;

		readonly OptionsStoring optionsStorage;

		readonly UpdateActioning updateActioner;

		readonly Geolocating geolocator;

		/// <summary>
		/// Filled only by OnGeoPositionChanged, so it stays empty until a valid position arrives.
		/// </summary>
		Label locationLabel;

		public CloudGameScreen(CloudGameHandling handler, OptionsStoring optionsStorage, UpdateActioning updateActioner, Geolocating geolocator, Microsoft.Xna.Framework.Point screenSize, UserInterface ui, SpriteSheet uiTextureAtlas, DwergheimAudioPlaying audio)
		: base(screenSize, ui, uiTextureAtlas, audio)
		{
			this.handler = handler;
			this.optionsStorage = optionsStorage;
			this.updateActioner = updateActioner;
			this.geolocator = geolocator;

			this.AddBackButton();
			this.AddFields(screenSize);
		}

		/// <summary>
		/// Kept as a field so DisableConnectToGame can grey it out after the modal is answered.
		/// </summary>
		Button connectToGameButton;
		
		void AddFields(Microsoft.Xna.Framework.Point screenSize)
		{
			// Calculate the position of the stack of controls
			var bounds = new Rectangle(screenSize.X / 2 - 172, screenSize.Y / 2, 344, 0);
			var stackLayout = new LinearLayout(bounds, Orientation.Vertical, VerticalSpacing);

			var locationLayout = new LinearLayout(
				new Rectangle(0, 0, bounds.Width, 64),
				Orientation.Horizontal,
				HorizontalSpacing);
			var locationLabelLabel = new Label(
				"Location (Lat, Long): ",
				Layout.MainFont);
			locationLabel = new Label(
				"",
				Layout.MainFont);
			locationLayout.AddChildren(locationLabelLabel, locationLabel);

			// Create and Add buttons to the layout
			 
			var buttonBounds = new Rectangle(0, 0, 344, 44);
			
			
			connectToGameButton = CreateButton(
				buttonBounds,
				_ => {
					// Reads the geolocator's last known position at click time, not when the
					// button was built.
					handler.OnConnectToCloudGame(geolocator.LastKnownPosition);
				},
				"Connect to Cloud Game"
			);
			
			var accountButton = this.CreateButton(
				buttonBounds,
				_ =>
				{
					handler.OnAccountSelected();
				},
				"Account"
			);

			stackLayout.AddChildren(
				locationLayout,
				connectToGameButton,
				accountButton
			);
						
			this.AddChild(stackLayout);
			
			// Centring runs after the children and the parent are in place, so it uses the stack's
			// final size.
			stackLayout.CenterXInParent();
			stackLayout.CenterYInParent();
		}

		public override void OnPushed()
		{
			base.OnPushed();
			var options = this.optionsStorage.LoadUserOptions();
			// Null options compare as not true, so a missing options record leads to the consent
			// prompt.
			if (options?.HasUserAcknowledgedUseOfLocation == true)
			{
				this.StartFindingGeoLocation();
			}
			else
			{ 
				// The options may be null here; the overload then skips saving and only starts
				// locating.
				var yes = new ModalAction("Yes", () => this.StartFindingGeoLocation(options));
				// Choosing No never starts the geolocator; it only disables connecting.
				var no = new ModalAction("No", this.DisableConnectToGame);
				var message = "Dwerg Saga needs your location to find the persistent world for your area.\nAllow Dwerg Saga to access your location?";
				this.ShowModalOptions(message, yes, no);
			}
		}

		void DisableConnectToGame()
		{
			this.connectToGameButton.InteractionEnabled = false;
			this.connectToGameButton.Alpha = 0.5f;
		}


		void StartFindingGeoLocation(UserOptions userOptions)
		{
			// With no options object nothing is saved, so the prompt shows again on the next push.
			if (userOptions != null) {
				userOptions.HasUserAcknowledgedUseOfLocation = true;
				this.optionsStorage.SaveUserOptions(userOptions);						
			}
				
			this.StartFindingGeoLocation();
		}

		void StartFindingGeoLocation()
		{
			this.ShowBusy("Finding Geo-location...");

			this.geolocator.StatusChanged += this.GeolocatorStatusChanged;
			this.geolocator.PositionChanged += this.GeolocatorPositionChanged;
			// The accuracy is set before access is requested, so it applies to the request that
			// follows.
			this.geolocator.DesiredAccuracyInMeters = 5000;
			// The continuation runs off the UI thread, so handling is queued onto the update loop;
			// a failed or cancelled request counts as unspecified access.
			this.geolocator.RequestAccessAsync().ContinueWith(accessStatusTask => this.updateActioner.EnqueueUpdateAction(() => this.OnGeoAccessChanged(accessStatusTask.IsFaulted || accessStatusTask.IsCanceled ? GeolocationAccessStatus.Unspecified : accessStatusTask.Result)));
		}

		public override void OnPopped()
		{
			// Handlers are removed before updates stop, so no event reaches a screen that is
			// leaving.
			this.geolocator.PositionChanged -= this.GeolocatorPositionChanged;
			this.geolocator.StatusChanged -= this.GeolocatorStatusChanged;
			this.geolocator.StopUpdatingLocation();
			base.OnPopped();
		}

		private void GeolocatorPositionChanged(Geolocating sender, Geoposition args)
		{
			this.OnGeoPositionChanged(args);
		}

		void OnGeoAccessChanged(GeolocationAccessStatus status)
		{
			switch (status) {
				case GeolocationAccessStatus.Allowed:
					// A one-off position request is made; its result, fault or cancellation is
					// handled on the update loop, where a failed request shows the
					// location-required message.
					this.geolocator.GetGeopositionAsync().ContinueWith(geoPositionTask => {
						this.updateActioner.EnqueueUpdateAction(() => {
							if (geoPositionTask.IsFaulted || geoPositionTask.IsCanceled) {
								this.ShowLocationRequired();
								return;
							}
							this.OnGeoPositionChanged(geoPositionTask.Result);
						});

					});
				break;
				case GeolocationAccessStatus.Denied:
				case GeolocationAccessStatus.Unspecified:
					this.ShowLocationRequired();
				break;
				// Other access statuses change nothing, so the busy overlay stays up.
				default:
				break;
			}
		}

		void OnGeoPositionChanged(Geoposition position)
		{
			// Null or invalid positions are ignored and leave the busy message showing.
			if (position != null && position.IsValid) {
				this.locationLabel.Text = position.ToString();
				this.HideBusy();
			}
		}

		void GeolocatorStatusChanged(Geolocating sender, PositionStatus args)
		{
			switch (args) {
				// With location disabled, the last known position is used if it is valid.
				case PositionStatus.Disabled:
					this.OnGeoPositionChanged(this.geolocator.LastKnownPosition);
				break;
				case PositionStatus.Initializing:
					this.UpdateBusyMessage("Initialising Geo-location hardware...");
				break;
				case PositionStatus.Ready:
					this.UpdateBusyMessage("Finding Geo-location...");
				break;
				case PositionStatus.Failed:
					// Only Failed ends the search here; the other statuses just change the busy
					// text.
					this.ShowLocationRequired();
				break;
				case PositionStatus.NotInitialized:
					this.UpdateBusyMessage("Initialising Geo-location hardware...");
				break;
				case PositionStatus.NotAvailable:
					this.UpdateBusyMessage("Requesting Geo-location access...");
				break;				
				default:
				break;
			}
		}

		private void ShowLocationRequired()
		{
			// The busy overlay is cleared before the modal appears; OK pops the top window through
			// ui.
			this.HideBusy();
			var okay = new ModalAction(
				title: "OK",
				action: () =>
				{
					this.ui.PopWindow();
				}
			);
			this.ShowModalOptions("Location access is necessary to play Dwerg Saga in the Cloud.\nPlease allow location access for 'Dwerg Saga' in system settings.", okay);
		}
	}
}

/*
 * Runs the LAN lobby. It pushes lobby screens onto the shared user interface and creates, updates
 * and shuts down a client lobby networker or a host lobby networker. A client keeps the hosts it
 * hears from in a dictionary of last-contact times, and each update drops any that have been
 * silent for more than three seconds. A host reaches its lobby by continuing, loading a save or
 * building a new world, and each of these paths ends in HostLanGame. Starting a game on either
 * side wraps the lobby networker in a peer-to-peer networker, detaches and clears it, tells the
 * listener the lobby is exited and starts gameplay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Fentato.UI;
using Fentato.Dwergheim.Client;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.GameNetwork;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.Storage;
using Fentato.Dwergheim.UI;
using Fentato.Dwergheim.UI.Screens;
using Fentato.MonoGameUI;

using TexturePackerLoader;

namespace Fentato.Dwergheim.GameComponents.Lobby
{
	/// <summary>
	/// One object acts as both the network listener and the handler for every lobby screen, so each
	/// screen and networker is given this instance.
	/// </summary>
	class LobbyComponent : DrawableGameComponent, ClientLobbyNetworkListening, ClientLobbyHandling, LanGamesHandling, HostLanGameHandling, HostLobbyNetworkListening, HostLobbyHandling, LoadGameHandling, NewWorldReceiving
	{
		#region Display

		/// <summary>
		/// Maps each discovered host to the UTC time of its latest broadcast. Entries are matched
		/// by address and description name, not by reference.
		/// </summary>
		private readonly Dictionary<LanHostDisplay, DateTime> lanHostDetails = new Dictionary<LanHostDisplay, DateTime>();

		#endregion

		#region ClientLobbyDiscoveryListening

        public void ReceiveServerDescription(byte[] serverDescription, string serverAddress, int serverPort)
		{
            var description = SimpleSerializer.Deserialize<ServerDescription>(serverDescription);
			// Matching on address plus world name means a repeated broadcast refreshes the
			// timestamp instead of adding a duplicate. The port stored on the first entry is kept.
			var existingEntry = lanHostDetails.Keys.FirstOrDefault(h => h.Address == serverAddress && h.Description.Name == description.Name);
			if (existingEntry == null)
			{
				Log.Debug("New server, adding");
				var gameHost = new LanHostDisplay { Address = serverAddress, Port = serverPort, Description = description };
				lanHostDetails.Add(gameHost, DateTime.UtcNow);

				// The screen is refreshed only when a host is added; timestamp refreshes alone do
				// not redraw the list. It receives a copied list of the keys.
				clientLobbyScreen.HostsDidChange(lanHostDetails.Keys.ToList());
			}
			else
			{
				lanHostDetails[existingEntry] = DateTime.UtcNow;
			}
		}

		#endregion

		#region ClientLobbyConnectionListening

		public void WaitingForHostToStartGame()
		{
			clientLobbyScreen?.UpdateBusyMessage("Waiting for host to start game...");
		}

		public void HostDidDisconnect()
		{
			clientLobbyScreen?.HideBusy();
			clientLobbyNetworker?.RediscoverHosts();
		}

		public void OnStartClientGame()
		{
			Log.Debug("Start Client game");

			// Stored game state is cleared before gameplay starts as a client.
			gameStorage.ClearGameState();

			// The peer-to-peer networker is built from the lobby networker before its listener is
			// detached. Clearing the field then stops UpdateClient from ticking it or pruning
			// hosts.
			var gameNetworker = networkFactory.PeerToPeerNetworker(clientLobbyNetworker, false, false);
			clientLobbyNetworker.Listener = null;
			clientLobbyNetworker = null;
			listener.OnLobbyExited();
			dwergheim.StartGameplay(gameNetworker, tribeStorage);
		}

		public void OnNetworkError()
		{
			// The flag limits repeated errors to a single modal, and the OK callback resets it
			// when the user dismisses the modal.
			if (isShowingNetworkError)
			{
				return;
			}
			isShowingNetworkError = true;
			clientLobbyScreen?.HideBusy();
			clientLobbyScreen?.ShowModalOptions("A network error occurred. Please check your network connection.\nIf you manually entered the IP address of the host please check it is correct.", new ModalAction[] { new ModalAction("OK", () =>
			{
				isShowingNetworkError = false;
				userInterface.PopWindow();
			}) });
		}

		#endregion

		#region ClientLobbyHandling

        public void ConnectToHostLobby(string address)
		{
			clientLobbyScreen?.ShowBusy("Connecting to host...");
			clientLobbyNetworker?.ConnectToHostLobby(address);
		}

		public void CancelJoinLanGame()
		{
			// Clearing the networker makes UpdateClient return early. Clearing the host list stops
			// stale hosts from appearing if the user joins again.
			clientLobbyNetworker?.Shutdown();
			clientLobbyNetworker = null;
			clientLobbyScreen = null;
			lanHostDetails.Clear();
		}

		public void OnBusyPopped()
		{
			// A null networker counts as not connecting. Dismissing the busy message during a
			// connection attempt returns the client to discovering hosts.
			if (clientLobbyNetworker?.IsConnecting ?? false)
			{
				clientLobbyNetworker.RediscoverHosts();
			}
		}

		#endregion

		#region Private functions

		private void UpdateClient(GameTime gameTime)
		{
			if (clientLobbyNetworker == null)
			{
				return;
			}

			var seconds = (float)gameTime.ElapsedGameTime.TotalSeconds;
			clientLobbyNetworker.Update(seconds);

			RemoveOfflineHosts();
		}

		private void RemoveOfflineHosts()
		{
			// The loop works on a copy of the keys because removing entries while enumerating the
			// dictionary's Keys would throw.
			var lanHosts = lanHostDetails.Keys.ToList();
			var hostsChanged = false;
			var now = DateTime.UtcNow;
			foreach (var host in lanHosts)
			{
				// A host that is being connected to is never expired, even when it has stopped
				// broadcasting.
				var connecting = clientLobbyNetworker.IsConnectingTo(host.Address);
				if (!connecting)
				{
					var lastContact = lanHostDetails[host];
					// The comparison is strict. With the last contact at time t, the host is kept
					// at t+3s and removed at t+3.5s.
					if (now > lastContact.AddSeconds(3))
					{
						lanHostDetails.Remove(host);
						hostsChanged = true;
					}
				}
			}

			if (hostsChanged)
			{
				clientLobbyScreen.HostsDidChange(lanHostDetails.Keys.ToList());
			}
		}

		#endregion

		#region LanGamesHandling

		public void OnJoinLanGame()
		{
			// The screen exists before the networker, so networker callbacks that reach
			// clientLobbyScreen find it set.
			clientLobbyScreen = new ClientLobbyScreen(this, screenSize, userInterface, uiTextureAtlas, audio);
			userInterface.PushWindow(clientLobbyScreen);

			Log.Debug("OnJoinLanGame");
			var ownerIdentity = tribeStorage.LocalTribe.Tribe.OwnerIdentity;
			// The networker is created with the local tribe's owner identity.
			clientLobbyNetworker = networkFactory.ClientLobbyNetworker(ownerIdentity);
			clientLobbyNetworker.Listener = this;
			clientLobbyNetworker.SetupClient();
		}

		public bool DoesTribeExist => tribeStorage.DoesTribeExist;

		private readonly DwergheimGame dwergheim;
		private readonly SimCreating simFactory;
		private readonly GameStoring gameStorage;
		private readonly TribeStoring tribeStorage;
		private readonly OptionsStoring optionsStorage;
        private readonly UserInterface userInterface;
        private readonly LobbyListening listener;
        private readonly GameNetworkCreating networkFactory;
		private readonly DwergheimAudioPlaying audio;

		private Texture2D tileset;
		private Texture2D elevationTileset;
		private SpriteSheet uiTextureAtlas;
		private LanGamesScreen lanGamesScreen;
		private ClientLobbyScreen clientLobbyScreen;
		private Point screenSize;
		private HostGameScreen hostGameScreen;
		private HostLobbyScreen hostLobbyScreen;
		private LoadGameScreen loadGameScreen;
		private NewWorldScreen newWorldScreen;
		private ClientLobbyNetworking clientLobbyNetworker;
		private HostLobbyNetworking hostLobbyNetworker;
		private bool isShowingNetworkError;

		internal LobbyComponent(DwergheimGame dwergheim,
            SimCreating simFactory,
            LobbyListening listener,
            GameNetworkCreating networkFactory,
            GameStoring gameStorage,
            TribeStoring tribeStorage,
            OptionsStoring optionsStorage,
            UserInterface userInterface,
            DwergheimAudioPlaying audio) : base(dwergheim)
		{
			this.dwergheim = dwergheim;
			this.simFactory = simFactory;
			this.listener = listener;
			this.networkFactory = networkFactory;
			this.gameStorage = gameStorage;
			this.tribeStorage = tribeStorage;
			this.optionsStorage = optionsStorage;
			this.userInterface = userInterface;
			this.audio = audio;
		}

		public override void Initialize()
		{
			// This viewport size is passed to every lobby screen as it is built.
			screenSize = GraphicsDevice.Viewport.Bounds.Size;
			base.Initialize();
		}

		protected override void LoadContent()
		{
			uiTextureAtlas = dwergheim.UiSpriteSheet;
			userInterface.Pointer = uiTextureAtlas.Sprite("IconPointer");
			tileset = dwergheim.Tileset;
			elevationTileset = dwergheim.ElevationTileset;

			lanGamesScreen = new LanGamesScreen(this, screenSize, userInterface, uiTextureAtlas, audio);

			userInterface.PushWindow(lanGamesScreen);

			base.LoadContent();
		}


		#endregion

		#region Update/Draw

		public override void Update(GameTime gameTime)
		{
			UpdateClient(gameTime);
			// The host networker is ticked without elapsed time, unlike the client networker,
			// which gets seconds.
			hostLobbyNetworker?.Update();
			base.Update(gameTime);
		}

		#endregion

		#region HostLanGameListening

		public void OnHostLanGame()
		{
			var lastState = optionsStorage.LoadContinueOptions();
			hostGameScreen = new HostGameScreen(this, lastState, screenSize, userInterface, uiTextureAtlas, audio);
			userInterface.PushWindow(hostGameScreen);
		}

		public void OnLobbyExited()
		{
			listener.OnLobbyExited();
		}

		public bool CanLoadGame => DoesTribeExist && IsSaveGamePresent();

		public void OnHostContinueLanGame(ContinueOptions continueOptions)
		{
			if (continueOptions.Type == ContinueType.LoadGame)
			{
				// Success is detected only by this exact result string. Any other message leaves
				// the user on the current screen.
				if (gameStorage.LoadGame(continueOptions.FileName) == "World loaded OK.")
				{
					HostLanGame();
				}
			}
		}

		public void OnHostLoadLanGame()
		{
			var fileLister = new GameFileLister(Files.SaveDirectory());
			loadGameScreen = new LoadGameScreen(this, fileLister, screenSize, userInterface, uiTextureAtlas, audio);
			userInterface.PushWindow(loadGameScreen);
		}

		public void LoadGame(string filename)
		{
			var loadResult = gameStorage.LoadGame(filename);

			var modalAction = new ModalAction("OK", () =>
			{
				userInterface.PopWindow();
				// The modal shows the load result whatever it is. The host lobby opens only when
				// the load succeeded and a tribe exists.
				if (loadResult == "World loaded OK.")
				{
					if (DoesTribeExist)
					{
						HostLanGame();
						loadGameScreen = null;
					}
				}
			});

			loadGameScreen.ShowModalOptions(loadResult, new ModalAction[] { modalAction });
		}

		public void OnHostNewLanGame()
		{
			// Delay creating the world until the Ok button is pressed, to lessen latency showing this screen
			var parameters = new NewWorldHandlerParameters
			{
				Tileset = tileset,
				ElevationTileset = elevationTileset,
				GraphicsDevice = GraphicsDevice,
				LogStorage = new LogStorage(),
				SimFactory = simFactory,
				UpdateActioner = dwergheim,
				NewWorldReceiver = this,
				SpriteBatch = new SpriteBatch(GraphicsDevice),
				StoryDate = tribeStorage.LocalTribe.Stories[0].Now,
				LocalPeerId = networkFactory.LocalPeerId
			};
			// The handler gets this component as its NewWorldReceiver, so preview and continue
			// calls come back to ShowPreview and OnNewWorldContinue.
			var handler = new NewWorldHandler(parameters);
			newWorldScreen = new NewWorldScreen(handler, screenSize, userInterface, uiTextureAtlas, audio);

			userInterface.PushWindow(newWorldScreen);

			// Generates the first preview once the screen is showing.
			newWorldScreen.UpdatePreview();
		}

		#endregion

		#region HostLobbyNetworkListening

		public void ClientsChanged(List<IPEndPoint> clientEndpoints)
		{
			// The Select is lazy. Each endpoint becomes a display of its address string and port,
			// evaluated when the screen reads it.
			var displays = clientEndpoints.Select(endPoint => new LanClientDisplay(endPoint.Address.ToString(), endPoint.Port));
			hostLobbyScreen?.ClientsDidChange(displays);
		}

		#endregion

		#region HostLobbyHandling

		public void CancelHostLobby()
		{
			hostLobbyNetworker?.Shutdown();
			hostLobbyNetworker = null;
			hostLobbyScreen = null;
		}

		public void OnStartGame()
		{
			Log.Debug("Start Host game");
			// The lobby networker is told the game is starting before it is wrapped for gameplay,
			// then detached and cleared so Update no longer ticks it.
			hostLobbyNetworker.OnStartGame();
			var gameNetworker = networkFactory.PeerToPeerNetworker(hostLobbyNetworker, true, false);
			hostLobbyNetworker.Listener = null;
			hostLobbyNetworker = null;
			listener.OnLobbyExited();
			dwergheim.StartGameplay(gameNetworker, tribeStorage);
		}

		#endregion

		#region Private functions

		private bool IsSaveGamePresent()
		{
			var fileNames = Files.SaveGameFiles();
			// True when at least one save game file is found.
			return fileNames.Count() > 0;
		}

		private void HostLanGame()
		{
			Log.Debug("HostLanGame");
			var worldName = gameStorage.GameState.World.Name;
			hostLobbyScreen = new HostLobbyScreen(this, worldName, screenSize, userInterface, uiTextureAtlas, audio);

			userInterface.PushWindow(hostLobbyScreen);

			// The world name is broadcast as the server description. Clients combine it with the
			// address to identify this host in ReceiveServerDescription.
			var description = new ServerDescription { Name = worldName };
            var bytes = SimpleSerializer.Serialize(description);
			hostLobbyNetworker = networkFactory.HostLobbyNetworker(bytes);
			hostLobbyNetworker.Listener = this;
			hostLobbyNetworker.SetupServer();
		}

		#endregion

		#region NewWorldScreenHandling

		public Boolean IsValidWorld(SimUpdating sim, ref Int32 seed)
		{
			// Every generated world is accepted and the seed is left unchanged.
			return true;
		}

		public void ShowPreview(Texture2D texture)
		{
			newWorldScreen.ShowPreview(texture);
		}

		public void OnNewWorldContinue(SimState simState)
		{
			userInterface.PopWindow();
			newWorldScreen = null;
			// SetNewGame must come before HostLanGame, which reads the world name from
			// gameStorage.GameState.
			gameStorage.SetNewGame(simState);
			HostLanGame();
		}

		public void ShowNextSeedPreview()
		{
			// A new seed is drawn first so that UpdatePreview renders the new world rather than
			// the previous one.
			newWorldScreen.GenerateNewSeed();
			newWorldScreen.UpdatePreview();
		}

		#endregion
	}

}

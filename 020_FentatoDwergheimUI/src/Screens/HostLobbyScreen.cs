/*
 * Shows a hosting player the clients connected to their LAN lobby, with the world name and a Start
 * Game button. The constructor builds a centred column: an Address/Port heading, a scrolling
 * client list and the start button. It then adds the world name above the column and fills the
 * list with the empty state. ClientsDidChange rebuilds every row from the latest client list.
 * Popping the screen cancels the hosted lobby through the handler.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Shared;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI.Screens
{
  public class HostLobbyScreen : BusyScreen
  {
    private const int ListWidth = 310;
    private const int Spacing = 8;
    /// <summary>
    /// Room for both columns: 197 address plus an 8 gap plus 80 port is 285, which fits in 294.
    /// </summary>
    private const int HeadingWidth = 294;
    private const int AddressWidth = 197;
    private const int PortWidth = 80;
    private const int HeadingHeight = 24;
    private const int ClientHeight = 22;
    private const int ClientSpacing = 4;
    private const int ListHeight = 421;
    private const int StartGameButtonWidth = 330;

    private readonly HostLobbyHandling handler;
    private ScrollPanel clientList;
    
    public HostLobbyScreen(
      HostLobbyHandling handler,
      string worldName,
      Point screenSize,
      UserInterface ui,
      SpriteSheet uiTextureAtlas,
      DwergheimAudioPlaying audio)
      : base(screenSize, ui, uiTextureAtlas, audio)
    {
      this.handler = handler;

      AddBackButton();
      

      // Height 100 is only a starting frame.
      var listArea = new LinearLayout(
        new Rectangle(0, 0, ListWidth, 100), Orientation.Vertical, spacing: Spacing);
      var heading = new LinearLayout(
        new Rectangle(0, 0, HeadingWidth, HeadingHeight),
        Orientation.Horizontal,
        spacing: Spacing);
      var addressLabel = new Label("Address", Layout.MainFont)
      {
        Frame = new Rectangle(0, 0, AddressWidth, HeadingHeight)
      };
      var portLabel = new Label("Port", Layout.MainFont)
      {
        Frame = new Rectangle(0, 0, PortWidth, HeadingHeight)
      };
      heading.AddChild(addressLabel);
      heading.AddChild(portLabel);
      var clientListBounds = new Rectangle(0, 0, ListWidth, ListHeight);
      clientList = new ScrollPanel(clientListBounds, Orientation.Vertical, ClientSpacing, true, false, true);
      clientList.Content.BackgroundColor = new Color(0xFF849FA8);
      var startGameButtonBounds = new Rectangle(-20, 0, StartGameButtonWidth, DecoratedButtonHeight);
      var startGameButtonPanel = CreateDecoratedButtonPanel(
        startGameButtonBounds, _ =>
        {
          handler.OnStartGame();
        }, "Start Game");

      listArea.AddChild(heading);
      listArea.AddChild(clientList);
      listArea.AddChild(startGameButtonPanel);

      AddChild(listArea);

      // Centred only after the column is added to the screen.
      listArea.CenterInParent();

      var worldNameLabel = new Label(worldName, Layout.MainFont);
      worldNameLabel.SizeToFit();
      // The label's top edge sits HeadingHeight above the list column, working from the frame the
      // column got when it was centred.
      worldNameLabel.Frame = new Rectangle(
        listArea.Frame.Center.X - worldNameLabel.Frame.Width / 2,
        listArea.Frame.Top - HeadingHeight, worldNameLabel.Frame.Width, worldNameLabel.Frame.Height);
      AddChild(worldNameLabel);
      // Horizontal centring is now against the screen; the vertical position set above is kept.
      worldNameLabel.CenterXInParent();

      // Starting with an empty list shows the placeholder row until the first client arrives.
      ClientsDidChange(new List<LanClientDisplay>());
    }


    public override void OnPopped()
    {
      handler.CancelHostLobby();
      base.OnPopped();
    }

    /// <summary>
    /// Every row is rebuilt from scratch, so the caller must pass the complete current client list,
    /// not just the changes.
    /// </summary>
    public void ClientsDidChange(IEnumerable<LanClientDisplay> clients)
    {
      var clientLayouts = new List<Layout>();
      foreach (var client in clients)
      {
        var addressLabel = new Label(client.Address, Layout.InformationFont)
        {
          Frame = new Rectangle(0, 0, AddressWidth, ClientHeight)
        };
        var portLabel = new Label(client.Port.ToString(), Layout.InformationFont)
        {
          Frame = new Rectangle(0, 0, PortWidth, ClientHeight)
        };
        // Each row reuses the heading's widths and spacing, so the address and port values line up
        // under their column labels.
        var heading = new LinearLayout(
          new Rectangle(0, 0, HeadingWidth, ClientHeight),
          Orientation.Horizontal,
          spacing: Spacing);
        heading.AddChild(addressLabel);
        heading.AddChild(portLabel);
        clientLayouts.Add(heading);
      }

      // With no clients, a single "Waiting for clients..." label, inset by ClientSpacing, takes
      // the place of the rows.
      if (clientLayouts.Count == 0)
      {
        clientLayouts.Add(
          new Label(new Rectangle(ClientSpacing, ClientSpacing, AddressWidth, ClientHeight),
          "Waiting for clients...", Layout.InformationFont));
      }

      // Replaces all earlier rows, including the placeholder.
      clientList.ReplaceContent(clientLayouts);
    }

  }
}

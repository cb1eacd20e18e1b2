/*
 * Lets a player join a LAN game, either by choosing a discovered host from a scrolling list or by
 * typing a host IP address. HostsDidChange rebuilds the host buttons and tries to keep the same
 * host selected. The selected index is shared state: host button clicks, SelectButton,
 * UpdateSelection and the Join path all read or write it, with -1 meaning no selection. Join and
 * the text field both end in handler.ConnectToHostLobby. Popping the screen cancels the join
 * through the handler.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Fentato.Dwergheim.Shared;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI.Screens
{
  public class ClientLobbyScreen : BusyScreen, ButtonGrouping
  {
    /// <summary>
    /// Inset on all four sides of the screen for the outer layout.
    /// </summary>
    private const int Border = 16;
    private const int LobbyButtonWidth = 144;
    private const int TextFieldWidth = 200;
    private const int Spacing = 8;
    /// <summary>
    /// Gap between host rows in the scroll panel, also passed to each LanHostButton.
    /// </summary>
    private const int HostSpacing = 4;
    private const int HeadingHeight = 32;
    private const int HeadingIndent = 12;
    private const int TextFieldHeight = 44;
    private const int ScrollBarWidth = 16;
    
    private readonly List<LanHostButton> lanHostButtons = new List<LanHostButton>();
    private readonly ClientLobbyHandling handler;
    private readonly ScrollPanel scrollPanel;
    private readonly Button joinButton;
    private readonly TextField serverIpTextBox;
    
    private int selectedHostIndex;
    
    /// <summary>
    /// The three column portions add up to about 1.0, so the heading columns fill the content
    /// width; LanHostButton reads them as internal constants.
    /// </summary>
    internal const float NameWidthPortion = 0.70f;
    internal const float AddressWidthPortion = 0.2f;
    internal const float PortWidthPortion = 0.10000001f;
    
    public ClientLobbyScreen(
      ClientLobbyHandling handler,
      Point screenSize,
      UserInterface ui,
      SpriteSheet uiTextureAtlas,
      DwergheimAudioPlaying audio) : base(screenSize, ui, uiTextureAtlas, audio)
    {
      this.handler = handler;

      var container = new LinearLayout(
        new Rectangle(
          Border, Border,
          screenSize.X - Border * 2, screenSize.Y - Border * 2),
        Orientation.Vertical);

      var hostsWidth = screenSize.X - Border * 2;
      // The hosts area takes whatever height is left after the heading, the spacer row and the
      // bottom button row, so the container's four children fill the bordered screen.
      var hostsHeight = screenSize.Y - Border * 2 - DecoratedButtonHeight - Spacing - HeadingHeight;
      var hostsArea = new Rectangle(0, 0, hostsWidth, hostsHeight);
      scrollPanel = new ScrollPanel(hostsArea, Orientation.Vertical, HostSpacing, true, false, true);
      // Column space leaves room for the scroll bar and one gap. If the content frame were 1000
      // wide, this gives 976, so the columns are 683, 195 and 97 after truncation.
      var contentWidth = scrollPanel.Content.Frame.Width - ScrollBarWidth - Spacing;
      var heading = new LinearLayout(
        new Rectangle(HeadingIndent, 0, contentWidth, HeadingHeight),
        Orientation.Horizontal,
        spacing: Spacing);
      // Truncating each column separately can lose a pixel or two against contentWidth.
      var hostWidth = (int)(contentWidth * NameWidthPortion);
      var addressWidth = (int)(contentWidth * AddressWidthPortion);
      var portWidth = (int)(contentWidth * PortWidthPortion);
      var hostLabel = new Label(
        new Rectangle(0, 0, hostWidth, HeadingHeight),
        "Host",
        Layout.MainFont);
      var addressLabel = new Label(
        new Rectangle(0, 0, addressWidth, HeadingHeight),
        "IP Address",
        Layout.MainFont);
      var portLabel = new Label(
        new Rectangle(0, 0, portWidth, HeadingHeight),
        "Port",
        Layout.MainFont);
      heading.AddChild(hostLabel);
      heading.AddChild(addressLabel);
      heading.AddChild(portLabel);

      scrollPanel.Content.BackgroundColor = new Color(0xFF849FA8);
      // Width 1 is only a starting frame.
      var lobbyButtonArea = new LinearLayout(
        new Rectangle(0, 0, 1, DecoratedButtonHeight),
        Orientation.Horizontal,
        spacing: Spacing);
      var lobbyButtonBounds = new Rectangle(0, 0, 220, DecoratedButtonHeight);
      var joinButtonPanel = CreateDecoratedButtonPanel(lobbyButtonBounds, _ =>
      {
        OnJoinSelected();
      }, "Join");
      var cancelButtonPanel = CreateDecoratedButtonPanel(lobbyButtonBounds, _ =>
      {
        ui.PopWindow();
      }, "Cancel");
      joinButton = joinButtonPanel.Button;
      var knownIpAddressLabel = new Label("Known host IP address: ", Layout.MainFont);
      serverIpTextBox = new TextField(
        new Rectangle(0, 0, TextFieldWidth, TextFieldHeight),
        _ => OnManualHostIpDone(),
        true);
      serverIpTextBox.OnTextChanged += OnManualHostIpChanged;

      lobbyButtonArea.AddChild(joinButtonPanel);
      lobbyButtonArea.AddChild(cancelButtonPanel);
      lobbyButtonArea.AddChild(knownIpAddressLabel);
      knownIpAddressLabel.CenterYInParent();
      lobbyButtonArea.AddChild(serverIpTextBox);
      // The label is centred once already; this loop centres every child in the row, including the
      // buttons and the text field.
      foreach (var child in lobbyButtonArea.Children)
      {
        child.CenterYInParent();
      }

      container.AddChild(heading);
      container.AddChild(scrollPanel);
      // Empty spacer whose Spacing height matches the Spacing subtracted when hostsHeight was
      // worked out.
      container.AddChild(new Layout(0, 0, container.Frame.Width, Spacing));
      container.AddChild(lobbyButtonArea);

      AddChild(container);

      // -1 means no host is selected; UpdateSelection in OnAppear turns it into 0 once there are
      // hosts.
      selectedHostIndex = -1;
    }

    // Behaviour

    public void HostsDidChange(List<LanHostDisplay> hosts)
    {
      // The selection follows the selected host to its new index; a host that has gone leaves no
      // selection, so the first host is selected instead.
      var selectedHost = selectedHostIndex >= 0 && selectedHostIndex < lanHostButtons.Count ? lanHostButtons[selectedHostIndex].Display : null;
      // Rebuilding clears lanHostButtons, so the previous selection has to be captured from the
      // old buttons first.
      CreateLanHostButtons(hosts);
      // Reset before the new buttons are shown, so that no stale index points into the new list.
      selectedHostIndex = -1;
      scrollPanel.ReplaceContent(lanHostButtons);
      if (selectedHost != null && hosts.Contains(selectedHost))
      {
        // The host's position in the new list becomes the button tag, because buttons are tagged
        // in list order.
        SelectButton(hosts.IndexOf(selectedHost));
      }
      UpdateSelection();
    }

    public void DeselectAll()
    {
      foreach (var button in lanHostButtons)
      {
        button.State = ControlState.Normal;
      }
    }

    /// <summary>
    /// The tag is a button's index in lanHostButtons. A tag past the end returns null and leaves
    /// the current selection unchanged.
    /// </summary>
    public GroupButton SelectButton(int tag)
    {
      if (tag < lanHostButtons.Count)
      {
        selectedHostIndex = tag;
        DeselectAll();
        lanHostButtons[selectedHostIndex].State = ControlState.Selected;
        return lanHostButtons[tag];
      }

      return null;
    }

    public override void OnAppear()
    {
      UpdateSelection();
      base.OnAppear();
    }

    private void UpdateSelection()
    {
      if (lanHostButtons.Count == 0)
      {
        selectedHostIndex = -1;
      }
      else if (lanHostButtons.Count > 0)
      {
        // When there are hosts, a missing or out-of-range selection always falls back to the first
        // host, so something is selected whenever the list is not empty.
        if (selectedHostIndex == -1 || selectedHostIndex >= lanHostButtons.Count)
        {
          SelectButton(0);
        }
      }
      UpdateJoinButton();
    }

    public override void OnBusyPopped()
    {
      handler.OnBusyPopped();
      base.OnBusyPopped();
    }

    /// <summary>
    /// Leaving the screen stops any join the handler still has in progress.
    /// </summary>
    public override void OnPopped()
    {
      handler.CancelJoinLanGame();
      base.OnPopped();
    }

    // Implementation

    private void CreateLanHostButtons(List<LanHostDisplay> lanHostDisplays)
    {
      var i = 0;
      // Host rows are narrower than the panel content by one Spacing.
      var contentWidth = scrollPanel.Content.Frame.Width - Spacing;
      lanHostButtons.Clear();
      foreach (var lanHostDisplay in lanHostDisplays)
      {
        var button = new LanHostButton(
          lanHostDisplay,
          HostSpacing, contentWidth,
          (btn) =>
          {
            // Tags are assigned in creation order and match list positions, so a tag can index
            // lanHostButtons directly.
            selectedHostIndex = (btn as Button).Tag;
          },
          this)
        {
          Tag = i
        };
        button.SetDefaultBackgrounds(uiTextureAtlas);
        lanHostButtons.Add(button);
        i += 1;
      }
    }

    /// <summary>
    /// A listed host takes priority over the text field. Because UpdateSelection keeps a host
    /// selected whenever any exist, Join uses the typed address only when the list is empty.
    /// </summary>
    private void OnJoinSelected()
    {
      if (selectedHostIndex >= 0 && selectedHostIndex < lanHostButtons.Count)
      {
        var host = lanHostButtons[selectedHostIndex].Display;
        handler.ConnectToHostLobby(host.Address);
      }
      else
      {
        if (IsValidManualIpAddressEntered())
        {
          OnManualHostIpDone();
        }
      }
    }

    /// <summary>
    /// Also runs when the text field reports it is done, so pressing it there connects to the typed
    /// address even while a listed host is selected.
    /// </summary>
    private void OnManualHostIpDone()
    {
      if (IsValidManualIpAddressEntered())
      {
        handler.ConnectToHostLobby(serverIpTextBox.Text);
      }
    }

    private void OnManualHostIpChanged(string text)
    {
      UpdateJoinButton();
    }

    private bool IsValidManualIpAddressEntered()
    {
      // IPAddress.TryParse accepts IPv4 and IPv6 text, including shortened IPv4 forms such as
      // "10.1", which it reads as 10.0.0.1.
      return IPAddress.TryParse(serverIpTextBox.Text, out _);
    }

    private void UpdateJoinButton()
    {
      // Join is enabled when a host is selected or the typed text parses as an address. Disabled,
      // it is drawn at half opacity.
      joinButton.InteractionEnabled = selectedHostIndex != -1 || IsValidManualIpAddressEntered();
      joinButton.Alpha = joinButton.InteractionEnabled ? 1.0f : 0.5f;
    }
  }
}

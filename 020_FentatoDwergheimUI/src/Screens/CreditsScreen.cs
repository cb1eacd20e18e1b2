/*
 * Shows the game's credits in a black, vertically scrolling panel below the back button. The panel
 * starts with two logo images and a "Presents" line between them. Each credit group then adds its
 * title, its linked people, its plain names and a small spacer. Once everything is in the panel,
 * each item is centred horizontally.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Shared;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Fentato.UI;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TexturePackerLoader;
namespace Fentato.Dwergheim.UI.Screens
{
  public class CreditsScreen : OpaqueScreen
  {
    private const int Spacing = 12;
    private const int Margin = 16;
    /// <summary>
    /// Vertical offset of the scroll panel from the top of the screen; the panel then stretches to
    /// Margin above the bottom edge.
    /// </summary>
    private const int ContentTop = 83;

    public CreditsScreen(Credits credits,
      Point screenSize,
      UserInterface ui,
      SpriteSheet uiTextureAtlas,
      SpriteSheet nonGameUI,
      DwergheimAudioPlaying audio)
      : base(screenSize, ui, uiTextureAtlas, audio)
    {
      AddBackButton();
      
      var scrollable = new ScrollPanel(
        new Rectangle(
          Margin, ContentTop,
          screenSize.X - Margin * 2, screenSize.Y - ContentTop - Margin),
        Orientation.Vertical,
        Spacing,
        true,
        false,
        true)
      {
        IsFocusable = true
      };
      scrollable.Content.BackgroundColor = Color.Black;
      var logo = new ImageControl(
        0, 0,
        400, 150)
      {
        Texture = nonGameUI.Sprite("FentatoLogo400"),
        InteractionEnabled = false
      };
      var presentsLabel = CreateLinkingLabel("Presents");
      var dwergLogo = new ImageControl(
        0, 0,
        256, 96)
      {
        Texture = nonGameUI.Sprite("DwergSagaLogo"),
        InteractionEnabled = false
      };
      var contents = new List<Layout>
      {
        logo,
        presentsLabel,
        dwergLogo
      };
      foreach (var group in credits.CreditGroups)
      {
        // Group titles use the information font and names use the main font, which tells the two
        // apart.
        var s = CreateLinkingLabel(group.Title);
        // A 100×4 spacer is added after each group's people, to separate it from the next group's
        // title.
        var spacer = new Layout(100, 4);
        contents.Add(s);
        foreach (var link in group.PeopleLinks)
        {
          var l = CreateCreditLink(link, scrollable.Content.Frame.Width, ui);
          contents.Add(l);
        }
        foreach (var person in group.People)
        {
          var p = CreateCreditLabel(person);
          contents.Add(p);
        }
        contents.Add(spacer);
      }
      scrollable.AddContent(contents);
      // Centring happens after AddContent, once each item is inside the panel's content.
      foreach (var item in contents)
      {
        item.CenterXInParent();
      }
      AddChild(scrollable);
    }

    private Label CreateLinkingLabel(string words)
    {
      var label = new Label(
        words,
        Layout.InformationFont)
      {
        TextColor = Color.White,
        InteractionEnabled = false
      };
      return label;
    }

    /// <summary>
    /// Builds a full-width vertical holder that puts the person's name above a text-only button.
    /// Clicking the button asks the UI to open the person's link.
    /// </summary>
    private Layout CreateCreditLink(
      PersonLink person,
      int width,
      UserInterface ui)
    {
      var holder = new LinearLayout(new Rectangle(0, 0, width, 1), Orientation.Vertical, 0);
      var personLabel = CreateCreditLabel(person.Name);

      // The button is exactly as wide as its link title measures in the information font, so only
      // the text itself can be clicked.
      var linkButtonWidth = (int)Layout.InformationFont.MeasureString(person.LinkTitle).X;
      var linkBounds = new Rectangle(0, 0, linkButtonWidth, 24);
      var link = new Button(linkBounds, _ =>
      {
        ui.OpenUrl(new System.Uri(person.Link));
      });
      var pressedColor = new Color(0f, 0f, 0f, 0.125f);
      // The button is transparent in two states and black at one-eighth opacity in the other two,
      // giving feedback with no visible box.
      link.SetBackground(Color.Transparent, pressedColor, pressedColor, Color.Transparent);
      link.SetForeground(person.LinkTitle, Layout.InformationFont, Color.LightBlue);
      // Focusable, so the link can be reached without a pointer, unlike the names and titles,
      // which have interaction turned off.
      link.IsFocusable = true;
      holder.AddChild(personLabel);
      holder.AddChild(link);
      personLabel.CenterXInParent();
      link.CenterXInParent();
      return holder;
    }

    private Label CreateCreditLabel(string words)
    {
      var label = new Label(
        words,
        Layout.MainFont)
      {
        TextColor = Color.White,
        InteractionEnabled = false
      };
      return label;
    }
  }
}

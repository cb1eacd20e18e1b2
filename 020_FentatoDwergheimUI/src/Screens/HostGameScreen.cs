/*
 * Offers a host three ways to start a LAN game: continue, load a world, or create a new world.
 * Each button calls the handler directly. The continue and load buttons are enabled or disabled
 * each time the screen appears, based on the handler's state and the continue options.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using TexturePackerLoader;
namespace Fentato.Dwergheim.UI.Screens
{
  public class HostGameScreen : OpaqueScreen
  {

    #region fields


    private const int ButtonLayoutWidth = 344;

    private HostLanGameHandling handler;
    /// <summary>
    /// Kept because it is used twice: it labels the continue button and is passed back to the
    /// handler when that button is clicked.
    /// </summary>
    private readonly ContinueOptions continueOptions;
    private readonly Button continueLanGame;
    private readonly Button loadLanGame;

    #endregion


    #region init


    public HostGameScreen(
      HostLanGameHandling handler,
      ContinueOptions continueOptions,
      Point screenSize,
      UserInterface ui,
      SpriteSheet uiTextureAtlas,
      DwergheimAudioPlaying audio)
      : base(screenSize, ui, uiTextureAtlas, audio)
    {
      this.handler = handler;
      this.continueOptions = continueOptions;
      // Height 1 is only a starting frame for the vertical layout of three buttons spaced 4 apart.
      var linearLayout = new LinearLayout(new Rectangle(0, 0, ButtonLayoutWidth, 1), Orientation.Vertical, 4);
      background.AddChild(linearLayout);
      var buttonBounds = new Rectangle(0, 0, ButtonLayoutWidth, DecoratedButtonHeight);
      var continuePanel = CreateDecoratedButtonPanel(
        buttonBounds,
        _ =>
        {
          handler.OnHostContinueLanGame(continueOptions);
        },
        continueOptions.ToString());
      var loadPanel = CreateDecoratedButtonPanel(
        buttonBounds,
        _ =>
        {
          handler.OnHostLoadLanGame();
        },
        "Load World for LAN");
      var newPanel = CreateDecoratedButtonPanel(
        buttonBounds,
        _ =>
        {
          handler.OnHostNewLanGame();
        },
        "New World for LAN");
      continueLanGame = continuePanel.Button;
      loadLanGame = loadPanel.Button;
      linearLayout.AddChild(continuePanel);
      linearLayout.AddChild(loadPanel);
      linearLayout.AddChild(newPanel);
      linearLayout.CenterInParent();
      AddBackButton();
    }
    #endregion


    #region behaviour


    public override void OnAppear()
    {
      // Checked on every appearance, so the buttons reflect changes made while other screens were
      // on top. Continue needs an existing tribe and options of the ContinueLan type.
      continueLanGame.InteractionEnabled = handler.DoesTribeExist && continueOptions.Type == ContinueType.ContinueLan;
      // Disabled buttons are drawn at half opacity.
      continueLanGame.Alpha = continueLanGame.InteractionEnabled ? 1.0f : 0.5f;
      loadLanGame.InteractionEnabled = handler.CanLoadGame;
      loadLanGame.Alpha = loadLanGame.InteractionEnabled ? 1.0f : 0.5f;
      base.OnAppear();
    }


    #endregion
  }
}

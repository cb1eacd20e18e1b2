/*
 * Shows a pulsing button while a script is paused for the user, and resumes the script when it is
 * pressed. The constructor builds the inner button and a decoration image but does not attach the
 * image. Show attaches the image and registers a looping grow-and-shrink animation with the parent
 * window. Pressing the button runs Hide, which cancels that animation and detaches everything, and
 * then tells the event handler to continue the script. Show has to run after this layout is inside
 * a window: without ParentWindow the animation is built but never added.
 */
using System;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using Button = Fentato.MonoGameUI.Layouts.Button;

namespace Fentato.Dwergheim.UI;

public class ScriptWaitingForUserButton : Layout
{
  /// <summary>
  /// Resting size of the decoration image; ExtraWidth and ExtraHeight are how much it grows at the
  /// peak of each pulse.
  /// </summary>
  private const int StartWidth = 79;
  private const int StartHeight = 64;
  private const int ExtraWidth = 30;
  private const int ExtraHeight = 20;
  private const int XOffset = 0;
  private const int YOffset = 0;
  private readonly UIEventHandling eventHandling;
  private Rectangle animStartFrame;
  private ImageControl animatedImage;
  private Animation animation;


  public ControlTipping Tip
  {
    get => button.Tip;
    set => button.Tip = value;
  }

  public string TipMessage
  {
    get => button.TipMessage;
    set => button.TipMessage = value;
  }

  private readonly Button button;

  public ScriptWaitingForUserButton(
    Rectangle frame,
    UIEventHandling eventHandling,
    TexturePackerLoader.SpriteSheet uiTextureAtlas) : base(frame)
  {
    this.eventHandling = eventHandling;

    button = new Button(frame.Size);
    button.SetDefaultBackgrounds(uiTextureAtlas);
    button.SetForeground(uiTextureAtlas.Sprite("IconStoryIsWaiting"));
    button.Action = ContinueScript;
    AddChild(button);

    CreateAnimatedImage(uiTextureAtlas);
  }

  private void CreateAnimatedImage(TexturePackerLoader.SpriteSheet uiTextureAtlas)
  {
    var decorationTexture = uiTextureAtlas.DecorationNinePatch("ButtonLargeDecoration", padding: 9);
    // Centres the resting decoration inside this layout's frame. For example, a 100x80 frame gives
    // (21/2, 16/2) = (10, 8).
    var unbloatedWidth = Frame.Width - StartWidth;
    var unbloatedHeight = Frame.Height - StartHeight;
    animStartFrame = new Rectangle(
      unbloatedWidth / 2,
      unbloatedHeight / 2,
      StartWidth,
      StartHeight);
    animatedImage = new ImageControl(animStartFrame, ContentAlignment.Center)
    {
      Fit = ContentFit.Stretch,
      Texture = decorationTexture,
      InteractionEnabled = false
    };
  }

  public void Show()
  {
    AnimateToShowAScriptIsWaiting();
  }

  public void Hide()
  {
    // The animation is cancelled only when this layout is in a window and an animation is running.
    // Removing this layout from its parent below happens in every case.
    if (ParentWindow is { } parentWindow && animation != null)
    {
      animatedImage.RemoveFromParent();
      parentWindow.CancelAnimation(animation);
      animation = null;
    }


    RemoveFromParent();
  }

  private void ContinueScript(object _button)
  {
    // Hide runs first, so the button and its animation are gone before the script resumes.
    Hide();
    eventHandling.ScriptContinue();
  }

  private void AnimateToShowAScriptIsWaiting()
  {
    AddChild(animatedImage);
    const double overSeconds = 1.666;

    var builder = animatedImage
      .Animate()
      .Function(((fullPortion, animatingImage) =>
      {
        var portion = fullPortion;
        // Folds the 0..1 progress into a triangle that peaks at the midpoint, then doubles it.
        // Progress 0 gives 0, 0.25 gives 0.5, 0.5 gives 1, 0.75 gives 0.5 and 1 gives 0, so each
        // repeat grows and then shrinks back.
        portion = fullPortion > 0.5 ? 0.5f - fullPortion + 0.5f : fullPortion;
        portion *= 2f;

        var extraWidth = (int)Math.Round(ExtraWidth * portion);
        var extraHeight = (int)Math.Round(ExtraHeight * portion);
        var size = new Point(StartWidth + extraWidth, StartHeight + extraHeight);
        // Moves the origin up and left by half the growth so the image stays centred. At portion
        // 0.5 the extras are 15 and 10, the size is 94x74 and the shift is (7, 5), because of
        // integer division.
        var location = animStartFrame.Location - new Point(extraWidth / 2, extraHeight / 2);
        animatingImage.Frame = new Rectangle(location, size);
      }), _ => { })
      .Over(overSeconds)
      .Curving(MathExtensions.RCurve.SineEaseInEaseOut)
      .RepeatForever();


    // Kept in a field so Hide can cancel it on the window.
    animation = builder.Build();
    ParentWindow?.Add(animation);
  }
}

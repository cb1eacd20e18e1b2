/*
 * Draws a tutorial overlay that darkens the screen, shows an instructions panel, and lets the user
 * move a paused script forward. A centred mode darkens the whole screen and shows a "Got it"
 * button, which either continues the script or only hides the overlay. A targeted mode leaves one
 * control's rectangle uncovered. It picks the side facing the screen centre for the instructions,
 * gives that side to this panel, tiles the other three regions with cover panels, and points a
 * rotated indicator at the target. In ShowUse the target button's own action is hooked so that
 * pressing it continues the script. continueButton records what Continue presses and also defines
 * IsShowing; Hide clears it, unhooks the target and detaches the overlay.
 */
using System;
using System.Collections.Generic;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;

namespace Fentato.Dwergheim.UI;

public class ShowScriptedUIPanel : Panel
{
  private const int Padding = 12;
  private const int ContentSpacing = 2;
  private const int ButtonHeight = 28;

  /// <summary>
  /// Computed through the sprite sheet's oblique tiling helper with the same split points (14, 8)
  /// that the instructions background uses.
  /// </summary>
  private static readonly int InstructionsWidth = TexturePackerLoader.SpriteSheet.SizeForObliqueTiled(299, 14, 8);
  private static readonly int InstructionsHeight = TexturePackerLoader.SpriteSheet.SizeForObliqueTiled(56, 14, 8);
  /// <summary>
  /// Inner width left after Padding on both sides; text and buttons are laid out to this width.
  /// </summary>
  private static readonly int ContentWidth = InstructionsWidth - (Padding * 2);

  private const int CoverPanelCount = 3;
  private const int IndicatorWidth = 64;
  private const int IndicatorHeight = 32;
  private const float CoverPanelAlpha = 0.75f;

  /// <summary>
  /// True from any Show call until Hide, because every Show path sets continueButton and Hide
  /// clears it.
  /// </summary>
  public bool IsShowing => continueButton != null;

  private readonly UIEventHandling uiHandler;
  private readonly Point screenSize;

  private readonly List<Panel> coverPanels = new(CoverPanelCount);
  private readonly Panel indicatorPanel;
  private readonly Panel instructionPanel;
  private readonly Layout contentLayout;

  private readonly Button okButton;
  private readonly Button okButtonWithoutScriptContinue;

  private InstructionsPosition instructionsPosition;
  private Button showUseButton;
  private Button continueButton;

  public ShowScriptedUIPanel(
    UIEventHandling uiHandler,
    Point screenSize,
    TexturePackerLoader.SpriteSheet uiTextureAtlas) : base(screenSize.X, screenSize.Y)
  {
    this.uiHandler = uiHandler;
    this.screenSize = screenSize;
    // Uses the same tint as the cover panels, so this panel and the three covers darken evenly
    // around the target.
    BackgroundColor = Color.Black * CoverPanelAlpha;

    // The origin is the midpoint of the 64x32 sprite, which matches indicatorLocation being
    // computed as a centre point.
    indicatorPanel = new Panel(IndicatorWidth, IndicatorHeight)
    {
      Texture = uiTextureAtlas.Sprite("ShowUIIndicator"),
      Origin = new Vector2(32f, 16f)
    };

    instructionPanel = new Panel(InstructionsWidth, InstructionsHeight)
    {
      Texture = uiTextureAtlas.TiledObliqueNinePatch("LegendBackground", horizontalSplitPoint: 14, verticalSplitPoint: 8)
    };

    // The initial height is IndicatorHeight; the size calculations later use Math.Max with
    // IndicatorHeight as the minimum content height.
    var contentFrame = new Rectangle(Padding, Padding, ContentWidth, IndicatorHeight);
    contentLayout = new LinearLayout(contentFrame, Orientation.Vertical, ContentSpacing);
    instructionPanel.AddChild(contentLayout);

    var buttonFrame = new Rectangle(0, 0, ContentWidth, ButtonHeight);
    // Only signals the script to continue and does not hide the panel itself.
    okButton = new Button(buttonFrame, _ => uiHandler.ScriptContinue(), "Got it");
    okButton.SetDefaultBackgrounds(uiTextureAtlas);

    // Only hides the overlay and leaves the script paused.
    okButtonWithoutScriptContinue = new Button(buttonFrame, _ => { Hide(); }, "Got it");
    okButtonWithoutScriptContinue.SetDefaultBackgrounds(uiTextureAtlas);

    // Created once and reused. They are reattached to the caller's parent on each targeted show
    // and detached again by RemoveCoverPanels.
    for (var i = 0; i < CoverPanelCount; i++)
    {
      var p = new Panel { BackgroundColor = Color.Black * CoverPanelAlpha };
      coverPanels.Add(p);
    }

    contentLayout.AddChild(okButton);

    AddChild(indicatorPanel);
    AddChild(instructionPanel);
  }

  public void ShowCenteredWithoutScriptContinue(string instructions, Layout parent)
  {
    ShowCenteredInternal(instructions, parent, okButtonWithoutScriptContinue);
    continueButton = okButtonWithoutScriptContinue;
  }

  public void ShowCentered(string instructions, Layout parent)
  {
    ShowCenteredInternal(instructions, parent, okButton);
    continueButton = okButton;
  }

  public void Show(Layout layout, string instructions, Layout parent)
  {
    // A world frame keeps the target in the same coordinates as screenSize, which the side choice
    // and the cover panels rely on.
    var targetFrame = layout.CalculateWorldFrame();

    // Detaches covers a previous show may have left attached before they are resized.
    RemoveCoverPanels();
    instructionsPosition = CalculateInstructionsPosition(targetFrame);
    PositionCoverPanels(targetFrame);
    SetContent(instructions);
    // SetContent removes all content children, so the "Got it" button has to be added again after
    // the text.
    contentLayout.AddChild(okButton);
    // This has to come after PositionCoverPanels, which sets this panel's Frame that the
    // instructions position is relative to.
    PositionInstructionsPanel(targetFrame);

    continueButton = okButton;

    parent.AddChild(this);
    parent.AddChildren(coverPanels);
  }

  public void ShowUse(Button button, string instructions, Layout parent)
  {
    var targetFrame = button.CalculateWorldFrame();

    RemoveCoverPanels();
    showUseButton = button;
    instructionsPosition = CalculateInstructionsPosition(targetFrame);
    PositionCoverPanels(targetFrame);
    // No "Got it" button is added after the text, so the user has to press the highlighted button
    // itself.
    SetContent(instructions);
    PositionInstructionsPanel(targetFrame);

    // Appends to the button's existing action, so a press does its normal work and then continues
    // the script; Hide removes this handler again.
    showUseButton.Action += ContinueScript;
    continueButton = showUseButton;

    parent.AddChild(this);
    parent.AddChildren(coverPanels);
  }

  public void Hide()
  {
    if (showUseButton != null)
    {
      showUseButton.Action -= ContinueScript;
      showUseButton = null;
    }

    continueButton = null;
    RemoveCoverPanels();
    RemoveFromParent();
  }

  public void Continue()
  {
    // Acts as a programmatic press and does nothing when nothing is showing. In ShowUse mode it
    // runs the target button's whole action, including ContinueScript.
    continueButton?.Action?.Invoke(continueButton);
  }


  private void ShowCenteredInternal(string instructions, Layout parent, Button gotItButton)
  {
    RemoveCoverPanels();
    SetContent(instructions);
    contentLayout.AddChild(gotItButton);
    // The height is the larger of the content height and 32, plus padding on both sides. Content
    // 50 px high gives 74; content 20 px high gives 56.
    var size = new Point(InstructionsWidth, Math.Max(IndicatorHeight, contentLayout.Frame.Height) + (Padding * 2));
    var instructionsFrame = new Rectangle(screenSize.X / 2 - size.X / 2, screenSize.Y / 2 - size.Y / 2, size.X, size.Y);
    instructionPanel.Frame = instructionsFrame;
    indicatorPanel.Visible = false;
    // Fills the whole screen itself, because in this mode the cover panels are not used.
    Frame = new Rectangle(0, 0, screenSize.X, screenSize.Y);
    parent.AddChild(this);
  }

  private void ContinueScript(object button)
  {
    uiHandler.ScriptContinue();
  }

  private enum InstructionsPosition
  {
    Left,
    Right,
    Above,
    Below
  }

  /// <summary>
  /// Turns the midpoint of each target edge into screen fractions and returns the edge nearest the
  /// screen centre, so the instructions go where there is more room. On a 1000x700 screen, a target
  /// at x 0..100, y 300..400 scores 0.25 on the left, 0.16 on the right and about 0.208 above and
  /// below, so Right wins. Ties resolve in the order Left, Right, Above, Below.
  /// </summary>
  private InstructionsPosition CalculateInstructionsPosition(Rectangle targetFrame)
  {
    var left = new Vector2((float)targetFrame.Left / screenSize.X, (float)targetFrame.Center.Y / screenSize.Y);
    var right = new Vector2((float)targetFrame.Right / screenSize.X, (float)targetFrame.Center.Y / screenSize.Y);
    var top = new Vector2((float)targetFrame.Center.X / screenSize.X, (float)targetFrame.Top / screenSize.Y);
    var bottom = new Vector2((float)targetFrame.Center.X / screenSize.X, (float)targetFrame.Bottom / screenSize.Y);
    const float center = 0.5f;
    var centerV = new Vector2(center, center);

    var leftDist = Vector2.DistanceSquared(left, centerV);
    var rightDist = Vector2.DistanceSquared(right, centerV);
    var topDist = Vector2.DistanceSquared(top, centerV);
    var bottomDist = Vector2.DistanceSquared(bottom, centerV);

    if (leftDist <= rightDist && leftDist <= topDist && leftDist <= bottomDist)
    {
      return InstructionsPosition.Left;
    }

    if (rightDist <= leftDist && rightDist <= topDist && rightDist <= bottomDist)
    {
      return InstructionsPosition.Right;
    }

    if (topDist <= leftDist && topDist <= rightDist && topDist <= bottomDist)
    {
      return InstructionsPosition.Above;
    }

    return InstructionsPosition.Below;
  }

  private void PositionInstructionsPanel(Rectangle targetFrame)
  {
    var size = new Point(InstructionsWidth, Math.Max(IndicatorHeight, contentLayout.Frame.Height) + (Padding * 2));
    var halfHeight = size.Y / 2;
    var halfWidth = size.X / 2;

    // Placeholder values that every branch below overwrites. Positions away from the target are
    // local to this panel's Frame from PositionCoverPanels; along the target's axis the Frame
    // starts at 0, so screen values match local ones.
    var instructionLocation = new Point(targetFrame.Right + IndicatorWidth, targetFrame.Center.Y - (size.Y / 2));
    var indicatorLocation = new Point(targetFrame.Right + IndicatorHeight, targetFrame.Center.Y);
    float rotation;
    if (instructionsPosition == InstructionsPosition.Left || instructionsPosition == InstructionsPosition.Right)
    {
      instructionLocation.Y = targetFrame.Center.Y - halfHeight;
      indicatorLocation.Y = targetFrame.Center.Y;
      if (instructionsPosition == InstructionsPosition.Right)
      {
        // The indicator centre sits half its width from this panel's edge next to the target, and
        // the instructions start one indicator width out.
        instructionLocation.X = IndicatorWidth;
        indicatorLocation.X = IndicatorHeight;
        rotation = 0f;
      }
      else
      {
        // Mirrors the Right case from this panel's far edge, which equals the target's left edge.
        // The half turn points the indicator back at the target.
        instructionLocation.X = Frame.Right - IndicatorWidth - size.X;
        indicatorLocation.X = Frame.Right - IndicatorHeight;
        rotation = MathF.PI;
      }
    }
    else
    {
      instructionLocation.X = targetFrame.Center.X - halfWidth;
      indicatorLocation.X = targetFrame.Center.X;
      if (instructionsPosition == InstructionsPosition.Below)
      {
        instructionLocation.Y = IndicatorWidth;
        indicatorLocation.Y = IndicatorHeight;
        // Rotates the indicator a quarter turn to face up toward the target; the Above case uses
        // three quarters of a turn to face down.
        rotation = MathF.PI / 2;
      }
      else
      {
        instructionLocation.Y = Frame.Bottom - IndicatorWidth - size.Y;
        indicatorLocation.Y = Frame.Bottom - IndicatorHeight;
        rotation = MathF.PI * 3 / 2;
      }
    }

    // Clamp so the instruction panel doesn't go out of bounds.
    if (instructionLocation.X < 0)
    {
      instructionLocation.X = 0;
    }
    else if (instructionLocation.X > screenSize.X - size.X)
    {
      instructionLocation.X = screenSize.X - size.X;
    }

    if (instructionLocation.Y < 0)
    {
      instructionLocation.Y = 0;
    }
    else if (instructionLocation.Y > screenSize.Y - size.Y)
    {
      instructionLocation.Y = screenSize.Y - size.Y;
    }

    instructionPanel.Frame = new Rectangle(instructionLocation, size);
    indicatorPanel.LocalRotation = rotation;
    indicatorPanel.Frame = new Rectangle(indicatorLocation, new Point(IndicatorWidth, IndicatorHeight));
    indicatorPanel.Visible = true;
  }

  private void SetContent(string instructions)
  {
    // Builds controls for the instructions wrapped to ContentWidth in the information font.
    // Removing all children first also drops any "Got it" button from a previous show.
    var contentChildren = LinearLayout.LayedOutText(instructions, InformationFont, ContentWidth);
    contentLayout.RemoveAllChildren();
    contentLayout.AddChildren(contentChildren);
  }

  private void RemoveCoverPanels()
  {
    foreach (var c in coverPanels)
    {
      c.RemoveFromParent();
    }
  }

  private void PositionCoverPanels(Rectangle targetFrame)
  {
    // This panel takes the region on the instructions side, and the three covers tile everything
    // else except the target rectangle. For Right: this panel spans right of the target at full
    // height, cover 0 is above the target from the left edge, cover 1 is beside it on the left,
    // and cover 2 is below it.
    switch (instructionsPosition)
    {
      default:
        // The four enum values each have a case, so this only returns for a value outside them and
        // leaves the frames unchanged.
        return;

      case InstructionsPosition.Right:
        Frame = new Rectangle(targetFrame.Right, 0, screenSize.X - targetFrame.Right, screenSize.Y);
        coverPanels[0].Frame = new Rectangle(0, 0, targetFrame.Right, targetFrame.Top);
        coverPanels[1].Frame = new Rectangle(0, targetFrame.Top, targetFrame.Left, targetFrame.Height);
        coverPanels[2].Frame = new Rectangle(0, targetFrame.Bottom, targetFrame.Right, screenSize.Y - targetFrame.Bottom);
        break;

      case InstructionsPosition.Left:
        Frame = new Rectangle(0, 0, targetFrame.Left, screenSize.Y);
        coverPanels[0].Frame = new Rectangle(targetFrame.Left, 0, screenSize.X - targetFrame.Left, targetFrame.Top);
        coverPanels[1].Frame = new Rectangle(targetFrame.Right, targetFrame.Top, screenSize.X - targetFrame.Right, targetFrame.Height);
        coverPanels[2].Frame = new Rectangle(targetFrame.Left, targetFrame.Bottom, screenSize.X - targetFrame.Left, screenSize.Y - targetFrame.Bottom);
        break;

      case InstructionsPosition.Above:
        Frame = new Rectangle(0, 0, screenSize.X, targetFrame.Top);
        coverPanels[0].Frame = new Rectangle(0, targetFrame.Top, targetFrame.Left, screenSize.Y - targetFrame.Top);
        coverPanels[1].Frame = new Rectangle(targetFrame.Left, targetFrame.Bottom, targetFrame.Width, screenSize.Y - targetFrame.Bottom);
        coverPanels[2].Frame = new Rectangle(targetFrame.Right, targetFrame.Top, screenSize.X - targetFrame.Right, screenSize.Y - targetFrame.Top);
        break;

      case InstructionsPosition.Below:
        Frame = new Rectangle(0, targetFrame.Bottom, screenSize.X, screenSize.Y - targetFrame.Bottom);
        coverPanels[0].Frame = new Rectangle(0, 0, targetFrame.Left, targetFrame.Bottom);
        coverPanels[1].Frame = new Rectangle(targetFrame.Left, 0, targetFrame.Width, targetFrame.Top);
        coverPanels[2].Frame = new Rectangle(targetFrame.Right, 0, screenSize.X - targetFrame.Right, targetFrame.Bottom);
        break;
    }
  }
}

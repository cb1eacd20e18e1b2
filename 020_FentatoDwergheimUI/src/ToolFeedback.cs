/*
 * Cursor feedback that adds a depth hint beside the base feedback panel. The hint is two rows, one
 * pairing the KeyQ sprite with HintUp and one pairing KeyE with HintDown. Show sets the base text
 * and toggles the hint. FollowPointer places the panel centred on the hint's vertical midline and
 * puts the hint just right of it. It then positions the whole control to the right of the pointer,
 * with that midline level with the pointer's top edge.
 */
using Microsoft.Xna.Framework;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;

namespace Fentato.Dwergheim.UI
{
  public class ToolFeedback : CursorFeedback
  {
    private const int DepthHintWidth = 35;
    private const int DepthHintHeight = 28;
    private const int Spacing = 2;
    /// <summary>
    /// With a 28-pixel hint height, MidY is 14.
    /// </summary>
    private const int MidY = DepthHintHeight / 2;
    private readonly LinearLayout depthHint;

    public ToolFeedback(TexturePackerLoader.SpriteSheet uiTextureAtlas, Point pointerOffset)
      : base(uiTextureAtlas, pointerOffset)
    {
      depthHint = CreateDepthHint(uiTextureAtlas);
      AddChild(depthHint);
    }

    public void Show(string feedback, bool showDepthHints)
    {
      base.Show(feedback);
      depthHint.Visible = showDepthHints;
    }

    public override void FollowPointer(Rectangle pointerFrame)
    {
      // This centres the inherited panel on the hint's midline. For example, a panel 20 pixels
      // high gets y = 14 - 10 = 4.
      panel.Frame = new Rectangle(0, MidY - (panel.Frame.Height / 2), panel.Frame.Width, panel.Frame.Height);
      // The hint starts Spacing pixels past the panel's right edge.
      depthHint.Frame = new Rectangle(panel.Frame.X + panel.Frame.Width + Spacing, 0, depthHint.Frame.Width, depthHint.Frame.Height);
      // Subtracting MidY places the midline at the pointer's Y plus the offset. The size spans
      // from the origin to the hint's right and bottom edges.
      Frame = new Rectangle(
        pointerFrame.X + pointerFrame.Width + pointerOffset.X,
        (pointerFrame.Y - MidY) + pointerOffset.Y,
        depthHint.Frame.Right,
        depthHint.Frame.Bottom);
    }

    private LinearLayout CreateDepthHint(TexturePackerLoader.SpriteSheet uiTextureAtlas)
    {
      var up = uiTextureAtlas.Sprite(SpriteNames.HintUp);
      var upKey = uiTextureAtlas.Sprite(SpriteNames.KeyQ);
      var down = uiTextureAtlas.Sprite(SpriteNames.HintDown);
      var downKey = uiTextureAtlas.Sprite(SpriteNames.KeyE);
      // Each sprite panel is sized to that sprite's source rectangle, so the art draws unscaled.
      var upKeyPanel = new Panel(0, 0, upKey.SourceRectangle.Width, upKey.SourceRectangle.Height) { Texture = upKey };
      var upPanel = new Panel(0, 0, up.SourceRectangle.Width, up.SourceRectangle.Height) { Texture = up };
      var downKeyPanel = new Panel(0, 0, downKey.SourceRectangle.Width, downKey.SourceRectangle.Height) { Texture = downKey };
      var downPanel = new Panel(0, 0, down.SourceRectangle.Width, down.SourceRectangle.Height) { Texture = down };
      // Both rows use this frame: DepthHintWidth wide and as tall as the up-arrow sprite.
      var keyFrame = new Rectangle(0, 0, DepthHintWidth, up.SourceRectangle.Height);
      var upHint = new LinearLayout(keyFrame, Orientation.Horizontal, Spacing);
      var downHint = new LinearLayout(keyFrame, Orientation.Horizontal, Spacing);
      var hintFrame = new Rectangle(0, 0, DepthHintWidth, DepthHintHeight);

      upHint.AddChild(upKeyPanel);
      upHint.AddChild(upPanel);
      downHint.AddChild(downKeyPanel);
      downHint.AddChild(downPanel);
      // Stacks the up row above the down row, Spacing pixels apart.
      var hintPanel = new LinearLayout(hintFrame, Orientation.Vertical, Spacing);
      hintPanel.AddChild(upHint);
      hintPanel.AddChild(downHint);
      return hintPanel;
    }
  }
}

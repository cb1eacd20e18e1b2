/*
 * Builds one clickable row in a story list: a horizontal strip with a fixed-width indent spacer,
 * one icon per entry in the item's icon list, and then the description label. Each child has
 * interaction disabled, so presses and releases reach the row itself. A press marks the row
 * pressed, and a release while still pressed reports the item's location to the story delegate.
 * Moving the cursor in or out resets the state to normal, so dragging off the row cancels the
 * selection.
 */
using Microsoft.Xna.Framework;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Fentato.MonoGameUI.LayoutStrategies;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.UI
{
  internal class StoryItemCell : Control
  {
    private const int Spacing = 2;
    private const int IndentSize = 16;
    private const int IconSize = IndentSize;
    private readonly StoryDelegate storyDelegate;
    private readonly Location location;

    internal StoryItemCell(StoryItemDisplay item, StoryDelegate storyDelegate, int width, int height, TexturePackerLoader.SpriteSheet uiTextureAtlas)
      : base(new Rectangle(0, 0, width, height), new LinearLayoutStrategy(Orientation.Horizontal, Spacing, Direction.Forward))
    {
      this.storyDelegate = storyDelegate;
      this.location = item.Location;

      // An empty layout IndentSize pixels wide that pushes the icons and label in from the left
      // edge.
      var iconContainer = new Layout(IndentSize) { InteractionEnabled = false };
      AddChild(iconContainer);
      foreach (var icon in item.Icons) {
        var image = new ImageControl(IconSize);
        // The sprite name comes from Things.IconFor, which falls back to a name built from the
        // icon id.
        image.Texture = uiTextureAtlas.Sprite(Things.IconFor(icon));
        image.InteractionEnabled = false;
        AddChild(image);
      }
      var label = new Label(item.Description, Layout.InformationFont) { InteractionEnabled = false };
      AddChild(label);
      BackgroundColor = new Color(0xFF849FA8u);
    }

    protected override bool OnPress(Point point, Rectangle container)
    {
      State = ControlState.Pressed;
      return true;
    }

    protected override bool OnRelease(Point point, Rectangle container)
    {
      // The row is only in the pressed state when the press began on it and the cursor has not
      // crossed its edge since.
      if (State == ControlState.Pressed) {
        storyDelegate.DidSelectStoryEvent(location);
      }
      return true;
    }

    protected override void OnCursorEntered(Point point, Rectangle container)
    {
      State = ControlState.Normal;
      base.OnCursorEntered(point, container);
    }

    protected override void OnCursorExited(Point point, Rectangle container)
    {
      State = ControlState.Normal;
      base.OnCursorExited(point, container);
    }
  }
}

/*
 * Shows a clock graphic above a one-line date label. The panel width is measured from a sample of
 * the longest expected text so that real labels fit. Each Update passes the display to the clock.
 * The label is re-measured and re-centred only when its text changes, and it stays hidden until
 * the first differing text arrives.
 */
using Microsoft.Xna.Framework;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI.Layouts;

namespace Fentato.Dwergheim.UI
{
  public class TimePanel : Layout
  {
    private const string MaxLabel = "Midday, Day 15, Summer 8888";
    /// <summary>
    /// Width of the time panel.
    /// </summary>
    public static int Width = (int)InformationFont.MeasureString(MaxLabel).X;
    /// <summary>
    /// Height of the time panel.
    /// </summary>
    public const int Height = 51;
    private const int LabelHeight = 15;
    private const int Spacing = 4;
    private readonly CelestialClock clock;
    private readonly Label label;

    /// <summary>
    /// This must stay declared after Width, because static initializers run in textual order and
    /// Width would otherwise still be zero here.
    /// </summary>
    private static readonly Point TimeSize = new Point(Width, Height);

    public TimePanel(Point position, TexturePackerLoader.SpriteSheet uiTextureAtlas)
      : base(new Rectangle(position, TimeSize))
    {
      // The clock is 104 pixels wide, centred by offsetting half its width (52) from the panel's
      // midpoint.
      var clockFrame = new Rectangle(Width / 2 - 52, 0, 104, 32);
      var yOffset = (int)InformationFont.MeasureString(MaxLabel).Y;
      clock = new CelestialClock(clockFrame, uiTextureAtlas);

      label = new Label(MaxLabel, InformationFont);
      InteractionEnabled = false;
      // The label sits below the 32-pixel clock row plus Spacing, so y is 36.
      label.Frame = new Rectangle(0, 32 + Spacing, 0, yOffset);
      label.TextColor = Color.White;
      label.ShadowOffset = new Point(1, 1);
      label.ShadowColor = Color.Black;
      label.SizeToFit();
      label.CenterXInParent();
      // The label stays hidden until Update supplies text that differs from the sample string.
      label.Visible = false;

      AddChild(clock);
      AddChild(label);
    }

    public void Update(TimeDisplay display)
    {
      clock.Update(display);
      // Unchanged text skips the measuring and layout work on every frame.
      if (display.Text != label.Text) {
        label.Visible = true;
        label.Text = display.Text;
        label.SizeToFit();
        label.CenterXInParent();
      }
    }
  }
}

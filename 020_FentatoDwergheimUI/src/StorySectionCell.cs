/*
 * Draws a section heading row 18 pixels high, with a label inset Margin pixels from the left,
 * shrunk to fit its text.
 */
using Microsoft.Xna.Framework;
using Fentato.MonoGameUI.Layouts;

namespace Fentato.Dwergheim.UI
{
  internal class StorySectionCell : Layout
  {
    private const int Height = 18;
    private const int Margin = 4;
    private readonly Label label;

    internal StorySectionCell(string title, int width)
      : base(width, Height)
    {
      label = new Label(new Rectangle(Margin, 0, width, Height), title, HeadingFont);
      label.SizeToFit();
      AddChild(label);
      // This runs after AddChild because centring is measured against the parent.
      label.CenterYInParent();
    }
  }
}

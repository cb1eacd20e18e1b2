using Fentato.MonoGameUI.Layouts;
using Fentato.MonoGameUI.LayoutStrategies;
using Microsoft.Xna.Framework;

namespace Fentato.MonoGameUI
{
    /// <summary>
    /// Rows of a label at the left and its control at the right, at least FormMargin apart.
    /// </summary>
    public class FormLayout : Panel
    {
        public const int FormMargin = 8;

        public FormLayout(Rectangle frame) : base(frame, new FormLayoutStrategy())
        {
        }
    }
}

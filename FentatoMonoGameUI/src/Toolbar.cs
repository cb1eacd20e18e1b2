using System.Collections.Generic;
using System.Linq;
using Fentato.MonoGameUI.Layouts;
using Fentato.MonoGameUI.LayoutStrategies;
using Microsoft.Xna.Framework;

namespace Fentato.MonoGameUI
{
    /// <summary>
    /// A row or column of tool buttons, one of them selected.
    /// </summary>
    public class Toolbar : ButtonGroup
    {
        public Toolbar(Rectangle frame, LinearLayoutStrategy layoutStrategy) : base(frame, layoutStrategy)
        {
        }

        public void Add(GroupButton button)
        {
            this.AddChild(button);
        }

        public List<GroupButton> Buttons()
        {
            return this.Children.OfType<GroupButton>().ToList();
        }
    }
}

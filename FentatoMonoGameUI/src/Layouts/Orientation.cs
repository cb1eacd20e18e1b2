/*
 * Names the two directions along which a layout lines up its children.
 */
namespace Fentato.MonoGameUI.Layouts
{
    public enum Orientation
    {
        Horizontal,
        Vertical
    }
}

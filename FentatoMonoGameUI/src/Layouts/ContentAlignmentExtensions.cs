/*
 * Works out where content of a given size sits in a frame: the x from the alignment's side, the y
 * centred except for TopCenter.
 */
using Microsoft.Xna.Framework;

namespace Fentato.MonoGameUI.Layouts
{
    internal static class ContentAlignmentExtensions
    {
        /// <summary>
        /// The place of content of the given size in the frame.
        /// </summary>
        internal static Point Place(this ContentAlignment alignment, Point size, Rectangle frame)
        {
            int x;
            switch (alignment)
            {
                case ContentAlignment.Left:
                case ContentAlignment.MiddleLeft:
                    x = frame.X;
                    break;
                case ContentAlignment.Right:
                case ContentAlignment.MiddleRight:
                    x = frame.Right - size.X;
                    break;
                default:
                    // Center, Middle, MiddleCenter and TopCenter land here; size 20 in a frame at
                    // X 10, 101 wide, gives 10 + 81 / 2 = 50, the odd pixel dropped.
                    x = frame.X + (frame.Width - size.X) / 2;
                    break;
            }
            int y = alignment == ContentAlignment.TopCenter ? frame.Y : frame.Y + (frame.Height - size.Y) / 2;
            return new Point(x, y);
        }
    }
}

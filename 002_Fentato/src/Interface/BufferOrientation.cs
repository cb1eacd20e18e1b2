/*
 * Two buffer row orders: top-to-bottom is 0, and bottom-to-top is 1.
 */
namespace Fentato.Interface;

public enum BufferOrientation : uint
{
    BufferTopToBottom = 0,
    BufferBottomToTop = 1
}

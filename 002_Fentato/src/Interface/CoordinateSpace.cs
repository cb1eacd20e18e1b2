/*
 * Seven coordinate spaces numbered 0 to 6, running from view state through window to screen.
 */
namespace Fentato.Interface;

public enum CoordinateSpace : uint
{
    CurrentStateCoordinates = 0,
    PreviousStateCoordinates = 1,
    ViewCoordinates = 2,
    ParentViewDrawCoordinates = 3,
    ParentViewCoordinates = 4,
    WindowCoordinates = 5,
    ScreenCoordinates = 6
}

/*
 * Line cap styles, whose values skip 1 and 2, so raw casts must use these exact numbers.
 */
namespace Fentato.Interface;

public enum CapMode : uint
{
    RoundCap = 0,
    ButtCap = 3,
    SquareCap = 4
}

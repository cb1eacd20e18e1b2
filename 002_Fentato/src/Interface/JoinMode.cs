/*
 * Line join styles 0 to 4; ButtJoin and SquareJoin use the same values, 3 and 4, as CapMode.
 */
namespace Fentato.Interface;

public enum JoinMode : uint
{
    RoundJoin = 0,
    MiterJoin = 1,
    BevelJoin = 2,
    ButtJoin = 3,
    SquareJoin = 4
}

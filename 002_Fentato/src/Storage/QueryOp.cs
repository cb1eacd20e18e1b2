/*
 * Comparisons are 1 to 9 and logical ops are 257 to 259. InvalidOp is zero, the default. The
 * reserved value is 1048576, two to the twentieth.
 */
namespace Fentato.Storage
{
    public enum QueryOp : uint
    {
        InvalidOp = 0,
        Eq = 1,
        Gt = 2,
        Ge = 3,
        Lt = 4,
        Le = 5,
        Ne = 6,
        Contains = 7,
        BeginsWith = 8,
        EndsWith = 9,
        And = 257,
        Or = 258,
        Not = 259,
        B_RESERVED_OP_ = 1048576,
    }
}

/*
 * Three ways of combining signal masks, coded 0 to 2: and, or, set.
 */
namespace Fentato.Kernel
{
    public enum DebugSignalMaskOp : uint
    {
        DebugSignalMaskAnd = 0,
        DebugSignalMaskOr = 1,
        DebugSignalMaskSet = 2,
    }
}

/*
 * Exception kind codes 0 to 11, equal to the Symbols constants from B_NON_MASKABLE_INTERRUPT to
 * B_FLOATING_POINT_EXCEPTION. Zero names a real kind, not an unknown one.
 */
namespace Fentato.Kernel
{
    public enum DebugExceptionType : uint
    {
        NonMaskableInterrupt = 0,
        MachineCheckException = 1,
        SegmentViolation = 2,
        AlignmentException = 3,
        DivideError = 4,
        OverflowException = 5,
        BoundsCheckException = 6,
        InvalidOpcodeException = 7,
        SegmentNotPresent = 8,
        StackFault = 9,
        GeneralProtectionFault = 10,
        FloatingPointException = 11,
    }
}

/*
 * CPU architecture codes 0 to 12, each equal to a B_CPU_* value in Symbols. CpuUnknown is zero,
 * the default for an unset field.
 */
namespace Fentato.Kernel
{
    public enum CpuPlatform : uint
    {
        CpuUnknown = 0,
        CpuX86 = 1,
        CpuX8664 = 2,
        CpuPpc = 3,
        CpuPpc64 = 4,
        CpuM68k = 5,
        CpuArm = 6,
        CpuArm64 = 7,
        CpuAlpha = 8,
        CpuMips = 9,
        CpuSh = 10,
        CpuSparc = 11,
        CpuRiscV = 12,
    }
}

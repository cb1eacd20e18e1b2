/*
 * CPU vendor codes 0 to 14, each equal to the matching B_CPU_VENDOR_* constant in Symbols.
 * CpuVendorUnknown is zero, so an uninitialized field reads as unknown.
 */
namespace Fentato.Kernel
{
    public enum CpuVendor : uint
    {
        CpuVendorUnknown = 0,
        CpuVendorAmd = 1,
        CpuVendorCyrix = 2,
        CpuVendorIdt = 3,
        CpuVendorIntel = 4,
        CpuVendorNationalSemiconductor = 5,
        CpuVendorRise = 6,
        CpuVendorTransmeta = 7,
        CpuVendorVia = 8,
        CpuVendorIbm = 9,
        CpuVendorMotorola = 10,
        CpuVendorNec = 11,
        CpuVendorHygon = 12,
        CpuVendorSun = 13,
        CpuVendorFujitsu = 14,
    }
}

/*
 * Release stages 0 to 5 in ascending order. Development is zero, the default.
 */
namespace Fentato.Storage
{
    public enum InfoVariety : uint
    {
        DevelopmentVersion = 0,
        AlphaVersion = 1,
        BetaVersion = 2,
        GammaVersion = 3,
        GoldenMasterVersion = 4,
        FinalVersion = 5,
    }
}

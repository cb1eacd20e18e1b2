/*
 * Holds shared timing constants: a connectivity wait in milliseconds and two periods in seconds.
 */
namespace Fentato.Dwergheim.Server
{
    internal static class Constants
    {
        internal const int ConnectivityWaitDurationInMilliseconds = 75;
        internal const float DiscoverPeriodSeconds = 1.0f;
        internal const float ClientConnectPeriodSeconds = 3.0f;
    }
}

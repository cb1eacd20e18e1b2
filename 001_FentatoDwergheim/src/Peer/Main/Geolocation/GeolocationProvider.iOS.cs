using System;
using Fentato.Dwergheim.Models;
using CoreLocation;

namespace Fentato.Dwergheim.Peer.Main.Geolocation
{
    /// <summary>
    /// Keeps CoreLocation types at this boundary so the rest of the game works only with
    /// Geoposition.
    /// </summary>
    public static class GeopositionExtensions
    {
        /// <summary>
        /// Convert platform specific CLLocation to Geoposition.
        /// </summary>
        /// <param name="clLocation">CLLocation object.</param>
        /// <returns>Geoposition object.</returns>
        internal static Geoposition FromClLocation (CLLocation clLocation)
        {
            // Only latitude and longitude are copied; altitude, accuracy and timestamp are
            // dropped.
            return new Geoposition (
                clLocation.Coordinate.Latitude,
                clLocation.Coordinate.Longitude);
        }
    }
}

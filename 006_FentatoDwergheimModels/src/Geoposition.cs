namespace Fentato.Dwergheim.Models
{
    using System.Globalization;

    /// <summary>
    /// A place on Earth in degrees.
    /// </summary>
    public class Geoposition
    {
        public double Latitude { get; }
        public double Longitude { get; }

        public Geoposition(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        /// <summary>
        /// True when both values are numbers in their ranges.
        /// </summary>
        public bool IsValid => Latitude >= -90 && Latitude <= 90 && Longitude >= -180 && Longitude <= 180;

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0:0.0000},{1:0.0000}", Latitude, Longitude);
    }
}

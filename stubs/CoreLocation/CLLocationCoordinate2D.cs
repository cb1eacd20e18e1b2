// Stand-in for the phone platform's CoreLocation (not the platform library): a latitude and
// longitude in degrees.
namespace CoreLocation
{
    public struct CLLocationCoordinate2D
    {
        public double Latitude;
        public double Longitude;

        public CLLocationCoordinate2D(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }
    }
}

// Stand-in for the phone platform's CoreLocation (not the platform library): a location fix with
// its coordinate.
namespace CoreLocation
{
    public class CLLocation
    {
        public CLLocation(double latitude, double longitude)
        {
            Coordinate = new CLLocationCoordinate2D(latitude, longitude);
        }

        public CLLocationCoordinate2D Coordinate { get; }
    }
}

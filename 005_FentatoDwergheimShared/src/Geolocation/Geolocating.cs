/*
 * Location-service contract. Access is requested asynchronously, and positions come from one-off
 * async queries or from PositionChanged events. Status shifts arrive through StatusChanged until
 * StopUpdatingLocation is called.
 */
using Fentato.Dwergheim.Models;
using System;
using System.Threading.Tasks;

namespace Fentato.Dwergheim.Shared.Geolocation
{
    /// <summary>
    /// Both type parameters are contravariant. A handler declared with object as its sender can
    /// therefore subscribe to an event typed with Geolocating.
    /// </summary>
    public delegate void TypedEventHandler<in TSender, in TResult>(TSender sender, TResult args);

    public enum GeolocationAccessStatus
    {
        /// <summary>
        /// Unspecified is 0, so it is the default value of an unassigned field of this type.
        /// </summary>
        Unspecified = 0,
        Allowed = 1,
        Denied = 2,
    }

    public enum PositionStatus
    {
        /// <summary>
        /// Ready is 0, so an unassigned PositionStatus field reads as Ready.
        /// </summary>
        Ready = 0,
        Initializing = 1,
        NoData = 2,
        Disabled = 3,
        NotInitialized = 4,
        NotAvailable = 5,
        /// <summary>
        /// Failed shares the value 2 with NoData, so the two cannot both be case labels in one
        /// switch.
        /// </summary>
        Failed = NoData
    }


    public interface Geolocating
    {
        event TypedEventHandler<Geolocating, Geoposition> PositionChanged;
        event TypedEventHandler<Geolocating, PositionStatus> StatusChanged;

        PositionStatus LocationStatus { get; }
        Geoposition LastKnownPosition { get; }
        uint DesiredAccuracyInMeters { get; set; }

        Task<GeolocationAccessStatus> RequestAccessAsync();
        Task<Geoposition> GetGeopositionAsync();
        Task<Geoposition> GetGeopositionAsync(TimeSpan maximumAge, TimeSpan timeout);
        void StopUpdatingLocation();
    }
}

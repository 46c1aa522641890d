/*
 * Result containers for geofence enumeration: group nodes and geofence items.
 */
namespace AutoGRAPHService
{
    public class REnumGeofences
    {
        public RGroupItem[] Groups { get; set; }

        public RGeofenceItem[] Items { get; set; }
    }

    public class RGeofenceItem : RGroupItem
    {
    }
}

namespace AutoGRAPHMaps
{
    /// <summary>
    /// Decides when a geofence gets a looked-up name; Always may be slow because of geocoding.
    /// </summary>
    public enum GeoFenceNameStatus
    {
        /// <summary>
        /// всегда (М.б. долгим из-за GoogleGeocoder)
        /// </summary>
        Always , 
        /// <summary>
        /// если точка уже размещена на карте
        /// </summary>
        IfPlaced, 
        /// <summary>
        /// никогда (фенс будет называться по имени свойства)
        /// </summary>
        Never
    }
}

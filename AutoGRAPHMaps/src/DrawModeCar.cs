namespace AutoGRAPHMaps
{
    /// <summary>
    /// Internal, unlike the other option lists, so public members cannot expose it.
    /// </summary>
    enum DrawModeCar 
    { 
        /// <summary>
        /// Отображать транспортное средство
        /// </summary>
        Vehicle,
        /// <summary>
        /// Отображать только треки
        /// </summary>
        Track 
    }
}

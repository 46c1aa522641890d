/*
 * Shared numeric constants for angle conversion, Earth distance and integer coordinate scaling.
 */
namespace AddressBaseImpl
{
    sealed class GeoConstants
    { // класс с константами
        internal const double Epsilon = 0.000001;
        /// <summary>
        /// DegToRad is pi/180 and RadToDeg is 180/pi; QuarterPi is pi/4.
        /// </summary>
        internal const double DegToRad = 0.017453292519943295d;
        internal const double RadToDeg = 57.29577951308232;
        internal const double QuarterPi = 0.7853981633974483;
        /// <summary>
        /// Close to the Earth's mean radius in metres.
        /// </summary>
        internal const double EarthRadius = 6371023d;
        /// <summary>
        /// 2^30, that is 1073741824.
        /// </summary>
        internal const int MaxCoordinate = 0x40000000;
        internal const double ProjectionScale = 5965232.355555556d;
        internal const double ProjectionOffset = 341782637.7882158d;
    }
}

namespace AddressBaseImpl
{
    class CoordinateBounds
    {
        /// <summary>
        /// Starts as an empty box: the first point compared replaces both the minimum and maximum.
        /// </summary>
        internal int MinX = int.MaxValue; // минимальное X
        internal int MaxX = int.MinValue; // максимальное X
        internal int MinY = int.MaxValue; // минимальное Y
        internal int MaxY = int.MinValue; // максимальное Y
    }
}

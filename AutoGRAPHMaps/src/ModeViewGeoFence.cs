namespace AutoGRAPHMaps
{
    /// <summary>
    /// Group and GroupAndInsides both depend on GeozoneNameGroup being set; Vehicle depends on
    /// VehicleIdStr being non-empty.
    /// </summary>
    public enum ModeViewGeoFence
    {
        /// <summary>
        /// Отображать только группу геозон с именем GeozoneNameGroup
        /// </summary>
        Group,
        /// <summary>
        /// Все
        /// </summary>
        All,
        /// <summary>
        /// Отображать только геозоны у которых свойство VehicleIdStr не пустое
        /// </summary>
        Vehicle,
        /// <summary>
        /// Отображать группу геозон с именем GeozoneNameGroup и объекты внутри этой группы
        /// </summary>
        GroupAndInsides 
    }
}

namespace AutoGRAPHMaps
{
    /// <summary>
    /// Влияет на визуальное представление транспортных средств
    /// </summary>
    public enum ModeViewVehicle
    {
        /// <summary>
        /// Отображать только транспортные средства в группе VehicleGroupName
        /// </summary>
        GroupOnly, 
        /// <summary>
        /// Отображать только группу транспортных средств VehicleGroupName и все транспортные средства
        /// содержащиеся во всех геозонах в которых не пустое поле GeozoneNameGroup, 
        /// если свойство этих ТС FractalGroupName равно VehicleGroupName (список отображаемых ТС можно пересоздать при измении 
        /// территории средствами Connect (т.е. изменить номер EventsId))
        /// </summary>
        GroupAndInsides,
        /// <summary>
        /// Все
        /// </summary>
        All
    }
}

namespace AutoGRAPHMaps
{
    /// <summary>
    /// Делегат для события инициализации карты
    /// </summary>
    internal delegate void InvalidateMap();
}

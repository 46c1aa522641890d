namespace AutoGRAPHMaps
{
    /// <summary>
    /// Для обработки событий которые могут перевести форму в одно из возможных состояний:
    /// 1. IsClear = false -маршрут расчитан успешно, distance - расстояние
    /// 2. IsClear = true - маршрут не расчитан error/warning - обрабатывается кодом, handled
    /// 3. IsClear = true, попытка создать маршрут между двумя точками, между которыми не удалось найти маршрут, 
    /// но маршрут обязателен - форму с сообщением откртывать не нужно (обрабатывается в коде)
    /// </summary>
    internal delegate void UpdateRouteInfo(bool IsCalculated, double distance);
}

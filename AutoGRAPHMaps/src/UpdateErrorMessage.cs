namespace AutoGRAPHMaps
{
    /// <summary>
    /// Сужантивает ошибку в объекте DGeoSite.Connector. Обработка может быть реализована подписчиком.
    /// </summary>
    /// <param name="IsClear">Удалить подписчиков на событие</param>
    internal delegate void UpdateErrorMessage(string message, bool IsVisible, bool IsClear);
}

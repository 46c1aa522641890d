namespace AddressBaseZalteza2
{
    /// <summary>
    /// Тип поиска
    /// Если не удалось определить нужный уровень поиска, то он сбрасывается до уровня City
    /// </summary>
    public enum TypeFindLevel : int
    {
        City = 0,
        Street = 1,
        House = 2
    }
    /// <summary>
    /// Интерфейс базы адресов
    /// </summary>
    public interface IAddressBase
    {
        /// <summary>
        /// Поиск адреса по имени города, улицы, дома
        /// </summary>
        /// <param name="City">Название города</param>
        /// <param name="Street">Название улицы</param>
        /// <param name="House">Название дома</param>
        /// <returns>Результат поиска</returns>
        ResultFindAddress SearchAddressByName(string City, string Street, string House);
        /// <summary>
        /// Поиск адреса по имени района, города, улицы, дома
        /// </summary>
        /// <param name="City">Название города</param>
        /// <param name="Region">Название области</param>
        /// <param name="Street">Название улицы</param>
        /// <param name="House">Название дома</param>
        /// <returns>Результат поиска</returns>
        ResultFindAddress SearchAddressByName(string City, string Region, string Street, string House);
        /// <summary>
        /// Поиск адреса по имени конкретного города, улицы, дома
        /// </summary>
        /// <param name="selectCityAddress">Результат выбора конкретного города при конфликтах в названии</param>
        /// <param name="Street">Название улицы</param>
        /// <param name="House">Название дома</param>
        /// <returns>Результат поиска</returns>
        ResultFindAddress SearchAddressByName(SelectCityAddress selectCityAddress, string Street, string House);
        /// <summary>
        /// Поиск адреса по местоположению
        /// </summary>
        /// <param name="Latitude">Широта</param>
        /// <param name="Longitude">Долгота</param>
        /// <param name="IsQuadtree">Поиск адреса через QuadTree (если true), через GroupBase (если false)</param>
        /// <param name="MinDist">Радиус поиска</param>
        /// <returns>Результат поиска</returns>
        ResultFindAddress SearchAddressByLocation(double Latitude, double Longitude, bool IsQuadtree, ref double MinDist);
        /// <summary>
        /// Поиск адреса по местоположению
        /// </summary>
        /// <param name="settingsFindAddress">Настройки поиска</param>
        /// <param name="Latitude">Широта</param>
        /// <param name="Longitude">Долгота</param>
        /// <param name="MinDist">Радиус поиска</param>
        /// <returns>Результат поиска</returns>
        ResultFindAddress SearchAddressByLocation(SettingsFindAddress settingsFindAddress, double Latitude, double Longitude, ref double MinDist);
        /// <summary>
        /// Поиск адреса по местоположению
        /// </summary>
        /// <param name="Latitude">Широта</param>
        /// <param name="Longitude">Долгота</param>
        /// <param name="MinDist">Радиус поиска</param>
        /// <returns>Результат поиска</returns>
        ResultFindAddress SearchAddressByLocation(double Latitude, double Longitude, ref double MinDist);
        /// <summary>
        /// Поиск адреса по индексу
        /// При поиске по местоположению, при большом радиусе, может происходить чрезмерное количество конфликтов в адресах.
        /// Этот метод позволяет сразу получить индекс найденного адреса
        /// </summary>
        /// <param name="settingsFindAddress">Настройки поиска</param>
        /// <param name="Latitude">Широта</param>
        /// <param name="Longitude">Долгота</param>
        /// <param name="MinDist">Радиус поиска</param>
        /// <returns>Индекс возвращаемого адреса</returns>
        int SearchAddressByLocationIndex(SettingsFindAddress settingsFindAddress, double Latitude, double Longitude, ref double MinDist);
        /// <summary>
        /// Получить адрес по индексу
        /// </summary>
        /// <param name="settingsFindAddress">Настройки поиска</param>
        /// <param name="index">Индекс адреса</param>
        /// <returns>результат</returns>
        ResultFindAddress GetAddressByIndex(SettingsFindAddress settingsFindAddress, int index);
        /// <summary>
        /// Получить строку с адресом по индексу
        /// </summary>
        /// <param name="settingsFindAddress">Настройки поиска</param>
        /// <param name="index">Индекс адреса</param>
        /// <returns>результат</returns>
        string GetAddressByIndexToString(SettingsFindAddress settingsFindAddress, int index);
        /// <summary>
        /// Получить строку с адресом по индексу
        /// </summary>
        /// <param name="index">Индекс адреса</param>
        /// <returns>результат</returns>
        string GetAddressByIndexToString(int index);
        /// <summary>
        /// Получить настройки поиска
        /// </summary>
        /// <param name="IsCache">Включить кэширование</param>
        /// <returns></returns>
        SettingsFindAddress GetSettingsFindAddress(bool IsCache);
        /// <summary>
        /// Путь до базы данных адресов
        /// </summary>
        string PathAddressBaseFile
        {
            get;
        }
        /// <summary>
        /// Количество адресов в базе
        /// </summary>
        int TotalNumberAddresses
        {
            get;
        }
    }
    /// <summary>
    /// Интерфейс API библиотеки поиска адресов по местоположению GPS
    /// </summary>
    public interface IAddressBaseCollection
    {
        /// <summary>
        /// Radius is passed by value here, with the distance and base index returned through out
        /// parameters.
        /// </summary>
        int SearchAddressByLocationIndex(SettingsFindAddressCollection settingsFindAddressCollection, double Latitude, double Longitude, double Radius, out double Dist, out int IndexBase);
        /// <summary>
        /// Получает объект настроек для поиска почтовых адресов
        /// </summary>
        /// <param name="IsCache">Включить кэширование в объекте</param>
        /// <returns>Настройки</returns>
        SettingsFindAddressCollection GetSettingsFindAddressCollection(bool IsCache);
        /// <summary>
        /// Получить строку с адресом по индексу и индексу базы в контейнере
        /// </summary>
        /// <param name="index">Индекс адреса</param>
        /// <param name="indexBase">Индекс базы</param>
        /// <returns>результат</returns>
        string GetAddressByIndexToString(int index, int indexBase);
        /// <summary>
        /// Получить строку с адресом по индексу
        /// </summary>
        /// <param name="settingsFindAddressCollection">Настройки</param>
        /// <param name="index">Индекс адреса</param>
        /// <param name="indexBase">Индекс базы</param>
        /// <returns>результат</returns>
        string GetAddressByIndexToString(SettingsFindAddressCollection settingsFindAddressCollection, int index, int indexBase);
        /// <summary>
        /// Поиск почтового адреса по местоположению
        /// </summary>
        /// <param name="Latitude">Широта</param>
        /// <param name="Longitude">Долгота</param>
        /// <param name="Radius">Радиус</param>
        /// <returns>Найденный результат</returns>
        ResultFindAddress SearchAddressByLocation(double Latitude, double Longitude, ref double Radius);
        /// <summary>
        /// Поиск почтового адреса по местоположению с кэшированием
        /// </summary>
        /// <param name="settingsFindAddressCollection">Настройки</param>
        /// <param name="Latitude">Широта</param>
        /// <param name="Longitude">Долгота</param>
        /// <param name="Radius">Радиус</param>
        /// <returns>Найденный результат</returns>
        ResultFindAddress SearchAddressByLocation(SettingsFindAddressCollection settingsFindAddressCollection, double Latitude, double Longitude, double Radius, out double Dist, out int IndexBase);
        /// <summary>
        /// Получить результат
        /// </summary>
        /// <param name="settingsFindAddressCollection">Настройки</param>
        /// <param name="index">Индекс адреса</param>
        /// <param name="indexBase">Индекс базы</param>
        /// <returns>Результат</returns>
        ResultFindAddress GetAddressByIndex(SettingsFindAddressCollection settingsFindAddressCollection, int index, int indexBase);
    }
}

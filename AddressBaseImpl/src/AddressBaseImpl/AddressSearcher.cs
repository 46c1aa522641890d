using System;
using System.Collections.Generic;
using AddressBaseZalteza2;
namespace AddressBaseImpl
{
    /// <summary>
    /// Класс для поиска почтовых адресов
    /// </summary>
    internal sealed partial class AddressSearcher : IAddressBase
    {
        // Класс выполняет поиск почтового адреса в следующей структуре:
        // 1. Группы городов
        // 2. Сам город в котором находится улица
        // 3. Улица
        // 4. Дом(а)

        internal const int DefaultBlockSize = 101;
        /// <summary>
        /// Parallel arrays, presumably indexed alike; keep Offsets, Lengths and Flags the same
        /// length when filling them.
        /// </summary>
        internal int[] Offsets;
        internal int[] Lengths;
        internal int[] Flags;
        internal List<LocalityInfo> Cities; // список городов
        /// <summary>
        /// Used only when SearchAddressByLocation is called with IsQuadtree true;
        /// TotalNumberAddresses also reads it directly.
        /// </summary>
        internal AddressIndex QuadTree; // дерево QTree
        internal int SourceId;

        // конструктор
        internal AddressSearcher(int TotalAddr)
        {
            // The constructor stores the count as SourceId and leaves Cities and QuadTree unset,
            // so searches return null until they are filled.
            SourceId = TotalAddr;
        }
        /// <summary>
        /// Поиск почтового адреса по названию города, улицы, дому
        /// </summary>
        /// <param name="City">Название города</param>
        /// <param name="Street">Название улицы</param>
        /// <param name="House">Номер дома</param>
        /// <returns>Найденный результат</returns>
        public ResultFindAddress SearchAddressByName(string City, string Street, string House)
        { // City - город
          // Street - улица
          // House - номер дома
            if (Cities != null)
            { // есть группа городов
                // An empty list gives the same null result as a missing one.
                if (Cities.Count > 0)
                {
                    // City selection runs only when there is more than one city; a single city is
                    // used whatever City holds.
                    if (Cities.Count > 1)
                    { // в группе более одного города
                        // SelectCity either settles on one city or leaves City null and returns
                        // the candidates for the caller to choose from.
                        CityMatch ctr = SelectCity(City);
                        LocalityInfo tam = ctr.City;
                        if (tam != null)
                        { // если город найден, то поиск улицы при условии что город единственный (в других число совпадений не допустимо)
                            // With a single match the result comes from that city's street and
                            // house search, not a city-level result.
                            return new ResultFindAddress(tam.FindAddress(Street, House));
                        }
                        else
                        {
                            // вернем массив городов, чтобы или уточнить один город из более одного, или выполнить поиск улицы, дома в более одного города
                            return new ResultFindAddress(ctr);
                        }
                    }
                    else
                    { // в группе один город
                        // With one city the City argument is ignored.
                        return new ResultFindAddress(Cities[0].FindAddress(Street, House));
                    }
                }
            }
            // Null means no city data is loaded, not "address not found".
            return null;
        }
        /// <summary>
        /// Поиск почтового адреса по названию города, области, улицы, дому
        /// </summary>
        /// <param name="City">Название города</param>
        /// <param name="Region">Название области</param>
        /// <param name="Street">Название улицы</param>
        /// <param name="House">Номер дома</param>
        /// <returns>Найденный результат</returns>
        public ResultFindAddress SearchAddressByName(string City, string Region, string Street, string House)
        {
            if (Cities != null)
            { // есть группа городов
                if (Cities.Count > 0)
                {
                    if (Cities.Count > 1)
                    { // в группе более одного города
                        // Same flow as the three-argument overload, but Region is also passed to
                        // SelectCity to help tell same-named cities apart.
                        CityMatch ctr = SelectCity(City, Region);
                        LocalityInfo tam = ctr.City;
                        if (tam != null)
                        { // город найден
                            return new ResultFindAddress(tam.FindAddress(Street, House));
                        }
                        else
                        { // вернем массив городов
                            return new ResultFindAddress(ctr);
                        }
                    }
                    else
                    { // в группе один город
                        // With one city both City and Region are ignored.
                        return new ResultFindAddress(Cities[0].FindAddress(Street, House));
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Поиск почтового адреса в выбранном городе по названию улицы, дому
        /// </summary>
        /// <param name="selectCityAddress">Выбранный город</param>
        /// <param name="Street">Название улицы</param>
        /// <param name="House">Номер дома</param>
        /// <returns>Найденный результат</returns>
        public ResultFindAddress SearchAddressByName(SelectCityAddress selectCityAddress, string Street, string House)
        {
            // Takes the city chosen from an earlier conflict result, so name matching is skipped
            // entirely.
            if (selectCityAddress != null)
            {
                LocalityInfo tam = selectCityAddress.Locality;
                // A null Locality returns null rather than throwing.
                if (tam != null)
                {
                    return new ResultFindAddress(tam.FindAddress(Street, House));
                }
            }
            return null;
        }
        /// <summary>
        /// Поиск почтового адреса по расстоянию (определяемому с помощью GPS)
        /// </summary>
        /// <param name="Latitude">Широта</param>
        /// <param name="Longitude">Долгота</param>
        /// <param name="IsQuadtree">Поиск почтового адреса осуществлять ли в Quadtree (квадродерево)</param>
        /// <param name="MinDist">Радиус поиска</param>
        /// <returns>Результат</returns>
        public ResultFindAddress SearchAddressByLocation(double Latitude, double Longitude, bool IsQuadtree, ref double MinDist)
        { // широта, долгота, выполнять ли поиск в quad tree
            // Cities must be non-empty even on the quadtree path, because the city index of the
            // hit is resolved against this list.
            if (Cities != null)
            {
                if (Cities.Count > 0)
                {
                    NearestMatch rhfl;
                    if (IsQuadtree)
                    { // поиск ближайшего объекта в QTree
                        // MinDist is passed by ref, so the caller's value is both the search
                        // radius going in and whatever the search writes back.
                        rhfl = QuadTree.FindNearest(Latitude, Longitude, ref MinDist);
                    }
                    else
                    {
                        // Without the quadtree, only the first city is searched, whatever the
                        // coordinates.
                        rhfl = Cities[0].FindAddress(Latitude, Longitude, ref MinDist);
                    }

                    if (rhfl != null)
                    { // найден результат
                        string Region = string.Empty;
                        string City = string.Empty;
                        // LocalityIndex ties the found point to a city; if it is negative or out
                        // of range, Region and City stay empty instead of throwing.
                        int idx = rhfl.Node.LocalityIndex;
                        if (Cities != null && idx > -1)
                        {
                            if (idx < Cities.Count)
                            {
                                LocalityInfo rhf = Cities[idx];
                                // Region is filled from Name and City from Code, the same mapping
                                // SelectCityAddress and ResultFindAddress use.
                                Region = rhf.Name;
                                City = rhf.Code;
                            }
                        }
                        return new ResultFindAddress(rhfl, Region, City);
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// не реализовано
        /// </summary>
        public ResultFindAddress SearchAddressByLocation(SettingsFindAddress settingsFindAddress, double Latitude, double Longitude, ref double MinDist)
        {
            return null;
        }
        /// <summary>
        /// не реализовано
        /// </summary>
        public ResultFindAddress SearchAddressByLocation(double Latitude, double Longitude, ref double MinDist)
        {
            return null;
        }
        /// <summary>
        /// не реализовано
        /// </summary>
        public int SearchAddressByLocationIndex(SettingsFindAddress settingsFindAddress, double Latitude, double Longitude, ref double MinDist)
        {
            return -1;
        }
        /// <summary>
        /// не реализовано
        /// </summary>
        public ResultFindAddress GetAddressByIndex(SettingsFindAddress settingsFindAddress, int index)
        {
            return null;
        }
        /// <summary>
        /// не реализовано
        /// </summary>
        public string GetAddressByIndexToString(SettingsFindAddress settingsFindAddress, int index)
        {
            return string.Empty;
        }
        /// <summary>
        /// не реализовано
        /// </summary>
        public string GetAddressByIndexToString(int index)
        {
            return string.Empty;
        }
        /// <summary>
        /// не реализовано
        /// </summary>
        public SettingsFindAddress GetSettingsFindAddress(bool IsCache)
        {
            return null;
        }
        /// <summary>
        /// не реализовано
        /// </summary>
        public string PathAddressBaseFile
        {
            get
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Общее количество адресов в QTree
        /// </summary>
        public int TotalNumberAddresses
        {
            get
            {
                // Throws NullReferenceException if QuadTree was never assigned.
                return QuadTree.TotalCount; // общее количество почтовых адресов
            }
        }
    }
}

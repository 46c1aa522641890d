using System;
using System.Collections.Generic;
namespace AddressBaseZalteza2
{
    /// <summary>
    /// Класс результата поиска
    /// </summary>
    public class ResultFindAddress
    {
        internal List<AddressBaseImpl.AddressPoint> Houses; // список домов
        public double Lat; // широта улицы / дома
        public double Lng; // долгота улицы / дома
        public TypeFindLevel typeFindLevel;
        public string Street; // название улицы
        public string House; // данные о доме
        public string City; // название города
        public string Region;
        internal List<AddressBaseImpl.LocalityInfo> Cities;
        /// <summary>
        /// Builds a city-level result; when no single city was found, the candidates in Cities
        /// drive GetStringArray and SetCity.
        /// </summary>
        internal ResultFindAddress(AddressBaseImpl.CityMatch ctr)
        {
            Street = House = string.Empty;
            if (ctr.City != null)
            {
                City = ctr.City.Code;
                Region = ctr.City.Name;
            }
            else
            {
                City = Region = string.Empty;
            }
            Houses = null;
            Cities = ctr.CityList;
            typeFindLevel = TypeFindLevel.City;
            Lat = Lng = 0;
        }
        internal ResultFindAddress(AddressBaseImpl.NearestMatch qtrfl)
        {
            if (qtrfl.Node != null)
            {
                Street = qtrfl.Node.Street;
                House = qtrfl.Node.House;
            }
            else
            { // не найдено ничего,
              // может не быть улицы, т.е. искомый результат только город (в qtrfl может быть только Lat, Lng)
                Street = House = string.Empty;
            }
            City = Region = string.Empty;
            Houses = qtrfl.HouseList;
            Cities = null;
            // A null Node means only coordinates were found, so the level drops to Street;
            // otherwise it is House.
            typeFindLevel = (qtrfl.Node == null ? TypeFindLevel.Street : TypeFindLevel.House);
            Lat = qtrfl.Latitude;
            Lng = qtrfl.Longitude;
        }
        internal ResultFindAddress(AddressBaseImpl.NearestMatch qtrfl, string region, string city)
        {
            if (qtrfl.Node != null)
            {
                Street = qtrfl.Node.Street;
                House = qtrfl.Node.House;
            }
            else
            { // не найдено ничего,
              // может не быть улицы, т.е. искомый результат только город (в qtrfl может быть только Lat, Lng)
                Street = House = string.Empty;
            }
            // Unlike the two-argument overload, city and region come from the caller instead of
            // staying empty.
            City = city;
            Region = region;
            Houses = qtrfl.HouseList;
            Cities = null;
            typeFindLevel = (qtrfl.Node == null ? TypeFindLevel.Street : TypeFindLevel.House);
            Lat = qtrfl.Latitude;
            Lng = qtrfl.Longitude;
        }
        internal ResultFindAddress(string street, string house, string city, string region, double lat, double lng)
        {
            Street = street;
            House = house;
            City = city;
            Region = region;
            Houses = null;
            Cities = null;
            typeFindLevel = TypeFindLevel.House;
            Lat = lat;
            Lng = lng;
        }
        /// <summary>
        /// получить массив строк в случае конфликта
        /// </summary>
        /// <returns></returns>
        public string[] GetStringArray()
        {
            string[] ss;
            // For a City-level result this reads Cities, otherwise Houses; a result built from a
            // single address has no Houses and gives an empty array.
            if (typeFindLevel == TypeFindLevel.City)
            { // City
                ss = new string[Cities.Count];
                for (int i = 0; i < Cities.Count; i++)
                {
                    ss[i] = Cities[i].ToString();
                }
            }
            else
            { // House
                ss = new string[Houses == null ? 0 : Houses.Count];
                for (int i = 0; i < ss.Length; i++)
                {
                    ss[i] = Houses[i].ToString();
                }
            }
            return ss;
        }
        public override String ToString()
        { // возвращает результат в виде строки
            // Only House-level results have text; City and Street levels give an empty string.
            if (typeFindLevel == TypeFindLevel.House)
            {
                // Coordinates use six decimal places, for example 55.751244.
                return Street + "; " + House + "; " + City + "; " + Region + "  " + Lat.ToString("F06") + " - " + Lng.ToString("F06");
            }
            else
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Выбор одного из города при конфликтах в названиях города
        /// </summary>
        /// <param name="idx">индекс выбранного города</param>
        /// <returns></returns>
        public SelectCityAddress SetCity(int idx)
        { // выбор одного из города
            if (Cities != null)
            {
                // Indexes at or beyond Count return null; Cities is null on location results, so
                // those also return null.
                if (idx < Cities.Count)
                {
                    return new SelectCityAddress(Cities[idx]);
                }
            }
            return null;
        }
    }
}

/*
 * Result of choosing a city by name: the single matched city, or null when the name is ambiguous,
 * plus the candidate list.
 */
using System.Collections.Generic;
namespace AddressBaseImpl
{
    class CityMatch
    {
        internal LocalityInfo City; // найденный город
        internal List<LocalityInfo> CityList; // массив городов, >= 1
        internal CityMatch(LocalityInfo city, List<LocalityInfo> cities)
        {
            City = city;
            CityList = cities;
        }
    }
}

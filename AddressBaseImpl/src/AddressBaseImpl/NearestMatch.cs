using System.Collections.Generic;
namespace AddressBaseImpl
{
    class NearestMatch
    { // класс результата QTree
        /// <summary>
        /// Null when only a position was found; result constructors then leave Street and House
        /// empty.
        /// </summary>
        internal AddressPoint Node; // объект базы почтовых адресов
        internal List<AddressPoint> HouseList; // список объектов базы почтовых адресов
        internal double Latitude;
        internal double Longitude;
        /// <summary>
        /// Whoever creates a match supplies the coordinates, which are copied into the result as
        /// Lat and Lng.
        /// </summary>
        internal NearestMatch(AddressPoint n, List<AddressPoint> ls, double Lat, double Lng)
        {
            Node = n;
            HouseList = ls;
            Latitude = Lat;
            Longitude = Lng;
        }
    }
}

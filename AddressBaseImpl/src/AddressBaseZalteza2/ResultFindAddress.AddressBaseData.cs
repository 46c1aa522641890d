/*
 * Carries a search answer at one of three levels. At city level it keeps the candidate CityGroups
 * for SetCity. Street and house levels keep the cluster's records and coordinates, while direct
 * house answers carry only names and degrees. GetStringArray and ToString present whichever level
 * was set.
 */
using System.Collections.Generic;
using AddressBaseData;

namespace AddressBaseZalteza2
{
    public class ResultFindAddress
    {
        internal List<AddressRecord> Streets;
        public double Lat;
        public double Lng;
        public TypeFindLevel typeFindLevel;
        public string Street;
        public string House;
        public string City;
        public string Region;
        internal List<CityGroup> Cities;

        /// <summary>
        /// Street and House stay empty; Cities takes the group's items so GetStringArray and
        /// SetCity can list and pick candidates.
        /// </summary>
        internal ResultFindAddress(NodeGroup group)
        {
            Street = House = string.Empty;
            if (group.Owner != null)
            {
                City = group.Owner.CityName;
                Region = group.Owner.RegionName;
            }
            else
            {
                City = Region = string.Empty;
            }
            Streets = null;
            Cities = group.Items;
            typeFindLevel = TypeFindLevel.City;
            Lat = 0;
            Lng = 0;
        }

        /// <summary>
        /// An anchor record makes this a house-level answer with that record's street and house;
        /// without one it is street level. Lat takes CenterX and Lng takes CenterY.
        /// </summary>
        internal ResultFindAddress(AddressCluster cluster)
        {
            if (cluster.Anchor != null)
            {
                Street = cluster.Anchor.Street;
                House = cluster.Anchor.House;
            }
            else
            {
                Street = House = string.Empty;
            }
            City = Region = string.Empty;
            Streets = cluster.Members;
            Cities = null;
            typeFindLevel = cluster.Anchor != null ? TypeFindLevel.House : TypeFindLevel.Street;
            Lat = cluster.CenterX;
            Lng = cluster.CenterY;
        }

        /// <summary>
        /// Same as the cluster constructor, except that city and region are supplied by the caller.
        /// </summary>
        internal ResultFindAddress(AddressCluster cluster, string city, string region)
        {
            if (cluster.Anchor != null)
            {
                Street = cluster.Anchor.Street;
                House = cluster.Anchor.House;
            }
            else
            {
                Street = House = string.Empty;
            }
            City = city;
            Region = region;
            Streets = cluster.Members;
            Cities = null;
            typeFindLevel = cluster.Anchor != null ? TypeFindLevel.House : TypeFindLevel.Street;
            Lat = cluster.CenterX;
            Lng = cluster.CenterY;
        }

        internal ResultFindAddress(string street, string house, string city, string region, double lat, double lng)
        {
            Street = street;
            House = house;
            City = city;
            Region = region;
            Streets = null;
            Cities = null;
            typeFindLevel = TypeFindLevel.House;
            Lat = lat;
            Lng = lng;
        }

        /// <summary>
        /// At city level this lists one string per candidate group; other levels list the records,
        /// and a null Streets gives an empty array.
        /// </summary>
        public string[] GetStringArray()
        {
            string[] result;
            if (typeFindLevel == TypeFindLevel.City)
            {
                result = new string[Cities.Count];
                for (int i = 0; i < Cities.Count; i++)
                {
                    result[i] = Cities[i].ToString();
                }
            }
            else
            {
                result = new string[Streets == null ? 0 : Streets.Count];
                for (int i = 0; i < result.Length; i++)
                {
                    result[i] = Streets[i].ToString();
                }
            }
            return result;
        }

        public override string ToString()
        {
            // Only house-level answers produce text: the fields are joined by resource separators
            // and the coordinates are formatted with resource string 321. Other levels give an
            // empty string.
            if (typeFindLevel == TypeFindLevel.House)
            {
                return string.Concat(new string[]
                {
                    Street, ResourceLoader.GetString(280),
                    House, ResourceLoader.GetString(280),
                    City, ResourceLoader.GetString(280),
                    Region, ResourceLoader.GetString(306),
                    Lat.ToString(ResourceLoader.GetString(321)), ResourceLoader.GetString(326),
                    Lng.ToString(ResourceLoader.GetString(321))
                });
            }
            return string.Empty;
        }

        /// <summary>
        /// idx is a position in the array GetStringArray returned at city level. Outside that list,
        /// or at other levels where Cities is null, the result is null.
        /// </summary>
        public SelectCityAddress SetCity(int idx)
        {
            if (Cities != null && idx >= 0 && idx < Cities.Count)
            {
                return new SelectCityAddress(Cities[idx]);
            }
            return null;
        }
    }
}

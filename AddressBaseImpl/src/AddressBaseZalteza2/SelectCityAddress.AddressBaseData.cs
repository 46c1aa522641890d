/*
 * Wraps a chosen CityGroup so a name search can be narrowed to that city; City and Region are
 * copied from the group when it is wrapped.
 */
using AddressBaseData;

namespace AddressBaseZalteza2
{
    public class SelectCityAddress
    {
        internal CityGroup Group;
        public string City;
        public string Region;
        internal SelectCityAddress(CityGroup group)
        {
            Group = group;
            City = group.CityName;
            Region = group.RegionName;
        }
        public override string ToString()
        {
            return Group.ToString();
        }
    }
}

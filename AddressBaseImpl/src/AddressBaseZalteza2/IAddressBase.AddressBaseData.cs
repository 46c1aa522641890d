/*
 * Declares the address lookup contract: searches by city, region, street and house text or by a
 * city selection, searches by latitude and longitude that report a distance through a ref
 * argument, and lookups of a stored address by integer index.
 */
namespace AddressBaseZalteza2
{
    using System.IO;
    using AddressBaseData;

    public interface IAddressBase
    {
        ResultFindAddress SearchAddressByName(string City, string Street, string House);
        ResultFindAddress SearchAddressByName(string City, string Region, string Street, string House);
        ResultFindAddress SearchAddressByName(SelectCityAddress selectCityAddress, string Street, string House);
        /// <summary>
        /// MinDist is passed by ref, so the implementation can write a distance back to the caller.
        /// </summary>
        ResultFindAddress SearchAddressByLocation(double Latitude, double Longitude, bool IsQuadtree, ref double MinDist);
        ResultFindAddress SearchAddressByLocation(SettingsFindAddress settingsFindAddress, double Latitude, double Longitude, ref double MinDist);
        int SearchAddressByLocationIndex(SettingsFindAddress settingsFindAddress, double Latitude, double Longitude, ref double MinDist);
        ResultFindAddress GetAddressByIndex(SettingsFindAddress settingsFindAddress, int index);
        string GetAddressByIndex(int index);

        string PathAddressBaseFile { get; }
        SettingsFindAddress GetSettingsFindAddress(Stream stream, bool IsCache);
        int TotalNumberAddresses { get; }
    }

    /// <summary>
    /// Names the three lookup levels, from City (0) through Street (1) to House (2).
    /// </summary>
    public enum TypeFindLevel
    {
        City,
        Street,
        House
    }
}

/*
 * Holds address data loaded from CSV text in memory and answers lookups on it. CityGroup carries
 * one city's name pair and its address records, and can also be read from a binary stream at a
 * given offset. CsvAddressBase keeps the list of groups and a TreeLoader spatial index, both
 * filled in by the loader. Name searches either pick a city group and search streets and houses
 * inside it, or return the candidate groups. Location searches use either the tree or the first
 * group, then map the match back to its group for the city and region names.
 */
using System;
using System.Collections.Generic;

using System.Text;
using System.IO;

namespace AddressBaseData
{
    partial class CityGroup
    {
        internal string CityName;
        internal string RegionName;
        internal int[] NameIndexes;
        internal int[] StreetRecordOffsets;
        internal int[] HouseRecordOffsets;
        internal int[] HouseNumberOffsets;
        private double MinX, MinY, MaxX, MaxY;
        internal List<AddressRecord> Streets;
        internal int StreetIndex = -1, HouseIndex = -1, DataOffset = -1, BlockLength = -1;
        /// <summary>
        /// Skips 16 bytes after pos, reads an int32 block length and then that many bytes into buf.
        /// It parses two strings from the block, each an int16 byte count followed by UTF-16 bytes:
        /// a count of 10 gives 5 characters and moves the next count to offset 12. buf must be able
        /// to hold BlockLength bytes. Anything after the two names is not parsed here.
        /// </summary>
        internal CityGroup(Stream fs, byte[] buf, int pos)
        {
            
            DataOffset = pos;
            fs.Position = pos + 16;
            int rread = fs.Read(buf, 0, 4);
            BlockLength = BitConverter.ToInt32(buf, 0);
            fs.Read(buf, 0, BlockLength);
            int index = 0;
            short len = BitConverter.ToInt16(buf, index);
            index += 2;
            CityName = System.Text.Encoding.Unicode.GetString(buf, index, len);
            index += len;
            int len1 = BitConverter.ToInt16(buf, index);
            index += 2;
            RegionName = System.Text.Encoding.Unicode.GetString(buf, index, len1);
        }
        internal CityGroup(string ds,string dd,List<AddressRecord> a1)
        {
            CityName = ds;
            RegionName = dd;
            Streets = a1;
        }
        public override string ToString()
        {
            // An empty CityName shows resource string 285 alone; otherwise the name and the region
            // are joined by resource string 280.
            return string.IsNullOrEmpty(CityName) ? ResourceLoader.GetString(285) : (CityName + ResourceLoader.GetString(280)+ RegionName);
        }
    }
    sealed partial class CsvAddressBase : AddressBaseZalteza2.IAddressBase
    {
        internal const int BufferSize = 101;
        internal int[] CityIndexes = null;
        internal int[] StreetIndexes = null;
        internal int[] HouseIndexes = null;
        internal List<CityGroup> Cities = null;
        internal TreeLoader Index = null;
        internal int AddressCount = 0;
        /// <summary>
        /// The loader passes in the longest name length it measured while parsing the CSV, taken
        /// from LoadResult.AddressCount.
        /// </summary>
        internal CsvAddressBase(int addressCount)
        {
            AddressCount = addressCount;
        }
        /// <summary>
        /// With one group, the City argument is not used and the search goes straight into that
        /// group. With several groups, SearchCity picks a NodeGroup; street and house are searched
        /// only when that group has an Owner, and otherwise the result lists the candidate groups.
        /// A null or empty Cities gives null.
        /// </summary>
        public AddressBaseZalteza2.ResultFindAddress SearchAddressByName(string City, string Street, string House)
        {
            if (Cities != null && Cities.Count > 0)
            {
                if (Cities.Count > 1)
                {
                    NodeGroup cs = SearchCity(City);
                    CityGroup cscreate = cs.Owner;
                    if (cscreate != null)
                    {
                        return new AddressBaseZalteza2.ResultFindAddress(cscreate.SearchAddress(Street, House));
                    }
                    else
                    {
                        return new AddressBaseZalteza2.ResultFindAddress(cs);
                    }
                }
                else
                {
                    return new AddressBaseZalteza2.ResultFindAddress(Cities[0].SearchAddress(Street, House));
                }
            }
            return null;
        }

        public AddressBaseZalteza2.ResultFindAddress SearchAddressByName(string City, string Region, string Street, string House)
        {
            if (Cities != null && Cities.Count > 0)
            {
                if (Cities.Count > 1)
                {

                    // Follows the same flow as the three-argument overload, with Region also
                    // passed to SearchCity.
                    NodeGroup cs = SearchCity(City, Region);
                    CityGroup cscreate = cs.Owner;
                    if (cscreate != null)
                    {
                        return new AddressBaseZalteza2.ResultFindAddress(cscreate.SearchAddress(Street, House));
                    }
                    else
                    {
                        return new AddressBaseZalteza2.ResultFindAddress(cs);
                    }
                }
                else
                {
                    return new AddressBaseZalteza2.ResultFindAddress(Cities[0].SearchAddress(Street, House));
                }
            }
            return null;
        }

        /// <summary>
        /// Used after ResultFindAddress.SetCity: the chosen group is searched directly and city
        /// matching is skipped.
        /// </summary>
        public AddressBaseZalteza2.ResultFindAddress SearchAddressByName(AddressBaseZalteza2.SelectCityAddress selectCityAddress, string Street, string House)
        {
            if (selectCityAddress != null)
            {
                CityGroup cscreate = selectCityAddress.Group;
                if (cscreate != null)
                {
                    return new AddressBaseZalteza2.ResultFindAddress(cscreate.SearchAddress(Street, House));
                }
            }
            return null;
        }

        public AddressBaseZalteza2.ResultFindAddress SearchAddressByLocation(double Latitude, double Longitude, bool IsQuadtree, ref double MinDist)
        {
            if (Cities != null && Cities.Count > 0)
            {
                AddressCluster lres;
                // IsQuadtree selects the TreeLoader index over all records; otherwise only the
                // first group is scanned. MinDist is passed by reference to whichever search runs.
                if (IsQuadtree)
                {
                    lres = Index.FindNearest(Latitude, Longitude, ref MinDist);
                }
                else
                {
                    lres = Cities[0].SearchLocation(Latitude, Longitude, ref MinDist);
                }

                if (lres != null)
                {
                    string City, Region;
                    City = string.Empty;
                    Region = string.Empty;
                    // Anchor.Id is treated as a position in Cities; a value outside the list, such
                    // as -1, leaves city and region empty.
                    int Ind = lres.Anchor.Id;
                    if (Cities != null && Ind > -1 && Ind < Cities.Count)
                    {
                        CityGroup cs = Cities[Ind];
                        City = cs.CityName;
                        Region = cs.RegionName;
                    }

                    return new AddressBaseZalteza2.ResultFindAddress(lres, City, Region);
                }
            }
            return null;
        }

        public AddressBaseZalteza2.ResultFindAddress SearchAddressByLocation(AddressBaseZalteza2.SettingsFindAddress settingsFindAddress, double Latitude, double Longitude, ref double MinDist)
        {
            return null;
        }

        public int SearchAddressByLocationIndex(AddressBaseZalteza2.SettingsFindAddress settingsFindAddress, double Latitude, double Longitude, ref double MinDist)
        {
            return -1;
        }

        public AddressBaseZalteza2.ResultFindAddress GetAddressByIndex(AddressBaseZalteza2.SettingsFindAddress settingsFindAddress, int index)
        {
            return null;
        }

        public string GetAddressByIndex(int index)
        {
            return string.Empty;
        }

        public AddressBaseZalteza2.SettingsFindAddress GetSettingsFindAddress(Stream stream, bool IsCache)
        {
            return null;
        }

        public string PathAddressBaseFile
        {
            get { return string.Empty; }
        }

        public int TotalNumberAddresses
        {
            // Counts the entries in the TreeLoader index, so Index must be set before this is
            // read.
            get { return Index.Count; }
        }
    }
}

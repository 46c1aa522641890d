/*
 * Serves lookups from a binary address file. The constructor reads a fixed header, the per-city
 * offset tables and the spatial index, then closes the file. Name searches and
 * GetAddressByIndex(int) reopen the file by path on each call, while location and index lookups
 * read through the stream held in a caller-supplied SettingsFindAddress. An address is located by
 * a byte offset inside the block that starts at AddressDataOffset: SearchAddressByLocationIndex
 * returns such an offset and GetAddressByIndex decodes the record found there. City and region
 * names come from city records reached through StreetOffsets.
 */
using System;
using System.IO;

namespace AddressBaseData
{
    sealed partial class FileAddressBase : AddressBaseZalteza2.IAddressBase
    {
        internal string FilePath = string.Empty;
        internal TreeLoader Index = null;
        internal byte FormatVersion = 0;
        /// <summary>
        /// Byte offsets of city records, relative to StreetDataOffset, indexed by the city number
        /// stored in each address record. Each city record has the layout read by the CityGroup
        /// stream constructor.
        /// </summary>
        internal int[] StreetOffsets = null;
        /// <summary>
        /// Filled from the block that directly follows the StreetOffsets table and sized to match
        /// it; more than one entry selects the multi-city name search.
        /// </summary>
        internal int[] HouseOffsets = null;
        internal int StreetDataOffset = -1;
        internal int RecordOffset = -1;
        internal int AddressDataOffset = -1;
        internal int AddressDataLength = -1;
        /// <summary>
        /// MaxNameLength sizes every work buffer as twice its value plus 30 bytes; for example, 40
        /// gives 110.
        /// </summary>
        internal int MaxNameLength = 0, ExtraCount = 0;
        internal FileAddressBase(string fnbase)
        {
            FilePath = fnbase;
            // 101 bytes cover the header, since the last int32 field read below ends at offset 61.
            int len = 101;
            byte[] buf = new byte[len];
            using (FileStream fs = new FileStream(fnbase, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                int readlen = fs.Read(buf, 0, buf.Length);
                FormatVersion = buf[0];
                int numberrecords = BitConverter.ToInt32(buf, 1);
                int startindexoffsetaddresperevent = BitConverter.ToInt32(buf, 9);

                int startindexrawdata = BitConverter.ToInt32(buf, 13);
                int startindexoffaddresses = BitConverter.ToInt32(buf, 17);
                int lenoffaddresses = BitConverter.ToInt32(buf, 21);
                StreetDataOffset = BitConverter.ToInt32(buf, 33);
                RecordOffset = BitConverter.ToInt32(buf, 37);
                AddressDataOffset = BitConverter.ToInt32(buf, 41);
                AddressDataLength = BitConverter.ToInt32(buf, 45);
                ExtraCount = BitConverter.ToInt32(buf, 49);
                int startindexquadtree = BitConverter.ToInt32(buf, 53);
                MaxNameLength = BitConverter.ToInt32(buf, 57);
                // A non-positive length leaves both offset tables null, which sends name searches
                // down the single-city path.
                if (lenoffaddresses > 0)
                {
                    // The table must start inside the file and fit before its end; otherwise the
                    // stream is closed and InvalidDataException is thrown.
                    if (startindexoffaddresses < 0 || lenoffaddresses > fs.Length - startindexoffaddresses)
                    {
                        fs.Close();
                        throw new InvalidDataException();
                    }
                    byte[] bufoffsetaddress = new byte[lenoffaddresses];
                    fs.Position = startindexoffaddresses;
                    fs.Read(bufoffsetaddress, 0, bufoffsetaddress.Length);
                    // Each entry is an int32, so 400 bytes yield 100 offsets; a length not
                    // divisible by 4 drops the trailing bytes.
                    StreetOffsets = new int[lenoffaddresses >> 2];
                    for (int i = 0, pos = 0; i < StreetOffsets.Length; i++)
                    {
                        StreetOffsets[i] = BitConverter.ToInt32(bufoffsetaddress, pos);
                        pos += 4;
                    }
                    // There is no seek here: the second table is read from where the first one
                    // ended, using the same byte length.
                    fs.Read(bufoffsetaddress, 0, bufoffsetaddress.Length);
                    HouseOffsets = new int[StreetOffsets.Length];
                    for (int i = 0, pos = 0; i < HouseOffsets.Length; i++)
                    {
                        HouseOffsets[i] = BitConverter.ToInt32(bufoffsetaddress, pos);
                        pos += 4;
                    }
                    bufoffsetaddress = null;
                }
                // The stream is closed right after this call, so TreeLoader has to take everything
                // it needs from the file while it is being constructed.
                Index = new TreeLoader(fs, startindexquadtree, numberrecords, startindexoffsetaddresperevent, startindexrawdata, AddressDataOffset);

                fs.Close();
            }

        }

        public AddressBaseZalteza2.ResultFindAddress SearchAddressByName(string City, string Street, string House)
        {
            return null;
        }

        public AddressBaseZalteza2.ResultFindAddress SearchAddressByName(string City, string Region, string Street, string House)
        {
            // More than one offset entry means there are several cities, so a city match comes
            // first. Otherwise the single city record at StreetDataOffset is read and searched,
            // and the result carries no city or region names.
            if (HouseOffsets != null && HouseOffsets.Length > 1)
            {
                FileStream fs = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                byte[] buf = new byte[MaxNameLength+MaxNameLength + 30];
                NodeGroup cs = SearchCity(fs, buf, City, Region);
                CityGroup cscreate = cs.Owner;
                // When the NodeGroup has no Owner, the result lists its candidate groups for
                // ResultFindAddress.SetCity instead of searching streets.
                if (cscreate != null)
                {
                    AddressCluster r = cscreate.SearchAddress(fs, AddressDataOffset, buf, Street, House);
                    fs.Close();
                    fs = null;
                    return new AddressBaseZalteza2.ResultFindAddress(r, cscreate.CityName, cscreate.RegionName);
                }
                else
                {
                    fs.Close();
                    fs = null;
                    return new AddressBaseZalteza2.ResultFindAddress(cs);
                }
            }
            else
            {
                FileStream fs = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                byte[] buf = new byte[MaxNameLength+MaxNameLength + 30];
                CityGroup datacity = new CityGroup(fs, buf, StreetDataOffset);
                datacity.LoadIndexes(fs);
                AddressCluster r = datacity.SearchAddress(fs, AddressDataOffset, buf, Street, House);
                fs.Close();
                fs = null;
                return new AddressBaseZalteza2.ResultFindAddress(r);
            }
        }

        /// <summary>
        /// Searches a group chosen through ResultFindAddress.SetCity and reopens the file for the
        /// length of the search; a null selection or a null group gives null.
        /// </summary>
        public AddressBaseZalteza2.ResultFindAddress SearchAddressByName(AddressBaseZalteza2.SelectCityAddress selectCityAddress, string Street, string House)
        {
            if (selectCityAddress != null)
            {
                CityGroup cscreate = selectCityAddress.Group;
                if (cscreate != null)
                {
                    FileStream fs = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                    byte[] buf = new byte[MaxNameLength+MaxNameLength + 30];
                    AddressCluster r = cscreate.SearchAddress(fs, AddressDataOffset, buf, Street, House);
                    fs.Close();
                    fs = null;
                    return new AddressBaseZalteza2.ResultFindAddress(r, cscreate.CityName, cscreate.RegionName);
                }
            }
            return null;
        }

        public AddressBaseZalteza2.ResultFindAddress SearchAddressByLocation(double Latitude, double Longitude, bool IsQuadtree, ref double MinDist)
        {
            return null;
        }

        /// <summary>
        /// Results are cached per SettingsFindAddress: repeating the last coordinates returns the
        /// stored result and distance, whatever MinDist is passed. Otherwise the tree yields a
        /// nearest record, which is kept only if its distance from the query is within MinDist.
        /// MinDist then shrinks to that distance, and the record's details and city names are read
        /// through the caller's stream. LastLatitude and LastLongitude are shared with
        /// SearchAddressByLocationIndex, which returns its own cached value on a match.
        /// </summary>
        public AddressBaseZalteza2.ResultFindAddress SearchAddressByLocation(AddressBaseZalteza2.SettingsFindAddress settingsFindAddress, double Latitude, double Longitude, ref double MinDist)
        {
            if (settingsFindAddress.LastLatitude == Latitude && settingsFindAddress.LastLongitude == Longitude)
            {
                MinDist = settingsFindAddress.LastMinDist;
                return settingsFindAddress.LastResult;
            }
            AddressRecord r = Index.FindNearest(settingsFindAddress, Latitude, Longitude, ref MinDist);
            settingsFindAddress.LastLatitude = Latitude;
            settingsFindAddress.LastLongitude = Longitude;
            AddressBaseZalteza2.ResultFindAddress ResultFind = null;

            if (r != null)
            {
                double x = 0, y = 0;
                // Converts the record's stored X and Y into degrees; y is compared against the
                // query latitude and x against the longitude.
                GeoConstants.ToDegrees(r.X, r.Y, ref y, ref x);
                double dist = GeoConstants.Distance(Latitude, Longitude, y, x);

                if (dist <= MinDist)
                {
                    MinDist = dist;
                    byte[] bufbld = settingsFindAddress.Buffer;
                    // Starts 12 bytes past the record's start at SearchIndex and reads LeafIndex -
                    // 12 bytes for ReadDetails; that length must fit in Buffer.
                    settingsFindAddress.DataStream.Position = r.SearchIndex + AddressDataOffset + 12L;
                    int leng = r.LeafIndex - 12;
                    settingsFindAddress.DataStream.Read(bufbld, 0, leng);
                    r.ReadDetails(bufbld);
                    string city = string.Empty;
                    string region = string.Empty;
                    // r.Id is the city number; a value out of range leaves city and region empty.
                    int noff = r.Id;
                    if (StreetOffsets != null && noff > -1 && noff < StreetOffsets.Length)
                    {
                        int off = StreetOffsets[noff];
                        settingsFindAddress.DataStream.Position = StreetDataOffset + off + 16;
                        // Buffer is reused for the city record. ReadDetails has already parsed the
                        // detail bytes, so these reads must stay after it.
                        byte[] bufcs = settingsFindAddress.Buffer;
                        int k = settingsFindAddress.DataStream.Read(bufcs, 0, 4);
                        int kk = BitConverter.ToInt32(bufcs, 0);
                        // The names are parsed only when all four length bytes were read and the
                        // block length fits in Buffer; for example, kk of 120 with a 110-byte
                        // buffer skips them.
                        if (k == 4 && kk >= 0 && kk <= bufcs.Length)
                        {
                            int kl = settingsFindAddress.DataStream.Read(bufcs, 0, kk);
                            int u = 0;
                            short l = BitConverter.ToInt16(bufcs, u);
                            u += 2;
                            city = System.Text.Encoding.Unicode.GetString(bufcs, u, l);
                            u += l;
                            l = BitConverter.ToInt16(bufcs, u);
                            u += 2;
                            region = System.Text.Encoding.Unicode.GetString(bufcs, u, l);
                        }
                    }
                    ResultFind = new AddressBaseZalteza2.ResultFindAddress(r.Street, r.House, city, region, y, x);
                }
            }
            // A null result is cached too, so the same coordinates keep returning null until
            // different ones are queried.
            settingsFindAddress.LastMinDist = MinDist;
            settingsFindAddress.LastResult = ResultFind;
            return ResultFind;
        }

        /// <summary>
        /// Uses the same nearest search and cache as SearchAddressByLocation, but returns the
        /// record's SearchIndex, a byte offset inside the address block. It returns -1 when nothing
        /// lies within MinDist. The returned value is meant to be passed to GetAddressByIndex.
        /// </summary>
        public int SearchAddressByLocationIndex(AddressBaseZalteza2.SettingsFindAddress settingsFindAddress, double Latitude, double Longitude, ref double MinDist)
        {
            if (settingsFindAddress.LastLatitude == Latitude && settingsFindAddress.LastLongitude == Longitude)
            {
                MinDist = settingsFindAddress.LastMinDist;
                return settingsFindAddress.LastIndex;
            }
            AddressRecord r = Index.FindNearest(settingsFindAddress, Latitude, Longitude, ref MinDist);
            settingsFindAddress.LastLatitude = Latitude;
            settingsFindAddress.LastLongitude = Longitude;
            int index = -1;
            if (r != null)
            {
                double x = 0, y = 0;
                GeoConstants.ToDegrees(r.X, r.Y, ref y, ref x);
                double dist = GeoConstants.Distance(Latitude, Longitude, y, x);
                if (dist <= MinDist)
                {
                    MinDist = dist;
                    index = r.SearchIndex;
                }
            }

            settingsFindAddress.LastMinDist = MinDist;
            settingsFindAddress.LastIndex = index;
            return index;
        }

        /// <summary>
        /// index is a byte offset into the address block and is checked against AddressDataLength.
        /// The record starts with a 16-byte header of four int32 values: total length, two raw
        /// coordinates and a city number. The rest holds two strings, each an int16 byte count
        /// followed by UTF-16 bytes. For a total of 40, 24 bytes follow: 2+10 for a 5-character
        /// string and 2+10 for the next. Any exception while reading yields null.
        /// </summary>
        public AddressBaseZalteza2.ResultFindAddress GetAddressByIndex(AddressBaseZalteza2.SettingsFindAddress settingsFindAddress, int index)
        {
            Stream fs = settingsFindAddress != null ? settingsFindAddress.DataStream : null;
            if (fs != null && index > -1 && index < AddressDataLength)
                try
                {
                    double x = 0, y = 0;
                    byte[] buff = settingsFindAddress.Buffer;
                    fs.Position = index + AddressDataOffset;
                    int k = fs.Read(buff, 0, 16);
                    int res = BitConverter.ToInt32(buff, 0);
                    int yd = BitConverter.ToInt32(buff, 4);
                    int xd = BitConverter.ToInt32(buff, 8);
                    int street = BitConverter.ToInt32(buff, 12);
                    GeoConstants.ToDegrees(yd, xd, ref y, ref x);
                    string CityObjectAddress = string.Empty;
                    string StreetObjectAddress = string.Empty;
                    res -= 16;
                    fs.Read(buff, 0, res);
                    res = 0;
                    short leng = BitConverter.ToInt16(buff, res);
                    res += 2;
                    CityObjectAddress = System.Text.Encoding.Unicode.GetString(buff, res, leng);
                    res += leng;
                    leng = BitConverter.ToInt16(buff, res);
                    res += 2;
                    StreetObjectAddress = System.Text.Encoding.Unicode.GetString(buff, res, leng);
                    string StreetAddress, HouseAddress;
                    StreetAddress = string.Empty;
                    HouseAddress = string.Empty;
                    // street holds the city number read from the header; the record it points to
                    // has the same layout as in SearchAddressByLocation.
                    if (StreetOffsets != null && street > -1 && street < StreetOffsets.Length)
                    {
                        int off = StreetOffsets[street];
                        settingsFindAddress.DataStream.Position = StreetDataOffset + off + 16;
                        byte[] bufcs = settingsFindAddress.Buffer;
                        k = settingsFindAddress.DataStream.Read(bufcs, 0, 4);
                        int kk = BitConverter.ToInt32(bufcs, 0);
                        int kl = settingsFindAddress.DataStream.Read(bufcs, 0, kk);
                        int u = 0;
                        short l = BitConverter.ToInt16(bufcs, u);
                        u += 2;
                        StreetAddress = System.Text.Encoding.Unicode.GetString(bufcs, u, l);
                        u += l;
                        l = BitConverter.ToInt16(bufcs, u);
                        u += 2;
                        HouseAddress = System.Text.Encoding.Unicode.GetString(bufcs, u, l);
                    }
                    // The city record's two strings go into the third and fourth constructor
                    // arguments, so they become City and Region, while the address record's own
                    // strings become Street and House.
                    return new AddressBaseZalteza2.ResultFindAddress(CityObjectAddress, StreetObjectAddress, StreetAddress, HouseAddress, y, x);
                }
                catch
                {
                }
            return null;
        }

        /// <summary>
        /// Opens the file and a non-caching SettingsFindAddress for a single lookup, then formats
        /// the result with one of three resource templates.
        /// </summary>
        public string GetAddressByIndex(int index)
        {
            if (index > -1 && index < AddressDataLength)
            {
                FileStream fss = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                AddressBaseZalteza2.SettingsFindAddress sfa = new AddressBaseZalteza2.SettingsFindAddress(fss, false, MaxNameLength);
                AddressBaseZalteza2.ResultFindAddress rf = GetAddressByIndex(sfa, index);
                fss.Close();
                fss = null;
                if(rf!=null)
                {
                    // City equal to Street with no House selects template 1, with City and Region.
                    // No House selects template 18, with Street, City and Region. Otherwise
                    // template 45 takes all four fields.
                    if (rf.City == rf.Street && rf.House.Length == 0)
                        return string.Format(ResourceLoader.GetString(1), rf.City, rf.Region);
                    if (rf.House.Length == 0)
                        return string.Format(ResourceLoader.GetString(18), rf.Street, rf.City, rf.Region);
                    return string.Format(ResourceLoader.GetString(45), rf.Street, rf.House, rf.City, rf.Region);
                }

            }
            return string.Empty;
        }

        /// <summary>
        /// The stream passed in is not closed here; all later lookups with the returned settings
        /// read through it, and its buffer is sized from MaxNameLength.
        /// </summary>
        public AddressBaseZalteza2.SettingsFindAddress GetSettingsFindAddress(Stream stream, bool IsCache)
        {
            return new AddressBaseZalteza2.SettingsFindAddress(stream, IsCache, MaxNameLength);
        }

        public string PathAddressBaseFile
        {
            get { return FilePath; }
        }

        public int TotalNumberAddresses
        {
            get { return Index.Count; }
        }
    }
}

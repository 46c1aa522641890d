/*
 * Builds address bases from CSV text, or opens binary files. A single CSV file yields one unnamed
 * group holding all its records. A directory yields one group per CSV file, named from the file
 * name, with every record also added to one combined spatial index. Both paths strip configured
 * street-name prefixes, track the longest string seen, and hand the groups, the index and that
 * length to a new CsvAddressBase. The Save variants then write that base to a file.
 */
using System;
using System.Collections.Generic;
namespace AddressBaseZalteza2
{
    public static class BaseLoader
    {
        /// <summary>
        /// Each of these resource strings is removed from a street name wherever it occurs, not
        /// only at its start.
        /// </summary>
        static string[] StreetPrefixes = new string[] { AddressBaseData.ResourceLoader.GetString(110), AddressBaseData.ResourceLoader.GetString(125), AddressBaseData.ResourceLoader.GetString(142), AddressBaseData.ResourceLoader.GetString(157), AddressBaseData.ResourceLoader.GetString(174),
            AddressBaseData.ResourceLoader.GetString(185), AddressBaseData.ResourceLoader.GetString(196),AddressBaseData.ResourceLoader.GetString(205),AddressBaseData.ResourceLoader.GetString(214),AddressBaseData.ResourceLoader.GetString(221),AddressBaseData.ResourceLoader.GetString(228),
            AddressBaseData.ResourceLoader.GetString(237), AddressBaseData.ResourceLoader.GetString(244), AddressBaseData.ResourceLoader.GetString(251), AddressBaseData.ResourceLoader.GetString(258),AddressBaseData.ResourceLoader.GetString(263),AddressBaseData.ResourceLoader.GetString(268),AddressBaseData.ResourceLoader.GetString(275)};

        public static IAddressBase LoadCSVFile(string path)
        { 
            var res = LoadCSVF(path);
            AddressBaseData.CsvAddressBase cs = new AddressBaseData.CsvAddressBase(res.AddressCount);
            cs.Cities = res.Cities;
            cs.Index = res.Index;
            return cs;
        }

        /// <summary>
        /// Unlike LoadCSVFile, this calls BuildIndex on the base after loading the directory.
        /// </summary>
        public static IAddressBase LoadCSVDir(string path)
        {
            var res= LoadCSVD(path);
            AddressBaseData.CsvAddressBase cs = new AddressBaseData.CsvAddressBase(res.AddressCount);
            cs.Cities = res.Cities;
            cs.Index = res.Index;
            cs.BuildIndex();
            return cs;
        }
        public static void LoadCSVDirAndSave(string pathDir)
        {
            var res = LoadCSVD(pathDir);
            AddressBaseData.CsvAddressBase cs = new AddressBaseData.CsvAddressBase(res.AddressCount);
            cs.Cities = res.Cities;
            cs.Index = res.Index;
            cs.BuildIndex();
            GC.Collect();
            // The output name is appended to pathDir exactly as given, so pathDir needs its own
            // trailing separator for the file to land inside the directory.
            using (System.IO.FileStream fs = new System.IO.FileStream(pathDir + AddressBaseData.ResourceLoader.GetString(82), System.IO.FileMode.Create))
                cs.Save(fs);
        }
        static LoadResult LoadCSVD(string path)
        {
            List<AddressBaseData.CityGroup> ReferenceByAllCS = new List<AddressBaseData.CityGroup>();
            AddressBaseData.TreeLoader qtree = null;
            int maxlen = 0;
            try
            {
                System.IO.DirectoryInfo dirInfo = new System.IO.DirectoryInfo(path);
                // Files are matched with resource pattern 93, and each file with at least one
                // valid line becomes one group.
                System.IO.FileInfo[] fileCSVObjectInfo = dirInfo.GetFiles(AddressBaseData.ResourceLoader.GetString(93));
                if (fileCSVObjectInfo != null)
                {
                    AddressBaseData.Extent chgvnsk = new AddressBaseData.Extent();
                    List<AddressBaseData.AddressRecord> AddressItemsAll = new List<AddressBaseData.AddressRecord>();
                    for (int c = 0; c < fileCSVObjectInfo.Length; c++)
                    {
                        System.IO.FileInfo fi = fileCSVObjectInfo[c];
                        string fileName = fi.Name;

                        fileName = System.IO.Path.GetFileNameWithoutExtension(fileName);
                        // The name splits at the first underscore: '12_Town' gives code '12' and
                        // name 'Town'. With no underscore, indSpace becomes 0 after the increment,
                        // so code and name are both the whole file name.
                        int indSpace = fileName.IndexOf('_');
                        string CodeCity = indSpace < 0 ? fileName : fileName.Substring(0, indSpace);
                        if (maxlen < CodeCity.Length) maxlen = CodeCity.Length;
                        indSpace++;
                        string CityName = fileName.Substring(indSpace, fileName.Length - indSpace).Replace(AddressBaseData.ResourceLoader.GetString(104), AddressBaseData.ResourceLoader.GetString(107));
                        if (maxlen < CityName.Length) maxlen = CityName.Length;
                        // pos is the number of groups so far, which equals the list position this
                        // file's group takes below, so record ids match positions in Cities. Files
                        // with no valid lines add no group and use up no position.
                        List<AddressBaseData.AddressRecord> ads = LoadCSVF(fi.FullName, chgvnsk, ReferenceByAllCS.Count, ref maxlen);
                        if (ads.Count > 0)
                        {
                            AddressItemsAll.AddRange(ads);
                            // The code part becomes the group's CityName and the name part becomes
                            // its RegionName.
                            AddressBaseData.CityGroup cccc = new AddressBaseData.CityGroup(CodeCity, CityName, ads);
                            cccc.Build();
                            ReferenceByAllCS.Add(cccc);
                        }
                        fileCSVObjectInfo[c] = null;
                        fi = null;
                    }
                    // NodeIndex numbers the records in the combined order of all files, before the
                    // tree is built over them and the shared extent.
                    for (int c = 0; c < AddressItemsAll.Count; c++) AddressItemsAll[c].NodeIndex = c;
                    qtree = new AddressBaseData.TreeLoader(AddressItemsAll, chgvnsk);
                }
            }
            catch
            {
                throw;
            }
            return new LoadResult(ReferenceByAllCS, qtree, maxlen);
        }
        /// <summary>
        /// Reads one CSV file in code page 1251, one record per line in the form street;house;x;y,
        /// with further columns ignored. A line is skipped when the street is empty after prefix
        /// removal, when fewer than four columns exist, or when either coordinate fails to parse.
        /// Every accepted record grows the extent cb, gets pos as its id and may raise maxlen.
        /// </summary>
        static List<AddressBaseData.AddressRecord> LoadCSVF(string path, AddressBaseData.Extent cb, int pos,ref int maxlen)
        {
            double xd, yd;
            List<AddressBaseData.AddressRecord> advaddress = new List<AddressBaseData.AddressRecord>();
            using (System.IO.FileStream fst = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            using (System.IO.StreamReader sr = new System.IO.StreamReader(fst,System.Text.Encoding.GetEncoding(1251)))
            {
                string str = sr.ReadLine();
                while (str != null)
                {
                    string[] csvsplit = str.Split(';');
                    string streetname = csvsplit[0];
                    for(int cl = 0; cl < StreetPrefixes.Length; cl++)
                    {
                        streetname = streetname.Replace(StreetPrefixes[cl], string.Empty).Trim();
                    }
                    // NumberStyles.Number with the invariant culture takes a dot as the decimal
                    // point and commas as group separators, so '37,5' parses as 375.
                    if (!string.IsNullOrEmpty(streetname) && csvsplit.Length > 3 && double.TryParse(csvsplit[2], System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out  xd) &&
                        double.TryParse(csvsplit[3], System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out yd))
                    {
                        if (maxlen < streetname.Length) maxlen = streetname.Length;
                        string housenumber = csvsplit[1];
                        if (maxlen < housenumber.Length) maxlen = housenumber.Length;
                        // Column 3 is passed before column 2, so the constructor receives y and
                        // then x.
                        AddressBaseData.AddressRecord ad = new AddressBaseData.AddressRecord(pos, streetname, housenumber, yd, xd);
                        ad.ExtendExtent(cb);
                        advaddress.Add(ad);
                    }
                    str = sr.ReadLine();
                }
            }
            return advaddress;
        }
        /// <summary>
        /// A single file gives one group with empty names and an id of -1 on every record. Its
        /// name, street and house indexes are built here, since LoadCSVFile does not call
        /// BuildIndex.
        /// </summary>
        static LoadResult LoadCSVF(string path)
        {
            List<AddressBaseData.CityGroup> ReferenceByAllCS = new List<AddressBaseData.CityGroup>();
            AddressBaseData.TreeLoader qtree = null;
            int maxlen = 0;
            try
            {

                AddressBaseData.Extent chgvnsk = new AddressBaseData.Extent();
                List<AddressBaseData.AddressRecord> AddressItemsAll = LoadCSVF(path, chgvnsk, -1,ref maxlen);
                for (int i = 0; i < AddressItemsAll.Count; i++) AddressItemsAll[i].NodeIndex = i;
                qtree = new AddressBaseData.TreeLoader(AddressItemsAll, chgvnsk);
                AddressBaseData.CityGroup cccc = new AddressBaseData.CityGroup(string.Empty,string.Empty, AddressItemsAll);
                cccc.Build();
                cccc.BuildNameIndex();
                cccc.BuildStreetIndex();
                cccc.BuildHouseIndex();
                ReferenceByAllCS.Add(cccc);
            }
            catch
            {
                throw;
            }
            return new LoadResult(ReferenceByAllCS, qtree, maxlen);
        }
        /// <summary>
        /// The FileAddressBase constructor reads the header, the offset tables and the tree, and
        /// the file is closed before this returns.
        /// </summary>
        public static IAddressBase LoadBaseZalteza2(string path)
        {
            AddressBaseData.FileAddressBase ca = new AddressBaseData.FileAddressBase(path);
            return ca;
        }
        public static void LoadCSVFileAndSave(string path)
        {
            var res = LoadCSVF(path);
            AddressBaseData.CsvAddressBase cs = new AddressBaseData.CsvAddressBase(res.AddressCount);
            cs.Cities = res.Cities;
            cs.Index = res.Index;
            // The output path is the input path with its extension replaced by resource string 82.
            using (System.IO.FileStream fs = new System.IO.FileStream(System.IO.Path.ChangeExtension(path, AddressBaseData.ResourceLoader.GetString(82)), System.IO.FileMode.Create))
                cs.Save(fs);
        }
        /// <summary>
        /// The third field receives the longest string length counted while parsing, which callers
        /// pass on as CsvAddressBase's count.
        /// </summary>
        class LoadResult
        {
            internal List<AddressBaseData.CityGroup> Cities;
            internal AddressBaseData.TreeLoader Index;
            internal int AddressCount;
            internal LoadResult(List<AddressBaseData.CityGroup> cities, AddressBaseData.TreeLoader index, int addressCount)
            {
                Cities = cities;
                Index = index;
                AddressCount = addressCount;
            }
        }
    }
}

using System;

namespace AddressBaseZalteza2
{
	/// <summary>
	/// Предоставляет статические методы для создания адресной базы
	/// </summary>
	public static class BaseLoader
	{
        /// <summary>
        /// Массив слов, которые должены быть удалены из названий улиц
        /// </summary>
        private static String[] removedWords =
        {
            AddressBaseImpl.EmbeddedResources.GetString(117), AddressBaseImpl.EmbeddedResources.GetString(132), AddressBaseImpl.EmbeddedResources.GetString(149), AddressBaseImpl.EmbeddedResources.GetString(164), AddressBaseImpl.EmbeddedResources.GetString(181), AddressBaseImpl.EmbeddedResources.GetString(192), AddressBaseImpl.EmbeddedResources.GetString(203),
            AddressBaseImpl.EmbeddedResources.GetString(212), AddressBaseImpl.EmbeddedResources.GetString(221), AddressBaseImpl.EmbeddedResources.GetString(228), AddressBaseImpl.EmbeddedResources.GetString(235), AddressBaseImpl.EmbeddedResources.GetString(244), AddressBaseImpl.EmbeddedResources.GetString(251), AddressBaseImpl.EmbeddedResources.GetString(258),
            AddressBaseImpl.EmbeddedResources.GetString(265), AddressBaseImpl.EmbeddedResources.GetString(270), AddressBaseImpl.EmbeddedResources.GetString(275), AddressBaseImpl.EmbeddedResources.GetString(282)
        };

		/// <summary>
		/// Загружает CSV файл
		/// </summary>
		/// <param name="path">Полный путь к загружаемому файлу, включая расширение</param>
		public static IAddressBase LoadCSVFile(String path)
		{
			// The file is opened for reading with the default share mode and read as Windows-1251 text.
			LoadResult result;
			using (System.IO.FileStream fileStream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read))
			using (System.IO.StreamReader streamReader = new System.IO.StreamReader(fileStream, System.Text.Encoding.GetEncoding(1251)))
				result = _LoadCSVFile(streamReader, System.IO.Path.GetFileNameWithoutExtension(path));
			// A null result means parsing threw inside _LoadCSVFile; the method then returns null
			// instead of a base.
			if (result != null)
			{
                AddressBaseImpl.AddressSearcher searcher = new AddressBaseImpl.AddressSearcher(result.MaxLength);
				searcher.Cities = result.Localities;
				searcher.QuadTree = result.Index;
				searcher.Build();
				return searcher;
			}
			return null;
		}

		/// <summary>
		/// Загружает CSV файлы из каталога
		/// </summary>
		/// <param name="path">Путь к каталогу с загружаемыми файлами, включая последний "\"</param>
		public static IAddressBase LoadCSVDir(String path)
		{
            // _LoadCSVDir passes its errors on to the caller, so the searcher is never built from a
            // part of the folder, and never null.
            LoadResult result = _LoadCSVDir(path);
            AddressBaseImpl.AddressSearcher searcher = new AddressBaseImpl.AddressSearcher(result.MaxLength);
			searcher.Cities = result.Localities;
			searcher.QuadTree = result.Index;
			searcher.Build();
			return searcher;
		}

		/// <summary>
		/// Загружает CSV файлы из каталога и сохраняет структуру в формате ZALTEZA2 таблиц
		/// </summary>
		/// <param name="pathDir">Путь к каталогу с загружаемыми файлами, включая последний "\"</param>
		public static void LoadCSVDirAndSave(String pathDir)
		{
            LoadResult result = _LoadCSVDir(pathDir);
            AddressBaseImpl.AddressSearcher searcher = new AddressBaseImpl.AddressSearcher(result.MaxLength);
            searcher.Cities = result.Localities;
            searcher.QuadTree = result.Index;
            searcher.Build();
            // The full collection is forced after building, before the output file is opened and
            // saved.
            System.GC.Collect();
            // The output goes into the same folder under a fixed name, so pathDir must end with a
            // separator; FileMode.Create overwrites an existing file.
            using (System.IO.FileStream fp = new System.IO.FileStream((pathDir + AddressBaseImpl.EmbeddedResources.GetString(89)), System.IO.FileMode.Create))
                searcher.Save(fp);
		}

		/// <summary>
		/// Загружает CSV файлы из каталога
		/// </summary>
		/// <param name="path">Путь к каталогу с загружаемыми файлами, включая последний "\"</param>
        private static LoadResult _LoadCSVDir(String path)
        {
            System.Collections.Generic.List<AddressBaseImpl.LocalityInfo> list = new System.Collections.Generic.List<AddressBaseImpl.LocalityInfo>();
            AddressBaseImpl.AddressIndex index = null;
            int maxLen = 0;

            try
            {
                System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(path);
                System.IO.FileInfo[] fileInfos = directoryInfo.GetFiles(AddressBaseImpl.EmbeddedResources.GetString(100));
                if (fileInfos != null)
                {
                    AddressBaseImpl.CoordinateBounds bounds = new AddressBaseImpl.CoordinateBounds();
                    System.Collections.Generic.List<AddressBaseImpl.AddressPoint> lts = new System.Collections.Generic.List<AddressBaseImpl.AddressPoint>();
                    System.Collections.Generic.List<AddressBaseImpl.AddressPoint> lt;

                    for (int i = 0; i < fileInfos.Length; i++)
                    {
                        System.IO.FileInfo fi = fileInfos[i];
                        String _fn = fi.Name; //загружаемый файл без полного пути, включая расширение
                        _fn = System.IO.Path.GetFileNameWithoutExtension(_fn);
                        // The part of the file name before the underscore is the code, the part
                        // after it is the name; a name without one serves as both.
                        int _i = _fn.IndexOf('_');
                        String cn = _i < 0 ? _fn : _fn.Substring(0, _i);
                        if (maxLen < cn.Length) maxLen = cn.Length;
                        _i++;
                        String ct = _fn.Substring(_i, _fn.Length - _i).Replace(AddressBaseImpl.EmbeddedResources.GetString(111), AddressBaseImpl.EmbeddedResources.GetString(114));
                        if (maxLen < ct.Length) maxLen = ct.Length;
                        // list.Count is passed as the group index, so every point in this file
                        // refers to the locality that is about to be added at that position.
                        using (System.IO.FileStream fileStream = new System.IO.FileStream(fi.FullName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                        using (System.IO.StreamReader streamReader = new System.IO.StreamReader(fileStream, System.Text.Encoding.GetEncoding(1251)))
                            lt = _LoadCSVFile(streamReader, bounds, list.Count, ref maxLen); //загрузка и заполнение таблиц

                        // Files with no usable lines add no locality, so the group index stays
                        // consistent with the list.
                        if (lt.Count > 0)
                        {
                            lts.AddRange(lt);
                            AddressBaseImpl.LocalityInfo locality = new AddressBaseImpl.LocalityInfo(cn, ct, lt);
                            locality.BuildTables();
                            list.Add(locality);
                        }

                        fileInfos[i] = null;
                        fi = null;
                    }

                    // Points are numbered in order across all files so each index is unique over
                    // the whole set.
                    int _i2 = 0;
                    while (_i2 < lts.Count)
                    {
                        lts[_i2].Index = _i2;
                        _i2++;
                    }

                    index = new AddressBaseImpl.AddressIndex(lts, bounds);
                }
            }
            catch { throw; }

            return new LoadResult(list, index, maxLen);
        }

		/// <summary>
		/// Загружает CSV файл из потока
		/// </summary>
		/// <param name="streamReader">Загружаемый поток методом чтения строк</param>
		/// <param name="bounds">Общие границы координат</param>
		/// <param name="indexUladd">Следующей за текущей индекс группы улиц из последовательности</param>
		/// <param name="maxLen">Сохраняет максимальную длину названия улицы или типа улицы</param>
		/// <returns>Список загруженных адресов</returns>
		private static System.Collections.Generic.List<AddressBaseImpl.AddressPoint> _LoadCSVFile(System.IO.StreamReader streamReader, AddressBaseImpl.CoordinateBounds bounds, int indexUladd, ref int maxLen)
		{
			System.Collections.Generic.List<AddressBaseImpl.AddressPoint> la = new System.Collections.Generic.List<AddressBaseImpl.AddressPoint>();
			System.Collections.Generic.List<String> list = new System.Collections.Generic.List<String>();
			String line = streamReader.ReadLine();
			while (line != null)
			{
                String _line = line;

                // Each line is street;name;longitude;latitude. A line with fewer than four fields
                // is skipped.
                String[] ar = _line.Split(new char[] { ';' });
                String ad = ar[0]; //название улицы
                string[] ads = ad.Split(new char[] { ' ' });
                // Removal only runs when the name holds more than one word, so a single-word name
                // is never stripped to nothing.
                if (ads != null && ads.Length > 1)
                {
                    int l = ads.Length;
                    list.Clear(); list.AddRange(ads);
                    //удаление служебных слов из состава названия улицы
                    for (int j = 0; j < removedWords.Length; j++) while (list.Remove(removedWords[j])) ;
                    // The name is rebuilt only if something was removed, keeping the original
                    // spacing otherwise.
                    if (l != list.Count)
                    {
                        ad = String.Empty;
                        for (int j = 0; j < list.Count; j++)
                        {
                            String s2 = list[j];
                            // Empty pieces left by doubled spaces are skipped; the separator is
                            // still decided by position in the list, so a trailing empty piece can
                            // leave an extra separator, which Trim removes.
                            if (s2.Length > 0)
                            {
                                ad += s2;
                                if (j < list.Count - 1) ad += AddressBaseImpl.EmbeddedResources.GetString(114);
                            }
                        }
                        ad = ad.Trim();
                    }
                }

                // Lines whose name is empty after removal are dropped.
                if (ar.Length > 3 && !String.IsNullOrEmpty(ad))
                {
                    double lon, lat;
                    // Field 2 is the longitude and field 3 the latitude, both parsed with the
                    // invariant culture so a dot is the decimal separator regardless of system
                    // settings; lines that fail to parse are skipped.
                    if (double.TryParse(ar[2], System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out lon))
                    {
                        if (double.TryParse(ar[3], System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out lat))
                        {
                            // maxLen is only raised for accepted lines; it later sizes the read
                            // buffers, so it must cover every stored string.
                            if (maxLen < ad.Length) maxLen = ad.Length;
                            String ct = ar[1];
                            if (maxLen < ct.Length) maxLen = ct.Length;
                            AddressBaseImpl.AddressPoint point = new AddressBaseImpl.AddressPoint(indexUladd, ad, ct, lat, lon);
                            point.ExtendBounds(bounds);
                            la.Add(point);
                        }
                    }
                }

				line = streamReader.ReadLine();
			}
            return la;
		}

        /// <summary>
        /// Single-file load: the file name serves as both code and name of the one locality, and
        /// any error returns null.
        /// </summary>
        private static LoadResult _LoadCSVFile(System.IO.StreamReader streamReader, String nameFile)
        {
            System.Collections.Generic.List<AddressBaseImpl.LocalityInfo> list = new System.Collections.Generic.List<AddressBaseImpl.LocalityInfo>();
            AddressBaseImpl.AddressIndex index = null;
            int maxLen = 0;

            try
            {
                AddressBaseImpl.CoordinateBounds bounds = new AddressBaseImpl.CoordinateBounds();
                System.Collections.Generic.List<AddressBaseImpl.AddressPoint> lt = _LoadCSVFile(streamReader, bounds, list.Count, ref maxLen); //загрузка и заполнение таблиц

                // Points are numbered from zero in file order before the index is built from them.
                for (int _i = 0; _i < lt.Count; _i++) lt[_i].Index = _i;
                index = new AddressBaseImpl.AddressIndex(lt, bounds);
                if (maxLen < nameFile.Length) maxLen = nameFile.Length;
                AddressBaseImpl.LocalityInfo locality = new AddressBaseImpl.LocalityInfo(nameFile, nameFile, lt);
                // Unlike the folder load, this also builds street and house keys and the bounds,
                // which the single-locality file needs.
                locality.BuildTables(); locality.BuildStreetKeys(); locality.BuildHouseKeys(); locality.ComputeBounds();
                list.Add(locality);
            }
            catch { return null; }

            return new LoadResult(list, index, maxLen);
        }

        /// <summary>
        /// Содержит таблицу ZALTEZA2 и коллекцию адресов
        /// </summary>
        private class LoadResult
        {
            internal System.Collections.Generic.List<AddressBaseImpl.LocalityInfo> Localities; //коллекция адресов
            internal AddressBaseImpl.AddressIndex Index; //таблица
            internal int MaxLength; //максимальная длина строки (для резервирования буфера при чтении)

            internal LoadResult(System.Collections.Generic.List<AddressBaseImpl.LocalityInfo> localities, AddressBaseImpl.AddressIndex index, int maxLength)
            {
                Localities = localities;
                Index = index;
                MaxLength = maxLength;
            }
        }

		/// <summary>
		/// Открывает ZALTEZA2 файл
		/// </summary>
		/// <param name="path">Полный путь к загружаемому файлу, включая расширение</param>
		public static IAddressBase LoadBaseZalteza2(String path)
		{
			// Any failure while opening, including a corrupt header, gives null instead of an
			// exception.
			try
			{
				AddressBaseImpl.AddressBaseFile adr = new AddressBaseImpl.AddressBaseFile(path);
				return adr;
			}
			catch
			{
			}
			return null;
		}

		/// <summary>
		/// Конвертируется CSV файл в ZALTEZA 2 (кэш в ОЗУ)
		/// </summary>
		/// <param name="openPath">Полный путь к csv файлу, включая расширение</param>
		/// <param name="savePath">Полный путь к файлу, включая расширение, который будет записан</param>
		public static Boolean LoadCSVFileAndSave(String openPath, String savePath)
		{
			using (System.IO.FileStream fileStream = new System.IO.FileStream(openPath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
				return LoadCSVFileAndSave(fileStream, System.IO.Path.GetFileNameWithoutExtension(openPath), savePath);
		}

		/// <summary>
		/// Конвертируется CSV файл в потоке stream в ZALTEZA 2 (кэш в ОЗУ)
		/// </summary>
		/// <param name="stream">Поток с открытым CSV файлом</param>
		/// <param name="nameFile">Имя CSV файла (для формирования адреса) без пути к нему и расширения файла</param>
		/// <param name="savePath">Полный путь к файлу, включая расширение, который будет записан</param>
		public static Boolean LoadCSVFileAndSave(System.IO.Stream stream, String nameFile, String savePath)
		{
			System.IO.StreamReader reader = new System.IO.StreamReader(stream, System.Text.Encoding.GetEncoding(1251));
			LoadResult result = _LoadCSVFile(reader, nameFile);
			if(result != null)
			{
				AddressBaseImpl.AddressSearcher searcher = new AddressBaseImpl.AddressSearcher(result.MaxLength);
				searcher.Cities = result.Localities;
                searcher.QuadTree = result.Index;
				searcher.Build();
				// Only the save is guarded; a failure while writing closes the save stream and
				// returns false.
				try
				{
					// The extension of savePath is replaced by the fixed one, so the file written
					// may differ from the path given.
					using (System.IO.FileStream fileStream = new System.IO.FileStream(System.IO.Path.ChangeExtension(savePath, AddressBaseImpl.EmbeddedResources.GetString(89)), System.IO.FileMode.Create))
						searcher.Save(fileStream);
					return true;
				}
				catch
				{
				}
			}
			return false;
		}

		/// <summary>
		/// Загружает коллекцию адресных баз ZALTEZA 2
		/// </summary>
		/// <param name="fileNames">Массив полных путей к файлам ZALTEZA 2, включая расширение</param>
		public static IAddressBaseCollection LoadBaseCollectionZalteza2(String[] fileNames)
		{
			if (fileNames != null && fileNames.Length > 0)
			{
				System.Collections.Generic.List<IAddressBase> list = new System.Collections.Generic.List<IAddressBase>(fileNames.Length);

				for (int i = 0; i < fileNames.Length; i++)
				{
					AddressBaseZalteza2.IAddressBase adb;
                    // Missing files and files that fail to open are skipped, so the collection may
                    // hold fewer bases than names given, and base indexes then differ from
                    // positions in fileNames.
                    try { adb = (System.IO.File.Exists(fileNames[i])) ? LoadBaseZalteza2(fileNames[i]) : (AddressBaseZalteza2.IAddressBase)null; }
                    catch { adb = null; }
                    if (adb != null) list.Add(adb);
				}

				// Returns null when none of the files could be opened.
				if (list.Count > 0)
				{
					AddressBaseImpl.AddressBaseCollection c = new AddressBaseImpl.AddressBaseCollection(list.ToArray());
					return c;
				}
			}
			return null;
		}

		/// <summary>
		/// Загружает коллекцию адресных баз ZALTEZA 2, при неудаче возвращает пустую коллекцию
		/// </summary>
		/// <param name="fileNames">Массив полных путей к файлам ZALTEZA 2, включая расширение</param>
		public static IAddressBaseCollection LoadBaseCollectionZalteza2Web(String[] fileNames)
		{
			IAddressBaseCollection res = LoadBaseCollectionZalteza2(fileNames);
			// Substitutes an empty collection so callers never need a null check.
			if (res == null) return new AddressBaseImpl.EmptyAddressBaseCollection();
			return res;
		}
	}
}

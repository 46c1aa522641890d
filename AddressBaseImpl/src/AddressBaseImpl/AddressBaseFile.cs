using System;
using System.Text;
using System.IO;

namespace AddressBaseImpl
{
    class AssemblyInfoAttribute : System.Attribute
    {
        public AssemblyInfoAttribute(string str) { }
    }
	/// <summary>
	/// Адресная база формата АГА 2 (кэш в ОЗУ)
	/// </summary>
	internal sealed partial class AddressBaseFile : AddressBaseZalteza2.IAddressBase
	{
		#region СВОЙСТВА

		/// <summary>
		/// Содержит полное имя файла, включая путь
		/// </summary>
		internal string FilePath = String.Empty; //полный путь к файлу
		/// <summary>
		/// Содержит таблицу индекса
		/// </summary>
		internal AddressIndex Index;
		/// <summary>
		/// Содержит версию структуры
		/// </summary>
		internal byte FormatVersion = (byte)0; //версия структуры
		/// <summary>
		/// Содержит таблицу смещений к записям
		/// </summary>
		internal int[] ItemOffsets; //таблица смещений к записям
		/// <summary>
		/// Содержит таблицу размеров записей
		/// </summary>
		internal int[] ItemSizes; //таблица размеров записей
		/// <summary>
		/// Содержит смещение к записям городов/районов
		/// </summary>
		internal int DataOffset = -1; //смещение к записям городов/районов
		/// <summary>
		/// Содержит смещение индекса
		/// </summary>
		internal int IndexOffset = -1; //смещение индекса
		/// <summary>
		/// Содержит смещение к записям улиц
		/// </summary>
		internal int RecordsOffset = -1; //смещение к записям улиц
		/// <summary>
		/// Содержит общее количество записей
		/// </summary>
		internal int RecordCount = -1; //общее количество записей
		/// <summary>
		/// Содержит максимальную длину записи (для буфера чтения)
		/// </summary>
		internal int RecordSize = 0;
		/// <summary>
		/// Содержит дополнительный счётчик из заголовка файла
		/// </summary>
		internal int SecondaryCount = 0;
		#endregion

		#region МЕТОДЫ (КОНСТРУКТОРЫ)
		/// <summary>
		/// Конструктор объектов класса AddressBase
		/// </summary>
		/// <param name="path">Полный путь к файлу с расширением</param>
		internal AddressBaseFile(String path)
		{
			FilePath = path; //полный путь к файлу

			// The header is read in one 101-byte chunk; every field below sits at a fixed byte
			// offset inside it, so the last one read (offset 57, four bytes) ends at byte 61.
			int sizeReadBuffer = 101; //длина буфера чтения
			byte[] bBuffer = new byte[sizeReadBuffer];
			// The file is opened read-only with FileShare.Read so other readers, including later
			// searches on this same object, can open it at the same time.
			using (System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, FileShare.Read))
			{
				fs.Read(bBuffer, 0, bBuffer.Length);

				FormatVersion = bBuffer[0]; //версия структуры
				// Offsets 5..8 and 25..32 of the header are skipped and never read.
				int posCities = System.BitConverter.ToInt32(bBuffer, 1); //смещение к записям городов
				int indCities = System.BitConverter.ToInt32(bBuffer, 9); //смещение к таблице индекса городов
				int offTabSreet = System.BitConverter.ToInt32(bBuffer, 13); //смещение к указателям на записи улиц
				int indTabStreet = System.BitConverter.ToInt32(bBuffer, 17); //смещение к таблице указателей улиц
				int sizeTablceStreet = System.BitConverter.ToInt32(bBuffer, 21); //размер таблицы улиц
				DataOffset = System.BitConverter.ToInt32(bBuffer, 33); //смещение к записям городов/районов
				IndexOffset = System.BitConverter.ToInt32(bBuffer, 37); //смещение индекса
				RecordsOffset = System.BitConverter.ToInt32(bBuffer, 41); //смещение к записям улиц
				RecordCount = System.BitConverter.ToInt32(bBuffer, 45); //общее количество записей

				SecondaryCount = System.BitConverter.ToInt32(bBuffer, 49);
				int numberBuildingsFormTablesStreet = System.BitConverter.ToInt32(bBuffer, 53);
				RecordSize = System.BitConverter.ToInt32(bBuffer, 57); //максимальная длина записи

				// A zero or negative size means the file carries no offset/size tables; ItemOffsets
				// and ItemSizes then stay null, and the name search falls back to the single-locality
				// path.
				if (sizeTablceStreet > 0) //если таблицы смещений улиц в файле присутствуют
				{
					// Guards the allocation below against a corrupt size larger than the whole file.
					if (sizeTablceStreet > fs.Length)
					{
						fs.Close();
						throw new InvalidDataException();
					}
					// The offset table and the size table are stored back to back, each
					// sizeTablceStreet bytes long, so one buffer is reused: the second Read continues
					// from where the first stopped.
					byte[] b = new byte[sizeTablceStreet];
					fs.Position = indTabStreet;
					int i = fs.Read(b, 0, b.Length);
					// Each entry is a four-byte int, so the entry count is the byte size divided by 4;
					// for example 40 bytes give 10 offsets and 10 sizes.
					ItemOffsets = new int[sizeTablceStreet >> 2];
					int iec = 0;
					int ich = 0;
					while (iec < ItemOffsets.Length)
					{
						ItemOffsets[iec] = System.BitConverter.ToInt32(b, ich);
						iec++;
						ich += 4;
					}
					i = fs.Read(b, 0, b.Length);
					ItemSizes = new int[ItemOffsets.Length];
					int ied = 0;
					int ice = 0;
					while (ied < ItemSizes.Length)
					{
						ItemSizes[ied] = System.BitConverter.ToInt32(b, ice);
						ied++;
						ice += 4;
					}
					b = null;
				}

				// The index reads its own tables from the still-open stream, so the stream must be
				// closed only after this call.
				Index = new AddressIndex(fs, numberBuildingsFormTablesStreet, posCities, indCities, offTabSreet, RecordsOffset);
				fs.Close();
			}
		}



        #endregion

        #region МЕТОДЫ (интерфейс IAddressBase)


        /// <summary>
        /// Поиск адреса по городу, улице и дому (не поддерживается)
        /// </summary>
        /// <param name="City">Название города у которого ищется улица</param>
        /// <param name="Street">Название улицы</param>
        /// <param name="House">Номер дома</param>
        /// <returns>Всегда возвращает null</returns>
        public AddressBaseZalteza2.ResultFindAddress SearchAddressByName(String City, String Street, String House)
        {
            // This overload has no region parameter and always returns null; callers must use the
            // four-argument overload.
            return null;
        }

        /// <summary>
        /// Находит и возвращает найденный адрес по городу, району, улице и дому
        /// </summary>
        /// <param name="City">Название города у которого ищется улица</param>
        /// <param name="Region">Название района в котором находится город, если входит в город, указывается город</param>
        /// <param name="Street">Название улицы, не должен быть пустым и не может содержать только запрещенные символы</param>
        /// <param name="House">Номер дома, если пусто, то результатом будет улица</param>
        /// <returns>Возвращает результат поиска адреса</returns>
        public AddressBaseZalteza2.ResultFindAddress SearchAddressByName(String City, String Region, String Street, String House)
        {
            // More than one size entry means the file holds several cities/regions, so the city
            // must be found first; with one or none, the file is treated as a single locality
            // whose header sits at DataOffset.
            if (ItemSizes != null)
            {
                if (ItemSizes.Length > 1)
                {
                    FileStream fs = new FileStream(FilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                    // The buffer is twice the longest record plus 30 bytes of slack, enough for
                    // the header and string reads done by the lookups below.
                    byte[] b = new byte[(RecordSize << 1) + 30];
                    CityMatch rSth = FindCity(fs, b, City, Region);
                    LocalityInfo fSth = rSth.City;
                    if (fSth != null)
                    {
                        // The stream is closed on each branch by hand, so an exception inside
                        // FindCity or FindStreet leaves it open until finalization.
                        NearestMatch res = fSth.FindStreet(fs, RecordsOffset, b, Street, House);
                        fs.Close();
                        fs = null;
                        return new AddressBaseZalteza2.ResultFindAddress(res, fSth.Code, fSth.Name);
                    }
                    else
                    {
                        fs.Close();
                        fs = null;
                        // City not found: the result is built from the city match itself so the
                        // caller can see what was matched.
                        return new AddressBaseZalteza2.ResultFindAddress(rSth);
                    }
                }
            }

            FileStream fs_ = new FileStream(FilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
            byte[] bs = new byte[(RecordSize << 1) + 30];
            LocalityInfo fs_s = new LocalityInfo(fs_, bs, DataOffset);
            // The header constructor reads only the code and name; the extras must be read
            // separately before the street search.
            fs_s.ReadExtras(fs_); //Чтение довесков (собственное название и тип КЛАДР)
            NearestMatch _res = fs_s.FindStreet(fs_, RecordsOffset, bs, Street, House);
            fs_.Close();
            fs_ = null;
            return new AddressBaseZalteza2.ResultFindAddress(_res);
        }

        /// <summary>
        /// Находит и возвращает найденный адрес по выбранному ранее городу, улице и дому
        /// </summary>
        /// <param name="selectCityAddress">Выбранный город из базы</param>
        /// <param name="Street">Название улицы, не должен быть пустым и не может содержать только запрещенные символы</param>
        /// <param name="House">Номер дома, если пусто, то результатом будет улица</param>
        /// <returns>Возвращает найденный адрес или null, если город не выбран</returns>
        public AddressBaseZalteza2.ResultFindAddress SearchAddressByName(AddressBaseZalteza2.SelectCityAddress selectCityAddress, String Street, String House)
        {
            // Returns null when no city was chosen, or the chosen item holds no locality.
            if (selectCityAddress != null)
            {
                LocalityInfo f_city = selectCityAddress.Locality;
                if (f_city != null)
                {
                    FileStream fs = new FileStream(FilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                    byte[] b = new byte[(RecordSize << 1) + 30];
                    NearestMatch res = f_city.FindStreet(fs, RecordsOffset, b, Street, House);
                    fs.Close();
                    fs = null;
                    return new AddressBaseZalteza2.ResultFindAddress(res, f_city.Code, f_city.Name);
                }
            }
            return null;
        }

        /// <summary>
        /// Поиск улицы по координатам с квадратными таблицами (не поддерживается)
        /// </summary>
        /// <param name="Latitude">Широта искомой улицы в десятичных градусов</param>
        /// <param name="Longitude">Долгота искомой улицы в десятичных градусов</param>
        /// <param name="IsQuadtree">Признак использования квадратных таблиц поиска</param>
        /// <param name="MinDist">Минимально возможное расстояние до искомого объекта (в км.)</param>
        /// <returns>Всегда возвращает null</returns>
        public AddressBaseZalteza2.ResultFindAddress SearchAddressByLocation(double Latitude, double Longitude, bool IsQuadtree, ref double MinDist)
        {
            return null;
        }

        /// <summary>
        /// Находит улицу, которая находится ближе всего к переданным координатам
        /// </summary>
        /// <param name="settingsFindAddress">Хранит адресный поток, буфер и настройки квадратных таблиц</param>
        /// <param name="Latitude">Широта искомой улицы в десятичных градусов</param>
        /// <param name="Longitude">Долгота искомой улицы в десятичных градусов</param>
        /// <param name="MinDist">Минимально возможное расстояние до искомого объекта (в км.)</param>
        /// <returns>Найденная по координатам улица или null, если не нашел ничего подходящего</returns>
        public AddressBaseZalteza2.ResultFindAddress SearchAddressByLocation(AddressBaseZalteza2.SettingsFindAddress settingsFindAddress, double Latitude, double Longitude, ref double MinDist)
        {
            // Repeated calls with exactly the same coordinates return the cached result and
            // distance without touching the file; the check uses exact double equality, so only
            // bit-identical coordinates hit the cache.
            if (settingsFindAddress.LastLatitude == Latitude && settingsFindAddress.LastLongitude == Longitude)
            {
                MinDist = settingsFindAddress.LastDistance;
                return settingsFindAddress.LastResult;
            }
            // MinDist works both as input and output: it is the largest distance accepted, and on
            // success it is lowered to the distance found.
            AddressPoint fTab = Index.FindNearest(settingsFindAddress, Latitude, Longitude, ref MinDist);
            // The coordinates are cached before the distance check, so a miss is cached too, with
            // a null result.
            settingsFindAddress.LastLatitude = Latitude;
            settingsFindAddress.LastLongitude = Longitude;
            AddressBaseZalteza2.ResultFindAddress rfr = null;

            if (fTab != null)
            {
                double QuTabY = 0;
                double QuTabX = 0;
                // The index stores projected X/Y; they are turned back into geographic coordinates
                // so the distance is in the same units as MinDist.
                GeoConstants.ToGeographic(fTab.X, fTab.Y, ref QuTabX, ref QuTabY);
                double d = GeoConstants.Distance(Latitude, Longitude, QuTabX, QuTabY);

                if (d <= MinDist)
                {
                    MinDist = d;

                    byte[] b = settingsFindAddress.Buffer;
                    // The first 12 bytes of the record were already consumed by the index, so
                    // reading starts 12 bytes in and is 12 bytes shorter than the stored length.
                    settingsFindAddress.Stream.Position = fTab.RecordOffset + RecordsOffset + 12;
                    int _count = fTab.RecordLength - 12; //определение длины массива
                    // A length beyond the shared buffer or below zero means a corrupt record;
                    // throwing here keeps Read from overrunning the buffer.
                    if (_count < 0 || _count > b.Length) throw new InvalidDataException();
                    int ix = settingsFindAddress.Stream.Read(b, 0, _count);

                    fTab.ReadRecord(b);

                    String _t = String.Empty; //название типа записи (КЛАДР)
                    String _ts = String.Empty; //сокращенное название типа записи (КЛАДР)

                    // The type index selects the entry in the offset table that points to the
                    // type-name block; out of range or no table leaves both type names empty.
                    int idxo22 = fTab.TypeIndex;
                    if (ItemOffsets != null && idxo22 > -1 && idxo22 < ItemOffsets.Length)
                    {
                        int _offAddressName = ItemOffsets[idxo22]; //смещение к записи улицы (улица -> ...)
                        // The block length sits 16 bytes past the start of the entry, the same
                        // layout the LocalityInfo header constructor reads.
                        settingsFindAddress.Stream.Position = DataOffset + _offAddressName + 16;

                        // This reuses the same shared buffer as the record; the record has already
                        // been parsed by ReadRecord, so overwriting it is harmless.
                        byte[] _bufDop = settingsFindAddress.Buffer;
                        int ih = settingsFindAddress.Stream.Read(_bufDop, 0, 4);

                        int _count3 = System.BitConverter.ToInt32(_bufDop, 0); //длина блока
                        if (_count3 < 0 || _count3 > _bufDop.Length) throw new InvalidDataException();

                        int ii = settingsFindAddress.Stream.Read(_bufDop, 0, _count3);

                        // The block is two length-prefixed UTF-16 strings: a two-byte byte count,
                        // then the bytes. Each length is checked against what was actually read,
                        // so a short read or bad length throws instead of running past the data.
                        int _off = 0;
                        if (ii - _off < 2) throw new InvalidDataException();
                        int _lenT = System.BitConverter.ToInt16(_bufDop, _off); //длина названия типа записи (КЛАДР)
                        _off += 2;
                        if (_lenT < 0 || _lenT > ii - _off) throw new InvalidDataException();
                        _t = System.Text.Encoding.Unicode.GetString(_bufDop, _off, _lenT); //название типа записи (КЛАДР)
                        _off += _lenT;
                        if (ii - _off < 2) throw new InvalidDataException();
                        int _lenTS = System.BitConverter.ToInt16(_bufDop, _off); //длина сокращения типа записи (КЛАДР)
                        _off += 2;
                        if (_lenTS < 0 || _lenTS > ii - _off) throw new InvalidDataException();
                        _ts = System.Text.Encoding.Unicode.GetString(_bufDop, _off, _lenTS); //сокращение типа записи (КЛАДР)
                    }

                    rfr = new AddressBaseZalteza2.ResultFindAddress(fTab.StreetName, fTab.Description, _t, _ts, QuTabX, QuTabY);
                }
            }

            // The distance and result are stored after the search so the next call with the same
            // coordinates can return them.
            settingsFindAddress.LastDistance = MinDist;
            settingsFindAddress.LastResult = rfr;
            // The result is completed after it is cached, so the cached object is the completed
            // one too.
            CompleteAddress(rfr);
            return rfr;
        }

        /// <summary>
        /// Находит улицу, которая находится ближе всего к переданным координатам
        /// </summary>
        /// <param name="Latitude">Широта искомой улицы в десятичных градусов</param>
        /// <param name="Longitude">Долгота искомой улицы в десятичных градусов</param>
        /// <param name="MinDist">Минимально возможное расстояние до искомого объекта (в км.)</param>
        /// <returns>Найденная по координатам улица или null, если не нашел ничего подходящего</returns>
        public AddressBaseZalteza2.ResultFindAddress SearchAddressByLocation(double Latitude, double Longitude, ref double MinDist)
        {
            // A fresh uncached settings object is made and disposed per call, so this overload
            // never benefits from the coordinate cache.
            AddressBaseZalteza2.SettingsFindAddress sfa = new AddressBaseZalteza2.SettingsFindAddress(FilePath, false, RecordSize);
            AddressBaseZalteza2.ResultFindAddress rSabl = SearchAddressByLocation(sfa, Latitude, Longitude, ref MinDist);
            sfa.Dispose();
            return rSabl;
        }

        /// <summary>
        /// Находит улицу, которая находится ближе всего к переданным координатам
        /// </summary>
        /// <param name="settingsFindAddress">Хранит адресный поток, буфер и настройки квадратных таблиц</param>
        /// <param name="Latitude">Широта искомой улицы в десятичных градусов</param>
        /// <param name="Longitude">Долгота искомой улицы в десятичных градусов</param>
        /// <param name="MinDist">Минимально возможное расстояние до искомого объекта (в км.)</param>
        /// <returns>Индекс найденой по координатам улицы или -1, если не нашел ничего подходящего</returns>
        public int SearchAddressByLocationIndex(AddressBaseZalteza2.SettingsFindAddress settingsFindAddress, double Latitude, double Longitude, ref double MinDist)
        {
            // Same exact-coordinate cache as SearchAddressByLocation, but it returns the cached
            // index instead of a result.
            if (settingsFindAddress.LastLatitude == Latitude && settingsFindAddress.LastLongitude == Longitude)
            {
                MinDist = settingsFindAddress.LastDistance;
                return settingsFindAddress.LastIndex;
            }
            AddressPoint fTab = Index.FindNearest(settingsFindAddress, Latitude, Longitude, ref MinDist);
            settingsFindAddress.LastLatitude = Latitude;
            settingsFindAddress.LastLongitude = Longitude;
            int r = -1;

            if (fTab != null)
            {
                double QuTabY = 0;
                double QuTabX = 0;
                GeoConstants.ToGeographic(fTab.X, fTab.Y, ref QuTabX, ref QuTabY);
                double d = GeoConstants.Distance(Latitude, Longitude, QuTabX, QuTabY);

                if (d <= MinDist)
                {
                    MinDist = d;
                    // The record offset doubles as the index later handed to GetAddressByIndex.
                    r = fTab.RecordOffset;
                }
            }

            settingsFindAddress.LastDistance = MinDist;
            settingsFindAddress.LastIndex = r;
            return r;
        }

        /// <summary>
        /// Возвращает улицу по переданному индексу, индекс должен существовать
        /// </summary>
        /// <param name="settingsFindAddress">Хранит адресный поток, буфер и настройки квадратных таблиц</param>
        /// <param name="index">кэшируемый индекс объекта</param>
        /// <returns>Улица по переданному индексу</returns>
        public AddressBaseZalteza2.ResultFindAddress GetAddressByIndex(AddressBaseZalteza2.SettingsFindAddress settingsFindAddress, int index)
        {
            AddressBaseZalteza2.ResultFindAddress r = ReadAddress(settingsFindAddress, index);
            CompleteAddress(r);
            return r;
        }

        /// <summary>
        /// Возвращает улицу по переданному индексу, индекс должен существовать
        /// </summary>
        /// <param name="settingsFindAddress">Хранит адресный поток, буфер и настройки квадратных таблиц</param>
        /// <param name="index">кэшируемый индекс объекта</param>
        /// <returns>Улица по переданному индексу</returns>
        public String GetAddressByIndexToString(AddressBaseZalteza2.SettingsFindAddress settingsFindAddress, int index)
        {
            // Out-of-range indexes or a missing file give an empty string rather than an error.
            if (index > -1 && index < RecordCount)
            {
                if (System.IO.File.Exists(FilePath))
                {
                    AddressBaseZalteza2.ResultFindAddress rSxv = ReadAddress(settingsFindAddress, index);
                    if (rSxv != null)
                    {
                        // The format string depends on how many localities the file holds: several
                        // add the region, one adds only the city, none gives street and house
                        // alone.
                        if (ItemOffsets != null && ItemOffsets.Length > 0)
                        {
                            if (ItemOffsets.Length > 1)
                            {
                                // When the city and street names match, the record is the city
                                // itself, so it is printed once.
                                if (rSxv.City == rSxv.Street)
                                {
                                    if (rSxv.House.Length == 0) return String.Format(EmbeddedResources.GetString(1), rSxv.City, rSxv.Region);
                                }
                                if (rSxv.House.Length == 0) return String.Format(EmbeddedResources.GetString(18), rSxv.Street, rSxv.City, rSxv.Region);
                                return String.Format(EmbeddedResources.GetString(45), rSxv.Street, rSxv.House, rSxv.City, rSxv.Region);
                            }
                            if (rSxv.City == rSxv.Street && rSxv.House.Length == 0) return String.Format(EmbeddedResources.GetString(82), rSxv.City);
                            if (rSxv.House.Length == 0) return String.Format(EmbeddedResources.GetString(1), rSxv.Street, rSxv.City);
                            return String.Format(EmbeddedResources.GetString(18), rSxv.Street, rSxv.House, rSxv.City);
                        }
                        if (rSxv.House.Length == 0) return String.Format(EmbeddedResources.GetString(82), rSxv.Street);
                        return String.Format(EmbeddedResources.GetString(1), rSxv.Street, rSxv.House);
                    }
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// Возвращает улицу по переданному индексу, индекс должен существовать
        /// </summary>
        /// <param name="index">кэшируемый индекс объекта</param>
        /// <returns>Улица по переданному индексу</returns>
        public String GetAddressByIndexToString(int index)
        {
            if (index > -1 && index < RecordCount)
            {
                if (System.IO.File.Exists(FilePath))
                {
                    // Opens and disposes its own settings so a caller needing a single lookup does
                    // not manage the stream.
                    AddressBaseZalteza2.SettingsFindAddress settingsFindAddress = new AddressBaseZalteza2.SettingsFindAddress(FilePath, false, RecordSize);
                    String str = GetAddressByIndexToString(settingsFindAddress, index);
                    settingsFindAddress.Dispose();
                    return str;
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// Возвращает структуру для хранения настроек поиска
        /// </summary>
        public AddressBaseZalteza2.SettingsFindAddress GetSettingsFindAddress(Boolean IsCache)
        {
            return new AddressBaseZalteza2.SettingsFindAddress(FilePath, IsCache, RecordSize);
        }

        /// <summary>
        /// Путь к файлу адресной базы
        /// </summary>
        public String PathAddressBaseFile
        {
            get { return FilePath; }
        }

        /// <summary>
        /// Возвращает количество объектов в таблице улиц
        /// </summary>
        public int TotalNumberAddresses
        {
            // Counts the entries in the index, not RecordCount from the header.
            get { return Index.Count; }
        }
        #endregion
	}
}

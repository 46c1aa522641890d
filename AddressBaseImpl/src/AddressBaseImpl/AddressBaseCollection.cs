using System;

namespace AddressBaseImpl
{
	/// <summary>
	/// Подключает обработчики разрешения сборок и ресурсов
	/// </summary>
	internal partial class AssemblyResolver
	{
		#region РЕСУРСЫ
		private static readonly System.Reflection.Assembly resourceAssembly;
		#endregion

		#region КОНСТРУКТОРЫ
		/// <summary>
		/// Статический конструктор
		/// </summary>
		static AssemblyResolver()
		{
			// Both handlers are registered before the resource assembly is loaded, so a failing
			// load can still be resolved through them.
			System.AppDomain.CurrentDomain.ResourceResolve += new ResolveEventHandler(OnResourceResolve);
			System.AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(OnAssemblyResolve);

			System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
			String res = GetResourceAssemblyName(assembly);
			// Runs once per AppDomain, on first use of the class; an exception here makes the type
			// unusable for the rest of the domain.
			resourceAssembly = System.Reflection.Assembly.Load(res);
		}

		public AssemblyResolver()
		{
		}
		#endregion
	}

	/// <summary>
	/// Коллекция адресных баз
	/// </summary>
	internal sealed class AddressBaseCollection : AddressBaseZalteza2.IAddressBaseCollection
	{
		#region СВОЙСТВА
		/// <summary>
		/// Массив адресных баз
		/// </summary>
		internal AddressBaseZalteza2.IAddressBase[] AddressBases = null;
		#endregion

		#region КОНСТРУКТОРЫ
		/// <summary>
		/// Конструктор коллекций адресных баз
		/// </summary>
		/// <param name="addressBases">Массив адресных баз</param>
		internal AddressBaseCollection(AddressBaseZalteza2.IAddressBase[] addressBases)
		{
			AddressBases = addressBases;
		}
		#endregion

		#region МЕТОДЫ (интерфейс IAddressBaseCollection)
		/// <summary>
		/// Возвращает новый экземпляр класса SettingsFindAddressCollection,
		/// который хранит настройки поиска адреса во всех адресных базах
		/// </summary>
		/// <param name="IsCache">true: если нужно испольовать кэширование</param>
		/// <returns>Коллекция настроек для всех адресных баз</returns>
		public AddressBaseZalteza2.SettingsFindAddressCollection GetSettingsFindAddressCollection(Boolean IsCache)
		{
			if (AddressBases != null)
			{
				// The settings array is parallel to AddressBases: slot i holds the settings for
				// base i, or null where the base is null.
				AddressBaseZalteza2.SettingsFindAddress[] _sfa = new AddressBaseZalteza2.SettingsFindAddress[AddressBases.Length];

				for (int i = 0; i < AddressBases.Length; i++)
				{
					AddressBaseZalteza2.IAddressBase adb = AddressBases[i];
					_sfa[i] = (adb != null ? adb.GetSettingsFindAddress(IsCache) : null);
				}

				return new AddressBaseZalteza2.SettingsFindAddressCollection(_sfa, this);
			}
			return null;
		}

		/// <summary>
		/// Находит улицу, которая находится ближе всего к переданным координатам, ближе
		/// к переданному радиусу
		/// </summary>
		/// <param name="settingsFindAddressCollection">Хранит коллекцию настроек модулей поиска и кэширования</param>
		/// <param name="Latitude">Широта искомой улицы в десятичных градусов</param>
		/// <param name="Longitude">Долгота искомой улицы в десятичных градусов</param>
		/// <param name="Radius">Искомый радиус</param>
		/// <param name="Dist">Расстояние от надденой улицы до переданных координат в км.</param>
		/// <param name="IndexBase">Содержит индекс базы, в которой улица имеет лечшее совпадение с переданными координатами</param>
		/// <returns>Индекс найденой по координатам улицы или -1, если не нашел ничего подходящего</returns>
		public int SearchAddressByLocationIndex(AddressBaseZalteza2.SettingsFindAddressCollection settingsFindAddressCollection, double Latitude, double Longitude, double Radius, out double Dist, out int IndexBase)
		{
			int res = -1;
			// The search radius is the starting bound; each base is searched only within the best
			// distance found so far, so the radius shrinks as better matches appear.
			double _dist = Radius;
			IndexBase = -1;

			AddressBaseZalteza2.SettingsFindAddress[] _s = (settingsFindAddressCollection != null ? settingsFindAddressCollection.Settings : null);

			if (AddressBases != null && _s != null)
			{
				for (int i = 0; i < AddressBases.Length; i++)
				{
					AddressBaseZalteza2.IAddressBase adb = AddressBases[i];
					//_s может содержать меньше элементов, чем AddressBases
					AddressBaseZalteza2.SettingsFindAddress sfa = (i < _s.Length ? _s[i] : null);
					if (adb != null && sfa != null)
					{
						// A copy is passed by ref so a base that finds nothing cannot change the
						// shared best distance.
						double _qu = _dist;
						int _r = adb.SearchAddressByLocationIndex(sfa, Latitude, Longitude, ref _qu);
						// The comparison is >=, so on an exact tie the later base wins. With
						// radius 5 km, a hit at 3 km in base 0 and at 3 km in base 2 leaves
						// IndexBase = 2.
						if (_r != -1 && _dist >= _qu) { IndexBase = i; res = _r; _dist = _qu; }
					}
				}
			}

			// If nothing is found, Dist returns the radius unchanged and the result is -1.
			Dist = _dist;
			return res;
		}
		#endregion

		#region МЕТОДЫ (интерфейс IAddressBaseCollection)
		/// <summary>
		/// Возвращает улицу по переданному индексу
		/// </summary>
		/// <param name="index">Индекс улицы</param>
		/// <param name="indexBase">Индекс в коллекции баз, из которой улица</param>
		/// <returns>Улица по переданному индексу</returns>
		public String GetAddressByIndexToString(int index, int indexBase)
		{
			// An out-of-range or null base gives an empty string rather than an error.
			if (AddressBases != null && indexBase > -1 && indexBase < AddressBases.Length)
			{
				AddressBaseZalteza2.IAddressBase adb = AddressBases[indexBase];
				if (adb == null) return String.Empty;
				return adb.GetAddressByIndexToString(index);
			}
			return String.Empty;
		}

		/// <summary>
		/// Возвращает улицу по переданному индексу
		/// </summary>
		/// <param name="settingsFindAddressCollection">Коллекция настроек для всех адресных баз</param>
		/// <param name="index">Индекс улицы</param>
		/// <param name="indexBase">Индекс в коллекции баз, из которой улица</param>
		/// <returns>Улица по переданному индексу</returns>
		public String GetAddressByIndexToString(AddressBaseZalteza2.SettingsFindAddressCollection settingsFindAddressCollection, int index, int indexBase)
		{
			AddressBaseZalteza2.SettingsFindAddress[] _s = (settingsFindAddressCollection != null ? settingsFindAddressCollection.Settings : null);

			if (AddressBases != null && indexBase > -1 && indexBase < AddressBases.Length && _s != null)
			{
				AddressBaseZalteza2.IAddressBase adb = AddressBases[indexBase];
				//_s может содержать меньше элементов, чем AddressBases
				AddressBaseZalteza2.SettingsFindAddress sfa = (indexBase < _s.Length ? _s[indexBase] : null);

				if (adb != null && sfa != null)
				{
					return adb.GetAddressByIndexToString(sfa, index);
				}
			}
			return String.Empty;
		}

		/// <summary>
		/// Находит улицу, которая находится ближе всего к переданным координатам, ближе к переданному радиусу
		/// </summary>
		/// <param name="Latitude">Широта искомой улицы в десятичных градусов</param>
		/// <param name="Longitude">Долгота искомой улицы в десятичных градусов</param>
		/// <param name="Radius">Искомый радиус</param>
		/// <returns>Улица, которая находится ближе всего к переданным координатам, ближе к переданному радиусу</returns>
		public AddressBaseZalteza2.ResultFindAddress SearchAddressByLocation(double Latitude, double Longitude, ref double Radius)
		{
			AddressBaseZalteza2.ResultFindAddress res = null;
			// Same shrinking-radius search as above; Radius is written back with the best
			// distance, or left unchanged when nothing is found.
			double _dist = Radius;

			if (AddressBases != null)
			{
				for (int i = 0; i < AddressBases.Length; i++)
				{
					AddressBaseZalteza2.IAddressBase adb = AddressBases[i];
					if (adb != null)
					{
						double _qu = _dist;
						AddressBaseZalteza2.ResultFindAddress r = adb.SearchAddressByLocation(Latitude, Longitude, ref _qu);
						// Ties go to the later base, as in the index search.
						if (r != null && _dist >= _qu) { res = r; _dist = _qu; }
					}
				}
			}

			Radius = _dist;
			return res;
		}

		/// <summary>
		/// Находит улицу, которая находится ближе всего к переданным координатам, ближе
		/// к переданному радиусу
		/// </summary>
		/// <param name="settingsFindAddressCollection">Хранит коллекцию настроек модулей поиска и кэширования</param>
		/// <param name="Latitude">Широта искомой улицы в десятичных градусов</param>
		/// <param name="Longitude">Долгота искомой улицы в десятичных градусов</param>
		/// <param name="Radius">Искомый радиус</param>
		/// <param name="Dist">Расстояние от надденой улицы до переданных координат в км.</param>
		/// <param name="IndexBase">Содержит индекс базы, в которой улица имеет лечшее совпадение с переданными координатами</param>
		/// <returns>Улица, которая находится ближе всего к переданным координатам, ближе к переданному радиусу</returns>
		public AddressBaseZalteza2.ResultFindAddress SearchAddressByLocation(AddressBaseZalteza2.SettingsFindAddressCollection settingsFindAddressCollection, double Latitude, double Longitude, double Radius, out double Dist, out int IndexBase)
		{
			// Like the overload without settings, but each base reuses its own cached stream and
			// records which base won.
			AddressBaseZalteza2.ResultFindAddress res = null;
			double _dist = Radius;
			IndexBase = -1;

			AddressBaseZalteza2.SettingsFindAddress[] _s = (settingsFindAddressCollection != null ? settingsFindAddressCollection.Settings : null);

			if (AddressBases != null && _s != null)
			{
				for (int i = 0; i < AddressBases.Length; i++)
				{
					AddressBaseZalteza2.IAddressBase adb = AddressBases[i];
					//_s может содержать меньше элементов, чем AddressBases
					AddressBaseZalteza2.SettingsFindAddress sfa = (i < _s.Length ? _s[i] : null);
					if (adb != null && sfa != null)
					{
						double _qu = _dist;
						AddressBaseZalteza2.ResultFindAddress r = adb.SearchAddressByLocation(sfa, Latitude, Longitude, ref _qu);
						if (r != null && _dist >= _qu) { IndexBase = i; res = r; _dist = _qu; }
					}
				}
			}

			Dist = _dist;
			return res;
		}

		/// <summary>
		///  Возвращает улицу по переданному индексу, индекс должен существовать
		/// </summary>
		/// <param name="settingsFindAddressCollection">Коллекция настроек для всех адресных баз</param>
		/// <param name="index">кэшируемый индекс объекта</param>
		/// <param name="indexBase">Индекс в коллекции баз, из которой улица</param>
		/// <returns>Улица по переданному индексу</returns>
		public AddressBaseZalteza2.ResultFindAddress GetAddressByIndex(AddressBaseZalteza2.SettingsFindAddressCollection settingsFindAddressCollection, int index, int indexBase)
		{
			AddressBaseZalteza2.SettingsFindAddress[] _s = (settingsFindAddressCollection != null ? settingsFindAddressCollection.Settings : null);

			if (AddressBases != null && indexBase > -1 && indexBase < AddressBases.Length && _s != null)
			{
				AddressBaseZalteza2.IAddressBase adb = AddressBases[indexBase];
				//_s может содержать меньше элементов, чем AddressBases
				AddressBaseZalteza2.SettingsFindAddress sfa = (indexBase < _s.Length ? _s[indexBase] : null);

				if (adb != null && sfa != null)
				{
					return adb.GetAddressByIndex(sfa, index);
				}
			}
			return null;
		}
		#endregion
	}

	/// <summary>
	/// Пустая коллекция адресных баз
	/// </summary>
	internal sealed class EmptyAddressBaseCollection : AddressBaseZalteza2.IAddressBaseCollection
	{
		#region КОНСТРУКТОРЫ
		/// <summary>
		/// Конструктор пустых коллекций адресных баз
		/// </summary>
		internal EmptyAddressBaseCollection()
		{
		}
		#endregion

		#region МЕТОДЫ (интерфейс IAddressBaseCollection)
		/// <summary>
		/// Возвращает новый экземпляр класса SettingsFindAddressCollection,
		/// который хранит настройки поиска адреса во всех адресных базах
		/// </summary>
		/// <param name="IsCache">true: если нужно испольовать кэширование</param>
		/// <returns>Коллекция настроек для всех адресных баз</returns>
		public AddressBaseZalteza2.SettingsFindAddressCollection GetSettingsFindAddressCollection(Boolean IsCache)
		{
			// The empty collection offers no settings; callers must handle null.
			return null;
		}

		/// <summary>
		/// Находит улицу, которая находится ближе всего к переданным координатам, ближе
		/// к переданному радиусу
		/// </summary>
		/// <param name="settingsFindAddressCollection">Хранит коллекцию настроек модулей поиска и кэширования</param>
		/// <param name="Latitude">Широта искомой улицы в десятичных градусов</param>
		/// <param name="Longitude">Долгота искомой улицы в десятичных градусов</param>
		/// <param name="Radius">Искомый радиус</param>
		/// <param name="Dist">Расстояние от надденой улицы до переданных координат в км.</param>
		/// <param name="IndexBase">Содержит индекс базы, в которой улица имеет лечшее совпадение с переданными координатами</param>
		/// <returns>Индекс найденой по координатам улицы или -1, если не нашел ничего подходящего</returns>
		public int SearchAddressByLocationIndex(AddressBaseZalteza2.SettingsFindAddressCollection settingsFindAddressCollection, double Latitude, double Longitude, double Radius, out double Dist, out int IndexBase)
		{
			// Mirrors the real collection on a miss: the distance is the radius, no base, index
			// -1.
			Dist = Radius;
			IndexBase = -1;

			return -1;
		}
		#endregion

		#region МЕТОДЫ (интерфейс IAddressBaseCollection)
		/// <summary>
		/// Возвращает улицу по переданному индексу
		/// </summary>
		/// <param name="index">Индекс улицы</param>
		/// <param name="indexBase">Индекс в коллекции баз, из которой улица</param>
		/// <returns>Улица по переданному индексу</returns>
		public String GetAddressByIndexToString(int index, int indexBase)
		{
			return String.Empty;
		}

		/// <summary>
		/// Возвращает улицу по переданному индексу
		/// </summary>
		/// <param name="settingsFindAddressCollection">Коллекция настроек для всех адресных баз</param>
		/// <param name="index">Индекс улицы</param>
		/// <param name="indexBase">Индекс в коллекции баз, из которой улица</param>
		/// <returns>Улица по переданному индексу</returns>
		public String GetAddressByIndexToString(AddressBaseZalteza2.SettingsFindAddressCollection settingsFindAddressCollection, int index, int indexBase)
		{
			return String.Empty;
		}

		/// <summary>
		/// Находит улицу, которая находится ближе всего к переданным координатам, ближе к переданному радиусу
		/// </summary>
		/// <param name="Latitude">Широта искомой улицы в десятичных градусов</param>
		/// <param name="Longitude">Долгота искомой улицы в десятичных градусов</param>
		/// <param name="Radius">Искомый радиус</param>
		/// <returns>Улица, которая находится ближе всего к переданным координатам, ближе к переданному радиусу</returns>
		public AddressBaseZalteza2.ResultFindAddress SearchAddressByLocation(double Latitude, double Longitude, ref double Radius)
		{
			return null;
		}

		/// <summary>
		/// Находит улицу, которая находится ближе всего к переданным координатам, ближе
		/// к переданному радиусу
		/// </summary>
		/// <param name="settingsFindAddressCollection">Хранит коллекцию настроек модулей поиска и кэширования</param>
		/// <param name="Latitude">Широта искомой улицы в десятичных градусов</param>
		/// <param name="Longitude">Долгота искомой улицы в десятичных градусов</param>
		/// <param name="Radius">Искомый радиус</param>
		/// <param name="Dist">Расстояние от надденой улицы до переданных координат в км.</param>
		/// <param name="IndexBase">Содержит индекс базы, в которой улица имеет лечшее совпадение с переданными координатами</param>
		/// <returns>Улица, которая находится ближе всего к переданным координатам, ближе к переданному радиусу</returns>
		public AddressBaseZalteza2.ResultFindAddress SearchAddressByLocation(AddressBaseZalteza2.SettingsFindAddressCollection settingsFindAddressCollection, double Latitude, double Longitude, double Radius, out double Dist, out int IndexBase)
		{
			Dist = Radius;
			IndexBase = -1;

			return null;
		}

		/// <summary>
		///  Возвращает улицу по переданному индексу, индекс должен существовать
		/// </summary>
		/// <param name="settingsFindAddressCollection">Коллекция настроек для всех адресных баз</param>
		/// <param name="index">кэшируемый индекс объекта</param>
		/// <param name="indexBase">Индекс в коллекции баз, из которой улица</param>
		/// <returns>Улица по переданному индексу</returns>
		public AddressBaseZalteza2.ResultFindAddress GetAddressByIndex(AddressBaseZalteza2.SettingsFindAddressCollection settingsFindAddressCollection, int index, int indexBase)
		{
			return null;
		}
		#endregion
	}
}

using System;
using System.Collections.Generic;

namespace AddressBaseImpl
{
	/// <summary>
	/// Содержит данные города/района и коллекцию его адресов
	/// </summary>
	internal partial class LocalityInfo
	{
		#region СВОЙСТВА

		/// <summary>
		/// Код (краткое название) города/района
		/// </summary>
		internal String Code;
		/// <summary>
		/// Ключи улиц
		/// </summary>
		internal int[] StreetKeys;
		/// <summary>
		/// Содержит полное название города/района
		/// </summary>
		internal String Name; //полное название города/района
		/// <summary>
		/// Ключи домов
		/// </summary>
		internal int[] HouseKeys;
		/// <summary>
		/// Смещения улиц
		/// </summary>
		internal int[] StreetOffsets;
		/// <summary>
		/// Смещения домов
		/// </summary>
		internal int[] HouseOffsets;
		/// <summary>
		/// Начальный индекс
		/// </summary>
		internal int StartIndex = -1;
		/// <summary>
		/// Конечный индекс
		/// </summary>
		internal int EndIndex = -1;
		/// <summary>
		/// Содержит смещение заголовка города/района в файле
		/// </summary>
		internal int HeaderOffset = -1; //смещение заголовка города/района

		private double minX;
		private double minY;
		private double maxX;
		private double maxY;
		internal List<AddressPoint> Buildings; //коллекция адресов для таблицы городов/районов

		/// <summary>
		/// Содержит длину заголовка города/района
		/// </summary>
		internal int HeaderLength = -1; //длина заголовка города/района

		#endregion

		#region МЕТОДЫ (КОНСТРУКТОРЫ)

		/// <summary>
		/// Конструктор, читающий заголовок города/района из файла
		/// </summary>
		/// <param name="stream">Содержит открыватый файловый поток с данными</param>
		/// <param name="buffer">Содержит буфер, размер которого определяет максимальную длину расшифровываемых данных</param>
		/// <param name="iTableCities">Содержит смещение адреса таблицы городов/районов в файле</param>
		internal LocalityInfo(System.IO.Stream stream, byte[] buffer, int iTableCities)
		{
			HeaderOffset = iTableCities;
			// The header length sits 16 bytes past the start of the entry.
			stream.Position = (int)(iTableCities + 16 + 0);
			int res = stream.Read(buffer, 0, 4);
			HeaderLength = System.BitConverter.ToInt32(buffer, 0);
			// The length is checked against the buffer before reading, so a corrupt value throws
			// instead of overrunning.
			if (HeaderLength < 0 || HeaderLength > buffer.Length) throw new System.IO.InvalidDataException();
			int len = stream.Read(buffer, 0, HeaderLength);

			// The header is two length-prefixed UTF-16 strings, code then name; each length is a
			// byte count checked against the bytes actually read.
			int _off = 0;
			if (len - _off < 2) throw new System.IO.InvalidDataException();
			int lenT = System.BitConverter.ToInt16(buffer, _off);
			_off += 2;
			if (lenT < 0 || lenT > len - _off) throw new System.IO.InvalidDataException();
			Code = System.Text.Encoding.Unicode.GetString(buffer, _off, lenT);
			_off += lenT;
			if (len - _off < 2) throw new System.IO.InvalidDataException();
			int lenTs = System.BitConverter.ToInt16(buffer, _off);
			_off += 2;
			if (lenTs < 0 || lenTs > len - _off) throw new System.IO.InvalidDataException();
			Name = System.Text.Encoding.Unicode.GetString(buffer, _off, lenTs);
		}

		/// <summary>
		/// Конструктор города/района по коллекции адресов
		/// </summary>
		/// <param name="c">Код (краткое название) города/района</param>
		/// <param name="tc">Полное название города/района</param>
		/// <param name="la">Содержит коллекцию адресов</param>
		internal LocalityInfo(String c, String tc, System.Collections.Generic.List<AddressPoint> la)
		{
			// This constructor leaves all offsets and tables at their defaults; BuildTables and
			// related methods fill them later.
			Code = c;
			Name = tc;
			Buildings = la;
		}

		#endregion

		#region МЕТОДЫ

		/// <summary>
		/// Преобразует в строку
		/// </summary>
		/// <returns>Код и название города/района или строку по умолчанию</returns>
		public override string ToString()
		{
			// A locality with no code prints a fixed default string instead of its name.
			if (!String.IsNullOrEmpty(Code))
			{
                return Code + EmbeddedResources.GetString(287) + Name;
			}
            return EmbeddedResources.GetString(292);
		}

		#endregion
    }
}

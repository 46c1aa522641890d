using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Tachograph
{
	/// <summary>
	/// A block of the card file: an elementary file's data.
	/// </summary>
	public abstract class TA_Base
	{
		public readonly byte[] Data;
		internal TA_Base(byte[] data) { Data = data; }
	}

	/// <summary>
	/// A block of the card file that holds a list of records.
	/// </summary>
	public class TA_Records<T> : TA_Base
	{
		public readonly T[] Items;
		internal TA_Records(byte[] data, T[] items) : base(data) { Items = items; }
	}

	/// <summary>
	/// A driver card download file: a sequence of elementary files, each a 2-byte file ID, a 1-byte
	/// type (0 data, 1 signature) and a 2-byte length, then the data.
	/// </summary>
	public class DDDFile
	{
		public string FileName { get; private set; }
		public DDDValidation IsValid { get; private set; }
		public TA_ExtendedSerialNumber SerialNumber { get; private set; }
		public TA_AppIdentification AppIdentification { get; private set; }
		public TA_Records<TA_EventData> EventsData { get; private set; }
		public TA_FaultsData FaultsData { get; private set; }
		public TA_Records<TA_CardActivityDailyRecord> CardDriverActivities { get; private set; }
		public TA_Records<TA_VehicleUsed> CardVehicleUsed { get; private set; }
		public TA_Records<TA_Place> Places { get; private set; }
		public TA_CardDownloads CardDownloads { get; private set; }

		#region ctor
		public DDDFile(byte[] data, TimeZoneInfo timeZone, string fileName) {
			FileName = fileName;
			IsValid = DDDValidation.InvalidStructure;
			var blocks = new Dictionary<int, byte[]>();
			var offset = 0;
			while (offset + 5 <= data.Length) {
				int id = Extenders.ReadShort(data, ref offset);
				int type = data[offset++];
				int length = Extenders.ReadShort(data, ref offset);
				if (type > 1 || offset + length > data.Length) return;
				if (type == 0) blocks[id] = data.Skip(offset).Take(length).ToArray();
				offset += length;
			}
			if (offset != data.Length || !blocks.ContainsKey(0x0501)) return;
			try {
				byte[] b;
				if (blocks.TryGetValue(0x0002, out b)) { var at = 1; SerialNumber = new TA_ExtendedSerialNumber(b, ref at); }
				AppIdentification = new TA_AppIdentification(blocks[0x0501]);
				if (blocks.TryGetValue(0x0502, out b))
					EventsData = new TA_Records<TA_EventData>(b, Records(b, TA_EventData.Size, at => new TA_EventData(b, at, timeZone), 0));
				if (blocks.TryGetValue(0x0503, out b)) FaultsData = new TA_FaultsData(b, timeZone);
				if (blocks.TryGetValue(0x0504, out b))
					CardDriverActivities = new TA_Records<TA_CardActivityDailyRecord>(b, DailyRecords(b, timeZone));
				if (blocks.TryGetValue(0x0505, out b))
					CardVehicleUsed = new TA_Records<TA_VehicleUsed>(b, Records(b, TA_VehicleUsed.Size, at => new TA_VehicleUsed(b, at, timeZone), 2));
				if (blocks.TryGetValue(0x0506, out b))
					Places = new TA_Records<TA_Place>(b, Records(b, TA_Place.Size, at => new TA_Place(b, at, timeZone), 1));
				if (blocks.TryGetValue(0x050E, out b)) CardDownloads = new TA_CardDownloads(b, timeZone);
			} catch (IndexOutOfRangeException) {
				return;
			}
			IsValid = DDDValidation.OK;
		}
		#endregion

		/// <summary>
		/// Reads the whole records of size bytes that follow a header of skip bytes.
		/// </summary>
		static T[] Records<T>(byte[] data, int size, Func<int, T> read, int skip) {
			return Enumerable.Range(0, (data.Length - skip) / size).Select(I => read(skip + I * size)).ToArray();
		}

		/// <summary>
		/// The daily records stand in a cyclic buffer after two pointers, to the oldest and to the
		/// newest record; each record starts with the previous record's length and its own.
		/// </summary>
		static TA_CardActivityDailyRecord[] DailyRecords(byte[] data, TimeZoneInfo timeZone) {
			var offset = 0;
			int pos = Extenders.ReadShort(data, ref offset), newest = Extenders.ReadShort(data, ref offset);
			var buffer = data.Skip(4).ToArray();
			var result = new List<TA_CardActivityDailyRecord>();
			while (buffer.Length > 0 && result.Count < buffer.Length) {
				var at = 2;
				int length = Extenders.ReadShort(Extenders.ReadCyclic(buffer, pos, 4), ref at);
				if (length < TA_CardActivityDailyRecord.HeaderSize) break;
				result.Add(new TA_CardActivityDailyRecord(Extenders.ReadCyclic(buffer, pos, length), timeZone));
				if (pos == newest) break;
				pos = (pos + length) % buffer.Length;
			}
			return result.ToArray();
		}

		/// <summary>
		/// Reads a file name of the form "driver name_card ID_yyyyMMddHHmm" (without its extension).
		/// A name of another form gives a null card ID.
		/// </summary>
		public static (string CardID, DateTime DT, string DriverName) ParseFileName(string fileName) {
			var parts = (fileName ?? "").Split(TA_EventData.SEP);
			DateTime dt;
			if (parts.Length < 3 || !DateTime.TryParseExact(parts[parts.Length - 1], "yyyyMMddHHmm",
				CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
				return (null, default(DateTime), null);
			return (parts[parts.Length - 2], dt, string.Join(" ", parts.Take(parts.Length - 2)));
		}
	}
}

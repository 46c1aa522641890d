using System;
using System.Linq;

namespace Tachograph
{
	/// <summary>
	/// Event record: a type byte, begin and end times and the vehicle.
	/// </summary>
	public class TA_EventData
	{
		/// <summary>
		/// Separates the parts of a card file's name.
		/// </summary>
		public const char SEP = '_';
		internal const int Size = 24;
		public readonly TA_EventFaultType EventType;
		public readonly DateTime? SD;
		public readonly DateTime? ED;
		public readonly TA_Vehicle Vehicle;
		#region ctor
		internal TA_EventData(byte[] data, int offset, TimeZoneInfo timeZone) {
			EventType = (TA_EventFaultType)data[offset++];
			SD = Extenders.ReadDateTime(data, ref offset, timeZone);
			ED = Extenders.ReadDateTime(data, ref offset, timeZone);
			Vehicle = new TA_Vehicle(data, ref offset);
		}
		#endregion
	}

	/// <summary>
	/// Vehicle used record: odometer at first and last use (3 bytes each, km), the first and last
	/// use, the vehicle and a 2-byte block counter.
	/// </summary>
	public class TA_VehicleUsed
	{
		internal const int Size = 31;
		public readonly int OdometerBegin;
		public readonly int OdometerEnd;
		public readonly DateTime StartTime;
		public readonly DateTime EndTime;
		public readonly TA_Vehicle Vehicle;
		#region ctor
		internal TA_VehicleUsed(byte[] data, int offset, TimeZoneInfo timeZone) {
			OdometerBegin = Extenders.ReadInt(data, ref offset, 3);
			OdometerEnd = Extenders.ReadInt(data, ref offset, 3);
			StartTime = Extenders.ReadDateTime(data, ref offset, timeZone).GetValueOrDefault();
			EndTime = Extenders.ReadDateTime(data, ref offset, timeZone).GetValueOrDefault();
			Vehicle = new TA_Vehicle(data, ref offset);
		}
		#endregion
	}

	/// <summary>
	/// Place record: the time, the kind of entry, country, region and odometer (3 bytes, km).
	/// </summary>
	public class TA_Place
	{
		internal const int Size = 10;
		public readonly DateTime? DT;
		public readonly TA_DailyWorkPeriod DailyWorkPeriod;
		public readonly TA_Nation Country;
		public readonly int Region;
		public readonly int Odometer;
		#region ctor
		internal TA_Place(byte[] data, int offset, TimeZoneInfo timeZone) {
			DT = Extenders.ReadDateTime(data, ref offset, timeZone);
			DailyWorkPeriod = (TA_DailyWorkPeriod)data[offset++];
			Country = (TA_Nation)data[offset++];
			Region = data[offset++];
			Odometer = Extenders.ReadInt(data, ref offset, 3);
		}
		#endregion
	}

	/// <summary>
	/// One day of driver activity: previous and own record length, the day, the presence counter,
	/// the day's distance (km) and the activity changes, 2 bytes each.
	/// </summary>
	public class TA_CardActivityDailyRecord
	{
		internal const int HeaderSize = 12;
		public readonly DateTime? Date;
		public readonly int DayDistance;
		public readonly TA_CardActivityChangeInfo[] Items;
		#region ctor
		internal TA_CardActivityDailyRecord(byte[] data, TimeZoneInfo timeZone) {
			var offset = 4;
			Date = Extenders.ReadDateTime(data, ref offset, timeZone);
			offset += 2;
			DayDistance = Extenders.ReadShort(data, ref offset);
			Items = new TA_CardActivityChangeInfo[(data.Length - HeaderSize) / 2];
			for (int I = 0; I < Items.Length; I++)
				Items[I] = new TA_CardActivityChangeInfo(Extenders.ReadShort(data, ref offset), Date);
		}
		#endregion
	}

	/// <summary>
	/// An activity change, 16 bits: slot, crew, card not inserted, two bits of activity, and the
	/// minutes since the day's start.
	/// </summary>
	public class TA_CardActivityChangeInfo
	{
		public readonly TA_CardActivitySlot Slot;
		public readonly TA_CardActivityDriver Driver;
		public readonly bool IsCardInserted;
		public readonly TA_ActivityType Type;
		public readonly DateTime? DT;
		#region ctor
		internal TA_CardActivityChangeInfo(int value, DateTime? day) {
			Slot = (value & 0x8000) == 0 ? TA_CardActivitySlot.Driver : TA_CardActivitySlot.Codriver;
			Driver = (value & 0x4000) == 0 ? TA_CardActivityDriver.Single : TA_CardActivityDriver.Crew;
			IsCardInserted = (value & 0x2000) == 0;
			Type = (TA_ActivityType)((value >> 11) & 3);
			DT = day == null ? null : (DateTime?)day.Value.AddMinutes(value & 0x7FF);
		}
		#endregion
	}

	public class TA_CalculatedDriverActivityDay
	{
		public DateTime DT { get; set; }
		public int DayDistance { get; set; }
		public TA_CalculatedDriverActivityItem[] Items { get; set; }
	}

	public class TA_CalculatedDriverActivityItem
	{
		public DateTime DT { get; set; }
		public TimeSpan Duration { get; set; }
		public TA_ActivityType Activity { get; set; }
		public bool IsCardInserted { get; set; }
		public int Driver { get; set; }
		public int Slot { get; set; }
	}
}

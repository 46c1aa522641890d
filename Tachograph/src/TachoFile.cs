using System;

namespace Tachograph
{
	/// <summary>
	/// Faults
	/// </summary>
	public class TA_FaultsData : TA_Base
	{
		public readonly TA_FaultData[] Items;
		#region ctor
		/// <summary>
		/// Internal use only
		/// </summary>
		/// <param name="data"></param>
		/// <param name="TimeZone"></param>
		internal TA_FaultsData(byte[] data, TimeZoneInfo TimeZone) : base(data) {
			// Each fault record is 24 bytes. Trailing bytes that don't fill a whole record are
			// dropped, and an empty block gives an empty array.
			Items = new TA_FaultData[data.Length / TA_FaultData.Size];
			for (int i = 0; i < Items.Length; i++)
				Items[i] = new TA_FaultData(data, i * TA_FaultData.Size, TimeZone);
		}
		#endregion
	}

	/// <summary>
	/// Fault data class
	/// </summary>
	public class TA_FaultData
	{
		/// <summary>
		/// A record is a type byte, two date-times and a vehicle, read in that order by the
		/// constructor.
		/// </summary>
		internal const int Size = 24;
		public readonly TA_EventFaultType Type;
		public readonly DateTime? BeginTime;
		public readonly DateTime? EndTime;
		public readonly TA_Vehicle Vehicle;
		
		#region ctor
		/// <summary>
		/// Internal use only
		/// </summary>
		/// <param name="data"></param>
		/// <param name="offset"></param>
		/// <param name="timeZone"></param>
		internal TA_FaultData(byte[] data, int offset, TimeZoneInfo timeZone) {
			// The reads must stay in this order because each one advances offset past the bytes it
			// consumed.
			Type = (TA_EventFaultType)data[offset++];
			BeginTime = Extenders.ReadDateTime(data, ref offset, timeZone); EndTime = Extenders.ReadDateTime(data, ref offset, timeZone); Vehicle = new TA_Vehicle(data, ref offset);
		}
		#endregion
	}

	/// <summary>
	/// Downloads
	/// </summary>
	public class TA_CardDownloads : TA_Base
	{
		public readonly DateTime? LastCardDownload;
		
		#region ctor
		/// <summary>
		/// Internal use only
		/// </summary>
		/// <param name="data"></param>
		/// <param name="TimeZone"></param>
		internal TA_CardDownloads(byte[] data, TimeZoneInfo TimeZone) : base(data) {
			// The last download time is at the very start of the block.
			var offset = 0;
			LastCardDownload = Extenders.ReadDateTime(data, ref offset, TimeZone);
		}
		#endregion
	}

	/// <summary>
	/// App Identification
	/// </summary>
	public class TA_AppIdentification : TA_Base
	{
		public readonly int TypeOfCardID;
		public readonly int Version;
		public readonly int EventsPerType;
		public readonly int FaultsPerType;
		public readonly int ActivityStructLength;
		public readonly int VehicleRecordsCount;
		public readonly int PlaceRecordsCount;
		#region ctor
		/// <summary>
		/// Internal use only
		/// </summary>
		/// <param name="data"></param>
		internal TA_AppIdentification(byte[] data) : base(data) {
			// The block is read in sequence: byte, short, byte, byte, short, short, byte. With
			// 2-byte shorts that is 10 bytes.
			var offset = 0;
			TypeOfCardID = data[offset++];
			Version = Extenders.ReadShort(data, ref offset);
			EventsPerType = data[offset++];
			FaultsPerType = data[offset++];
			ActivityStructLength = Extenders.ReadShort(data, ref offset);
			VehicleRecordsCount = Extenders.ReadShort(data, ref offset);
			PlaceRecordsCount = data[offset++];
		}
		#endregion
	}

	internal static partial class Extenders {
		/// <summary>
		/// Text fields are decoded with code page 1251.
		/// </summary>
		static private readonly System.Text.Encoding TextEncoding = System.Text.Encoding.GetEncoding(1251);		
		/// <summary>
		/// The Unix epoch in UTC.
		/// </summary>
		static private DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
	}
}

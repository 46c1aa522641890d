using System;
using System.Linq;

namespace Tachograph
{
	internal static partial class Extenders {
		/// <summary>
		/// Reads a big-endian unsigned 16-bit value and advances offset past it.
		/// </summary>
		internal static ushort ReadShort(byte[] data, ref int offset) {
			return (ushort)ReadInt(data, ref offset, 2);
		}
		/// <summary>
		/// Reads a big-endian value of size bytes (4 by default, 3 for odometers) and advances offset past it.
		/// </summary>
		internal static int ReadInt(byte[] data, ref int offset, int size = 4) {
			int result = 0;
			for (int I = 0; I < size; I++)
				result = (result << 8) | data[offset++];
			return result;
		}
		/// <summary>
		/// Reads a 4-byte time in seconds since 1970 UTC, in the given time zone. Zero and all ones
		/// mean no time and give null.
		/// </summary>
		internal static DateTime? ReadDateTime(byte[] data, ref int offset, TimeZoneInfo timeZone) {
			var seconds = (uint)ReadInt(data, ref offset);
			if (seconds == 0 || seconds == uint.MaxValue) return null;
			return TimeZoneInfo.ConvertTimeFromUtc(UnixEpoch.AddSeconds(seconds), timeZone);
		}
		/// <summary>
		/// Reads a text field: one code page byte, then length bytes of text, padding trimmed.
		/// </summary>
		internal static string ReadString(byte[] data, int length, ref int offset) {
			offset++;
			var result = TextEncoding.GetString(data, offset, length);
			offset += length;
			return result.Trim(' ', '\0', '\xff');
		}
		/// <summary>
		/// Copies count bytes of a cyclic buffer, starting at pos and wrapping at its end.
		/// </summary>
		internal static byte[] ReadCyclic(byte[] buffer, int pos, int count) {
			return Enumerable.Range(0, count).Select(I => buffer[(pos + I) % buffer.Length]).ToArray();
		}
	}
}

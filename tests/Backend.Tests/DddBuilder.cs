/*
 * Assembles byte images of a driver card download for the tests. Every field is written big-endian
 * by Int. Block wraps data in a five-byte header: a two-byte id, a type byte and a two-byte
 * length. Card concatenates the blocks, including an activity area whose daily records are linked
 * by their lengths and laid into a cyclic buffer, with the second record wrapping round the
 * buffer's end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Backend.Tests
{
    /// <summary>
    /// Builds driver card download files in the standard block layout for the tests.
    /// </summary>
    static class DddBuilder
    {
        public static readonly DateTime Day = new DateTime(2026, 12, 1, 0, 0, 0, DateTimeKind.Utc);

        public static byte[] Block(int id, int type, params byte[][] parts)
        {
            var data = parts.SelectMany(p => p).ToArray();
            // The length takes two bytes, so a block's data must stay under 65536 bytes; above
            // that, the high bits are silently dropped.
            return new byte[] { (byte)(id >> 8), (byte)id, (byte)type, (byte)(data.Length >> 8), (byte)data.Length }.Concat(data).ToArray();
        }

        public static byte[] Int(long value, int size)
        {
            // Takes the low size bytes of value, most significant first. For example, Int(0x1226,
            // 2) gives { 0x12, 0x26 }, and Int(300, 2) gives { 1, 44 }.
            return Enumerable.Range(0, size).Select(i => (byte)(value >> (8 * (size - 1 - i)))).ToArray();
        }

        public static byte[] Time(DateTime utc)
        {
            // Seconds since the Unix epoch, in four bytes. The utc argument should be a UTC time,
            // because the subtraction ignores DateTimeKind.
            return Int((long)(utc - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds, 4);
        }

        public static byte[] Vehicle(string number)
        {
            // Two leading bytes, then the number padded with spaces to 13 ASCII characters: 15
            // bytes in all. A number longer than 13 characters is not cut, and it makes the field
            // longer.
            return new byte[] { 0x2B, 1 }.Concat(Encoding.ASCII.GetBytes(number.PadRight(13))).ToArray();
        }

        /// <summary>
        /// One activity change: slot (0 driver), crew bit, activity and the time of day.
        /// </summary>
        public static byte[] Change(int slot, int crew, int activity, TimeSpan at)
        {
            // Bit 15 holds the slot, bit 14 the crew bit, bits 11 to 13 the activity and the low
            // 11 bits the minutes of the day. At most 1439 minutes fit, within 2047. For example,
            // Change(0, 0, 3, 8 h) is 3<<11 + 480 = 6624, which is 0x19E0.
            return Int((slot << 15) | (crew << 14) | (activity << 11) | (int)at.TotalMinutes, 2);
        }

        public static byte[] DailyRecord(DateTime day, int prevLength, params byte[][] changes)
        {
            // The header takes 12 bytes (2+2+4+2+2) and each change takes 2. So the second field
            // is the record's own length: 18 for three changes and 22 for five. prevLength carries
            // the length of the record before it.
            return new[] { Int(prevLength, 2), Int(12 + changes.Length * 2, 2), Time(day), Int(1, 2), Int(250, 2) }
                .Concat(changes).SelectMany(p => p).ToArray();
        }

        /// <summary>
        /// A card with two vehicles, two events, two places, and two days of activity whose second
        /// record wraps round the end of the cyclic buffer.
        /// </summary>
        public static byte[] Card(DateTime? firstPlace = null)
        {
            var h = new Func<double, TimeSpan>(TimeSpan.FromHours);
            var day1 = DailyRecord(Day.AddDays(-1), 0, Change(0, 0, 0, h(0)), Change(0, 0, 3, h(8)), Change(0, 0, 2, h(12)));
            // day2 points back to day1 through day1's length, 18, and holds a co-driver change
            // (slot 1) between driver changes.
            var day2 = DailyRecord(Day, day1.Length, Change(0, 0, 0, h(0)), Change(0, 1, 3, h(8)), Change(1, 1, 2, h(10)),
                Change(0, 0, 3, h(13)), Change(0, 0, 0, h(17)));
            var buffer = new byte[48];
            // day1 fills offsets 20 to 37 of the 48-byte buffer.
            day1.CopyTo(buffer, 20);
            // day2 starts at offset 38, right after day1. Its 22 bytes run into offsets 38 to 47
            // (10 bytes) and wrap to 0 to 11 (12 bytes).
            for (int i = 0; i < day2.Length; i++) buffer[(38 + i) % buffer.Length] = day2[i];
            return new[] {
                Block(0x0002, 0, new byte[] { 0 }, Int(0x01020304, 4), Int(0x1226, 2), new byte[] { 5, 7 }, new byte[16]),
                Block(0x0501, 0, new byte[] { 1 }, Int(0x0100, 2), new byte[] { 12, 24 }, Int(buffer.Length, 2), Int(84, 2), new byte[] { 112 }),
                Block(0x0501, 1, new byte[128]),
                Block(0x0502, 0, new byte[] { 0x07 }, Time(Day.AddHours(10)), Time(Day.AddHours(10.1)), Vehicle("A123BC"),
                    new byte[] { 0x03 }, Time(Day.AddHours(14)), Time(Day.AddHours(14.5)), Vehicle("B456CD"), new byte[24]),
                Block(0x0505, 0, Int(1, 2), Int(1000, 3), Int(1100, 3), Time(Day.AddHours(8)), Time(Day.AddHours(12)), Vehicle("A123BC"), Int(1, 2),
                    Int(5000, 3), Int(5050, 3), Time(Day.AddHours(13)), Time(Day.AddHours(17)), Vehicle("B456CD"), Int(2, 2)),
                Block(0x0506, 0, new byte[] { 1 }, Time(firstPlace ?? Day.AddHours(7).AddMinutes(55)), new byte[] { 0, 0x2B, 0 }, Int(1000, 3),
                    Time(Day.AddHours(17).AddMinutes(10)), new byte[] { 1, 0x2B, 0 }, Int(5050, 3)),
                Block(0x0504, 0, Int(20, 2), Int(38, 2), buffer),
                Block(0x050E, 0, Time(Day.AddHours(18))),
            }.SelectMany(b => b).ToArray();
        }
    }
}

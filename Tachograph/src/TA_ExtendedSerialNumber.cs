using System;

namespace Tachograph
{
    /// <summary>
    /// Built by reading from a shared offset, which ends up past all four fields.
    /// </summary>
    public sealed class TA_ExtendedSerialNumber
    {
        public readonly int SerialNumber;
        public readonly int Month, Year;
        public readonly int Type, ManufacturerCode;

        #region ctor
        /// <summary>
        /// Используется только внутри
        /// </summary>
        /// <param name="data"></param>
        /// <param name="offset"></param>
        internal TA_ExtendedSerialNumber(byte[] data, ref int offset) {
            // The fields are read in this order: serial int, date short, type byte, manufacturer
            // byte. Callers depend on offset advancing past each one.
            SerialNumber = Extenders.ReadInt(data, ref offset);
            var date = Extenders.ReadShort(data, ref offset);
            // the month and the year's last two digits, BCD: 0x1226 is 12/26
            Month = (date >> 12) * 10 + ((date >> 8) & 0xF);
            Year = ((date >> 4) & 0xF) * 10 + (date & 0xF);
            Type = data[offset]; offset++;
            ManufacturerCode = data[offset]; offset++;
        }
		#endregion
    }
}

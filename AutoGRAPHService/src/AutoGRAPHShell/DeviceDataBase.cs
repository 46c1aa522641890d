using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using AGInterfaces;

namespace AutoGRAPHShell.Classes
{
    /// <summary>
    /// One record of a device: time (UTC), place, speed (km/h), course and named values.
    /// </summary>
    public class DeviceRecord
    {
        public DateTime udt;
        public Coordinates crd;
        public double speed, course;
        public Dictionary<string, object> values;
    }

    /// <summary>
    /// Device data in a folder: dataFolder/serial as 4 lowercase hex digits/*.ain, one record a
    /// line: "time;latitude;longitude;speed;course[;name=value...]", the time in ISO 8601 UTC,
    /// numbers with a '.'. A value is a number, a GUID or else text.
    /// </summary>
    public class DeviceDataBase : IDeviceDataBase
    {
        public string DataFolder { get; private set; }

        public void SetDataFolder(string folder) { DataFolder = folder; }

        public static string DeviceFolder(string dataFolder, int serial)
        {
            return Path.Combine(dataFolder, serial.ToString("x4"));
        }

        /// <summary>
        /// The device's records in time order; a device with no folder has no data to read.
        /// </summary>
        public DeviceRecord[] Records(int serial)
        {
            var folder = DeviceFolder(DataFolder, serial);
            if (!Directory.Exists(folder)) throw new DirectoryNotFoundException("No data of device " + serial + ": " + folder);
            return Directory.GetFiles(folder, "*.ain").SelectMany(File.ReadAllLines).Where(l => l.Trim().Length > 0)
                .Select(Parse).OrderBy(r => r.udt).ToArray();
        }

        public static DeviceRecord Parse(string line)
        {
            var f = line.Split(';');
            Func<string, double> num = s => double.Parse(s, CultureInfo.InvariantCulture);
            return new DeviceRecord
            {
                udt = DateTime.Parse(f[0], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal),
                crd = new Coordinates { latitude = num(f[1]), longitude = num(f[2]) },
                speed = num(f[3]),
                course = num(f[4]),
                values = f.Skip(5).Select(v => v.Split(new[] { '=' }, 2)).Where(v => v.Length == 2).ToDictionary(v => v[0].Trim(), v => Value(v[1].Trim())),
            };
        }

        private static object Value(string text)
        {
            double d;
            Guid g;
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return d;
            if (Guid.TryParse(text, out g)) return g;
            return text;
        }
    }
}

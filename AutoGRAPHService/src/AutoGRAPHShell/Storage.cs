using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using AGInterfaces;
using NLog;

namespace AutoGRAPHShell
{
    /// <summary>
    /// Where schemas are stored.
    /// </summary>
    public interface IStorage
    {
        /// <summary>
        /// The schemas found: "name.xml" for each DevicesSchemes_name.xml.
        /// </summary>
        IEnumerable<string> EnumSchemes();
        T Load<T>(string schemaName, string fileName, bool throwOnError) where T : class, new();
        T AGDLoad<T>(string schemaName, Stream stream, ProgressStatusStub progress) where T : class, new();
    }

    /// <summary>
    /// Schemas in a folder on the local disk, in XML (the .agd element files too).
    /// </summary>
    public class LocalDiskStorage : IStorage
    {
        private const string SCHEME_PREFIX = "DevicesSchemes_";
        private readonly Logger log;
        private readonly XmlReaderSettings xmlSettings, agdSettings;
        private readonly string folder;

        /// <summary>
        /// filePrefix: the folder and the prefix of the storage's own files. Those older than
        /// cleanTimeoutDays are removed.
        /// </summary>
        public LocalDiskStorage(Logger log, XmlReaderSettings xmlSettings, XmlReaderSettings agdSettings, int cleanTimeoutDays, string filePrefix)
        {
            this.log = log;
            this.xmlSettings = xmlSettings;
            this.agdSettings = agdSettings;
            folder = Path.GetDirectoryName(filePrefix);
            if (!Directory.Exists(folder)) return;
            foreach (var old in Directory.GetFiles(folder, Path.GetFileName(filePrefix) + "*")
                .Where(f => File.GetLastWriteTime(f) < DateTime.Now.AddDays(-cleanTimeoutDays)))
                File.Delete(old);
        }

        public IEnumerable<string> EnumSchemes()
        {
            return Directory.GetFiles(folder, SCHEME_PREFIX + "*.xml").Select(f => Path.GetFileName(f).Substring(SCHEME_PREFIX.Length)).ToArray();
        }

        public T Load<T>(string schemaName, string fileName, bool throwOnError) where T : class, new()
        {
            try
            {
                using (var reader = XmlReader.Create(fileName, xmlSettings))
                    return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
            catch (Exception ex)
            {
                log.Error("{0}\t{1}\t{2}", schemaName, fileName, ex.Message);
                if (throwOnError) throw;
                return new T();
            }
        }

        public T AGDLoad<T>(string schemaName, Stream stream, ProgressStatusStub progress) where T : class, new()
        {
            using (var reader = XmlReader.Create(stream, agdSettings))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }
    }

    public static class ServiceSettings
    {
        public static IStorage AppStorage;
    }

    public class ProgressStatusStub { }

    public static class IApplicationDictionary
    {
        public static readonly string DICTIONARY_FILE = Path.DirectorySeparatorChar + "Dictionary.xml";
    }

    public static class StringHelpers
    {
        /// <summary>
        /// The MD5 hash of the password's UTF-8 bytes.
        /// </summary>
        public static byte[] hashPass(string pass)
        {
            using (var md5 = MD5.Create())
                return md5.ComputeHash(Encoding.UTF8.GetBytes(pass ?? ""));
        }

        /// <summary>
        /// The hash (of an even length) in hex, the bytes of each pair swapped.
        /// </summary>
        public static string hashSwapBytes(byte[] hash)
        {
            var swapped = hash.Select((b, i) => hash[i ^ 1]).ToArray();
            return string.Concat(swapped.Select(b => b.ToString("x2")));
        }
    }

    public static class Helpers
    {
        /// <summary>
        /// The first settings object of the type, or null.
        /// </summary>
        public static T To<T>(IAutoGRAPHSettings[] settings) where T : class
        {
            return settings == null ? null : settings.OfType<T>().FirstOrDefault();
        }
    }
}

namespace AutoGRAPHShell.Classes
{
    /// <summary>
    /// A module's stored settings of one kind, for an element (Guid.Empty: for all).
    /// </summary>
    public class SettingsStore
    {
        [XmlAttribute] public string Module;
        [XmlAttribute] public SettingsType Type;
        [XmlAttribute] public ElementType Element;
        [XmlAttribute] public Guid Guid;
        [XmlAnyElement] public XmlElement Value;
    }

    /// <summary>
    /// A schema: the modules it loads with their stored settings, the devices' parameters, the
    /// parameters that name the driver, co-driver, flag, geofences and totals, and the trip
    /// thresholds.
    /// </summary>
    public class SchemeStore
    {
        public string[] Modules = new string[0];
        public SettingsStore[] Settings = new SettingsStore[0];
        public DevPrmInfo[] Parameters = new DevPrmInfo[0];
        public string[] DriverParameters = new string[0], CoDriverParameters = new string[0], FlagParameters = new string[0],
            GeofenceParameters = new string[0], TotalParameters = new string[0];
        /// <summary>
        /// km/h from which a device moves.
        /// </summary>
        public double MinMovingSpeed = 3;
        /// <summary>
        /// Minutes from which a stop is Parking, and from which it ends a trip.
        /// </summary>
        public double ParkingMinutes = 5, TripStopMinutes = 30;
    }

    /// <summary>
    /// The elements of a schema file (an .agd file).
    /// </summary>
    public class ElementsStore
    {
        public ElementNode[] Nodes = new ElementNode[0];
    }

    public class DesktopStore { }
}

namespace AutoGRAPHShell
{
    /// <summary>
    /// The identity of an exchanged schema (.amr): an XML file whose root has the attributes GUID
    /// and Modified.
    /// </summary>
    public class AGSchemeInfo
    {
        public Guid GUID { get; private set; }
        public DateTime Modified { get; private set; }

        public AGSchemeInfo(string fileName)
        {
            var root = System.Xml.Linq.XDocument.Load(fileName).Root;
            GUID = Guid.Parse((string)root.Attribute("GUID"));
            Modified = (DateTime)root.Attribute("Modified");
        }
    }
}

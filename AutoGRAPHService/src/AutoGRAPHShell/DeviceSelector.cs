using System;
using System.Collections.Generic;
using System.Linq;
using AGInterfaces;

namespace AutoGRAPHShell.Classes
{
    /// <summary>
    /// A device and the part that serves its data: moduleIndex 0 the device database, 1 an
    /// external provider.
    /// </summary>
    public class DeviceIOInfo
    {
        public int serial, moduleIndex;
        public InstalledModule ioProvider;
    }

    /// <summary>
    /// The providers of device data by their type names, in index order.
    /// </summary>
    public class AccessManager
    {
        private readonly List<string> providers = new List<string> { typeof(DeviceDataBase).FullName, "External" };
        public int GetModuleIndex(string typeName) { return providers.IndexOf(typeName); }
    }

    /// <summary>
    /// The shell's device selector: the schema's devices, their serials and parameters.
    /// </summary>
    public class DeviceSelector : InstalledModule
    {
        private readonly GlobalSettings settings;
        public OnlinePrm[] DriverPrms = new OnlinePrm[0], CoDriverPrms = new OnlinePrm[0], FlagPrms = new OnlinePrm[0],
            GeofencePrms = new OnlinePrm[0], TotalPrms = new OnlinePrm[0];
        public readonly AccessManager AccessManager = new AccessManager();

        public DeviceSelector(GlobalSettings settings)
        {
            this.settings = settings;
            GUID = Guid.NewGuid();
            ModuleInfo = new ModuleInfo { TypeName = "AutoGRAPHShell.DeviceSelector", Name = "Device selector" };
            ShellProvider = new ShellProvider(settings, this);
        }

        private IEnumerable<ElementNode> Devices
        {
            get { return settings.elementNodes.ContainsKey(ElementType.Device) ? settings.elementNodes[ElementType.Device].Where(n => !n.IsGroup) : new ElementNode[0]; }
        }

        public DeviceIOInfo[] devicesInfo
        {
            get
            {
                return Devices.Select(d => new DeviceIOInfo { serial = d.Serial, moduleIndex = GetDeviceModuleIndex(d.GUID), ioProvider = settings.currentDeviceDatabase }).ToArray();
            }
        }

        /// <summary>
        /// The database that device data is read from.
        /// </summary>
        public SourceInfo GetActiveDeviceDbPrms()
        {
            return new SourceInfo { dataBaseGuid = settings.currentDeviceDatabase.GUID, sourceType = SourceType.INTERNET };
        }

        public Dictionary<Guid, int> GetDevicesSerial(SourceInfo database)
        {
            return Devices.ToDictionary(d => d.GUID, d => d.Serial);
        }

        public int GetDeviceModuleIndex(Guid device)
        {
            return settings.extDevices.Contains(device) ? 1 : 0;
        }

        /// <summary>
        /// The parameters of the devices a provider serves: the totals over a period, the online
        /// values, and those of a trip.
        /// </summary>
        public Tuple<Dictionary<string, ElementParm>, Dictionary<string, ElementParm>, Dictionary<string, ElementParm>> GetAllPrmNames(int moduleIndex)
        {
            Func<IEnumerable<DevPrmInfo>, Dictionary<string, ElementParm>> dic = ps => ps.ToDictionary(p => p.name, p => new ElementParm { source = p });
            return Tuple.Create(dic(TripsComputer.TotalParameters()), dic(settings.scheme.Parameters ?? new DevPrmInfo[0]), dic(TripsComputer.TotalParameters()));
        }
    }
}

using System;
using System.Linq;
using System.Reflection;
using AGInterfaces;
using AutoGRAPHShell.Classes;

namespace AutoGRAPHShell
{
    /// <summary>
    /// The schema whose elements the report functions read.
    /// </summary>
    public static class ElementsInfo
    {
        public static GlobalSettings currentSettings;

        /// <summary>
        /// The name of a device, or "" for an unknown one.
        /// </summary>
        public static string DeviceName(Guid device)
        {
            GroupOrElementInfo info;
            return currentSettings.Guids(ElementType.Device).TryGetValue(device, out info) ? info.Name : "";
        }
    }

    /// <summary>
    /// Functions that report templates may call.
    /// </summary>
    public static class FastReportsExtFunctions
    {
        public static readonly object syncObject = new object();
        public static GetMySettingsDelegate getMySettings;
        public static GetPropsDelegate getProps;

        public static void RegisterFastReportsFunctions()
        {
            foreach (var name in new[] { "DeviceName", "DeviceProperty" })
                FastReport.Utils.RegisteredObjects.AddFunction(typeof(FastReportsExtFunctions).GetMethod(name), "AutoGRAPH");
        }

        public static string DeviceName(Guid device)
        {
            return ElementsInfo.DeviceName(device);
        }

        /// <summary>
        /// A property of a device (inherited ones too), or null when it has none of that name.
        /// </summary>
        public static object DeviceProperty(Guid device, string name)
        {
            var prop = new RegistryProperty(name);
            getProps(ElementType.Device, device, ElementType.Device, true, new[] { prop }, DateTime.Now);
            return prop.value;
        }
    }
}

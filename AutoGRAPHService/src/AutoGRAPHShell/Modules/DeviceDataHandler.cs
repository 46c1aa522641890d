/*
 * Serves the latest values of a device's parameters, read from the shell's device database through
 * the schema's GlobalSettings. Initialize must run first: it takes those settings from the shell
 * provider, which must be the shell's own ShellProvider for the cast to work. OnlineGetPrms merges
 * the values of all records and then adds the place, speed, course and geofence names from the
 * last one. GetSettingsObject and SettingsObjectValidate give the shell the ElmDevComSettings type
 * it deserializes stored communication settings into; the remaining interface members do nothing
 * or return null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using AGInterfaces;
using AutoGRAPHShell.Classes;

namespace AutoGRAPHShell.Modules.DeviceDataHandler
{
    /// <summary>
    /// GetSettingsObject offers ElmDevComSettings only for this kind together with device elements.
    /// </summary>
    public static class SType
    {
        /// <summary>
        /// A device's communication settings: settings common to the element.
        /// </summary>
        public const SettingsType elmDevCommunicationInfo = SettingsType.Graphic;
    }

    /// <summary>
    /// A device's communication settings: a stationary device stands at the given place.
    /// </summary>
    public class ElmDevComSettings : IAutoGRAPHSettings
    {
        public bool stationary { get; set; }
        public double latitude { get; set; }
        public double longitude { get; set; }
        string[] IAutoGRAPHSettings.Descriptions { get { return new[] { "Properties|Communication" }; } }
        Image IAutoGRAPHSettings.Image { get { return null; } }
    }

    /// <summary>
    /// The shell's handler of device data: the latest values of each device's parameters.
    /// </summary>
    [ModuleInfo("Device data handler", "Basic", "Online values of the devices", true, Type = ModuleType.HANDLER)]
    public class DeviceDataHandlerModule : IAutoGRAPHModule, IDeviceDataHandler
    {
        /// <summary>
        /// Null until Initialize runs.
        /// </summary>
        private GlobalSettings settings;

        void IAutoGRAPHModule.Initialize(IAutoGRAPHShell shellProvider) { settings = ((ShellProvider)shellProvider).Settings; }

        /// <summary>
        /// The latest value of each parameter of the device: those of its records, its place,
        /// speed and course, and, under each geofence parameter of the schema, the names of the
        /// geofences it stands in. Throws when the device's data can't be read.
        /// </summary>
        public OnlinePrm[] OnlineGetPrms(Guid deviceGuid, DevOnlineParameters parameters)
        {
            var records = settings.deviceRecords(deviceGuid);
            var values = new Dictionary<string, object>();
            // Later records override earlier ones: {Fuel: 10} then {Fuel: 12, Ign: 1} gives Fuel
            // 12 and Ign 1, while a key missing from later records keeps its older value.
            foreach (var r in records) foreach (var v in r.values) values[v.Key] = v.Value;
            var last = records.LastOrDefault();
            // A device without records gets no place, speed, course or geofence values.
            if (last != null)
            {
                // These keys overwrite record values of the same name.
                values["Latitude"] = last.crd.latitude;
                values["Longitude"] = last.crd.longitude;
                values["Speed"] = last.speed;
                values["Course"] = last.course;
                // Geofences containing the last coordinate, names joined as "Depot, Yard", or an
                // empty string when there are none.
                var inside = string.Join(", ", settings.schemaGeoFences.Where(g => TripsComputer.Contains(g, last.crd)).Select(g => settings.geoFenceGuids[g.ID].Name));
                // The same text goes under every geofence parameter the device selector lists.
                foreach (var p in settings.currentDeviceSelector.GeofencePrms) values[p.amParameterName] = inside;
            }
            // Follows the dictionary's enumeration order.
            return values.Select(v => new OnlinePrm { amParameterName = v.Key, value = v.Value }).ToArray();
        }

        public OnlineInfo GetOnlineInfo(Guid deviceGuid) { return new OnlineInfo(); }

        Tuple<string, string> IAutoGRAPHModule.RecommendedClassName(Type iType) { return null; }

        IAutoGRAPHSettings[] IAutoGRAPHModule.GetSettingsObject(IAutoGRAPHShell baseShellProvider, SettingsType type, ElementType element)
        {
            return type == SType.elmDevCommunicationInfo && element == ElementType.Device ? new IAutoGRAPHSettings[] { new ElmDevComSettings() } : null;
        }

        SettingsValidateResult IAutoGRAPHModule.SettingsObjectValidate(object settingsObject, List<string> validatingLog)
        {
            var s = settingsObject as ElmDevComSettings;
            // On success the object is wrapped in an array; on failure the original object comes
            // back flagged false.
            return s == null ? new SettingsValidateResult(false, settingsObject) : new SettingsValidateResult(true, new IAutoGRAPHSettings[] { s });
        }

        void IAutoGRAPHModule.Close(IAutoGRAPHShell shellProvider) { }
        ModuleControl[] IAutoGRAPHModule.GetModuleControls(IAutoGRAPHShell baseShellProvider, SettingsType type, ElementType element, ModuleControlsFlags flags,
            object modComSettingsObject, object modIndSettingsObject, object grpComSettingsObject, object devComSettingsObject) { return null; }
        void IAutoGRAPHModule.FireChanges(IAutoGRAPHShell shellProvider, SettingsType types, ElementType element, PrevSettingsDelegates previousSettings, Guid senderGuid) { }
        void IAutoGRAPHModule.ServerLog(IAutoGRAPHShell shellProvider, ServerLog serverLog, HostSetting hostSetting, Guid senderGuid) { }
        void IAutoGRAPHModule.ImportSettings(ElementType element, string fileType, Dictionary<string, string> dict, object modComSettingsObject, object modIndSettingsObject,
            ref object grpComSettingsObject, ref object grpIndSettingsObject, ref object devComSettingsObject, ref object devIndSettingsObject, int serialNo) { }
    }
}

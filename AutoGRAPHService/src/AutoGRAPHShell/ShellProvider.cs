/*
 * Gives one installed module its view of the shared GlobalSettings: translated controls, its
 * stored settings, element images, nodes and properties, and trip data built from device records.
 * Image and property lookups walk from an element up its Parent chain, so nearer values win. Both
 * report methods read records through Records and pass them to TripsComputer.Fill with the
 * caller's DataArrays and time span.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AGInterfaces;
using AGInterfaces.Extenders;

namespace AutoGRAPHShell.Classes
{
    /// <summary>
    /// What the shell offers one installed module: the schema's elements, their properties and
    /// the module's settings, and the device data computed for a period.
    /// </summary>
    public class ShellProvider : IAutoGRAPHShell
    {
        private readonly GlobalSettings settings;
        private readonly InstalledModule module;

        internal GlobalSettings Settings { get { return settings; } }

        public ShellProvider(GlobalSettings settings, InstalledModule module)
        {
            this.settings = settings;
            this.module = module;
        }

        /// <summary>
        /// Works depth first: translates the control's Text, then each child's and their
        /// children's, in place, and returns the same control it was given.
        /// </summary>
        public object TranslateContainerControl(Control control)
        {
            control.Text = settings.Translate(control.Text);
            foreach (Control child in control.Controls) TranslateContainerControl(child);
            return control;
        }

        public IAutoGRAPHSettings[] GetMySettings(SettingsType type, ElementType element, Guid guid, InheritType inherit)
        {
            return settings.getSettings(module, type, element, guid, inherit);
        }

        /// <summary>
        /// The element's image, or that of the nearest group above that has one.
        /// </summary>
        public MainImageProps GetImageProps(ElementType element, Guid guid)
        {
            // An unknown element gives null, while a known one with no image anywhere above it
            // gives an empty image. Example: a device with no image, in a group whose node has
            // image "truck", yields "truck"; a nearer group's image would win.
            GroupOrElementInfo info;
            if (!settings.Guids(element).TryGetValue(guid, out info)) return null;
            for (var i = info; i != null; i = i.Parent)
            {
                var node = settings.Node(element, i.GUID);
                if (!string.IsNullOrEmpty(node.Image)) return new MainImageProps { image = node.Image };
            }
            return new MainImageProps { image = "" };
        }

        public GroupOrElementInfo[] GetElementNodes(ElementType element, Guid parent)
        {
            var guids = settings.Guids(element);
            GroupOrElementInfo info;
            // Guid.Empty returns every entry of the type's lookup. Otherwise the first item
            // Flatten yields is dropped, and an unknown parent gives an empty array.
            if (parent == Guid.Empty) return guids.Values.ToArray();
            return guids.TryGetValue(parent, out info) ? info.Flatten(null).Skip(1).ToArray() : new GroupOrElementInfo[0];
        }

        /// <summary>
        /// The element's properties, then (with allInheritedProps) those of the groups above that
        /// it does not have itself; null for an unknown element.
        /// </summary>
        private RegistryProperty[] Properties(ElementType element, Guid guid, bool allInheritedProps)
        {
            GroupOrElementInfo info;
            if (!settings.Guids(element).TryGetValue(guid, out info)) return null;
            var result = new List<RegistryProperty>();
            // The first pass always reads the element itself; later passes up the Parent chain run
            // only with allInheritedProps. A name already taken is skipped, so the nearest owner
            // wins. Example: device Fuel=10 with group Fuel=20 and Owner=X gives Fuel=10 not
            // inherited and Owner=X inherited; without allInheritedProps, only Fuel=10.
            for (var i = info; i != null && (i == info || allInheritedProps); i = i.Parent)
                foreach (var p in settings.Node(element, i.GUID).Properties ?? new RegistryProperty[0])
                    if (!result.Any(r => r.name == p.name))
                        result.Add(new RegistryProperty { name = p.name, type = p.type, value = p.value, inherited = i != info });
            return result.ToArray();
        }

        public Dictionary<string, PropType> GetPropTypes(ElementType element, Guid guid, bool allInheritedProps)
        {
            var props = Properties(element, guid, allInheritedProps);
            // Names are unique after Properties, so ToDictionary cannot meet a duplicate key.
            return props == null ? null : props.ToDictionary(p => p.name, p => p.type);
        }

        public SortedDictionary<string, object> GetPropValues(ElementType element, Guid guid, bool allInheritedProps)
        {
            var props = Properties(element, guid, allInheritedProps);
            return props == null ? null : new SortedDictionary<string, object>(props.ToDictionary(p => p.name, p => p.value));
        }

        public void GetProps(ElementType element, Guid guid, bool allInheritedProps, RegistryProperty[] props, DateTime dt = default(DateTime))
        {
            // Fills the caller's objects in place. A name that is not found, or an unknown
            // element, leaves that object's type, value and inherited as they were. dt is not
            // used.
            var all = Properties(element, guid, allInheritedProps) ?? new RegistryProperty[0];
            foreach (var p in props)
            {
                var found = all.FirstOrDefault(a => a.name == p.name);
                if (found == null) continue;
                p.type = found.type;
                p.value = found.value;
                p.inherited = found.inherited;
            }
        }

        /// <summary>
        /// The device's records, none when it has no data folder; null for an unknown device.
        /// </summary>
        private DeviceRecord[] Records(Guid deviceGuid)
        {
            // Only a missing data folder is caught; it gives an empty array, so the period simply
            // has no records. Any other failure propagates.
            try { return settings.deviceRecords(deviceGuid); } catch (DirectoryNotFoundException) { return new DeviceRecord[0]; }
        }

        public SharedTripInfo[] TripsSelector_GetReportInfo(Guid selectorGuid, Guid deviceGuid, object filter, bool byTrips, DataArrays dataArrays,
            SourceInfo sourceInfo, ReportTimeSpan timeSpan, bool addMovingPointsImplementTimeSpan, bool[] handlerContainsAllDataArrays,
            Func<Guid, ReportTimeSpan> getTimeSpanDelegate = null, ImagesSize imagesSizeDeviceIcons = ImagesSize.SIZE_12, ImagesSize imagesSizeFenceIcons = ImagesSize.SIZE_12)
        {
            var records = Records(deviceGuid);
            // Most parameters are not used. Geofences come from the schema, and a null from
            // Records is passed back as null.
            return records == null ? null : TripsComputer.Fill(settings, records, dataArrays, timeSpan, settings.schemaGeoFences);
        }

        public OnlineInfo Viewer_GetReportInfo(Guid viewerGuid, Guid deviceGuid, SourceType sourceType, object filter, DataArrays dataArrays, bool byTrips,
            ReportTimeSpan timeSpan, ImagesSize imagesSizeDeviceIcons, ImagesSize imagesSizeFenceIcons, GeoFenceArrays geoFences)
        {
            var records = Records(deviceGuid);
            if (records == null) return null;
            // Here the geofences are the caller's, flattened from their nested arrays. The value
            // Fill returns is dropped, and a new, empty OnlineInfo is returned.
            TripsComputer.Fill(settings, records, dataArrays, timeSpan, geoFences.geoFences.SelectMany(g => g).ToArray());
            return new OnlineInfo();
        }
    }
}

/*
 * Holds one loaded schema and the shell's view of it. addAvailableModules must run before
 * loadCurrentScheme, which only installs modules it finds in availableModules. loadCurrentScheme
 * groups the nodes of the element stores by type into node arrays and GUID-keyed trees, creates
 * the shell's own parts, builds the geofences and installs the schema's modules. installModule and
 * getSettings work together: a new module is initialized and then given stored settings, which
 * getSettings deserializes by the type of the module's default settings object. Setting State
 * drives InLoadingEvent, so threads can wait for a loading schema.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using AGInterfaces;
using DevExpress.XtraTreeList;
using KML;
using NLog;

namespace AutoGRAPHShell.Classes
{
    /// <summary>
    /// LOADING resets InLoadingEvent; UNINITIALIZED and LOADED set it.
    /// </summary>
    public enum GlobalSettingsState { UNINITIALIZED, LOADING, LOADED }

    /// <summary>
    /// A parameter of a device, as the device selector lists it.
    /// </summary>
    public class ElementParm
    {
        public DevPrmInfo source;
    }

    /// <summary>
    /// A loaded schema: its elements, settings, modules, and the shell's device selector, trips
    /// selector, viewer and device database.
    /// </summary>
    public class GlobalSettings
    {
        public static readonly Logger logger = LogManager.GetLogger("AutoGRAPHShell");
        public static readonly XmlReaderSettings serializerXmlSettings = new XmlReaderSettings { IgnoreComments = true };
        /// <summary>
        /// Differs from serializerXmlSettings only by also skipping insignificant whitespace.
        /// </summary>
        public static readonly XmlReaderSettings serializerBinarySettings = new XmlReaderSettings { IgnoreComments = true, IgnoreWhitespace = true };

        /// <summary>
        /// With path "data" and name "Main" this gives data/ShellElements_Main.agd, using the
        /// platform's path separator.
        /// </summary>
        public static string ShellElementsPath(string path, string name) { return Path.Combine(path, "ShellElements_" + name + ".agd"); }
        public static string GeoFencesPath(string path, string name) { return Path.Combine(path, "GeoFences_" + name + ".agd"); }
        /// <summary>
        /// Shares the base name of GeoFencesPath and differs only by the .kml extension.
        /// </summary>
        public static string KmlFilePath(string path, string name) { return Path.Combine(path, "GeoFences_" + name + ".kml"); }

        public readonly Guid UID;
        public IStorage storage;
        /// <summary>
        /// Starts unsignaled although state starts as UNINITIALIZED, so a waiter blocks until State
        /// is first assigned a value other than LOADING.
        /// </summary>
        public readonly ManualResetEvent InLoadingEvent = new ManualResetEvent(false);
        private GlobalSettingsState state;
        /// <summary>
        /// Those who wait for a loading schema go on once it is loaded or has failed.
        /// </summary>
        public GlobalSettingsState State
        {
            get { return state; }
            // The event is set for every value but LOADING, so a failed load must still assign
            // State, or waiters keep blocking.
            set { state = value; if (value == GlobalSettingsState.LOADING) InLoadingEvent.Reset(); else InLoadingEvent.Set(); }
        }
        public DateTime LastTouch, LWSchemaFile, LWDevicesFile, LWGeoFencesFile;
        public bool recompiledWhileLoading;

        public SchemeStore scheme = new SchemeStore();
        /// <summary>
        /// Holds groups and elements alike, per type, as loadCurrentScheme found them.
        /// </summary>
        public readonly Dictionary<ElementType, ElementNode[]> elementNodes = new Dictionary<ElementType, ElementNode[]>();
        public readonly Dictionary<ElementType, Dictionary<Guid, GroupOrElementInfo>> elementGuids = new Dictionary<ElementType, Dictionary<Guid, GroupOrElementInfo>>();
        /// <summary>
        /// When no geofences are loaded, each call returns a new empty dictionary, so anything
        /// added to it is lost.
        /// </summary>
        public Dictionary<Guid, GroupOrElementInfo> geoFenceGuids { get { return Guids(ElementType.Geofence); } }
        /// <summary>
        /// The devices served by an external provider.
        /// </summary>
        public readonly HashSet<Guid> extDevices = new HashSet<Guid>();
        /// <summary>
        /// The schema's geofences with their KML shapes, made once the schema is loaded.
        /// </summary>
        public IGeoFence[] schemaGeoFences = new IGeoFence[0];
        /// <summary>
        /// Translation texts by key, filled by loadDictionary and read by Translate.
        /// </summary>
        public readonly Dictionary<string, string> dictionary = new Dictionary<string, string>();

        /// <summary>
        /// Keyed by the attribute's TypeName, or the type's full name when that is null; a later
        /// type with the same key replaces an earlier one.
        /// </summary>
        public readonly Dictionary<string, Type> availableModules = new Dictionary<string, Type>();
        /// <summary>
        /// Kept in install order, so getModule returns the earliest installed match.
        /// </summary>
        public readonly List<InstalledModule> installedModules = new List<InstalledModule>();
        public DeviceSelector currentDeviceSelector;
        /// <summary>
        /// Only currentDeviceDatabase carries a module object; the trips selector and viewer parts
        /// have a null Module.
        /// </summary>
        public InstalledModule currentTripSelector, currentViewer, currentDeviceDatabase;

        public GlobalSettings(Guid uid) { UID = uid; }
        /// <summary>
        /// Settings for a schema loaded anew; the folders are those of the dictionary and modules.
        /// </summary>
        public GlobalSettings(string dictionaryFolder, string modulesFolder) : this(Guid.NewGuid()) { }

        /// <summary>
        /// Unknown types give a fresh empty dictionary that is not stored, so callers never get
        /// null.
        /// </summary>
        public Dictionary<Guid, GroupOrElementInfo> Guids(ElementType type)
        {
            Dictionary<Guid, GroupOrElementInfo> result;
            return elementGuids.TryGetValue(type, out result) ? result : new Dictionary<Guid, GroupOrElementInfo>();
        }

        /// <summary>
        /// The records of a device of the schema, null for an unknown one; throws when its data
        /// can't be read.
        /// </summary>
        public DeviceRecord[] deviceRecords(Guid deviceGuid)
        {
            var device = Node(ElementType.Device, deviceGuid);
            // Needs loadCurrentScheme to have run, since currentDeviceDatabase is null before it.
            return device == null ? null : ((DeviceDataBase)currentDeviceDatabase.Module).Records(device.Serial);
        }

        public ElementNode Node(ElementType type, Guid guid)
        {
            ElementNode[] nodes;
            // A linear scan; the first node with the GUID wins, and null comes back for an unknown
            // type or GUID.
            return elementNodes.TryGetValue(type, out nodes) ? nodes.FirstOrDefault(n => n.GUID == guid) : null;
        }

        /// <summary>
        /// Registers the module classes ([ModuleInfo]) of the assemblies beside the program.
        /// </summary>
        public void addAvailableModules()
        {
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            // Directory files end in .dll first, then .exe; a file that fails to load is skipped
            // instead of stopping the scan.
            var assemblies = Directory.GetFiles(folder, "*.dll").Concat(Directory.GetFiles(folder, "*.exe")).Select(f =>
            {
                try { return Assembly.LoadFrom(f); } catch (Exception) { return null; }
            }).Where(a => a != null);
            foreach (var assembly in assemblies)
            {
                Type[] types;
                // When some types of an assembly can't be loaded, the ones that did load are still
                // registered.
                try { types = assembly.GetTypes(); } catch (ReflectionTypeLoadException ex) { types = ex.Types.Where(t => t != null).ToArray(); }
                // Only concrete IAutoGRAPHModule types; those without ModuleInfoAttribute are
                // passed over below.
                foreach (var type in types.Where(t => typeof(IAutoGRAPHModule).IsAssignableFrom(t) && !t.IsAbstract))
                {
                    var info = type.GetCustomAttribute<ModuleInfoAttribute>();
                    if (info != null) availableModules[info.TypeName ?? type.FullName] = type;
                }
            }
        }

        /// <summary>
        /// Reads the translations: Item elements with key and value attributes.
        /// </summary>
        public void loadDictionary(string fileName, string folder)
        {
            // Cleared first, so a missing file leaves no translations from an earlier call.
            dictionary.Clear();
            if (!File.Exists(fileName)) return;
            // A later Item with the same key overrides an earlier one; an Item without a key
            // attribute yields a null key, which the indexer rejects with ArgumentNullException.
            foreach (var item in XDocument.Load(fileName).Descendants("Item"))
                dictionary[(string)item.Attribute("key")] = (string)item.Attribute("value");
        }

        public string Translate(string text)
        {
            string result;
            // Null or unknown text comes back unchanged: with {"Speed": "Vitesse"}, "Speed" gives
            // "Vitesse" and "Fuel" gives "Fuel".
            return text != null && dictionary.TryGetValue(text, out result) ? result : text;
        }

        /// <summary>
        /// Builds the element trees of the schema's element files, joins the geofences to their
        /// shapes, sets up the shell's own parts and installs the modules the schema names.
        /// </summary>
        public void loadCurrentScheme(SchemeStore scheme, DesktopStore desktop, DesktopStore defaultDesktop, ElementsStore devices,
            KMLBaseObject[] kmlItems, KMLFile kmlFile, ElementsStore shellElements, ElementsStore geoFences, ElementsStore extElements,
            object owner, ref bool recompiled, ref bool recompiledWhileLoading, ref bool modified, List<string> messages)
        {
            this.scheme = scheme;
            // Every node of the external store is added, groups included, and the set is not
            // cleared beforehand.
            foreach (var n in extElements.Nodes ?? new ElementNode[0]) extDevices.Add(n.GUID);
            // Nodes of the four stores are pooled, so one type can draw nodes from several files;
            // a null Nodes array counts as empty.
            var all = new[] { devices, shellElements, geoFences, extElements }.SelectMany(s => s.Nodes ?? new ElementNode[0]).ToArray();
            foreach (var type in all.Select(n => n.Type).Distinct())
            {
                var nodes = all.Where(n => n.Type == type).ToArray();
                // ToDictionary throws ArgumentException when two nodes of one type share a GUID,
                // even from different files.
                var infos = nodes.ToDictionary(n => n.GUID, n => new GroupOrElementInfo
                {
                    GUID = n.GUID, Name = n.Name, Type = n.IsGroup ? GroupNodeType.NODE : GroupNodeType.ELEMENT,
                    kmlObject = type == ElementType.Geofence ? kmlItems.FirstOrDefault(k => k.ID == n.GUID.ToString()) ?? kmlItems.FirstOrDefault(k => k.Name == n.Name) : null,
                });
                // A parent of another type, or an absent one, leaves Parent null, so that node is
                // a root.
                foreach (var n in nodes.Where(n => infos.ContainsKey(n.ParentGUID)))
                    infos[n.GUID].Parent = infos[n.ParentGUID];
                foreach (var info in infos.Values)
                    info.Children = nodes.Where(n => n.ParentGUID == info.GUID && n.GUID != info.GUID).Select(n => infos[n.GUID]).ToArray();
                elementNodes[type] = nodes;
                // Types found in this schema replace their earlier entries; other types keep what
                // an earlier load stored.
                elementGuids[type] = infos;
            }
            // The shell's parts are created before the schema's modules are installed further
            // down.
            currentDeviceDatabase = newShellPart("AutoGRAPHShell.DeviceDataBase", new DeviceDataBase());
            currentDeviceSelector = new DeviceSelector(this);
            currentTripSelector = newShellPart("AutoGRAPHShell.TripsSelector", null);
            currentViewer = newShellPart("AutoGRAPHShell.Viewer", null);
            schemaGeoFences = SchemaGeoFence.Of(this);
            foreach (var name in scheme.Modules ?? new string[0])
            {
                // A module name missing from availableModules is reported in messages instead of
                // throwing; a name listed twice is installed twice, as two instances.
                if (availableModules.ContainsKey(name)) installModule(name);
                else messages.Add("Module not found: " + name);
            }
        }

        private InstalledModule newShellPart(string typeName, object module)
        {
            // The type name doubles as the display name.
            var part = new InstalledModule { GUID = Guid.NewGuid(), Module = module, ModuleInfo = new ModuleInfo { TypeName = typeName, Name = typeName } };
            // The provider is made after the part because it is given the part itself.
            part.ShellProvider = new ShellProvider(this, part);
            return part;
        }

        /// <summary>
        /// Creates a module, translates its texts, initializes it and gives it its settings: the
        /// stored ones, validated by the module, or its defaults.
        /// </summary>
        public InstalledModule installModule(string typeName)
        {
            // Throws KeyNotFoundException for a name that addAvailableModules did not register.
            var type = availableModules[typeName];
            // The true argument lets a non-public parameterless constructor be used.
            var module = (IAutoGRAPHModule)Activator.CreateInstance(type, true);
            // Each string field marked Translatable, public or private, is replaced by its
            // translation; texts with none stay as they are.
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => f.FieldType == typeof(string) && f.IsDefined(typeof(TranslatableAttribute))))
                field.SetValue(module, Translate((string)field.GetValue(module)));
            // Types registered by addAvailableModules always carry this attribute.
            var info = type.GetCustomAttribute<ModuleInfoAttribute>();
            var installed = new InstalledModule
            {
                GUID = Guid.NewGuid(), Module = module,
                ModuleInfo = new ModuleInfo { TypeName = typeName, Name = info.Name, moduleType = info.Type | (module is IViewer ? ModuleType.VIEWER : ModuleType.MODULE) },
            };
            installed.ShellProvider = new ShellProvider(this, installed);
            // Listed before Initialize, so the module is already among installedModules while it
            // initializes.
            installedModules.Add(installed);
            module.Initialize(installed.ShellProvider);
            // Must follow Initialize, as getSettings asks the module for its settings object; with
            // Guid.Empty and itSelf only an entry stored for all elements matches, else the
            // module's defaults are used.
            installed.IndividualSettings = getSettings(installed, SettingsType.ModInd, ElementType.Group, Guid.Empty, InheritType.itSelf)
                ?? module.GetSettingsObject(installed.ShellProvider, SettingsType.ModInd, ElementType.Group);
            return installed;
        }

        /// <summary>
        /// A module's stored settings for an element; with InheritType.Auto, those of the nearest
        /// group above, then those for all elements. Null when none are stored.
        /// </summary>
        public IAutoGRAPHSettings[] getSettings(InstalledModule installed, SettingsType type, ElementType element, Guid guid, InheritType inherit)
        {
            var module = installed.Module as IAutoGRAPHModule;
            // Stored entries must match the module's type name, the settings kind and the element
            // type.
            var stored = (scheme.Settings ?? new SettingsStore[0]).Where(s => s.Module == installed.ModuleInfo.TypeName && s.Type == type && s.Element == element).ToArray();
            var guids = new List<Guid> { guid };
            if (inherit == InheritType.Auto)
            {
                GroupOrElementInfo info;
                // For device D in group G1 inside group G2, the lookup order is D, G1, G2, then
                // Guid.Empty; other inherit types look only at the given GUID.
                if (Guids(element).TryGetValue(guid, out info))
                    for (var p = info.Parent; p != null; p = p.Parent) guids.Add(p.GUID);
                guids.Add(Guid.Empty);
            }
            // The first GUID in that order with an entry wins; among entries for one GUID, the
            // first stored.
            var found = guids.Select(g => stored.FirstOrDefault(s => s.Guid == g)).FirstOrDefault(s => s != null);
            if (found == null || module == null) return null;
            var defaults = module.GetSettingsObject(installed.ShellProvider, type, element);
            // The defaults only supply the type to deserialize into, so without them a stored
            // entry is ignored and null comes back.
            if (defaults == null || defaults.Length == 0) return null;
            object value;
            using (var reader = new XmlNodeReader(found.Value))
                value = new XmlSerializer(defaults[0].GetType()).Deserialize(reader);
            var result = module.SettingsObjectValidate(value, new List<string>());
            // The validated object is returned as is when it is an array, or wrapped in a one-item
            // array.
            return result.SettingsObject as IAutoGRAPHSettings[] ?? new[] { (IAutoGRAPHSettings)result.SettingsObject };
        }

        /// <summary>
        /// The device selector takes the parameters that name the driver, co-driver, flag,
        /// geofences and totals from the schema.
        /// </summary>
        public void updateDeviceSelectorSettings(SchemeStore scheme)
        {
            // Null name lists give empty arrays; each name becomes an OnlinePrm with no value.
            Func<string[], OnlinePrm[]> prms = names => (names ?? new string[0]).Select(n => new OnlinePrm { amParameterName = n }).ToArray();
            // Needs currentDeviceSelector, so this runs only after loadCurrentScheme; each array
            // is replaced, not merged.
            currentDeviceSelector.DriverPrms = prms(scheme.DriverParameters);
            currentDeviceSelector.CoDriverPrms = prms(scheme.CoDriverParameters);
            currentDeviceSelector.FlagPrms = prms(scheme.FlagParameters);
            currentDeviceSelector.GeofencePrms = prms(scheme.GeofenceParameters);
            currentDeviceSelector.TotalPrms = prms(scheme.TotalParameters);
        }

        /// <summary>
        /// The first installed module that is a T; when there is none and create is set, the
        /// first available one that is a T is installed.
        /// </summary>
        public InstalledModule getModule<T>(bool create) where T : class
        {
            var result = installedModules.FirstOrDefault(m => m.Module is T);
            if (result != null || !create) return result;
            // Which of several matching types is picked follows the dictionary's enumeration
            // order; once installed, later calls find it in installedModules.
            var name = availableModules.Where(a => typeof(T).IsAssignableFrom(a.Value)).Select(a => a.Key).FirstOrDefault();
            return name == null ? null : installModule(name);
        }

        public T getModuleProvider<T>(bool create) where T : class
        {
            var result = getModule<T>(create);
            // A module found or installed for T is a T, so the cast gives null only when no module
            // came back.
            return result == null ? null : result.Module as T;
        }

        /// <summary>
        /// The settings call of the report functions.
        /// </summary>
        public object getMySettingsService(IAutoGRAPHShell shellProvider, SettingsType type, ElementType element, Guid guid, InheritType inherit,
            InstalledModule iModule, IAutoGRAPHSettings[] modComSettingsObject, IAutoGRAPHSettings[] modIndSettingsObject, ElementType setupMode,
            ElementNode[] deviceNodes, Dictionary<Guid, GroupOrElementInfo> deviceGuids, List<ElementTreeViewNode> deviceTreeViewNodes, TreeList deviceTreeView,
            ElementNode[] geoFenceNodes, Dictionary<Guid, GroupOrElementInfo> geoFenceGuids, List<ElementTreeViewNode> geoFenceTreeViewNodes, TreeList geoFenceTreeView,
            ElementNode[] driverNodes, Dictionary<Guid, GroupOrElementInfo> driverGuids, List<ElementTreeViewNode> driverTreeViewNodes, TreeList driverTreeView,
            ElementNode[] implementNodes, Dictionary<Guid, GroupOrElementInfo> implementGuids, List<ElementTreeViewNode> implementTreeViewNodes, TreeList implementTreeView,
            ElementNode[] taskNodes, Dictionary<Guid, GroupOrElementInfo> taskGuids, List<ElementTreeViewNode> taskTreeViewNodes, TreeList taskTreeView)
        {
            // Of all the arguments, only iModule, type, element, guid and inherit are used.
            return getSettings(iModule, type, element, guid, inherit);
        }

        /// <summary>
        /// The property call of the report functions.
        /// </summary>
        public void getPropsService(ElementType element, Guid guid, ElementType setupMode, bool allInheritedProps, RegistryProperty[] props, DateTime dt)
        {
            // Passes through the device selector's shell provider, so it needs a loaded schema;
            // setupMode is not passed on.
            currentDeviceSelector.ShellProvider.GetProps(element, guid, allInheritedProps, props, dt);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;

namespace AGInterfaces
{
    /// <summary>
    /// A plug-in module of the shell. The shell creates it, initializes it with its shell
    /// provider, hands it its settings and closes it.
    /// </summary>
    public interface IAutoGRAPHModule
    {
        void Initialize(IAutoGRAPHShell shellProvider);
        /// <summary>
        /// Suggests the module that should serve the given interface; null when none.
        /// </summary>
        Tuple<string, string> RecommendedClassName(Type iType);
        /// <summary>
        /// The default settings of the given kind for an element type; null when there are none.
        /// </summary>
        IAutoGRAPHSettings[] GetSettingsObject(IAutoGRAPHShell baseShellProvider, SettingsType type, ElementType element);
        /// <summary>
        /// Checks stored settings and brings them to the array form GetSettingsObject returns.
        /// </summary>
        SettingsValidateResult SettingsObjectValidate(object settingsObject, List<string> validatingLog);
        void Close(IAutoGRAPHShell shellProvider);
        ModuleControl[] GetModuleControls(IAutoGRAPHShell baseShellProvider, SettingsType type, ElementType element, ModuleControlsFlags flags,
            object modComSettingsObject, object modIndSettingsObject, object grpComSettingsObject, object devComSettingsObject);
        void FireChanges(IAutoGRAPHShell shellProvider, SettingsType types, ElementType element, PrevSettingsDelegates previousSettings, Guid senderGuid);
        void ServerLog(IAutoGRAPHShell shellProvider, ServerLog serverLog, HostSetting hostSetting, Guid senderGuid);
        void ImportSettings(ElementType element, string fileType, Dictionary<string, string> dict,
            object modComSettingsObject, object modIndSettingsObject, ref object grpComSettingsObject, ref object grpIndSettingsObject,
            ref object devComSettingsObject, ref object devIndSettingsObject, int serialNo);
    }

    /// <summary>
    /// A module that shows data of the current source.
    /// </summary>
    public interface IViewer : IAutoGRAPHModule
    {
        void InvalidSources(IAutoGRAPHShell shellProvider, SourceChangeType changeType, Guid senderGuid);
        void SetCurrentEntry(IAutoGRAPHShell shellProvider, int fileID, DateTime udt, PositionType type, bool playerSync, bool canPassFrame, ReportTimeSpanAndType skipTSandType);
        Guid GetCurrentGroupOrDevice(IAutoGRAPHShell shellProvider);
        Guid GetCurrentGroupOrGeoFence(IAutoGRAPHShell shellProvider);
    }

    /// <summary>
    /// A module whose settings can be edited over the web.
    /// </summary>
    public interface IWebProvider
    {
        bool IsSupportSettings(SettingsType type, ElementType element);
        ModuleResourceObject GetResourceObjects(SettingsType type, ElementType element);
        object GetSettingsTemplate(SettingsType type, ElementType element);
    }

    public interface IBarItems
    {
        AGBarItem[] GetModuleBarItems(IAutoGRAPHShell baseShellProvider, ModuleControlsFlags flags, int maxGroupIndex);
    }

    public interface IFieldsProcessing { }
    public interface IDeviceSelector { }
    public interface ITripsSelector { }
    public interface IViewersPlayer { }
    public interface IGeoFenceSelector { }

    /// <summary>
    /// A settings object of a module: Descriptions are '|'-separated captions of its settings pages.
    /// </summary>
    public interface IAutoGRAPHSettings
    {
        string[] Descriptions { get; }
        Image Image { get; }
    }

    /// <summary>
    /// What the shell offers its modules.
    /// </summary>
    public interface IAutoGRAPHShell
    {
        object TranslateContainerControl(System.Windows.Forms.Control control);
        IAutoGRAPHSettings[] GetMySettings(SettingsType type, ElementType element, Guid guid, InheritType inherit);
        MainImageProps GetImageProps(ElementType element, Guid guid);
        /// <summary>
        /// The groups and elements of a kind below the given group (all of them for Guid.Empty).
        /// </summary>
        GroupOrElementInfo[] GetElementNodes(ElementType element, Guid parent);
        Dictionary<string, PropType> GetPropTypes(ElementType element, Guid guid, bool allInheritedProps);
        SortedDictionary<string, object> GetPropValues(ElementType element, Guid guid, bool allInheritedProps);
        /// <summary>
        /// Fills the type, value and inherited flag of each named property.
        /// </summary>
        void GetProps(ElementType element, Guid guid, bool allInheritedProps, RegistryProperty[] props, DateTime dt = default(DateTime));
        /// <summary>
        /// Fills dataArrays with a device's records over the time span, its trips and their
        /// stages; returns the trips, or null when the source has no data for the device.
        /// </summary>
        SharedTripInfo[] TripsSelector_GetReportInfo(Guid selectorGuid, Guid deviceGuid, object filter, bool byTrips, DataArrays dataArrays,
            SourceInfo sourceInfo, ReportTimeSpan timeSpan, bool addMovingPointsImplementTimeSpan, bool[] handlerContainsAllDataArrays,
            Func<Guid, ReportTimeSpan> getTimeSpanDelegate = null, ImagesSize imagesSizeDeviceIcons = ImagesSize.SIZE_12, ImagesSize imagesSizeFenceIcons = ImagesSize.SIZE_12);
        /// <summary>
        /// As TripsSelector_GetReportInfo, with the geofence statuses computed for the given geofences.
        /// </summary>
        OnlineInfo Viewer_GetReportInfo(Guid viewerGuid, Guid deviceGuid, SourceType sourceType, object filter, DataArrays dataArrays, bool byTrips,
            ReportTimeSpan timeSpan, ImagesSize imagesSizeDeviceIcons, ImagesSize imagesSizeFenceIcons, GeoFenceArrays geoFences);
    }
}

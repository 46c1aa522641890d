/*
 * Declares three callback signatures built on AGInterfaces types. GetMySettingsDelegate repeats
 * one group of four parameters for each of five element kinds: device, geofence, driver, implement
 * and task. Each group holds an ElementNode array, a Guid-keyed GroupOrElementInfo dictionary, a
 * list of ElementTreeViewNode and a DevExpress TreeList. GetSerialNumber takes only the device
 * group and returns int?, so a handler may answer null.
 */
using System;
using System.Collections.Generic;
using AGInterfaces;
using DevExpress.XtraTreeList;

namespace AutoGRAPHShell
{
    /// <summary>
    /// Returns void, so a handler can pass results back only through side effects, such as writing
    /// into the props array it receives.
    /// </summary>
    public delegate void GetPropsDelegate (ElementType element, Guid guid, ElementType setupMode, bool allInheritedProps, RegistryProperty[] props, DateTime dt);
    public delegate object GetMySettingsDelegate (IAutoGRAPHShell shellProvider, SettingsType type, ElementType element, Guid guid, InheritType inherit,
        InstalledModule iModule, IAutoGRAPHSettings[] modComSettingsObject, IAutoGRAPHSettings[] modIndSettingsObject, ElementType setupMode,
        ElementNode[] deviceNodes, Dictionary<Guid, GroupOrElementInfo> deviceGuids, List<ElementTreeViewNode> deviceTreeViewNodes, TreeList deviceTreeView,
        ElementNode[] geoFenceNodes, Dictionary<Guid, GroupOrElementInfo> geoFenceGuids, List<ElementTreeViewNode> geoFenceTreeViewNodes, TreeList geoFenceTreeView,
        ElementNode[] driverNodes, Dictionary<Guid, GroupOrElementInfo> driverGuids, List<ElementTreeViewNode> driverTreeViewNodes, TreeList driverTreeView,
        ElementNode[] implementNodes, Dictionary<Guid, GroupOrElementInfo> implementGuids, List<ElementTreeViewNode> implementTreeViewNodes, TreeList implementTreeView,
        ElementNode[] taskNodes, Dictionary<Guid, GroupOrElementInfo> taskGuids, List<ElementTreeViewNode> taskTreeViewNodes, TreeList taskTreeView);
    public delegate int? GetSerialNumber (IAutoGRAPHShell shellProvider, Guid guid,
        InstalledModule iModule, IAutoGRAPHSettings[] modComSettingsObject, IAutoGRAPHSettings[] modIndSettingsObject, ElementType setupMode,
        ElementNode[] deviceNodes, Dictionary<Guid, GroupOrElementInfo> deviceGuids, List<ElementTreeViewNode> deviceTreeViewNodes, TreeList deviceTreeView);
}

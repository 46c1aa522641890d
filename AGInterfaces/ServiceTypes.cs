using System;
using System.Collections.Generic;
using System.Linq;

namespace AGInterfaces
{
    public enum GroupNodeType { NODE, ELEMENT }

    /// <summary>
    /// Which part of a period a computed value covers.
    /// </summary>
    public enum AddValueType { NONE, Total, Trip, Period, Inherited }

    public enum ImagesSize { SIZE_12, SIZE_16, SIZE_24 }

    [Flags]
    public enum ModuleType { MODULE = 0, VIEWER = 1, HANDLER = 2 }

    /// <summary>
    /// A property of an element: name, type, value, and whether it comes from a group above.
    /// </summary>
    public class RegistryProperty
    {
        public string name;
        public PropType type;
        public object value;
        public bool inherited;
        public RegistryProperty() { }
        public RegistryProperty(string name) { this.name = name; }
    }

    /// <summary>
    /// A device, driver, geofence or group as the schema's element files store it.
    /// </summary>
    public class ElementNode
    {
        public Guid GUID;
        public Guid ParentGUID;
        public string Name;
        public ElementType Type;
        public bool IsGroup;
        public int Serial;
        public string Image;
        public RegistryProperty[] Properties;
    }

    public class ElementTreeViewNode { }

    public class ModuleInfo
    {
        public string TypeName;
        public string Name;
        public ModuleType moduleType;
    }

    /// <summary>
    /// A module created for a schema, with its shell provider and its individual settings.
    /// </summary>
    public class InstalledModule
    {
        public Guid GUID;
        public object Module;
        public ModuleInfo ModuleInfo;
        public IAutoGRAPHShell ShellProvider;
        public IAutoGRAPHSettings[] IndividualSettings;
    }

    public class ReportTimeSpan
    {
        public readonly DateTime SD, ED;
        public ReportTimeSpan(DateTime sd, DateTime ed) { SD = sd; ED = ed; }
    }

    public class SourceInfo
    {
        public Guid dataBaseGuid;
        public SourceType sourceType;
    }

    /// <summary>
    /// A geofence shape: a polygon (Lat, Lng per vertex) or a circle of radius R metres.
    /// </summary>
    public interface IGeoFence
    {
        Guid ID { get; }
        bool IsPolygon { get; }
        double R { get; }
        double[] Lat { get; }
        double[] Lng { get; }
    }

    public class GeoFenceArrays
    {
        public IGeoFence[][] geoFences;
        public GeoFenceArrays(IGeoFence[] geoFences) { this.geoFences = new[] { geoFences }; }
    }

    public class InitInfo
    {
        public GeoFenceArrays geoFenceArrays;
        /// <summary>
        /// The sets of geofences (up to four) that points lie in, each with its status number.
        /// </summary>
        public Dictionary<Quadro<Guid>, int> gfStatuses;
    }

    public class ComputeInfo
    {
        public InitInfo initInfo;
    }

    public class DevPrmsGroupInfo
    {
        public string caption;
        public DevPrmInfo[] devPrmInfoArray;
    }

    /// <summary>
    /// One stretch of records, from startPos to endPos of the arrays, with the values of the
    /// tabular parameters over it.
    /// </summary>
    public class StageRun
    {
        public int startPos, endPos;
        public Dictionary<string, object> values;
    }

    /// <summary>
    /// The stretches of one kind of a trip: Moving, Stopped or Parking.
    /// </summary>
    public class RangeStage
    {
        public string name, alias;
        public StageRun[] runs;
    }

    public class SharedTripInfo
    {
        public int startPos, endPos;
        public RangeStage[] rangeStages;
    }

    /// <summary>
    /// A device's records over a period and what is computed from them.
    /// </summary>
    public class DataArrays
    {
        public DateTime[] udt;
        public Coordinates[] crds;
        public double[] speed;
        /// <summary>
        /// The geofence status of each record (-1: in none); see InitInfo.gfStatuses.
        /// </summary>
        public int[] gfStatus;
        public SharedTripInfo[] tripsInfo;
        public DevPrmsGroupInfo[] tripPrmsGroupInfoArray, tabularPrmsGroupInfoArray, finalPrmsGroupInfoArray;
        public Dictionary<string, object> final;
        public ComputeInfo computeInfo;

        /// <summary>
        /// The track of a trip: time, speed and place of each of its records.
        /// </summary>
        public TrackPoint[] TrackPoints(SharedTripInfo trip)
        {
            return Enumerable.Range(trip.startPos, trip.endPos - trip.startPos + 1)
                .Select(i => new TrackPoint { udt = udt[i], speed = speed[i], coordinates = crds[i] }).ToArray();
        }
    }

    public class FinalFields
    {
        public DateTime LastUDT;
        public bool FlightTimeGreater, MoveTimeGreater;
        public double Speed, Course;
        public Coordinates Coords;
    }

    public class SwitchPrm
    {
        public object value;
    }

    public class DevSwitchPrmStatusInfo
    {
        public Guid ID;
    }

    /// <summary>
    /// A parameter of a device by name, with its latest value.
    /// </summary>
    public class OnlinePrm
    {
        public string amParameterName;
        public object value;
    }

    public class DevOnlineParameters
    {
        public readonly int count, skip, timeout;
        public readonly bool onlyValid, withSwitches;
        public DevOnlineParameters(int count, int skip, bool onlyValid, int timeout, bool withSwitches)
        {
            this.count = count; this.skip = skip; this.onlyValid = onlyValid; this.timeout = timeout; this.withSwitches = withSwitches;
        }
    }

    public interface IDeviceDataHandler
    {
        OnlinePrm[] OnlineGetPrms(Guid deviceGuid, DevOnlineParameters parameters);
        OnlineInfo GetOnlineInfo(Guid deviceGuid);
    }

    public interface IDeviceDataBase
    {
        void SetDataFolder(string folder);
    }
}

namespace AGInterfaces.Classes
{
    public class ServerSchemaItem
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public bool State { get; set; }
        public Guid UID { get; set; }
        public DateTime Updated { get; set; }
        public int Length { get; set; }
    }

    public class ServerMapItem { }
    public class ServerReportItem { }

    public class ServerSchemaEnumResult
    {
        public ServerSchemaItem[] Schemas { get; set; }
        public ServerMapItem[] Maps { get; set; }
        public ServerReportItem[] Reports { get; set; }
        public bool ok { get; set; }
        public string msg { get; set; }
    }

    public class SchemaOperationResult
    {
        public bool ok { get; set; }
        public string msg { get; set; }
        public SchemaOperationResult() { }
        public SchemaOperationResult(bool ok, string msg) { this.ok = ok; this.msg = msg; }
    }
}

using System;
using System.Drawing;

namespace AGInterfaces
{
    /// <summary>
    /// Marks a module class for the shell: its name, group, description, and whether the shell
    /// hides it from the user.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ModuleInfoAttribute : Attribute
    {
        public readonly string Name, Group, Description;
        public readonly bool Hidden;
        /// <summary>
        /// The name a schema knows the module by; the class's full name when not set.
        /// </summary>
        public string TypeName { get; set; }
        public ModuleType Type { get; set; }
        public ModuleInfoAttribute(string name, string group, string description, bool hidden)
        {
            Name = name; Group = group; Description = description; Hidden = hidden;
        }
    }

    /// <summary>
    /// Marks a string field that the shell may translate.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class TranslatableAttribute : Attribute { }

    /// <summary>
    /// The kinds of module settings.
    /// </summary>
    public enum SettingsType
    {
        /// <summary>common to the module</summary>
        Module,
        /// <summary>the module's own, of this user</summary>
        ModInd,
        /// <summary>common to a group</summary>
        GrpCom,
        /// <summary>an element's own</summary>
        GroupObject,
        /// <summary>common to an element kind</summary>
        Graphic,
        /// <summary>the viewer's look</summary>
        View,
    }

    public enum ElementType { Device, Group, Driver, Geofence, Implement, Task, Worksession }

    /// <summary>
    /// Auto takes the nearest settings up the tree; itSelf the element's own only.
    /// </summary>
    public enum InheritType { Auto, itSelf }

    public enum SourceChangeType { }
    public enum PositionType { }
    [Flags]
    public enum ModuleControlsFlags { None = 0 }

    /// <summary>
    /// Where the statuses of a parameter's value come from.
    /// </summary>
    public enum StatusesDefinedType { Null, DevUserValue, Groups, Geofences, SelectedDriverTags, SelectedImplementsTags }

    public enum ReturnType { Boolean, Int, Word, Dword, Single, Float, Double, String, Department, Driver }

    public class SettingsValidateResult
    {
        public readonly bool IsValid;
        public readonly object SettingsObject;
        public SettingsValidateResult(bool isValid, object settingsObject)
        {
            IsValid = isValid; SettingsObject = settingsObject;
        }
    }

    public class ModuleResourceObject
    {
        public readonly object Module;
        public readonly ModuleControl[] Controls;
        public ModuleResourceObject(object module, ModuleControl[] controls)
        {
            Module = module; Controls = controls;
        }
    }

    /// <summary>
    /// A settings page or panel of a module.
    /// </summary>
    public class ModuleControl : System.Windows.Forms.UserControl { }

    public sealed class PrevSettingsDelegates { }
    public sealed class ServerLog { }
    public sealed class HostSetting { }
    public class ReportTimeSpanAndType { }
    public class VisibilityInfo { }
    public class OnlineInfo { }
    public class AGBarItem { }
    public class AGBarButton : AGBarItem { }
    public delegate bool CancellationPending();

    /// <summary>
    /// An implement of the fields processing: its width and offset in metres and its sensor.
    /// </summary>
    public class Unit
    {
        public string Name { get; set; }
        public double Width { get; set; }
        public double Offset { get; set; }
        public string Sensor { get; set; }
    }

    public struct SquareInfo
    {
        public static readonly SquareInfo Empty = new SquareInfo();
    }

    public struct Quadro<T>
    {
        public T q1, q2, q3, q4;
    }

    public struct Coordinates
    {
        public double latitude, longitude;
    }

    public class TrackPoint
    {
        public DateTime udt;
        public double speed;
        public Coordinates coordinates;
    }

    public class LocationAddr
    {
        public static readonly LocationAddr Empty = new LocationAddr();
        public string Address;
    }

    /// <summary>
    /// The image of an element: its name and hue.
    /// </summary>
    public class MainImageProps
    {
        public string image;
        public int hue;
    }

    /// <summary>
    /// A point where a watched value switched: its index, time (UTC), previous and new value,
    /// place and address.
    /// </summary>
    public class SwitchPointInfo
    {
        public readonly int Index;
        public readonly DateTime DTEvent;
        public readonly object ValuePrev, Value;
        public readonly Coordinates Point;
        public readonly LocationAddr Address;
        public SwitchPointInfo(int index, DateTime dtEvent, object valuePrev, object value, Coordinates point, LocationAddr address)
        {
            Index = index; DTEvent = dtEvent; ValuePrev = valuePrev; Value = value; Point = point; Address = address;
        }
    }

    /// <summary>
    /// A status of a parameter's value: its caption and image.
    /// </summary>
    public class StatusInfo
    {
        public string description;
        public string imageName;
        [System.Xml.Serialization.XmlIgnore]
        public Image[] smallImages;
    }

    /// <summary>
    /// A device parameter: name, caption, value type, format, unit and the statuses its values show.
    /// </summary>
    public class DevPrmInfo
    {
        public string name, caption, format, unit;
        public ReturnType returnType;
        public StatusesDefinedType onStatusesDefined;
        public StatusInfo[] offStatusInfo, onStatusesInfo;
        public AddValueType addValueType;
        [System.Xml.Serialization.XmlIgnore]
        public DevPrmsGroupInfo parentGroup;
        /// <summary>
        /// The computed value; oidsum is the sum it was computed from, where it is a sum.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public object value, oidsum;
    }

    /// <summary>
    /// A group or element of the schema's tree.
    /// </summary>
    public class GroupOrElementInfo
    {
        public Guid GUID;
        public string Name;
        public GroupNodeType Type;
        public GroupOrElementInfo Parent;
        public GroupOrElementInfo[] Children;
        /// <summary>
        /// The shape of a geofence, read from the schema's KML file.
        /// </summary>
        public object kmlObject;

        /// <summary>
        /// The names of the groups above, from the root, joined by '\'.
        /// </summary>
        public string GroupPath
        {
            get { return Parent == null ? "" : (Parent.Parent == null ? Parent.Name : Parent.GroupPath + "\\" + Parent.Name); }
        }
    }
}

namespace AGInterfaces
{
    public enum SourceType { INTERNET, POSTGRES, MergePref, MergePref2 }

    /// <summary>
    /// The type of a property. The values match those of the service's RPropType, which a
    /// property's type is cast to: the string types give String, the number types Number.
    /// </summary>
    public enum PropType { UNKNOWN = 0, STRING = 0, HIDDENSTRING = 0, INT = 1, SINGLE = 1, DOUBLE = 1, DATETIME = 2, BIGSTRING = 5, IMAGE = 9, FILE = 10, EXTERNALLINK = 13 }

    public class TrackStatusesInfo { }
    public class BorderFrameMap { }

    /// <summary>
    /// What a map frame draws: the car, the track with its statuses, the geofences.
    /// </summary>
    public class SettingsFrameMap
    {
        public bool IsDrawCar, IsDrawTrack, IsDrawGeoFences, IsShowDirectionTrack;
        public TrackPoint[] externalArrayTrack;
        public TrackStatusesInfo[] externalArrayTrackStatuses;
        public BorderFrameMap autoScalingBorder;
    }
}

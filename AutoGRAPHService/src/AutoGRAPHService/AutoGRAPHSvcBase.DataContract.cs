/*
 * Defines the serializable result objects the service hands to clients, each a set of plain
 * properties over private fields, plus internal constructors that copy data out of shell,
 * registry, KML and parameter objects. RDeviceItem reads its stationary location from one shell's
 * settings and its registry properties from another shell, and keeps only property types listed in
 * AutoGRAPHSvcBase.PropTypeTable. RParameters builds three RParameter lists, and each RParameter
 * turns on- and off-status info into a sorted RParameterStatus array. RGeoFence flattens a KML
 * polygon or point into parallel latitude and longitude arrays. Coordinates are rounded to 8
 * decimals in RPoint and to 7 in geofences.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AutoGRAPHService
{
    /// <summary>
    /// Tachograph item that adds an event type to whatever TachoBaseItem carries.
    /// </summary>
    public class TachoEventItem : TachoBaseItem
    {
        private TR_EventType m_Event;
        public TachoEventItem()
            : base()
        { 
        }

        public TR_EventType Event { get { return m_Event; } set { m_Event = value; } }
    }

    /// <summary>
    /// Tachograph card record holding the card ID, its creation time and the driver name.
    /// </summary>
    public class TachoCardItem
    {
        private string m_ID;
        private DateTime m_Created;
        private string m_DriverName;

        public TachoCardItem()
        { 
        }

        public string ID { get { return m_ID; } set { m_ID = value; } }
        public DateTime Created { get { return m_Created; } set { m_Created = value; } }
        public string DriverName { get { return m_DriverName; } set { m_DriverName = value; } }
    }

    /// <summary>
    /// Points Range with only Lat and Lng
    /// </summary>
    public class RPoint
    {
        private double m_Lat;
        private double m_Lng;

        public RPoint() { }
        /// <summary>
        /// Both constructors round to 8 decimal places, so a latitude of 55.123456789 is stored as
        /// 55.12345679. The property setters do not round, and the parameterless constructor leaves
        /// both values at 0.
        /// </summary>
        public RPoint(AGInterfaces.Coordinates c)
        {
            Lat = Math.Round(c.latitude, 8);
            Lng = Math.Round(c.longitude, 8); 
        }
        public RPoint(double _lat, double _lng)
        {
            Lat = Math.Round(_lat, 8);
            Lng = Math.Round(_lng, 8);
        }

        public double Lat { get { return m_Lat; } set { m_Lat = value; } }
        public double Lng { get { return m_Lng; } set { m_Lng = value; } }
    }

    /// <summary>
    /// Результат EnumDevices
    /// </summary>
    public class REnumDevices
    {
        /// <summary>
        /// Groups and devices are returned as two separate flat arrays rather than as a nested
        /// tree.
        /// </summary>
        private RGroupItem[] m_Groups;
        private RDeviceItem[] m_Items;

        public REnumDevices() { }

        public RGroupItem[] Groups { get { return m_Groups; } set { m_Groups = value; } }
        public RDeviceItem[] Items { get { return m_Items; } set { m_Items = value; } }
    }

    /// <summary>
    /// устройство для отображения в списке
    /// </summary>
    public class RDeviceItem : RGroupItem
    {
        private int m_Serial;
        private bool m_Allowed;
        private RProperty[] m_Properties;
        private RPoint m_FixedLocation;

        public RDeviceItem() { }
        /// <summary>
        /// The device identity comes from the element info, the stationary location from the
        /// settings of shell, and the property list from su. Serial and allowed are taken as given
        /// from the caller.
        /// </summary>
        internal RDeviceItem(int serial, bool allowed, 
                             AGInterfaces.GroupOrElementInfo i, 
                             AGInterfaces.IAutoGRAPHShell su, 
                             AGInterfaces.IAutoGRAPHShell shell)
        {
            ID = i.GUID;
            Allowed = allowed;
            // ParentID stays null for an element without a parent.
            ParentID = i.Parent == null ? (Guid?)null : i.Parent.GUID;
            Name = i.Name;
            Serial = serial;

            // Текущие настройки устройства
            var me = shell
                .GetMySettings(AutoGRAPHShell.Modules.DeviceDataHandler.SType.elmDevCommunicationInfo, AGInterfaces.ElementType.Device, i.GUID, AGInterfaces.InheritType.itSelf)
                .OfType<AutoGRAPHShell.Modules.DeviceDataHandler.ElmDevComSettings>().FirstOrDefault();
            // если устройство локейшн, то определяем координаты локейшена
            if (me != null)
                if (me.stationary) FixedLocation = new RPoint(me.latitude, me.longitude);

            // Asks su for the device's property types, passing true as the third argument both
            // here and to GetProps below.
            var props = su.GetPropTypes(AGInterfaces.ElementType.Device, i.GUID, true);
            // A null result becomes an empty dictionary, so Properties ends up as an empty array
            // instead of the Select below throwing.
            if (props == null) props = new Dictionary<string, AGInterfaces.PropType>();
            // Builds one RegistryProperty per property-type key, seeded only with the name.
            var regProps = props.Select(n => new AGInterfaces.RegistryProperty(n.Key)).ToArray();
            // GetProps receives the same array that is filtered below, and its return value is not
            // used.
            su.GetProps(AGInterfaces.ElementType.Device, i.GUID, true,
                             regProps, default(DateTime));
            // Drops every property whose type is not in PropTypeTable, then wraps each remaining
            // one in an RProperty.
            Properties = regProps.Where(n => AutoGRAPHSvcBase.PropTypeTable.Contains(n.type)).Select(n => new RProperty(n)).ToArray();
        }

        public int Serial { get { return m_Serial; } set { m_Serial = value; } }
        public bool Allowed { get { return m_Allowed; } set { m_Allowed = value; } }
        public RProperty[] Properties { get { return m_Properties; } set { m_Properties = value; } }
        public RPoint FixedLocation { get { return m_FixedLocation; } set { m_FixedLocation = value; } }
    }

    public class RProperty
    {
        private bool m_Inherited;
        private RPropType m_Type;
        private string m_Name;
        private object m_Value;

        public RProperty() { }

        /// <summary>
        /// The registry type is cast straight to RPropType, so the two enums are matched by numeric
        /// value and not by name.
        /// </summary>
        internal RProperty(AGInterfaces.RegistryProperty p)
        {
            Name = p.name;
            Value = p.value;
            Inherited = p.inherited;
            Type = (RPropType)p.type;
        }
        public bool Inherited { get { return m_Inherited; } set { m_Inherited = value; } }
        public RPropType Type { get { return m_Type; } set { m_Type = value; } }
        public string Name { get { return m_Name; } set { m_Name = value; } }
        public object Value { get { return m_Value; } set { m_Value = value; } }
    }

    public class RParameters
    {
        private Guid m_ID;
        private string m_Name;
        private RParameter[] m_FinalParams;
        private RParameter[] m_OnlineParams;
        private RParameter[] m_TripsParams;

        public RParameters() { }

        /// <summary>
        /// ID and Name are copied from the device item. In each dictionary only the source of every
        /// value is used and the keys are discarded, so each array follows that dictionary's
        /// enumeration order.
        /// </summary>
        internal RParameters(RDeviceItem i,
            Dictionary<string, AutoGRAPHShell.Classes.ElementParm> finalParams,
            Dictionary<string, AutoGRAPHShell.Classes.ElementParm> onlineParams,
            Dictionary<string, AutoGRAPHShell.Classes.ElementParm> tripsParams)
        {
            ID = i.ID;
            Name = i.Name;

            FinalParams = finalParams.Select(n => new RParameter(n.Value.source)).ToArray();
            OnlineParams = onlineParams.Select(n => new RParameter(n.Value.source)).ToArray();
            TripsParams = tripsParams.Select(n => new RParameter(n.Value.source)).ToArray();
        }

        public Guid ID { get { return m_ID; } set { m_ID = value; } }
        public string Name { get { return m_Name; } set { m_Name = value; } }
        public RParameter[] FinalParams { get { return m_FinalParams; } set { m_FinalParams = value; } }
        public RParameter[] OnlineParams { get { return m_OnlineParams; } set { m_OnlineParams = value; } }
        public RParameter[] TripsParams { get { return m_TripsParams; } set { m_TripsParams = value; } }
    }

    public class RParameter
    {
        private string m_Name;
        private string m_Caption;
        private string m_GroupName;
        private AGInterfaces.ReturnType m_ReturnType;
        private AGInterfaces.AddValueType m_ValueType;
        private string m_Unit;
        private string m_Format;
        private RParameterStatus[] m_Statuses;

        public RParameter() { }

        /// <summary>
        /// Copies display metadata from the parameter info. GroupName becomes an empty string when
        /// the parameter has no parent group.
        /// </summary>
        internal RParameter(AGInterfaces.DevPrmInfo i)
        {
            Caption = i.caption;
            Name = i.name;
            GroupName = i.parentGroup == null ? "" : i.parentGroup.caption;
            Format = i.format;
            ReturnType = i.returnType;
            Unit = i.unit;
            ValueType = i.addValueType;

            // On-statuses take their position in onStatusesInfo plus one as Value, so three entries
            // give 1, 2 and 3. When onStatusesInfo is null the list is empty.
            var on = i.onStatusesInfo == null ? new RParameterStatus[] { } : Enumerable.Range(0, i.onStatusesInfo.Length).Select(n => new RParameterStatus(n + 1, i.onStatusesInfo[n].description));
            // Only the first off-status is used, and it gets Value 0.
            var off = i.offStatusInfo == null || i.offStatusInfo.Length == 0 ? new RParameterStatus[] { } : new RParameterStatus[] { new RParameterStatus(0, i.offStatusInfo[0].description) };
            // Example: on 1, 2 plus off 0 gives off 0, on 1, on 2.
            Statuses = on.Concat(off).OrderBy(n => n.Value).ToArray();

        }

        public string Name { get { return m_Name; } set { m_Name = value; } }
        public string Caption { get { return m_Caption; } set { m_Caption = value; } }
        public string GroupName { get { return m_GroupName; } set { m_GroupName = value; } }
        public AGInterfaces.ReturnType ReturnType { get { return m_ReturnType; } set { m_ReturnType = value; } }
        public AGInterfaces.AddValueType ValueType { get { return m_ValueType; } set { m_ValueType = value; } }
        public string Unit { get { return m_Unit; } set { m_Unit = value; } }
        public string Format { get { return m_Format; } set { m_Format = value; } }
        public RParameterStatus[] Statuses { get { return m_Statuses; } set { m_Statuses = value; } }
    }

    /// <summary>
    /// One selectable state of a parameter, where Value is the state's number and Caption its
    /// description.
    /// </summary>
    public class RParameterStatus
    {
        private int m_Value;
        private string m_Caption;
        private Guid m_ReferenceID;

        public RParameterStatus() { }

        /// <summary>
        /// Sets only Value and Caption, so ReferenceID stays Guid.Empty for statuses built from
        /// parameter info.
        /// </summary>
        internal RParameterStatus(int value, string caption)
        {
            Value = value;
            Caption = caption;
        }

        public int Value { get { return m_Value; } set { m_Value = value; } }
        public string Caption { get { return m_Caption; } set { m_Caption = value; } }
        public Guid ReferenceID { get { return m_ReferenceID; } set { m_ReferenceID = value; } }
    }

    /// <summary>
    /// Holds only a schema name.
    /// </summary>
    public class RSchema
    {
        private string m_Name;
        public RSchema() { }

        public string Name { get { return m_Name; } set { m_Name = value; } }
    }

    /// <summary>
    /// GeoFence base object
    /// </summary>
    public class RGeoFenceBase : AGInterfaces.IGeoFence
    {
        /// <summary>
        /// Lat and Lng are parallel arrays: for a polygon they hold one entry per vertex, and for a
        /// circle they hold the single centre point, with R as the radius.
        /// </summary>
        Guid m_ID;
        private string m_Name;
        private bool m_IsPolygon;
        private double m_R;
        private double[] m_Lat;
        private double[] m_Lng;

        public RGeoFenceBase() { }

        public Guid ID { get { return m_ID; } set { m_ID = value; } }
        public string Name { get { return m_Name; } set { m_Name = value; } }
        public bool IsPolygon { get { return m_IsPolygon; } set { m_IsPolygon = value; } }
        public double R { get { return m_R; } set { m_R = value; } }
        public double[] Lat { get { return m_Lat; } set { m_Lat = value; } }
        public double[] Lng { get { return m_Lng; } set { m_Lng = value; } }
    }

    /// <summary>
    /// GeoFence - location and boundaries
    /// </summary>
    public class RGeoFence : RGeoFenceBase
    {
        private string m_ImageName;
        public RGeoFence() : base() {}
        /// <summary>
        /// ImageName falls back to an empty string when no image settings are given. If the KML
        /// object is neither a polygon nor a point, IsPolygon and R stay false and 0, and Lat and
        /// Lng stay null.
        /// </summary>
        public RGeoFence(AGInterfaces.GroupOrElementInfo i, AGInterfaces.MainImageProps mipSettings)
        {
            ID = i.GUID;
            Name = i.Name;
            ImageName = mipSettings == null ? "" : mipSettings.image;
            // The arrays are sized to the polygon's point count, and each vertex is rounded to 7
            // decimals, so 37.12345678 becomes 37.1234568.
            if (i.kmlObject is KML.KMLPolygon)
            {
                IsPolygon = true;
                var p = i.kmlObject as KML.KMLPolygon;
                Lat = new double[p.Points.Count];
                Lng = new double[p.Points.Count];
                for (int j = 0; j < Lat.Length; j++)
                {
                    Lat[j] = Math.Round(p.Points[j].Lat, 7);
                    Lng[j] = Math.Round(p.Points[j].Lng, 7);
                }
                // Polygons carry no radius, so R is set to 0.
                R = 0;
            }
            else if (i.kmlObject is KML.KMLPoint)
            {
                IsPolygon = false;
                var p = i.kmlObject as KML.KMLPoint;
                // A point geofence is a circle, with the radius taken from the KML point and a
                // one-element coordinate array.
                R = p.Radius;
                Lat = new double[] { Math.Round(p.Lat, 7) };
                Lng = new double[] { Math.Round(p.Lng, 7) };
            }
        }

        public string ImageName { get { return m_ImageName; } set { m_ImageName = value; } }
    }

    /// <summary>
    /// Holds the list of stages to show for a device.
    /// </summary>
    public class RDeviceInfo
    {
        private RDeviceStage[] m_Stages;

        public RDeviceInfo() { }

        public RDeviceStage[] Stages { get { return m_Stages; } set { m_Stages = value; } }
    }

    public class RDeviceStage
    {
        private string m_Name;
        private string m_Parameter;
        private bool m_IsGroup;
        private string m_Caption;
        private string m_Image;

        public RDeviceStage() { }
        /// <summary>
        /// Name and Parameter both take filterName, so the two properties hold the same value.
        /// IsGroup is true only when the stage filter is OnlyGroups.
        /// </summary>
        internal RDeviceStage(AutoGRAPHShell.Modules.StagesViewer.ParamTabStages stg)
        {
            Name = stg.filterName;
            Image = stg.imageName;
            Caption = stg.caption;
            Parameter = stg.filterName;
            IsGroup = stg.filter == AutoGRAPHShell.Modules.StagesViewer.ParametersFilter.OnlyGroups;
        }

        public string Name { get { return m_Name; } set { m_Name = value; } }
        public string Parameter { get { return m_Parameter; } set { m_Parameter = value; } }
        public bool IsGroup { get { return m_IsGroup; } set { m_IsGroup = value; } }
        public string Caption { get { return m_Caption; } set { m_Caption = value; } }
        public string Image { get { return m_Image; } set { m_Image = value; } }
    }
}

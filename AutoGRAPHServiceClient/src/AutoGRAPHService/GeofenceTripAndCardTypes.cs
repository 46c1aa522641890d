using System;
using System.Collections.Generic;

namespace AutoGRAPHService {

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Autograph.TransferObjects.GetGeoFences")]
public partial class RGeoFence : object {
    
    private System.Collections.Generic.Dictionary<string, object> ExtraPropertiesField;
    
    private System.Guid IDField;
    
    private System.Collections.Generic.Dictionary<string, object> PropertiesField;
    
    private System.Nullable<RGeoFenceShape> ShapeField;
    
    private System.Collections.Generic.Dictionary<RGeoFenceType, bool> TypeFlagsField;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
    public System.Collections.Generic.Dictionary<string, object> ExtraProperties
    {
        get { return ExtraPropertiesField; }
        set { ExtraPropertiesField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
    public System.Guid ID
    {
        get { return IDField; }
        set { IDField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
    public System.Collections.Generic.Dictionary<string, object> Properties
    {
        get { return PropertiesField; }
        set { PropertiesField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
    public System.Nullable<RGeoFenceShape> Shape
    {
        get { return ShapeField; }
        set { ShapeField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
    public System.Collections.Generic.Dictionary<RGeoFenceType, bool> TypeFlags
    {
        get { return TypeFlagsField; }
        set { TypeFlagsField = value; }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/AutoGRAPHUtil")]
public enum RGeoFenceShape {
    
    Circle,
    
    Rectangle,
    
    Polygone,
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Autograph.TransferObjects.GetRouteSegments" +
    "")]
public partial class RRouteSegment : object {
    
    private double[] DistanceField;
    
    private System.Collections.Generic.Dictionary<string, object> ExtraInfoField;
    
    private System.Nullable<double> HeadingField;
    
    private double LengthField;
    
    private int OffsetField;
    
    private RPoint[] PointsField;
    
    private string RouteNumField;
    
    private System.Nullable<int> RouteTypeField;
    
    private double SpeedField;
    
    private double[] TimeField;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
    public double[] Distance
    {
        get { return DistanceField; }
        set { DistanceField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
    public System.Collections.Generic.Dictionary<string, object> ExtraInfo
    {
        get { return ExtraInfoField; }
        set { ExtraInfoField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
    public System.Nullable<double> Heading
    {
        get { return HeadingField; }
        set { HeadingField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
    public double Length
    {
        get { return LengthField; }
        set { LengthField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
    public int Offset
    {
        get { return OffsetField; }
        set { OffsetField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=5)]
    public RPoint[] Points
    {
        get { return PointsField; }
        set { PointsField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=6)]
    public string RouteNum
    {
        get { return RouteNumField; }
        set { RouteNumField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=7)]
    public System.Nullable<int> RouteType
    {
        get { return RouteTypeField; }
        set { RouteTypeField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=8)]
    public double Speed
    {
        get { return SpeedField; }
        set { SpeedField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=9)]
    public double[] Time
    {
        get { return TimeField; }
        set { TimeField = value; }
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Autograph.TransferObjects.GetTripStage")]
public partial class RTripStage : object {
    
    private RTripItem ArriveField;
    
    private RTripItem DepartureField;
    
    private RTripItem EndField;
    
    private Autograph.DAO.Models.Route RouteField;
    
    private RTripItem StartField;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
    public RTripItem Arrive
    {
        get { return ArriveField; }
        set { ArriveField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
    public RTripItem Departure
    {
        get { return DepartureField; }
        set { DepartureField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
    public RTripItem End
    {
        get { return EndField; }
        set { EndField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
    public Autograph.DAO.Models.Route Route
    {
        get { return RouteField; }
        set { RouteField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
    public RTripItem Start
    {
        get { return StartField; }
        set { StartField = value; }
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/AutoGRAPHEngine")]
public partial class RTripItem : object {
    
    private System.Nullable<int> IDField;
    
    private POINT_TYPE TypeField;
    
    private LOCATION_TYPE location_typeField;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
    public System.Nullable<int> ID
    {
        get { return IDField; }
        set { IDField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
    public POINT_TYPE Type
    {
        get { return TypeField; }
        set { TypeField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
    public LOCATION_TYPE location_type
    {
        get { return location_typeField; }
        set { location_typeField = value; }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/AutoGRAPHUtil")]
public enum RGeoFenceType {
    
    GPS,
    
    GSM,
    
    RFID,
    
    CAN,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/AutoGRAPHEngine")]
public enum POINT_TYPE {
    
    START,
    
    END,
    
    ARRIVE,
    
    DEPARTURE,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/AutoGRAPHEngine")]
public enum LOCATION_TYPE {
    
    GPS,
    
    GEOFENCE,
    
    SOG,
    
    RPM,
    
    MOTION,
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Autograph.TransferObjects.GetTripItems")]
public partial class RTripItemContainer : object {
    
    private RTripItem[] EndsField;
    
    private RTripItem[] GapsField;
    
    private RTripItem[] StopsField;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
    public RTripItem[] Ends
    {
        get { return EndsField; }
        set { EndsField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
    public RTripItem[] Gaps
    {
        get { return GapsField; }
        set { GapsField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
    public RTripItem[] Stops
    {
        get { return StopsField; }
        set { StopsField = value; }
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autograph.eu/internal")]
public partial class TachoCardItems : object {
    
    private TachoCardItem ItemField;
    
    private byte[] ReportField;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
    public TachoCardItem Item
    {
        get { return ItemField; }
        set { ItemField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
    public byte[] Report
    {
        get { return ReportField; }
        set { ReportField = value; }
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/AutoGRAPHUtil")]
public partial class TachoCardItem : object {
    
    private System.Nullable<System.DateTime> DownloadedField;
    
    private string DriverIDField;
    
    private int Driver_slotField;
    
    private System.Nullable<System.DateTime> EndField;
    
    private string Driver_countryField;
    
    private bool Driver_lockedField;
    
    private System.Nullable<System.DateTime> InsertedField;
    
    private string Driver_licensing_authorityField;
    
    private string Driver_identificationField;
    
    private System.Nullable<System.DateTime> StartField;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
    public System.Nullable<System.DateTime> Downloaded
    {
        get { return DownloadedField; }
        set { DownloadedField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
    public string DriverID
    {
        get { return DriverIDField; }
        set { DriverIDField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
    public int Driver_slot
    {
        get { return Driver_slotField; }
        set { Driver_slotField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
    public System.Nullable<System.DateTime> End
    {
        get { return EndField; }
        set { EndField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
    public string Driver_country
    {
        get { return Driver_countryField; }
        set { Driver_countryField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=5)]
    public bool Driver_locked
    {
        get { return Driver_lockedField; }
        set { Driver_lockedField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=6)]
    public System.Nullable<System.DateTime> Inserted
    {
        get { return InsertedField; }
        set { InsertedField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=7)]
    public string Driver_licensing_authority
    {
        get { return Driver_licensing_authorityField; }
        set { Driver_licensing_authorityField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=8)]
    public string Driver_identification
    {
        get { return Driver_identificationField; }
        set { Driver_identificationField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=9)]
    public System.Nullable<System.DateTime> Start
    {
        get { return StartField; }
        set { StartField = value; }
    }
}
}

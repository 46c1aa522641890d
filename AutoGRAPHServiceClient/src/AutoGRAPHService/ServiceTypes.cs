using System;
using System.Collections.Generic;

namespace AutoGRAPHService {

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autograph.eu/internal")]
public partial class RSchema : object {
    
    private System.Nullable<long> AccessField;
    
    private System.Nullable<bool> AllowAllField;
    
    private System.Nullable<long> IDField;
    
    private string NameField;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
    public System.Nullable<long> Access
    {
        get { return AccessField; }
        set { AccessField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
    public System.Nullable<bool> AllowAll
    {
        get { return AllowAllField; }
        set { AllowAllField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
    public System.Nullable<long> ID
    {
        get { return IDField; }
        set { IDField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
    public string Name
    {
        get { return NameField; }
        set { NameField = value; }
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Autograph.TransferObjects.EnumDevices")]
public partial class REnumDevices : object {
    
    private System.Collections.Generic.Dictionary<System.Guid, string> DevicesField;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
    public System.Collections.Generic.Dictionary<System.Guid, string> Devices
    {
        get { return DevicesField; }
        set { DevicesField = value; }
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Autograph.TransferObjects.EnumGeofences")]
public partial class REnumGeofences : object {
    
    private System.Collections.Generic.Dictionary<System.Guid, string> GeofencesField;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
    public System.Collections.Generic.Dictionary<System.Guid, string> Geofences
    {
        get { return GeofencesField; }
        set { GeofencesField = value; }
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Autograph.TransferObjects.EnumDrivers")]
public partial class REnumDrivers : object {
    
    private System.Collections.Generic.Dictionary<int, string> DriversField;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
    public System.Collections.Generic.Dictionary<int, string> Drivers
    {
        get { return DriversField; }
        set { DriversField = value; }
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Autograph.TransferObjects.GetDevicesInfo")]
public partial class RDeviceInfo : object {
    
    private System.Collections.Generic.Dictionary<System.Guid, string> DevicesField;
    
    private System.Guid[] OnlineField;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
    public System.Collections.Generic.Dictionary<System.Guid, string> Devices
    {
        get { return DevicesField; }
        set { DevicesField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
    public System.Guid[] Online
    {
        get { return OnlineField; }
        set { OnlineField = value; }
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Autograph.TransferObjects.EnumReportStatus")]
public partial class ReportStatus : object {
    
    private string ErrorField;
    
    private System.Collections.Generic.Dictionary<string, byte[]> FilesField;
    
    private bool IsCanceledField;
    
    private double SamplesProcessedField;
    
    private System.TimeSpan TimeSpentField;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
    public string Error
    {
        get { return ErrorField; }
        set { ErrorField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
    public System.Collections.Generic.Dictionary<string, byte[]> Files
    {
        get { return FilesField; }
        set { FilesField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
    public bool IsCanceled
    {
        get { return IsCanceledField; }
        set { IsCanceledField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
    public double SamplesProcessed
    {
        get { return SamplesProcessedField; }
        set { SamplesProcessedField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
    public System.TimeSpan TimeSpent
    {
        get { return TimeSpentField; }
        set { TimeSpentField = value; }
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autograph.eu/internal")]
public partial class ROnlineInfo : object {
    
    private System.Nullable<long> StateField;
    
    private System.Nullable<int> UShiftField;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
    public System.Nullable<long> State
    {
        get { return StateField; }
        set { StateField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
    public System.Nullable<int> UShift
    {
        get { return UShiftField; }
        set { UShiftField = value; }
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autograph.eu/internal")]
public partial class RParameters : object {
    
    private System.DateTime LatestLocationField;
    
    private System.Collections.Generic.Dictionary<string, object> ParametersField;
    
    private System.DateTime ReceivedField;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
    public System.DateTime LatestLocation
    {
        get { return LatestLocationField; }
        set { LatestLocationField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
    public System.Collections.Generic.Dictionary<string, object> Parameters
    {
        get { return ParametersField; }
        set { ParametersField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
    public System.DateTime Received
    {
        get { return ReceivedField; }
        set { ReceivedField = value; }
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Autograph.TransferObjects.GetTrips")]
public partial class RTrips : object {
    
    private System.Guid[] OngoingTripsField;
    
    private System.Guid[] TripsField;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
    public System.Guid[] OngoingTrips
    {
        get { return OngoingTripsField; }
        set { OngoingTripsField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
    public System.Guid[] Trips
    {
        get { return TripsField; }
        set { TripsField = value; }
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://autograph.eu/internal")]
public partial class RTrackInfo : object {
    
    private double CogField;
    
    private System.Nullable<System.DateTime> DevField;
    
    private System.Nullable<double> EFField;
    
    private double HdopField;
    
    private double LatField;
    
    private double LongField;
    
    private double SogField;
    
    private long StateField;
    
    private System.DateTime TimeField;
    
    private int UShiftField;
    
    private double VdopField;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
    public double Cog
    {
        get { return CogField; }
        set { CogField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
    public System.Nullable<System.DateTime> Dev
    {
        get { return DevField; }
        set { DevField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
    public System.Nullable<double> EF
    {
        get { return EFField; }
        set { EFField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
    public double Hdop
    {
        get { return HdopField; }
        set { HdopField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
    public double Lat
    {
        get { return LatField; }
        set { LatField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=5)]
    public double Long
    {
        get { return LongField; }
        set { LongField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=6)]
    public double Sog
    {
        get { return SogField; }
        set { SogField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=7)]
    public long State
    {
        get { return StateField; }
        set { StateField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=8)]
    public System.DateTime Time
    {
        get { return TimeField; }
        set { TimeField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=9)]
    public int UShift
    {
        get { return UShiftField; }
        set { UShiftField = value; }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=10)]
    public double Vdop
    {
        get { return VdopField; }
        set { VdopField = value; }
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/Autograph.TransferObjects.GetProperties")]
public partial class RProperties : object {
    
    private System.Collections.Generic.Dictionary<string, object> PropertiesField;

    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
    public System.Collections.Generic.Dictionary<string, object> Properties
    {
        get { return PropertiesField; }
        set { PropertiesField = value; }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://autograph.eu/internal")]
public enum RouterType {
    
    NOT_SPECIFIED,
    
    APPROX,
    
    ESTIMATING,
    
    DIJKSTRA,
    
    FASTEST,
    
    SHORTEST,
    
    ORSRM,
    
    GOOGLE,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://autograph.eu/internal")]
public enum ReportFormat {
    
    NOT_SPECIFIED,
    
    WORD,
    
    TEXT,
    
    XML,
    
    EXCELL,
    
    HTML,
    
    NMEA,
    
    CSV,
}

}
